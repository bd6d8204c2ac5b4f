/*
 * Stacks child elements through its base panel and inserts a Rectangle separator after each one,
 * keeping the rectangles inside Children itself. Each measure pass first reconciles the separators
 * with the current element count in PrepareLines, then lets the base panel measure, then sizes
 * every separator from the element it follows in MeasureLines. Arrangement does not follow
 * Children order: GetArrangeList rebuilds it so each element is directly followed by its line, and
 * a ShowLine handler can make a single line transparent. The lines list and the cachedLines set
 * are the shared state, and cachedLines is what tells a line apart from an element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace DevExpress.Windows.Controls.Internal {
	public class AgLineStackPanel : AgStackPanel, IAgStackPanelChildrenOwner, IChildrenOwner {
		#region Dependency Properties

		public static readonly DependencyProperty ShowLinesProperty = DependencyProperty.Register("ShowLines", typeof(bool), typeof(AgLineStackPanel), new PropertyMetadata(OnPanelPropertyChanged));
		public static readonly DependencyProperty LinesFillProperty = DependencyProperty.Register("LinesFill", typeof(Brush), typeof(AgLineStackPanel), new PropertyMetadata(OnPanelPropertyChanged));
		public static readonly DependencyProperty LinesWidthProperty = DependencyProperty.Register("LinesWidth", typeof(double), typeof(AgLineStackPanel), new PropertyMetadata(OnPanelPropertyChanged));
		public static readonly DependencyProperty LinesMarginProperty = DependencyProperty.Register("LinesMargin", typeof(double), typeof(AgLineStackPanel), new PropertyMetadata(OnPanelPropertyChanged));
		public static readonly DependencyProperty RenderLastLineProperty = DependencyProperty.Register("RenderLastLine", typeof(bool), typeof(AgLineStackPanel), new PropertyMetadata(OnPanelPropertyChanged));
		public static readonly DependencyProperty StretchLinesProperty = DependencyProperty.Register("StretchsLineProperty", typeof(AgStretchLine), typeof(AgLineStackPanel), new PropertyMetadata(OnPanelPropertyChanged));

		private static void OnPanelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			if(d.IsHandlerSuspended(e.Property)) return;
			AgLineStackPanel panel = d as AgLineStackPanel;
			if(panel == null) return;
			panel.OnPanelPropertyChanged(e.Property, e.NewValue, e.OldValue);
		}
		#endregion

		public AgLineStackPanel() : this(Orientation.Vertical) { }
		public AgLineStackPanel(Orientation orientation)
			: base(orientation) {
			this.lines = new List<Rectangle>();
			this.cachedLines = new Dictionary<UIElement, bool>();
			this.elementCount = 0;
			this.children = new AgStackPanelChildren(this);

			// Defaults are a light gray brush, a line after the last element, lines stretched to
			// the panel, and a thickness of 1.
			this.SetValueNoCallback(LinesFillProperty, new SolidColorBrush(Colors.LightGray));
			this.SetValueNoCallback(RenderLastLineProperty, true);
			this.SetValueNoCallback(StretchLinesProperty, AgStretchLine.ByPanel);
			this.SetValueNoCallback(LinesWidthProperty, 1d);
		}

		public bool ShowLines {
			get { return (bool)GetValue(ShowLinesProperty); }
			set { SetValue(ShowLinesProperty, value); }
		}
		public Brush LinesFill {
			get { return (Brush)GetValue(LinesFillProperty); }
			set { SetValue(LinesFillProperty, value); }
		}
		public double LinesWidth {
			get { return (double)GetValue(LinesWidthProperty); }
			set { SetValue(LinesWidthProperty, value); }
		}
		public double LinesMargin {
			get { return (double)GetValue(LinesMarginProperty); }
			set { SetValue(LinesMarginProperty, value); }
		}
		public bool RenderLastLine {
			get { return (bool)GetValue(RenderLastLineProperty); }
			set { SetValue(RenderLastLineProperty, value); }
		}
		public AgStretchLine StretchLines {
			get { return (AgStretchLine)GetValue(StretchLinesProperty); }
			set { SetValue(StretchLinesProperty, value); }
		}
		public AgStackPanelChildren ActualChildren {
			get { return this.children; }
		}

		#region Events

		public event ShowLineEventHandler ShowLine {
			add { showLineHandler += value; }
			remove { showLineHandler -= value; }
		}

		#endregion
		#region Fields

		List<Rectangle> lines;
		int elementCount;
		/// <summary>
		/// Used as a set. Its keys are the separator rectangles from the last PrepareLines, and
		/// every value is true; IsPanelLine consults it.
		/// </summary>
		Dictionary<UIElement, bool> cachedLines;
		AgStackPanelChildren children;
		ShowLineEventHandler showLineHandler;


		#endregion
		#region Properties

		protected List<Rectangle> Lines { get { return lines; } }
		protected Dictionary<UIElement, bool> CachedLines { get { return cachedLines; } }
		protected int ElementCount { get { return elementCount; } }
		/// <summary>
		/// Example: with 3 elements this is 3 when RenderLastLine is true and 2 when it is false;
		/// with no elements it is 0 rather than -1.
		/// </summary>
		protected int LineCount {
			get {
				if(ElementCount <= 0) return 0;
				return ElementCount - (RenderLastLine ? 0 : 1);
			}
		}
		#endregion

		#region Mesurement
		protected override Size MeasureOverride(Size availableSize) {
			// PrepareLines runs first so the separators exist as children when the base measure
			// runs. MeasureLines runs after it because line lengths come from the DesiredSize and
			// ChildMaxSize that the base measure produces.
			PrepareLines();
			Size ret = base.MeasureOverride(availableSize);
			MeasureLines();
			return ret;
		}
		#endregion

		#region Arrangement
		protected override IEnumerable<UIElement> GetArrangeList() {
			// The order is rebuilt each time. Every non-line child is emitted in Children order
			// and immediately followed by its line, if it has one, wherever that Rectangle sits in
			// Children.
			if(!ShowLines) return base.GetArrangeList();
			List<UIElement> orderedElements = new List<UIElement>();
			int elementIndex = 0;
			object visibleElementAfterLine = null;
			for(int i = 0; i < Children.Count; i++) {
				if(IsPanelLine(Children[i])) continue;
				orderedElements.Add(Children[i]);
				Rectangle line = GetLineForElement(elementIndex);
				if(line != null) {
					if(showLineHandler != null) {
						int endEmpty;
						// Finds the next child that is not a separator so the handler learns which
						// element follows the line; this is null after the last element.
						for(endEmpty = i + 1; endEmpty < Children.Count; endEmpty++) {
							if(!IsPanelLine(Children[endEmpty])) break;
						}

						visibleElementAfterLine = endEmpty >= Children.Count ? null : (object)Children[endEmpty];
						ShowLineEventArgs showLineEvent = new ShowLineEventArgs(Children[i], visibleElementAfterLine);
						showLineHandler(this, showLineEvent);
						// Only opacity changes, so a hidden line still occupies its thickness in
						// the layout.
						line.Opacity = showLineEvent.ShowLine ? 1 : 0;
					}
					orderedElements.Add(line);
				}
				elementIndex++;
			}
			return orderedElements;
		}
		#endregion

		protected virtual void UpdateActualChildren() {
			ActualChildren.Update();
		}

		#region PropertyChanged
		protected virtual void OnPanelPropertyChanged(DependencyProperty dependencyProperty, object p, object p_3) {
			// Every line property routes here, so each change leads to a new measure pass through
			// PrepareLines and MeasureLines.
			this.InvalidateMeasureEx();
		}
		#endregion
		#region Lines
		protected virtual void ClearLines() {
			Lines.Clear();
			// Walks backwards so RemoveAt does not shift children that are still to be checked.
			for(int i = Children.Count - 1; i >= 0; i--) {
				if(IsPanelLine(Children[i])) Children.RemoveAt(i);
			}
			CachedLines.Clear();
		}
		protected virtual void PrepareLines() {
			Lines.Clear();
			// Lines is rebuilt from the children recognised through CachedLines from the previous
			// pass, in their Children order.
			Lines.AddRange(GetExistingLines());
			// Taken before AddLines puts new rectangles into Children, so it counts elements only;
			// for example, 4 elements and 3 existing lines give 7 children and elementCount 4.
			elementCount = Children.Count - Lines.Count;
			AddLines();
			RemoveLines();
			// Lines beyond LineCount are collapsed, not removed. If 4 elements drop to 3 with
			// RenderLastLine true, all 4 lines remain, but only the first 3 stay visible.
			HideShowLines();
			// Runs last, so rectangles created in AddLines are recognised by IsPanelLine only from
			// this point on.
			UpdateCachedLines();
		}
		protected virtual Rectangle CreateLine() {
			Rectangle rect = new Rectangle();
			rect.Fill = LinesFill;
			return rect;
		}
		protected virtual bool IsPanelLine(UIElement element) {
			return CachedLines.ContainsKey(element);
		}
		/// <summary>
		/// Line i is sized from the i-th entry of ActualChildren, which is refreshed first; a line
		/// whose entry is not a FrameworkElement keeps its previous size.
		/// </summary>
		protected void MeasureLines() {
			if(!ShowLines) return;
			UpdateActualChildren();
			for(int i = 0; i < LineCount; i++) {
				FrameworkElement ele = GetElementForLine(i);
				if(ele == null) continue;
				SetLineWidth(Lines[i], i);
			}
		}
		#endregion

		#region InnerMethods
		/// <summary>
		/// Separators are left out of ChildMaxSize, so with ByPanel a line's length depends only on
		/// the elements and not on earlier lines.
		/// </summary>
		protected override void CalcChildMaxSize(UIElement child, Size desiredSize) {
			if(IsPanelLine(child)) return;
			base.CalcChildMaxSize(child, desiredSize);
		}
		void AddLines() {
			if(!ShowLines) return;
			for(int i = Lines.Count; i < LineCount; i++) {
				Rectangle rect = CreateLine();
				Lines.Add(rect);
				Children.Add(rect);
			}
		}
		void RemoveLines() {
			// With ShowLines off, every line leaves Children and Lines is emptied; AddLines
			// creates a fresh set once it is switched back on.
			if(ShowLines) return;
			for(int i = 0; i < Lines.Count; i++) {
				Children.Remove(Lines[i]);
			}
			Lines.Clear();
		}
		void HideShowLines() {
			if(!ShowLines) return;
			for(int i = 0; i < Lines.Count; i++) {
				if(i < LineCount) MakeLineVisible(Lines[i]);
				else MakeLineInvisible(Lines[i]);
			}
		}
		void UpdateCachedLines() {
			CachedLines.Clear();
			for(int i = 0; i < Lines.Count; i++) {
				CachedLines.Add(Lines[i], true);
			}
		}
		internal FrameworkElement GetElementForLine(int lineIndex) {
			return ActualChildren[lineIndex] as FrameworkElement;
		}
		Rectangle GetLineForElement(int elementIndex) {
			if(elementIndex < 0 || elementIndex >= LineCount) return null;
			return Lines[elementIndex];
		}
		void MakeLineVisible(FrameworkElement line) {
			line.Visibility = Visibility.Visible;
			SetLineVisibility(line, LinesWidth);
		}
		void MakeLineInvisible(FrameworkElement line) {
			line.Visibility = Visibility.Collapsed;
			SetLineVisibility(line, 0);
		}
		void SetLineVisibility(FrameworkElement line, double lineWidth) {
			if(IsVertical) line.Height = lineWidth;
			else line.Width = lineWidth;
		}
		void SetLineWidth(FrameworkElement line, int lineIndex) {
			Size size = GetLineSize(lineIndex);
			Thickness margins = GetLineMargines(lineIndex);

			// The length is the size minus the side margins, clamped at 0; for example, a width of
			// 200 with margins 5 and 5 gives 190, and margins wider than the size give 0.
			if(IsVertical) {
				double width = size.Width - margins.Left - margins.Right;
				line.Width = width > 0 ? width : 0;
				line.Margin = new Thickness(margins.Left, 0, margins.Right, 0);
			} else {
				double height = size.Height - margins.Top - margins.Bottom;
				line.Height = height > 0 ? height : 0;
				line.Margin = new Thickness(0, margins.Top, 0, margins.Bottom);
			}

		}
		Size GetLineSize(int lineIndex) {
			if(StretchLines == AgStretchLine.ByPanel) return ChildMaxSize;
			FrameworkElement element = GetElementForLine(lineIndex);
			Size size = element.DesiredSize;
			if(StretchLines == AgStretchLine.ByPreviousAndNextElements && lineIndex + 1 < ActualChildren.Count) {
				FrameworkElement nextElement = GetElementForLine(lineIndex + 1);
				size.Width = Math.Max(size.Width, nextElement.DesiredSize.Width);
				size.Height = Math.Max(size.Height, nextElement.DesiredSize.Height);
			}
			return size;
		}
		Thickness GetLineMargines(int lineIndex) {
			if(StretchLines == AgStretchLine.ByPanel) return new Thickness(LinesMargin, LinesMargin, LinesMargin, LinesMargin);
			FrameworkElement element = GetElementForLine(lineIndex);
			Thickness margins = element.Margin;
			// Each side takes the smaller of the two margins; for example, left margins of 4 and
			// 10 give 4.
			if(StretchLines == AgStretchLine.ByPreviousAndNextElements && lineIndex + 1 < ActualChildren.Count) {
				FrameworkElement nextElement = GetElementForLine(lineIndex + 1);
				margins.Left = Math.Min(margins.Left, nextElement.Margin.Left);
				margins.Top = Math.Min(margins.Top, nextElement.Margin.Top);
				margins.Right = Math.Min(margins.Right, nextElement.Margin.Right);
				margins.Bottom = Math.Min(margins.Bottom, nextElement.Margin.Bottom);
			}
			return margins;
		}
		List<Rectangle> GetExistingLines() {
			List<Rectangle> res = new List<Rectangle>();
			foreach(UIElement child in Children) {
				if(!IsPanelLine(child)) continue;
				res.Add(child as Rectangle);
			}
			return res;
		}

		#endregion
		#region IAgStackPanelChildrenOwner Members

		UIElementCollection IAgStackPanelChildrenOwner.Children {
			get { return this.Children; }
		}

		/// <summary>
		/// Checks the lines list rather than CachedLines, so during PrepareLines a newly added
		/// rectangle already counts here before IsPanelLine sees it.
		/// </summary>
		bool IAgStackPanelChildrenOwner.IsLine(Rectangle rect) {
			return lines.Contains(rect);
		}

		#endregion

		#region IChildrenOwner Members

		/// <summary>
		/// Hands callers ActualChildren, the view the line sizing indexes by line number, rather
		/// than the raw Children that also hold the separators.
		/// </summary>
		IList<UIElement> IChildrenOwner.Children {
			get { return this.ActualChildren; }
		}

		void IChildrenOwner.UpdateChildren() {
			UpdateActualChildren();
		}

		#endregion
	}
}
