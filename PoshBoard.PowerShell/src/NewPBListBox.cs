/*
 * Builds a ListBox element from the cmdlet's parameters and writes it to the pipeline.
 * ProcessRecord first seeds default property entries and a single empty SelectionChanged event. It
 * then applies the name, optional font size and text alignment, and turns each string in Items
 * into a child textblock element. When a SelectionChanged event is passed in, its script,
 * references and target are copied onto that seeded event, with the element's own name as the
 * source. The grid position and size are copied last. Each record yields one new element, and only
 * the shared _Content list persists between records.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Xml.Serialization;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    [Cmdlet(VerbsCommon.New, "PBListBox")]
    public class NewPBListBox : PSCmdlet
    {
        private List<PoshBoard.UIClasses.PBElement> _Content = new List<PoshBoard.UIClasses.PBElement>();

        private string _Name;
        [Parameter(Mandatory = false,
                ValueFromPipeline = true,
                Position = 0)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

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

        /// <summary>
        /// Each string becomes one child textblock in the element's Content, kept in list order.
        /// </summary>
        private List<string> _Items;
        [Parameter(Mandatory = false,
                ValueFromPipeline = true,
                Position = 7)]
        public List<string> Items
        {
            get { return _Items; }
            set { _Items = value; }
        }

        /// <summary>
        /// Only values above 0 replace the seeded FontSize of 0; zero or negative input leaves the
        /// default in place.
        /// </summary>
        private int _FontSize;
        [Parameter(Mandatory = false,
                ValueFromPipeline = true,
                Position = 8)]
        public int FontSize
        {
            get { return _FontSize; }
            set { _FontSize = value; }
        }

        /// <summary>
        /// PowerShell rejects any value outside the four listed names before ProcessRecord runs.
        /// </summary>
        private string _TextAlignment;
        [Parameter(Mandatory = false,
                ValueFromPipeline = true,
                Position = 9)]
        [ValidateSet("Center", "Left", "Right", "Stretch")]
        public string TextAlignment
        {
            get { return _TextAlignment; }
            set { _TextAlignment = value; }
        }

        /// <summary>
        /// Unlike the other parameters, this one is not taken from the pipeline; it supplies the
        /// Script, References and Target that are copied onto the element's own SelectionChanged
        /// event.
        /// </summary>
        private PBEvent _SelectionChanged;
        [Parameter(Mandatory = false,
                Position = 10)]
        public PBEvent SelectionChanged
        {
            get { return _SelectionChanged; }
            set { _SelectionChanged = value; }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            PBElement el = new PBElement { Events = new List<PBEvent>(), Properties = new Dictionary<string, List<object>>(), Margin = new List<double>(), Content = new List<PBElement>() };
            // Counter for child item names; it is local, so numbering restarts at 0 for each
            // record.
            int x = 0;
            el.Type = "ListBox";
            el.Properties.Clear();
            el.Events.Clear();
            // Each Update result is assigned back to el.Properties, so the dictionary it returns
            // is the one kept. The brace strings are placeholder values listing choices, and of
            // these only FontSize can be overwritten below.
            el.Properties = PropUpdater.Update(el.Properties, "Background", "{Black,White,Orange,Blue,Transparent...}");
            el.Properties = PropUpdater.Update(el.Properties, "FontSize", 0);
            el.Properties = PropUpdater.Update(el.Properties, "HorizontalAlignment", "{Center,Left,Right, Stretch}");
            el.Properties = PropUpdater.Update(el.Properties, "HorizontalContentAlignment", "{Center,Left,Right}");
            el.Properties = PropUpdater.Update(el.Properties, "VerticalAlignment", "{Top,Center,Bottom}");
            el.Properties = PropUpdater.Update(el.Properties, "VerticalContentAlignment", "{Top,Center,Bottom}");
            // Exactly one event is registered here, so the loop further down always finds a
            // SelectionChanged entry to fill.
            el.Events.Add(new PBEvent { Name = "SelectionChanged" });

            // The name must be settled before the event loop, because the event's Source is read
            // from el.Name.
            if (_Name == null)
                el.Name = "ListBox__" + RandomGenerator.NextValue().ToString();
            else
                el.Name = this._Name;
            // Content starts as a copy of the given list, so the items of one record do not land
            // in the list that every record this cmdlet instance processes shares.
            if (_Content != null)
                el.Content = new List<PBElement>(this._Content);

            if (_FontSize > 0)
                el.Properties = PropUpdater.Update(el.Properties, "FontSize", _FontSize);

            if (_TextAlignment != null)
                el.Properties = PropUpdater.Update(el.Properties, "TextAlignment", _TextAlignment);

            // With Items = "a","b", two children are added: "item0" with Text "a" and "item1" with
            // Text "b", both of type "textblock".
            if (_Items != null)
                foreach (string s in _Items)
                {
                    PBElement item = new PBElement();
                    item.Name = "item" + x;
                    item.Type = "textblock"; //default is to place this into each item is a PBTextBlock.
                    item.Properties = PropUpdater.Update(item.Properties, "Text", s);
                    el.Content.Add(item); //stick this into the content.
                    x += 1;
                }

            // Script and References are copied only when non-null, so a null in the passed event
            // leaves the seeded event's value in place. Target, by contrast, is always copied,
            // even when it is null.
            if (_SelectionChanged != null) //the user wants to link a script thru a Poshboard event.
            {
                foreach (PBEvent e in el.Events)
                {
                    if (e.Name == "SelectionChanged")
                    {
                        if (_SelectionChanged.Script != null)
                        {
                            e.Script = _SelectionChanged.Script;
                        }
                        if (_SelectionChanged.References != null)
                        {
                            e.References = _SelectionChanged.References;
                        }
                        // The source is always this element's final name, whatever Source the
                        // passed-in event carried.
                        e.Source = el.Name;
                        e.Target = _SelectionChanged.Target;
                    }
                }
            }

            // Layout values are copied last and unchecked; unbound ones stay 0.
            el.Column = this._Column;
            el.Row = this._Row;
            el.ColumnSpan = this._ColumnSpan;
            el.RowSpan = this._RowSpan;
            el.Width = this._Width;
            el.Height = this._Height;

            // The finished element goes to the pipeline, one per processed record.
            WriteObject(el);
        }
    }
}
