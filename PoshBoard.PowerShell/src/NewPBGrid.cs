/*
 * Builds the description of a Grid layout and writes it to the pipeline as a PBElement.
 * ProcessRecord starts from empty collections and seeds the property and event lists. It names the
 * grid, using a random number if no Name is given, and fills Columns and Rows with a single "1*"
 * entry when none are supplied. It then copies the placement and size parameters across. Column
 * and row definitions live in the element's Properties dictionary under the keys "Columns" and
 * "Rows", not in dedicated fields.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    [Cmdlet(VerbsCommon.New, "PBGrid")]
    public class NewPBGrid : PSCmdlet
    {
        #region properties
        /// <summary>
        /// The public field and the Columns parameter share this list; ProcessRecord adds to it
        /// when it is empty and stores this same list object in the element's properties.
        /// </summary>
        public List<Object> _Columns = new List<Object>();
        public List<Object> _Rows = new List<Object>();

        string _Name;
        [Parameter(Position = 0, Mandatory = false)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        int _Column;
        [Parameter(Position = 1, Mandatory = false)]
        public int Column
        {
            get { return _Column; }
            set { _Column = value; }
        }

        int _ColumnSpan;
        [Parameter(Position = 2, Mandatory = false)]
        public int ColumnSpan
        {
            get { return _ColumnSpan; }
            set { _ColumnSpan = value; }
        }

        int _Row;
        [Parameter(Position = 3, Mandatory = false)]
        public int Row
        {
            get { return _Row; }
            set { _Row = value; }
        }

        int _RowSpan;
        [Parameter(Position = 4, Mandatory = false)]
        public int RowSpan
        {
            get { return _RowSpan; }
            set { _RowSpan = value; }
        }

        int _Width;
        [Parameter(Position = 5, Mandatory = false)]
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        int _Height;
        [Parameter(Position = 6, Mandatory = false)]
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }
        [Parameter(Position = 7, Mandatory = false)]
        public List<Object> Columns
        {
            get { return _Columns; }
            set { _Columns = value; }
        }
        [Parameter(Position = 8, Mandatory = false)]
        public List<Object> Rows
        {
            get { return _Rows; }
            set { _Rows = value; }
        }

        List<PBElement> _Content;
        [Parameter(Position = 9, Mandatory = false)]
        public List<PBElement> Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        bool _ShowGridLines;
        [Parameter(Position = 10, Mandatory = false)]
        public bool ShowGridLines
        {
            get { return _ShowGridLines; }
            set { _ShowGridLines = value; }
        }

        #endregion properties
        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            // Every collection is created up front, so the later Add calls and dictionary writes
            // never meet a null.
            var element = new PBElement() { Events = new List<PBEvent>(), Properties = new Dictionary<string, List<object>>(), Margin = new List<double>(), Content = new List<PBElement>() };
            // Placeholder value only; it is replaced further down by a real boolean, because
            // Update empties and refills the list of a key that already exists.
            element.Properties = PropUpdater.Update(element.Properties, "ShowGridLines", "{True,False}");
            element.Events.Add(new PBEvent { Name = "GotFocus" });
            if (_Name == null)
            {
                // Next(100000) yields 0 to 99999, so a grid with no Name gets a name such as
                // "Grid_4217"; two grids can draw the same number.
                var random = new Random();
                int newNumber = random.Next(100000);

                element.Name = "Grid_" + newNumber.ToString();
            }
            else { element.Name = _Name; }
            if (_Content != null) element.Content = _Content;
            // With no Columns given, the grid gets one column "1*", giving Properties["Columns"] =
            // ["1*"]; otherwise the caller's list is stored as it is.
            if (_Columns.Count == 0)
            { string col = "1*"; 
                _Columns.Add(col);
                element.Properties["Columns"] = _Columns;
            }
            else {
               element.Properties["Columns"] = _Columns;
            }
            if (_Rows.Count == 0)
            { string row = "1*";
                _Rows.Add(row);
                element.Properties["Rows"] = _Rows;
            }
            else
            {
                element.Properties["Rows"] = _Rows;
            }
            // ShowGridLines defaults to false, so the placeholder always ends up as a true or
            // false value.
            if (_ShowGridLines == false)
            {
                element.Properties = PropUpdater.Update(element.Properties, "ShowGridLines", false);
            }else
            {
                element.Properties = PropUpdater.Update(element.Properties, "ShowGridLines", true);
            }
            // Integer parameters that were not set stay 0 and are passed on as 0.
            element.Column = _Column;
            element.Row = _Row;
            element.ColumnSpan = _ColumnSpan;
            element.RowSpan = _RowSpan;
            element.Width = _Width;
            element.Height = _Height;
            element.Type = "Grid";
            
            WriteObject(element);
        }
    }

}
