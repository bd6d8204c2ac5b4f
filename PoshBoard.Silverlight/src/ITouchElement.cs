/*
 * Contract for elements that can be translated, rotated, scaled and brought to the front.
 */
using System.Windows;
using System.Windows.Controls;

namespace PoshBoard.Silverlight
{
    public interface ITouchElement
    {
        void Translate(double x, double y);
        void Rotate(double angle);
        void Scale(double scale);
        void BringToFront();
    }
}
