/*
 * Stores a find/replace argument string for the PowerShell widget and hands it over through
 * session state. The text is persisted in the host's XML state under args and shown in the
 * settings panel. A Refresher click decodes the text box, puts it in Session["Refresher"], and
 * redirects. On the reload, the PowerShell widget's Page_Load applies the substitution before
 * running its script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Xml.Linq;
using Dropthings.Widget.Framework;


public partial class Widgets_RefreshWidget : System.Web.UI.UserControl,
                                                                IWidget
{
    IWidgetHost _Host;

    /// <summary>
    /// Parsed once per instance; later host state is not re-read.
    /// </summary>
    XElement _State = null;

    protected Button SaveSettings;
    protected Panel SettingsPanel;
    protected TextBox ArgsTextBox;
    protected Button Refresher;

    private XElement State
    {
        get
        {
            String statex = _Host.GetState();
            if (String.IsNullOrEmpty(statex))
            {
                statex = @"<state><args></args></state>";
            }

            if (_State == null)
            {
               _State = XElement.Parse(statex);
            }
            return _State;
        }
    }

    public string Args
    {
        get
        {
            return (State.Element("args") ?? new XElement("args", "")).Value;
        }
        set
        {
            // Needs the args element to exist in state; the default document provides it.
            State.Element("args").Value = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    #region IWidget Members

    void IWidget.Init(IWidgetHost host)
    {
        _Host = host;
        
    }

    void IWidget.ShowSettings()
    {
        ArgsTextBox.Text = Args;
        SettingsPanel.Visible = true;
    }

    void IWidget.HideSettings()
    {
        SettingsPanel.Visible = false;
    }

    void IWidget.Minimized()
    {
        // do nothing
    }

    void IWidget.Maximized()
    {
        // do nothing
    }

    void IWidget.Closed()
    {
        // do nothing
    }
    #endregion

    private void SaveState()
    {

        string stateXml = ExtensionFunctions.Xml(State);
        _Host.SaveState(stateXml);
    }

    protected void SaveSettings_Clicked(Object sender, EventArgs e)
    {
        // Saving only persists the text; the session value changes only when Refresher is clicked.
        Args = ArgsTextBox.Text;
        SaveState();
    }

    protected void Refresher_Click(Object sender, EventArgs e)
    {
        String newArgs = string.Empty;
        // An empty box leaves any earlier session value in place, so the previous substitution
        // keeps applying.
        if (ArgsTextBox.Text != string.Empty)
        {
            String esc = ArgsTextBox.Text;
            System.IO.StringWriter writer = new System.IO.StringWriter();
            // Decodes HTML entities so the find and replace parts match the raw script text.
            Server.HtmlDecode(esc, writer);

            newArgs = writer.ToString();
            // Read as "find;replace" by the PowerShell widget's Page_Load.
            Session["Refresher"] = newArgs;
        }
        // The reload makes the PowerShell widget rerun its script with the new substitution.
        Page.Response.Redirect(Page.Request.Url.ToString(), true);
    }
}
