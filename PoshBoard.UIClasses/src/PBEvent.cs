/*
 * Describes an event by source, name, script and target strings, plus a references list that
 * starts null.
 */
using System.Collections.Generic;

namespace PoshBoard.UIClasses
{
    public class PBEvent
    {
        public string Source { get; set; }
        public string Name { get; set; }
        public string Script { get; set; }
        public string Target { get; set; }
        public List<string> References { get; set; }
    }
}
