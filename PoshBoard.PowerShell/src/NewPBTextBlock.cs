using System.Collections.Generic;
using System.Management.Automation;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    /// <summary>
    /// Emits one read-only "TextBlock" element; a FontSize of 0 leaves the client's default.
    /// </summary>
    [Cmdlet(VerbsCommon.New, "PBTextBlock")]
    public class NewPBTextBlock : PSCmdlet
    {
        #region Parameter
        /// <summary>
        /// Each piped string becomes the Name of a separate text block, since ProcessRecord runs
        /// once per input.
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
        /// Text defaults to an empty string so the Text property is always written with a string,
        /// never null.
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
        private string _TextAlignment = "Left";
        [ValidateSet("Center", "Left", "Right")]
        [Parameter(Position = 9, Mandatory = false)]
        public string TextAlignment
        {
            get { return _TextAlignment; }
            set { _TextAlignment = value; }
        }
        private string _TextWrapping = "Wrap";
        [ValidateSet("Wrap", "NoWrap")]
        [Parameter(Position = 10, Mandatory = false)]
        public string TextWrapping
        {
            get { return _TextWrapping; }
            set { _TextWrapping = value; }
        }
        /// <summary>
        /// ForeGround has no ValidateSet, so whatever colour string is given is stored for the
        /// client to interpret.
        /// </summary>
        private string _ForeGround = "White";
        [Parameter(Position = 11, Mandatory = false)]
        public string ForeGround
        {
            get { return _ForeGround; }
            set { _ForeGround = value; }
        }
        #endregion

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            PBElement _out = new PBElement();
            _out.Events = new List<PBEvent>();
            // The collections start empty rather than null, so the element is emitted with empty
            // lists instead of nulls.
            _out.Properties = new Dictionary<string, List<object>>();
            _out.Margin = new List<double>();
            _out.Content = new List<PBElement>();
            _out.Type = "TextBlock";

            // Only a null Name triggers the generated "TextBlock__" name. An empty string is used
            // verbatim.
            if (_Name == null) _out.Name = "TextBlock__" + RandomGenerator.NextValue();
            else _out.Name = _Name;

            // Each Update result replaces Properties, so the next key is added to what the
            // previous call returned.
            _out.Properties = PropUpdater.Update(_out.Properties, "Text", _Text);
            _out.Properties = PropUpdater.Update(_out.Properties, "FontSize", _FontSize);
            _out.Properties = PropUpdater.Update(_out.Properties, "TextAlignment", _TextAlignment);
            _out.Properties = PropUpdater.Update(_out.Properties, "TextWrapping", _TextWrapping);
            _out.Properties = PropUpdater.Update(_out.Properties, "ForeGround", _ForeGround);

            // Grid placement and size stay 0 when not passed.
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
