// Stand-in: ASP.NET's request context (System.Web.HttpContext), which has no IIS to come from
// here. The host (stubs/Start) sets Current for a request: the site folder that MapPath resolves
// against, and the signed-in identity with its groups.
using System.IO;
using System.Security.Principal;

namespace System.Web
{
    public class HttpContext
    {
        public HttpContext(string siteFolder, WindowsIdentity identity)
        {
            Server = new HttpServerUtility(siteFolder);
            User = new GenericPrincipal(identity, null);
            Request = new HttpRequest(identity);
        }

        public static HttpContext Current { get; set; }

        public HttpServerUtility Server { get; private set; }
        public IPrincipal User { get; private set; }
        public HttpRequest Request { get; private set; }
    }

    public class HttpServerUtility
    {
        readonly string siteFolder;

        public HttpServerUtility(string siteFolder) { this.siteFolder = siteFolder; }

        public string MapPath(string path)
        {
            return Path.GetFullPath(Path.Combine(siteFolder, path.TrimStart('~', '/', '\\')));
        }
    }

    public class HttpRequest
    {
        public HttpRequest(WindowsIdentity identity) { LogonUserIdentity = identity; }

        public WindowsIdentity LogonUserIdentity { get; private set; }
    }
}
