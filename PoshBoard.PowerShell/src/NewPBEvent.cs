/*
 * Cmdlet that builds a PBEvent from its parameters and writes it to the pipeline. Target and each
 * References entry may be either a plain name string or a PowerShell-wrapped PBElement. In both
 * cases only a name string is stored, so the event refers to elements by name.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    [Cmdlet("New", "PBEvent")]
    public class NewPBEvent : PSCmdlet
    {
        private string _Name;
        [Parameter(Position = 0, Mandatory = false)]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

    	
        private Object _Target;
        [Parameter(Position = 1, Mandatory = true)]
    	public Object Target
        {
            get
            {
                return _Target;
            }
            set
            {
                _Target = value;
            }
        }
    	
        private string _Script;
        [Parameter(Position = 2, Mandatory = false)]
    	public string Script
        {
            get
            {
                return _Script;
            }
            set
            {
                _Script = value;
            }
        }

    	
        private List<Object> _References;
        [Parameter(Position = 3, Mandatory = false)]
    	public List<Object> References
        {
            get
            {
                return _References;
            }
            set
            {
                _References = value;
            }
        }
    
        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            PBEvent pbevent = new PBEvent();
            // References always starts as an empty list, so the emitted event has one even when no
            // References parameter is given.
            pbevent.References = new List<string>();

            if (_Name != "") pbevent.Name = _Name;

            // Only an exact PSObject wrapper is unwrapped, and its base object must be a PBElement
            // or the cast throws. Any other value must be a string, or the cast in the else branch
            // throws.
            Type type = _Target.GetType();
            if (type == typeof(PSObject))
            {
                PSObject reference = (PSObject)_Target;
                PBElement element = (PBElement)reference.ImmediateBaseObject;
                pbevent.Target = element.Name;
            }
            else
            {
                pbevent.Target = (string)_Target;
            }

            if (_Script != "") pbevent.Script = _Script;

            // When References is not bound it stays null, so this loop is skipped and the list
            // stays empty.
            if (_References != null)
            {
                foreach (Object reference in _References)
                {
                    // Resolved the same way as Target: wrapped elements add their Name, strings
                    // are added as given, and the input order is kept.
                    type = reference.GetType();
                    if (type == typeof(PSObject))
                    {
                        PSObject psref = (PSObject)reference;
                        PBElement element = (PBElement)psref.ImmediateBaseObject;
                        pbevent.References.Add(element.Name);
                    }
                    else
                    {
                        pbevent.References.Add((string)reference);
                    }
                }
            }

            WriteObject(pbevent);
        }

    }
}
