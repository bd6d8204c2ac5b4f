using System;
using System.IO;
using System.Security.Principal;
using System.Web;
using PoshBoard.UIClasses;
using PoshBoard.Web;
using Xunit;

// HttpContext.Current is one static request, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PoshBoard.Tests
{
    /// <summary>
    /// A request as the start makes it: a temporary copy of the shipped configuration as the site
    /// folder and a signed-in user with groups.
    /// </summary>
    static class Site
    {
        public static string Open(string user = "alice", params string[] groups)
        {
            string folder = Path.Combine(Path.GetTempPath(), "poshboard-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(AppContext.BaseDirectory, "PoshBoardWebConfig.xml"), Path.Combine(folder, "PoshBoardWebConfig.xml"));
            HttpContext.Current = new HttpContext(folder, new WindowsIdentity(user, groups.Length == 0 ? new[] { "Everyone" } : groups));
            return Path.Combine(folder, "PoshBoardWebConfig.xml");
        }

        public static void SignIn(string file, string user, params string[] groups)
        {
            HttpContext.Current = new HttpContext(Path.GetDirectoryName(file), new WindowsIdentity(user, groups));
        }

        public static PBElement Run(string code, bool impersonation = false)
        {
            Open();
            return new PowerShellService().GeneratePBElement(code, impersonation);
        }

        public static object Prop(PBElement element, string key)
        {
            return element.Properties[key][0];
        }
    }
}
