using System.Collections.Generic;

namespace PoshBoard.UIClasses
{
    /// <summary>
    /// Widget definition combining script source, access rules and rendered front and back content.
    /// </summary>
    public class PBWidget
    {
        //Name of PowerShell Function(s) to be invoked at constructor call
        //multiple functions seperated by ","
        public string Name { get; set; }

        //Path to *.ps1 file containing Widget Procedural code
        public string Source { get; set; }
        
        //PowerShell-UI Library Code use to design Widget UI
        public string Code { get; set; }

        //Height of the widget (NA)
        public int Height { get; set; }

        //List of users/groups in Windows AD that are allowed to see this widget
        public List<Access> Accesses { get; set; }

        //This can be used to define if the widget for admin purposes only 
        public bool IsAdmin { get; set; }
        public bool IsImpersonated { get; set; }

        //Specifies if widget's Live Update Indicator is visible
        public bool LiveUpdateVisible { get; set; }

        //Specifies if Widget is visible to all users
        public bool IsDefault { get; set; }

        //Front configuration content foreshadowing widget content
        public PBElement FrontScript { get; set; }
        /// <summary>
        /// Settings shown on the widget's configuration side; null until assigned.
        /// </summary>
        public List<PBBackConfigItem> BackConfigItems { get; set; }

        //Widget Specific Events
        public List<PBEvent> PagePBEvents { get; set; }

        //A serialized widget
        public string Snapshot { get; set; }

        public string DebugText { get; set; }


    }
}
