/*
 * Builds a Dashboard container as a PBElement and writes it to the pipeline. ProcessRecord creates
 * fresh collections, registers a GotFocus event with no script and records MaxColumns and MaxRows
 * as properties through PropUpdater. It then names the element and copies grid placement and size.
 * When Content is given, that list becomes the dashboard's children.
 */
using System.Collections.Generic;
using System.Management.Automation;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    [Cmdlet(VerbsCommon.New, "PBDashboard")]
    public class NewPBDashBoard : PSCmdlet
    {
        string _Name;
        int _Column;
        int _ColumnSpan;
        int _Row;
        int _RowSpan;
        int _Width;
        int _Height;
        List<PBElement> _Content;

        /// <summary>
        /// Unlike the other backing fields these are public, so they can be read or set directly as
        /// well as through the MaxColumns and MaxRows parameters.
        /// </summary>
        public int _MaxColumns;
        public int _MaxRows;

        [Parameter(Position = 0, Mandatory = false, ValueFromPipeline = true)]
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

        [Parameter(Position = 1, Mandatory = false, ValueFromPipeline = true)]
        public int Column
        {
            get { return _Column; }
            set { _Column = value; }
        }

        [Parameter(Position = 2, Mandatory = false, ValueFromPipeline = true)]
        public int ColumnSpan
        {
            get { return _ColumnSpan; }
            set { _ColumnSpan = value; }
        }

        [Parameter(Position = 3, Mandatory = false, ValueFromPipeline = true)]
        public int Row
        {
            get { return _Row; }
            set { _Row = value; }
        }

        [Parameter(Position = 4, Mandatory = false, ValueFromPipeline = true)]
        public int RowSpan
        {
            get { return _RowSpan; }
            set { _RowSpan = value; }
        }

        [Parameter(Position = 5, Mandatory = false, ValueFromPipeline = true)]
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        [Parameter(Position = 6, Mandatory = false, ValueFromPipeline = true)]
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        /// <summary>
        /// The list passed here is attached to the element as the same instance, so later changes
        /// to it also show in the dashboard's Content.
        /// </summary>
        [Parameter(Position = 7, Mandatory = false, ValueFromPipeline = true)]
        public List<PBElement> Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        [Parameter(Position = 8, Mandatory = false, ValueFromPipeline = true)]
        public int MaxColumns
        {
            get { return _MaxColumns; }
            set { _MaxColumns = value; }
        }

        [Parameter(Position = 9, Mandatory = false, ValueFromPipeline = true)]
        public int MaxRows
        {
            get { return _MaxRows; }
            set { _MaxRows = value; }
        }


        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            // A new element per record means each piped object yields its own dashboard.
            PBElement element = new PBElement();
            element.Events = new List<PBEvent>();
            element.Properties = new Dictionary<string, List<object>>();
            element.Margin = new List<double>();
            element.Events = new List<PBEvent>();
            element.Content = new List<PBElement>();

            element.Type = "Dashboard";

            // Only the event's Name is set; Script, Source and Target are left unassigned.
            element.Events.Add(new PBEvent { Name = "GotFocus" }); 

            //Update the Dashboard properties
            element.Properties = PropUpdater.Update(element.Properties, "MaxColumns",_MaxColumns);
            // Both grid limits are stored even when left at 0, unlike the ComboBox FontSize, which
            // is written only when positive.
            element.Properties = PropUpdater.Update(element.Properties, "MaxRows", _MaxRows);

            // Without a Name, the Dashboard__ prefix followed by the value of
            // RandomGenerator.NextValue() is used.
            if (_Name == null) element.Name = "Dashboard__"  + RandomGenerator.NextValue();
            else element.Name = _Name;
            // Placement and size default to 0 when their parameters are omitted.
            element.Column = _Column;
            element.Row = _Row;
            element.ColumnSpan = _ColumnSpan;
            element.RowSpan = _RowSpan;

            element.Width = _Width;
            element.Height = _Height;

            //if the content given is not empty
            if (_Content != null)
            {
                //assign the given controls
                element.Content = _Content;
            }

            WriteObject(element);
        }
    }
}
