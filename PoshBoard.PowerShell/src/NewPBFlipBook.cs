/*
 * Builds a FlipBook layout element from the cmdlet's parameters and writes it to the pipeline.
 * Each processed record creates a fresh PBElement with empty collections, sets its Type to
 * "FlipBook", picks a name and copies the grid position, spans and size onto it. No properties or
 * events are added, so the element carries only its name, type and layout values.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Xml.Serialization;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    [Cmdlet(VerbsCommon.New, "PBFlipBook")]
    public class NewPBFlipBook : PSCmdlet
    {
        /// <summary>
        /// Optional; when left null, ProcessRecord gives the element a generated name instead.
        /// </summary>
        private string _Name;
        [Parameter(Mandatory = false,
                ValueFromPipeline = true,
                Position = 0)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Integer parameters that are not bound keep their default of 0, and that 0 is copied onto
        /// the element as is.
        /// </summary>
        private int _Column;
        [Parameter(Mandatory = false,
                ValueFromPipeline = true,
                Position = 1)]
        public int Column
        {
            get { return _Column; }
            set { _Column = value; }
        }

        private int _ColumnSpan;
        [Parameter(Mandatory = false,
                ValueFromPipeline = true,
                Position = 2)]
        public int ColumnSpan
        {
            get { return _ColumnSpan; }
            set { _ColumnSpan = value; }
        }

        private int _Row;
        [Parameter(Mandatory = false,
                ValueFromPipeline = true,
                Position = 3)]
        public int Row
        {
            get { return _Row; }
            set { _Row = value; }
        }

        private int _RowSpan;
        [Parameter(Mandatory = false,
                ValueFromPipeline = true,
                Position = 4)]
        public int RowSpan
        {
            get { return _RowSpan; }
            set { _RowSpan = value; }
        }

        private int _Width;
        [Parameter(Mandatory = false,
                ValueFromPipeline = true,
                Position = 5)]
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        private int _Height;
        [Parameter(Mandatory = false,
                ValueFromPipeline = true,
                Position = 6)]
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            // All four collections start empty, so the element is written with empty Events,
            // Properties, Margin and Content lists rather than nulls.
            PBElement el = new PBElement { Events = new List<PBEvent>(), Properties = new Dictionary<string, List<object>>(), Margin = new List<double>(), Content = new List<PBElement>() };
            el.Type = "FlipBook";
            el.Properties.Clear();
            el.Events.Clear();

            // A missing name becomes "FlipBook__" followed by the generator's next value, for
            // example "FlipBook__42" if it returns 42.
            if (_Name == null)
                el.Name = "FlipBook__" + RandomGenerator.NextValue().ToString();
            else
                el.Name = this._Name;
            // Layout values pass through without checks, so negative or zero spans reach the
            // element unchanged.
            el.Column = this._Column;
            el.Row = this._Row;
            el.ColumnSpan = this._ColumnSpan;
            el.RowSpan = this._RowSpan;
            el.Width = this._Width;
            el.Height = this._Height;

            // One element is emitted per processed record.
            WriteObject(el);
        }
    }
}
