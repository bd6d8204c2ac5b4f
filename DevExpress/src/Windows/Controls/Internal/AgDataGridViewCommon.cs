/*
 * Keeps a vertical stack of row elements for a grid view, together with the selection logic and a
 * filtered children list. AgStackElementsContainer asks its owner to create an element for each
 * row, caches it by row handle, and keeps the owner's data panel children matched to the rows that
 * fit in PanelHeight, counting down from TopElementIndex. Setting TopElementIndex or calling
 * MakeElementVisible reruns that layout. Selection turns Ctrl and Shift clicks into selection
 * controller calls and keeps an anchor row between Shift clicks. AgStackPanelChildren shows the
 * owner's Children without the separator line rectangles, and it mirrors its own changes into both
 * lists.
 */
namespace DevExpress.Windows.Controls.Internal {
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Collections;
    using System.Windows.Shapes;
    using System.Windows.Media;
    using DevExpress.Windows.Data;

    /// <summary>
    /// Only the rows from TopElementIndex down to the first one that reaches the panel's bottom
    /// edge go into visibleElements and the panel. Every element created stays in elementsCache,
    /// keyed by row handle, until Reset or CacheRemove drops it.
    /// </summary>
    public class AgStackElementsContainer {
        IElementsContainerOwner owner;
        List<FrameworkElement> visibleElements;
        Dictionary<int, FrameworkElement> elementsCache;
        /// <summary>
        /// Holds the row handle whose element is being created, and InvalidRow otherwise. While it
        /// is set, GetElement returns null, so a GetElement call made from inside CreateElement
        /// gets nothing instead of recursing.
        /// </summary>
        int createElementHandle = DataController.InvalidRow;
        int topElementIndex;
        bool isLastRowVisible;

        public AgStackElementsContainer(IElementsContainerOwner owner) {
            this.owner = owner;
            visibleElements = new List<FrameworkElement>();
            elementsCache = new Dictionary<int, FrameworkElement>();
            topElementIndex = 0;
        }

        protected IElementsContainerOwner Owner { get { return owner; } }
        protected int DataRowCount { get { return Owner.DataRowCount; } }
        protected int GetRowHandle(int visibleIndex) { return Owner.GetRowHandleByVisibleIndex(visibleIndex); }
        protected IChildrenOwner DataPanel { get { return Owner.DataPanel; } }
        protected double PanelHeight { get { return Owner.PanelHeight; } }
        protected double PanelWidth { get { return Owner.PanelWidth; } }
        protected FrameworkElement CreateElement(int index) { return Owner.CreateElement(index); }
        public int VisibleElementCount { get { return visibleElements.Count; } }
        public int TopElementIndex {
            get { return topElementIndex; }
            set {
                if(TopElementIndex == value) return;
                // The value is clamped to the last row: with DataRowCount 10, setting 15 stores 9.
                // Layout runs first so visibleElements reflects the new top before the focused
                // height and the per-element visual layout use it.
                topElementIndex = value >= DataRowCount ? DataRowCount - 1 : value;
                PerformLayout();
                Owner.SetFocusedElementHeight();
                PerformVisibleElementsLayout();
            }
        }
        public FrameworkElement GetCreatedElement(int handle) {
            return GetElementFromCache(handle);
        }
        public FrameworkElement GetVisibleElement(int visibleIndex) {
            // Converts an absolute visible index into a slot in visibleElements: with top 5, index
            // 7 maps to slot 2. Indices outside the laid-out range give null.
            visibleIndex -= TopElementIndex;
            if(visibleIndex < 0 || visibleIndex >= VisibleElementCount) return null;
            return visibleElements[visibleIndex];
        }
        /// <summary>
        /// Clearing the cache means the next layout creates every element again.
        /// </summary>
        public void Reset() {
            elementsCache.Clear();
            visibleElements.Clear();
            if (DataPanel != null)
                DataPanelClearChildren();
        }
        public virtual void PerformLayout() {
            PerformLayout(TopElementIndex);
        }
        /// <summary>
        /// Adds measured heights row by row until the panel height is reached or the rows run out.
        /// The row that crosses the bottom is kept, so the last element may be cut off: with panel
        /// 100 and rows of 30, rows 0 to 3 are taken for 120. Null elements are skipped and add no
        /// height. A zero height returns early, which skips DataPanelChildrenUpdate on that pass.
        /// </summary>
        public virtual void PerformLayout(int rowIndex) {
            double height = 0;
            visibleElements.Clear();
            FrameworkElement prevElement = null;
            while(height < PanelHeight && rowIndex < DataRowCount) {
                FrameworkElement element = GetElement(rowIndex++);
                if(element == null) continue;
                visibleElements.Add(element);
                // An element that has no parent yet goes in right after the previous visible
                // element, so the panel order follows row order.
                if(VisualTreeHelper.GetParent(element) == null)
                    AddElement(prevElement, element);
                double delta = MesureElement(element);
                if(delta == 0)
                    return;
                height += delta;
                prevElement = element;
            }
            DataPanelChildrenUpdate(visibleElements);
        }
        protected virtual void AddElement(FrameworkElement prevRow, FrameworkElement row) {
            if (DataPanel == null) return;
            if (prevRow != null) {
                int index = DataPanel.Children.IndexOf(prevRow);
                DataPanelInsertChild(index + 1, row);
            }
            else
                DataPanelAddChild(row);
        }
        /// <summary>
        /// Uses the height the element reports for after its animation, plus the owner's line
        /// width, so an element that is still animating counts at its final size. A
        /// HeightAfterAnimation of zero falls back to the current measurement.
        /// </summary>
        protected virtual double MeasureElementAfterAnimation(FrameworkElement element) {
            if (element == null)
                throw new ArgumentException("element is null!");
            IElementPerformLayout ep = element as IElementPerformLayout;
            if (ep != null) {
                double startSizeAnimation = ep.HeightAfterAnimation;
                if (startSizeAnimation != 0) return startSizeAnimation + Owner.GetLinesWidth;
            }
            return MesureElement(element);
        }
        /// <summary>
        /// With no panel, every element counts as DefaultElementHeight. An element in the visual
        /// tree is measured at panel width with unbounded height, but only if its desired height is
        /// still zero. An element outside the tree reports its Height property instead.
        /// </summary>
        protected virtual double MesureElement(FrameworkElement element) {
            if (DataPanel == null) 
                return Owner.DefaultElementHeight;
            element.InvalidateMeasureEx();
            if (VisualTreeHelper.GetParent(element) != null) {
                if (element.DesiredSize.Height == 0)
                    element.Measure(new Size(Owner.PanelWidth, double.PositiveInfinity));
                return element.DesiredSize.Height;
            }
            else {
                return element.Height;
            }
        }
        public void PerformVisibleElementsLayout() {
            for (int i = 0; i < VisibleElementCount; i++) {
                IElementPerformLayout elementPerformLayout = GetVisibleElement(TopElementIndex + i) as IElementPerformLayout;
                if (elementPerformLayout != null)
                    elementPerformLayout.PerformVisualLayout();
            }
        }
        /// <summary>
        /// Counts the elements that fit completely. With top 5 and last visible 8 that gives 4, and
        /// 3 if the last one is cut off by the bottom edge.
        /// </summary>
        public int ElementsInViewCount {
            get {
                if (VisibleElementCount == 0) return 0;
                int val = LastVisibleElementIndex - TopElementIndex + 1;
                // Reading LastVisibleElementIndex on the line above refreshed isLastRowVisible,
                // which this check reads.
                if (!IsLastRowVisible) val--;
                return val;
            }
        }
        /// <summary>
        /// isLastRowVisible is only updated as a side effect of reading LastVisibleElementIndex.
        /// </summary>
        protected internal bool IsLastRowVisible {
            get {
                if (VisibleElementCount <= 0) return true;
                return isLastRowVisible;
            }
        }
        /// <summary>
        /// Starting at the top, adds the after-animation heights of visible elements until the sum
        /// reaches PanelHeight or the list ends. It returns the visible index of the last element
        /// added and records whether the total fits. With panel 100 and heights 40, 40, 40, it
        /// stops at top+2 with 120 and sets isLastRowVisible to false.
        /// </summary>
        public int LastVisibleElementIndex {
            get {
                int index = TopElementIndex;
                while (GetVisibleElement(index) == null && index >=0) index--;
                if (index < 0) return 0;
                double elementsHeight = MeasureElementAfterAnimation(GetVisibleElement(index));
                if (index < TopElementIndex + VisibleElementCount - 1) {
                    while (index < TopElementIndex + VisibleElementCount - 1 && elementsHeight < Owner.PanelHeight) {
                        index++;
                        double delta = MeasureElementAfterAnimation(GetVisibleElement(index));
                        elementsHeight += delta;
                    }
                }
                isLastRowVisible = elementsHeight <= Owner.PanelHeight;
                return index;
            }
        }
        /// <summary>
        /// Scrolls just enough for the row's element to be fully in view. Each change to
        /// TopElementIndex goes through its setter and lays the panel out again.
        /// </summary>
        public void MakeElementVisible(int handle) {
            if (!Owner.IsHandleValid(handle)) return;
            int index = Owner.GetVisibleIndexByRowHandle(handle);
            // InvalidRow marks a handle with no visible index.
            if (index == DataController.InvalidRow) return;
            if (PanelHeight == 0) return;
            PerformLayout();
            int lastVisibleIndex = LastVisibleElementIndex;
            // Rows strictly inside the view need nothing. The last visible row may be cut off, so
            // it goes on to the checks below.
            if (index >= TopElementIndex && index < lastVisibleIndex) return;
            if (index == 0) {
                TopElementIndex = 0;
                return;
            }
            if(index < TopElementIndex) {
                TopElementIndex = index;
                return;
            }

            // For the last visible row, sums the heights from top to that row and removes rows
            // from the top until the sum fits. With panel 100 and heights 40, 40, 40: 120 becomes
            // 80 after one step, and the top moves by 1.
            if (index == lastVisibleIndex) {
                double viewHeight = 0;
                for (int iii = TopElementIndex; iii <= lastVisibleIndex; iii++) {
                    viewHeight += MeasureElementAfterAnimation(GetVisibleElement(iii));
                }
                while (viewHeight > Owner.PanelHeight && TopElementIndex < index) {
                    viewHeight -= MeasureElementAfterAnimation(GetVisibleElement(TopElementIndex));
                    TopElementIndex++;
                }
                return;
            }

            // For a row below the view, moves the top by the gap plus one and then recurses on the
            // new layout. With top 0, last 4 and index 7, the new top is 4.
            if (index > lastVisibleIndex) {
                TopElementIndex += index - lastVisibleIndex + 1;
                MakeElementVisible(handle);
            }
        }
        /// <summary>
        /// If the visible elements already in the panel are in the same relative order, only the
        /// differences are applied. Stray children are removed from the end backward so the
        /// remaining indices stay valid, and missing elements are inserted at their list position.
        /// Otherwise the panel is cleared and refilled in order.
        /// </summary>
        protected virtual void DataPanelChildrenUpdate(List<FrameworkElement> visibleElements) {
            if (DataPanel == null) return;
            if (IsElementsInPanelInRightOrder(visibleElements)) {
                for (int i = DataPanel.Children.Count - 1; i >= 0; i--) {
                    if (!visibleElements.Contains(DataPanel.Children[i] as FrameworkElement))
                        DataPanelRemoveChild(i);
                }
                for (int i = 0; i < visibleElements.Count; i++) {
                    if (!DataPanel.Children.Contains(visibleElements[i]))
                        DataPanelInsertChild(i, visibleElements[i]);
                }
            }
            else {
                DataPanelClearChildren();
                for (int i = 0; i < visibleElements.Count; i++) {
                    DataPanelAddChild(visibleElements[i]);
                }
            }
        }
        /// <summary>
        /// In this class every change to the panel children goes through these four helpers. That
        /// way IElementPerformLayout elements always get BeforeRemove before they leave and
        /// AfterAdd after they arrive.
        /// </summary>
        protected virtual void DataPanelClearChildren() {
            foreach (UIElement elem in DataPanel.Children)
                RaiseBeforeRemove(elem);
            DataPanel.Children.Clear();
        }
        protected virtual void DataPanelRemoveChild(int i) {
            RaiseBeforeRemove(DataPanel.Children[i]);
            DataPanel.Children.RemoveAt(i);
        }
        protected virtual void DataPanelAddChild(UIElement child) {
            DataPanel.Children.Add(child);
            RaiseAfterAdd(child);
        }
        protected virtual void DataPanelInsertChild(int index, UIElement child) {
            DataPanel.Children.Insert(index, child);
            RaiseAfterAdd(child);
        }
        protected virtual void RaiseBeforeRemove(UIElement elem) {
            IElementPerformLayout ep = elem as IElementPerformLayout;
            if (ep == null) return;
            ep.BeforeRemove();
        }
        protected virtual void RaiseAfterAdd(UIElement elem) {
            IElementPerformLayout ep = elem as IElementPerformLayout;
            if (ep == null) return;
            ep.AfterAdd(); 
        }
        /// <summary>
        /// Walks the panel children in order and compares each one that is in the list with the
        /// next expected list element. List entries missing from the panel are skipped. A mismatch
        /// is ignored while the expected position is still 0, and the method returns true once
        /// every list entry found in the panel has been matched.
        /// </summary>
        bool IsElementsInPanelInRightOrder(List<FrameworkElement> visibleElements) {
            int visibleElementIndex = 0;
            for (int i = 0; i < DataPanel.Children.Count; i++) {
                visibleElementIndex = GetNextExistingElement(visibleElements, visibleElementIndex);
                if (visibleElementIndex >= visibleElements.Count) return true;
                FrameworkElement element = DataPanel.Children[i] as FrameworkElement;
                if (visibleElements.Contains(element)) {
                    if (element != visibleElements[visibleElementIndex] && visibleElementIndex > 0)
                        return false;
                    visibleElementIndex++;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the index of the first list element from startFrom onward that is already in the
        /// panel, or the list count if there is none.
        /// </summary>
        int GetNextExistingElement(List<FrameworkElement> visibleElements, int startFrom) {
            for (int i = startFrom; i < visibleElements.Count; i++) {
                if (DataPanel.Children.Contains(visibleElements[i])) break;
                startFrom++;
            }
            return startFrom;
        }
        /// <summary>
        /// Gets the element for the row at a visible index, either from the cache or by asking the
        /// owner to create it and then caching it. If CreateElement throws, the finally block still
        /// clears the marker and nothing is cached.
        /// </summary>
        internal protected FrameworkElement GetElement(int elementIndex) {
            if (createElementHandle != DataController.InvalidRow) return null;
            int rowHandle = GetRowHandle(elementIndex);
            if (rowHandle == DataController.InvalidRow) return null;
            FrameworkElement element = GetElementFromCache(rowHandle);
            if(element == null) {
                createElementHandle = rowHandle;
                try {
                    element = CreateElement(rowHandle);
                }
                finally {
                    createElementHandle = DataController.InvalidRow;
                }
                elementsCache.Add(rowHandle, element);
            }
            return element;
        }
        protected FrameworkElement GetElementFromCache(int elementHandle) {
            if (elementsCache.ContainsKey(elementHandle))
                return elementsCache[elementHandle];
            return null;
        }
        /// <summary>
        /// Checks the row's visible index against the range from top to top plus count minus one,
        /// so a cut-off last element still counts as visible.
        /// </summary>
        internal protected bool IsVisibleRow(int rowHandle) {
            int rowIndex = Owner.GetVisibleIndexByRowHandle(rowHandle);
            if(rowIndex < TopElementIndex || rowIndex > TopElementIndex + visibleElements.Count - 1) 
                return false;
            return true;
        }
        /// <summary>
        /// The next GetElement for this handle creates a new element. The old one stays in
        /// visibleElements and the panel until the next layout replaces it.
        /// </summary>
        internal void CacheRemove(int rowHandle) {
            elementsCache.Remove(rowHandle);
        }
    }

    /// <summary>
    /// Wraps the data controller's selection controller. shiftStartRow is the anchor for range
    /// selection: the first Shift click sets it from FocusedControllerRowIndex, and a plain or Ctrl
    /// click clears it.
    /// </summary>
    public class Selection {
        DataController dataController;
        int shiftStartRow = DataController.InvalidRow;
        public Selection(DataController dataController) { this.dataController = dataController; }
        public int Count { get { return DataController.SelectionController.Count; } }
        public void SelectAll() { DataController.SelectionController.SelectAll(); }
        public void ClearSelected() { DataController.SelectionController.Clear(); }
        public bool IsSelected(int rowHandle) { return DataController.SelectionController.GetSelected(rowHandle); }
        public void Select(int rowHandle) { DataController.SelectionController.SetSelected(rowHandle, true); }
        public void UnSelect(int rowHandle) { DataController.SelectionController.SetSelected(rowHandle, false); }
        public void InvertSelection(int rowHandle) {
            if (IsSelected(rowHandle))
                UnSelect(rowHandle);
            else
                Select(rowHandle);
        }
        protected internal void Select(int rowHandle, bool invert) {
            if(invert)
                InvertSelection(rowHandle);
            else
                Select(rowHandle);
        }
        /// <summary>
        /// Selects from the anchor row to rowHandle; the anchor may still hold the InvalidRow
        /// unset value if no Shift or Ctrl+Shift click has set it.
        /// </summary>
        protected internal void SelectRange(int rowHandle) {
          DataController.SelectionController.SelectRange(shiftStartRow, rowHandle);
        }
        protected DataController DataController { get { return dataController; } }
        /// <summary>
        /// Ctrl+Shift extends from the anchor and keeps the current selection. Ctrl toggles the row
        /// and drops the anchor. Shift replaces the selection with the range from the anchor. With
        /// no modifier, only the row is selected. Because the anchor is only set when it is unset,
        /// later Shift clicks all measure from the same row.
        /// </summary>
        protected internal void SelectRange(int rowHandle, bool ctrl, bool shift) {
            if (ctrl && shift) {
                if (shiftStartRow == DataController.InvalidRow)
                    shiftStartRow = DataController.FocusedControllerRowIndex;
                SelectRange(rowHandle);
                return;
            }
            if (ctrl) {
                shiftStartRow = DataController.InvalidRow;
                InvertSelection(rowHandle);
                return;
            }
            if (shift) {
                if (shiftStartRow == DataController.InvalidRow)
                    shiftStartRow = DataController.FocusedControllerRowIndex;
                ClearSelected();
                SelectRange(rowHandle);
                return;
            }

            shiftStartRow = DataController.InvalidRow;
            ClearSelected();
            Select(rowHandle);
        }
    }

    /// <summary>
    /// Children is the owner's full list, and ActualChildren is a copy of it without the line
    /// rectangles. Count, indexing and enumeration use the filtered copy. Add, Insert and Remove
    /// change both lists.
    /// </summary>
    public class AgStackPanelChildren : IList<UIElement> {
        IAgStackPanelChildrenOwner owner;
        List<UIElement> actualChildren;
        public AgStackPanelChildren(IAgStackPanelChildrenOwner owner) {
            this.owner = owner;
            this.actualChildren = new List<UIElement>();
        }
        protected IAgStackPanelChildrenOwner Owner { get { return owner; } }
        protected IList<UIElement> Children { get { return Owner.Children; } }
        protected IList<UIElement> ActualChildren { get { return actualChildren; } }
        /// <summary>
        /// A child counts as a line only if it is a Rectangle and the owner confirms it is one.
        /// </summary>
        protected bool IsLine(UIElement item) {
            Rectangle line = item as Rectangle;
            if(line == null) return false;
            return Owner.IsLine(line);
        }
        /// <summary>
        /// Maps an index in the filtered list to the full list through the element currently at
        /// that position. With Children [A, line, B] and ActualChildren [A, B], index 1 maps to 2.
        /// An index at or past the end maps to Children.Count, so the item is appended after any
        /// trailing lines.
        /// </summary>
        protected int GetIndex(int actualIndex) {
            if (actualIndex == 0 && ActualChildren.Count == 0) return 0;
            if (actualIndex >= ActualChildren.Count) return Children.Count;
            if (actualIndex < 0) return actualIndex;
            UIElement element = ActualChildren[actualIndex];
            return Children.IndexOf(element);
        }
        /// <summary>
        /// Rebuilds the filtered list from Children. It is needed after Children changes by other
        /// means, because the other members only mirror their own changes.
        /// </summary>
        public void Update() {
            ActualChildren.Clear();
            foreach (UIElement item in Children) {
                if(IsLine(item)) continue;
                ActualChildren.Add(item);
            }
        }
        #region IList<UIElement> Members
        public void Add(UIElement item) {
            Children.Add(item);
            ActualChildren.Add(item);
        }
        public void Clear() {
            Children.Clear();
            ActualChildren.Clear();
        }
        public bool Contains(UIElement item) {
            return ActualChildren.Contains(item);
        }

        public void CopyTo(UIElement[] array, int arrayIndex) {
            ActualChildren.CopyTo(array, arrayIndex);
        }
        public int Count { get { return ActualChildren.Count; } }
        public bool IsReadOnly { get { return Children.IsReadOnly; } }
        public bool Remove(UIElement item) {
            ActualChildren.Remove(item);
            return Children.Remove(item);
        }
        public IEnumerator<UIElement> GetEnumerator() {
            return ActualChildren.GetEnumerator();
        }
        IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return ActualChildren.GetEnumerator();
        }
        public int IndexOf(UIElement item) {
            return ActualChildren.IndexOf(item);
        }
        /// <summary>
        /// GetIndex must run before ActualChildren changes because it reads the element now at that
        /// position. The new item is placed just before that element in Children.
        /// </summary>
        public void Insert(int index, UIElement item) {
            Children.Insert(GetIndex(index), item);
            ActualChildren.Insert(index, item);
        }
        /// <summary>
        /// The same order applies here: the index is mapped while the element is still in
        /// ActualChildren.
        /// </summary>
        public void RemoveAt(int index) {
            Children.RemoveAt(GetIndex(index));
            ActualChildren.RemoveAt(index);
        }
        public UIElement this[int index]{
            get { return ActualChildren[index]; }
            set { ActualChildren[index] = value; }
        }
        #endregion
    }
}
