/*
 * Runs a stored PowerShell script, placed after a header script filled in with the saved width and
 * height, and shows its text output as the widget's HTML. All settings live in one XML element
 * that is parsed once from the host's stored string, and each property reads or writes one child
 * of it. IWidget.Init must run before anything touches State, because State calls the host.
 * Page_Load reruns the script on every request and saves the result. SaveSettings_Clicked stores a
 * new script and size, reruns it, saves, and redirects.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using Dropthings.Widget.Framework;
using System.Linq;
using System.Xml.Linq;


public class Widgets_VisifireWidget : UserControl, IWidget
{

  protected TextBox PoshWidth;
  protected TextBox PoshHeight;
  protected DropDownList ddlChartType;
  protected TextBox PoshtextBox;
  protected Button SaveSettings;
  protected Panel SettingsPanel;
  protected Literal Output;

  #region Private Members

  private string strResult;
  private IWidgetHost _Host = null;
  private XElement _State = null;
  
  #endregion
	protected ProfileCommon Profile
	{
    get { return (ProfileCommon)Context.Profile; }
	}

	protected new ASP.global_asax ApplicationInstance
	{
    get { return (ASP.global_asax)Context.ApplicationInstance; }
	}

  /// <summary>
  /// Parses once per control instance and then keeps that copy, so a later change to the host's
  /// string is not seen. An empty stored state falls back to a template with width 320, height 150
  /// and render text "Empty".
  /// </summary>
  private XElement State
  {
    get
    {
      // Check the database for widget state (Host is a link to main DropThings layer)
      string widgetState = _Host.GetState();
      if (string.IsNullOrEmpty(widgetState))
      {
        widgetState = @"<state><strPoshWidth>320</strPoshWidth><strPoshHeight>150</strPoshHeight><strPoshCode></strPoshCode><strHtmlRender>Empty</strHtmlRender><refresh>false</refresh></state>";
      }
      if (_State == null)
      {
        _State = XElement.Parse(widgetState);
      }
      return _State;
    }
  }

  #region Public Accessors

  /// <summary>
  /// Access to the "refresh" widget state
  /// </summary>
  public bool Refresh
  {
    set
    {
      if (State.Element("refresh") != null)
      {
        State.Element("refresh").Value = value.ToString();
        return;
      }
      State.Add(new XElement("refresh", value.ToString()));
    }
    // A missing refresh element reads as false. Any text other than a boolean makes bool.Parse
    // throw.
    get { return bool.Parse((State.Element("refresh") ?? new XElement("refresh", "false")).Value); }
  }

  /// <summary>
  /// Access to the "strPoshHeight" widget state
  /// </summary>
  public string strPoshHeight
  {
    // The setter needs the element to exist already. The default template supplies it, but stored
    // state without it cannot be set through here.
    set { State.Element("strPoshHeight").Value = value; }
    get { return (State.Element("strPoshHeight") == null) ? string.Empty : (State.Element("strPoshHeight") ?? new XElement("strPoshHeight", "")).Value; }
  }

  /// <summary>
  /// Access to the "strPoshWidth" widget state
  /// </summary>
  public string strPoshWidth
  {
    set { State.Element("strPoshWidth").Value = value; }
    get { return (State.Element("strPoshWidth") == null) ? string.Empty : (State.Element("strPoshWidth") ?? new XElement("strPoshWidth", "")).Value; }
  }

  /// <summary>
  /// Access to the "strPoshCode" widget state
  /// </summary>
  public string strPoshCode
  {
    set { State.Element("strPoshCode").Value = value; }
    get { return (State.Element("strPoshCode") == null) ? string.Empty : (State.Element("strPoshCode") ?? new XElement("strPoshCode", "")).Value; }
  }
  /// <summary>
  /// Access to the "strHtmlRender" widget state
  /// </summary>
  public string strHtmlRender
  {
    set { State.Element("strHtmlRender").Value = value; }
    get { return (State.Element("strHtmlRender") == null) ? string.Empty : (State.Element("strHtmlRender") ?? new XElement("strHtmlRender", "")).Value; }
  }

  #endregion

  #region Widget Methods

  protected void Page_Load(object sender, EventArgs e)
  {
    // This is done to make sure that the powershell
    // code is preserved throughout the execution stream.
    ddlChartType.Items.Clear();
    ddlChartType.Items.Add("Column");
    ddlChartType.Items.Add("StackedColumn");
    ddlChartType.Items.Add("Pie");
    
    string tmpPosh = strPoshCode;
    if (Session["Refresher"] != null)
    {
      // The session value is read as "old;new". For example, "foo;bar" replaces every "foo" in the
      // script with "bar". Parts after the second are ignored, an empty first part skips the swap,
      // and only this run's copy changes, not the stored script.
      string[] split = Session["Refresher"].ToString().Split(';');
      if (split.Length > 1 && split[0].Length > 0)
      {
        tmpPosh = strPoshCode.Replace(split[0], split[1]);
      }
    }

    executePowerShellCode(tmpPosh);
    strHtmlRender = strResult;
    // Removes earlier CDATA children first, so the state keeps a single rendered copy instead of
    // one more per request.
    State.Nodes().OfType<XCData>().Remove();
    State.Add(new XCData(strResult));
    SaveState();
  }

  void IWidget.Init(IWidgetHost host)
  {
    _Host = host;
  }

  void IWidget.ShowSettings()
  {
    PoshtextBox.Text = strPoshCode;
    PoshWidth.Text = strPoshWidth;
    PoshHeight.Text = strPoshHeight;
    SettingsPanel.Visible = true;
  }

  void IWidget.HideSettings()
  {
    SettingsPanel.Visible = false;
    Page.Response.Redirect(Page.Request.Url.ToString(), true);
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

  protected void executePowerShellCode(string code)
  {
    StringWriter sw = new StringWriter();

    // Need to HTML-decode the code since < & > arrive encoded.
    Server.HtmlDecode(code, sw);
    StreamReader sr = new StreamReader(Server.MapPath(@"~/PowerShell/visifire.ps1"));

    // Get the ps header script
    string strPSHeaderScript = sr.ReadToEnd();
    string strWidth = strPoshWidth;
    string strHeight = strPoshHeight;
    // The header script must contain these exact tokens for the size to be substituted. Both
    // values come from state, so they are the ones saved before this call.
    strPSHeaderScript = strPSHeaderScript.Replace("@width@", strWidth);
    strPSHeaderScript = strPSHeaderScript.Replace("@heigth@", strHeight);
    sr.Close();

    // combine the strings final power shell script
    string fullPoshCode = strPSHeaderScript + sw.ToString();

    // Execute the code in a local runspace
    System.Management.Automation.Runspaces.Runspace rs;
    // Each call gets a new runspace, so no variables or functions carry over between requests.
    rs = System.Management.Automation.Runspaces.RunspaceFactory.CreateRunspace();
    rs.Open();
    System.Management.Automation.Runspaces.Pipeline pipeline = rs.CreatePipeline();
    pipeline.Commands.AddScript(fullPoshCode);
    // Out-String turns the pipeline output into formatted text. Each result is then written as one
    // line of the HTML.
    pipeline.Commands.Add("Out-String");
    System.Collections.ObjectModel.Collection<System.Management.Automation.PSObject> results = pipeline.Invoke();
    rs.Close();

    StringBuilder stringBuilder = new StringBuilder();
    foreach (System.Management.Automation.PSObject obj in results)
    {
      stringBuilder.AppendLine(obj.ToString());
    }
    strResult = stringBuilder.ToString();
  }
  

  private void SaveState()
  {
    string widgetState = State.Xml();

    _Host.SaveState(widgetState);
  }

  protected void SaveSettings_Clicked(object sender, EventArgs e)
  {
    // Save the powershell script
    string tmpPoshCode = PoshtextBox.Text;
    strPoshCode = tmpPoshCode;
    executePowerShellCode(tmpPoshCode);
    strHtmlRender = strResult;
    State.Nodes().OfType<XCData>().Remove();
    State.Add(new XCData(strResult));
    // These lines run after the script has executed, so this run used the old size. The new width
    // and height take effect on the next load.
    string tmpwidth = PoshHeight.Text;
    string tmpheight = PoshWidth.Text;
    strPoshHeight = tmpwidth;
    strPoshWidth = tmpheight;
    SaveState();
    // Redirecting and ending the response reloads the page with a plain request. Page_Load then
    // runs with the saved settings.
    Page.Response.Redirect(Page.Request.Url.ToString(), true);
  }

  protected override void OnPreRender(EventArgs e)
  {
    base.OnPreRender(e);
    // Write the HTML/JS code to the output screen
    if (strHtmlRender != null)
    {
      Output.Text = strHtmlRender;
    }
  }

}
