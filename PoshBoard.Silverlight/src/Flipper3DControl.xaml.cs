/*
 * A templated control that holds a front and a back UI element and flips between them. It does
 * this by moving to the visual states "rotateStart" and "rotateEnd", which its default style's
 * template must define, while a private flag records which side is showing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace PoshBoard.Silverlight
{
    public class Flipper3DControl : Control
    {
        #region fields

        /// <summary>
        /// Both faces are dependency properties so the template can bind to them. Each defaults to
        /// null, which leaves that face empty.
        /// </summary>
        public static readonly DependencyProperty FrontContentProperty = DependencyProperty.Register("FrontContent", typeof(UIElement),
            typeof(Flipper3DControl), new PropertyMetadata(null));

        public static readonly DependencyProperty BackContentProperty = DependencyProperty.Register("BackContent", typeof(UIElement),
            typeof(Flipper3DControl), new PropertyMetadata(null));

        /// <summary>
        /// Starts as true, so the first flip goes to rotateStart.
        /// </summary>
        private Boolean _isFrontSideVisible = true;

        #endregion

        public Flipper3DControl()
        {
            // Links the control to its default style, which supplies the template and the visual
            // states that Rotate uses.
            this.DefaultStyleKey = typeof(Flipper3DControl);
        }

        #region properties

        public UIElement FrontContent
        {
            get { return (UIElement)GetValue(FrontContentProperty); }
            set { SetValue(FrontContentProperty, value); }
        }

        public UIElement BackContent
        {
            get { return (UIElement)GetValue(BackContentProperty); }
            set { SetValue(BackContentProperty, value); }
        }
  
        #endregion

        #region methods

        public override void OnApplyTemplate()
        {
            GetTemplateChild("PART_MainGrid");
            base.OnApplyTemplate();
        }

        public void Rotate()
        {
            // The state is chosen from the flag, so repeated calls alternate: rotateStart, then
            // rotateEnd, then rotateStart again.
            if (_isFrontSideVisible)
            {
                VisualStateManager.GoToState(this, "rotateStart", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "rotateEnd", true);
            }
            // The flag is toggled as soon as the transition is requested, not when the animation
            // finishes.
            _isFrontSideVisible = !_isFrontSideVisible;
        }

        /// <summary>
        /// Performs the same toggle as Rotate, so clicks and calls update one shared flag.
        /// </summary>
        private void mainGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_isFrontSideVisible)
            {
                VisualStateManager.GoToState(this, "rotateStart", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "rotateEnd", true);
            }
            _isFrontSideVisible = !_isFrontSideVisible;
        }

        #endregion
    }
}
