/*
 * A WCF service stores dashboard widgets, pages and super-administrators in the single XML file
 * PoshBoardWebConfig.xml, and runs PowerShell code to produce UI elements. Each method that reads
 * or writes configuration loads the file afresh with XDocument.Load and edits the tree in memory.
 * Write methods then save the whole document back to the same path, so no state is kept between
 * calls. Scripts run through GetPBElement, which strips #BYPASS# sections, may impersonate the
 * caller, runs the code in a fresh runspace with the PoshBoard cmdlets and turns the output into a
 * PBElement. Admin rights come from Admins members matched by CheckUser and CheckGroup, and
 * GetCurrentUserConfig combines LoadConfig with the caller's identity to pick widgets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Management.Automation.Runspaces;
using System.Management.Automation;
using PoshBoard.UIClasses;
using System.Collections.ObjectModel;
using System.Web;
using System.Xml.Linq;
using System.Security.Principal;
using PoshBoard.PowerShell;







namespace PoshBoard.Web
{
    /// <summary>
    /// With Allowed compatibility, HttpContext.Current is available only when the host turns
    /// ASP.NET compatibility on. Every configuration and identity member here reads
    /// HttpContext.Current, both for MapPath and for the caller's identity, so the service relies
    /// on that setting.
    /// </summary>
    [ServiceContract(Namespace = "")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class PowerShellService
    {
        #region OperationContracts
        /// <summary>
        /// Runs the code and returns the element it produces. Failures come back as an element
        /// whose Type is "ERROR" rather than as a service fault, because GetPBElement catches them.
        /// When impersonation is true, the code runs after switching to the caller's Windows
        /// identity.
        /// </summary>
        [OperationContract]
        public PBElement GeneratePBElement(string code,bool impersonation)
        {
            
            PBElement element = GetPBElement(code,impersonation);
            return element;
        }
        /// <summary>
        /// Takes the same path as GeneratePBElement. Each call builds and disposes its own
        /// runspace, so nothing from an earlier render carries over to an update.
        /// </summary>
        [OperationContract]
        public PBElement UpdatePBelement(string code,bool impersonation)
        {
            PBElement element = GetPBElement(code,impersonation);         
            return element;
        }
        /// <summary>
        /// Builds a page list from the Pages section. Widgets come from root-level Script elements
        /// whose Name matches a PageWidget's Name attribute, and each one copies that element's
        /// Code, Name and Height.
        /// </summary>
        private List<PBPage> LoadPages(List<string> userGroups)
        {

            List<PBPage> pages = new List<PBPage>();
            XDocument xdoc = XDocument.Load(HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));

            // ToList()[0] takes the first Pages element anywhere in the document and throws
            // ArgumentOutOfRangeException when there is none. The same lookup appears in
            // UpdatePage, DeletePage, SavePage and LoadConfig.
            var resultsPage = xdoc.Descendants("Pages").ToList()[0];

            foreach (var page in resultsPage.Elements("Page"))
            {
                PBPage p = new PBPage();

                foreach (var pageWidget in resultsPage.Descendants("PageWidget"))
                {
                    string name = pageWidget.Attribute("Name").Value;
                    // FirstOrDefault yields null when no Script carries that name, and the widget
                    // is then skipped instead of failing. Convert.ToInt32 below throws
                    // FormatException when Height isn't integer text.
                    var element = xdoc.Root.Elements("Script").Where(e => e.Element("Name").Value == name).FirstOrDefault();

                    if (element != null)
                    {
                        PBWidget s = new PBWidget();
                        s.Code = element.Element("Code").Value;
                        s.Name = element.Element("Name").Value;
                        s.Height = Convert.ToInt32(element.Element("Height").Value);
                        p.WidgetList.Add(s);
                    }
                }
                
                p.Type = page.Attribute("Type").Value;
                p.Name = page.Attribute("Name").Value;

                pages.Add(p);

            }
            



            return pages;
        }
        [OperationContract]
        public bool SaveImage(string image, string name)
        {
            
                return true;
            
        }
        /// <summary>
        /// Updates one catalog Widget, matched by Name, with new code, snapshot and
        /// back-configuration. It then pushes the back-configuration into every PageWidget whose
        /// Source names this widget. The document is saved and "Save Ok" is returned even when no
        /// widget matched, because the save sits outside the if.
        /// </summary>
        [OperationContract]
        public string SaveScript(PBWidget widget)
        {
            XDocument xdoc;
            

            xdoc = XDocument.Load(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));



            // Only the first Widget with this Name is updated, and a Widget without a Name child
            // throws NullReferenceException inside the predicate.
            var element = xdoc.Root.Element("Widgets").Elements("Widget").Where(e => e.Element("Name").Value == widget.Name).FirstOrDefault();
            if (element != null)
            {
                // Adds a leading carriage return when it is missing, so "Get-Date" is stored as
                // "\rGet-Date". Code that already starts with "\r" is stored unchanged.
                if (!widget.Code.StartsWith("\r")) { widget.Code = "\r" + widget.Code; }                
                element.SetElementValue("Code", widget.Code);
                // Decodes and re-encodes the snapshot, and InsertLineBreaks wraps the stored
                // base64 at 76 characters per line. Text that isn't valid base64 throws
                // FormatException, and a null snapshot throws ArgumentNullException, both before
                // anything is saved.
                element.SetElementValue("Snapshot", (Convert.ToBase64String(Convert.FromBase64String(widget.Snapshot), Base64FormattingOptions.InsertLineBreaks)));
                // When the request carries no BackConfigItems, the stored back-configuration and
                // every page copy are left as they were, while code and snapshot are still
                // updated.
                if (widget.BackConfigItems != null)
                {
                    // Clears the widget's own BackConfig so that its items are rewritten exactly
                    // from the request, in request order.
                    element.Element("BackConfig").Descendants().Remove();
                    
                    foreach (PBBackConfigItem bConfigItem in widget.BackConfigItems)
                    {
                        // XAttribute throws ArgumentNullException for a null value, so every item
                        // field (Name, Label, Type, Values, SelectedValue) must be non-null.
                        element.Element("BackConfig").Add(new XElement("BackConfigItem", new XAttribute("Name", bConfigItem.Name), new XAttribute("Label", bConfigItem.Label), new XAttribute("Type", bConfigItem.Type), new XAttribute("Values", bConfigItem.Values), new XAttribute("SelectedValue", bConfigItem.SelectedValue)));
                                
                        // For each item, every page is scanned for page widgets built from this
                        // widget, so the cost grows with items times page widgets.
                        var resultPages = xdoc.Root.Element("Pages").Elements("Page");

                        //propagate the changes in the BackConfigurations of the widgets in the pages.
                        bool found = false;
                        foreach (var pageEl in resultPages)
                        {

                            foreach (var pagewidget in pageEl.Elements("PageWidget"))
                            {
                                if (pagewidget.Attribute("Source").Value == widget.Name)
                                {
                                    // found is reset for each matching page widget, so each copy
                                    // decides on its own whether it still needs this item
                                    // appended.
                                    found = false;
                                    foreach (var pageWBConfig in pagewidget.Element("BackConfig").Elements("BackConfigItem"))
                                    {
                                        // Items are matched by Name. Label, Type and Values always
                                        // follow the widget, while the page's own SelectedValue
                                        // survives whenever it is still one of the new values.
                                        if (pageWBConfig.Attribute("Name").Value == bConfigItem.Name)
                                        {
                                            
                                            found = true;
                                            
                                            pageWBConfig.Attribute("Label").Value = bConfigItem.Label;
                                            pageWBConfig.Attribute("Type").Value = bConfigItem.Type;
                                            pageWBConfig.Attribute("Values").Value = bConfigItem.Values;
                                            bool found2 = false;
                                            // With Values "Small;Large", a page whose
                                            // SelectedValue is "Large" keeps it, and a page with
                                            // "Medium" gets the widget's SelectedValue instead.
                                            // The comparison is exact and case-sensitive.
                                            foreach (var pageWBValues in bConfigItem.Values.Split(';'))
                                            {
                                                if (pageWBValues == pageWBConfig.Attribute("SelectedValue").Value)
                                                {
                                                    found2 = true;
                                                }
                                            }
                                            if (found2 == false)
                                            {
                                                pageWBConfig.Attribute("SelectedValue").Value = bConfigItem.SelectedValue;
                                            }
                                            

                                        }

                                    }
                                    // A page copy that lacked this item receives a full copy,
                                    // including the widget's SelectedValue. Items that exist only
                                    // on the page copy are not touched by this loop.
                                    if (!found)
                                    {
                                        pagewidget.Element("BackConfig").Add(new XElement("BackConfigItem", new XAttribute("Name", bConfigItem.Name), new XAttribute("Label", bConfigItem.Label), new XAttribute("Type", bConfigItem.Type), new XAttribute("Values", bConfigItem.Values), new XAttribute("SelectedValue", bConfigItem.SelectedValue)));
                                    }

                                }
                            }
                        }
                        

                                

                     }

                }
                   
              }
            xdoc.Save(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));
            return "Save Ok";

        }

        /// <summary>
        /// Renames one page. The page must exist: when no Page has page.Name, SetAttributeValue is
        /// called on null, a NullReferenceException escapes, and the file stays unchanged.
        /// </summary>
        [OperationContract]

        public void UpdatePage(PBPage page,string newName)
        {
            XDocument xdoc = XDocument.Load(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));
            var resultsPage = xdoc.Descendants("Pages").ToList()[0];
            var pageElement = resultsPage.Elements("Page").Where(e => e.Attribute("Name").Value == page.Name).FirstOrDefault();
            pageElement.SetAttributeValue("Name", newName);
            xdoc.Save(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));
             
        }
        /// <summary>
        /// Removes every Page whose Name equals page.Name. No other field of page is read.
        /// </summary>
        [OperationContract]
        public void DeletePage(PBPage page)
        {
            
            XDocument xdoc = XDocument.Load(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));
            var resultsPage = xdoc.Descendants("Pages").ToList()[0];
            var pageElement = resultsPage.Elements("Page").Where(pageToDelete => pageToDelete.Attribute("Name").Value == page.Name);
    
            // ToList takes a snapshot of the matches before removing them, because removing nodes
            // while lazily enumerating the live tree can disturb the enumeration. When nothing
            // matches, the file is rewritten unchanged.
            foreach (var e in pageElement.ToList())
            {
                e.Remove();
            }
            xdoc.Save(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));
        }
        /// <summary>
        /// Replaces the whole widget catalog with currentConfig.PoshBoardWidgets and leaves pages
        /// untouched. A PageWidget whose Source names a widget that is no longer present is later
        /// dropped by LoadConfig's lookup.
        /// </summary>
        [OperationContract]
        public void SaveWidgets(PBConfiguration currentConfig)
        {
            // The rights check runs before the file is opened, so a caller who is not an admin
            // gets UnauthorizedAccessException with no I/O done.
            DemandSuperAdmin();
            XDocument xdoc = XDocument.Load(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));
            XElement Widgets = xdoc.Element("Configuration").Element("Widgets");
            
            // Removes every Widget element under Widgets at any depth before the list is rebuilt.
            Widgets.Descendants("Widget").Remove();

            foreach (var widget in currentConfig.PoshBoardWidgets)
            {
                //deal with the values

                string Name;
                // Null Name and Code become empty strings. For Code, this keeps the StartsWith
                // calls below from throwing.
                if(widget.Name !=null) { Name = widget.Name; }
                else { Name = String.Empty; }
                
                //check for null - next
                string pScript;
                if(widget.Code !=null) { pScript = widget.Code; }
                else { pScript = String.Empty; }

                
                int pHeight = widget.Height;



                // Only code that starts with a line feed is kept as given. All other code is
                // wrapped in CRLF pairs: "Get-Date" becomes "\r\nGet-Date\r\n", and "\r\nGet-Date"
                // becomes "\r\n\r\nGet-Date\r\n".
                if (!pScript.StartsWith("\n") || pScript.StartsWith("\r"))
                {
                    pScript = "\r\n" +  pScript + "\r\n";
                }
                string pSnapshot;
                if(widget.Snapshot !=null) { pSnapshot = widget.Snapshot; }
                else { pSnapshot = ""; }
               

                // Children are written in the order Name, AccessList, BackConfig, Height, Code,
                // Snapshot. Both LoadConfig and SaveConfig work with this same layout.
                XElement newScript =  new XElement("Widget",
                                               new XElement("Name", Name),
                                               new XElement("AccessList"),
                                               new XElement("BackConfig"),
                                               new XElement("Height", pHeight),
                                               new XElement("Code", pScript),
                                               new XElement("Snapshot", pSnapshot));

                // Each Access becomes a Member whose attribute names differ from the property
                // names; for example, LiveUpdate holds AccessLiveRefresh. LoadConfig reads these
                // exact names, so both sides must change together.
                if(widget.Accesses !=null)
                {
                    foreach (var access in widget.Accesses)
                    {
                        newScript.Element("AccessList").Add(new XElement("Member", new XAttribute("Name", access.AccessName),
                                                                                    new XAttribute("MemberType", access.AccessMemberType),
                                                                                    new XAttribute("AccessType", access.AccessType),
                                                                                    new XAttribute("Default", access.AccessDefault),
                                                                                    new XAttribute("Impersonate", access.AccessImpersonate),
                                                                                    new XAttribute("LiveUpdate", access.AccessLiveRefresh)
                                                                                    ));
                    }
                    
                }
                if(widget.BackConfigItems !=null)
                {
                    foreach (var backConfigItem in widget.BackConfigItems)
                    {
                        newScript.Element("BackConfig").Add(new XElement("BackConfigItem", 
                                                                                   new XAttribute("Name", backConfigItem.Name),
                                                                                   new XAttribute("Label",backConfigItem.Label),
                                                                                   new XAttribute("Type",backConfigItem.Type),
                                                                                   new XAttribute("Values",backConfigItem.Values),
                                                                                   new XAttribute("SelectedValue",backConfigItem.SelectedValue)
                                                                                   ));
                                
                    }
                }
                // Widgets are appended in input order, which is the order LoadConfig returns them
                // in.
                xdoc.Element("Configuration").Element("Widgets").Add(newScript);

            }
            xdoc.Save(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));
        }
        /// <summary>
        /// Rebuilds the whole Pages section from config.PoshBoardPages. page.WidgetList is
        /// enumerated without a null check, while Accesses and BackConfigItems may be null.
        /// </summary>
        [OperationContract]
        public void SavePages(PBConfiguration config)
        {
            DemandSuperAdmin();
            List<PBPage> currentPages = config.PoshBoardPages;
            XDocument xdoc = XDocument.Load(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));
            XElement pagesElement = xdoc.Element("Configuration").Element("Pages");
            // Elements().Remove drops every child element of Pages, not only Page elements.
            pagesElement.Elements().Remove();
            
            foreach (var page in currentPages)
            {
                // Height is stored as an attribute and must be present, because LoadConfig
                // converts it with Convert.ToInt32. The Snapshot element is written empty here,
                // and SavePage is the method that stores page snapshots.
                XElement newPage =  new XElement("Page",
                                               new XAttribute("Name", page.Name),
                                               new XAttribute("Type",page.Type),
                                               new XAttribute("Height",page.Height),
                                               new XElement("AccessList"),
                                               new XElement("Snapshot"));
                foreach (var pWidget in page.WidgetList)
                {

                    
                   // Name is the page-level label, and Source is the catalog widget's Name.
                   // LoadConfig resolves Source to that widget's Code and Height, and keeps this
                   // PageWidget's own BackConfig.
                   XElement pageWidget =  new XElement ("PageWidget",
                                                        new XAttribute("Name",pWidget.Name),
                                                        new XAttribute("Source",pWidget.Source),
                                                        new XElement("BackConfig",String.Empty));
                    if( pWidget.BackConfigItems != null)
                    {
                        foreach (var backConfigItem in pWidget.BackConfigItems)
                        {
                            pageWidget.Element("BackConfig").Add(new XElement("BackConfigItem",
                                                                                   new XAttribute("Name", backConfigItem.Name),
                                                                                   new XAttribute("Label", backConfigItem.Label),
                                                                                   new XAttribute("Type", backConfigItem.Type),
                                                                                   new XAttribute("Values", backConfigItem.Values),
                                                                                   new XAttribute("SelectedValue", backConfigItem.SelectedValue)
                                                                                     ));
                        }
                    }


                    newPage.Add(pageWidget);
                }
                // A null Accesses list leaves the AccessList element empty.
                if(page.Accesses !=null)
                {
                    foreach (var access in page.Accesses)
                    {
                        newPage.Element("AccessList").Add(new XElement("Member", new XAttribute("Name", access.AccessName),
                                                                                    new XAttribute("MemberType", access.AccessMemberType),
                                                                                    new XAttribute("AccessType", access.AccessType),
                                                                                    new XAttribute("Default", access.AccessDefault),
                                                                                    new XAttribute("Impersonate", access.AccessImpersonate),
                                                                                    new XAttribute("LiveUpdate", access.AccessLiveRefresh)
                                                                                    ));
                    }
                }

                pagesElement.Add(newPage);



            }
            xdoc.Save(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));


        }


        

       


        /// <summary>
        /// Updates the page with page.Name when it exists, and otherwise creates it. Both paths end
        /// in a full save and return "Save Ok".
        /// </summary>
        [OperationContract]

        public string SavePage(PBPage page)
        {
            XDocument xdoc;
            

            xdoc = XDocument.Load(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));


            var resultsPage = xdoc.Descendants("Pages").ToList()[0];
            var pageElement = resultsPage.Elements("Page").Where(e => e.Attribute("Name").Value == page.Name).FirstOrDefault();
            if (pageElement != null)
            {
                // On an existing page the snapshot is re-encoded with 76-character base64 lines,
                // and invalid base64 throws before the save. Name, Height and AccessList are left
                // as stored.
                pageElement.SetElementValue("Snapshot", (Convert.ToBase64String(Convert.FromBase64String(page.Snapshot), Base64FormattingOptions.InsertLineBreaks)));
                
                pageElement.SetAttributeValue("Type", page.Type);
                
                // Every PageWidget of this page is removed and rebuilt from page.WidgetList, so
                // page widgets missing from the request disappear.
                pageElement.Descendants("PageWidget").Remove();

                foreach (PBWidget pWidget in page.WidgetList)
                {
                    XElement pageWidget = new XElement("PageWidget",
                                                        new XAttribute("Name", pWidget.Name),
                                                        new XAttribute("Source", pWidget.Source),
                                                        new XElement("BackConfig",String.Empty));
                    if( pWidget.BackConfigItems != null)
                    {
                        foreach (var backConfigItem in pWidget.BackConfigItems)
                        {
                            pageWidget.Element("BackConfig").Add(new XElement("BackConfigItem",
                                                                                   new XAttribute("Name", backConfigItem.Name),
                                                                                   new XAttribute("Label", backConfigItem.Label),
                                                                                   new XAttribute("Type", backConfigItem.Type),
                                                                                   new XAttribute("Values", backConfigItem.Values),
                                                                                   new XAttribute("SelectedValue", backConfigItem.SelectedValue)
                                                                                     ));
                        }
                    }


                        pageElement.Add(pageWidget);
 
                }
 
                    
            }
            else
            {
                //Page does not exist - Create
                
                XElement ConfigElement = xdoc.Element("Configuration");

                
                // A new page stores page.Snapshot as given, without the base64 round trip used on
                // update, and takes its Height from page.Height.
                ConfigElement.Element("Pages").Add(new XElement("Page",
                                               new XAttribute("Name", page.Name),
                                               new XAttribute("Type", page.Type),
                                               new XAttribute("Height",page.Height),
                                               new XElement("AccessList"),
                                               new XElement("Snapshot",page.Snapshot)));

                

                // The page just added is looked up again by name through resultsPage, the first
                // Pages element in document order. The PageWidgets below are attached to that
                // element.
                var pageEl = resultsPage.Elements("Page").Where(e => e.Attribute("Name").Value == page.Name).FirstOrDefault();
                foreach (PBWidget pWidget in page.WidgetList)
                {
                    XElement newPageWidget = new XElement("PageWidget",
                                            new XAttribute("Name", pWidget.Name),
                                            new XAttribute("Source", pWidget.Source),
                                            new XElement("BackConfig",String.Empty));
                    // The PageWidget is attached before its BackConfig is filled. Because XElement
                    // is a live reference, items added afterwards still end up in the saved
                    // document.
                    pageEl.Add(newPageWidget);

                    if( pWidget.BackConfigItems != null)
                    {
                        foreach (var backConfigItem in pWidget.BackConfigItems)
                        {
                            newPageWidget.Element("BackConfig").Add(new XElement("BackConfigItem",
                                                                                   new XAttribute("Name", backConfigItem.Name),
                                                                                   new XAttribute("Label", backConfigItem.Label),
                                                                                   new XAttribute("Type", backConfigItem.Type),
                                                                                   new XAttribute("Values", backConfigItem.Values),
                                                                                   new XAttribute("SelectedValue", backConfigItem.SelectedValue)
                                                                                     ));
                        }
                    }
                 }
                                   
                                            

                   
                 
                
                
            }
            xdoc.Save(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));
            return "Save Ok";

        }

        /// <summary>
        /// Returns true when the caller matches any Admins Member, either as a user or through a
        /// group. An empty Admins list yields false for everyone, which makes every
        /// DemandSuperAdmin caller throw.
        /// </summary>
        [OperationContract]
        public bool CheckSuperAdmin()
        {
            XDocument xdoc = XDocument.Load(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));
            bool returnValue = false;

            List<Access> AvailableAdministrators = ((from availableadmins in xdoc.Descendants("Admins").Elements("Member")
                                                     select new Access
                                                     {
                                                         AccessName = availableadmins.Attribute("Name").Value,
                                                         AccessMemberType = availableadmins.Attribute("MemberType").Value,


                                                     }).ToList());

            foreach (Access a in AvailableAdministrators)
            {

                // The loop keeps going after a match and the result only ever changes from false
                // to true. Each CheckGroup call enumerates and translates the caller's groups
                // again.
                if (CheckUser(a) || CheckGroup(a))
                {
                    returnValue = true;
                }
            }
            
            
            return returnValue;
        }

        
        /// <summary>
        /// Reads the full configuration with no rights check: the widget catalog with access lists
        /// and back-configuration, every page with resolved page widgets, and the Admins list.
        /// </summary>
        [OperationContract]
        public PBConfiguration LoadConfig()
        {
            PBConfiguration config = new PBConfiguration();
            config.PoshBoardPages = new List<PBPage>();

            XDocument xdoc = XDocument.Load(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));
            XElement resultsWidget = xdoc.Element("Configuration").Element("Widgets");
            
                // ToList runs the query at once. A missing Code, Name, Height or Snapshot element,
                // or a missing access or item attribute, throws NullReferenceException, and a
                // non-numeric Height throws FormatException.
                var elements = (from poshscript in resultsWidget.Descendants("Widget")
                                select new PBWidget
                                {
                                    Code = poshscript.Element("Code").Value,
                                    Name = poshscript.Element("Name").Value,
                                    Height = Convert.ToInt32(poshscript.Element("Height").Value),
                                    Snapshot = poshscript.Element("Snapshot").Value,
                                    Accesses = ((from access in poshscript.Descendants("AccessList").Elements("Member")
                                                 select new Access
                                                 {
                                                     AccessName = access.Attribute("Name").Value,
                                                    AccessMemberType = access.Attribute("MemberType").Value,
                                                     AccessType = access.Attribute("AccessType").Value,
                                                     AccessDefault = access.Attribute("Default").Value,
                                                     AccessImpersonate = access.Attribute("Impersonate").Value,
                                                     AccessLiveRefresh = access.Attribute("LiveUpdate").Value

                     
                                                 }).ToList()),
                                    
                                    BackConfigItems = ((from backConfigItem in poshscript.Descendants("BackConfig").Elements("BackConfigItem")
                                                 select new PBBackConfigItem
                                                 {
                                                     Name = backConfigItem.Attribute("Name").Value,
                                                    Label = backConfigItem.Attribute("Label").Value,
                                                     Type = backConfigItem.Attribute("Type").Value,
                                                     Values = backConfigItem.Attribute("Values").Value,
                                                     SelectedValue = backConfigItem.Attribute("SelectedValue").Value


                                                 }).ToList())
                                    

                                }).ToList();

                var resultsPage = xdoc.Descendants("Pages").ToList()[0];

                foreach (var page in resultsPage.Elements("Page"))
                {
                    PBPage p = new PBPage();
                    p.Accesses = new List<Access>();
                    p.Snapshot = page.Element("Snapshot").Value;
                    // Each Page needs a Height attribute, a Snapshot element and an AccessList
                    // element; otherwise a NullReferenceException is thrown. SavePages and
                    // SavePage both write all three.
                    p.Height = Convert.ToInt32(page.Attribute("Height").Value);

                    foreach (var access in page.Element("AccessList").Elements("Member"))
                    {
                        Access a = new Access();
                        a.AccessName = access.Attribute("Name").Value;
                        a.AccessMemberType = access.Attribute("MemberType").Value;
                        a.AccessType = access.Attribute("AccessType").Value;
                        a.AccessDefault = access.Attribute("Default").Value;
                        a.AccessImpersonate = access.Attribute("Impersonate").Value;
                        a.AccessLiveRefresh = access.Attribute("LiveUpdate").Value;
                        p.Accesses.Add(a);
    
                    }

                    // Each PageWidget is resolved through its Source to a catalog Widget by Name.
                    // When no widget has that name, the page widget is left out of the result
                    // instead of failing the whole load.
                    foreach (var pageWidget in page.Descendants("PageWidget"))
                    {
                        string widgetSource = pageWidget.Attribute("Source").Value;

                        //checking to make sure that the element exists! 
                        
                        var scriptElement = xdoc.Root.Element("Widgets").Elements("Widget").Where(e => e.Element("Name").Value == widgetSource).FirstOrDefault();

                        if (scriptElement != null)
                        {
                            PBWidget s = new PBWidget();
                            // Name comes from the page widget, Code and Height from the catalog
                            // widget, and BackConfigItems from the page copy. One catalog widget
                            // can therefore appear on several pages with different settings, while
                            // Accesses and Snapshot are not filled for page widgets.
                            s.Name = pageWidget.Attribute("Name").Value;
                            s.Code = scriptElement.Element("Code").Value;
                            s.Height = Convert.ToInt32(scriptElement.Element("Height").Value);
                            s.Source = widgetSource;
                            s.BackConfigItems = ((from backConfigItem in pageWidget.Descendants("BackConfig").Elements("BackConfigItem")
                                                 select new PBBackConfigItem
                                                 {
                                                     Name = backConfigItem.Attribute("Name").Value,
                                                     Label = backConfigItem.Attribute("Label").Value,
                                                     Type = backConfigItem.Attribute("Type").Value,
                                                     Values = backConfigItem.Attribute("Values").Value,
                                                     SelectedValue = backConfigItem.Attribute("SelectedValue").Value

                                                 }).ToList());
                            p.WidgetList.Add(s);
                        }
                    }
                
                    p.Type = page.Attribute("Type").Value;
                    p.Name = page.Attribute("Name").Value;

                    config.PoshBoardPages.Add(p);
                    
                }


                
                
                // Admins are read with the same query as LoadSuperAdmins, so GetCurrentUserConfig
                // can check super-admin rights without loading the file again.
                List<Access> AvailableAdministrators = ((from availableadmins in xdoc.Descendants("Admins").Elements("Member")
                                                            select new Access
                                                            {
                                                                AccessName = availableadmins.Attribute("Name").Value,
                                                                AccessMemberType = availableadmins.Attribute("MemberType").Value,


                                                            }).ToList());
                

                config.PoshBoardWidgets = elements;
                config.SuperAdmins = AvailableAdministrators;

                return config;

            
        }

        
        /// <summary>
        /// Rebuilds the widget catalog like SaveWidgets, but reads and writes the file while
        /// impersonating the caller. The file is therefore accessed with the caller's Windows
        /// permissions rather than the service account's.
        /// </summary>
        [OperationContract]
        public void SaveConfig(PBConfiguration currentConfig)
        {
            DemandSuperAdmin();

            XDocument xdoc;
            WindowsImpersonationContext wic;
            
            // The cast requires Windows authentication, and any other identity type throws
            // InvalidCastException before impersonation starts.
            WindowsIdentity ID = (WindowsIdentity)HttpContext.Current.User.Identity;
            wic = ID.Impersonate();
            
            xdoc = XDocument.Load(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));


            // Every Widget is removed first, so the catalog afterwards holds exactly the widgets
            // in currentConfig.
            xdoc.Element("Configuration").Element("Widgets").Descendants("Widget").Remove();



            foreach (var script in currentConfig.PoshBoardWidgets)
            {
                //deal with the values
                
                string scriptName;
                    
                if(script.Name !=null) {scriptName = script.Name;}
                else { scriptName = String.Empty; }
                //check for null - next
                string pScript;
                if(script.Code !=null) { pScript = script.Code; }
                else { pScript = String.Empty; }

                
                int pHeight = script.Height;
                
                // Same wrapping rule as SaveWidgets: only code that starts with a line feed is
                // stored as given, and all other code is surrounded by CRLF pairs.
                if (!pScript.StartsWith("\n") || pScript.StartsWith("\r"))
                {
                    pScript = "\r\n" +  pScript + "\r\n";
                }
                
                string pSnapshot;
                if (script.Snapshot != null) { pSnapshot = script.Snapshot; }
                else { pSnapshot = ""; }
                
                XElement newScript = new XElement("Widget",
                                               new XElement("Name", scriptName),
                                               new XElement("AccessList"),
                                               new XElement("BackConfig"),
                                               new XElement("Height", pHeight),
                                               new XElement("Code", pScript),
                                               new XElement("Snapshot", pSnapshot));
                // The widget is added to the tree before its access list and items, so the lookups
                // below can find it by name.
                xdoc.Element("Configuration").Element("Widgets").Add(newScript);
                
                if(script.Accesses !=null)
                {
                    foreach (var access in script.Accesses)
                    {
                        var scripts = xdoc.Element("Configuration").Element("Widgets").Descendants("Widget");
                        // First always finds at least the element just added. With duplicate names
                        // it returns the earliest matching Widget, so the items are attached
                        // there.
                        var scriptElement = scripts.First(el => el.Element("Name").Value == scriptName);
                        scriptElement.Element("AccessList").Add(new XElement("Member", new XAttribute("Name", access.AccessName),
                                                                                    new XAttribute("MemberType", access.AccessMemberType),
                                                                                    new XAttribute("AccessType", access.AccessType),
                                                                                    new XAttribute("Default", access.AccessDefault),
                                                                                    new XAttribute("Impersonate", access.AccessImpersonate),
                                                                                    new XAttribute("LiveUpdate", access.AccessLiveRefresh)
                                                                                    ));
                    }
                }
                if(script.BackConfigItems !=null)
                {
                    foreach (var backConfigItem in script.BackConfigItems)
                    {
                        var scripts = xdoc.Element("Configuration").Element("Widgets").Descendants("Widget");
                        var scriptElement = scripts.First(el => el.Element("Name").Value == scriptName);
                        scriptElement.Element("BackConfig").Add(new XElement("BackConfigItem",
                                                                                   new XAttribute("Name", backConfigItem.Name),
                                                                                   new XAttribute("Label",backConfigItem.Label),
                                                                                   new XAttribute("Type",backConfigItem.Type),
                                                                                   new XAttribute("Values",backConfigItem.Values),
                                                                                   new XAttribute("SelectedValue",backConfigItem.SelectedValue)
                                                                                   ));
                                
                    }
                }

               



            }
            
            
            xdoc.Save(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));
            // Undo returns the thread to the service's own identity once the save has completed.
            wic.Undo();
        }
        /// <summary>
        /// Returns each admin's name and member type only, with no rights check.
        /// </summary>
        [OperationContract]
        public List<Access> LoadSuperAdmins()
        {
            XDocument xdoc = XDocument.Load(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));
            
            List<Access> administratorsList = ((from availableadmins in xdoc.Descendants("Admins").Elements("Member")
                                                           select new Access
                                                           {
                                                               AccessName = availableadmins.Attribute("Name").Value,
                                       
                                                               AccessMemberType = availableadmins.Attribute("MemberType").Value,
                                                               

                                                           }).ToList());

            return administratorsList;
        }

        /// <summary>
        /// Replaces the Admins list with adminsList.Accesses, using the PBWidget only as a
        /// container. Just AccessName and AccessMemberType are stored.
        /// </summary>
        [OperationContract]
        public void SaveSuperAdmins(PBWidget adminsList)
        {
            DemandSuperAdmin();
            XDocument xdoc = XDocument.Load(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));

            // DescendantNodes().Remove clears everything inside Admins, including text and
            // comments. The rights check ran against the old list, so a caller can save a list
            // without themselves and lose admin rights on the next call.
            xdoc.Element("Configuration").Element("Admins").DescendantNodes().Remove();

            foreach (var admin in adminsList.Accesses)
            {
                xdoc.Element("Configuration").Element("Admins").Add(new XElement("Member", new XAttribute("Name", admin.AccessName),
                                                                                new XAttribute("MemberType", admin.AccessMemberType)));
            }

            xdoc.Save(System.Web.HttpContext.Current.Server.MapPath("PoshBoardWebConfig.xml"));
        }
        /// <summary>
        /// Builds the caller's view: all pages as loaded, the catalog widgets whose access lists
        /// name the caller or one of their groups with flags set from that entry, and whether the
        /// caller is a super-admin.
        /// </summary>
        [OperationContract]
        public PBUser GetCurrentUserConfig()
        {
           
            PBUser poshUser = new PBUser();
            List<PBPage> userPages = new List<PBPage>();
            
            // The cast requires a Windows identity; other identity types throw
            // InvalidCastException.
            WindowsIdentity ID = (WindowsIdentity)HttpContext.Current.User.Identity;
            List<string> groups = this.GetGroups();
            
            poshUser.Name = ID.Name;
            
            PBConfiguration config = (this.LoadConfig());
            
            // Pages are returned as loaded, without filtering against their access lists.
            poshUser.UserPages = config.PoshBoardPages;
            
            foreach (PBWidget script in config.PoshBoardWidgets)
            {

                foreach (var access in script.Accesses)
                {
                    
                    // The user name is compared case-insensitively, but groups.Contains is an
                    // exact, case-sensitive match against the DOMAIN\Group names from GetGroups.
                    // The member type of the access entry is not checked here.
                    if (access.AccessName.ToLower() == ID.Name.ToLower() || groups.Contains(access.AccessName))
                    {
                        
                        // Each flag is true only for the text "true" in any casing, such as "True"
                        // or "TRUE". Any other value, including "yes", gives false.
                        if (access.AccessImpersonate.ToLower() == "true")
                        {
                            script.IsImpersonated = true;
                        }
                        else
                        {
                            script.IsImpersonated = false;
                        }
                        //check for "live update access"
                        if (access.AccessLiveRefresh.ToLower() == "true")
                        {
                            script.LiveUpdateVisible = true;
                        }
                        else
                        {
                            script.LiveUpdateVisible = false;
                        }

                        // AccessType "Administrator" in any casing marks the widget as
                        // administered by this user, and every other type clears the flag.
                        if (access.AccessType.ToLower() == "administrator")
                        {
                            script.IsAdmin = true;
                        }
                        else
                        {
                            script.IsAdmin = false;
                        }

                        // check for the "default access"
                        if (access.AccessDefault.ToLower() == "true")
                        {
                            script.IsDefault = true;
                        }
                        else
                        {
                            script.IsDefault = false;
                        }
                        // The widget is added once per matching access. When both the user and one
                        // of their groups are listed, the same PBWidget instance is added twice
                        // and its flags hold the values of the last matching entry.
                        poshUser.UserWidgets.Add(script);
                    }
                }
            }

            //check if the user is a Super Administrator as well




            bool isAdmin = false;

            // Uses the Admins list already loaded by LoadConfig, with the same user-or-group rule
            // as CheckSuperAdmin.
            foreach (var superadmin in config.SuperAdmins)
            {
                if (this.CheckUser(superadmin) || this.CheckGroup(superadmin))
                {
                    isAdmin = true;
                    
                }
            }
            
            poshUser.IsAdmin = isAdmin;
            return poshUser;
        }


        #endregion
        #region private functions

        /// <summary>
        /// Removes everything from the first "#BYPASS#" marker through the end of the last one. For
        /// "a#BYPASS#b#BYPASS#c", the start is 1, the last marker is at 10, the count is 10-1+8=17,
        /// and the result is "ac". A single marker is removed on its own, and code without a marker
        /// is returned unchanged.
        /// </summary>
        private string RemoveBypass(string poshCode)
        {
            int strStart;

            strStart = poshCode.IndexOf("#BYPASS#");
            int count;
            // 8 is the length of "#BYPASS#", so the removed range ends just after the last marker.
            count = poshCode.LastIndexOf("#BYPASS#") - strStart + 8;
            if (strStart != -1 && count != 0)
            {
                poshCode = poshCode.Remove(strStart, count);
            }

            return poshCode;
        }

        /// <summary>
        /// Returns true only for a "group" entry, in any casing, whose name equals one of the
        /// caller's group names, compared case-insensitively.
        /// </summary>
        private bool CheckGroup(Access access)
        {
            List<string> userGroups = new List<string>();
            userGroups = this.GetGroups();
            bool retValue = false;
            
            if (access.AccessMemberType.ToLower() == "group")
            {
                foreach (var group in userGroups)
                {
                    if (group.ToLower() == access.AccessName.ToLower())
                    {
                        retValue = true;
                    }
                }
            }
            return retValue;
        }
        /// <summary>
        /// Wraps plain text in a TextBox PBElement named "DirectOutput" with fixed display
        /// properties. It is used when script output is not already a PBElement.
        /// </summary>
        private PBElement RenderTextBox(string text)
        {
            PBElement textElement = new PBElement();
            textElement.Type = "TextBox";
            textElement.Name = "DirectOutput";
            textElement.Properties = new Dictionary<string, List<object>>();
            textElement.Events = new List<PBEvent>();
            textElement.Properties = new Dictionary<string, List<object>>();
            textElement.Margin = new List<double>();
            textElement.Events = new List<PBEvent>();
            textElement.Content = new List<PBElement>();
            List<object> textProperty = new List<object>();
            textProperty.Add(text);
            // Each PropUpdater.Update call returns the dictionary, which is assigned back before
            // the next property is set.
            textElement.Properties = PropUpdater.Update(textElement.Properties, "AcceptReturn", true);
            textElement.Properties = PropUpdater.Update(textElement.Properties, "FontSize", 14);
            textElement.Properties = PropUpdater.Update(textElement.Properties, "TextHorizontalAlignment", "Left");
            textElement.Properties = PropUpdater.Update(textElement.Properties, "TextVerticalAlignment", "Top");
            textElement.Properties = PropUpdater.Update(textElement.Properties, "TextWrapping", "NoWrap");
            textElement.Properties = PropUpdater.Update(textElement.Properties, "HorizontalScrollBarVisibility", "Auto");
            textElement.Properties = PropUpdater.Update(textElement.Properties, "VerticalScrollBarVisibility", "Auto");
            textElement.Properties = PropUpdater.Update(textElement.Properties, "ForeGround", "White");
            textElement.Properties = PropUpdater.Update(textElement.Properties, "BackGround", "DarkBlue");
            // Text is stored as a one-element list holding the string, the same list-of-values
            // shape the other properties use.
            textElement.Properties.Add("Text", textProperty);
            return textElement;
        }
        /// <summary>
        /// Turns the SIDs of the request's logon identity into NTAccount names such as
        /// DOMAIN\Group. Translate throws IdentityNotMappedException for a SID that cannot be
        /// mapped, and that exception propagates to the caller.
        /// </summary>
        private List<string> GetGroups()
        {
            List<string> groups = new List<string>();
            foreach (IdentityReference group in HttpContext.Current.Request.LogonUserIdentity.Groups)
            {
                groups.Add(group.Translate(typeof(System.Security.Principal.NTAccount)).ToString());
            }
            return groups;
        }
        /// <summary>
        /// Runs the code in a new runspace and returns the first output object as a PBElement.
        /// Plain strings and other objects are rendered as a text box. Any exception turns into an
        /// element with Type "ERROR" whose Name holds the message.
        /// </summary>
        private PBElement GetPBElement(string code,bool impersonation)
        {
            PBElement result = new PBElement();
            // Bypass sections are stripped before anything runs, so code between the markers never
            // executes.
            code = RemoveBypass(code);
            WindowsImpersonationContext wic = null;
            Runspace poshRunspace = null;
            try
            {
                WindowsIdentity ID = (WindowsIdentity)HttpContext.Current.User.Identity;
                if (impersonation)
                {
                     // wic is set only here, and impersonation starts before the runspace is
                     // created and opened.
                     wic = ID.Impersonate();
                }
                // The default session gets every cmdlet of PoshBoardSnapIn added by name, so
                // scripts can call them without loading a snap-in.
                InitialSessionState poshSession = InitialSessionState.CreateDefault();
                foreach (CmdletConfigurationEntry cmdlet in new PoshBoard.PowerShell.PoshBoardSnapIn().Cmdlets)
                    poshSession.Commands.Add(new SessionStateCmdletEntry(cmdlet.Name, cmdlet.ImplementingType, cmdlet.HelpFileName));
                poshRunspace = RunspaceFactory.CreateRunspace(poshSession);
                poshRunspace.Open();
                Pipeline pipeline = poshRunspace.CreatePipeline();
                pipeline.Commands.AddScript(code);
                // Invoke collects all output objects, but only the first is used. An empty result
                // makes results[0] throw, and the catch below turns that into an ERROR element.
                Collection<PSObject> results = pipeline.Invoke();
                pipeline.Stop();
                //Check output object type          
                //if output is not PBElement, convert it to string then to PBElement type textbox.
                Type objType = results[0].ImmediateBaseObject.GetType();
                // The check compares only the short type name, so "PBElement" takes the cast
                // branch and "String" takes the text-box branch.
                if (objType.Name != "PBElement")
                {
                    if (objType.Name == "String")
                    {
                        result = RenderTextBox(results[0].ImmediateBaseObject.ToString());
                    }
                    else
                    {
                        // The whole script runs a second time with its output piped to Out-String,
                        // which joins the formatted output into one string. On this path any side
                        // effects of the script happen twice.
                        Pipeline pipeline2 = poshRunspace.CreatePipeline();
                        pipeline2.Commands.AddScript(code);
                        pipeline2.Commands.Add("out-string");
                        Collection<PSObject> results2 = pipeline2.Invoke();
                        
                        result = RenderTextBox(results2[0].ImmediateBaseObject.ToString());
                    }

                }
                else
                {
                    result = (PBElement)results[0].ImmediateBaseObject;
                }
                if (impersonation)
                {
                    wic.Undo();
                }
            }
            catch (Exception ex)
            {
                // wic is non-null only when impersonation was requested and had started, so the
                // identity is restored even when the script throws.
                if (wic != null)
                {
                    wic.Undo();
                }
                PBElement errorScript = new PBElement();
                errorScript.Type = "ERROR";
                // The exception message travels in Name, because the client reads it from the
                // element Type "ERROR".
                errorScript.Name = ex.Message;
                result = errorScript;   
            }
            finally
            {
                // The runspace is disposed on both the success and the error path.
                if (poshRunspace != null)
                {
                    poshRunspace.Dispose();
                }
            }
            
            return result;
        }
        /// <summary>
        /// Guards all four bulk-save methods: it throws UnauthorizedAccessException unless
        /// CheckSuperAdmin finds the caller in Admins.
        /// </summary>
        private void DemandSuperAdmin()
        {
            if (!CheckSuperAdmin()) { throw new UnauthorizedAccessException("Only a super administrator can save the configuration."); }
        }
        /// <summary>
        /// Returns true only for a "user" entry, in any casing, whose name equals the caller's
        /// identity name, compared case-insensitively.
        /// </summary>
        private bool CheckUser(Access access)
        {
            string userName = HttpContext.Current.User.Identity.Name;
            bool retValue = false;
            if (access.AccessMemberType.ToLower() == "user")
            {
                if (access.AccessName.ToLower() == userName.ToLower())
                {
                    retValue = true;
                }
            }
   
            return retValue;

        }

        #endregion
    }
}
