/*
 * Runs a live designer in which the user types GUI-building script, gets command and parameter
 * completion, and sees the result drawn as controls. Edits are debounced on a worker thread. The
 * text is then escaped, saved as widget state through a web service, and sent as an order over a
 * polling duplex channel. Each container that comes back is rebuilt in the reply grid as text
 * boxes, text blocks, buttons, combo boxes and charts, until a sentinel name ends the session.
 * Buttons carrying a Click script start a second duplex exchange whose single reply fills a target
 * text box or chart. Worker threads and channel callbacks reach the UI only through the captured
 * synchronization context, while fields such as order, ScriptCode, TargetName and RenderType carry
 * data from the edit or click into those callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Visifire.Charts;
using System.Xml.Linq;
using SLDesignerClass;

namespace Poshboard.Widgets.Designer
{
    public partial class Page : UserControl
    {
        /// <summary>
        /// Holds the widget state as a state element with poshcode and guicode children. It starts
        /// null; State fills it with placeholder text on first read, and GetState replaces it with
        /// the element parsed from the host's init parameters.
        /// </summary>
        XElement _State;

        /// <summary>
        /// Reads fall back to an empty string when the poshcode element is missing. Writes need the
        /// element to exist, since Element returns null and setting Value on null throws.
        /// </summary>
        public string Poshcode
        {
            get { return (State.Element("poshcode") ?? new XElement("poshcode", "")).Value; }
            set { State.Element("poshcode").Value = value; }
        }

        /// <summary>
        /// Holds the GUI script in its saved, escaped form (see SaveState and GetState). As with
        /// Poshcode, a missing element reads as empty, but a write needs the element present.
        /// </summary>
        public string Guicode
        {
            get { return (State.Element("guicode") ?? new XElement("guicode", "")).Value; }
            set { State.Element("guicode").Value = value; }
        }

        XElement State
        {
            // Builds the default state lazily on first access, so Poshcode and Guicode always have
            // a root to read from. The two placeholder strings here are also compared literally in
            // the constructor, GuiInput_GotFocus and GetState. Changing them here without changing
            // those checks would let a placeholder be treated as real code.
            get
            {
                if (_State == null)
                {
                    _State = XElement.Parse(
                        "<state>" +
                            "<poshcode>Type your PowerShell code here...</poshcode>" +
                            "<guicode>Type your GUI code here...</guicode>" +
                        "</state>");
                }

                return _State;
            }
            set { _State = value; }
        }

        /// <summary>
        /// These are the command names offered by Tab completion. The constructor copies them in
        /// lowercase into cmdlets, which matching and the ActiveCmdlet check use, so suggestions
        /// are inserted in lowercase. The New-PB and Add-PBElement entries are the ones whose
        /// parameter names GuiInput_KeyDown lists after a lone dash.
        /// </summary>
        string[] cmdletsarray = { "Add-Content", "Add-History", "Add-Member", "Add-PSSnapin", "Add-PBElement", "Clear-Content", "Clear-Item", "Clear-ItemProperty", "Clear-Variable", "Compare-Object", "ConvertFrom-SecureString", "Convert-Path", "ConvertTo-Html", "ConvertTo-SecureString", "Copy-Item", "Copy-ItemProperty", "Export-Alias", "Export-Clixml", "Export-Console", "Export-Csv", "ForEach-Object", "Format-Custom", "Format-List", "Format-Table", "Format-Wide", "Get-Acl", "Get-Alias", "Get-AuthenticodeSignature", "Get-ChildItem", "Get-Command", "Get-Content", "Get-Credential", "Get-Culture", "Get-Date", "Get-EventLog", "Get-ExecutionPolicy", "Get-Help", "Get-History", "Get-Host", "Get-Item", "Get-ItemProperty", "Get-Location", "Get-Member", "Get-PfxCertificate", "Get-Process", "Get-PSDrive", "Get-PSProvider", "Get-PSSnapin", "Get-Service", "Get-TraceSource", "Get-UICulture", "Get-Unique", "Get-Variable", "Get-WmiObject", "Group-Object", "Import-Alias", "Import-Clixml", "Import-Csv", "Invoke-Expression", "Invoke-History", "Invoke-Item", "Join-Path", "Measure-Command", "Measure-Object", "Move-Item", "Move-ItemProperty", "New-Alias", "New-Item", "New-ItemProperty", "New-Object", "New-PBAgDataGrid", "New-PBButton", "New-PBComboBox", "New-PBContainer", "New-PBTextBlock", "New-PBTextBox", "New-PSDrive", "New-Service", "New-TimeSpan", "New-Variable", "Out-Default", "Out-File", "Out-Host", "Out-Null", "Out-Printer", "Out-String", "Pop-Location", "Push-Location", "Read-Host", "Remove-Item", "Remove-ItemProperty", "Remove-PSDrive", "Remove-PSSnapin", "Remove-Variable", "Rename-Item", "Rename-ItemProperty", "Resolve-Path", "Restart-Service", "Resume-Service", "Select-Object", "Select-String", "Set-Acl", "Set-Alias", "Set-AuthenticodeSignature", "Set-Content", "Set-Date", "Set-ExecutionPolicy", "Set-Item", "Set-ItemProperty", "Set-Location", "Set-PSDebug", "Set-Service", "Set-TraceSource", "Set-Variable", "Sort-Object", "Split-Path", "Start-Service", "Start-Sleep", "Start-Transcript", "Stop-Process", "Stop-Service", "Stop-Transcript", "Suspend-Service", "Tee-Object", "Test-Path", "Trace-Command", "Update-FormatData", "Update-TypeData", "Where-Object", "Write-Debug", "Write-Error", "Write-Host", "Write-Output", "Write-Progress", "Write-Verbose", "Write-Warning" };
        /// <summary>
        /// Body of the last order sent on a duplex channel: the editor text for a render, or the
        /// button script for a click. The open-channel callbacks assign it just before building the
        /// message.
        /// </summary>
        string order = "";
        TextBox textreturn = new TextBox();
        DataGrid values = new DataGrid();
        /// <summary>
        /// Popup that shows intellist. The constructor adds the first instance to FrontEnd. Each
        /// Tab that finds suggestions replaces it with a new Popup placed over the editor, and
        /// other keys or GotFocus close whichever instance is current.
        /// </summary>
        Popup intellipop = new Popup();
        /// <summary>
        /// Completion list inside the popup; its KeyUp handler accepts the selected entry with
        /// Right and dismisses the popup with Left.
        /// </summary>
        DataGrid intellist = new DataGrid();
        /// <summary>
        /// Lowercase copies of cmdletsarray, used for prefix matching on Tab and for recognising a
        /// finished command on Space.
        /// </summary>
        List<string> cmdlets = new List<string>();
        List<string> parameters = new List<string>();
        TextBox firstParam = new TextBox();
        Grid param = new Grid();
        /// <summary>
        /// Current suggestions, rebuilt from scratch on every Tab and bound to intellist as its
        /// items source.
        /// </summary>
        List<string> dispcommands = new List<string>();
        /// <summary>
        /// Command that parameter completion works from. Space sets it when the word just typed is
        /// a known command, and accepting a command suggestion sets it too. Enter, Up or Down clear
        /// it because the caret leaves the line.
        /// </summary>
        string ActiveCmdlet = "";
        /// <summary>
        /// Word before the caret, captured when Space is pressed and checked against cmdlets to
        /// update ActiveCmdlet.
        /// </summary>
        string lastword = "";
        /// <summary>
        /// UI-thread context captured in the constructor. The debounce worker and every channel
        /// callback post through it so that controls are only touched on the UI thread; it must be
        /// set before the constructor's own Post.
        /// </summary>
        System.Threading.SynchronizationContext uiThread;
        /// <summary>
        /// Maps each rendered button's name to its Click script, and PBButtonClick scans it to
        /// confirm the clicked button was registered. WriteGui does not clear it, so entries from
        /// earlier renders remain.
        /// </summary>
        Dictionary<string, string> controlsList = new Dictionary<string, string>();
        /// <summary>
        /// Maps each named element of the latest render to its type string. It is cleared at the
        /// start of each WriteGui content pass. PBButtonClick reads it to pick how a target is
        /// updated and which references are text boxes.
        /// </summary>
        Dictionary<string, string> controlsType = new Dictionary<string, string>();
        /// <summary>
        /// Type of the click target as found in controlsType. wdCompleteOpenChannel uses it to
        /// choose the order action and wdCompleteReceive uses it to decode the reply: "textbox"
        /// expects a string, "chart" a data series, compared without regard to case.
        /// </summary>
        string RenderType = "";
        /// <summary>
        /// True while the suggestion list holds parameter names rather than commands, so accepting
        /// an entry in intellist_KeyUp leaves ActiveCmdlet unchanged.
        /// </summary>
        bool isParameter = false;
        System.Threading.Thread _speedchecker;
        /// <summary>
        /// Debounce flag. It is set on the UI thread when a worker thread starts and cleared by
        /// that worker once typing has paused, so while keys keep arriving only one worker waits.
        /// </summary>
        bool RequestPending = false;
        /// <summary>
        /// Time of the latest text change; each keystroke moves it forward, which keeps the waiting
        /// worker in its loop.
        /// </summary>
        public DateTime KeySpeed;
        /// <summary>
        /// Length of the word being completed and the caret index where it ends, both recorded on
        /// Tab. intellist_KeyUp removes the span from wordEnd - wordlength to wordEnd and splices
        /// the chosen suggestion in there.
        /// </summary>
        int wordlength;
        int wordEnd;
        /// <summary>
        /// Whether the last Tab found no suggestions; GuiInput_LostFocus uses it to decide where
        /// focus goes.
        /// </summary>
        bool listEmpty;
        /// <summary>
        /// Set when the word under completion began with a return character, which was stripped for
        /// matching. The accepted suggestion then gets the return back, so the line break is not
        /// lost.
        /// </summary>
        bool AddReturn = false;
        /// <summary>
        /// Top-left corner of GuiInput in root-visual coordinates, recomputed on each Tab and used
        /// as the popup's offsets.
        /// </summary>
        double controlTop;
        double controlLeft;
        /// <summary>
        /// Name of the element that receives the reply to a button's script; UpdateText and
        /// UpdateChart look it up inside the reply grid.
        /// </summary>
        string TargetName;
        /// <summary>
        /// Script waiting to be sent, with reference placeholders already filled in. The
        /// open-channel callbacks copy it to order and set it to null, so each click's script is
        /// sent once.
        /// </summary>
        string ScriptCode;

        /// <summary>
        /// Wires the editor, popup list, load and full-screen handlers, captures the UI context and
        /// fills the lowercase command list. It then puts the stored GUI code in the editor. When
        /// that text is neither empty nor the placeholder, it posts a render so the saved design
        /// shows without typing. GetState runs only on Loaded, so the state read here is the
        /// default unless State was set earlier.
        /// </summary>
        public Page()
        {
            InitializeComponent();
            // The first popup instance is placed in the visual tree under FrontEnd. The list's
            // fixed 128-pixel height with a visible scroll bar lets long suggestion lists scroll.
            FrontEnd.Children.Add(intellipop);
            intellist.Foreground = new SolidColorBrush(Colors.Black);
            intellist.HeadersVisibility = DataGridHeadersVisibility.None;
            intellist.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            intellist.FontSize = 12;
            intellist.Height = 128;
            intellist.KeyUp += new KeyEventHandler(intellist_KeyUp);
            GuiInput.Focus();
            GuiInput.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            GuiInput.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            GuiInput.LostFocus += new RoutedEventHandler(GuiInput_LostFocus);
            GuiInput.TextChanged += new TextChangedEventHandler(GuiInput_TextChanged);
            GuiInput.KeyDown += new KeyEventHandler(GuiInput_KeyDown);
            GuiInput.GotFocus += new RoutedEventHandler(GuiInput_GotFocus);
            this.Loaded += new RoutedEventHandler(OnLoaded);

            FullScreen.Click += new RoutedEventHandler(FullScreen_Click);

            uiThread = System.Threading.SynchronizationContext.Current;

            // Matching and command recognition compare against these lowercase copies, not the
            // mixed-case array.
            foreach (string cmds in cmdletsarray)
            {
                cmdlets.Add(cmds.ToLower());
            }

            GuiInput.Text = Guicode;
            if (GuiInput.Text != "" && GuiInput.Text != "Type your GUI code here...")
            {
                // Posted rather than called, so the render starts after construction has finished.
                uiThread.Post(InitializeDuplex, GuiInput.Text);
            }
        }

        /// <summary>
        /// State comes from the host's init parameters, so it is loaded once the control is in the
        /// page. When a widget id is present, this overwrites the editor text set in the
        /// constructor.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            GetState();
        }

        /// <summary>
        /// Each change only refreshes KeySpeed, and a worker thread is started only if none is
        /// already waiting. For changes at 0, 200 and 400 ms, one worker starts at 0 and posts a
        /// single render about 900 ms in, once 500 ms pass with no change.
        /// </summary>
        private void GuiInput_TextChanged(object sender, TextChangedEventArgs e)
        {
            KeySpeed = DateTime.Now;
            if (!RequestPending)
            {
                RequestPending = true;
                _speedchecker = new System.Threading.Thread(DoThread1);
                _speedchecker.Start();
            }
        }
        /// <summary>
        /// Runs on the worker thread and polls every 10 ms until more than 500 ms separate now from
        /// the last change. It then clears RequestPending and posts InitializeDuplex to the UI
        /// thread, where the state is saved and the order is sent.
        /// </summary>
        public void DoThread1()
        {
            TimeSpan diff = new TimeSpan();

            do
            {
                diff = DateTime.Now - KeySpeed;
                System.Threading.Thread.Sleep(10);
            }

            while (diff.TotalMilliseconds <= 500);

            // Cleared here so that the next text change starts a new worker.
            RequestPending = false;

            uiThread.Post(InitializeDuplex, order);
        }

        /// <summary>
        /// Starts a render directly on the calling thread, with the last order as argument.
        /// </summary>
        private void changeCheck(object _check)
        {
            InitializeDuplex(order);
        }

        /// <summary>
        /// Switches the Silverlight host to full screen; the runtime allows this only from a
        /// user-initiated event such as this click.
        /// </summary>
        private void FullScreen_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Host.Content.IsFullScreen = true;
        }

        /// <summary>
        /// Maps each status message posted by the channel code to the ConnectStatus text and
        /// background colour; a message matching none of the cases leaves the box as it is. It
        /// takes object because it is posted as a SendOrPostCallback. "Duplex Offline" appends "
        /// (CLOSED)" to whatever is shown, so a finished render reads "Valid Control ! (CLOSED)".
        /// "Bad Data" shows "Script Error !" instead of its own text.
        /// </summary>
        private void SetConnectStatus(object text)
        {
            if (text.ToString() == "Duplex Offline")
            {
                ConnectStatus.IsReadOnly = true;
                ConnectStatus.Text += " (CLOSED)";
            }
            else if (text.ToString() == "Start Pending...")
            {
                // Start Pending makes the status box editable again after a close set it
                // read-only.
                ConnectStatus.IsReadOnly = false;
                ConnectStatus.Background = new SolidColorBrush(Colors.Yellow);
                ConnectStatus.Text = text.ToString();
            }
            else if (text.ToString() == "Duplex Online")
            {
                ConnectStatus.Background = new SolidColorBrush(Colors.Transparent);
                ConnectStatus.Text = text.ToString();
            }
            else if (text.ToString() == "Data Received")
            {
                ConnectStatus.Background = new SolidColorBrush(Colors.White);
                ConnectStatus.Text = text.ToString();
            }
            else if (text.ToString() == "Stop Pending...")
            {
                ConnectStatus.Background = new SolidColorBrush(Colors.Yellow);
                ConnectStatus.Text = text.ToString();
            }
            else if (text.ToString() == "Bad Data")
            {
                ConnectStatus.Background = new SolidColorBrush(Colors.Red);
                ConnectStatus.Text = "Script Error !";
            }
            else if (text.ToString() == "Good Data")
            {
                ConnectStatus.Background = new SolidColorBrush(Colors.Orange);
                ConnectStatus.Text = text.ToString();
            }
            else if (text.ToString() == "Valid Control !")
            {
                // Both outcomes of a completed render clear any earlier error text.
                ConnectStatus.Background = new SolidColorBrush(Colors.Green);
                ConnectStatus.Text = text.ToString();
                ErrorOutput.Text = "";
            }
            else if (text.ToString() == "Not a Control :(")
            {
                ConnectStatus.Background = new SolidColorBrush(Colors.Orange);
                ConnectStatus.Text = text.ToString();
                ErrorOutput.Text = "";
            }
        }

        /// <summary>
        /// Shows the error text sent by the server. One specific message also collapses the reply
        /// grid, hiding the previous render while the script produces nothing.
        /// </summary>
        private void SetError(object text)
        {
            ErrorOutput.Text = (String)text;
            if ((String)text == "Your script output is empty !")
            {
                reply.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Closes any open suggestion popup and clears the placeholder, compared without regard to
        /// case, so the user starts typing into an empty editor.
        /// </summary>
        void GuiInput_GotFocus(object sender, RoutedEventArgs e)
        {
            intellipop.IsOpen = false;
            if (GuiInput.Text.ToLower() == "type your gui code here...")
            {
                GuiInput.Text = "";
            }
        }


        /// <summary>
        /// Drives completion from the editor. Tab builds the suggestion list for the word before
        /// the caret, and any other key while the popup is open just closes it. Otherwise Space
        /// records a command just typed, and Enter, Up or Down reset the parameter context.
        /// </summary>
        void GuiInput_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                // Detaches the list from the previous popup before it is placed in a new one,
                // since an element can have only one parent.
                intellipop.Child = null;

                string txt = GuiInput.Text;
                // Searches backward from the caret for a space; adding one gives the first
                // character after it, or 0 when there is none.
                int start = txt.LastIndexOf(" ", GuiInput.SelectionStart) + 1;
                string word = "";

                if (start == -1)
                {
                    word = txt;
                }
                else
                {
                    // For "get-date new-pb" with the caret at 15, the space is at 8, so start is
                    // 9, wordlength 6, wordEnd 15 and the word is "new-pb". With the caret right
                    // after a space, wordlength is 0 and the word is empty.
                    wordlength = GuiInput.SelectionStart - start;
                    wordEnd = GuiInput.SelectionStart;

                    word = txt.Substring(
                        start,
                        wordlength);

                    // A return character directly after the space is part of the span. It is
                    // stripped for matching, and AddReturn records that it must be restored on
                    // insert.
                    if (word.StartsWith("\r"))
                    {
                        word = word.Substring(1);
                        AddReturn = true;
                    }
                    else
                    {
                        AddReturn = false;
                    }
                }

                dispcommands = new List<string>();

                // Only a lone dash asks for parameters, and only for the builder commands listed
                // below; any other ActiveCmdlet yields an empty list. A partial parameter such as
                // "-na" falls to the command branch, where it matches no name.
                if (word == "-" && ActiveCmdlet != "")
                {
                    switch (ActiveCmdlet)
                    {
                        // Parameter names are hard-coded per builder command and are inserted
                        // exactly as spelled here.
                        case "new-pbcontainer":
                            dispcommands.Add("-Name");
                            dispcommands.Add("-Columns");
                            dispcommands.Add("-Rows");
                            dispcommands.Add("-Content");
                            dispcommands.Add("-Height");
                            dispcommands.Add("-ShowGridLines");
                            isParameter = true;
                            break;
                        case "new-pbtextbox":
                            dispcommands.Add("-Name");
                            dispcommands.Add("-Content");
                            dispcommands.Add("-References");
                            dispcommands.Add("-Column");
                            dispcommands.Add("-ColumnSpan");
                            dispcommands.Add("-Row");
                            dispcommands.Add("-RowSpan");
                            dispcommands.Add("-Text");
                            dispcommands.Add("-FontSize");
                            dispcommands.Add("-TextAlignement");
                            dispcommands.Add("-TextWrapping");
                            isParameter = true;
                            break;
                        case "new-pbtextblock":
                            dispcommands.Add("-Name");
                            dispcommands.Add("-Content");
                            dispcommands.Add("-References");
                            dispcommands.Add("-Column");
                            dispcommands.Add("-ColumnSpan");
                            dispcommands.Add("-Row");
                            dispcommands.Add("-RowSpan");
                            dispcommands.Add("-Text");
                            dispcommands.Add("-FontSize");
                            dispcommands.Add("-TextAlignement");
                            dispcommands.Add("-TextWrapping");
                            isParameter = true;
                            break;
                        case "new-pbbutton":
                            dispcommands.Add("-Name");
                            dispcommands.Add("-Content");
                            dispcommands.Add("-References");
                            dispcommands.Add("-Column");
                            dispcommands.Add("-ColumnSpan");
                            dispcommands.Add("-Row");
                            dispcommands.Add("-RowSpan");
                            dispcommands.Add("-Text");
                            dispcommands.Add("-FontSize");
                            dispcommands.Add("-TextAlignment");
                            isParameter = true;
                            break;
                        case "new-pbcombobox":
                            dispcommands.Add("-Name");
                            dispcommands.Add("-Content");
                            dispcommands.Add("-References");
                            dispcommands.Add("-Column");
                            dispcommands.Add("-ColumnSpan");
                            dispcommands.Add("-Row");
                            dispcommands.Add("-RowSpan");
                            dispcommands.Add("-Items");
                            dispcommands.Add("-FontSize");
                            dispcommands.Add("-TextAlignment");
                            isParameter = true;
                            break;
                        case "add-pbelement":
                            dispcommands.Add("-InputObject");
                            dispcommands.Add("-Element");
                            isParameter = true;
                            break;
                    }
                }
                else
                {
                    // Prefix match against the lowercase names. The length check skips names no
                    // longer than the word, which excludes an exact match and keeps Substring in
                    // range. "new-pb" yields the six new-pb commands; an empty word yields every
                    // name.
                    foreach (string cmds in cmdlets)
                    {
                        if (cmds.Length > word.Length && cmds.ToLower().Substring(0, word.Length) == word)
                        {
                            dispcommands.Add((string)cmds);
                        }
                    }
                }

                // With suggestions, a fresh popup is opened over the editor's top-left corner,
                // converted to root coordinates, with the list as its child and the editor's
                // height. With none, listEmpty is set so focus stays on the editor.
                if (dispcommands.Count > 0)
                {
                    listEmpty = false;
                    intellist.ItemsSource = dispcommands;
                    intellipop = new Popup();

                    var filetTransform = GuiInput.TransformToVisual(Application.Current.RootVisual as UIElement);
                    Point offset = filetTransform.Transform(new Point(0, 0));
                    controlTop = offset.Y;
                    controlLeft = offset.X;

                    intellipop.HorizontalOffset = controlLeft;
                    intellipop.VerticalOffset = controlTop;
                    intellipop.Height = GuiInput.Height;
                    intellipop.Child = intellist;
                    intellipop.IsOpen = true;
                }
                else
                {
                    listEmpty = true;
                }
            }
            else if (intellipop.IsOpen)
            {

                intellipop.IsOpen = false;
                param.Children.Clear();

            }
            else
            {
                // On Space, the word just finished starts after the later of the last space and
                // the last return before the caret. For x, a space, a return and then get-date,
                // the space gives 2 and the return gives 3, so the word begins at index 3.
                if (e.Key == Key.Space)
                {
                    string txt = GuiInput.Text;
                    int start = txt.LastIndexOf(" ", GuiInput.SelectionStart) + 1;
                    int start2 = txt.LastIndexOf("\r", GuiInput.SelectionStart) + 1;
                    if (start2 > start) { start = start2; }

                    if (start == -1)
                    {
                        lastword = txt;
                    }
                    else
                    {
                        if (wordlength > 0)
                        {
                            wordlength = GuiInput.SelectionStart - start;

                            lastword = txt.Substring(
                                start,
                                wordlength);
                        }
                    }
                    // A known command in any case becomes ActiveCmdlet for later parameter
                    // completion.
                    if (cmdlets.Contains(lastword.ToLower()))
                    {
                        ActiveCmdlet = lastword;
                    }
                }
                else if (e.Key == Key.Enter || e.Key == Key.Up || e.Key == Key.Down)
                {
                    ActiveCmdlet = "";
                    isParameter = false;
                }
            }
        }

        /// <summary>
        /// Focus is handed back at once. It goes to the suggestion list when that has entries, so
        /// arrow keys move through it and Right or Left reach intellist_KeyUp; otherwise it returns
        /// to the editor.
        /// </summary>
        void GuiInput_LostFocus(object sender, RoutedEventArgs e)
        {
            if (listEmpty)
            {
                GuiInput.Focus();
            }
            else
            {
                intellist.Focus();
            }
        }

        /// <summary>
        /// Right accepts the selected suggestion and Left dismisses the popup; other keys are left
        /// to the grid's own navigation.
        /// </summary>
        void intellist_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Right)
            {
                // The completed word is replaced where it stands; the text after it is kept.
                string rest = GuiInput.Text.Substring(wordEnd);
                // Keeps only the text before the word. For "get-date new-pb" with wordEnd 15 and
                // wordlength 6 this is "get-date ", and accepting "new-pbbutton" gives "get-date
                // new-pbbutton " with the caret at 22.
                GuiInput.Text = GuiInput.Text.Substring(0, (wordEnd - wordlength));
                // A chosen command becomes the active one, so a following dash lists its
                // parameters; a chosen parameter leaves it alone.
                if (!isParameter)
                {
                    ActiveCmdlet = intellist.SelectedItem.ToString();
                }

                // The return stripped in KeyDown lay inside the removed span, so it is written
                // back before the suggestion.
                if (AddReturn)
                {
                    GuiInput.Text += "\r" + intellist.SelectedItem.ToString() + " ";
                }
                else
                {
                    GuiInput.Text += intellist.SelectedItem.ToString() + " ";
                }

                // The caret position is computed before the rest is appended and set afterwards,
                // since assigning Text resets the selection. It lands just after the inserted word
                // and its trailing space.
                int caret = GuiInput.Text.Length;
                GuiInput.Text += rest;
                GuiInput.Focus();
                GuiInput.SelectionStart = caret;

            }
            else if (e.Key == Key.Left)
            {
                intellipop.IsOpen = false;
                GuiInput.Focus();
            }
        }

        /// <summary>
        /// Loads saved state only when the host passed a widget id, and that case also needs a
        /// State init parameter holding XML. Saved GUI code is unescaped, %% back to a comma and ??
        /// back to a double quote, which reverses SaveState; the placeholder is shown as it is.
        /// </summary>
        private void GetState()
        {
            App app = Application.Current as App;

            if (app.InitParams.ContainsKey("WidgetId"))
            {
                _State = XElement.Parse(app.InitParams["State"]);

                if (Guicode != "Type your GUI code here...")
                {
                    string _gui = Guicode.Replace("%%", ",");
                    _gui = _gui.Replace("??", "\"");
                    GuiInput.Text = _gui;
                }
                else
                {
                    GuiInput.Text = Guicode;
                }
            }
        }

        /// <summary>
        /// Escapes the editor text, stores it as guicode and, when a widget id is present, sends
        /// the whole state XML with the user name to the service. The username init parameter is
        /// read first, so it must be present even without a widget id. Commas become %% and double
        /// quotes become ??, so a,"b" is stored as a%%??b??. No completion handler is attached to
        /// the save call here.
        /// </summary>
        private void SaveState()
        {
            App app = Application.Current as App;
            string username = app.InitParams["username"];

            string _gui = GuiInput.Text.Replace(",", "%%");
            _gui = _gui.Replace("\"", "??");
            Guicode = _gui;

            if (app.InitParams.ContainsKey("WidgetId"))
            {
                int widgetID = Convert.ToInt32(app.InitParams["WidgetId"]);
                PoshboardWCFRef.PoshboardServiceClient client = GetPoshboardServiceClient();
                client.SaveWidgetStateAsync(widgetID, State.ToString(),username);
            }
        }

        /// <summary>
        /// Builds a service client whose binding uses transport security when the application was
        /// served over https and none otherwise, with message and buffer limits at Int32.MaxValue
        /// so large state strings fit. The endpoint is resolved one folder above the folder holding
        /// the application package, so it follows whichever host serves the page.
        /// </summary>
        public static PoshboardWCFRef.PoshboardServiceClient GetPoshboardServiceClient()
        {
            var binding = new System.ServiceModel.BasicHttpBinding(
                (Application.Current.Host.Source.Scheme.Equals("https", StringComparison.OrdinalIgnoreCase)) ?
                System.ServiceModel.BasicHttpSecurityMode.Transport :
                System.ServiceModel.BasicHttpSecurityMode.None)
            {
                MaxReceivedMessageSize = Int32.MaxValue,
                MaxBufferSize = Int32.MaxValue
            };

            var address = new System.ServiceModel.EndpointAddress(
                                new Uri(Application.Current.Host.Source, "../PoshboardService.svc"));

            return new PoshboardWCFRef.PoshboardServiceClient(binding, address);
        }

        /// <summary>
        /// Starts a render: it saves state, shows Start Pending and opens a polling duplex channel
        /// factory whose sessions time out after one minute without activity. The rest runs as a
        /// chain of Begin/End steps: factory open, channel create and open, send, then receive
        /// until the server ends the session. What is sent is decided only when the channel opens,
        /// in CompleteOpenChannel.
        /// </summary>
        private void InitializeDuplex(object orderchan)
        {
            SaveState();

            uiThread.Post(SetConnectStatus, "Start Pending...");

            var binding = new System.ServiceModel.PollingDuplexHttpBinding { InactivityTimeout = TimeSpan.FromMinutes(1.0) };
            var channelFactory = binding.BuildChannelFactory<System.ServiceModel.Channels.IDuplexSessionChannel>(new System.ServiceModel.Channels.BindingParameterCollection());

            IAsyncResult result = channelFactory.BeginOpen(OnOpenCompleteFactory, channelFactory);

            // Each Begin call is finished in exactly one place. The caller finishes it here when
            // it completed synchronously; otherwise its callback does, and the callback returns
            // early on synchronous completion so End is not called twice.
            if (result.CompletedSynchronously)
            {
                CompleteOpenFactory(result);
            }
        }

        /// <summary>
        /// Callback half of that pattern; the synchronous case was already finished by the caller.
        /// </summary>
        private void OnOpenCompleteFactory(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
            {
                return;
            }

            CompleteOpenFactory(result);
        }

        /// <summary>
        /// Ends the factory open and creates a session channel to the duplex service, resolved
        /// relative to the package the same way as the regular service. It then begins opening the
        /// channel with the channel itself as async state.
        /// </summary>
        private void CompleteOpenFactory(IAsyncResult result)
        {
            var channelFactory = (System.ServiceModel.Channels.IChannelFactory<System.ServiceModel.Channels.IDuplexSessionChannel>)result.AsyncState;

            channelFactory.EndOpen(result);

            System.ServiceModel.Channels.IDuplexSessionChannel channel = channelFactory.CreateChannel(
                                            new System.ServiceModel.EndpointAddress(
                                                new Uri(Application.Current.Host.Source, "../PoshboardDuplexService.svc")));

            result = channel.BeginOpen(OnOpenCompleteChannel, channel);

            if (result.CompletedSynchronously)
            {
                CompleteOpenChannel(result);
            }
        }

        private void OnOpenCompleteChannel(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
            {
                return;
            }

            CompleteOpenChannel(result);
        }

        /// <summary>
        /// Once the channel is open, sends one order and starts receiving. A pending button script
        /// wins: it goes out as an OrderString and is cleared, so later renders send the editor
        /// text as an OrderGui. Receiving starts right after BeginSend returns, without waiting for
        /// the send to finish.
        /// </summary>
        private void CompleteOpenChannel(IAsyncResult result)
        {
            var channel = (System.ServiceModel.Channels.IDuplexSessionChannel)result.AsyncState;
            channel.EndOpen(result);

            if (ScriptCode != null)
            {
                order = ScriptCode;
                ScriptCode = null;

                System.ServiceModel.Channels.Message message = System.ServiceModel.Channels.Message.CreateMessage(
                            channel.GetProperty<System.ServiceModel.Channels.MessageVersion>(),
                            "Silverlight/IDuplexService/OrderString", order);

                result = channel.BeginSend(message, OnSend, channel);

                if (result.CompletedSynchronously)
                {
                    CompleteOnSend(result);
                }
            }
            else
            {
                // order captures the editor text unescaped, while the saved state holds the
                // escaped form.
                order = GuiInput.Text;

                System.ServiceModel.Channels.Message message = System.ServiceModel.Channels.Message.CreateMessage(
                            channel.GetProperty<System.ServiceModel.Channels.MessageVersion>(),
                            "Silverlight/IDuplexService/OrderGui", order);

                result = channel.BeginSend(message, OnSend, channel);

                if (result.CompletedSynchronously)
                {
                    CompleteOnSend(result);
                }
            }

            ReceiveLoop(channel);
        }

        private void OnSend(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
                return;

            CompleteOnSend(result);
        }

        /// <summary>
        /// The send has finished, so the status switches to Duplex Online while the receive loop
        /// waits.
        /// </summary>
        private void CompleteOnSend(IAsyncResult result)
        {
            var channel = (System.ServiceModel.Channels.IDuplexSessionChannel)result.AsyncState;
            channel.EndSend(result);
            uiThread.Post(SetConnectStatus, "Duplex Online");
        }

        /// <summary>
        /// Issues one receive. CompleteReceive calls this again after each ordinary container,
        /// which forms the loop.
        /// </summary>
        private void ReceiveLoop(System.ServiceModel.Channels.IDuplexSessionChannel channel)
        {
            IAsyncResult result = channel.BeginReceive(OnReceiveComplete, channel);

            if (result.CompletedSynchronously)
            {
                CompleteReceive(result);
            }
        }

        private void OnReceiveComplete(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
            {
                return;
            }

            CompleteReceive(result);
        }

        /// <summary>
        /// Handles one reply of a render session. A null message means the server closed its side,
        /// so the channel is closed too. A body that is not a PBContainer is treated as one named
        /// notacontrol. The names finished, error and notacontrol end the session with their
        /// status, and error also shows the container's PBType text. Any other container is drawn
        /// and another receive is issued, so one session can redraw several times.
        /// </summary>
        private void CompleteReceive(IAsyncResult result)
        {
            var channel = (System.ServiceModel.Channels.IDuplexSessionChannel)result.AsyncState;

            try
            {
                System.ServiceModel.Channels.Message message = channel.EndReceive(result);

                if (message == null)
                {
                    result = channel.BeginClose(OnCloseChannel, channel);

                    if (result.CompletedSynchronously)
                    {
                        CompleteCloseChannel(result);
                    }
                }
                else
                {
                    PBContainer _data;
                    try
                    {
                        // Any failure to read the body lands in the catch below and becomes a
                        // notacontrol container.
                        _data = message.GetBody<PBContainer>();
                    }
                    catch
                    {
                        _data = new PBContainer();
                        _data.Name = "notacontrol";
                    }

                    if (_data.Name == "finished")
                    {
                        uiThread.Post(SetConnectStatus, "Valid Control !");
                        result = channel.BeginClose(OnCloseChannel, channel);

                        if (result.CompletedSynchronously)
                        {
                            CompleteCloseChannel(result);
                        }
                    }
                    else if (_data.Name == "error")
                    {
                        uiThread.Post(SetConnectStatus, "Bad Data");
                        uiThread.Post(SetError, _data.PBType);
                        result = channel.BeginClose(OnCloseChannel, channel);

                        if (result.CompletedSynchronously)
                        {
                            CompleteCloseChannel(result);
                        }
                    }
                    else if (_data.Name == "notacontrol")
                    {
                        uiThread.Post(SetConnectStatus, "Not a Control :(");
                        result = channel.BeginClose(OnCloseChannel, channel);

                        if (result.CompletedSynchronously)
                        {
                            CompleteCloseChannel(result);
                        }
                    }
                    else
                    {
                        uiThread.Post(SetConnectStatus, "Data Received");
                        uiThread.Post(WriteGui, _data);
                        ReceiveLoop(channel);
                    }
                }
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException)
            {
                uiThread.Post(SetConnectStatus, "Stop Pending...");
                result = channel.BeginClose(OnCloseChannel, channel);

                if (result.CompletedSynchronously)
                {
                    CompleteCloseChannel(result);
                }
            }
        }

        /// <summary>
        /// Callback half of the close; synchronous completion was handled by the caller.
        /// </summary>
        private void OnCloseChannel(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
            {
                return;
            }

            CompleteCloseChannel(result);
        }

        /// <summary>
        /// This is the last step of every session path, and Duplex Offline appends (CLOSED) to the
        /// status already shown.
        /// </summary>
        private void CompleteCloseChannel(IAsyncResult result)
        {
            var channel = (System.ServiceModel.Channels.IDuplexSessionChannel)result.AsyncState;
            channel.EndClose(result);

            uiThread.Post(SetConnectStatus, "Duplex Offline");
        }

        /// <summary>
        /// Starts the exchange for a button click. Unlike InitializeDuplex it does not save state.
        /// The same factory, channel and synchronous-completion pattern follows, ending in one
        /// reply handled by wdCompleteReceive.
        /// </summary>
        private void wdInitializeDuplex(object orderchan)
        {
            uiThread.Post(SetConnectStatus, "Start Pending...");

            var binding = new System.ServiceModel.PollingDuplexHttpBinding { InactivityTimeout = TimeSpan.FromMinutes(1.0) };
            var channelFactory = binding.BuildChannelFactory<System.ServiceModel.Channels.IDuplexSessionChannel>(new System.ServiceModel.Channels.BindingParameterCollection());

            IAsyncResult result = channelFactory.BeginOpen(wdOnOpenCompleteFactory, channelFactory);

            if (result.CompletedSynchronously)
            {
                wdCompleteOpenFactory(result);
            }
        }

        private void wdOnOpenCompleteFactory(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
            {
                return;
            }

            wdCompleteOpenFactory(result);
        }

        /// <summary>
        /// Ends the factory open, creates a channel to the same duplex service and begins opening
        /// it with the channel as async state.
        /// </summary>
        private void wdCompleteOpenFactory(IAsyncResult result)
        {
            var channelFactory = (System.ServiceModel.Channels.IChannelFactory<System.ServiceModel.Channels.IDuplexSessionChannel>)result.AsyncState;

            channelFactory.EndOpen(result);

            System.ServiceModel.Channels.IDuplexSessionChannel channel = channelFactory.CreateChannel(
                                            new System.ServiceModel.EndpointAddress(
                                                new Uri(Application.Current.Host.Source, "../PoshboardDuplexService.svc")));

            result = channel.BeginOpen(wdOnOpenCompleteChannel, channel);

            if (result.CompletedSynchronously)
            {
                wdCompleteOpenChannel(result);
            }
        }

        private void wdOnOpenCompleteChannel(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
            {
                return;
            }

            wdCompleteOpenChannel(result);
        }

        /// <summary>
        /// Consumes the pending script and picks the order action from RenderType: a string order
        /// for a text box target, a data series order for a chart target. Other target types match
        /// neither case.
        /// </summary>
        private void wdCompleteOpenChannel(IAsyncResult result)
        {
            var channel = (System.ServiceModel.Channels.IDuplexSessionChannel)result.AsyncState;
            channel.EndOpen(result);

            order = ScriptCode;
            ScriptCode = null;

            string action = "";
            switch (RenderType.ToLower())
            {
                case "textbox":
                    action = "Silverlight/IDuplexService/OrderString";
                    break;
                case "chart":
                    action = "Silverlight/IDuplexService/OrderDataSeries";
                    break;
            }

            System.ServiceModel.Channels.Message message = System.ServiceModel.Channels.Message.CreateMessage(
                        channel.GetProperty<System.ServiceModel.Channels.MessageVersion>(),
                        action, order);

            // Receiving starts right after BeginSend returns, as in the render path.
            result = channel.BeginSend(message, wdOnSend, channel);

            if (result.CompletedSynchronously)
            {
                wdCompleteOnSend(result);
            }

            wdReceiveLoop(channel);
        }

        private void wdOnSend(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
                return;

            wdCompleteOnSend(result);
        }

        /// <summary>
        /// The send has finished, so Duplex Online shows while the single reply is awaited.
        /// </summary>
        private void wdCompleteOnSend(IAsyncResult result)
        {
            var channel = (System.ServiceModel.Channels.IDuplexSessionChannel)result.AsyncState;
            channel.EndSend(result);
            uiThread.Post(SetConnectStatus, "Duplex Online");
        }

        private void wdReceiveLoop(System.ServiceModel.Channels.IDuplexSessionChannel channel)
        {
            IAsyncResult result = channel.BeginReceive(wdOnReceiveComplete, channel);

            if (result.CompletedSynchronously)
            {
                wdCompleteReceive(result);
            }
        }

        private void wdOnReceiveComplete(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
            {
                return;
            }

            wdCompleteReceive(result);
        }

        /// <summary>
        /// Reads exactly one reply and then always closes the channel. A text box target gets the
        /// body as a string and a chart target gets it as a PBDataSerie, each posted to the UI
        /// thread. A null message or another target type skips the update but still closes.
        /// </summary>
        private void wdCompleteReceive(IAsyncResult result)
        {
            var channel = (System.ServiceModel.Channels.IDuplexSessionChannel)result.AsyncState;

            try
            {
                System.ServiceModel.Channels.Message message = channel.EndReceive(result);

                if (message != null)
                {
                    switch (RenderType.ToLower())
                    {
                        case "textbox":
                            string data = message.GetBody<string>();
                            uiThread.Post(SetConnectStatus, "Data Received");
                            uiThread.Post(UpdateText, data);
                            break;
                        case "chart":
                            PBDataSerie serie = message.GetBody<PBDataSerie>();
                            uiThread.Post(SetConnectStatus, "Data Received");
                            uiThread.Post(UpdateChart, serie);
                            break;
                    }
                }

                uiThread.Post(SetConnectStatus, "Stop Pending...");
                result = channel.BeginClose(wdOnCloseChannel, channel);

                if (result.CompletedSynchronously)
                {
                    wdCompleteCloseChannel(result);
                }
            }
            catch (System.ServiceModel.CommunicationObjectFaultedException)
            {
                uiThread.Post(SetConnectStatus, "Stop Pending...");
                result = channel.BeginClose(wdOnCloseChannel, channel);

                if (result.CompletedSynchronously)
                {
                    wdCompleteCloseChannel(result);
                }
            }
        }

        private void wdOnCloseChannel(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
            {
                return;
            }

            wdCompleteCloseChannel(result);
        }

        /// <summary>
        /// Final step of the click exchange; it appends (CLOSED) to the status shown.
        /// </summary>
        private void wdCompleteCloseChannel(IAsyncResult result)
        {
            var channel = (System.ServiceModel.Channels.IDuplexSessionChannel)result.AsyncState;
            channel.EndClose(result);

            uiThread.Post(SetConnectStatus, "Duplex Offline");
        }

        /// <summary>
        /// Rebuilds the reply grid from a PBContainer on the UI thread. It clears children and
        /// definitions, sets grid lines, lays out columns and rows, sizes the grid, then creates
        /// one control per content element. Pixel sizes are summed into _twidth and _theight, and
        /// any star entry switches that dimension to fill OutHost.
        /// </summary>
        private void WriteGui(object grid)
        {
            double _twidth = 0;
            double _theight = 0;
            bool relWidth = false;
            bool relHeight = false;
            reply.Children.Clear();
            reply.ColumnDefinitions.Clear();
            reply.RowDefinitions.Clear();
            reply.Background = new SolidColorBrush(Colors.White);

            PBContainer _ctemp = new PBContainer();
            _ctemp = (PBContainer)grid;

            if (_ctemp.ShowGridLines)
            {
                reply.ShowGridLines = true;
            }
            else
            {
                reply.ShowGridLines = false;
            }

            // With no column list there is one auto-sized column. Otherwise each entry becomes a
            // star column when it is a string ending in "*", a pixel column when it is an Int32 or
            // Double, and a default definition for anything else. For [100, "2*", "*"] the columns
            // are 100 pixels, 2 shares and 1 share, and relWidth is set.
            if (_ctemp.Columns == null)
            {
                ColumnDefinition loccol = new ColumnDefinition();
                loccol.Width = GridLength.Auto;
                reply.ColumnDefinitions.Add(loccol);
            }
            else
            {
                string wi = "";
                GridLength wid;

                for (int i = 0; i < _ctemp.Columns.Count; i++)
                {
                    ColumnDefinition loccol = new ColumnDefinition();
                    if (_ctemp.Columns[i].GetType() == Type.GetType("System.String") && _ctemp.Columns[i].ToString().EndsWith("*"))
                    {
                        relWidth = true;
                        wi = _ctemp.Columns[i].ToString();
                        // Drops the trailing star and parses the rest as the share count, using
                        // the current culture.
                        wi = wi.Substring(0, (wi.ToString().Length - 1));
                        // A bare "*" is one share.
                        double w = wi.Length == 0 ? 1 : Convert.ToDouble(wi);
                        wid = new GridLength(w, GridUnitType.Star);
                        loccol.Width = wid;
                    }
                    else if (_ctemp.Columns[i].GetType() == Type.GetType("System.Int32") || _ctemp.Columns[i].GetType() == Type.GetType("System.Double"))
                    {
                        _twidth = _twidth + Convert.ToDouble(_ctemp.Columns[i]);
                        wid = new GridLength(Convert.ToDouble(_ctemp.Columns[i]), GridUnitType.Pixel);
                        loccol.Width = wid;
                    }
                    reply.ColumnDefinitions.Add(loccol);
                }
            }
            // Rows follow the same rules as columns; [30, 40.5] gives two pixel rows and _theight
            // 70.5.
            if (_ctemp.Rows == null)
            {
                RowDefinition locrow = new RowDefinition();
                locrow.Height = GridLength.Auto;
                reply.RowDefinitions.Add(locrow);
            }
            else
            {
                string hi = "";
                GridLength hig;

                for (int i = 0; i < _ctemp.Rows.Count; i++)
                {
                    RowDefinition locrow = new RowDefinition();
                    if (_ctemp.Rows[i].GetType() == Type.GetType("System.String") && _ctemp.Rows[i].ToString().EndsWith("*"))
                    {
                        relHeight = true;
                        hi = _ctemp.Rows[i].ToString();
                        hi = hi.Substring(0, (hi.ToString().Length - 1));
                        // A bare "*" is one share.
                        double h = hi.Length == 0 ? 1 : Convert.ToDouble(hi);
                        hig = new GridLength(h, GridUnitType.Star);
                        locrow.Height = hig;
                    }
                    else if (_ctemp.Rows[i].GetType() == Type.GetType("System.Int32") || _ctemp.Rows[i].GetType() == Type.GetType("System.Double"))
                    {
                        _theight = _theight + Convert.ToDouble(_ctemp.Rows[i]);
                        hig = new GridLength(Convert.ToDouble(_ctemp.Rows[i]), GridUnitType.Pixel);
                        locrow.Height = hig;
                    }
                    reply.RowDefinitions.Add(locrow);
                }
            }

            // An explicit container height wins. Otherwise any star row fills OutHost less 4
            // pixels, and a layout without star rows uses the summed pixel row heights.
            if (_ctemp.Height > 0)
            {
                reply.Height = (double)_ctemp.Height;
            }
            else if (relHeight)
            {
                reply.Height = (OutHost.ActualHeight - 4);
            }
            else if (!relHeight) 
            { 
                reply.Height = _theight; 
            }

            // Width has no explicit override: any star column fills OutHost less 4 pixels, else
            // the summed pixel widths are used. With [100, "2*", "*"] the 100 is ignored and the
            // grid takes the host width.
            if (relWidth)
            {
                reply.Width = (OutHost.ActualWidth-4);
            }
            else if (!relWidth)
            {
                reply.Width = _twidth; 
            }

            controlsType.Clear();

            // Content is created in list order, so a later element draws over an earlier one in
            // the same cell. An element whose type, ignoring case, is none of the five below is
            // not drawn.
            foreach (PBElement _PBo in _ctemp.Content)
            {
                // Unnamed elements cannot be referenced, and a name given twice keeps its last type.
                if (_PBo.Name != null)
                    controlsType[_PBo.Name] = _PBo.Type;

                switch (_PBo.Type.ToLower())
                {
                    case "textbox":
                        reply.Children.Add(CreateTextBox(_PBo));
                        break;
                    case "textblock":
                        reply.Children.Add(CreateTextBlock(_PBo));
                        break;
                    case "button":
                        reply.Children.Add(CreateButton(_PBo));
                        break;
                    case "combobox":
                        reply.Children.Add(CreateComboBox(_PBo));
                        break;
                    case "chart":
                        reply.Children.Add(CreateChart(_PBo));
                        break;
                }
            }
            // Posted after the current work, so it replaces the Data Received status once the
            // controls are in place.
            uiThread.Post(SetConnectStatus, "Duplex Online");
        }

        /// <summary>
        /// Reply handler for text targets: finds the element named TargetName in the reply grid and
        /// replaces its text. The target must be a TextBox that is still present.
        /// </summary>
        private void UpdateText(object text)
        {
            FrameworkElement fe = reply;
            TextBox tb = (TextBox)fe.FindName(TargetName);
            tb.Text = (String)text;
        }

        /// <summary>
        /// Reply handler for chart targets: replaces every series of the chart named TargetName
        /// with the single series received. It uses the same rules as CreateChart for legend,
        /// render type and points.
        /// </summary>
        private void UpdateChart(object series)
        {
            FrameworkElement fe = reply;
            Chart chart = (Chart)fe.FindName(TargetName);
            chart.Series.Clear();

            PBDataSerie _dseries = (PBDataSerie)series;
            DataSeries loccharts = new DataSeries();

            if (_dseries.LegendText != null && _dseries.LegendText != "")
            {
                loccharts.LegendText = _dseries.LegendText;
            }
            else
            {
                loccharts.ShowInLegend = false;
            }

            loccharts.Name = _dseries.Name;
            // A missing render type draws columns; a name outside the list below leaves the
            // library's default on the series.
            string tt = _dseries.RenderAs;
            if (tt == null || tt == "")
            {
                tt = "Column";
            }
            switch (tt.ToLower())
            {
                case "area":
                    loccharts.RenderAs = RenderAs.Area;
                    break;
                case "bar":
                    loccharts.RenderAs = RenderAs.Bar;
                    break;
                case "bubble":
                    loccharts.RenderAs = RenderAs.Bubble;
                    break;
                case "column":
                    loccharts.RenderAs = RenderAs.Column;
                    break;
                case "doughnut":
                    loccharts.RenderAs = RenderAs.Doughnut;
                    break;
                case "line":
                    loccharts.RenderAs = RenderAs.Line;
                    break;
                case "pie":
                    loccharts.RenderAs = RenderAs.Pie;
                    break;
                case "point":
                    loccharts.RenderAs = RenderAs.Point;
                    break;
                case "stackedarea":
                    loccharts.RenderAs = RenderAs.StackedArea;
                    break;
                case "stackedarea100":
                    loccharts.RenderAs = RenderAs.StackedArea100;
                    break;
                case "stackedbar":
                    loccharts.RenderAs = RenderAs.StackedBar;
                    break;
                case "stackedbar100":
                    loccharts.RenderAs = RenderAs.StackedBar100;
                    break;
                case "stackedcolumn":
                    loccharts.RenderAs = RenderAs.StackedColumn;
                    break;
                case "stackedcolumn100":
                    loccharts.RenderAs = RenderAs.StackedColumn100;
                    break;
            }

            // Each point supplies the Y value, and its name becomes the X-axis label, in received
            // order.
            foreach (PBDataPoint _datapoints in _dseries.DataPoints)
            {
                DataPoint locpt = new DataPoint();
                locpt.YValue = _datapoints.Value;
                locpt.AxisXLabel = _datapoints.Name;
                loccharts.DataPoints.Add(locpt);
            }

            chart.Series.Add(loccharts);
        }

        /// <summary>
        /// Creates a TextBox for one element. The element needs a non-null Name; an empty one
        /// leaves the control unnamed, so FindName and references cannot reach it. Alignment
        /// defaults to stretch and the margin to 2 pixels, each replaced only by a recognised
        /// value. Properties must contain every key read below, with AcceptReturn as a bool and
        /// FontSize as an int, or the lookups and unboxing casts throw.
        /// </summary>
        private TextBox CreateTextBox(PBElement pbItem)
        {
            TextBox returnText = new TextBox();

            if (pbItem.Name.Length > 0)
            {
                returnText.Name = pbItem.Name;
            }

            // Column and row are always set; spans are set only above 1, leaving the grid default
            // of one cell.
            returnText.SetValue(Grid.ColumnProperty, pbItem.Column);
            returnText.SetValue(Grid.RowProperty, pbItem.Row);
            if (pbItem.ColumnSpan > 1)
            {
                returnText.SetValue(Grid.ColumnSpanProperty, pbItem.ColumnSpan);
            }

            if (pbItem.RowSpan > 1)
            {
                returnText.SetValue(Grid.RowSpanProperty, pbItem.RowSpan);
            }


            returnText.VerticalContentAlignment = VerticalAlignment.Stretch;
            returnText.VerticalAlignment = VerticalAlignment.Stretch;
            if (pbItem.VerticalAlignment != null)
            {
                // Lowercasing writes back into the element, so the switch matches any case. A null
                // alignment matches no case, and the stretch defaults remain.
                pbItem.VerticalAlignment = pbItem.VerticalAlignment.ToLower();
            }
            switch (pbItem.VerticalAlignment)
            {
                case "top":
                    returnText.VerticalContentAlignment = VerticalAlignment.Top;
                    returnText.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case "bottom":
                    returnText.VerticalContentAlignment = VerticalAlignment.Bottom;
                    returnText.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                case "stretch":
                    returnText.VerticalContentAlignment = VerticalAlignment.Stretch;
                    returnText.VerticalAlignment = VerticalAlignment.Stretch;
                    break;
            }

            returnText.HorizontalAlignment = HorizontalAlignment.Stretch;
            returnText.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            if (pbItem.HorizontalAlignment != null)
            {
                pbItem.HorizontalAlignment = pbItem.HorizontalAlignment.ToLower();
            }
            switch (pbItem.HorizontalAlignment)
            {
                case "left":
                    returnText.HorizontalAlignment = HorizontalAlignment.Left;
                    returnText.HorizontalContentAlignment = HorizontalAlignment.Left;
                    break;
                case "center":
                    returnText.HorizontalAlignment = HorizontalAlignment.Center;
                    returnText.HorizontalContentAlignment = HorizontalAlignment.Center;
                    break;
                case "right":
                    returnText.HorizontalAlignment = HorizontalAlignment.Right;
                    returnText.HorizontalContentAlignment = HorizontalAlignment.Right;
                    break;
            }

            returnText.Margin = new Thickness(2);
            // One margin value applies to all sides, and four values are left, top, right and
            // bottom; any other count keeps the 2-pixel default.
            if (pbItem.Margin.Count == 1)
            {
                returnText.Margin = new Thickness(pbItem.Margin[0]);
            }
            else if (pbItem.Margin.Count == 4)
            {
                List<double> lm = pbItem.Margin;
                returnText.Margin = new Thickness(lm[0], lm[1], lm[2], lm[3]);
            }

            // A zero or negative size leaves the control to size itself from its grid cell.
            if (pbItem.Width > 0)
            {
                returnText.Width = (double)pbItem.Width;
            }
            if (pbItem.Height > 0)
            {
                returnText.Height = (double)pbItem.Height;
            }

            bool m_AcceptReturn = (bool)pbItem.Properties["AcceptReturn"];
            Object m_Background = pbItem.Properties["Background"];
            int m_FontSize = (int)pbItem.Properties["FontSize"];
            String m_Text = pbItem.Properties["Text"] as String;
            String m_TextAlignment = pbItem.Properties["TextAlignment"] as String;
            String m_TextWrapping = pbItem.Properties["TextWrapping"] as String;
            String m_HorizontalScrollBarVisibility = pbItem.Properties["HorizontalScrollBarVisibility"] as String;
            String m_VerticalScrollBarVisibility = pbItem.Properties["VerticalScrollBarVisibility"] as String;

            // Text beginning with an opening brace is not shown, so the box starts empty; any
            // other text is copied as it is.
            if (!m_Text.StartsWith("{"))
            {
                returnText.Text = m_Text;
            }
            returnText.AcceptsReturn = m_AcceptReturn;

            // A font size of zero keeps the default.
            if (Convert.ToInt32(m_FontSize) != 0)
            {
                returnText.FontSize = Convert.ToInt32(m_FontSize);
            }

            // These string properties must be non-null because they are lowercased directly;
            // unrecognised values keep the control's defaults.
            m_TextAlignment = m_TextAlignment.ToLower();
            switch (m_TextAlignment)
            {
                case "left":
                    returnText.TextAlignment = TextAlignment.Left;
                    break;
                case "center":
                    returnText.TextAlignment = TextAlignment.Center;
                    break;
                case "right":
                    returnText.TextAlignment = TextAlignment.Right;
                    break;
            }

            m_TextWrapping = m_TextWrapping.ToLower();
            switch (m_TextWrapping)
            {
                case "wrap":
                    returnText.TextWrapping = TextWrapping.Wrap;
                    break;
                case "nowrap":
                    returnText.TextWrapping = TextWrapping.NoWrap;
                    break;
            }

            m_HorizontalScrollBarVisibility = m_HorizontalScrollBarVisibility.ToLower();
            switch (m_HorizontalScrollBarVisibility)
            {
                case "auto":
                    returnText.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                    break;
                case "disabled":
                    returnText.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    break;
                case "hidden":
                    returnText.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                    break;
                case "visible":
                    returnText.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible; 
                    break;
            }

            m_VerticalScrollBarVisibility = m_VerticalScrollBarVisibility.ToLower();
            switch (m_VerticalScrollBarVisibility)
            {
                case "auto":
                    returnText.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    break;
                case "disabled":
                    returnText.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    break;
                case "hidden":
                    returnText.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                    break;
                case "visible":
                    returnText.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                    break;
            }
            return returnText;
        }

        /// <summary>
        /// Creates a TextBlock with the same placement, margin and size rules as CreateTextBox. The
        /// differences are that vertical alignment also accepts center, the text is always black,
        /// and only a positive FontSize is applied. Properties must hold FontSize as an int and
        /// non-null Text, TextAlignment and TextWrapping strings.
        /// </summary>
        private TextBlock CreateTextBlock(PBElement pbItem)
        {
            TextBlock returnLabel = new TextBlock();

            if (pbItem.Name.Length > 0)
            {
                returnLabel.Name = pbItem.Name;
            }

            returnLabel.SetValue(Grid.ColumnProperty, pbItem.Column);
            returnLabel.SetValue(Grid.RowProperty, pbItem.Row);
            if (pbItem.ColumnSpan > 1)
            {
                returnLabel.SetValue(Grid.ColumnSpanProperty, pbItem.ColumnSpan);
            }

            if (pbItem.RowSpan > 1)
            {
                returnLabel.SetValue(Grid.RowSpanProperty, pbItem.RowSpan);
            }

            returnLabel.HorizontalAlignment = HorizontalAlignment.Stretch;

            if (pbItem.HorizontalAlignment != null)
            {
                pbItem.HorizontalAlignment = pbItem.HorizontalAlignment.ToLower();
            }
            switch (pbItem.HorizontalAlignment)
            {
                case "left":
                    returnLabel.HorizontalAlignment = HorizontalAlignment.Left;
                    break;
                case "center":
                    returnLabel.HorizontalAlignment = HorizontalAlignment.Center;
                    break;
                case "right":
                    returnLabel.HorizontalAlignment = HorizontalAlignment.Right;
                    break;
            }

            returnLabel.VerticalAlignment = VerticalAlignment.Stretch;
            if (pbItem.VerticalAlignment != null)
            {
                pbItem.VerticalAlignment = pbItem.VerticalAlignment.ToLower();
            }
            switch (pbItem.VerticalAlignment)
            {
                case "center":
                    returnLabel.VerticalAlignment = VerticalAlignment.Center;
                    break;
                case "top":
                    returnLabel.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case "bottom":
                    returnLabel.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
            }

            returnLabel.Margin = new Thickness(2);
            if (pbItem.Margin.Count == 1)
            {
                returnLabel.Margin = new Thickness(pbItem.Margin[0]);
            }
            else if (pbItem.Margin.Count == 4)
            {
                List<double> lm = pbItem.Margin;
                returnLabel.Margin = new Thickness(lm[0], lm[1], lm[2], lm[3]);
            }

            if (pbItem.Width > 0)
            {
                returnLabel.Width = (double)pbItem.Width;
            }
            if (pbItem.Height > 0)
            {
                returnLabel.Height = (double)pbItem.Height;
            }

            Object m_Background = pbItem.Properties["Background"];
            int m_FontSize = (int)pbItem.Properties["FontSize"];
            String m_Text = pbItem.Properties["Text"] as String;
            String m_TextAlignment = pbItem.Properties["TextAlignment"] as String;
            String m_TextWrapping = pbItem.Properties["TextWrapping"] as String;

            // Text beginning with an opening brace leaves the block empty.
            if (!m_Text.StartsWith("{"))
            {
                returnLabel.Text = m_Text;
            }
            returnLabel.Foreground = new SolidColorBrush(Colors.Black);

            if (m_FontSize > 0)
            {
                returnLabel.FontSize = Convert.ToInt32(m_FontSize);
            }

            m_TextAlignment = m_TextAlignment.ToLower();
            switch (m_TextAlignment)
            {
                case "left":
                    returnLabel.TextAlignment = TextAlignment.Left;
                    break;
                case "center":
                    returnLabel.TextAlignment = TextAlignment.Center;
                    break;
                case "right":
                    returnLabel.TextAlignment = TextAlignment.Right;
                    break;
            }

            m_TextWrapping = m_TextWrapping.ToLower();
            switch (m_TextWrapping)
            {
                case "wrap":
                    returnLabel.TextWrapping = TextWrapping.Wrap;
                    break;
                case "nowrap":
                    returnLabel.TextWrapping = TextWrapping.NoWrap;
                    break;
            }
            return returnLabel;
        }

        /// <summary>
        /// Creates a ComboBox with the same placement, alignment, margin and size rules as
        /// CreateTextBox. The VerticalContentAlignment property is applied after the element's own
        /// vertical alignment, so when both are set the property decides the content alignment.
        /// </summary>
        private ComboBox CreateComboBox(PBElement pbItem)
        {
            ComboBox returnCombo = new ComboBox();

            if (pbItem.Name.Length > 0)
            {
                returnCombo.Name = pbItem.Name;
            }

            returnCombo.SetValue(Grid.ColumnProperty, pbItem.Column);
            returnCombo.SetValue(Grid.RowProperty, pbItem.Row);
            if (pbItem.ColumnSpan > 1)
            {
                returnCombo.SetValue(Grid.ColumnSpanProperty, pbItem.ColumnSpan);
            }

            if (pbItem.RowSpan > 1)
            {
                returnCombo.SetValue(Grid.RowSpanProperty, pbItem.RowSpan);
            }


            returnCombo.VerticalContentAlignment = VerticalAlignment.Stretch;
            returnCombo.VerticalAlignment = VerticalAlignment.Stretch;
            if (pbItem.VerticalAlignment != null)
            {
                pbItem.VerticalAlignment = pbItem.VerticalAlignment.ToLower();
            }
            switch (pbItem.VerticalAlignment)
            {
                case "top":
                    returnCombo.VerticalContentAlignment = VerticalAlignment.Top;
                    returnCombo.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case "bottom":
                    returnCombo.VerticalContentAlignment = VerticalAlignment.Bottom;
                    returnCombo.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                case "stretch":
                    returnCombo.VerticalContentAlignment = VerticalAlignment.Stretch;
                    returnCombo.VerticalAlignment = VerticalAlignment.Stretch;
                    break;
            }

            returnCombo.HorizontalAlignment = HorizontalAlignment.Stretch;
            returnCombo.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            if (pbItem.HorizontalAlignment != null)
            {
                pbItem.HorizontalAlignment = pbItem.HorizontalAlignment.ToLower();
            }
            switch (pbItem.HorizontalAlignment)
            {
                case "left":
                    returnCombo.HorizontalAlignment = HorizontalAlignment.Left;
                    returnCombo.HorizontalContentAlignment = HorizontalAlignment.Left;
                    break;
                case "center":
                    returnCombo.HorizontalAlignment = HorizontalAlignment.Center;
                    returnCombo.HorizontalContentAlignment = HorizontalAlignment.Center;
                    break;
                case "right":
                    returnCombo.HorizontalAlignment = HorizontalAlignment.Right;
                    returnCombo.HorizontalContentAlignment = HorizontalAlignment.Right;
                    break;
            }

            returnCombo.Margin = new Thickness(2);
            if (pbItem.Margin.Count == 1)
            {
                returnCombo.Margin = new Thickness(pbItem.Margin[0]);
            }
            else if (pbItem.Margin.Count == 4)
            {
                List<double> lm = pbItem.Margin;
                returnCombo.Margin = new Thickness(lm[0], lm[1], lm[2], lm[3]);
            }

            if (pbItem.Width > 0)
            {
                returnCombo.Width = (double)pbItem.Width;
            }
            if (pbItem.Height > 0)
            {
                returnCombo.Height = (double)pbItem.Height;
            }

            Object m_Background = pbItem.Properties["Background"];
            string m_MaxDropDownHeight = pbItem.Properties["MaxDropDownHeight"] as String;
            Object m_HorizontalContentAlignment = pbItem.Properties["HorizontalContentAlignment"];
            string m_VerticalContentAlignment = pbItem.Properties["VerticalContentAlignment"] as String;

            // Convert.ToInt32 turns a null string into 0, so a null value leaves the default; a
            // non-numeric string throws.
            if (Convert.ToInt32(m_MaxDropDownHeight) != 0)
            {
                returnCombo.MaxDropDownHeight = Convert.ToInt32(m_MaxDropDownHeight);
            }

            m_VerticalContentAlignment = m_VerticalContentAlignment.ToLower();
            switch (m_VerticalContentAlignment)
            {
                case "top":
                    returnCombo.VerticalContentAlignment = VerticalAlignment.Top;
                    break;
                case "center":
                    returnCombo.VerticalContentAlignment = VerticalAlignment.Center;
                    break;
                case "bottom":
                    returnCombo.VerticalContentAlignment = VerticalAlignment.Bottom;
                    break;
            }

            // Each child element's Text property becomes one item shown in black, and the first
            // item is selected whenever there is at least one.
            if (pbItem.Content != null)
            {
                if (pbItem.Content.Count > 0)
                {
                    foreach (PBElement _pbi in pbItem.Content)
                    {
                        ListBoxItem newItem = new ListBoxItem();
                        newItem.Content = (String)_pbi.Properties["Text"];
                        newItem.Foreground = new SolidColorBrush(Colors.Black);
                        returnCombo.Items.Add(newItem);
                    }

                    returnCombo.SelectedIndex = 0;
                }
            }
            return returnCombo;
        }

        /// <summary>
        /// Creates a Button with the common placement and size rules, with content vertically
        /// centered by default. Horizontal alignment is applied twice, and the second pass starts
        /// from centered content. Without an alignment value the button stretches with its content
        /// centered, while left, center or right set both the same way. A Click event with a
        /// non-empty script registers the button for PBButtonClick.
        /// </summary>
        private Button CreateButton(PBElement pbItem)
        {
            Button returnButton = new Button();

            if (pbItem.Name.Length > 0)
            {
                returnButton.Name = pbItem.Name;
            }

            returnButton.SetValue(Grid.ColumnProperty, pbItem.Column);
            returnButton.SetValue(Grid.RowProperty, pbItem.Row);
            if (pbItem.ColumnSpan > 1)
            {
                returnButton.SetValue(Grid.ColumnSpanProperty, pbItem.ColumnSpan);
            }

            if (pbItem.RowSpan > 1)
            {
                returnButton.SetValue(Grid.RowSpanProperty, pbItem.RowSpan);
            }

            returnButton.HorizontalAlignment = HorizontalAlignment.Stretch;
            returnButton.HorizontalContentAlignment = HorizontalAlignment.Stretch;

            if (pbItem.HorizontalAlignment != null)
            {
                pbItem.HorizontalAlignment = pbItem.HorizontalAlignment.ToLower();
            }
            switch (pbItem.HorizontalAlignment)
            {
                case "left":
                    returnButton.HorizontalAlignment = HorizontalAlignment.Left;
                    returnButton.HorizontalContentAlignment = HorizontalAlignment.Left;
                    break;
                case "center":
                    returnButton.HorizontalAlignment = HorizontalAlignment.Center;
                    returnButton.HorizontalContentAlignment = HorizontalAlignment.Center;
                    break;
                case "right":
                    returnButton.HorizontalAlignment = HorizontalAlignment.Right;
                    returnButton.HorizontalContentAlignment = HorizontalAlignment.Right;
                    break;
            }

            returnButton.Margin = new Thickness(2);
            if (pbItem.Margin.Count == 1)
            {
                returnButton.Margin = new Thickness(pbItem.Margin[0]);
            }
            else if (pbItem.Margin.Count == 4)
            {
                List<double> lm = pbItem.Margin;
                returnButton.Margin = new Thickness(lm[0], lm[1], lm[2], lm[3]);
            }

            Object m_Background = pbItem.Properties["Background"];
            // FontSize must be a boxed int and Text a non-null string; text starting with a brace
            // is not shown.
            int tempFontSize = (int)pbItem.Properties["FontSize"];
            String m_Text = pbItem.Properties["Text"] as String;

            if (Convert.ToInt32(tempFontSize) != 0)
            {
                returnButton.FontSize = Convert.ToInt32(tempFontSize);
            }

            if (!m_Text.StartsWith("{"))
            {
                returnButton.Content = m_Text;
            }
            returnButton.VerticalContentAlignment = VerticalAlignment.Center;
            returnButton.VerticalAlignment = VerticalAlignment.Stretch;
            if (pbItem.VerticalAlignment != null)
            {
                pbItem.VerticalAlignment = pbItem.VerticalAlignment.ToLower();
            }
            switch (pbItem.VerticalAlignment)
            {
                case "top":
                    returnButton.VerticalContentAlignment = VerticalAlignment.Top;
                    returnButton.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case "bottom":
                    returnButton.VerticalContentAlignment = VerticalAlignment.Bottom;
                    returnButton.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                case "stretch":
                    returnButton.VerticalContentAlignment = VerticalAlignment.Stretch;
                    returnButton.VerticalAlignment = VerticalAlignment.Stretch;
                    break;
            }

            returnButton.HorizontalAlignment = HorizontalAlignment.Stretch;
            returnButton.HorizontalContentAlignment = HorizontalAlignment.Center;
            if (pbItem.HorizontalAlignment != null)
            {
                pbItem.HorizontalAlignment = pbItem.HorizontalAlignment.ToLower();
            }
            switch (pbItem.HorizontalAlignment)
            {
                case "center":
                    returnButton.HorizontalAlignment = HorizontalAlignment.Center;
                    returnButton.HorizontalContentAlignment = HorizontalAlignment.Center;
                    break;
                case "right":
                    returnButton.HorizontalAlignment = HorizontalAlignment.Right;
                    returnButton.HorizontalContentAlignment = HorizontalAlignment.Right;
                    break;
                case "left":
                    returnButton.HorizontalAlignment = HorizontalAlignment.Left;
                    returnButton.HorizontalContentAlignment = HorizontalAlignment.Left;
                    break;
            }

            returnButton.Margin = new Thickness(2);
            if (pbItem.Margin.Count == 1)
            {
                returnButton.Margin = new Thickness(pbItem.Margin[0]);
            }
            else if (pbItem.Margin.Count == 4)
            {
                List<double> lm = pbItem.Margin;
                returnButton.Margin = new Thickness(lm[0], lm[1], lm[2], lm[3]);
            }
            if (pbItem.Width > 0)
            {
                returnButton.Width = (double)pbItem.Width;
            }
            if (pbItem.Height > 0)
            {
                returnButton.Height = (double)pbItem.Height;
            }

            // For each Click event with a script, the name-to-script entry is written, the element
            // is kept in Tag for the handler, and the handler is attached. Events with other names
            // are ignored.
            if (pbItem.Events.Count > 0)
            {
                foreach (PBEvent evt in pbItem.Events)
                {
                    if (evt.Script != null && evt.Script.Length > 0)
                    {
                        if (evt.Name == "Click")
                        {
                            controlsList[pbItem.Name] = evt.Script;
                            returnButton.Tag = pbItem;
                            returnButton.Click += new RoutedEventHandler(PBButtonClick);
                        }
                    }
                }
            }

            return returnButton;
        }

        /// <summary>
        /// Creates a chart with the common placement and margin rules but no size override.
        /// Watermark and animation are off, the theme, title and axis titles come from Properties,
        /// and there is one data series per PBDataSerie in the element.
        /// </summary>
        private Chart CreateChart(PBElement pbItem)
        {
            Chart returnChart = new Chart();

            if (pbItem.Name.Length > 0)
            {
                returnChart.Name = pbItem.Name;
            }

            returnChart.SetValue(Grid.ColumnProperty, pbItem.Column);
            returnChart.SetValue(Grid.RowProperty, pbItem.Row);
            if (pbItem.ColumnSpan > 1)
            {
                returnChart.SetValue(Grid.ColumnSpanProperty, pbItem.ColumnSpan);
            }

            if (pbItem.RowSpan > 1)
            {
                returnChart.SetValue(Grid.RowSpanProperty, pbItem.RowSpan);
            }

            returnChart.HorizontalAlignment = HorizontalAlignment.Stretch;
            returnChart.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            if (pbItem.HorizontalAlignment != null)
            {
                pbItem.HorizontalAlignment = pbItem.HorizontalAlignment.ToLower();
            }
            switch (pbItem.HorizontalAlignment)
            {
                case "left":
                    returnChart.HorizontalAlignment = HorizontalAlignment.Left;
                    returnChart.HorizontalContentAlignment = HorizontalAlignment.Left;
                    break;
                case "center":
                    returnChart.HorizontalAlignment = HorizontalAlignment.Center;
                    returnChart.HorizontalContentAlignment = HorizontalAlignment.Center;
                    break;
                case "right":
                    returnChart.HorizontalAlignment = HorizontalAlignment.Right;
                    returnChart.HorizontalContentAlignment = HorizontalAlignment.Right;
                    break;
            }

            returnChart.Margin = new Thickness(2);
            if (pbItem.Margin.Count == 1)
            {
                returnChart.Margin = new Thickness(pbItem.Margin[0]);
            }
            else if (pbItem.Margin.Count == 4)
            {
                List<double> lm = pbItem.Margin;
                returnChart.Margin = new Thickness(lm[0], lm[1], lm[2], lm[3]);
            }

            returnChart.Watermark = false;
            // These (String) casts let a null property through, but a value of another type
            // throws.
            returnChart.Theme = (String)pbItem.Properties["Theme"];
            returnChart.AnimationEnabled = false;

            Title title = new Title();
            title.Text = (String)pbItem.Properties["Title"];
            returnChart.Titles.Add(title);

            Axis xaxis = new Axis();
            xaxis.Title = (String)pbItem.Properties["xAxisLabel"];
            returnChart.AxesX.Add(xaxis);

            Axis yaxis = new Axis();
            yaxis.Title = (String)pbItem.Properties["yAxisLabel"];
            returnChart.AxesY.Add(yaxis);

            // A series with no legend text is hidden from the legend, a missing render type draws
            // columns, and each point's name labels the X axis.
            foreach (PBDataSerie _dseries in pbItem.DataSeries)
            {
                DataSeries loccharts = new DataSeries();

                if (_dseries.LegendText != null && _dseries.LegendText != "")
                {
                    loccharts.LegendText = _dseries.LegendText;
                }
                else
                {
                    loccharts.ShowInLegend = false;
                }

                loccharts.Name = _dseries.Name;
                string tt = _dseries.RenderAs;
                if (tt == null || tt == "")
                {
                    tt = "Column";
                }
                switch (tt.ToLower())
                {
                    case "area":
                        loccharts.RenderAs = RenderAs.Area;
                        break;
                    case "bar":
                        loccharts.RenderAs = RenderAs.Bar;
                        break;
                    case "bubble":
                        loccharts.RenderAs = RenderAs.Bubble;
                        break;
                    case "column":
                        loccharts.RenderAs = RenderAs.Column;
                        break;
                    case "doughnut":
                        loccharts.RenderAs = RenderAs.Doughnut;
                        break;
                    case "line":
                        loccharts.RenderAs = RenderAs.Line;
                        break;
                    case "pie":
                        loccharts.RenderAs = RenderAs.Pie;
                        break;
                    case "point":
                        loccharts.RenderAs = RenderAs.Point;
                        break;
                    case "stackedarea":
                        loccharts.RenderAs = RenderAs.StackedArea;
                        break;
                    case "stackedarea100":
                        loccharts.RenderAs = RenderAs.StackedArea100;
                        break;
                    case "stackedbar":
                        loccharts.RenderAs = RenderAs.StackedBar;
                        break;
                    case "stackedbar100":
                        loccharts.RenderAs = RenderAs.StackedBar100;
                        break;
                    case "stackedcolumn":
                        loccharts.RenderAs = RenderAs.StackedColumn;
                        break;
                    case "stackedcolumn100":
                        loccharts.RenderAs = RenderAs.StackedColumn100;
                        break;
                }

                foreach (PBDataPoint _datapoints in _dseries.DataPoints)
                {
                    DataPoint locpt = new DataPoint();
                    locpt.YValue = _datapoints.Value;
                    locpt.AxisXLabel = _datapoints.Name;
                    loccharts.DataPoints.Add(locpt);
                }

                returnChart.Series.Add(loccharts);
            }
            return returnChart;
        }

        void PBButtonClick(object sender, RoutedEventArgs e)
        {
            Button btn = new Button();
            btn = (Button)sender;
            FrameworkElement fe = reply;
            // Each button keeps its own element, with its click event and references, in Tag.
            PBElement buttonItem = (PBElement)btn.Tag;
            // Find returns the first Click event with a non-empty script; CreateButton hooks this
            // handler only when one exists.
            PBEvent buttonEvent = buttonItem.Events.Find(evt => evt.Name == "Click" && evt.Script != null && evt.Script.Length > 0);

            foreach (KeyValuePair<string, string> it in this.controlsList)
            {
                if (it.Key.ToLower() == btn.Name.ToLower())
                {
                    TargetName = buttonEvent.Target;
                    ScriptCode = buttonEvent.Script;
                    // The target's type decides how the order is sent, with or without references.
                    foreach (KeyValuePair<string, string> kvps in this.controlsType)
                    {
                        if (kvps.Key.ToLower() == TargetName.ToLower()) { RenderType = kvps.Value; }
                    }

                    // A reference of another type, or a name missing from the latest render,
                    // leaves its placeholder in the script.
                    if (buttonItem.References.Count > 0)
                    {
                        foreach (string _ref in buttonItem.References)
                        {
                            fe = reply;
                            string _type = "";

                            foreach (KeyValuePair<string, string> kvps in this.controlsType)
                            {
                                if (kvps.Key.ToLower() == _ref.ToLower()) { _type = kvps.Value; }
                            }

                            switch (_type.ToLower())
                            {
                                case "textbox":
                                    TextBox txt = (TextBox)fe.FindName(_ref);
                                    // The placeholder is replaced with exact case, while the name
                                    // lookup above ignores case.
                                    ScriptCode = ScriptCode.Replace("@" + _ref + "@", txt.Text);
                                    break;
                            }
                        }
                    }

                    // Posting lets the click handler return before the channel work starts, and
                    // break stops at the first matching entry.
                    uiThread.Post(wdInitializeDuplex, ScriptCode);
                    break;
                }
            }
        }
    }

}
