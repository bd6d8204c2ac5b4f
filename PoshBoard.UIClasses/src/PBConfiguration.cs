/*
 * Holds lists of super admins, widgets and pages; none is initialized here, so each starts null.
 */
using System.Collections.Generic;

namespace PoshBoard.UIClasses
{
    public class PBConfiguration
    {
        public List<Access> SuperAdmins { get; set; }
        public List<PBWidget> PoshBoardWidgets { get; set; }
        public List<PBPage> PoshBoardPages { get; set; }
        
    }
}
