/*
 * Runs a user-supplied PowerShell script inside a dashboard widget and shows its text output. The
 * widget host keeps a small XML state holding the script, the last rendered output and a refresh
 * flag; it is parsed once per instance and edited in memory until SaveState writes it back. On
 * each load the stored script may be rewritten with a find/replace pair taken from a session
 * value, which the refresh widget sets. The script is then prefixed with a script file from the
 * site's PowerShell folder and run through Out-String, and the result is saved to state.
 * OnPreRender copies the stored output into the output box.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Linq;
using System.Xml.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Collections.ObjectModel;
using System.Text;
using System.IO;
using Dropthings.Widget.Framework;

public partial class Widgets_PoshOutputWidget : System.Web.UI.UserControl, IWidget
{

    /// <summary>
    /// Text output of the most recent executePowerShellCode call, read right after each call to
    /// update state.
    /// </summary>
    private String strResult;
    IWidgetHost _Host;
    /// <summary>
    /// Parsed state cache: the host state is fetched on every access, but only the first parse is
    /// kept, so in-memory edits survive until SaveState.
    /// </summary>
    XElement _State = null;

    protected TextBox PoshtextBox;
    protected Button SaveSettings;
    protected Panel SettingsPanel;
    protected TextBox PoshOut;

    private XElement State
    {
        get
        {
            String statex = _Host.GetState();
            if (String.IsNullOrEmpty(statex))
            {
                // A default document with every element present, so the setters below find their
                // elements on a first run.
                statex = @"<state><strPoshCode></strPoshCode><strHtmlRender>Empty</strHtmlRender><refresh>false</refresh></state>";
            }

            if (_State == null)
            {
               _State = XElement.Parse(statex);
            }
            return _State;
        }
    }

    public bool Refresh
    {
        get
        {
            // A missing element reads as false; bool.Parse throws if the stored text is anything
            // other than true or false, ignoring case.
            return bool.Parse((State.Element("refresh") ?? new XElement("refresh", "false")).Value);
        }
        set
        {
            if (State.Element("refresh") != null)
            {
                State.Element("refresh").Value = value.ToString();
            }
            else
            {
                State.Add(new XElement("refresh", value.ToString()));
            }
        }
    }

    public string strPoshCode
    {
        get
        {
            return (State.Element("strPoshCode") ?? new XElement("strPoshCode", "")).Value;
        }
        set
        {
            // Needs the element to exist in state, unlike Refresh, which adds it when missing.
            State.Element("strPoshCode").Value = value;
        }
    }

    public string strHtmlRender
    {
        get
        {
            return (State.Element("strHtmlRender") ?? new XElement("strHtmlRender", "")).Value;
        }
        set
        {
            State.Element("strHtmlRender").Value = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        String strcode = strPoshCode;

         // The session value is expected as "find;replace". For example, "Server01;Server02"
         // splits into two parts, and every occurrence of Server01 in the script becomes Server02;
         // parts after the second are ignored.
         if (Session["Refresher"] != null)
            {
                String refreshArgs = Session["Refresher"].ToString();

                String[] Arg = refreshArgs.Split(';');
                // An empty find part is skipped, since string.Replace rejects an empty old value.
                if (Arg.Length > 1 && Arg[0].Length > 0)
                {
                    // The substitution affects only this run; the stored script in state keeps the
                    // original text.
                    strcode = strPoshCode.Replace(Arg[0], Arg[1]);
                }
            }



        executePowerShellCode(strcode);

            strHtmlRender = strResult;

            // Drops earlier CDATA output nodes so the state holds a single copy of the latest
            // result.
            State.Nodes().OfType<XCData>().Remove();
            State.Add(new XCData(strResult));
            SaveState();

        
    }


    #region IWidget Members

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
        // Redirecting with endResponse true ends this request and reloads the page without the
        // settings panel.
        Page.Response.Redirect(Page.Request.Url.ToString(), true);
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

    protected void executePowerShellCode(String code)
    {
        System.IO.StringWriter writer = new System.IO.StringWriter();
        // Turns HTML entities back into characters, for example "&gt;" into ">", before the code
        // is run.
        Server.HtmlDecode(code, writer);

        // The shared script runs first, so anything it defines is available to the user code
        // appended after it.
        System.IO.StreamReader sr = new System.IO.StreamReader(Server.MapPath("~/PowerShell/visifire.ps1"));
        String basiccode = sr.ReadToEnd();
        sr.Close();

        String finalcode = basiccode + writer.ToString();
 

            Runspace runspace = RunspaceFactory.CreateRunspace();
            runspace.Open();
            Pipeline pipeline = runspace.CreatePipeline();
            pipeline.Commands.AddScript(finalcode); 

            // Out-String makes the pipeline return formatted text rather than raw objects.
            pipeline.Commands.Add("Out-String");

            Collection<PSObject> results = pipeline.Invoke();
            runspace.Close();

            StringBuilder stringBuilder = new StringBuilder();

            foreach (PSObject obj in results)
            {
                stringBuilder.AppendLine(obj.ToString());
            }
            strResult = stringBuilder.ToString();

        
    }

    private void SaveState()
    {
        string stateXml = ExtensionFunctions.Xml(State);
        _Host.SaveState(stateXml);
    }

    protected void SaveSettings_Clicked(Object sender, EventArgs e)
    {
        string NewCode = PoshtextBox.Text;
        strPoshCode = NewCode;
        executePowerShellCode(NewCode);
        strHtmlRender = strResult;

        // Replaces the old output CDATA with the new result, as in Page_Load.
        State.Nodes().OfType<XCData>().Remove();
        State.Add(new XCData(strResult));
        
        SaveState();
        // Reloads the page so the new output is shown from saved state.
        Page.Response.Redirect(Page.Request.Url.ToString(), true);
    }

   protected override void OnPreRender(EventArgs e)
   {
       base.OnPreRender(e);

       // OnPreRender runs after Page_Load and the click handlers, so the box shows whatever output
       // they stored.
       if (strHtmlRender != null)
           {
               PoshOut.Text = strHtmlRender;
           }       
       
   }


}
