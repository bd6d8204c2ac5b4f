/*
 * Holds one access rule as plain string properties with no logic; PBWidget keeps a list of them in
 * Accesses.
 */
namespace PoshBoard.UIClasses
{
    public class Access
    {
        public string AccessName { get; set; }
        public string AccessMemberType { get; set; }
        public string AccessType { get; set; }
        public string AccessDefault { get; set; }
        public string AccessImpersonate { get; set; }
        public string AccessLiveRefresh { get; set; }
    }
}
