using System.Collections.Generic;
using PoshBoard.UIClasses;

namespace PoshBoard.Silverlight
{
    /// <summary>
    /// Holds the pages of the dashboard. The list is created in the constructor but can be replaced
    /// through the setter, including with null.
    /// </summary>
    public class Portal
    {
        /// <summary>
        /// Holds all the pages on the dashboard as defined in the dashboard.ps1
        /// </summary>
        private List<PBWidget> portalPages;
        /// <summary>
        /// The constructor. Initiates an empty list of PBWidget. 
        /// </summary>
        public Portal()
        {
            PortalPages = new List<PBWidget>();
        }

        /// <summary>
        /// Getter and setter for portalPages
        /// </summary>
        public List<PBWidget> PortalPages
        {
            get
            {
                return portalPages;
            }
            set
            {
                portalPages = value;
            }
        }
    }
}
