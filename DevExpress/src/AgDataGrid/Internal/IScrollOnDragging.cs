/*
 * Declares a contract for testing whether a point lies in a scroll area and scrolling, plus scroll
 * operation kinds.
 */
using System.Windows;

namespace DevExpress.AgDataGrid.Internal {
    public interface IScrollOnDragging {
        bool IsInScrollArea(Point position);
        void DoScroll();
    }

    enum OperationType {
        None,
        ScrollUp,
        ScrollDown,
        LastLine,
    }
}
