/*
 * Tests that read and write the site configuration through PowerShellService. Each test calls
 * Site.Open, which may take a user and groups and returns the configuration file's path;
 * Site.SignIn then changes who is signed in against that same file. A test reads with LoadConfig,
 * GetCurrentUserConfig or CheckSuperAdmin, saves through one of the Save methods, then loads again
 * to check what was written. The helpers build the back-config items and access entries these
 * saves take.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Xml.Linq;
using PoshBoard.UIClasses;
using PoshBoard.Web;
using Xunit;

namespace PoshBoard.Tests
{
    /// <summary>The configuration jobs of PowerShellService on a copy of the shipped file (S7-S11).</summary>
    public class ConfigTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so every test starts with its own
        /// service.
        /// </summary>
        readonly PowerShellService service = new PowerShellService();

        /// <summary>
        /// Values holds the choices separated by ";", and SelectedValue is the one picked.
        /// </summary>
        static PBBackConfigItem Item(string name, string values, string selected)
        {
            return new PBBackConfigItem { Name = name, Label = name, Type = "ComboBox", Values = values, SelectedValue = selected };
        }

        /// <summary>
        /// Each entry has the access type "User", is a default, and has impersonation and live
        /// refresh turned off; only the name and the member type ("User" or "Group") change.
        /// </summary>
        static Access Member(string name, string type)
        {
            return new Access { AccessName = name, AccessMemberType = type, AccessType = "User", AccessDefault = "true", AccessImpersonate = "false", AccessLiveRefresh = "false" };
        }

        [Fact]
        public void CurrentUserGetsTheWidgetsOfAGroupWithItsFlags()
        {
            // Alice's only group is Everyone, which gives her the widgets Hello and Memory and no
            // admin rights.
            Site.Open("alice", "Everyone");
            PBUser user = service.GetCurrentUserConfig();

            Assert.Equal(("alice", false), (user.Name, user.IsAdmin));
            Assert.Equal(new[] { "Hello", "Memory" }, user.UserWidgets.Select(w => w.Name));
            PBWidget hello = user.UserWidgets[0];
            Assert.Equal((false, true, false, true), (hello.IsImpersonated, hello.LiveUpdateVisible, hello.IsAdmin, hello.IsDefault));
            Assert.Equal("Home", user.UserPages.Single().Name);
        }

        [Fact]
        public void AdministratorGroupGetsAdminWidgetsAndIsAdmin()
        {
            // In the Administrators group, bob sees only Drives, marked impersonated and admin. He
            // is also a super admin, because that group is the one SuperAdmins entry.
            Site.Open("bob", "BUILTIN\\Administrators");
            PBUser user = service.GetCurrentUserConfig();

            PBWidget drives = user.UserWidgets.Single();
            Assert.Equal(("Drives", true, false, true, false), (drives.Name, drives.IsImpersonated, drives.LiveUpdateVisible, drives.IsAdmin, drives.IsDefault));
            Assert.True(user.IsAdmin);
            Assert.True(service.CheckSuperAdmin());
        }

        [Fact]
        public void UserInNoAccessListGetsNoWidgetsAndIsNoAdmin()
        {
            // Guests appears in no access list, so carol gets nothing.
            Site.Open("carol", "Guests");

            Assert.Empty(service.GetCurrentUserConfig().UserWidgets);
            Assert.False(service.GetCurrentUserConfig().IsAdmin);
            Assert.False(service.CheckSuperAdmin());
        }

        [Fact]
        public void LoadConfigReadsWidgetsPagesAndAdmins()
        {
            Site.Open();
            PBConfiguration config = service.LoadConfig();

            Assert.Equal(new[] { "Hello", "Memory", "Drives" }, config.PoshBoardWidgets.Select(w => w.Name));
            Assert.Equal(("Everyone", "Group", 200), (config.PoshBoardWidgets[0].Accesses.Single().AccessName, config.PoshBoardWidgets[0].Accesses[0].AccessMemberType, config.PoshBoardWidgets[0].Height));
            Assert.Contains("New-PBTextBox", config.PoshBoardWidgets[0].Code);
            PBPage home = config.PoshBoardPages.Single();
            Assert.Equal(("Home", "DashBoard", 600), (home.Name, home.Type, home.Height));
            Assert.Equal(new[] { "Hello", "Memory" }, home.WidgetList.Select(w => w.Source));
            // A page widget names its widget in Source and carries that widget's Code, so Home's
            // first entry has Hello's code.
            Assert.Equal(config.PoshBoardWidgets[0].Code, home.WidgetList[0].Code);
            Assert.Equal("Good morning", home.WidgetList[0].BackConfigItems.Single().SelectedValue);
            Assert.Equal("BUILTIN\\Administrators", config.SuperAdmins.Single().AccessName);
            Assert.Equal("Group", service.LoadSuperAdmins().Single().AccessMemberType);
        }

        [Fact]
        public void SaveScriptWritesTheWidgetAndCarriesItsBackConfigIntoEveryPageWidget()
        {
            string file = Site.Open();
            PBPage home = service.LoadConfig().PoshBoardPages[0];
            // A second Hello on Home with no back config. After Hello and Memory it sits at index
            // 2, which the checks below rely on.
            home.WidgetList.Add(new PBWidget { Name = "Hello again", Source = "Hello" });
            home.Snapshot = "";
            service.SavePage(home);

            service.SaveScript(new PBWidget
            {
                Name = "Hello",
                Code = "'hi'",
                Snapshot = Convert.ToBase64String(new byte[] { 1, 2, 3 }),
                BackConfigItems = new List<PBBackConfigItem> { Item("Greeting", "Hello;Good morning;Hey", "Hey"), Item("Color", "Red;Blue", "Red") }
            });

            // The file is read as raw XML to check what SaveScript wrote; Code is trimmed because
            // the element's text may have surrounding whitespace.
            XElement widget = XDocument.Load(file).Root.Element("Widgets").Elements("Widget").First();
            Assert.Equal("'hi'", widget.Element("Code").Value.Trim());
            Assert.Equal(new byte[] { 1, 2, 3 }, Convert.FromBase64String(widget.Element("Snapshot").Value));
            Assert.Equal(2, widget.Element("BackConfig").Elements().Count());
            List<PBWidget> pageWidgets = service.LoadConfig().PoshBoardPages[0].WidgetList;
            // The page kept its choice where it is still offered and took the widget's elsewhere.
            Assert.Equal(new[] { ("Greeting", "Good morning"), ("Color", "Red") }, pageWidgets[0].BackConfigItems.Select(i => (i.Name, i.SelectedValue)));
            // The page item now offers the widget's list of values in place of its own.
            Assert.Equal("Hello;Good morning;Hey", pageWidgets[0].BackConfigItems[0].Values);
            // The added page widget had no choices of its own, so it takes both of the widget's:
            // "Hey" and "Red".
            Assert.Equal(new[] { ("Greeting", "Hey"), ("Color", "Red") }, pageWidgets[2].BackConfigItems.Select(i => (i.Name, i.SelectedValue)));
        }

        [Fact]
        public void SavePageUpdatesAPageOrCreatesIt()
        {
            Site.Open();
            PBPage home = service.LoadConfig().PoshBoardPages[0];
            // Home already exists, so this save changes it; "Ops" is new, so the next save adds it
            // after Home.
            home.Type = "Tab";
            home.Snapshot = Convert.ToBase64String(new byte[] { 9 });
            home.WidgetList.RemoveAt(0);
            service.SavePage(home);
            service.SavePage(new PBPage
            {
                Name = "Ops", Type = "Simple", Height = 300, Snapshot = "",
                WidgetList = new List<PBWidget> { new PBWidget { Name = "Disks", Source = "Drives", BackConfigItems = new List<PBBackConfigItem> { Item("Unit", "GB;MB", "GB") } } }
            });

            List<PBPage> pages = service.LoadConfig().PoshBoardPages;
            // Byte 9 encodes to "CQ=="; dropping index 0 leaves only Memory on the page.
            Assert.Equal(("Tab", "CQ==", "Memory"), (pages[0].Type, pages[0].Snapshot.Trim(), pages[0].WidgetList.Single().Name));
            Assert.Equal(("Ops", "Simple", 300), (pages[1].Name, pages[1].Type, pages[1].Height));
            Assert.Equal(("Disks", "Drives", "GB"), (pages[1].WidgetList.Single().Name, pages[1].WidgetList[0].Source, pages[1].WidgetList[0].BackConfigItems.Single().SelectedValue));
        }

        [Fact]
        public void UpdatePageRenamesAndDeletePageRemoves()
        {
            Site.Open();
            PBPage home = service.LoadConfig().PoshBoardPages[0];

            service.UpdatePage(home, "Start");
            Assert.Equal("Start", service.LoadConfig().PoshBoardPages.Single().Name);
            // Only the name is given, so the page to delete is found by name.
            service.DeletePage(new PBPage { Name = "Start" });
            Assert.Empty(service.LoadConfig().PoshBoardPages);
        }

        [Fact]
        public void SaveWidgetsAndSavePagesWriteWhatLoadConfigReadsBack()
        {
            Site.Open("bob", "BUILTIN\\Administrators");
            PBConfiguration config = service.LoadConfig();
            // This removes Drives, changes Hello's height and gives alice access to it, takes
            // Hello off Home and adds a page "Second".
            config.PoshBoardWidgets.RemoveAt(2);
            config.PoshBoardWidgets[0].Height = 120;
            config.PoshBoardWidgets[0].Accesses.Add(Member("alice", "User"));
            config.PoshBoardPages[0].WidgetList.RemoveAt(0);
            config.PoshBoardPages.Add(new PBPage { Name = "Second", Type = "Simple", Height = 10, Accesses = new List<Access> { Member("Everyone", "Group") } });

            service.SaveWidgets(config);
            service.SavePages(config);

            PBConfiguration saved = service.LoadConfig();
            Assert.Equal(new[] { "Hello", "Memory" }, saved.PoshBoardWidgets.Select(w => w.Name));
            Assert.Equal((120, "alice"), (saved.PoshBoardWidgets[0].Height, saved.PoshBoardWidgets[0].Accesses[1].AccessName));
            // Memory's code and Hello's back config come back unchanged, so saving widgets keeps
            // what the test did not touch.
            Assert.Equal(config.PoshBoardWidgets[1].Code, saved.PoshBoardWidgets[1].Code);
            Assert.Equal("Greeting", saved.PoshBoardWidgets[0].BackConfigItems.Single().Name);
            Assert.Equal(new[] { "Home", "Second" }, saved.PoshBoardPages.Select(p => p.Name));
            Assert.Equal("Memory", saved.PoshBoardPages[0].WidgetList.Single().Name);
            Assert.Equal("Everyone", saved.PoshBoardPages[1].Accesses.Single().AccessName);
        }

        [Fact]
        public void SaveConfigWritesTheWidgetsAsTheSignedInUser()
        {
            Site.Open("bob", "BUILTIN\\Administrators");
            PBConfiguration config = service.LoadConfig();
            config.PoshBoardWidgets.RemoveAt(0);
            config.PoshBoardWidgets[0].Code = "'memory'";

            service.SaveConfig(config);

            PBConfiguration saved = service.LoadConfig();
            Assert.Equal(new[] { "Memory", "Drives" }, saved.PoshBoardWidgets.Select(w => w.Name));
            Assert.Equal("'memory'", saved.PoshBoardWidgets[0].Code.Trim());
            Assert.Equal("Everyone", saved.PoshBoardWidgets[0].Accesses.Single().AccessName);
            // Once SaveConfig returns, GetCurrent again gives the OS user, so any impersonation
            // used while saving has been undone.
            Assert.Equal(Environment.UserName, WindowsIdentity.GetCurrent().Name);
        }

        [Fact]
        public void SaveSuperAdminsNamesTheAdministratorsByUserOrGroup()
        {
            string file = Site.Open("alice", "Everyone");
            Assert.False(service.CheckSuperAdmin());
            PBConfiguration config = service.LoadConfig();
            // Alice is no admin, so each save that changes admins, widgets or pages is refused and
            // the admin check stays false.
            Assert.Throws<UnauthorizedAccessException>(() => service.SaveSuperAdmins(new PBWidget { Accesses = new List<Access> { Member("alice", "User") } }));
            Assert.Throws<UnauthorizedAccessException>(() => service.SaveConfig(config));
            Assert.Throws<UnauthorizedAccessException>(() => service.SaveWidgets(config));
            Assert.Throws<UnauthorizedAccessException>(() => service.SavePages(config));
            Assert.False(service.CheckSuperAdmin());

            Site.SignIn(file, "bob", "BUILTIN\\Administrators");
            // The list of super admins is replaced, not added to: afterwards bob's Administrators
            // group is no longer in it.
            service.SaveSuperAdmins(new PBWidget { Accesses = new List<Access> { Member("ALICE", "User"), Member("Ops", "Group") } });

            Assert.Equal(new[] { ("ALICE", "User"), ("Ops", "Group") }, service.LoadSuperAdmins().Select(a => (a.AccessName, a.AccessMemberType)));
            Assert.False(service.CheckSuperAdmin());
            Site.SignIn(file, "alice", "Everyone");
            // "alice" matches the entry "ALICE", so user names are compared without regard to
            // case.
            Assert.True(service.CheckSuperAdmin());
            Assert.True(service.GetCurrentUserConfig().IsAdmin);
            // Bob's group "ops" matches the entry "Ops", so he may save, and he is still a super
            // admin afterwards.
            Site.SignIn(file, "bob", "ops");
            service.SaveSuperAdmins(new PBWidget { Accesses = new List<Access> { Member("Ops", "Group") } });
            Assert.True(service.CheckSuperAdmin());
        }
    }
}
