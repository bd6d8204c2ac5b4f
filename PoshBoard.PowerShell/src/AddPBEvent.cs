using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    /// <summary>
    /// Fills in an existing event on the piped element with a script, target, source and
    /// references; events are matched by name.
    /// </summary>
    [Cmdlet(VerbsCommon.Add, "PBEvent")]
    public class AddPBEvent : PSCmdlet
    {

        /// <summary>
        /// Input can be generic PSObjects or other Powershell types
        /// </summary>
        [Parameter(Position = 0, Mandatory = false, ValueFromPipeline = true)]
        public PBElement inputobject
        {
            get { return _inputobject; }
            set { _inputobject = value; }
        }

        [Parameter(Position = 1, Mandatory = true)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [Parameter(Position = 2, Mandatory = false)]
        public string Script
        {
            get { return _Script; }
            set { _Script = value; }
        }

        [Parameter(Position = 3, Mandatory = true)]
        public object Target
        {
            get { return _Target; }
            set { _Target = value; }
        }

        [Parameter(Position = 4, Mandatory = false)]
        public List<object> References
        {
            get { return _References; }
            set { _References = value; }
        }

        /// <summary>
        /// Only events already present on the element are changed; if none matches the name,
        /// nothing is added.
        /// </summary>
        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            foreach (PBEvent UIevent in _inputobject.Events)
            {
                // Names are compared ignoring case.
                if (UIevent.Name.ToLower() == _Name.ToLower())
                {
                    // References are replaced, not added to, each time the event is set.
                    UIevent.References = new List<string>();
                    UIevent.Script = _Script;

                    //IF the _Target variable is a PSObject it must extract base object and the name
                    if (_Target.GetType() == typeof(PSObject) && ((PSObject)_Target).ImmediateBaseObject is PBElement)
                    {
                        PSObject psObject = ((PSObject)_Target);
                        PBElement element = (PBElement)psObject.ImmediateBaseObject;
                        UIevent.Target = element.Name;
                    }
                    else
                    {
                        UIevent.Target = _Target.ToString();
                    }

                    // The source is always the name of the element the event belongs to.
                    UIevent.Source = _inputobject.Name;
                    if (_References != null)
                    {
                        foreach (object reference in _References)
                        {
                            // Each reference is stored as a name, taken from an element or used
                            // directly as a string.
                            if (reference.GetType() == typeof(PSObject) && ((PSObject)reference).ImmediateBaseObject is PBElement)
                            {
                                PSObject psObject = ((PSObject)reference);
                                PBElement element = (PBElement)psObject.ImmediateBaseObject;
                                UIevent.References.Add(element.Name);
                            }
                            else
                            {
                                UIevent.References.Add(reference.ToString());
                            }
                        }
                    }

                }
            }
        }

        #region Private members

        /// <summary>
        /// To contain the input object
        /// </summary>
        PBElement _inputobject = new PBElement();

        /// <summary>
        /// Name of the event
        /// </summary>
        string _Name;

        /// <summary>
        /// Script to execute for the specific event
        /// </summary>
        string _Script;

        /// <summary>
        /// Object where to assigna the event could be a string with the element name or a PSObject
        /// </summary>
        object _Target;

        /// <summary>
        /// List of reference variables to store in the event
        /// </summary>
        List<object> _References;

        #endregion
    }
}
