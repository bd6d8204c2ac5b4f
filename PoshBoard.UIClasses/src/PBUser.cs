/*
 * Mutable user record with admin and impersonation flags, a name, and lists of widgets and pages;
 * the constructor creates an empty widget list, but the page list stays null until assigned.
 */
using System.Collections.Generic;

namespace PoshBoard.UIClasses
{
    public class PBUser
    {
        /// <summary>
        /// Makes UserWidgets non-null right after construction, though the setter can still replace
        /// it with null.
        /// </summary>
        public PBUser()
        {
            userWidgets = new List<PBWidget>();
        }
        
        private bool isAdmin;

        public bool IsAdmin
        {
            get { return isAdmin; }
            set { isAdmin = value; }
        }
        private bool isImpersonated;

        public bool IsImpersonated
        {
            get { return isImpersonated; }
            set { isImpersonated = value; }
        }
        
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private List<PBWidget> userWidgets;

        public List<PBWidget> UserWidgets
        {
            get { return userWidgets; }
            set { userWidgets = value; }
        }
        
        private List<PBPage> userPages;

        public List<PBPage> UserPages
        {
            get { return userPages; }
            set { userPages = value; }
        }

    }
}
