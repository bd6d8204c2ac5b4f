// Stand-in: WCF's ASP.NET compatibility attribute (System.ServiceModel.Activation), which .NET 10's
// WCF client packages lack. Without IIS it marks the service and does nothing more.
namespace System.ServiceModel.Activation
{
    public enum AspNetCompatibilityRequirementsMode
    {
        NotAllowed,
        Allowed,
        Required
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AspNetCompatibilityRequirementsAttribute : Attribute
    {
        public AspNetCompatibilityRequirementsMode RequirementsMode { get; set; }
    }
}
