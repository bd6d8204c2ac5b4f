using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    /// <summary>
    /// Collects piped objects into one DataGrid element; columns are built once from the first
    /// record, then each record adds one value per column, and the grid is written only in
    /// EndProcessing.
    /// </summary>
    [Cmdlet(VerbsData.Out, "PBDataGrid")]
    public class OutPBDataGrid : PSCmdlet
    {

        #region Private Members

        /// <summary>
        /// The collection of PSObject
        /// </summary>
        Collection<PSObject> _inputObject;

        /// <summary>
        /// The collection of properties
        /// </summary>
        object[] _properties;
        /// <summary>
        /// Counts processed records; incremented per record but not read elsewhere in this class.
        /// </summary>
        int _currentPSObject;
        /// <summary>
        /// To store the reference PSObject to evaluate columns type and names
        /// </summary>
        PSObject _ReferenceObject;
        /// <summary>
        /// True until the first record has built the column list; EndProcessing sets it back to
        /// true.
        /// </summary>
        bool _first = true;
        /// <summary>
        /// Set to false by AddData when a value cannot be stored; EndProcessing then emits an error
        /// grid instead of the data.
        /// </summary>
        bool _validGrid = true;

        /// <summary>
        /// To store the message of the exception
        /// </summary>
        string _ExceptionMessage;
        /// <summary>
        /// To store the propery where the exception occour
        /// </summary>
        string _ExceptionProperty;
        /// <summary>
        /// To store the value which throw an exception
        /// </summary>
        string _ExceptionValue;
        /// <summary>
        /// To store the index of the problematic property
        /// </summary>
        string _ExceptionIndex;


        /// <summary>
        /// Expand all rows (DataTemplate only)
        /// </summary>
        bool expand;

        /// <summary>
        /// Both default to true, so the panel and totals show unless the caller passes false.
        /// </summary>
        bool _ShowGroupPanel = true;
        bool _ShowTotals = true;

        /// <summary>
        /// List of DataGrid columns
        /// </summary>
        List<PBGridColumn> _columns = new List<PBGridColumn>();

        #endregion

        #region Properties

        /// <summary>
        /// Input can be generic PSObjects or other Powershell types
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = true)]
        public Collection<PSObject> inputObject
        {
            get { return _inputObject; }
            set { _inputObject = value; }
        }

        /// <summary>
        /// The first parameter is a collection of properties to populate the grid
        /// </summary>
        [Parameter(Position = 0, Mandatory = false)]
        public object[] Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        /// <summary>
        /// The second parameter is the element to group by
        /// </summary>
        [Parameter(Position = 1, Mandatory = false)]
        public string[] GroupBy
        {
            get { return _GroupBy; }
            set { _GroupBy = value; }
        }

        /// <summary>
        /// Name of the elment to create
        /// </summary>
        [Parameter(Position = 2, Mandatory = false)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Grid column
        /// </summary>
        [Parameter(Position = 3, Mandatory = false)]
        public int Column
        {
            get { return _Column; }
            set { _Column = value; }
        }

        /// <summary>
        /// Grid column span
        /// </summary>
        [Parameter(Position = 4, Mandatory = false)]
        public int ColumnSpan
        {
            get { return _ColumnSpan; }
            set { _ColumnSpan = value; }
        }

        /// <summary>
        /// Grid Row
        /// </summary>
        [Parameter(Position = 5, Mandatory = false)]
        public int Row
        {
            get { return _Row; }
            set { _Row = value; }
        }

        /// <summary>
        /// Grid row span
        /// </summary>
        [Parameter(Position = 6, Mandatory = false)]
        public int RowSpan
        {
            get { return _RowSpan; }
            set { _RowSpan = value; }
        }

        /// <summary>
        /// Sets manually the width of the element
        /// </summary>
        [Parameter(Position = 7, Mandatory = false)]
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        /// <summary>
        /// Sets manually the height of the element
        /// </summary>
        [Parameter(Position = 8, Mandatory = false)]
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        /// <summary>
        /// Shows or hides the grouping panel adove the grid
        /// </summary>
        [Parameter(Position = 9, Mandatory = false)]
        public bool ShowGroupPanel
        {
            get { return _ShowGroupPanel; }
            set { _ShowGroupPanel = value; }
        }

            /// <summary>
        /// Shows or hides the totals bellow the grid
        /// </summary>
        [Parameter(Position = 10, Mandatory = false)]
        public bool ShowTotals
        {
            get { return _ShowTotals; }
            set { _ShowTotals = value; }
        }

        /// <summary>
        /// Set the size of the text in data grid pixels
        /// </summary>
        [Parameter(Position = 11, Mandatory = false)]
        public int FontSize
        {
            get { return _FontSize; }
            set { _FontSize = value; }
        }

        /// <summary>
        /// Set the width of the columns
        /// </summary>
        [Parameter(Position = 12, Mandatory = false)]
        public int[] ColumnsWidth
        {
            get { return _ColumnsWidth; }
            set { _ColumnsWidth = value; }
        }

        /// <summary>
        /// isplay all rows (DataTemplate only)
        /// </summary>
        [Parameter(Position = 13, Mandatory = false)]
        public SwitchParameter Expand
        {
            get { return expand; }
            set { expand = value; }
        }

        /// <summary>
        /// To store the grid column
        /// </summary>
        int _Column;

        /// <summary>
        /// To store the column span of the grid
        /// </summary>
        int _ColumnSpan;

        /// <summary>
        /// To store the grid row
        /// </summary>
        int _Row;

        /// <summary>
        /// To store the row span of the grid
        /// </summary>
        int _RowSpan;

        /// <summary>
        /// To store the minimum width
        /// </summary>
        int _Width;

        /// <summary>
        /// To store the minimum height
        /// </summary>
        int _Height;

        /// <summary>
        /// To store the name of the UI element
        /// </summary>
        string _Name;

        /// <summary>
        /// To store the size of the text
        /// </summary>
        int _FontSize;

        /// <summary>
        /// To store the column to group by
        /// </summary>
        string[] _GroupBy;
        int[] _ColumnsWidth;
        /// <summary>
        /// Index of the column the next value goes to; reset to zero after every record so each
        /// record starts at the first column.
        /// </summary>
        int _columnNumber;

        #endregion

        /// <summary>
        /// For each object in the array: 
        ///     - if there are no properties specified it add all properties
        ///     - if there are properties specified it load only them
        /// </summary>
        protected override void ProcessRecord()
        {
            // Only the first element of the bound collection is read per record, so each pipeline
            // item is one row.
            base.ProcessRecord();


            //if no properties were specified it will populate the grid with all properties
            if (Properties == null)
            {
                //create columns with all properties
                if (_first)
                {
                    // Column names and types come from the first object only; later objects with
                    // other properties get empty cells for missing ones.
                    _ReferenceObject = _inputObject[0];
                    foreach (PSPropertyInfo property in _ReferenceObject.Properties)
                    {
                        AddColumn(property);
                    }
                    _first = false;

                }

                //it loop troughout all the properties and add data in the columns 
                foreach (PSPropertyInfo property in _ReferenceObject.Properties)
                {
                    // Looked up by name on the current object, so a missing property yields null
                    // and AddData writes an empty string.
                    PSPropertyInfo ps = _inputObject[0].Properties[property.Name];

                    AddData(ps, _columnNumber);
                    // After a failure the collected columns are dropped and the rest of this
                    // record is skipped; the error grid replaces them at the end.
                    if (!_validGrid)
                    {
                        _columns.Clear();
                        break;
                    }
                    _columnNumber++;
                }
                // Reset so the next record starts again at column zero.
                _columnNumber = 0;
            }
            else
            {

                if (_first)
                {
                    foreach (object propName in Properties)
                    {
                        // A requested name that the first object lacks gets a String column of
                        // empty values, so the data loop below, which advances the index for
                        // every name, keeps each value in its own column.
                        PSPropertyInfo property = _inputObject[0].Properties[(string)propName];
                        PBGridColumn column = new PBGridColumn();
                        column.Data = new List<object>();
                        column.Name = propName.ToString();
                        if (property != null)
                        {
                            // Same mapping as AddColumn: Boolean stays Boolean, Int32, Int64 and
                            // Double become Double, anything else String.
                            if (property.TypeNameOfValue == "System.Boolean")
                                column.DataType = "Boolean";
                            else if (property.TypeNameOfValue == "System.Int32" || property.TypeNameOfValue == "System.Int64" || property.TypeNameOfValue == "System.Double")
                                column.DataType = "Double";
                            else
                                column.DataType = "String";
                        }
                        else
                            column.DataType = "String";
                        _columns.Add(column);
                    }
                    _first = false;
                }


                //add only selected properties
                foreach (string p in Properties)
                {
                    PSPropertyInfo property = _inputObject[0].Properties[p];
                    // Values are placed by position in Properties, which must match the order the
                    // columns were created in.
                    AddData(property, _columnNumber);
                    _columnNumber++;

                }
                _columnNumber = 0;

            }

            _currentPSObject++;
        }

        /// <summary>
        /// Add a Grid element
        /// </summary>
        protected override void EndProcessing()
        {
            base.EndProcessing();
            // The grid is built once here from the columns gathered across all records.
            PBElement grid = new PBElement();
            grid.Events = new List<PBEvent>();
            grid.Properties = new Dictionary<string, List<object>>();
            grid.GridColumns = new List<PBGridColumn>();
            grid.Margin = new List<double>();
            grid.Events = new List<PBEvent>();
            grid.Content = new List<PBElement>();

            grid.Properties.Clear();
            grid.Events.Clear();


            // Without a name a generated one is used, prefixed "DataGrid__".
            if (_Name == null)
                grid.Name = "DataGrid__" + RandomGenerator.NextValue();
            else
                grid.Name = _Name;
            grid.Column = _Column;
            grid.Row = _Row;
            grid.ColumnSpan = _ColumnSpan;
            grid.RowSpan = _RowSpan;
            grid.Width = _Width;
            grid.Height = _Height;


            List<object> widths = new List<object>();
            // One width with several columns is repeated for each column; e.g. a width of 80 with
            // 3 columns gives 80, 80, 80.
            if (_ColumnsWidth != null && _ColumnsWidth.Length == 1 && _columns.Count > 1)
            {
                for (int i = 0; i <= _columns.Count - 1; i++)
                {
                    widths.Add(_ColumnsWidth[0]);
                }
                grid.Properties.Add("ColumnsWidth", widths);
            }

            else if (_ColumnsWidth != null && _ColumnsWidth.Length == _columns.Count)
            {
                for (int i = 0; i <= _columns.Count - 1; i++)
                {
                    widths.Add(_ColumnsWidth[i]);
                }
                grid.Properties.Add("ColumnsWidth", widths);
            }
            else
                grid.Properties.Add("ColumnsWidth", null);




            // The Update result is assigned back, so the dictionary the helper returns is the one
            // kept.
            grid.Properties = PropUpdater.Update(grid.Properties, "ShowGroupPanel", _ShowGroupPanel);
            grid.Properties = PropUpdater.Update(grid.Properties, "ShowTotals", _ShowTotals);
            grid.Properties = PropUpdater.Update(grid.Properties, "FontSize", _FontSize);
            grid.Properties = PropUpdater.Update(grid.Properties, "Expand", expand);
            // GroupBy is always present, as an empty list when no grouping is requested.
            grid.Properties.Add("GroupBy", new List<object>());
            if (_GroupBy != null)
                foreach (string s in _GroupBy)
                {
                    grid.Properties["GroupBy"].Add(s);
                }

            grid.Type = "DataGrid";
            // The error grid has four one-row String columns: message, property, item index and
            // value, with "NULL" for a missing property or value.
            if (!_validGrid)
            {
                //create an error grid
                PBGridColumn column;
                column = new PBGridColumn();

                column.Name = "ErrorMessage";
                column.DataType = "String";
                column.Data = new List<object>();
                column.Data.Add(_ExceptionMessage);
                grid.GridColumns.Add(column);

                column = new PBGridColumn();
                column.Name = "Property";
                column.DataType = "String";
                column.Data = new List<object>();

                if (_ExceptionProperty != null)
                    column.Data.Add(_ExceptionProperty);
                else
                    column.Data.Add("NULL");
                grid.GridColumns.Add(column);

                column = new PBGridColumn();
                column.Name = "Item";
                column.DataType = "String";
                column.Data = new List<object>();
                column.Data.Add(_ExceptionIndex);
                grid.GridColumns.Add(column);

                column = new PBGridColumn();
                column.Name = "Value";
                column.DataType = "String";
                column.Data = new List<object>();

                if (_ExceptionValue != null)
                    column.Data.Add(_ExceptionValue);
                else
                    column.Data.Add("NULL");
                grid.GridColumns.Add(column);
            }
            else
            {
                grid.GridColumns = _columns;
            }

            // Reset so that columns would be rebuilt if the cmdlet instance processed another
            // pipeline.
            _first = true;
            WriteObject(grid);
        }

        /// <summary>
        /// Adds an empty column named after the property, typed Boolean, Double (for Int32, Int64
        /// or Double) or String.
        /// </summary>
        void AddColumn(PSPropertyInfo property)
        {
            PBGridColumn column = new PBGridColumn();
            column.Data = new List<object>();
            column.Name = property.Name;
            string ns = property.TypeNameOfValue;

            if (ns == "System.Boolean")
                column.DataType = "Boolean";
            else if (ns == "System.Int32" || ns == "System.Int64" || ns == "System.Double")
                column.DataType = "Double";
            else
                column.DataType = "String";
            _columns.Add(column);
        }

        /// <summary>
        /// Appends one value to the column at index; integers and doubles are converted to double,
        /// other non-Boolean values stored as their string, and a null property gives an empty
        /// string.
        /// </summary>
        void AddData(PSPropertyInfo property, int index)
        {

            try
            {
                // An index past the last column is ignored here, so extra values are dropped
                // without error.
                if (property != null && index <= _columns.Count - 1)
                {
                    if (property.TypeNameOfValue == "System.Boolean")
                        _columns[index].Data.Add(property.Value);
                    else if (property.TypeNameOfValue == "System.Int32" || property.TypeNameOfValue == "System.Int64" || property.TypeNameOfValue == "System.Double")
                        _columns[index].Data.Add(Convert.ToDouble(property.Value));
                    else
                        _columns[index].Data.Add(property.Value.ToString());
                }

                else if (property == null && index <= _columns.Count - 1)
                {
                    _columns[index].Data.Add("");
                }

            }
            catch (Exception e)
            {

                // A value that fails conversion is replaced in its column by 0 for Double columns
                // or "*No Data*" otherwise, so every column keeps one entry per row.
                if (index < _columns.Count)
                {
                    if (_columns[index].DataType == "Double")
                    {
                        _columns[index].Data.Add(0);
                    }
                    else
                        _columns[index].Data.Add("*No Data*");
                }
                else
                {
                    // This branch records the failure details and marks the grid invalid so
                    // EndProcessing shows them.
                    _ExceptionMessage = e.Message;
                    if (property != null)
                    {
                        _ExceptionValue = property.Value.ToString();
                        _ExceptionProperty = property.Name;
                    }
                    _ExceptionIndex = index.ToString();
                    _validGrid = false;
                }
            }
        }

    }
}
