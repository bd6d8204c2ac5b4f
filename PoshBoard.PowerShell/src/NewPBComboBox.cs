/*
 * Builds a ComboBox description as a PBElement and writes it to the pipeline. ProcessRecord
 * creates fresh collections, seeds default property entries through PropUpdater and registers a
 * single SelectionChanged event. It then layers on the caller's name, font size, alignment and
 * items, with each string in Items becoming a child textblock in Content. A supplied
 * SelectionChanged PBEvent has its Script, References and Target copied onto the registered event,
 * with the combo box name as Source. Grid placement and size are copied last.
 */
using System.Collections.Generic;
using System.Management.Automation;
using PoshBoard.UIClasses;


namespace PoshBoard.PowerShell
{
    [Cmdlet(VerbsCommon.New, "PBComboBox")]
    public class NewPBComboBox : PSCmdlet
    {
        /// <summary>
        /// Starts as an empty list and is copied into a new list for the element's Content, so the
        /// built element never shares this list instance.
        /// </summary>
        List<PBElement> _Content = new List<PBElement>();

        string _Name;
        List<string> _Items;

        /// <summary>
        /// The layout and size fields stay 0 when their parameters are not given, and that 0 is
        /// copied onto the element as is.
        /// </summary>
        int _Column;
        int _ColumnSpan;
        int _Row;
        int _RowSpan;

        int _FontSize;

        string _TextAlignment;

        int _Width;
        int _Height;

        PBEvent _SelectionChanged;

        /// <summary>
        /// When omitted, a generated name with the ComboBox__ prefix is used instead.
        /// </summary>
        [Parameter(Position = 0, Mandatory = false, ValueFromPipeline = true)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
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
        /// Each entry is turned into a child textblock, keeping the order given, which also fixes
        /// the item0, item1 naming.
        /// </summary>
        [Parameter(Position = 7, Mandatory = false, ValueFromPipeline = true)]
        public List<string> Items
        {
            get { return _Items; }
            set { _Items = value; }
        }

        [Parameter(Position = 8, Mandatory = false, ValueFromPipeline=true)]
        public int FontSize
        {
            get { return _FontSize; }
            set { _FontSize = value; }
        }

        [Parameter(Position = 9, Mandatory = false, ValueFromPipeline = true)]
        [ValidateSet("Center","Left", "Right", "Stretch")]
        public string TextAlignment
        {
            get { return _TextAlignment; }
            set { _TextAlignment = value; }
        }

        /// <summary>
        /// Only Script, References and Target of this event are used; its Name is not read and
        /// Source is replaced with the combo box name.
        /// </summary>
        [Parameter(Position=10,Mandatory=false)]
        public PBEvent SelectionChanged
        {
            get { return _SelectionChanged; }
            set { _SelectionChanged = value; }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            // A new element is built per processed record, so piped input yields one independent
            // ComboBox per incoming object.
            PBElement element = new PBElement();
            element.Events = new List<PBEvent>();
            element.Properties = new Dictionary<string, List<object>>();
            element.Margin = new List<double>();
            element.Events = new List<PBEvent>();            
            element.Content = new List<PBElement>();

            element.Type = "ComboBox";

            //clear any old properties and events
            element.Properties.Clear();
            element.Events.Clear();

            //Allow the user to change the background to the given color item
            element.Properties = PropUpdater.Update(element.Properties, "Background", "{Black,White,Orange,Blue,Transparent...}");
            // FontSize starts at 0 here and is replaced below only when a positive FontSize was
            // passed; for example FontSize 14 overwrites the entry, while FontSize 0 leaves it.
            element.Properties = PropUpdater.Update(element.Properties, "FontSize", 0);
            element.Properties = PropUpdater.Update(element.Properties, "MaxDropDownHeight", 0);
            element.Properties = PropUpdater.Update(element.Properties, "HorizontalAlignment", "{Center,Left,Right, Stretch}");
            element.Properties = PropUpdater.Update(element.Properties, "HorizontalContentAlignment", "{Center,Left,Right}");
            element.Properties = PropUpdater.Update(element.Properties, "VerticalAlignment", "{Top,Center,Bottom}");
            element.Properties = PropUpdater.Update(element.Properties, "VerticalContentAlignment", "{Top,Center,Bottom}");

            //Add an element for selectionchanged event
            element.Events.Add(new PBEvent { Name = "SelectionChanged" });


            // The name must be settled here, before the event loop, because that loop copies
            // element.Name into the event's Source.
            if (_Name == null) element.Name = "ComboBox__" + RandomGenerator.NextValue();
            else element.Name = _Name;

                        //if the content given is not empty
            if (_Content != null)
                element.Content = new List<PBElement>(_Content);

            if (_FontSize > 0)
                element.Properties = PropUpdater.Update(element.Properties, "FontSize", _FontSize);

            // TextAlignment is added only when given, and ValidateSet limits it to Center, Left,
            // Right or Stretch.
            if(_TextAlignment != null)
                element.Properties = PropUpdater.Update(element.Properties, "TextAlignment", _TextAlignment);
            
            //AT THIS POINT ALL THE NEW ITEMS
            //ARE GIVEN AS ADDITIONAL CONTROLS
            int i = 0;


            //If the array of items are not null
            if (_Items != null)
            {
                //for each given string object in items array
                foreach (string item in _Items)
                {
                    //create a new PBelement
                    PBElement e = new PBElement();
                    // Names are positional: with Items "Red","Blue" the children are item0 with
                    // Text Red and item1 with Text Blue, appended after any copied content.
                    e.Name = "item" + i;
                    e.Type = "textblock";
                    //Update the Properties with the item so it is shown on the options list
                    e.Properties = PropUpdater.Update(e.Properties, "Text", item);
                    //add it to the element content list
                    element.Content.Add(e);
                    i++;
                }
            }
                            

            //locate the selection changed event, and add the custom script to it
            if (_SelectionChanged != null)
            {

                // Only the event named SelectionChanged is updated, and it is the single event
                // added above.
                foreach (PBEvent evt in element.Events)
                {
                    if (evt.Name == "SelectionChanged")
                    {
                        //Pass the script along to the event
                        if (_SelectionChanged.Script != null)
                        {
                            // A null Script or References leaves the registered event's value
                            // untouched rather than clearing it.
                            evt.Script = _SelectionChanged.Script;
                        }

                        if (_SelectionChanged.References != null)
                        {
                            evt.References = _SelectionChanged.References;
                        }

                        evt.Source = element.Name;
                        // Target is copied even when it is null.
                        evt.Target = _SelectionChanged.Target;
                    }
                }
            }

            // Placement and size are assigned without range checks, so zero or negative values
            // pass straight through.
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
