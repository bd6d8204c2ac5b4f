using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using PoshBoard.Silverlight.PowerShellServiceReference;
using PoshBoard.UIClasses;

namespace PoshBoard.Silverlight
{
    /// <summary>
    /// Wires the PBEvents of a rendered element (as New-PBEvent and Add-PBEvent write them) to its
    /// control. When one fires, each "@Name@" in the script becomes the current value of the
    /// control of that name among the References, the script runs on the server with the widget's
    /// impersonation, and the control named in Target under reply takes the result through
    /// SilverlightElementUpdater.
    /// </summary>
    public class DynamicElementEventsHandler
    {
        /// <summary>
        /// FindName on this grid resolves both the referenced controls and the event target, and
        /// the search for the hosting Widget starts from it.
        /// </summary>
        private Grid reply;

        public DynamicElementEventsHandler(Grid reply)
        {
            this.reply = reply;
        }

        public void LoadEvents(FrameworkElement element, PBElement item, PBElement masterPBElement)
        {
            foreach (PBEvent poshEvent in item.Events)
            {
                // The cmdlets list every event a control offers; only those given a script run.
                if (poshEvent.Script == null)
                    continue;

                PageEvent pageEvent = new PageEvent(poshEvent);
                PBElement target = FindElement(masterPBElement, poshEvent.Target);
                if (target != null)
                    pageEvent.TargetType = target.Type;
                if (poshEvent.References != null)
                {
                    foreach (string reference in poshEvent.References)
                    {
                        PBElement referenced = FindElement(masterPBElement, reference);
                        if (referenced != null)
                            pageEvent.TypedReferences[reference] = referenced.Type;
                    }
                }
                Attach(element, pageEvent);
            }
        }

        /// <summary>
        /// Each cast assumes the element is the kind of control that offers the event, and a
        /// mismatch throws InvalidCastException. An event name not listed here attaches nothing.
        /// </summary>
        private void Attach(FrameworkElement element, PageEvent pageEvent)
        {
            switch (pageEvent.Name)
            {
                case "Click":
                    ((ButtonBase)element).Click += (sender, e) => Fire(pageEvent);
                    break;
                case "SelectionChanged":
                    // TabControl gets its own branch; any other SelectionChanged source must be a
                    // Selector.
                    if (element is TabControl)
                        ((TabControl)element).SelectionChanged += (sender, e) => Fire(pageEvent);
                    else
                        ((Selector)element).SelectionChanged += (sender, e) => Fire(pageEvent);
                    break;
                case "TextChanged":
                    ((TextBox)element).TextChanged += (sender, e) => Fire(pageEvent);
                    break;
                case "DropDownOpened":
                    ((ComboBox)element).DropDownOpened += (sender, e) => Fire(pageEvent);
                    break;
                case "DropDownClosed":
                    ((ComboBox)element).DropDownClosed += (sender, e) => Fire(pageEvent);
                    break;
                case "GotFocus":
                    element.GotFocus += (sender, e) => Fire(pageEvent);
                    break;
                case "Loaded":
                    element.Loaded += (sender, e) => Fire(pageEvent);
                    break;
                case "KeyDown":
                    element.KeyDown += (sender, e) => Fire(pageEvent);
                    break;
                case "KeyUp":
                    element.KeyUp += (sender, e) => Fire(pageEvent);
                    break;
                case "MouseLeftButtonDown":
                    element.MouseLeftButtonDown += (sender, e) => Fire(pageEvent);
                    break;
                case "MouseLeftButtonUp":
                    element.MouseLeftButtonUp += (sender, e) => Fire(pageEvent);
                    break;
            }
        }

        private void Fire(PageEvent pageEvent)
        {
            string script = pageEvent.Script;
            // Values are pasted in as raw text, without quoting. For example, "Get-Service
            // -ComputerName @Box1@" with Box1 holding "srv01" becomes "Get-Service -ComputerName
            // srv01". A reference missing from reply keeps its placeholder.
            foreach (string reference in pageEvent.TypedReferences.Keys)
            {
                FrameworkElement control = reply.FindName(reference) as FrameworkElement;
                if (control != null)
                    script = script.Replace("@" + reference + "@", ValueOf(control, pageEvent.TypedReferences[reference]));
            }
            pageEvent.RefScript = script;

            // The widget hosting reply says whether its scripts run impersonated.
            bool impersonation = false;
            // The walk starts at reply itself. If no Widget ancestor is found, the script runs
            // without impersonation.
            DependencyObject parent = reply;
            while (parent != null && !(parent is Controls.Widget))
                parent = VisualTreeHelper.GetParent(parent);
            if (parent != null)
                impersonation = ((Controls.Widget)parent).CurrentWidget.IsImpersonated;

            if (CurrentPortal.Instance.DebugMode)
                CurrentPortal.Instance.ErrorMessage = "##EVENTDEBUG##" + DateTime.Now.ToString() + ": " + pageEvent.Name + " on " + pageEvent.Source
                    + ", target " + pageEvent.Target + " (" + pageEvent.TargetType + "), impersonation " + impersonation + ". Script:\r\n" + script + "\r\n";

            // Each firing uses a new proxy with its own handler, so each call raises exactly one
            // completion.
            PowerShellServiceClient proxy = new PowerShellProxy().Proxy;
            proxy.UpdatePBelementCompleted += new EventHandler<UpdatePBelementCompletedEventArgs>(Proxy_UpdatePBelementCompleted);
            // pageEvent travels as the user state so the completion knows which Target to update.
            proxy.UpdatePBelementAsync(script, impersonation, pageEvent);
        }

        private void Proxy_UpdatePBelementCompleted(object sender, UpdatePBelementCompletedEventArgs e)
        {
            PageEvent pageEvent = (PageEvent)e.UserState;
            // Result rethrows the call's error when the call failed or was cancelled.
            PBElement result = e.Result;

            if (CurrentPortal.Instance.DebugMode)
                CurrentPortal.Instance.ErrorMessage = "##EVENTDEBUG##" + DateTime.Now.ToString() + ": " + pageEvent.Name + " on " + pageEvent.Source
                    + " returned " + result.Type + " " + result.Name + "\r\n";

            // An ERROR result is reported by the builder itself; the target keeps its content.
            Control target = reply.FindName(pageEvent.Target) as Control;
            // If the target is missing or is not a Control, the result is dropped.
            if (target == null)
                return;

            SilverlightElementBuilder builder = new SilverlightElementBuilder();
            // Only the first built control whose runtime type equals the target's updates it. If
            // none matches, the target is left unchanged.
            foreach (Control control in builder.ReturnControls(result))
            {
                if (control.GetType() == target.GetType())
                {
                    new SilverlightElementUpdater().UpdateControl(target, control);
                    break;
                }
            }
        }

        /// <summary>
        /// The value a script receives for a referenced control: a text box's or text block's
        /// text, or the selected entry of a combo or list box.
        /// </summary>
        private static string ValueOf(FrameworkElement control, string type)
        {
            // type is the PBElement Type, compared in lower case. The control must be of the
            // matching class, or the cast throws.
            switch (type.ToLower())
            {
                case "textbox":
                    return ((TextBox)control).Text;
                case "textblock":
                    return ((TextBlock)control).Text;
                case "combobox":
                case "listbox":
                    // An item that is not a ContentControl, such as a bound plain string, yields
                    // an empty value.
                    ContentControl selected = ((Selector)control).SelectedItem as ContentControl;
                    return selected == null ? String.Empty : Convert.ToString(selected.Content);
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// The search is depth-first and returns the first match in document order, so a duplicated
        /// name resolves to its earliest element. A null name matches nothing.
        /// </summary>
        private static PBElement FindElement(PBElement root, string name)
        {
            if (root == null || name == null)
                return null;
            if (root.Name == name)
                return root;
            if (root.Content != null)
            {
                foreach (PBElement child in root.Content)
                {
                    PBElement found = FindElement(child, name);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }
    }
}
