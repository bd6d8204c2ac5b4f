// Stand-in: Windows PowerShell's snap-in API (CustomPSSnapIn, CmdletConfigurationEntry), which
// PowerShell 7 dropped. It holds what PoshBoardSnapIn overrides and hands on; the service turns its
// Cmdlets into the runspace's commands.
using System;
using System.Collections.ObjectModel;
using System.Management.Automation.Runspaces;

namespace System.Management.Automation
{
    public abstract class CustomPSSnapIn
    {
        public abstract string Name { get; }
        public abstract string Vendor { get; }
        public virtual string VendorResource { get { return null; } }
        public abstract string Description { get; }
        public virtual string DescriptionResource { get { return null; } }
        public virtual Collection<CmdletConfigurationEntry> Cmdlets { get { return null; } }
    }
}

namespace System.Management.Automation.Runspaces
{
    public sealed class CmdletConfigurationEntry
    {
        public CmdletConfigurationEntry(string name, Type implementingType, string helpFileName)
        {
            Name = name;
            ImplementingType = implementingType;
            HelpFileName = helpFileName;
        }

        public string Name { get; private set; }
        public Type ImplementingType { get; private set; }
        public string HelpFileName { get; private set; }
    }
}
