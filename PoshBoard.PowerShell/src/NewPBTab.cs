/*
 * Builds a Tab element and writes it to the pipeline. ProcessRecord creates a PBElement with empty
 * collections, registers a SelectionChanged event and seeds a FontSize property. It names the tab
 * from Name or from RandomGenerator and copies child content, grid placement and size. FontSize
 * stays 0 in the properties unless a positive size is supplied.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    [Cmdlet(VerbsCommon.New, "PBTab")]
    public class NewPBTab : PSCmdlet
    {
        #region properties
        string _Name;
        [Parameter(ValueFromPipeline = true, Position = 0, Mandatory = false)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        int _Column;
        [Parameter(ValueFromPipeline = true, Position = 1, Mandatory = false)]
        public int Column
        {
            get { return _Column; }
            set { _Column = value; }
        }

        int _ColumnSpan;
        [Parameter(ValueFromPipeline = true, Position = 2, Mandatory = false)]
        public int ColumnSpan
        {
            get { return _ColumnSpan; }
            set { _ColumnSpan = value; }
        }

        int _Row;
        [Parameter(ValueFromPipeline = true, Position = 3, Mandatory = false)]
        public int Row
        {
            get { return _Row; }
            set { _Row = value; }
        }

        int _RowSpan;
        [Parameter(ValueFromPipeline = true, Position = 4, Mandatory = false)]
        public int RowSpan
        {
            get { return _RowSpan; }
            set { _RowSpan = value; }
        }

        int _FontSize;
        /// <summary>
        /// FontSize takes position 7 while Width and Height use 5 and 6, so positional arguments
        /// bind in the order Name, Column, ColumnSpan, Row, RowSpan, Width, Height, FontSize,
        /// Content.
        /// </summary>
        [Parameter(ValueFromPipeline = true, Position = 7, Mandatory = false)]
        public int FontSize
        {
            get { return _FontSize; }
            set { _FontSize = value; }
        }

        int _Width;
        [Parameter(ValueFromPipeline = true, Position = 5, Mandatory = false)]
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        int _Height;
        [Parameter(ValueFromPipeline = true, Position = 6, Mandatory = false)]
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }
        
        List<PBElement> _Content;
        [Parameter(ValueFromPipeline = true, Position = 8, Mandatory = false)]
        public List<PBElement> Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        #endregion properties

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            var element = new PBElement() { Events = new List<PBEvent>(), Properties = new Dictionary<string, List<object>>(), Margin = new List<double>(), Content = new List<PBElement>() };
                element.Type = "Tab";
                // The collections were just created empty, so these Clear calls leave them empty;
                // afterwards they hold only what the following lines add.
                element.Properties.Clear();
                element.Events.Clear();
                element.Properties = PropUpdater.Update(element.Properties, "FontSize",0);
                element.Events.Add(new PBEvent {Name = "SelectionChanged"});
                // With no Name, the tab is named "Tab__" (two underscores) followed by
                // RandomGenerator's next value.
                if (_Name == null) element.Name = "Tab__" + RandomGenerator.NextValue().ToString();
                else element.Name = _Name;
                // A supplied Content list is stored by reference on the element.
                if (_Content != null) element.Content = _Content;
                // A FontSize of 0 or below keeps the 0 stored above; a positive value such as 14
                // replaces it, giving Properties["FontSize"] = [14].
                if (_FontSize > 0) element.Properties = PropUpdater.Update(element.Properties, "FontSize", _FontSize);
                element.Column = _Column;
                element.Row = _Row;
                element.ColumnSpan = _ColumnSpan;
                element.RowSpan = _RowSpan;
                element.Width = _Width;
                element.Height = _Height;
            WriteObject(element);
        }
    }
}
