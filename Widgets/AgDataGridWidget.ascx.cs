using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using Dropthings.Widget.Framework;
using System.Linq;
using System.Xml.Linq;


public class Widgets_AgDataGridWidget : UserControl, IWidget
{
    #region Private Members
  
    private string strResult;

    //  The Host object enables the widget to interact with the DropThings container. For eg, to store
    // and retrieve staten information. DropThings does not interpret the contents of the XmlElement.
    // Just ensure that the XmlElement passed in by the SaveState method can be persisted in the
    // database.
    private IWidgetHost _Host=null;
    private XElement _State = null;

    protected TextBox PoshtextBox;
    protected Button SaveSettings;
    protected Panel SettingsPanel;
    protected Literal Output;

    private XElement State
    {
        get
        {
            // Check the database for widget state (Host is a link to main DropThings layer)
            string widgetState = _Host.GetState();
			if (string.IsNullOrEmpty(widgetState))
            {
              widgetState = @"<state><strPoshCode></strPoshCode><strHtmlRender></strHtmlRender><refresh>false</refresh></state>";
            }
			if (_State == null)
			{
			  _State = XElement.Parse(widgetState);
			}
			return _State;
        }
    }
    public string ColumnValue = "";
    public string DataValue = "";


    #endregion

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
        get { return bool.Parse((State.Element("refresh")??new XElement("refresh","false")).Value); }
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
      string tmpPosh = strPoshCode;
      if (Session["Refresher"] != null)
      {
        string[] split = Session["Refresher"].ToString().Split(';');
        if (split.Length > 1 && split[0].Length > 0)
        {
          tmpPosh = strPoshCode.Replace(split[0], split[1]);
        }
      }
      executePowerShellCode(tmpPosh);
      strHtmlRender = strResult;
    }

    void IWidget.Init(IWidgetHost host)
    {
        _Host = host;
    }

    void IWidget.ShowSettings()
    {
        PoshtextBox.Text = strPoshCode;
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
      ColumnValue = "";
      DataValue = "";

      // Need to HTML-decode the code since < & > arrive encoded.
      Server.HtmlDecode(code, sw);
      StreamReader sr = new StreamReader(Server.MapPath(@"~/PowerShell/FormatGrid.ps1"));
     
      // Get the ps header script
      string strPSHeaderScript = sr.ReadToEnd();
      sr.Close();

      
     
      // combine the strings final power shell script
      string fullPoshCode = strPSHeaderScript + sw.ToString();

      // Execute the code in a local runspace
      System.Management.Automation.Runspaces.Runspace rs;
      rs = System.Management.Automation.Runspaces.RunspaceFactory.CreateRunspace();
      rs.Open();
      System.Management.Automation.Runspaces.Pipeline pipeline = rs.CreatePipeline();
      pipeline.Commands.AddScript(fullPoshCode);
      System.Collections.ObjectModel.Collection<System.Management.Automation.PSObject> results = pipeline.Invoke();
      rs.Close();

      foreach (System.Management.Automation.PSObject obj in results)
      {
        // The below code contains the parsing logic for the
        // Powershell output.
        foreach (System.Management.Automation.PSPropertyInfo psobj in obj.Properties)
        {
          if (psobj.MemberType.ToString().ToLower() == "noteproperty")
          {
            ColumnValue = ColumnValue + psobj.Name + "§";
            System.Management.Automation.PSObject tmpValue = (System.Management.Automation.PSObject)psobj.Value;
            // The wrapped value is cast to its underlying list.
            System.Collections.ArrayList tmpStr = (System.Collections.ArrayList)tmpValue.ImmediateBaseObject;
              foreach (Object s in tmpStr)
              {
                try
                {
                  DataValue = DataValue + s.ToString() + "§";
                }
                catch (Exception)
                {
                  DataValue = DataValue + "§";
                }
              }
              
              if (DataValue.EndsWith("§"))
              {
                DataValue = DataValue.Remove(DataValue.Length - 1);
              }
              DataValue = DataValue + "£";

          }
          
        }
        if (DataValue.EndsWith("£"))
        {
          DataValue = DataValue.Remove(DataValue.Length - 1);
        }
      }
      ColumnValue = "Column=" + ColumnValue;
      DataValue = DataValue.Replace(",", "¤");
      DataValue = ",Data=" + DataValue;
      

      string finaloutput =  ColumnValue + DataValue;


      // Get the HTML/JS header for display.
      StreamReader display = new StreamReader(Server.MapPath(@"~/PowerShell/AgDataGrid.txt"));
      string retValue;
      retValue = display.ReadToEnd();
      retValue = retValue.Replace("@ReplaceMe@", finaloutput);
      display.Close();
      strResult = retValue;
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
      SaveState();

      Page.Response.Redirect(Page.Request.Url.ToString(), true);

    }

    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);
      // Write the HTML/JS code to the output screen
      Output.Text = strHtmlRender;

    }





	protected ProfileCommon Profile
	{
		get { return (ProfileCommon) Context.Profile; }
	}

	protected new ASP.global_asax ApplicationInstance
	{
		get { return (ASP.global_asax) Context.ApplicationInstance; }
	}
}
