/*
 * Shared static state for the Silverlight client lives in GlobalSettings: mode flags, the service
 * proxy, the UI synchronization context, event and script editing values, target controls and the
 * current configuration. PortalManager.LoadConfig builds the PowerShell service client and stores
 * it in GlobalSettings.Proxy, so code reading Proxy depends on LoadConfig having run first. No
 * property has an initializer: references and collections start null, flags start false, and
 * numbers start at zero.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using Blacklight.Silverlight.Controls;
using DevExpress.AgDataGrid;
using PoshBoard.UIClasses;
using PoshBoard.Silverlight.PowerShellSvcRef;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Threading;
using System.Windows.Threading;

namespace PoshBoard.Silverlight
{
    public static class GlobalSettings
    {
       
        public static bool EditMode { get; set; }
        public static bool ManageMode { get; set; }
        public static bool LiveUpdateMode { get; set; }
        public static bool DynamicUpdater { get; set; }
        public static bool IsSplitGrip { get; set; }
        public static PowerShellServiceClient Proxy { get; set; }
        public static SynchronizationContext UIThread { get; set; }
        public static string PortalName { get; set; }
        public static bool IsImpersonate { get; set; }
        public static string CurrentPortalHeight { get; set; }
        public static DateTime KeySpeed { get; set; }
        public static Thread Speedchecker { get; set; }
        public static bool RequestPending { get; set; }
        public static bool IsBuilding { get; set; }

        /// <summary>
        /// Both dictionaries map strings to strings and are null until something assigns them, so
        /// callers must create them before adding entries.
        /// </summary>
        public static Dictionary<string, string> ControlsList { get; set; }
        public static Dictionary<string, string> ControlsType { get; set; }

        public static List<PBEvent> Eventslist { get; set; }
        public static string ScriptCode { get; set; }
        public static PBEvent  PBEventCurrent { get; set; }
        public static List<string> References { get; set; }
        public static string TargetName { get; set; }
        public static string GuiScriptCode { get; set; }
        public static bool InsideControl { get; set; }
        public static string RenderType { get; set; }
        public static bool GuiRaised { get; set; }
        public static bool InLiveUpdateMode { get; set; }
        public static string InTargetName { get; set; }
        public static string InRenderType { get; set; }
        public static string InGuiScriptCode { get; set; }
        public static int refreshTime { get; set; }

        public static TextBox TargetTextBox { get; set; }
        public static Visifire.Charts.Chart TargetChart { get; set; }
        public static AgDataGrid TargetDatagrid { get; set; }
        public static DragDockPanelHost TargetDragDock { get; set; }

        // Portal Properties
        public static List<Control> BookPages { get; set; }

        public static PBConfiguration CurrentConfig { get; set; }
    }



    public class PortalManager
    {
      
        /// <summary>
        /// Only the proxy is set up here; no service call is made.
        /// </summary>
        public void LoadConfig()
        {
            PowerShellServiceClient proxy = new PowerShellServiceClient();
            Uri baseAddress = new Uri(Application.Current.Host.Source, "../PowerShellService.svc");
            // The relative path resolves against the package's own location, so a package served
            // from /ClientBin/app.xap targets /PowerShellService.svc one level up.
            EndpointAddress epa = new EndpointAddress(new Uri(Application.Current.Host.Source, "../PowerShellService.svc"));
            // WCF takes the binding settings from the named client configuration entry, and the
            // address passed here replaces any address that entry holds.
            proxy = new PowerShellServiceClient("CustomBinding_PowerShellService", epa); 
            GlobalSettings.Proxy = proxy;
            

        }
        
    }
    }
