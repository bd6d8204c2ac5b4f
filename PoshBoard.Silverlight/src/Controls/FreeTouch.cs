using System.Windows.Controls;
using System.Windows.Media;
using PoshBoard.UIClasses;

namespace PoshBoard.Silverlight.Controls
{
    /// <summary>
    /// Hosts one widget that fingers move, turn and scale on a FreeTouch page. TouchProcessor
    /// hands the touch points to Gestures, which calls back the ITouchElement members.
    /// </summary>
    public class FreeTouch : UserControl, ITouchElement
    {
        private Widget widget;
        private ScaleTransform scale = new ScaleTransform();
        private RotateTransform rotate = new RotateTransform();
        private TranslateTransform translate = new TranslateTransform();

        /// <summary>
        /// The highest z-index handed out, so the last touched control lies on top.
        /// </summary>
        private static int topZIndex;

        public FreeTouch(PBWidget pbWidget)
        {
            widget = new Widget(pbWidget, pbWidget.Name);
            Content = widget;

            TransformGroup transforms = new TransformGroup();
            transforms.Children.Add(scale);
            transforms.Children.Add(rotate);
            transforms.Children.Add(translate);
            RenderTransform = transforms;
            RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);

            Gestures = new GestureController(this);
        }

        public GestureController Gestures { get; private set; }

        public void Update()
        {
            widget.Update();
        }

        #region ITouchElement Members

        public void Translate(double x, double y)
        {
            translate.X += x;
            translate.Y += y;
        }

        public void Rotate(double angle)
        {
            rotate.Angle += angle;
        }

        /// <summary>
        /// The weight is relative: 0.2 makes the control a fifth larger, -0.25 a quarter smaller.
        /// </summary>
        public void Scale(double scale)
        {
            this.scale.ScaleX *= 1 + scale;
            this.scale.ScaleY *= 1 + scale;
        }

        public void BringToFront()
        {
            Canvas.SetZIndex(this, ++topZIndex);
        }

        #endregion
    }
}
