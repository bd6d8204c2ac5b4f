using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using PoshBoard.UIClasses;


namespace PoshBoard.PowerShell
{
    /// <summary>
    /// Emits a single grid column with the given name, type and data for use in a grid built by
    /// hand.
    /// </summary>
    [Cmdlet(VerbsCommon.New, "PBGridColumn")]
    public class NewPBGridColumn : PSCmdlet
    {
        #region properties

        /// <summary>
        /// Name of the elment to create
        /// </summary>
        [Parameter(Position = 1, Mandatory = true)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Column Data type: String, Boolean, Date, Image
        /// </summary>
        [ValidateSet("String", "Boolean", "Date", "Image")]
        [Parameter(Position = 2, Mandatory = true)]
        public string DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }

        /// <summary>
        /// Column Data
        /// </summary>
        [Parameter(Position = 3, Mandatory = false)]
        public List<object> Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        /// <summary>
        /// To store the name of the UI element
        /// </summary>
        string _Name;

        /// <summary>
        /// To store column data type
        /// </summary>
        string _DataType;

        /// <summary>
        /// To store data for the specific column
        /// </summary>
        List<object> _Data = new List<object>();
        #endregion
        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            //Grid container elemnt
            PBGridColumn column = new PBGridColumn();
            column.Data = new List<object>();
            column.DataType = _DataType;
            column.Name = _Name;
            // The caller's list replaces the empty list just created, so the column shares that
            // list rather than copying it.
            column.Data = _Data;

            WriteObject(column);
        }
    }

}
