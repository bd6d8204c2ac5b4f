// Stand-in: Windows sign-in (WindowsIdentity, impersonation, group names), which throws
// PlatformNotSupportedException on Linux. An identity is a name with its groups; impersonating it
// only makes it the one GetCurrent returns until Undo.
using System.Collections.Generic;

namespace System.Security.Principal
{
    public class WindowsIdentity : IIdentity
    {
        static WindowsIdentity impersonated;

        public WindowsIdentity(string name, IEnumerable<string> groups)
        {
            Name = name;
            Groups = new List<IdentityReference>();
            foreach (string group in groups) Groups.Add(new NTAccount(group));
        }

        public string Name { get; private set; }
        public string AuthenticationType { get { return "Negotiate"; } }
        public bool IsAuthenticated { get { return true; } }
        public List<IdentityReference> Groups { get; private set; }

        /// <summary>The impersonated identity, else the user this process runs as, who like every
        /// signed-in Windows user is in the group Everyone.</summary>
        public static WindowsIdentity GetCurrent()
        {
            return impersonated ?? new WindowsIdentity(Environment.UserName, new string[] { "Everyone" });
        }

        public WindowsImpersonationContext Impersonate()
        {
            WindowsImpersonationContext context = new WindowsImpersonationContext(impersonated);
            impersonated = this;
            return context;
        }

        internal static void Revert(WindowsIdentity previous)
        {
            impersonated = previous;
        }
    }

    public class WindowsImpersonationContext
    {
        readonly WindowsIdentity previous;

        internal WindowsImpersonationContext(WindowsIdentity previous)
        {
            this.previous = previous;
        }

        public void Undo()
        {
            WindowsIdentity.Revert(previous);
        }
    }

    public abstract class IdentityReference
    {
        public abstract string Value { get; }
        public abstract IdentityReference Translate(Type targetType);
        public override string ToString() { return Value; }
    }

    /// <summary>A group or user by its account name; it translates to itself.</summary>
    public sealed class NTAccount : IdentityReference
    {
        readonly string name;

        public NTAccount(string name) { this.name = name; }

        public override string Value { get { return name; } }

        public override IdentityReference Translate(Type targetType)
        {
            if (targetType != typeof(NTAccount)) throw new ArgumentException("Only NTAccount names are known here.", "targetType");
            return this;
        }
    }
}
