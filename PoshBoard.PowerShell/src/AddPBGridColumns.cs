/*
 * Cmdlet that sets the grid columns of a PoshBoard element. ProcessRecord assigns the bound column
 * list to the element, changing it in place, and writes no output.
 */
using System.Collections.Generic;
using System.Management.Automation;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    [Cmdlet("Add", "PBGridColumns")]
    public class AddPBGridColumns : PSCmdlet
    {
        private PBElement _Element = new PBElement();

        [Parameter(Position = 1, Mandatory = true, ValueFromPipeline = true)]
        public PBElement inputobject
        {
            get
            {
                return _Element;
            }
            set
            {
                _Element = value;
            }
        }

        private List<PBGridColumn> _PBGridColumns = new List<PBGridColumn>();

        /// <summary>
        /// Both parameters accept pipeline input, so a piped object may bind to either one,
        /// depending on its type.
        /// </summary>
        [Parameter(Position = 2, Mandatory = true, ValueFromPipeline = true)]
        public List<PBGridColumn> PBGridColumns
        {
            get
            {
                return _PBGridColumns;
            }
            set
            {
                _PBGridColumns = value;
            }
        }
    
        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            // Replaces any existing columns instead of appending. The element keeps this same list
            // object, so later changes to the list show on the element.
            _Element.GridColumns = _PBGridColumns;
        }

    }
}
