/*
 * Turns cmdlet parameters into PBElement descriptions of UI controls and holds PropUpdater, the
 * shared helper for their property dictionaries. NewPBElement copies name, layout, alignment,
 * margin and child content onto a fresh element. For a recognised Type (textbox, textblock,
 * combobox, buttonplay or button, in any letter case) it then seeds a fixed set of properties with
 * placeholder strings or zeros, plus a list of event names. Other types keep empty Properties and
 * Events. The grid and tab cmdlets call PropUpdater.Update the same way, so property values set
 * through it are one-item lists.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    [Cmdlet(VerbsCommon.New, "PBElement")]
    public class NewPBElement : PSCmdlet
    {
        #region properties
        string _Name;
        [Parameter(ValueFromPipeline = true, Position = 0, Mandatory = false)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        string _Type;
        [Parameter(ValueFromPipeline = true, Position = 1, Mandatory = false)]
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        int _Column;
        [Parameter(ValueFromPipeline = true, Position = 2, Mandatory = false)]
        public int Column
        {
            get { return _Column; }
            set { _Column = value; }
        }

        int _ColumnSpan;
        [Parameter(ValueFromPipeline = true, Position = 3, Mandatory = false)]
        public int ColumnSpan
        {
            get { return _ColumnSpan; }
            set { _ColumnSpan = value; }
        }

        int _Row;
        [Parameter(ValueFromPipeline = true, Position = 4, Mandatory = false)]
        public int Row
        {
            get { return _Row; }
            set { _Row = value; }
        }

        int _RowSpan;
        [Parameter(ValueFromPipeline = true, Position = 5, Mandatory = false)]
        public int RowSpan
        {
            get { return _RowSpan; }
            set { _RowSpan = value; }
        }

        int _Width;
        [Parameter(ValueFromPipeline = true, Position = 6, Mandatory = false)]
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        int _Height;
        [Parameter(ValueFromPipeline = true, Position = 7, Mandatory = false)]
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }


        /// <summary>
        /// Margin is a list of doubles; when it is not supplied, the element keeps the empty list
        /// created in ProcessRecord rather than null.
        /// </summary>
        List<double> _Margin;
        [Parameter(ValueFromPipeline = true, Position = 8, Mandatory = false)]
        public List<double> Margin
        {
            get { return _Margin; }
            set { _Margin = value; }
        }

        string _HorizontalAlignment;
        [Parameter(ValueFromPipeline = true, Position = 9, Mandatory = false)]
        public string HorizontalAlignment
        {
            get { return _HorizontalAlignment; }
            set { _HorizontalAlignment = value; }
        }

        string _VerticalAlignment;
        [Parameter(ValueFromPipeline = true, Position = 10, Mandatory = false)]
        public string VerticalAlignment
        {
            get { return _VerticalAlignment; }
            set { _VerticalAlignment = value; }
        }

        List<PBElement> _Content;
        [Parameter(ValueFromPipeline = true, Position = 11, Mandatory = false)]
        public List<PBElement> Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        #endregion properties
        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            // The collections are created here, so a null Margin or Content parameter still leaves
            // non-null lists on the element.
            var element = new PBElement() { Events = new List<PBEvent>(), Properties = new Dictionary<string, List<object>>(), Margin = new List<double>(), Content = new List<PBElement>() };

            // With no Name, the name is built from Type and RandomGenerator's next value; for
            // example, Type "Button" gives "Button_" plus that value. If Type is also missing, the
            // name starts with just "_".
            if (_Name == null) element.Name = _Type + "_" + RandomGenerator.NextValue().ToString();
            else element.Name = _Name;
            if (_Content != null) element.Content = _Content ;
            // The alignment strings are copied only when given; otherwise the element keeps
            // whatever defaults PBElement sets.
            if (_HorizontalAlignment != null) element.HorizontalAlignment = _HorizontalAlignment;
            if (_VerticalAlignment != null) element.VerticalAlignment = _VerticalAlignment;
            if (_Margin != null) element.Margin = _Margin;
            // Size and position integers that were not set reach the element as 0.
            element.Width = _Width;
            element.Height = _Height;
            element.Column = _Column;
            element.Row = _Row;
            element.ColumnSpan = _ColumnSpan;
            element.RowSpan = _RowSpan;





            // Without a Type, Type is never assigned, and the element is written with empty
            // Properties and Events.
            if (_Type != null)
            {
                element.Type = _Type;
                // Lowercasing makes the match case-insensitive, so "TextBox" and "TEXTBOX" pick
                // the same branch, while element.Type keeps the caller's spelling.
                string type = element.Type.ToLower();
                // A type outside the listed cases matches no branch and keeps the empty Properties
                // and Events created above.
                switch (type)
                {
                    case "textbox": 
                        // Each branch clears first, so only the properties and events listed in
                        // that branch end up on the element.
                        element.Properties.Clear();
                        element.Events.Clear();
                        // The braced strings are stored as literal text listing the choices, and
                        // FontSize is seeded with 0.
                        element.Properties = PropUpdater.Update(element.Properties, "Background", "{Black,White,Orange,Blue,Transparent...}");
                        element.Properties = PropUpdater.Update(element.Properties, "FontSize"  ,0);
                        element.Properties = PropUpdater.Update(element.Properties, "Text", "{String, String Array}");
                        element.Properties = PropUpdater.Update(element.Properties, "TextAlignment", "{Center,Left,Right}");
                        element.Properties = PropUpdater.Update(element.Properties, "TextWrapping", "{Wrap,NoWrap}");
                    
                        // Events are recorded by name only; no other PBEvent values are set here.
                        element.Events.Add(new PBEvent { Name = "GotFocus" });
                        element.Events.Add(new PBEvent { Name = "KeyDown" });
                        element.Events.Add(new PBEvent { Name = "KeyUp" });
                        element.Events.Add(new PBEvent { Name = "Loaded" });
                        element.Events.Add(new PBEvent { Name = "MouseLeftButtonDown" });
                        element.Events.Add(new PBEvent { Name = "MouseLeftButtonUp" });
                        element.Events.Add(new PBEvent { Name = "TextChanged" });
                        break;
                    // A textblock gets exactly the same property and event set as a textbox.
                    case "textblock":
                        element.Properties.Clear();
                        element.Events.Clear();
                        element.Properties = PropUpdater.Update(element.Properties, "Background", "{Black,White,Orange,Blue,Transparent...}");
                        element.Properties = PropUpdater.Update(element.Properties, "FontSize" ,0);
                        element.Properties = PropUpdater.Update(element.Properties, "Text", "{String, String Array}");
                        element.Properties = PropUpdater.Update(element.Properties, "TextAlignment", "{Center,Left,Right}");
                        element.Properties = PropUpdater.Update(element.Properties, "TextWrapping", "{Wrap,NoWrap}");
                    
                        element.Events.Add(new PBEvent { Name = "GotFocus" });
                        element.Events.Add(new PBEvent { Name = "KeyDown" });
                        element.Events.Add(new PBEvent { Name = "KeyUp" });
                        element.Events.Add(new PBEvent { Name = "Loaded" });
                        element.Events.Add(new PBEvent { Name = "MouseLeftButtonDown" });
                        element.Events.Add(new PBEvent { Name = "MouseLeftButtonUp" });
                        element.Events.Add(new PBEvent { Name = "TextChanged" });
                        break;
                    // A combobox gets alignment and drop-down height entries instead of font and
                    // text ones, plus drop-down and SelectionChanged events.
                    case "combobox":
                        element.Properties.Clear();
                        element.Events.Clear();
                        element.Properties = PropUpdater.Update(element.Properties, "Background", "{Black,White,Orange,Blue,Transparent...}");
                        element.Properties = PropUpdater.Update(element.Properties, "MaxDropDownHeight", 0);
                        element.Properties = PropUpdater.Update(element.Properties, "HorizontalAlignment", "{Center,Left,Right, Stretch}");
                        element.Properties = PropUpdater.Update(element.Properties, "HorizontalContentAlignment", "{Center,Left,Right}");
                        element.Properties = PropUpdater.Update(element.Properties, "VerticalAlignment", "{Top,Center,Bottom}");
                        element.Properties = PropUpdater.Update(element.Properties, "VerticalContentAlignment", "{Top,Center,Bottom}");
                        element.Events.Add(new PBEvent { Name = "DropDownClosed" });
                        element.Events.Add(new PBEvent { Name = "DropDownOpened" });
                        element.Events.Add(new PBEvent { Name = "GotFocus" });
                        element.Events.Add(new PBEvent { Name = "KeyDown" });
                        element.Events.Add(new PBEvent { Name = "KeyUp" });
                        element.Events.Add(new PBEvent { Name = "Loaded" });
                        element.Events.Add(new PBEvent { Name = "MouseLeftButtonDown" });
                        element.Events.Add(new PBEvent { Name = "MouseLeftButtonUp" });
                        element.Events.Add(new PBEvent { Name = "SelectionChanged" });
                        break;
                    // buttonplay and button get identical settings: four properties and a single
                    // Click event.
                    case "buttonplay":
                        element.Properties.Clear();
                        element.Events.Clear();
                        element.Properties = PropUpdater.Update(element.Properties, "Background", "{Black,White,Orange,Blue,Transparent...}");
                        element.Properties = PropUpdater.Update(element.Properties, "FontSize", 0);
                        element.Properties = PropUpdater.Update(element.Properties, "Text", "{String, String Array}");
                        element.Properties = PropUpdater.Update(element.Properties, "TextAlignment", "{Center,Left,Right}");
                        
                        element.Events.Add(new PBEvent { Name = "Click" });
                        break;
                    case "button":
                        element.Properties.Clear();
                        element.Events.Clear();
                        element.Properties = PropUpdater.Update(element.Properties, "Background", "{Black,White,Orange,Blue,Transparent...}");
                        element.Properties = PropUpdater.Update(element.Properties, "FontSize", 0);
                        element.Properties = PropUpdater.Update(element.Properties, "Text", "{String, String Array}");
                        element.Properties = PropUpdater.Update(element.Properties, "TextAlignment", "{Center,Left,Right}");
                        
                        element.Events.Add(new PBEvent { Name = "Click" });
                        break;

                    case null: throw new Exception("Invalid Element Type, please use the following Types : Grid, TextBox, ComboBox, TextBlock, Button, ButtonPlay");
                }
            }
            
            WriteObject(element);
        }
    }

    public static class PropUpdater { 
        /// <summary>
        /// Sets one property to exactly one value. A null dictionary is replaced by a new one, an
        /// existing key has its list emptied and refilled, and a new key gets a fresh one-item
        /// list. The same dictionary comes back, so a caller's reassignment only changes anything
        /// when null was passed in. Example: Update(p, "FontSize", 0) followed by Update(p,
        /// "FontSize", 12) leaves p["FontSize"] = [12].
        /// </summary>
        public static Dictionary<String,List<Object>> Update( Dictionary<String,List<Object>> _properties, String _propName, Object _value)
        {
            if (_properties == null)
            {
                _properties = new Dictionary<String, List<Object>>();
            }
            if (_properties.ContainsKey(_propName))
            {
                // Clearing the existing list keeps the same list object, so any other reference to
                // that list also sees the new single value.
                _properties[_propName].Clear();
                _properties[_propName].Add(_value);
                return _properties;
            }
            else 
            {
                var _list  = new List<Object>();
                _list.Add(_value);
                _properties.Add(_propName, _list);
                return _properties;
            }
            
        }
        
    }
}
