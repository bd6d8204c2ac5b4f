/*
 * Builds Silverlight controls from a tree of PBElement descriptions. ReturnElements and
 * ReturnControls each hand a root element to RenderElement, which picks a Create method by the
 * element's Type. Container kinds (Grid, Dashboard, FlipBook, CoverFlow, Tab) build their children
 * by calling back into RenderElement or straight into the Create methods, so the whole tree is
 * built in one recursive pass. Each Create method first runs InitializeControl or InitializePanel
 * for name, grid cell, alignment, margin and size. It then reads its own settings from Properties,
 * taking index 0 of each list and casting it to the expected type. Four fields carry state through
 * that pass: reply and masterPBElement go to the event loader, controls collects input-like
 * controls, and bookPages is what the flip book reads back through the IDataProvider members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Windows.Controls;
using System.Windows;
using Visifire.Charts;
using Blacklight.Controls;
using PoshBoard.UIClasses;
using System.Windows.Media;
using DevExpress.AgDataGrid;
using DC.ControlLibrary;
using SLMitsuControls;

namespace PoshBoard.Silverlight
{
    public partial class SilverlightElementBuilder : IDataProvider
    {
        /// <summary>
        /// Grid handed to every DynamicElementEventsHandler this builder creates. Only
        /// ReturnElements sets it, so ReturnControls and all nested renders use the value from the
        /// latest ReturnElements call, or null if that method was never called.
        /// </summary>
        private Grid reply;
  
        /// <summary>
        /// Entry point for display. Storing the item as masterPBElement lets the event loading of
        /// every nested element see the root description. The returned list always holds exactly
        /// one element: the rendered root, which for a null item is the "Element Null" text box.
        /// Controls met while rendering are appended to the current controls list, which this
        /// method does not reset.
        /// </summary>
        public List<UIElement> ReturnElements(PBElement currentPBItem, Grid currentReply)
        {
            reply = currentReply;
            masterPBElement = currentPBItem;
            List<UIElement> returnElements = new List<UIElement>();
            returnElements.Add(RenderElement(currentPBItem));
            return returnElements;
        }

        /// <summary>
        /// Renders the item only for its side effect on controls and discards the visual itself.
        /// Starting a fresh list means the result holds only the Button, TextBox, Chart, DataGrid,
        /// ComboBox and ListBox controls reached through RenderElement from this item. Tab children
        /// are built directly, so they are not collected. reply and masterPBElement are not set
        /// here, so events wired during this call use their earlier values.
        /// </summary>
        public List<Control> ReturnControls(PBElement currentPBItem)
        {
            controls = new List<Control>();
         
            RenderElement(currentPBItem);
            return controls;
        }


        /// <summary>
        /// Column and row entries may be "N*" strings (star share, a bare "*" one share) or Int32/Double pixel sizes.
        /// Example: {"2*", 100} gives a column with 2 star shares and a 100-pixel column. Any other
        /// entry type adds a definition with default sizing. A null list gives one Auto column or
        /// row.
        /// </summary>
        public Grid CreateGrid(PBElement poshItem)
        {
            // InitializePanel sets name, cell placement, alignment, margin and size. The cast
            // succeeds because InitializePanel returns the same instance it was given.
            Grid control = (Grid)InitializePanel(poshItem, new Grid());
           
            double x = 0;
            double y = 0;


            // ShowGridLines must hold a boxed bool. The unboxing cast throws for any other value,
            // including a string such as "true" or a null.
            bool showGridLines = (bool)poshItem.Properties["ShowGridLines"][0];
            if (showGridLines)
            {
                control.ShowGridLines = true;
            }
            else
            {
                control.ShowGridLines = false;
            }
            // Entries are taken in order, so entry n becomes column n, and children address it
            // through the Column value their initializer attaches.
            List<object> columns = poshItem.Properties["Columns"];
            if (columns == null)
            {
                ColumnDefinition c = new ColumnDefinition();
                c.Width = GridLength.Auto;
                control.ColumnDefinitions.Add(c);
            }
            else
            {
                for (int i = 0; i < columns.Count; i++)
                {

                    ColumnDefinition c = new ColumnDefinition();
                    object o = columns[i];
                    // Only an exact System.String that ends in "*" is a star size. A string such
                    // as "Auto" or "100" matches neither branch and gets a default definition.
                    if (o.GetType() == Type.GetType("System.String")  && o.ToString().EndsWith("*"))
                    {
                        object val = o.ToString().Substring(0, o.ToString().Length - 1);

                        // A bare "*" is one share.
                        double d = o.ToString() == "*" ? 1 : Convert.ToDouble(val);
                        GridLength g = new GridLength(d, GridUnitType.Star);
                        c.Width = g;
                    }
                    else if(o.GetType() == Type.GetType("System.Int32") || o.GetType() == Type.GetType("System.Double"))
                    {
                        x += Convert.ToDouble(o);
                        GridLength g = new GridLength(Convert.ToDouble(o), GridUnitType.Pixel);
                        c.Width = g;
                    }
                     
                    // A definition is added for every entry, so the column count always equals the
                    // entry count, even for entries of an unknown type.
                    control.ColumnDefinitions.Add(c);
                }
            }

            // Parsed exactly like Columns above, with entry n becoming row n and a null list
            // giving one Auto row.
            List<object> rows = poshItem.Properties["Rows"];
            if (rows == null)
            {
                RowDefinition c = new RowDefinition();
                c.Height = GridLength.Auto;
                control.RowDefinitions.Add(c);
            }
            else
            {
                for (int i = 0; i < rows.Count; i++)
                {

                    RowDefinition c = new RowDefinition();
                    object o = rows[i];
                    if (o.GetType() == Type.GetType("System.String") && o.ToString().EndsWith("*"))
                    {
                        object val = o.ToString().Substring(0, o.ToString().Length - 1);

                        // A bare "*" is one share.
                        double d = o.ToString() == "*" ? 1 : Convert.ToDouble(val);
                        GridLength g = new GridLength(d, GridUnitType.Star);
                        c.Height = g;
                    }
                    else if (o.GetType() == Type.GetType("System.Int32") || o.GetType() == Type.GetType("System.Double"))
                    {
                        y += Convert.ToDouble(o);
                        GridLength g = new GridLength(Convert.ToDouble(o), GridUnitType.Pixel);
                        c.Height = g;
                    }

                    control.RowDefinitions.Add(c);
                }
            }

            // Children are rendered recursively and placed by the Grid.Row and Grid.Column values
            // their initializer attached. A null Content list makes this foreach throw, so even an
            // empty grid needs an empty list.
            foreach (PBElement element in poshItem.Content)
            {
                control.Children.Add(RenderElement(element));
            }

            return control;

        }


        public ListBox CreateListBox(PBElement poshItem)
        {
            // ListBox whose items are plain strings taken from the children's Text property; the
            // children are not rendered as elements.
            ListBox control = (ListBox)InitializeControl(poshItem, new ListBox());
            object bg = poshItem.Properties["Background"][0];
            object hca = poshItem.Properties["HorizontalContentAlignment"][0];
            object vca = poshItem.Properties["VerticalContentAlignment"][0];
            // FontSize must be a boxed int. A value of 0 means unset and becomes 12, and that size
            // is used for the box and for each item.
            int fontSize = (int)poshItem.Properties["FontSize"][0];
            if (fontSize == 0)
                fontSize = 12;
            // Centered content replaces the vertical content alignment that InitializeControl
            // derived from the element's VerticalAlignment.
            control.VerticalContentAlignment = VerticalAlignment.Center;
            control.FontSize = fontSize;

            // Each child contributes only its Text property; its type, name and other settings are
            // ignored. Text must be a string or null for the cast to succeed. A null Content list
            // simply gives an empty box.
            if (poshItem.Content != null && poshItem.Content.Count > 0)
            {
                ListBoxItem item;
                foreach (PBElement i in poshItem.Content)
                {
                    item = new ListBoxItem();
                    item.Content = (string)i.Properties["Text"][0];
                    item.Foreground = new SolidColorBrush(Colors.Black);
                    item.FontSize = fontSize;
                    item.VerticalAlignment = VerticalAlignment.Center;
                    control.Items.Add(item);
                }
                // Selects the first entry whenever there is at least one. An empty list keeps the
                // control's default selection.
                control.SelectedIndex = 0;
            }
            

            return control;
        }

        public TabControl CreateTab(PBElement poshItem)
        {

            // Tab children are matched on the lower-cased type, unlike RenderElement's exact
            // match. Each child is built by calling its creator directly, so it skips event
            // loading and is never added to the controls list.
            TabControl control = (TabControl)InitializeControl(poshItem, new TabControl());

                // FontSize must be a boxed int. A value of 0 becomes 14, and the result is applied
                // to every TabItem created below.
                int fontSize = 0;
           
                    fontSize = (int)poshItem.Properties["FontSize"][0];
                    if (fontSize == 0)
                        fontSize = 14;
                

            foreach (PBElement element in poshItem.Content)
            {
                // Types not listed here, such as listbox, coverflow or flipbook, add no tab at
                // all, and the loop moves on to the next child.
                switch (element.Type.ToLower())
                {
                    case "textbox":
                        // Each case wraps the built control in a new TabItem whose header is the
                        // child's Name. InitializeControl gives the same string to the control as
                        // its Name.
                        TabItem textbox = new TabItem();
                        textbox.Content = CreateTextBox(element);
                        textbox.Header = element.Name;
                        textbox.FontSize = fontSize;
                        control.Items.Add(textbox);
                        break;

                    case "textblock":
                        TabItem textblock = new TabItem();
                        textblock.Content = CreateTextBlock(element);
                        textblock.Header = element.Name;
                        textblock.FontSize = fontSize;
                        control.Items.Add(textblock);
                        break;

                    case "button":
                        TabItem button = new TabItem();
                        button.Content = CreateButton(element);
                        button.Header = element.Name;
                        button.FontSize = fontSize;
                        control.Items.Add(button);
                        break;

                    case "combobox":
                        TabItem combobox = new TabItem();
                        combobox.Content = CreateComboBox(element);
                        combobox.Header = element.Name;
                        combobox.FontSize = fontSize;
                        control.Items.Add(combobox);
                        break;

                    case "chart":
                        TabItem chart = new TabItem();
                        chart.Content = CreateChart(element);
                        chart.Header = element.Name;
                        chart.FontSize = fontSize;
                        control.Items.Add(chart);
                        break;

                    case "datagrid":
                        TabItem datagrid = new TabItem();
                        datagrid.Content = CreateDataGrid(element);
                        datagrid.Header = element.Name;
                        datagrid.FontSize = fontSize;
                        control.Items.Add(datagrid);
                        break;

                    case "dashboard":
                        TabItem dashboard = new TabItem();
                        dashboard.Content = CreateDashBoard(element);
                        dashboard.Header = element.Name;
                        dashboard.FontSize = fontSize;
                        control.Items.Add(dashboard);
                        break;

                    // A nested tab element recurses into CreateTab, so tab controls nest as deeply
                    // as the description does.
                    case "tab":
                        TabItem tab = new TabItem();
                        tab.Content = CreateTab(element);
                        tab.Header = element.Name;
                        tab.FontSize = fontSize;
                        control.Items.Add(tab);
                        break;

                    case "grid":
                        TabItem pnl = new TabItem();
                        pnl.Content = CreateGrid(element);
                        pnl.Header = element.Name;
                        pnl.FontSize = fontSize;
                        control.Items.Add(pnl);
                        break;

                }

            }
            return control;
        }

        public TextBox CreateTextBox(PBElement poshItem)
        {
            // These defaults are set before the properties are read: a monospaced font and
            // automatic scroll bars in both directions. The scroll bar settings below may replace
            // them.
            TextBox control = (TextBox)InitializeControl(poshItem, new TextBox());
            control.FontFamily = new FontFamily("Courier New");
            control.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            control.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            
            // AcceptReturn must be a boxed bool and FontSize a boxed int; either cast throws
            // otherwise.
            bool acceptReturn = (bool)poshItem.Properties["AcceptReturn"][0];
            
            int fontSize = (int)poshItem.Properties["FontSize"][0];
         
            // The string settings use "as string", so a value that is not a string becomes null.
            // Each of them is dereferenced below, through StartsWith or ToLower, so every one must
            // be a string for the method to finish.
            string text = poshItem.Properties["Text"][0] as string;
            string VAlign = poshItem.Properties["TextVerticalAlignment"][0] as string;
            string HAlign = poshItem.Properties["TextHorizontalAlignment"][0] as string;
            string wrap = poshItem.Properties["TextWrapping"][0] as string;
            string HorScrollBar = poshItem.Properties["HorizontalScrollBarVisibility"][0] as string;
            string VertScrollbar = poshItem.Properties["VerticalScrollBarVisibility"][0] as string;
            string fgColor = poshItem.Properties["ForeGround"][0] as string;
            string bgColor = poshItem.Properties["BackGround"][0] as string;


            // Inspect for Data Bindings.
            if (!text.StartsWith("{"))
            {
                // A value that starts with "{" is left unset, which leaves the box empty. Any
                // other value, the empty string included, becomes the text.
                control.Text = text;
            }

            control.AcceptsReturn = acceptReturn;
            // A nonzero FontSize is used as given. A value of 0 selects the fallback of 14.
            if (Convert.ToInt32(fontSize) != 0)
                 control.FontSize = Convert.ToInt32(fontSize);
            else
                 control.FontSize = 14; // default


                    // Alignment words are compared lower-cased, so "Center" and "CENTER" both
                    // match. Any word not listed keeps the control's default text alignment.
                    HAlign = HAlign.ToLower();
                    switch (HAlign)
                    {
                        case "center":
                            control.TextAlignment = TextAlignment.Center;
                            break;
                        case "left":
                            control.TextAlignment = TextAlignment.Left;
                            break;
                        case "right":
                            control.TextAlignment = TextAlignment.Right;
                            break;
                    }
             
          
                    // Vertical text alignment sets both the content alignment and the control's
                    // own alignment. This replaces the values InitializeControl derived from the
                    // element's VerticalAlignment.
                    VAlign = VAlign.ToLower();
                    switch (VAlign)
                    {
                        case "top":
                            control.VerticalContentAlignment = VerticalAlignment.Top;
                            control.VerticalAlignment = VerticalAlignment.Top;
                            break;
                        case "center":
                            control.VerticalContentAlignment = VerticalAlignment.Center;
                            control.VerticalAlignment = VerticalAlignment.Center;
                            break;
                        case "bottom":
                            control.VerticalContentAlignment = VerticalAlignment.Bottom;
                            control.VerticalAlignment = VerticalAlignment.Bottom;
                            break;
                    }
            
          
                    // Only "wrap" and "nowrap" are recognised. Any other word keeps the TextBox
                    // default.
                    wrap = wrap.ToLower();
                    switch (wrap)
                    {
                        case "wrap":
                            control.TextWrapping = TextWrapping.Wrap;
                            break;
                        case "nowrap":
                            control.TextWrapping = TextWrapping.NoWrap;
                            break;
                    }
            

                    // The scroll bar words override the Auto defaults set at the top. An unknown
                    // word leaves Auto in place.
                    HorScrollBar = HorScrollBar.ToLower();
                    switch (HorScrollBar)
                    {
                        case "auto":
                            control.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                            break;
                        case "disabled":
                            control.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                            break;
                        case "hidden":
                            control.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                            break;
                        case "visible":
                            control.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
                            break;
                    }
            

                    // The vertical scroll bar follows the same four words as the horizontal one.
                    VertScrollbar = VertScrollbar.ToLower();
                    switch (VertScrollbar)
                    {
                        case "auto":
                            control.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                            break;
                        case "disabled":
                            control.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                            break;
                        case "hidden":
                            control.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                            break;
                        case "visible":
                            control.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                            break;
                    }
               

                    // Colors follow the same "{" rule as Text: a value that starts with "{" keeps
                    // the default brush. Any other string goes through ColorConverter.GetColor.
                    if (!fgColor.StartsWith("{"))
                        control.Foreground = new SolidColorBrush(ColorConverter.GetColor(fgColor));

                    if (!bgColor.StartsWith("{"))
                        control.Background = new SolidColorBrush(ColorConverter.GetColor(bgColor));
                

            return control;
        }

        public DragDockPanelHost CreateDashBoard(PBElement poshItem)
        {
            // Each child becomes one DragDockPanel whose header is the child's Name. Children are
            // rendered through RenderElement, so their events are loaded and their input controls
            // are collected.
            DragDockPanelHost control = (DragDockPanelHost)InitializeControl(poshItem, new DragDockPanelHost());
            foreach (PBElement element in poshItem.Content)
            {
                DragDockPanel ddp = new DragDockPanel();
                // Every panel gets a fixed 15-pixel margin. The child's own margin, set by its
                // initializer, applies to the child inside the panel.
                ddp.Margin = new Thickness(15);
                ddp.Header = element.Name;

                ddp.Content = RenderElement(element);
                
                control.Items.Add(ddp);

            }

            // MaxColumns and MaxRows must be boxed ints. They are applied after all panels have
            // been added.
            control.MaxColumns = (int)poshItem.Properties["MaxColumns"][0];
            control.MaxRows = (int)poshItem.Properties["MaxRows"][0];

            return control;
        }
            
        #region IDataProvider Members

        /// <summary>
        /// IDataProvider lookup used by the flip book. CreateFlipBook passes this builder to
        /// UCBook.SetData, and each call reads bookPages as it stands. An index outside 0 to
        /// Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public object GetItem(int index)
        {
            return bookPages[index];
        }

        /// <summary>
        /// Page count for the flip book. It follows bookPages, which each CreateFlipBook call
        /// clears and refills.
        /// </summary>
        public int GetCount()
        {
            return bookPages.Count;
        }

        #endregion

        /// <summary>
        /// Central dispatcher. The Type match is exact and case-sensitive, so "button" falls to the
        /// default branch and yields an empty TextBox. The six input-like kinds (Button, TextBox,
        /// Chart, DataGrid, ComboBox, ListBox) are also appended to controls. Container and display
        /// kinds are not appended, though their children are when they pass back through here.
        /// </summary>
        private UIElement RenderElement(PBElement currentPBItem)
        {
            // A list is used so that the fallback box can be appended after the switch. Index 0 is
            // then the created element when one was made, or the fallback otherwise.
            List<UIElement> returnElements = new List<UIElement>();

            if (currentPBItem != null)
            {
                switch (currentPBItem.Type)
                {
                    case "Button":
                        UIElement b = CreateButton(currentPBItem);
                        returnElements.Add(b);
                        controls.Add(b as Control);
                        break;
                    case "TextBox":
                        UIElement tb = CreateTextBox(currentPBItem);
                        returnElements.Add(tb);
                        controls.Add(tb as Control);
                        break;
                    case "TextBlock":
                        returnElements.Add(CreateTextBlock(currentPBItem));
                        break;
                    case "Chart":
                        UIElement chart = CreateChart(currentPBItem);
                        returnElements.Add(chart);
                        controls.Add(chart as Control);
                        break;
                    case "Dashboard":
                        returnElements.Add(CreateDashBoard(currentPBItem));
                        break;
                    case "DataGrid":
                        UIElement dataGrid = CreateDataGrid(currentPBItem);
                        returnElements.Add(dataGrid);
                        controls.Add(dataGrid as Control);
                        break;
                    case "ComboBox":
                        UIElement comboBox = CreateComboBox(currentPBItem);
                        returnElements.Add(comboBox);
                        controls.Add(comboBox as Control);
                        break;
                    case "CoverFlow":
                        returnElements.Add(CreateCoverFlow(currentPBItem));
                        break;
                    case "Grid":
                        returnElements.Add((UIElement)CreateGrid(currentPBItem));
                        break;
                    case "ListBox":
                        UIElement lb = CreateListBox(currentPBItem);
                        returnElements.Add(lb);
                        controls.Add(lb as Control);
                        break;
                    case "FlipBook":
                        returnElements.Add(CreateFlipBook(currentPBItem));
                        break;
                    case "Tab":
                        returnElements.Add(CreateTab(currentPBItem));
                        break;
                    // An ERROR element carries its message in Name. The message is published to
                    // CurrentPortal.Instance.ErrorMessage and shown in a red text box named
                    // ERRORBOX, after "<BAD CODE>" and a line break.
                    case "ERROR":
                        CurrentPortal.Instance.ErrorMessage = currentPBItem.Name;
                        returnElements.Add(new TextBox() { Text = "<BAD CODE>\r\n" + currentPBItem.Name, FontSize = 18, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Foreground = new SolidColorBrush(Colors.Red), Name="ERRORBOX" });
                        break;
                    // Any other Type, including a known name in different case, produces a bare
                    // TextBox that skips the initializer. It therefore gets no name, cell, margin
                    // or size from the element.
                    default:
                        returnElements.Add(new TextBox());
                        break;
                }

                // Now check for events.
                if (currentPBItem.Events != null && currentPBItem.Events.Count > 0)
                {
                    // A new handler is created for each element that has events. It receives the
                    // element at index 0 (the one just created), the element's own description,
                    // and masterPBElement, the root set by ReturnElements.
                    DynamicElementEventsHandler DEHandler = new DynamicElementEventsHandler (reply);
                    DEHandler.LoadEvents(returnElements[0] as FrameworkElement, currentPBItem, masterPBElement);
                }
            }

        
            // Appended in every case. For a null item it is the only entry and becomes the result;
            // otherwise it sits behind index 0 and is not returned.
            returnElements.Add(new TextBox() {Text="Element Null"   });
            return returnElements[0];
          
        }

        /// <summary>
        /// Plain text box tagged "error" that shows the element's Name as its text.
        /// </summary>
        private TextBox CreateErrorBox(PBElement poshItem)
        {
            TextBox tb = new TextBox();
            tb.Tag = "error";
            tb.Text = poshItem.Name;
            return tb;
        }

        /// <summary>
        /// Shared setup for every Control-based element; panels use InitializePanel instead. It
        /// returns the instance it receives, so callers cast the result back to the type they
        /// passed in.
        /// </summary>
        private Control InitializeControl(PBElement currentPBItem, Control element)
        {
            element.Name = currentPBItem.Name;
            // Row and column are always attached, even when the parent is not a Grid, where they
            // have no effect. Spans are attached only above 1, since 1 is already the default.
            element.SetValue(Grid.ColumnProperty, currentPBItem.Column);
            element.SetValue(Grid.RowProperty, currentPBItem.Row);
            if (currentPBItem.ColumnSpan > 1)
            {
                element.SetValue(Grid.ColumnSpanProperty, currentPBItem.ColumnSpan);
            }
            if (currentPBItem.RowSpan > 1)
            {
                element.SetValue(Grid.RowSpanProperty, currentPBItem.RowSpan);
            }

            // Both vertical alignments start at Stretch and are then narrowed by the element's
            // VerticalAlignment word.
            element.VerticalContentAlignment = VerticalAlignment.Stretch;
            element.VerticalAlignment = VerticalAlignment.Stretch;
            // Lower-casing writes back into the PBElement, so the description itself is changed,
            // and later readers see the lower-case word.
            if (currentPBItem.VerticalAlignment != null)
                currentPBItem.VerticalAlignment = currentPBItem.VerticalAlignment.ToLower();

            // Only top, bottom and stretch are matched. Any other word, null included, leaves
            // Stretch in place.
            switch (currentPBItem.VerticalAlignment)
            {
                case "top":
                    element.VerticalContentAlignment = VerticalAlignment.Top;
                    element.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case "bottom":
                    element.VerticalContentAlignment = VerticalAlignment.Bottom;
                    element.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                case "stretch":
                    element.VerticalContentAlignment = VerticalAlignment.Stretch;
                    element.VerticalAlignment = VerticalAlignment.Stretch;
                    break;
            }


            // Horizontal handling follows the same pattern with left, center and right. An
            // unmatched word or null keeps Stretch for both the element and its content.
            element.HorizontalAlignment = HorizontalAlignment.Stretch;
            element.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            if (currentPBItem.HorizontalAlignment != null)
                currentPBItem.HorizontalAlignment = currentPBItem.HorizontalAlignment.ToLower();

            switch (currentPBItem.HorizontalAlignment)
            {
                case "left":
                    element.HorizontalAlignment = HorizontalAlignment.Left;
                    element.HorizontalContentAlignment = HorizontalAlignment.Left;
                    break;
                case "center":
                    element.HorizontalAlignment = HorizontalAlignment.Center;
                    element.HorizontalContentAlignment = HorizontalAlignment.Center;
                    break;
                case "right":
                    element.HorizontalAlignment = HorizontalAlignment.Right;
                    element.HorizontalContentAlignment = HorizontalAlignment.Right;
                    break;
            }


           
            // Margin defaults to 2 on all sides. One value gives a uniform margin. Four values are
            // read as left, top, right and bottom, so [5, 0, 5, 10] means 5 left, 0 top, 5 right
            // and 10 bottom. Any other count, zero included, keeps 2. A null Margin list throws
            // here.
            element.Margin = new Thickness(2);
            if (currentPBItem.Margin.Count == 1) 
            {
                element.Margin = new Thickness(currentPBItem.Margin[0]);
            }
            else if (currentPBItem.Margin.Count == 4) 
            {
                List<double> margins = currentPBItem.Margin;
                element.Margin = new Thickness(margins[0], margins[1], margins[2], margins[3]);
            }
           
            
            
            // A Width or Height of zero or below means unset and leaves that dimension to layout.
            if (currentPBItem.Width > 0)
                element.Width = currentPBItem.Width;
            if (currentPBItem.Height > 0)
                element.Height = currentPBItem.Height;


            return element;
        }

        /// <summary>
        /// Panel counterpart of InitializeControl. A Panel has no content alignment, so only its
        /// own alignment, cell placement, margin and size are set, with the same defaults and
        /// rules.
        /// </summary>
        private Panel InitializePanel(PBElement currentPBItem, Panel element)
        {
            element.Name = currentPBItem.Name;
            element.SetValue(Grid.ColumnProperty, currentPBItem.Column);
            element.SetValue(Grid.RowProperty, currentPBItem.Row);
            if (currentPBItem.ColumnSpan > 1)
            {
                element.SetValue(Grid.ColumnSpanProperty, currentPBItem.ColumnSpan);
            }
            if (currentPBItem.RowSpan > 1)
            {
                element.SetValue(Grid.RowSpanProperty, currentPBItem.RowSpan);
            }

            element.VerticalAlignment = VerticalAlignment.Stretch;
            // The same in-place lower-casing as in InitializeControl, so the element's stored
            // words change here too.
            if (currentPBItem.VerticalAlignment != null)
                currentPBItem.VerticalAlignment = currentPBItem.VerticalAlignment.ToLower();

            switch (currentPBItem.VerticalAlignment)
            {
                case "top":
                    element.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case "bottom":
                    element.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                case "stretch":
                    element.VerticalAlignment = VerticalAlignment.Stretch;
                    break;
            }


            element.HorizontalAlignment = HorizontalAlignment.Stretch;
            if (currentPBItem.HorizontalAlignment != null)
                currentPBItem.HorizontalAlignment = currentPBItem.HorizontalAlignment.ToLower();

            switch (currentPBItem.HorizontalAlignment)
            {
                case "left":
                    element.HorizontalAlignment = HorizontalAlignment.Left;
                    break;
                case "center":
                    element.HorizontalAlignment = HorizontalAlignment.Center;
                    break;
                case "right":
                    element.HorizontalAlignment = HorizontalAlignment.Right;
                    break;
            }


           
            // Same margin rule as for controls: 2 by default, one value for all sides, or four for
            // left, top, right and bottom.
            element.Margin = new Thickness(2);
            if (currentPBItem.Margin.Count == 1) 
            {
                element.Margin = new Thickness(currentPBItem.Margin[0]);
            }
            else if (currentPBItem.Margin.Count == 4) 
            {
                List<double> margins = currentPBItem.Margin;
                element.Margin = new Thickness(margins[0], margins[1], margins[2], margins[3]);
            }
           
            
            
            if (currentPBItem.Width > 0)
                element.Width = currentPBItem.Width;
            if (currentPBItem.Height > 0)
                element.Height = currentPBItem.Height;


            return element;
        }

        private Button CreateButton(PBElement poshItem)
        {
            // Button content is always centered, whatever alignment the element requests. The
            // requested alignment still applies to the button's own placement.
            Button control = (Button)InitializeControl(poshItem, new Button());
            control.HorizontalContentAlignment = HorizontalAlignment.Center;
            control.VerticalContentAlignment = VerticalAlignment.Center;
            object background = poshItem.Properties["Background"][0];
            int fontSize = (int)poshItem.Properties["FontSize"][0];
            string text = poshItem.Properties["Text"][0] as string;
            // LivePlay must be a string rather than a bool, because ToLower is called on it below.
            // RefreshTime must be a boxed int.
            string livePlay = poshItem.Properties["LivePlay"][0] as string;
            int refreshTime = (int)poshItem.Properties["RefreshTime"][0];

            // Any value other than "true", in any case, turns live play off and forces the refresh
            // time to 0.
            if(livePlay.ToLower() != "true")
            {
                livePlay = "false";
                refreshTime = 0;
            }

            // Tag packs both settings as "livePlay;refreshTime". For example, LivePlay "True" with
            // RefreshTime 30 gives "True;30", since the original casing is kept. LivePlay "no"
            // with 30 gives "false;0".
            string tag = livePlay + ";" + refreshTime.ToString();
            control.Tag = tag;

                // A FontSize of 0 keeps the button's default size.
                if(Convert.ToInt32(fontSize) != 0)
                     control.FontSize = Convert.ToInt32(fontSize);

            control.Content = text;


            return control;
        }

        private Chart CreateChart(PBElement poshItem)
        {
            // Visifire chart built from the element's properties, followed by one DataSeries for
            // each PBChartSerie, with one DataPoint for each PBDataPoint.
            Chart control = (Chart)InitializeControl(poshItem, new Chart());
            
                
                    int fontSize = (int)poshItem.Properties["FontSize"][0];

                    // A null ScrollingEnabled means off. Otherwise Convert.ToBoolean accepts a
                    // bool, or the strings "true" and "false" in any case, and throws on any other
                    // text.
                    if (poshItem.Properties["ScrollingEnabled"][0] != null)
                    {
                        bool scrolling = (bool)Convert.ToBoolean(poshItem.Properties["ScrollingEnabled"][0]);
                        control.ScrollingEnabled = scrolling;
                    }
                    else
                    {
                        control.ScrollingEnabled = false;
                    }

                    // Tag carries the AddMode flag as a boxed bool. Convert.ToBoolean maps a null
                    // value to false here and for View3D.
                    control.Tag = Convert.ToBoolean(poshItem.Properties["AddMode"][0]);
                    control.View3D = Convert.ToBoolean(poshItem.Properties["View3D"][0]);

                    string theme = (string)poshItem.Properties["Theme"][0];
                    if (theme != null)
                        theme = theme.ToLower();

                    // Theme words are matched lower-cased and rebuilt with a capital first letter:
                    // "THEME2" becomes "theme2", then "T" + "heme2" = "Theme2". Any other value,
                    // null included, selects Theme1.
                    switch (theme)
                    {
                        case "theme1":
                            control.Theme = theme.Substring(0, 1).ToUpper() + theme.Substring(1, 5).ToLower();
                            break;
                        case "theme2":
                            control.Theme = theme.Substring(0, 1).ToUpper() + theme.Substring(1, 5).ToLower();
                            break;
                        case "theme3":
                            control.Theme = theme.Substring(0, 1).ToUpper() + theme.Substring(1, 5).ToLower();
                            break;
                        default:
                            control.Theme = "Theme1";
                            break;
                    }

                    // AnimationEnabled is compared as text, so a bool false ("False") and the
                    // string "false" both turn off animation and animated updates. A null value or
                    // any other value turns both on. The page check below can still turn animation
                    // off.
                    if (poshItem.Properties["AnimationEnabled"][0] != null)
                    {
                        if (poshItem.Properties["AnimationEnabled"][0].ToString().ToLower() == "false")
                        {
                            control.AnimationEnabled = false;
                            control.AnimatedUpdate = false;
                        }
                        else
                        {
                            control.AnimationEnabled = true;
                            control.AnimatedUpdate = true;
                        }
                    }
                    else
                    {
                        control.AnimationEnabled = true;
                        control.AnimatedUpdate = true;
                    }

                    // If we are trying to generate pdf, do not enable animation.
                    if (CurrentPortal.Instance.CurrentPage != null && CurrentPortal.Instance.CurrentPage.IsGenerated)
                        control.AnimationEnabled = false;

                    // pbFontSize is the same FontSize value read a second time. The title and y
                    // axis use fontSize, the x axis uses pbFontSize, and each size is applied only
                    // when it is positive.
                    int pbFontSize = (int)poshItem.Properties["FontSize"][0];

                    Title title = new Title();
                    title.Text = (string)poshItem.Properties["Title"][0];
                    if (pbFontSize > 0)
                    {
                        title.FontSize = fontSize;
                    }
                    control.Titles.Add(title);

                    Axis xAxis = new Axis();
                    xAxis.Title = (string)poshItem.Properties["xAxisLabel"][0];
                    if (pbFontSize > 0)
                    {
                        xAxis.TitleFontSize = pbFontSize;
                    }
                    control.AxesX.Add(xAxis);

                    Axis yAxis = new Axis();
                    yAxis.Title = (string)poshItem.Properties["yAxisLabel"][0];
                    if (fontSize > 0)
                        yAxis.TitleFontSize = fontSize;

                    if (Convert.ToDouble(poshItem.Properties["MinValue"][0]) > 0)
                        yAxis.AxisMinimum = Convert.ToDouble(poshItem.Properties["MinValue"][0]);

                    if (Convert.ToDouble(poshItem.Properties["MaxValue"][0]) > 0)
                        yAxis.AxisMaximum = Convert.ToDouble(poshItem.Properties["MaxValue"][0]);

                    if (Convert.ToDouble(poshItem.Properties["Interval"][0]) > 0)
                        yAxis.Interval = Convert.ToDouble(poshItem.Properties["Interval"][0]);
                   control.AxesY.Add(yAxis);

                    // A null ChartSeries list gives a chart with its title and axes but no series.
                    if (poshItem.ChartSeries != null)
                    {
                        foreach (PBChartSerie serie in poshItem.ChartSeries)
                        {
                            DataSeries dataSeries = new DataSeries();
                            // A LineThickness of zero or below becomes 5.
                            if (serie.LineThickness > 0)
                            {
                                dataSeries.LineThickness = (double)serie.LineThickness;
                            }
                            else
                            {
                                dataSeries.LineThickness = 5;
                            }


                            // An unrecognised LineStyle word leaves the series default.
                            if (serie.LineStyle != null)
                            {
                                switch (serie.LineStyle.ToLower())
                                {
                                    case "dashed":
                                        dataSeries.LineStyle = LineStyles.Dashed;
                                        break;
                                    case "dotted":
                                        dataSeries.LineStyle = LineStyles.Dotted;
                                        break;
                                    case "solid":
                                        dataSeries.LineStyle = LineStyles.Solid;
                                        break;
                                }
                            }

                                                // Legend rule: a non-empty LegendText is shown as
                                                // given. A pie series with a null LegendText is put
                                                // in the legend. Everything else is hidden, so a pie
                                                // series whose LegendText is "" has no legend entry.
                                                if( serie.LegendText != null && serie.LegendText != String.Empty)
                                                {
                                                    dataSeries.LegendText = serie.LegendText;

                                                }
                                                else if (serie.RenderAs != null && serie.RenderAs.ToLower() == "pie" && serie.LegendText == null )
                                                {
                                                    dataSeries.ShowInLegend = true;
                                                }
                                                else
                                                {
                                                    dataSeries.ShowInLegend = false;
                                                }

                            dataSeries.Name = serie.Name;
                            string chartType = serie.RenderAs;

                            // A null or empty RenderAs renders as Column. An unknown word reaches
                            // the switch below, matches no case and leaves the DataSeries default.
                            if (chartType == null || chartType == string.Empty)
                            {
                                chartType = "Column";
                            }



                            // The series color is set whenever Color is non-null; each point's
                            // color is handled separately below.
                            if (serie.Color != null)
                            {
                                dataSeries.Color = new SolidColorBrush(ColorConverter.GetColor(serie.Color));

                            }

                            switch (chartType.ToLower())
                            {
                                case "area":
                                    dataSeries.RenderAs = RenderAs.Area;
                                    break;
                                case "bar":
                                    dataSeries.RenderAs = RenderAs.Bar;
                                    break;
                                case "bubble":
                                    dataSeries.RenderAs = RenderAs.Bubble;
                                    break;
                                case "column":
                                    dataSeries.RenderAs = RenderAs.Column;
                                    break;
                                case "doughnut":
                                    dataSeries.RenderAs = RenderAs.Doughnut;
                                    break;
                                case "line":
                                    dataSeries.RenderAs = RenderAs.Line;
                                    break;
                                case "pie":
                                    dataSeries.RenderAs = RenderAs.Pie;
                                    break;
                                case "point":
                                    dataSeries.RenderAs = RenderAs.Point;
                                    break;
                                case "stackedarea":
                                    dataSeries.RenderAs = RenderAs.StackedArea;
                                    break;
                                case "stackedarea100":
                                    dataSeries.RenderAs = RenderAs.StackedArea100;
                                    break;
                                case "stackedbar":
                                    dataSeries.RenderAs = RenderAs.StackedBar;
                                    break;
                                case "stackedbar100":
                                    dataSeries.RenderAs = RenderAs.StackedBar100;
                                    break;
                                case "stackedcolumn":
                                    dataSeries.RenderAs = RenderAs.StackedColumn;
                                    break;
                                case "stackedcolumn100":
                                    dataSeries.RenderAs = RenderAs.StackedColumn100;
                                    break;
                                case "stock":
                                    dataSeries.RenderAs = RenderAs.Stock;
                                    break;
                            }



                            // Each point's Name becomes its x-axis label, and its Value becomes
                            // the y value. serie.DataPoints must be non-null for this loop to run.
                            foreach (PBDataPoint dataPoint in serie.DataPoints)
                            {
                                DataPoint vDataPoint = new DataPoint();
                                vDataPoint.YValue = (double)dataPoint.Value;
                                vDataPoint.AxisXLabel = dataPoint.Name;
                                // With more than one series, tooltips also name the series: point
                                // "CPU" of series "Server1" with value 42 reads "CPU (Server1)
                                // 42". A chart with a single series sets no tooltip text here.
                                if(poshItem.ChartSeries.Count > 1)
                                {
                                    vDataPoint.ToolTipText = dataPoint.Name + " (" + serie.Name + ") " + dataPoint.Value;
                                }


                                // Null or empty point colors are skipped, leaving that point
                                // without its own brush.
                                if (dataPoint.Color != null && dataPoint.Color != string.Empty)
                                {
                                    vDataPoint.Color = new SolidColorBrush(ColorConverter.GetColor(dataPoint.Color));
                                    
                                }


                                dataSeries.DataPoints.Add(vDataPoint);
                            }
                            control.Series.Add(dataSeries);
                        }
                    }

           
            return control;
        }

        private ComboBox CreateComboBox(PBElement poshItem)
        {
            // Built like the list box: font size defaulting to 12, centered content, one black
            // item for each child's Text, and the first item selected. Background and content
            // alignment are read, and MaxDropDownHeight is the only extra setting applied.
            ComboBox control = (ComboBox)InitializeControl(poshItem, new ComboBox());
            object bg = poshItem.Properties["Background"][0];
            string dd = Convert.ToString(poshItem.Properties["MaxDropDownHeight"][0]);
            object hca = poshItem.Properties["HorizontalContentAlignment"][0];
            object vca = poshItem.Properties["VerticalContentAlignment"][0];
            int fontSize = (int)poshItem.Properties["FontSize"][0];
            if (fontSize == 0)
                fontSize = 12;

            // MaxDropDownHeight is written as an int and read as its text. 0 keeps the default
            // height; text that is not a whole number throws.
            if (Convert.ToInt32(dd) != 0)
                control.MaxDropDownHeight = Convert.ToInt32(dd);

            control.VerticalContentAlignment = VerticalAlignment.Center;
            control.FontSize = fontSize;

            if (poshItem.Content != null && poshItem.Content.Count > 0)
            {
                ComboBoxItem item;
                foreach (PBElement i in poshItem.Content)
                {
                    item = new ComboBoxItem();
                    item.Content = (string)i.Properties["Text"][0];
                    item.Foreground = new SolidColorBrush(Colors.Black);
                    item.FontSize = fontSize;
                    item.VerticalAlignment = VerticalAlignment.Center;
                    control.Items.Add(item);
                }
                control.SelectedIndex = 0;
            }

            return control;
        }

        private CoverFlowControl CreateCoverFlow(PBElement poshItem)
        {
            // Cover flow with a fixed light gray background. The SizeChanged handler keeps each
            // item's content proportional to the control as it resizes.
            CoverFlowControl control = (CoverFlowControl)InitializeControl(poshItem, new CoverFlowControl());
            control.Background = new SolidColorBrush(Colors.LightGray);
            control.SizeChanged += new SizeChangedEventHandler(CoverFlow_SizeChanged);


            CoverFlowItemControl item;
            foreach (PBElement i in poshItem.Content)
            {
                // Every child adds an item, even when the switch below leaves it empty, so the
                // item count always equals the child count.
                item = new CoverFlowItemControl();
                // Only textbox, textblock, chart, datagrid, dashboard and grid children get
                // content; other types leave an empty item. The cast requires RenderElement to
                // return that exact control type, or it throws; a text block is built directly,
                // since RenderElement knows only the type "TextBlock" and not "textblock".
                switch (i.Type.ToLower())
                {
                    case "textbox":
                        item.Content = (TextBox)RenderElement(i);
                        break;
                    case "textblock":
                        item.Content = CreateTextBlock(i);
                        break;
                    case "chart":
                        item.Content = (Chart)RenderElement(i);
                        break;
                    case "datagrid":
                        item.Content = (AgDataGrid)RenderElement(i);
                        break;
                    case "dashboard":
                        item.Content = (DragDockPanelHost)RenderElement(i);
                        break;
                    case "grid":
                        item.Content = (Grid)RenderElement(i);
                        break;
                }

                control.Items.Add(item);
            }

            return control;
        }

        /// <summary>
        /// Keeps each cover-flow item sized relative to the carousel. Example: a 620x440 control
        /// gives items of 400x400 (620/1.55 and 440/1.1). An item left empty is skipped.
        /// </summary>
        void CoverFlow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CoverFlowControl control = (CoverFlowControl)sender;

            foreach (CoverFlowItemControl item in control.Items)
            {
                FrameworkElement element = item.Content as FrameworkElement;
                if (element == null)
                    continue;
                // ActualWidth and ActualHeight are the size after the change, so a control shrunk
                // to 0 also sets its items to 0 (0 / 1.55 = 0).
                element.Width = control.ActualWidth / 1.55;
                element.Height = control.ActualHeight / 1.1;
            }
        }

        private AgDataGrid CreateDataGrid(PBElement poshItem)
        {
            // DevExpress AgDataGrid whose columns come from GridColumns and whose rows come from
            // GenerateData.
            AgDataGrid control = (AgDataGrid)InitializeControl(poshItem, new AgDataGrid());
            // ShowTotals and ColumnsAutoWidth are provisional here; both are set again below from
            // the element's settings.
            control.ShowTotals = System.Windows.Visibility.Visible;
            control.ColumnsAutoWidth = true;
            // Convert.ToInt32 accepts an int, a numeric string, or null (which gives 0). Only
            // positive sizes are applied.
            int fontSize = Convert.ToInt32(poshItem.Properties["FontSize"][0]);
            if (fontSize > 0)
                control.FontSize = fontSize;

            int i = 0;
            foreach (PBGridColumn column in poshItem.GridColumns)
            {
                // Explicit widths are used when ColumnsWidth has a non-null first entry. They are
                // then taken one per GridColumn in order, so the list needs at least as many
                // entries as there are columns. Example: widths [120, 80] with columns Name and
                // Size give Name 120 pixels and Size 80.
                if (poshItem.Properties["ColumnsWidth"] != null && poshItem.Properties["ColumnsWidth"][0] != null)
                {
                    control.ColumnsAutoWidth = false;
                    double width = Convert.ToDouble(poshItem.Properties["ColumnsWidth"][i]);
                    // The index advances even when DataType matches no case, so an unknown column
                    // still uses up its width, and the next column takes the following entry.
                    i++;
                    // DataType is matched lower-cased against five words. Any other type adds no
                    // grid column, although the rows still carry its data.
                    switch (column.DataType.ToLower())
                    {
                        case "string":
                            control.Columns.Add(new AgDataGridTextColumn { FieldName = column.Name, Width = width });
                            break;
                        case "boolean":
                            control.Columns.Add(new AgDataGridCheckColumn { FieldName = column.Name, Width = width });
                            break;
                        case "date":
                            control.Columns.Add(new AgDataGridDateColumn { FieldName = column.Name, Width = width });
                            break;
                        case "image":
                            control.Columns.Add(new AgDataGridImageColumn { FieldName = column.Name, Width = width });
                            break;
                        case "double":
                            control.Columns.Add(new AgDataGridColumn { FieldName = column.Name, Width = width });
                            break;
                    }

                }
                else
                {
                    switch (column.DataType.ToLower())
                    {
                        case "string":
                            control.Columns.Add(new AgDataGridTextColumn { FieldName = column.Name });
                            break;
                        case "boolean":
                            control.Columns.Add(new AgDataGridCheckColumn { FieldName = column.Name});
                            break;
                        case "date":
                            control.Columns.Add(new AgDataGridDateColumn { FieldName = column.Name });
                            break;
                        case "image":
                            control.Columns.Add(new AgDataGridImageColumn { FieldName = column.Name });
                            break;
                        case "double":
                            control.Columns.Add(new AgDataGridColumn { FieldName = column.Name });
                            break;
                    }
                    // Auto width is set again for each column that has no explicit width.
                    control.ColumnsAutoWidth = true;
                }
            }
            // GenerateData yields one dictionary per data row, keyed by column name, and
            // ToDataSource builds the grid's data source from that sequence. The FieldName of each
            // column added above is one of those keys.
            control.DataSource = (GenerateData(poshItem).ToDataSource());
            control.AllowColumnGrouping = true;
            control.AllowColumnMoving = true;
            control.AllowColumnResizing = true;
            control.AllowColumnSorting = true;
            // ShowGroupPanel, ShowTotals and Expand must be boxed bools, or their casts throw.
            bool showGroupPanel = (bool)poshItem.Properties["ShowGroupPanel"][0];
            if (showGroupPanel)
            {
                control.ShowGroupPanel = Visibility.Visible;
            }
            else
            {
                control.ShowGroupPanel = Visibility.Collapsed;
            }
            bool showTotals = (bool)poshItem.Properties["ShowTotals"][0];
            if (showTotals)
            {
                control.ShowTotals = Visibility.Visible;
            }
            else
            {
                control.ShowTotals = Visibility.Collapsed;
            }

            // Each GroupBy name groups by the first column whose FieldName matches it regardless
            // of case. Names that match no column are ignored, and the GroupBy calls are made in
            // list order.
            foreach (string group in poshItem.Properties["GroupBy"])
            {
                foreach (AgDataGridColumn column in control.Columns)
                {
                    if (column.FieldName.ToLower() == group.ToLower())
                    {
                        control.GroupBy(column);
                        break;
                    }
                }
            }

            bool expand = (bool)poshItem.Properties["Expand"][0];
            // Expansion is deferred to the Loaded event. The handler detaches itself, so it runs
            // at most once per grid.
            if (expand)
            {
                control.Loaded += new System.Windows.RoutedEventHandler(dataGrid_Loaded);
            }

            return control;
        }
        /// <summary>
        /// Expands all groups on the first load, then unsubscribes so later Loaded events, such as
        /// when the grid is re-added to the tree, do not expand it again.
        /// </summary>
        private void dataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            AgDataGrid control = (AgDataGrid)sender;
            control.ExpandAll();
            control.Loaded -= dataGrid_Loaded;
        }

        private UCBook CreateFlipBook(PBElement poshItem)
        {
            // The flip book reads its pages through this builder as IDataProvider. The pages are
            // therefore gathered into the shared bookPages list before SetData hands the builder
            // over.
            UCBook control = (UCBook)InitializeControl(poshItem, new UCBook());

            // Clearing first drops any pages gathered by an earlier CreateFlipBook call on this
            // builder.
            bookPages.Clear();
            foreach (PBElement element in poshItem.Content)
            {
                // Pages pass through RenderElement, so they get their events and join the controls
                // list like any other element.
                UIElement c = RenderElement(element);
                // TextBox pages get a black opacity mask before being added. Every other element,
                // a Grid included, is added unchanged.
                if (c.GetType().Name == "TextBox")
                {
                    TextBox tb = (TextBox)c;
                    tb.Opacity = 40;
                    tb.OpacityMask = new SolidColorBrush(Colors.Black);
                    bookPages.Add(tb);
                }
                else
                {
                    bookPages.Add(c);
                }
            }
            // Called only after every page is in bookPages, so GetCount and GetItem see the full
            // set.
            control.SetData(this);

            return control;
        }

        /// <summary>
        /// Lazy iterator: nothing runs until the sequence is enumerated. For example, columns Name
        /// ["a", "b"] and Size [1, 2] yield {Name: "a", Size: 1} and then {Name: "b", Size: 2}. A
        /// null or empty GridColumns list yields nothing.
        /// </summary>
        private IEnumerable<IDictionary> GenerateData(PBElement currentPBItem)
        {
            if (currentPBItem.GridColumns != null && currentPBItem.GridColumns.Count > 0)
            {
                Dictionary<string, object> dr;

                dr = new Dictionary<string, object>();
                int numColumns = currentPBItem.GridColumns.Count;
                // The row count comes from the first column's Data. Every column's Data must be a
                // List<object> with at least that many entries, or the indexing below throws.
                int numDataRows = ((List<Object>)currentPBItem.GridColumns[0].Data).Count;
                
                for (int i = 0; i < numDataRows; i++)
                {
                    for (int x = 0; x < numColumns; x++)
                    {
                        // Keys are column names. If two columns share a name, the later column's
                        // value wins for that row.
                        dr[currentPBItem.GridColumns[x].Name] = ((List<Object>)currentPBItem.GridColumns[x].Data)[i];


                    }
                    yield return dr;
                }
            }
        }

        /// <summary>
        /// Collector filled by RenderElement with input-like controls. ReturnControls replaces it,
        /// and ReturnElements appends to it.
        /// </summary>
        private List<Control> controls = new List<Control>();
        /// <summary>
        /// Root description passed to every event loader call. ReturnElements sets it, and until
        /// then it holds an empty PBElement.
        /// </summary>
        private PBElement masterPBElement = new PBElement();
        /// <summary>
        /// Pages served to the flip book through GetItem and GetCount. CreateFlipBook clears and
        /// refills it.
        /// </summary>
        private List<UIElement> bookPages = new List<UIElement>();



    }
}
