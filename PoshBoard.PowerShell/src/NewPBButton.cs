/*
 * Builds one button element description for each pipeline record and writes it to the pipeline.
 * PowerShell parameter binding fills the backing fields before each ProcessRecord call, and only
 * ProcessRecord reads them. ProcessRecord starts a fresh PBElement with placeholder property
 * values and a single empty Click event. It then overwrites those placeholders with whichever
 * parameters were supplied, copies the grid position and size fields straight across, and emits
 * the element with WriteObject.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using PoshBoard.UIClasses;
using System.Runtime.Serialization.Json;

namespace PoshBoard.PowerShell
{
    [Cmdlet(VerbsCommon.New, "PBButton")]
    public class NewPBButton : PSCmdlet
    {
        #region Parameter
        private string _Name;
        [Parameter(Position = 0, Mandatory = false, ValueFromPipeline = true)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private int _Column;
        [Parameter(Position = 1, Mandatory = false, ValueFromPipeline = true)]
        public int Column
        {
            get 
            {
                return _Column; 
            }
            set 
            { 
                _Column = value; 
            }
        }
        private int _ColumnSpan;
        [Parameter(Position = 2, Mandatory = false, ValueFromPipeline = true)]
        public int ColumnSpan
        {
            get { return _ColumnSpan; }
            set { _ColumnSpan = value; }
        }
        private int _Row;
        [Parameter(Position = 3, Mandatory = false, ValueFromPipeline = true)]
        public int Row
        {
            get { return _Row; }
            set { _Row = value; }
        }
        private int _RowSpan;
        [Parameter(Position = 4, Mandatory = false, ValueFromPipeline = true)]
        public int RowSpan
        {
            get { return _RowSpan; }
            set { _RowSpan = value; }
        }
        private int _Width;
        [Parameter(Position = 5, Mandatory = false, ValueFromPipeline = true)]
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }
        private int _Height;
        [Parameter(Position = 6, Mandatory = false, ValueFromPipeline = true)]
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }
        private string _Text;
        [Parameter(Position = 7, Mandatory = false, ValueFromPipeline = true)]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
        private int _FontSize;
        [Parameter(Position = 8, Mandatory = false, ValueFromPipeline = true)]
        public int FontSize
        {
            get
            {
                return _FontSize;
            }
            set
            {
                _FontSize = value;
            }
        }
        private string _TextAlignment;
        /// <summary>
        /// PowerShell rejects any value outside this set before ProcessRecord runs; the check
        /// ignores case by default, so "center" is accepted and stored exactly as typed.
        /// </summary>
        [ValidateSet("Center","Left","Right","Stretch")]
        [Parameter(Position = 9, Mandatory = false, ValueFromPipeline = true)]
        public string TextAlignment
        {
            get
            {
                return _TextAlignment;
            }
            set
            {
                _TextAlignment = value;
            }
        }

        private bool _LivePlay;
        /// <summary>
        /// The setter turns the SwitchParameter into a bool through its implicit conversion, so an
        /// absent switch leaves the field false.
        /// </summary>
        [Parameter(Position = 10, Mandatory = false, ValueFromPipeline = true)]
        public SwitchParameter LivePlay
        {
            get
            {
                return _LivePlay;
            }
            set
            {
                _LivePlay = value;
            }
        }


        private int _RefreshTime;
        [Parameter(Position = 11, Mandatory = false)]
        public int RefreshTime
        {
            get
            {
                return _RefreshTime;
            }
            set
            {
                _RefreshTime = value;
            }
        }

        private PBEvent _click;
        [Parameter(Position = 12, Mandatory=false)]
        public PBEvent Click
        {
            get
            {
                return _click;
            }
            set
            {
                _click = value;
            }
        }
        #endregion

        /// <summary>
        /// Nothing adds to this list, and every emitted element receives this same list instance as
        /// its Content rather than a copy.
        /// </summary>
        private List<PBElement> _Content = new List<PBElement>();

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            #region Auto Init
            PBElement _out = new PBElement();
            _out.Events = new List<PBEvent>();
            _out.Properties = new Dictionary<string, List<object>>();
            _out.Margin = new List<double>();
            _out.Events = new List<PBEvent>();
            _out.Content = new List<PBElement>();

            // Each placeholder string describes the accepted values and stays in the output for
            // any parameter not supplied; for example, Background keeps its placeholder because no
            // parameter here sets it.
            _out.Type = "Button";
            _out.Properties.Clear();
            _out.Events.Clear();
            // Add color support
            _out.Properties = PropUpdater.Update(_out.Properties, "Background", "{Black,White,Orange,Blue,Transparent...}");
            //Add text support
            
            _out.Properties = PropUpdater.Update(_out.Properties, "FontSize", 0);
            _out.Properties = PropUpdater.Update(_out.Properties, "Text", "{String, String Array}");
            _out.Properties = PropUpdater.Update(_out.Properties, "TextAlignment", "{Center,Left,Right}");
            _out.Properties = PropUpdater.Update(_out.Properties, "LivePlay", "{True,False}");
            _out.Properties = PropUpdater.Update(_out.Properties, "RefreshTime", 0);
            _out.Events.Add(new PBEvent() { Name = "Click" });

            #endregion

            #region Init
            // When no name is bound, a name is built as "Button__" followed by
            // RandomGenerator.NextValue(); the Click event's Source below uses this resolved name.
            if (_Name == null) _out.Name = "Button__" + RandomGenerator.NextValue();
            else _out.Name = _Name;

            if (_Content != null) _out.Content = _Content;
            if (_Text != null) _out.Properties = PropUpdater.Update(_out.Properties, "Text", _Text);
            // A FontSize of zero or less keeps the placeholder 0; for example, -FontSize 14
            // replaces 0 with 14, while -FontSize -2 leaves 0.
            if (_FontSize > 0) _out.Properties = PropUpdater.Update(_out.Properties, "FontSize", _FontSize);
            // RefreshTime follows the same rule: only a positive value replaces the placeholder 0.
            if (_RefreshTime > 0) _out.Properties = PropUpdater.Update(_out.Properties, "RefreshTime", _RefreshTime);
            if (_TextAlignment != null) _out.Properties = PropUpdater.Update(_out.Properties, "TextAlignment", _TextAlignment);


            // Unlike the other properties, LivePlay is always overwritten, with the string "True"
            // or "False", so its placeholder never reaches the output.
            string _LivePlayString = string.Empty;
            if (_LivePlay)
            {
                _LivePlayString = "True";
            }
            else
            {
                _LivePlayString = "False";
            }

            _out.Properties = PropUpdater.Update(_out.Properties, "LivePlay", _LivePlayString);

            // The only event in the list is the Click event added above, so this loop fills that
            // entry. Script and References keep their defaults when the supplied event lacks them.
            // Target is copied even when it is null.
            if (_click != null)
            {
                foreach (PBEvent item in _out.Events)
                {
                    if (item.Name == "Click")
                    {
                        if (_click.Script != null)
                        {
                            item.Script = _click.Script;
                        }
                        if (_click.References != null)
                        {
                            item.References = _click.References;
                        }
                        // Source is the name resolved above, so a generated name is used when no
                        // Name was given.
                        item.Source = _out.Name;
                        item.Target = _click.Target;
                    }
                }
            }

            // These are copied without checks, so an unbound position or size reaches the element
            // as 0.
            _out.Column = _Column;
            _out.Row = _Row;
            _out.ColumnSpan = _ColumnSpan;
            _out.RowSpan = _RowSpan;
            _out.Width = _Width;
            _out.Height = _Height;
            #endregion

            // One element is written per ProcessRecord call, so piped input yields one button per
            // record.
            WriteObject(_out);
        }
    }
}
