/*
 * Shows the output of a PowerShell script, run remotely through a PowerShellServiceClient, as a
 * widget with a flippable back face of script parameters and an optional debug log. The first run
 * uses GeneratePBElementAsync, whose completion builds every element from scratch into the reply
 * panel. Later runs use UpdatePBelementAsync, whose completion changes the existing controls in
 * place, matched by name. The back face edits the PBWidget's BackConfigItems, whose values fill
 * the %Name% placeholders of the script to form backCode, and any edit makes the next Update
 * regenerate instead of update. While the portal's live refresh is on, each update completion
 * starts the next update, until live refresh is turned off or the result holds an ERRORBOX
 * element.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Blacklight.Controls;
using PoshBoard.Silverlight.PowerShellServiceReference;
using PoshBoard.UIClasses;
using System.ComponentModel;
using SLMitsuControls;
using System.Windows.Controls.DataVisualization.Charting;


namespace PoshBoard.Silverlight.Controls
{
    public partial class Widget : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Script text sent to the service: the widget's Code with each %Name% placeholder replaced
        /// by its back config value. UpdateBackCode rebuilds it.
        /// </summary>
        private string backCode;
        /// <summary>
        /// Time the last request was logged. The completion handlers subtract it from the current
        /// time to report the execution time in the debug log.
        /// </summary>
        private DateTime ScriptExecution;
        /// <summary>
        /// True while the back face with the parameter panels is shown; FlipMe_Click toggles it.
        /// </summary>
        private bool backConfigVisible;
        private bool debug;
        /// <summary>
        /// Set when a manual refresh is requested. Proxy_UpdatePBelementCompleted applies the
        /// result only if this flag or liveRefreshTrigger is set, then clears it together with the
        /// portal's Refresh flag.
        /// </summary>
        private bool refreshTrigger;
        /// <summary>
        /// Keeps the live refresh loop going: while true, each update completion starts another
        /// update. It is cleared when the portal turns LiveRefresh off or the result holds an error
        /// box.
        /// </summary>
        private bool liveRefreshTrigger;
        /// <summary>
        /// Client for the current request. Refresh, Update and the live paths swap in a new one
        /// from a new PowerShellProxy, and both completion handlers set it to null.
        /// </summary>
        private PowerShellServiceClient proxy;
        /// <summary>
        /// Set by any edit on the back face so the next Update regenerates the whole widget instead
        /// of updating its controls. RenderGUI clears it again.
        /// </summary>
        private bool needsRegenerate;

        public event PropertyChangedEventHandler PropertyChanged;

        PBWidget widgetResult;
        /// <summary>
        /// Set once an update result has been applied; the setter raises PropertyChanged so
        /// bindings see the new result.
        /// </summary>
        public PBWidget WidgetResult
        {
            get { return widgetResult; }
            set
            {
                widgetResult = value;
                OnPropertyChanged("WidgetResult");
            }
        }

        /// <summary>
        /// Copies another widget's result and debug log into this one and updates the matching
        /// controls in place, without calling the service. Elements missing from the current layout
        /// are not added, because LoadSilverlightControls only updates controls it finds by name.
        /// </summary>
        public void UpdateFromParent(PBWidget parentWidget)
        {
            currentWidget.FrontScript = parentWidget.FrontScript;
            if (parentWidget.DebugText != null)
            {
                DebugBox.Text = parentWidget.DebugText;
                // Layout is updated first so the new text is measured; scrolling to
                // double.MaxValue then moves to the end of the log.
                DebugScroll.UpdateLayout();
                DebugScroll.ScrollToVerticalOffset(double.MaxValue);
            }
            
            LoadSilverlightControls();
        }
        private void OnPropertyChanged(String name)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// InitializeWidget sets this and the currentWidget field to the same object. Apart from
        /// reading another widget, the class uses only the field, so assigning this property later
        /// does not change what this widget renders or runs.
        /// </summary>
        public PBWidget CurrentWidget { get; set; }
        /// <summary>
        /// Elements built from the last generated result; RenderGUI adds them to the reply panel.
        /// </summary>
        public List<UIElement> SilverlightControls { get; set; }
        /// <summary>
        /// Each instance starts with its own proxy wrapper, whose client InitializeWidget takes for
        /// the first request.
        /// </summary>
        PowerShellProxy proxyRef = new PowerShellProxy();
        PBWidget currentWidget;

        /// <summary>
        /// Copies another widget from its existing result without running the script: the log
        /// carries over and the elements are rebuilt from that widget's FrontScript.
        /// InitializeWidget still hooks the generate completion, but no request is sent here.
        /// </summary>
        public Widget(Widget refWidget)
        {
            InitializeComponent();

            InitializeWidget(refWidget.CurrentWidget);

            if (refWidget.CurrentWidget.DebugText != null)
            {
                DebugBox.Text = refWidget.CurrentWidget.DebugText;
                DebugScroll.UpdateLayout();
                DebugScroll.ScrollToVerticalOffset(double.MaxValue);
            }
            
            SilverlightElementBuilder builder = new SilverlightElementBuilder();
            SilverlightControls = builder.ReturnElements(refWidget.currentWidget.FrontScript, OutHost);
            RenderGUI();            
        }
        /// <summary>
        /// Builds a widget for a PBWidget and sends its script for a first run. The reply goes to
        /// Proxy_GeneratePBElementCompleted, which renders the result, and the status bar reads
        /// Refreshing until RenderGUI sets it to Ready.
        /// </summary>
        public Widget(PBWidget refWidget, String controlName)
        {
            InitializeComponent();
            InitializeWidget(refWidget);

            OutHost.Tag = currentWidget.Code;
            PowerShellProxy powerShellProxy = new PowerShellProxy();
            // Appends a separator, the time, the script and the impersonation mode to the log, and
            // copies the log into the PBWidget's DebugText so copies of this widget can show it.
            // It also stamps ScriptExecution for the time reported on completion.
            if (CurrentPortal.Instance.DebugMode)
            {
                DebugBox.Text += "#######################################\r\n";
                DebugBox.Text += DateTime.Now.ToString() + "Gonna GENERATE PBElement. Script : \r\n";
                DebugBox.Text += backCode + "\r\n";
                DebugBox.Text += "Impersonation: " + currentWidget.IsImpersonated + "\r\n\r\n";
                currentWidget.DebugText = DebugBox.Text;
                ScriptExecution = DateTime.Now;
                DebugScroll.UpdateLayout();
                DebugScroll.ScrollToVerticalOffset(double.MaxValue);
            }

            proxy.GeneratePBElementAsync(backCode,currentWidget.IsImpersonated);
            StatusBarState.Instance.StatusBar = "Refreshing";
        }

        /// <summary>
        /// Binds the widget to its PBWidget and readies the first request. Both constructors call
        /// it after InitializeComponent, because it sets sizes on XAML elements.
        /// </summary>
        private void InitializeWidget(PBWidget refWidget)
        {
            CurrentWidget = refWidget;
            currentWidget = refWidget;

            proxy = proxyRef.Proxy;
            proxy.GeneratePBElementCompleted += new EventHandler<GeneratePBElementCompletedEventArgs>(Proxy_GeneratePBElementCompleted);
            CurrentPortal.Instance.RefreshChanged += new PropertyChangedEventHandler(CurrentPortal_RefreshChanged);

            // A height of zero or less keeps the XAML sizes. Otherwise the reply gets that height
            // and the whole layout 100 more: 300 gives a reply of 300 and a layout of 400.
            if (currentWidget.Height > 0)
            {
                this.LayoutRoot.Height = currentWidget.Height + 100;
                reply.Height = currentWidget.Height;
            }

            // The loader stands in place of the reply until RenderGUI swaps them.
            reply.Visibility = Visibility.Collapsed;
            Loader.Visibility = Visibility.Visible;
            backCode = currentWidget.Code;
            UpdateBackCode();
        }

        /// <summary>
        /// Reacts only to LiveRefresh turning off. The update in flight still finishes, but its
        /// completion no longer starts another; Update handles turning it on.
        /// </summary>
        void CurrentPortal_RefreshChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "LiveRefresh" && CurrentPortal.Instance.LiveRefresh == false)
            {
                liveRefreshTrigger = false;
            }
        }

        /// <summary>
        /// Control points (0,0) and (1,1) lie on the diagonal, as VisualizeSide passes them, so the
        /// spline gives a linear change.
        /// </summary>
        private static KeySpline DefineKeySpline(double cp1X, double cp1Y, double cp2X, double cp2Y)
        {
            return new KeySpline
            {
                ControlPoint1 = new Point(cp1X, cp1Y),
                ControlPoint2 = new Point(cp2X, cp2Y)
            };
        }

        /// <summary>
        /// Builds a flip in the storyboard from ScaleX keyframes 7 ms apart, each valued at the
        /// squared cosine of an angle stepped by 4 degrees. The scale runs from 1 down to 0 at 90
        /// degrees and back to 1 at 180. Fades around the midpoint hide the front and show the
        /// back, and the last keyframe time is both returned and given through tsLastFrame.
        /// </summary>
        private TimeSpan AnimateFlip(Storyboard sb, ScaleTransform scale, out TimeSpan tsLastFrame)
        {
            double accelAngle = 4;
            double currentAngle = 0;
            double side = 2;
            tsLastFrame = new TimeSpan();
            TimeSpan tsMiddle = new TimeSpan();
            int counter = 1;
            DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();

            tsLastFrame = new TimeSpan();
            // side starts at 2, so the first test compares against 360; after that it follows the
            // sign of the cosine, 0 while positive and 1 once negative. With a step of 4 the angle
            // reaches 180 on frame 45, where side is 1, so the loop ends with its last keyframe at
            // 315 ms.
            while (currentAngle != side * 180)
            {
                currentAngle += accelAngle;
                //need it in radians
                double curAnRad = currentAngle * (Math.PI / 180);
                double curCos = Math.Cos(curAnRad);
                // The reciprocal of the reciprocal gives back the cosine, so the keyframe value is
                // the cosine squared and never negative.
                double cosSec = 1 / (1 / curCos);
                DiscreteDoubleKeyFrame keyframe = new DiscreteDoubleKeyFrame();
                keyframe.Value = curCos * cosSec;

                tsLastFrame = TimeSpan.FromMilliseconds(counter * 7);

                side = (curCos < 0) ? 1 : 0;
                // The midpoint is the first frame past 90 degrees: 92 degrees on frame 23, at 161
                // ms.
                if (side == 1 && tsMiddle.Ticks == 0)
                {
                    tsMiddle = tsLastFrame;
                }
                keyframe.KeyTime = KeyTime.FromTimeSpan(tsLastFrame);

                animation.KeyFrames.Add(keyframe);
                currentAngle %= 360;
                counter++;
            }

            Storyboard.SetTarget(animation, scale);
            Storyboard.SetTargetProperty(animation, new PropertyPath("(ScaleX)"));
            sb.Children.Add(animation);

            // With the midpoint at 161 ms, the back fades from 0 to its current opacity between
            // 161 and 261 ms, and the front fades from its current opacity to 0 between 61 and 161
            // ms. Only the Milliseconds part of tsMiddle is used, so the midpoint must stay under
            // one second.
            VisualizeSide(sb, tsMiddle, 0, TimeSpan.FromMilliseconds(tsMiddle.Milliseconds + 100), back.Opacity, back);
            VisualizeSide(sb, TimeSpan.FromMilliseconds(tsMiddle.Milliseconds - 100), front.Opacity, tsMiddle, 0, front);

            // The back's opacity was already read into its fade above, so setting it to 0 here
            // keeps the back hidden until that fade starts.
            back.Opacity = 0;

            return tsLastFrame;
        }
        /// <summary>
        /// Adds two linear keyframes to the storyboard that take the element's Opacity from
        /// opacityStart at tsStart to opacityEnd at tsEnd.
        /// </summary>
        private void VisualizeSide(Storyboard sb, TimeSpan tsStart, double opacityStart, TimeSpan tsEnd, double opacityEnd, UIElement side)
        {
            DoubleAnimationUsingKeyFrames opacityAnimation = new DoubleAnimationUsingKeyFrames();

            SplineDoubleKeyFrame animationPartOne = new SplineDoubleKeyFrame();
            animationPartOne.Value = opacityStart;
            animationPartOne.KeyTime = tsStart;
            animationPartOne.KeySpline = DefineKeySpline(0.0, 0.0, 1.0, 1.0);
            opacityAnimation.KeyFrames.Add(animationPartOne);

            SplineDoubleKeyFrame animationPartTwo = new SplineDoubleKeyFrame();
            animationPartTwo.Value = opacityEnd;
            animationPartTwo.KeyTime = tsEnd;
            animationPartTwo.KeySpline = DefineKeySpline(0.0, 0.0, 1.0, 1.0);
            opacityAnimation.KeyFrames.Add(animationPartTwo);

            Storyboard.SetTarget(opacityAnimation, side);
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath("(UIElement.Opacity)"));
            sb.Children.Add(opacityAnimation);
        }

        /// <summary>
        /// Doubles the control's size and halves the content scale: 300 by 200 gives a 600 by 400
        /// control with PageScale at 0.5.
        /// </summary>
        public void ReScaleForSnapshot(double width,double height)
        {
            this.Width = width * 2 ;
            this.Height =  height * 2 ;
            PageScale.ScaleX = 0.5;
            PageScale.ScaleY = 0.5;
        }

        /// <summary>
        /// With the multiplier of 0.5 the height is doubled and the width halved, so 400 by 300
        /// gives a width of 200 and a height of 600. A zero or negative size leaves everything as
        /// it is.
        /// </summary>
        public void ScaleSmall(double width, double height)
        {
            if (height > 0 && width > 0)
            {
                double multiplier = 0.5;
                this.Height = height / multiplier;
                this.Width = width * multiplier;

                PageScale.ScaleX = multiplier;
                PageScale.ScaleY = multiplier;
            }
        }

        /// <summary>
        /// Restores full scale at the given size; a zero or negative size changes nothing. UnScale
        /// below resets only the scale.
        /// </summary>
        public void ScaleBig(double width, double height)
        {
            if (width > 0 && height > 0)
            {
                this.Height = height;
                this.Width = width;

                PageScale.ScaleX = 1;
                PageScale.ScaleY = 1;
            }
        }

        public void UnScale()
        {
            PageScale.ScaleX = 1;
            PageScale.ScaleY = 1;
        }

        /// <summary>
        /// Public way to rebuild the back face panels from the current BackConfigItems.
        /// </summary>
        public void LoadBackConfig()
        {
            LoadBackConfigDocks();
        }
        
        /// <summary>
        /// Starts again from Code each time, so earlier substitutions never carry over.
        /// Placeholders are replaced in list order: Code "Get-Service %Svc%" with an item named Svc
        /// valued "spooler" gives "Get-Service spooler". A value that holds another item's
        /// placeholder is replaced as well if that item comes later, and without items the code is
        /// sent as it stands.
        /// </summary>
        private void UpdateBackCode()
        {
            backCode = currentWidget.Code;
            if (currentWidget.BackConfigItems != null)
            {
                foreach (var item in currentWidget.BackConfigItems)
                {
                    backCode = backCode.Replace("%" + item.Name + "%", item.SelectedValue);
                }
            }
        }

        /// <summary>
        /// Takes another widget's result and rebuilds every element, unlike UpdateFromParent, which
        /// only updates existing controls.
        /// </summary>
        public void Update(Widget refWidget)
        {
            currentWidget.FrontScript = refWidget.CurrentWidget.FrontScript;
            // Cleared first, because RenderGUI only adds elements.
            reply.Children.Clear();
            SilverlightElementBuilder builder = new SilverlightElementBuilder();
            SilverlightControls = builder.ReturnElements(currentWidget.FrontScript, OutHost);
            RenderGUI();
        }

        /// <summary>
        /// Replaces the script, reapplies the back config values and regenerates the whole widget
        /// through the proxy currently held. The result arrives in
        /// Proxy_GeneratePBElementCompleted.
        /// </summary>
        public void UpdateCode(string code)
        {
            currentWidget.Code = code;
            UpdateBackCode();
            if (CurrentPortal.Instance.DebugMode)
            {
                DebugBox.Text += "#######################################\r\n";
                DebugBox.Text += DateTime.Now.ToString() + "Gonna GENERATE PBElement. Script : \r\n\r\n";
                DebugBox.Text += backCode + "\r\n";
                DebugBox.Text += "Impersonation: " + currentWidget.IsImpersonated + "\r\n\r\n";
                 currentWidget.DebugText = DebugBox.Text;
                 ScriptExecution = DateTime.Now;
                 DebugScroll.UpdateLayout();
                 DebugScroll.ScrollToVerticalOffset(double.MaxValue);
            }
            proxy.GeneratePBElementAsync(backCode, currentWidget.IsImpersonated);
        }
        /// <summary>
        /// Reruns the script and applies the result in place, rotating FlipControl once first if
        /// the back face is shown. refreshTrigger is set so the completion applies the result
        /// instead of dropping it.
        /// </summary>
        public void Refresh()
        {
            if (this.backConfigVisible)
            {
                FlipControl.Rotate();
            }
            refreshTrigger = true;
            // A new client for each request, subscribed only to the update completion.
            proxyRef = new PowerShellProxy();
            proxy = proxyRef.Proxy;
            proxy.UpdatePBelementCompleted += new EventHandler<UpdatePBelementCompletedEventArgs>(Proxy_UpdatePBelementCompleted);
            if (CurrentPortal.Instance.DebugMode)
            {
                DebugBox.Text += "#######################################\r\n";
                DebugBox.Text += DateTime.Now.ToString() + ": Gonna UPDATE Control, Impersonation mode : " + currentWidget.IsImpersonated + "\r\n";
                DebugBox.Text += "Script: \r\n";
                DebugBox.Text += backCode + "\r\n\r\n";
                currentWidget.DebugText = DebugBox.Text;
                ScriptExecution = DateTime.Now;
                DebugScroll.UpdateLayout();
                DebugScroll.ScrollToVerticalOffset(double.MaxValue);
            }
            proxy.UpdatePBelementAsync(backCode, currentWidget.IsImpersonated);
        }
        /// <summary>
        /// Sends the script again. After a back face edit it regenerates the whole widget and
        /// returns. Otherwise it updates the controls in place, starting the live loop if the
        /// portal has LiveRefresh on and marking a refresh if the portal's Refresh is set. With
        /// neither portal flag set, the completion drops the result and only re-enables the back
        /// face.
        /// </summary>
        public void Update()
        {
            if (needsRegenerate)
            {
                if (CurrentPortal.Instance.DebugMode)
                {
                    DebugBox.Text += "#######################################\r\n";
                    DebugBox.Text += DateTime.Now.ToString() + "Gonna GENERATE PBElement. Script : \r\n";
                    DebugBox.Text += backCode + "\r\n";
                    DebugBox.Text += "Impersonation: " + currentWidget.IsImpersonated + "\r\n\r\n";
                    currentWidget.DebugText = DebugBox.Text;
                    DebugScroll.UpdateLayout();
                    DebugScroll.ScrollToVerticalOffset(double.MaxValue);
                }
                proxyRef = new PowerShellProxy();
                proxy = proxyRef.Proxy;
                proxy.GeneratePBElementCompleted += new EventHandler<GeneratePBElementCompletedEventArgs>(Proxy_GeneratePBElementCompleted);
                proxy.GeneratePBElementAsync(backCode, currentWidget.IsImpersonated);
                return;
            }
            if (CurrentPortal.Instance.LiveRefresh)
            {
                liveRefreshTrigger = true;
                // While the live loop runs, the back face is hidden and unclickable and the
                // running indicator shows. The completion restores them once neither trigger is
                // set.
                BackConfigHost.IsHitTestVisible = false;
                BackConfigHost.Visibility = Visibility.Collapsed;
                ScriptRunning.Visibility = Visibility.Visible;
            }
            if (CurrentPortal.Instance.Refresh)
            {
                refreshTrigger = true;
            }

            proxyRef = new PowerShellProxy();
            proxy = proxyRef.Proxy;
            proxy.UpdatePBelementCompleted += new EventHandler<UpdatePBelementCompletedEventArgs>(Proxy_UpdatePBelementCompleted);
            if (CurrentPortal.Instance.DebugMode)
            {
                DebugBox.Text += "#######################################\r\n";
                DebugBox.Text += DateTime.Now.ToString() + ": Gonna UPDATE Control, Impersonation mode : " + currentWidget.IsImpersonated + "\r\n";
                DebugBox.Text += "Script: \r\n";
                DebugBox.Text += backCode + "\r\n\r\n";
                currentWidget.DebugText = DebugBox.Text;
                ScriptExecution = DateTime.Now;
                DebugScroll.UpdateLayout();
                DebugScroll.ScrollToVerticalOffset(double.MaxValue);
            }
            proxy.UpdatePBelementAsync(backCode, currentWidget.IsImpersonated);
        }
        /// <summary>
        /// Applies an update result to the existing controls. A result that arrives while neither
        /// trigger is set is dropped after the back face is restored. A failed call becomes a
        /// PBElement of type ERROR named after the message, so it follows the same path.
        /// </summary>
        void Proxy_UpdatePBelementCompleted(object sender, UpdatePBelementCompletedEventArgs e)
        {
            // Debug
            if (CurrentPortal.Instance.DebugMode)
            {
                TimeSpan TimeToExec = DateTime.Now - ScriptExecution;
                DebugBox.Text += "#######################################\r\n";
                DebugBox.Text += DateTime.Now.ToString() + ": UPDATE ended. \r\n";
                DebugBox.Text += "Execution Time : " + TimeToExec.TotalSeconds + " Sec.\r\n";
                DebugBox.Text += "Script Result : \r\n";
                DebugBox.Text += "Name: " + currentWidget.FrontScript.Name + "\r\n";
                DebugBox.Text += "Type: " + currentWidget.FrontScript.Type + "\r\n\r\n";
                currentWidget.DebugText = DebugBox.Text;
                DebugScroll.UpdateLayout();
                DebugScroll.ScrollToVerticalOffset(double.MaxValue);
            }

            // The finished client is released; a new one is made below only if the live loop
            // continues.
            proxyRef = null;
            proxy = null;
            if (!liveRefreshTrigger && !refreshTrigger)
            {
                this.BackConfigHost.Visibility = Visibility.Visible;
                this.ScriptRunning.Visibility = Visibility.Collapsed;
                BackConfigHost.IsHitTestVisible = true;                
                return;
            }
            if (refreshTrigger)
            {
                // A manual refresh applies once, so the portal flag and the trigger are cleared
                // before the result is applied.
                CurrentPortal.Instance.Refresh = false;
                refreshTrigger = false;
            }

            currentWidget.FrontScript = e.Error == null ? e.Result : new PBElement { Type = "ERROR", Name = e.Error.Message };

            WidgetResult = currentWidget;

            LoadSilverlightControls();

            // An ERRORBOX element in the reply marks a failed script. Its text goes into the now
            // visible debug box, and the live loop stops after this result.
            TextBox error = (TextBox)reply.FindName("ERRORBOX");
            if (error == null)
                CurrentPortal.Instance.ErrorMessage = String.Empty;
            else
            {
                DebugBox.Visibility = Visibility.Visible;
                DebugBox.Text = error.Text;
                liveRefreshTrigger = false;
            }

            // The next update starts straight from this completion, so a live loop sends requests
            // back to back with no pause.
            if (liveRefreshTrigger)
            {
                proxyRef = new PowerShellProxy();
                proxy = proxyRef.Proxy;
                proxy.UpdatePBelementCompleted += new EventHandler<UpdatePBelementCompletedEventArgs>(Proxy_UpdatePBelementCompleted);
                if (CurrentPortal.Instance.DebugMode)
                {
                    DebugBox.Text += "#######################################\r\n";
                    DebugBox.Text += DateTime.Now.ToString() + ": Gonna UPDATE Control, Impersonation mode : " + currentWidget.IsImpersonated + "\r\n";
                    DebugBox.Text += "Script: \r\n";
                    DebugBox.Text += backCode + "\r\n\r\n";
                    currentWidget.DebugText = DebugBox.Text;
                    ScriptExecution = DateTime.Now;
                    DebugScroll.UpdateLayout();
                    DebugScroll.ScrollToVerticalOffset(double.MaxValue);
                }
                proxy.UpdatePBelementAsync(backCode, currentWidget.IsImpersonated);
            }
            
        }
        /// <summary>
        /// Builds controls from the result that are never added to the page, only to read their
        /// names and values. Each one whose name matches a control under LayoutRoot is copied into
        /// it by SilverlightElementUpdater, and unmatched ones are ignored.
        /// </summary>
        private void LoadSilverlightControls()
        {
            SilverlightElementBuilder builder = new SilverlightElementBuilder();
            List<Control> controls = builder.ReturnControls(currentWidget.FrontScript);
           
            foreach (var item in controls)
            {
                SilverlightElementUpdater Updater = new SilverlightElementUpdater(); 
                Control control = (Control)this.LayoutRoot.FindName(item.Name);

                if(control != null)
                    Updater.UpdateControl(control, item);
            }
        }
        /// <summary>
        /// Renders a first run or regeneration: the result, or an ERROR element built from the
        /// failure, replaces FrontScript, and every element of the reply is rebuilt. The execution
        /// time is computed before the debug check but only logged in debug mode.
        /// </summary>
        void Proxy_GeneratePBElementCompleted(object sender, GeneratePBElementCompletedEventArgs e)
        {
            TimeSpan TimeToExec = DateTime.Now - ScriptExecution;
            currentWidget.FrontScript = e.Error == null ? e.Result : new PBElement { Type = "ERROR", Name = e.Error.Message };
            if (CurrentPortal.Instance.DebugMode){
                if (CurrentPortal.Instance.DebugMode)
                {
                    DebugBox.Text += "#######################################\r\n";
                    DebugBox.Text += DateTime.Now.ToString() + "Generation ended. \r\n";
                    DebugBox.Text += "Execution Time : " + TimeToExec.TotalSeconds + " Sec.\r\n";
                    DebugBox.Text += "Script Result : \r\n";
                    DebugBox.Text += "Name: " + currentWidget.FrontScript.Name + "\r\n";
                    DebugBox.Text += "Type: " + currentWidget.FrontScript.Type + "\r\n\r\n";
                    currentWidget.DebugText = DebugBox.Text;
                    DebugScroll.UpdateLayout();
                    DebugScroll.ScrollToVerticalOffset(double.MaxValue);
                }
            }
            
            // proxy is set to null here, and RenderGUI assigns a new one when LiveRefresh is on,
            // so RenderGUI must run before the update below uses proxy.
            proxyRef = null;
            proxy = null;
            reply.Children.Clear();
            SilverlightElementBuilder builder = new SilverlightElementBuilder();
            SilverlightControls = builder.ReturnElements(currentWidget.FrontScript, OutHost);
            RenderGUI();

            if (CurrentPortal.Instance.LiveRefresh)
            {
                if (CurrentPortal.Instance.DebugMode)
                {
                    DebugBox.Text += "#######################################\r\n";
                    DebugBox.Text += DateTime.Now.ToString() + ": Gonna UPDATE Control, Impersonation mode : " + currentWidget.IsImpersonated + "\r\n";
                    DebugBox.Text += "Script: \r\n";
                    DebugBox.Text += backCode + "\r\n\r\n";
                    currentWidget.DebugText = DebugBox.Text;
                    ScriptExecution = DateTime.Now;
                    DebugScroll.UpdateLayout();
                    DebugScroll.ScrollToVerticalOffset(double.MaxValue);
                }
                proxy.UpdatePBelementAsync(backCode, currentWidget.IsImpersonated);
            }
        }
        /// <summary>
        /// Adds the built elements to the reply and sets the status, and an ERRORBOX element turns
        /// off the portal's live refresh. After a regeneration only needsRegenerate is cleared and
        /// the loader and reply keep their visibility; otherwise the loader gives way to the reply.
        /// </summary>
        private void RenderGUI()
        {
            foreach (UIElement element in this.SilverlightControls)
            {
                reply.Children.Add(element);
            }
            if (reply.FindName("ERRORBOX") == null)
                CurrentPortal.Instance.ErrorMessage = String.Empty;
            else
            {
                CurrentPortal.Instance.LiveRefresh = false;
StatusBarState.Instance.StatusBar = "ScriptError";
            }

            if (needsRegenerate)
            {
                needsRegenerate = false;
            }
            else
            {
                StatusBarState.Instance.StatusBar = "Ready";

                Loader.Visibility = Visibility.Collapsed;
                reply.Visibility = Visibility.Visible;
            }
            // Readies the client that Proxy_GeneratePBElementCompleted uses to start the live
            // loop; nothing is sent from here.
            if (CurrentPortal.Instance.LiveRefresh)
            {
                proxyRef = new PowerShellProxy();
                proxy = proxyRef.Proxy;
                proxy.UpdatePBelementCompleted += new EventHandler<UpdatePBelementCompletedEventArgs>(Proxy_UpdatePBelementCompleted);
            }
        }
        /// <summary>
        /// Rebuilds the back face from scratch, one panel per back config item, and none when the
        /// list is null.
        /// </summary>
        private void LoadBackConfigDocks()
        {
            BackConfigHost.Children.Clear();
            if (currentWidget.BackConfigItems != null)
            {
                foreach (PBBackConfigItem item in currentWidget.BackConfigItems)
                {
                    BackConfigHost.Children.Add(CreateDock(item.Name, item.Label, item.Type, item.Values, item.SelectedValue));
                }
            }
        }
        /// <summary>
        /// Builds one back face row: a right-aligned label plus an editor chosen by type, TextBox,
        /// ComboBox or ListBox; any other type leaves only the label. values is split on
        /// semicolons, so "a;b;c" gives three choices. Each editor's Tag holds the label, which the
        /// change handlers use to find the item to update.
        /// </summary>
        private DockPanel CreateDock(string name, string label, string type, string values, string selectedValue)
        {

            string[] valueArray = values.Split(';');

            DockPanel panel = new DockPanel();
            panel.LastChildFill = true;
            panel.Margin = new Thickness(5, 2, 0, 2);
            panel.HorizontalAlignment = HorizontalAlignment.Stretch;

            TextBlock tb = new TextBlock();
            tb.Text = label;
            tb.FontSize = 16;
            tb.Margin = new Thickness(0, 3, 5, 0);
            tb.Foreground = new SolidColorBrush(Colors.White);
            // The label starts at the host width divided by 3.5, so 350 gives 100;
            // dockPanel_SizeChanged later recomputes it from the back face.
            tb.Width = OutHost.ActualWidth / 3.5;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.TextAlignment = TextAlignment.Right;

            panel.Children.Add(tb);

            switch (type)
            {
                case "TextBox":
                    panel.Height = 30;
                    TextBox textBox = new TextBox() { Text = selectedValue, HorizontalAlignment = HorizontalAlignment.Stretch, Margin = new Thickness(5, 3, 35, 0), FontSize = 16};
                    textBox.TextChanged += new TextChangedEventHandler(textBox_TextChanged);
                    textBox.Tag = label;
                    panel.Children.Add(textBox);
                    break;
                case "ComboBox":
                    panel.Height = 35;
                    ComboBox comboBox = new ComboBox() { FontSize = 16, Margin = new Thickness(5, 3, 35, 0) };
                    foreach (var item in valueArray)
                    {
                        ComboBoxItem cmbItem = new ComboBoxItem();
                        cmbItem.Content = item;
                        cmbItem.FontSize = 14;

                        comboBox.Items.Add(cmbItem);
                        if (item == selectedValue)
                        {
                            comboBox.SelectedItem = cmbItem;
                        }
                    }
                    // If no value equals selectedValue, the first entry is selected. The handler
                    // is attached only after this, so the initial selection is made before it
                    // listens.
                    if (comboBox.SelectedIndex == -1)
                    {
                        comboBox.SelectedIndex = 0;
                    }
                    comboBox.SelectionChanged += new SelectionChangedEventHandler(comboItem_SelectionChanged);
                    comboBox.Tag = label;
                    panel.Children.Add(comboBox);
                    break;
                case "ListBox":
                    ListBox listBox = new ListBox() { Margin = new Thickness(5, 3, 35, 0) };
                    foreach (var item in valueArray)
                    {
                        ListBoxItem listItem = new ListBoxItem();
                        listItem.Content = item;
                        listItem.FontSize = 16;


                        listBox.Items.Add(listItem);
                        if (item == selectedValue)
                        {
                            listBox.SelectedItem = listItem;
                        }
                    }
                    if (listBox.SelectedIndex == -1)
                    {
                        listBox.SelectedIndex = 0;
                    }

                    // Fewer than six entries get 35 each, so three give 105; six or more are fixed
                    // at 90.
                    if (listBox.Items.Count < 6)
                    {
                        panel.Height = (listBox.Items.Count * 35);
                    }
                    else
                    {
                        panel.Height = 90;
                    }

                    listBox.SelectionChanged += new SelectionChangedEventHandler(listItem_SelectionChanged);
                    listBox.Tag = label;
                    panel.Children.Add(listBox);
                    break;
            }

            panel.SizeChanged +=new SizeChangedEventHandler(dockPanel_SizeChanged);
            return panel;
        }

        /// <summary>
        /// Keeps both columns in proportion to the back face: a back 350 wide gives a label of 100
        /// and an editor of 250. The second child is taken as the editor.
        /// </summary>
        void dockPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            DockPanel dock = (DockPanel)sender;
            TextBlock tb = (TextBlock)dock.Children[0];
            tb.Width = back.ActualWidth/3.5;

            Control control = (Control)dock.Children[1];
            control.Width = back.ActualWidth - (back.ActualWidth / 3.5);
        }

        /// <summary>
        /// Marks the widget for regeneration and stores the chosen text in every item whose Label
        /// equals the combo's Tag. The value reaches the script only when the back face closes and
        /// UpdateBackCode runs.
        /// </summary>
        void comboItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            needsRegenerate = true;
            ComboBox combo = (ComboBox)sender;
            foreach (PBBackConfigItem item in currentWidget.BackConfigItems)
            {
                if (item.Label == (string)combo.Tag)
                {
                    ComboBoxItem selItem = (ComboBoxItem)combo.SelectedItem;
                    item.SelectedValue = (string)selItem.Content;
                }
            }
        }
        /// <summary>
        /// Same as the combo handler, for list boxes.
        /// </summary>
        void listItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            needsRegenerate = true;
            ListBox combo = (ListBox)sender;
            foreach (PBBackConfigItem item in currentWidget.BackConfigItems)
            {
                if (item.Label == (string)combo.Tag)
                {
                    ListBoxItem selItem = (ListBoxItem)combo.SelectedItem;
                    item.SelectedValue = (string)selItem.Content;
                }
            }
        }

        /// <summary>
        /// Every keystroke marks regeneration and stores the whole text in each item with a
        /// matching label.
        /// </summary>
        void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            needsRegenerate = true;
            foreach (PBBackConfigItem item in currentWidget.BackConfigItems)
            {
                TextBox textBox = (TextBox)sender;
                if (item.Label == (string)textBox.Tag)
                {
                    item.SelectedValue = textBox.Text;
                }
            }
        }

        private void UpdateConfig_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in BackConfigHost.Children)
            {
                DockPanel dock = (DockPanel)item;
            }
        }

        /// <summary>
        /// Opening the back face rebuilds its panels from the current items. Closing it applies the
        /// edited values to the script and calls Update, which regenerates if anything was edited.
        /// The back is sized to the host width before the turn.
        /// </summary>
        private void FlipMe_Click(object sender, RoutedEventArgs e)
        {
            back.MaxWidth = OutHost.ActualWidth;
            back.Width = OutHost.ActualWidth;

            if (!backConfigVisible)
            {
                backConfigVisible = true;
                LoadBackConfigDocks();
            }
            else
            {
                backConfigVisible = false;
                UpdateBackCode();
Update();
            }

            FlipControl.Rotate();
        }

        /// <summary>
        /// Saves the portal's current page through a new client; the completion is not handled
        /// here.
        /// </summary>
        private void SaveConfig_Click(object sender, RoutedEventArgs e)
        {
            new PowerShellProxy().Proxy.SavePageAsync(CurrentPortal.Instance.CurrentPage);
        }
        private void Debug_Click(object sender, RoutedEventArgs e)
        {
            // Opening the log caps OutHost at its present height, shows the scroll bar and
            // scrolls; closing lifts the cap to 8000 and hides the log.
            if (!debug)//opened the debug
            {
                debug = true;
                DebugBox.Visibility = Visibility.Visible;  
                OutHost.MaxHeight = OutHost.ActualHeight;
                DebugScroll.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                DebugScroll.ScrollToVerticalOffset(reply.ActualHeight);
            }
            else
            {
                debug = false;
                OutHost.MaxHeight = 8000;
                DebugBox.Visibility = Visibility.Collapsed;
            }
        }
    }
}
