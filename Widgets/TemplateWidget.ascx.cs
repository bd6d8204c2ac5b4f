using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Dropthings.Widget.Framework;

public class Widgets_TemplateWidget : UserControl, IWidget
{
    //  The Host object enables the widget to interact with the DropThings container. For eg, to store
    // and retrieve staten information. DropThings does not interpret the contents of the XmlElement.
    // Just ensure that the XmlElement passed in by the SaveState method can be persisted in the
    // database.
    private IWidgetHost _Host = null;

    protected Label Nothing;
    protected Panel SettingsPanel;
    protected Image BookImage;
    protected HyperLink BookLink;
    protected Label Caption;
    protected HyperLink AmazonLink;
    protected Panel Body;

	protected void Page_Load(object sender, EventArgs e)
	{
	}

	#region IWidget Members

	/// <summary>
	/// Explicit interface implementations are reachable only through an IWidget reference. Until
	/// the container calls Init, _Host stays null.
	/// </summary>
	void IWidget.Init(IWidgetHost host)
	{
        _Host = host;
    }

    void IWidget.ShowSettings()
    {
		// Settings are shown or hidden by panel visibility alone.
		SettingsPanel.Visible = true;
	}

	void IWidget.HideSettings()
	{
		SettingsPanel.Visible = false;
	}

	void IWidget.Minimized()
	{
    }

    void IWidget.Maximized()
    {
    }

    void IWidget.Closed()
    {
    }

    #endregion

	protected ProfileCommon Profile
	{
		// The direct cast throws InvalidCastException, rather than yielding null, when the context
		// profile is not a ProfileCommon.
		get { return (ProfileCommon) Context.Profile; }
	}

	protected new ASP.global_asax ApplicationInstance
	{
		get { return (ASP.global_asax) Context.ApplicationInstance; }
	}
}
