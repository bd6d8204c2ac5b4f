using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    /// <summary>
    /// Emits one DataGrid element, with optional empty typed columns, per record.
    /// </summary>
    [Cmdlet(VerbsCommon.New, "PBDataGrid")]
    public class NewPBDataGrid : PSCmdlet
    {

        #region Properties

        /// <summary>
        /// Name of the elment to create
        /// </summary>
        [Parameter(Position = 0, Mandatory = false)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Grid column
        /// </summary>
        [Parameter(Position = 2, Mandatory = false)]
        public int Column
        {
            get { return _Column; }
            set { _Column = value; }
        }

        /// <summary>
        /// Grid column span
        /// </summary>
        [Parameter(Position = 3, Mandatory = false)]
        public int ColumnSpan
        {
            get { return _ColumnSpan; }
            set { _ColumnSpan = value; }
        }

        /// <summary>
        /// Grid Row
        /// </summary>
        [Parameter(Position = 4, Mandatory = false)]
        public int Row
        {
            get { return _Row; }
            set { _Row = value; }
        }

        /// <summary>
        /// Grid row span
        /// </summary>
        [Parameter(Position = 5, Mandatory = false)]
        public int RowSpan
        {
            get { return _RowSpan; }
            set { _RowSpan = value; }
        }

        /// <summary>
        /// Sets manually the width of the element
        /// </summary>
        [Parameter(Position = 6, Mandatory = false)]
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        /// <summary>
        /// Sets manually the height of the element
        /// </summary>
        [Parameter(Position = 7, Mandatory = false)]
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        /// <summary>
        /// Create columns with specified names
        /// </summary>
        [Parameter(Position = 8, Mandatory = false)]
        public string[] Columns
        {
            get { return _Columns; }
            set { _Columns = value; }
        }

        /// <summary>
        /// Set the data types of the columns
        /// </summary>

        [Parameter(Position = 9, Mandatory = false)]
        [ValidateSet("string", "boolean", "date", "image", "double")]
        public string[] ColumnsType
        {
            get { return _ColumnsType; }
            set { _ColumnsType = value; }
        }

        /// <summary>
        /// Shows or hides the grouping panel adove the grid
        /// </summary>
        [Parameter(Position = 10, Mandatory = false)]
        public bool ShowGroupPanel
        {
            get { return _ShowGroupPanel; }
            set { _ShowGroupPanel = value; }
        }

        /// <summary>
        /// Shows or hides the totals bellow the grid
        /// </summary>
        [Parameter(Position = 11, Mandatory = false)]
        public bool ShowTotals
        {
            get { return _ShowTotals; }
            set { _ShowTotals = value; }
        }

        /// <summary>
        /// Set the text for all elements with the same font size in pixels
        /// </summary>
        [Parameter(Position = 12, Mandatory = false)]
        public int FontSize
        {
            get { return _FontSize; }
            set { _FontSize = value; }
        }

        /// <summary>
        /// Column where to group by
        /// </summary>
        [Parameter(Position = 13, Mandatory = false)]
        public string[] GroupBy
        {
            get { return _GroupBy; }
            set { _GroupBy = value; }

        }

        /// <summary>
        /// Set the width of the columns
        /// </summary>
        [Parameter(Position = 14, Mandatory = false)]
        public int[] ColumnsWidth
        {
            get { return _ColumnsWidth; }
            set { _ColumnsWidth = value; }
        }

        /// <summary>
        /// Display all rows (DataTemplate only)
        /// </summary>
        [Parameter(Position = 15, Mandatory = false)]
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
        /// To store the size of the text
        /// </summary>
        int _FontSize;

        /// <summary>
        /// To store the name of the UI element
        /// </summary>
        string _Name;

        /// <summary>
        /// To store the column to group by
        /// </summary>
        string[] _GroupBy;
        int[] _ColumnsWidth;

        /// <summary>
        /// To contain the grid columns names
        /// </summary>
        string[] _Columns;

        /// <summary>
        /// To contain the grid columns types
        /// </summary>
        string[] _ColumnsType;


        bool _ShowGroupPanel = true;
        bool _ShowTotals = true;

        /// <summary>
        /// List of DataGrid columns
        /// </summary>
        List<PBGridColumn> _columns = new List<PBGridColumn>();

        /// <summary>
        /// Expand all rows (DataTemplate only)
        /// </summary>
        bool expand;

        #endregion



        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            //Grid container elemnt
            PBElement grid = new PBElement();
            grid.Events = new List<PBEvent>();
            grid.Properties = new Dictionary<string, List<object>>();
            grid.GridColumns = new List<PBGridColumn>();
            grid.Margin = new List<double>();
            grid.Events = new List<PBEvent>();
            grid.Content = new List<PBElement>();
            grid.Properties.Clear();

            grid.Properties = PropUpdater.Update(grid.Properties, "ShowGridPanel", "{True,False}");
            grid.Type = "DataGrid";

            // Clearing here discards the ShowGridPanel entry just added, so it never reaches the
            // output.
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

            //create the columns and adds them to the grid
            if (_Columns != null)
            {
                List<string> type = new List<string>();

                //if only one column type was specified it is used for every column
                if (_ColumnsType != null && _ColumnsType.Length == 1)
                {
                    for (int i = 0; i <= _Columns.Length - 1; i++)
                    {
                        type.Add(_ColumnsType[0]);
                    }
                }
                else if (_ColumnsType != null && _ColumnsType.Length > 1 && _ColumnsType.Length == _Columns.Length)
                {
                    for (int i = 0; i <= _Columns.Length - 1; i++)
                    {
                        type.Add(_ColumnsType[i]);
                    }
                }
                else
                    throw new ArgumentException("ColumnsType number doesn't match Columns number");

                int columnNumber = 0;
                foreach (string s in _Columns)
                {
                    PBGridColumn column;
                    column = new PBGridColumn();

                    column.Name = s;
                    // Types come from the list built above, which has one entry per column.
                    column.DataType = type[columnNumber];
                    column.Data = new List<object>();
                    grid.GridColumns.Add(column);
                    columnNumber++;

                }
            }

            List<object> widths = new List<object>();
            // One width with several columns is repeated for each column.
            if (_ColumnsWidth != null && _ColumnsWidth.Length == 1 && grid.GridColumns.Count > 1)
            {
                for (int i = 0; i <= grid.GridColumns.Count - 1; i++)
                {
                    widths.Add(_ColumnsWidth[0]);
                }
                grid.Properties.Add("ColumnsWidth", widths);
            }

            else if (_ColumnsWidth != null && _ColumnsWidth.Length == grid.GridColumns.Count)
            {
                for (int i = 0; i <= grid.GridColumns.Count - 1; i++)
                {
                    widths.Add(_ColumnsWidth[i]);
                }
                grid.Properties.Add("ColumnsWidth", widths);
            }
            else
            {
                // A wrong count of widths throws, while no widths at all stores a null entry.
                if (_ColumnsWidth != null)
                    throw new ArgumentException("ColumnsWidth number doesn't match columns number");
                else
                    grid.Properties.Add("ColumnsWidth", null);
            }
            WriteObject(grid);
        }

    }
}
