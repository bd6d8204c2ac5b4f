using System.Collections.Generic;
using System.Management.Automation;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    /// <summary>
    /// Emits one "TextBox" element holding every property the client's text box reads, with the
    /// same defaults as the service's direct output; a FontSize of 0 leaves the client's default.
    /// </summary>
    [Cmdlet(VerbsCommon.New, "PBTextBox")]
    public class NewPBTextBox : PSCmdlet
    {
        #region Parameter
        /// <summary>
        /// Piping strings emits one text box per string, each named by it.
        /// </summary>
        private string _Name;
        [Parameter(Position = 0, Mandatory = false, ValueFromPipeline = true)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private int _Column;
        [Parameter(Position = 1, Mandatory = false)]
        public int Column
        {
            get { return _Column; }
            set { _Column = value; }
        }
        private int _ColumnSpan;
        [Parameter(Position = 2, Mandatory = false)]
        public int ColumnSpan
        {
            get { return _ColumnSpan; }
            set { _ColumnSpan = value; }
        }
        private int _Row;
        [Parameter(Position = 3, Mandatory = false)]
        public int Row
        {
            get { return _Row; }
            set { _Row = value; }
        }
        private int _RowSpan;
        [Parameter(Position = 4, Mandatory = false)]
        public int RowSpan
        {
            get { return _RowSpan; }
            set { _RowSpan = value; }
        }
        private int _Width;
        [Parameter(Position = 5, Mandatory = false)]
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }
        private int _Height;
        [Parameter(Position = 6, Mandatory = false)]
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }
        /// <summary>
        /// Text defaults to an empty string so the Text property is never written as null.
        /// </summary>
        private string _Text = "";
        [Parameter(Position = 7, Mandatory = false)]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
        private int _FontSize;
        [Parameter(Position = 8, Mandatory = false)]
        public int FontSize
        {
            get { return _FontSize; }
            set { _FontSize = value; }
        }
        /// <summary>
        /// AcceptReturn is a bool, not a switch. Turning it off needs -AcceptReturn:$false or
        /// $false given by position.
        /// </summary>
        private bool _AcceptReturn = true;
        [Parameter(Position = 9, Mandatory = false)]
        public bool AcceptReturn
        {
            get { return _AcceptReturn; }
            set { _AcceptReturn = value; }
        }
        private string _TextHorizontalAlignment = "Left";
        [ValidateSet("Center", "Left", "Right")]
        [Parameter(Position = 10, Mandatory = false)]
        public string TextHorizontalAlignment
        {
            get { return _TextHorizontalAlignment; }
            set { _TextHorizontalAlignment = value; }
        }
        private string _TextVerticalAlignment = "Top";
        [ValidateSet("Top", "Center", "Bottom")]
        [Parameter(Position = 11, Mandatory = false)]
        public string TextVerticalAlignment
        {
            get { return _TextVerticalAlignment; }
            set { _TextVerticalAlignment = value; }
        }
        /// <summary>
        /// Unlike New-PBTextBlock, wrapping defaults to NoWrap here, and both scroll bars default
        /// to Auto.
        /// </summary>
        private string _TextWrapping = "NoWrap";
        [ValidateSet("Wrap", "NoWrap")]
        [Parameter(Position = 12, Mandatory = false)]
        public string TextWrapping
        {
            get { return _TextWrapping; }
            set { _TextWrapping = value; }
        }
        private string _HorizontalScrollBarVisibility = "Auto";
        [ValidateSet("Auto", "Disabled", "Hidden", "Visible")]
        [Parameter(Position = 13, Mandatory = false)]
        public string HorizontalScrollBarVisibility
        {
            get { return _HorizontalScrollBarVisibility; }
            set { _HorizontalScrollBarVisibility = value; }
        }
        private string _VerticalScrollBarVisibility = "Auto";
        [ValidateSet("Auto", "Disabled", "Hidden", "Visible")]
        [Parameter(Position = 14, Mandatory = false)]
        public string VerticalScrollBarVisibility
        {
            get { return _VerticalScrollBarVisibility; }
            set { _VerticalScrollBarVisibility = value; }
        }
        /// <summary>
        /// ForeGround and BackGround have no ValidateSet, so the strings reach the client as given.
        /// </summary>
        private string _ForeGround = "White";
        [Parameter(Position = 15, Mandatory = false)]
        public string ForeGround
        {
            get { return _ForeGround; }
            set { _ForeGround = value; }
        }
        private string _BackGround = "DarkBlue";
        [Parameter(Position = 16, Mandatory = false)]
        public string BackGround
        {
            get { return _BackGround; }
            set { _BackGround = value; }
        }
        #endregion

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            PBElement _out = new PBElement();
            _out.Events = new List<PBEvent>();
            _out.Properties = new Dictionary<string, List<object>>();
            _out.Margin = new List<double>();
            _out.Content = new List<PBElement>();
            _out.Type = "TextBox";

            // Only a null Name gets the generated "TextBox__" name. An empty string is kept.
            if (_Name == null) _out.Name = "TextBox__" + RandomGenerator.NextValue();
            else _out.Name = _Name;

            // Every key is written even when left at its default, and each Update result replaces
            // Properties before the next key is added.
            _out.Properties = PropUpdater.Update(_out.Properties, "AcceptReturn", _AcceptReturn);
            _out.Properties = PropUpdater.Update(_out.Properties, "FontSize", _FontSize);
            _out.Properties = PropUpdater.Update(_out.Properties, "Text", _Text);
            _out.Properties = PropUpdater.Update(_out.Properties, "TextHorizontalAlignment", _TextHorizontalAlignment);
            _out.Properties = PropUpdater.Update(_out.Properties, "TextVerticalAlignment", _TextVerticalAlignment);
            _out.Properties = PropUpdater.Update(_out.Properties, "TextWrapping", _TextWrapping);
            _out.Properties = PropUpdater.Update(_out.Properties, "HorizontalScrollBarVisibility", _HorizontalScrollBarVisibility);
            _out.Properties = PropUpdater.Update(_out.Properties, "VerticalScrollBarVisibility", _VerticalScrollBarVisibility);
            _out.Properties = PropUpdater.Update(_out.Properties, "ForeGround", _ForeGround);
            _out.Properties = PropUpdater.Update(_out.Properties, "BackGround", _BackGround);

            // TextChanged is the one event a text box offers; Add-PBEvent fills it in.
            _out.Events.Add(new PBEvent() { Name = "TextChanged" });

            // Placement and size stay 0 when not passed.
            _out.Column = _Column;
            _out.Row = _Row;
            _out.ColumnSpan = _ColumnSpan;
            _out.RowSpan = _RowSpan;
            _out.Width = _Width;
            _out.Height = _Height;

            WriteObject(_out);
        }
    }
}
