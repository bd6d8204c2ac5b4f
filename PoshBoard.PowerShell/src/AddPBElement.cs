/*
 * Appends PBElement objects to the Content list of an existing PBElement. For each processed
 * record, every entry of Elements is added in order to inputobject.Content. Nothing is written to
 * the pipeline, so the change shows only in the object that was passed in.
 */
using System.Collections.Generic;
using System.Management.Automation;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    [Cmdlet(VerbsCommon.Add, "PBItem")]
    public class AddPBElement : PSCmdlet
    {

        PBElement _inputobject = new PBElement();
        List<PBElement> _Elements = new List<PBElement>();

        [Parameter(Position = 1, Mandatory = true, ValueFromPipeline = true)]
        public PBElement inputobject
        {
            get { return _inputobject; }
            set { _inputobject = value; }
        }

        [Parameter(Position = 2, Mandatory = true, ValueFromPipeline = true)]
        public List<PBElement> Elements
        {
            get { return _Elements; }
            set { _Elements = value; }
        }


        protected override void ProcessRecord()
        {
            base.ProcessRecord();


            // Each invocation appends again, so running it twice with the same Elements adds the
            // same entries a second time.
            foreach (PBElement p in _Elements)
            {
                inputobject.Content.Add(p);
            }
        }
    }
}
