/*
 * Builds a page-side event from a PBEvent by copying its name, references, script, source and
 * target. It adds a target type, a string-to-string map of typed references and a reference
 * script, which callers fill in after construction.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using PoshBoard.UIClasses;

namespace PoshBoard.Silverlight
{
    public class PageEvent : PBEvent
    {
        public PageEvent(PBEvent poshEvent)
        {
            this.Name = poshEvent.Name;
            this.References = poshEvent.References;
            this.Script = poshEvent.Script;
            this.Source = poshEvent.Source;
            this.Target = poshEvent.Target;
        }
        public String TargetType { get; set; }

        /// <summary>
        /// Starts as an empty map, so TypedReferences returns an empty map rather than null until
        /// the setter replaces it.
        /// </summary>
        private Dictionary<String, String> typedReferences = new Dictionary<String, String>();

        public Dictionary<String, String> TypedReferences
        {
            get { return typedReferences; }
            set { typedReferences = value; }
        }

        public String RefScript { get; set; }
    }
}
