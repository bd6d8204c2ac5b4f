using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using PoshBoard.Silverlight.Controls;

namespace PoshBoard.Silverlight
{
    /// <summary>
    /// While on, hands every touch point the frame reports to the GestureController of the
    /// FreeTouch control that the finger went down on, until that finger lifts.
    /// </summary>
    public static class TouchProcessor
    {
        private static bool isTouchEnabled;

        /// <summary>
        /// The control each finger, by touch device id, went down on.
        /// </summary>
        private static readonly Dictionary<int, FreeTouch> touched = new Dictionary<int, FreeTouch>();

        public static bool IsTouchEnabled
        {
            get { return isTouchEnabled; }
            set
            {
                if (value == isTouchEnabled)
                    return;
                isTouchEnabled = value;
                if (isTouchEnabled)
                {
                    Touch.FrameReported += Touch_FrameReported;
                }
                else
                {
                    Touch.FrameReported -= Touch_FrameReported;
                    touched.Clear();
                }
            }
        }

        private static void Touch_FrameReported(object sender, TouchFrameEventArgs e)
        {
            // Positions are taken relative to the whole content, so a control that moves under the
            // finger does not shift the finger's coordinates.
            foreach (TouchPoint point in e.GetTouchPoints(null))
            {
                int id = point.TouchDevice.Id;
                FreeTouch control;
                if (point.Action == TouchAction.Down)
                {
                    control = FindFreeTouch(point.TouchDevice.DirectlyOver);
                    if (control == null)
                        continue;
                    touched[id] = control;
                }
                else if (!touched.TryGetValue(id, out control))
                {
                    continue;
                }

                control.Gestures.TouchPointReported(point);

                if (point.Action == TouchAction.Up)
                    touched.Remove(id);
            }
        }

        private static FreeTouch FindFreeTouch(UIElement element)
        {
            DependencyObject current = element;
            while (current != null && !(current is FreeTouch))
                current = VisualTreeHelper.GetParent(current);
            return (FreeTouch)current;
        }
    }
}
