/*
 * Declares the contracts and shared vocabulary of the grid's parts. These are stack panels and
 * their child views, auto-width columns, drag and drop targets, column, row, summary and total
 * owners, and the data controller's visual client, along with the state enums and event handler
 * delegates they pass around. Nothing here runs: every type is an interface, enum or delegate.
 * Within this document, AgLineStackPanel implements IAgStackPanelChildrenOwner and IChildrenOwner,
 * and NullChildrenOwner implements IChildrenOwner for a plain panel.
 */
using System;
using System.Collections.Generic;
using DevExpress.Windows.Controls.Internal;

namespace DevExpress.Windows.Controls.Internal {
	/// <summary>
	/// Gives a helper the panel's raw child collection together with a test for which Rectangle
	/// children are separator lines; AgLineStackPanel answers IsLine from its own list of line
	/// rectangles.
	/// </summary>
	public interface IAgStackPanelChildrenOwner {
		System.Windows.Controls.UIElementCollection Children { get; }
		bool IsLine(System.Windows.Shapes.Rectangle rect);
	}
	/// <summary>
	/// Describes a set of columns to fit into a total Width; GetColumn is indexed from 0 to
	/// ColumnCount - 1, and the computed widths are handed back in a single SetColumnsWidthOnResize
	/// call, keyed by column.
	/// </summary>
	public interface IColumnsAutoWidth {
		int ColumnCount { get; }
		int Width { get; }
		IColumnAutoWidth GetColumn(int index);
		void SetColumnsWidthOnResize(Dictionary<IColumnAutoWidth, int> newColumnsWidth);
	}
	/// <summary>
	/// ActualWidth is the only settable member, so a width fitter can change the shown width while
	/// Width, MinWidth and FixedWidth stay read-only inputs.
	/// </summary>
	public interface IColumnAutoWidth {
		int ActualWidth { get; set; }
		bool FixedWidth { get; }
		int MinWidth { get; }
		int Width { get; }
	}
	/// <summary>
	/// Exposes a child list that can differ from a panel's raw Children: AgLineStackPanel returns
	/// its ActualChildren view and refreshes it in UpdateChildren, while NullChildrenOwner returns
	/// the panel's own Children and does nothing on update.
	/// </summary>
	public interface IChildrenOwner {
		IList<System.Windows.UIElement> Children { get; }
		void UpdateChildren();
	}
}

namespace DevExpress.Windows.Controls {
	public enum AgDataGridCellState {
		Normal,
		Focused,
		FocusedRow,
		Editing
	}
	public enum AgDataGridRowState {
		Normal,
		AlternativeNormal,
		MouseOver,
		Focused,
		Selected
	}
	public enum AgDataGridRowType {
		Data,
		Group
	}
	public enum AgDataGridColumnHeaderState {
		Normal,
		MouseOver,
		Pressed
	}
}
namespace DevExpress.Windows.Controls.Internal {
	#region IDragableObject
	public interface IDragableObject {
		System.Windows.FrameworkElement CreateDragShape();
	}
	#endregion
	#region IDropableObject
	public interface IDropableObject {
		bool CanAccept();
		bool CanAccept(IDragableObject dragObject, System.Windows.Point position);
		System.Windows.Rect GetThumbRect(System.Windows.Point position);
		void AcceptDrag(IDragableObject dragObject, System.Windows.Point position);
		System.Windows.FrameworkElement GetThumbObject();
	}
	#endregion
	#region IScrollOnDragging
	public interface IScrollOnDragging {
		bool IsInScrollArea(System.Windows.Point position);
		void DoScroll();
	}
	#endregion
}
namespace DevExpress.Windows.Controls {
	#region IFrameworkElement
	/// <summary>
	/// Declared without an access modifier, so unlike the interfaces around it this one is internal
	/// to the assembly.
	/// </summary>
	interface IFrameworkElement {
		System.Windows.Size Measure(System.Windows.Size availableSize);
		void InvalidateMeasureEx();
	}
	#endregion
}
namespace DevExpress.Windows.Controls {
	public delegate void PreviewStatusEventHandler(object sender, PreviewStatusEventArgs e);
	public delegate void MouseWheelEventHandler(object sender, MouseWheelHandlerEventArgs e);
	public delegate void NewDataRowEventHandler(object sender, NewDataRowEventArgs e);

	/// <summary>
	/// Callback surface a column uses to reach its owning grid: sorting and grouping requests,
	/// width and visibility notifications, header styles and drag arrows, summary lists looked up
	/// by field name, and editor activation. SortBy is overloaded to take either a sort position or
	/// a sort order.
	/// </summary>
	public interface IAgDataGridColumnOwner {
		void SortBy(AgDataGridColumn column, int sortIndex);
		void SortBy(AgDataGridColumn column, DevExpress.Windows.Data.ColumnSortOrder sortOrder);
		void GroupBy(AgDataGridColumn column, int groupIndex);
		void Ungroup(AgDataGridColumn column, int newVisibleIndex);
		void ChangeSortOnClick(AgDataGridColumn column);
		int ColumnIndexOf(AgDataGridColumn column);
		void OnColumnWidthChanged(AgDataGridColumn column);
		void OnColumnVisibilityChanged(AgDataGridColumn column);
		bool IsInsideHeaderPanel(double x);
		double ColumnIndent(AgDataGridColumn column);
		double GetColumnHeaderWidth(AgDataGridColumn column);
		void ChangeColumnWidthOnResize(AgDataGridColumn column, double newWidth);
		void OnColumnCellStyleChanged(AgDataGridColumn column);
		void OnColumnCellDisplayTemplateChanged(AgDataGridColumn column);
		System.Windows.Controls.Canvas Surface { get; }
		List<DevExpress.Windows.Data.SummaryItemType> GetTotalList(string fieldName);
		void SetTotalList(string FieldName, List<DevExpress.Windows.Data.SummaryItemType> value);
		List<DevExpress.Windows.Data.SummaryItemType> GetUnavailableSummaryList(AgDataGridColumn column);
		bool ColumnsAutoWidth { get; set; }
		System.Windows.Style GetColumnHeaderStyle(AgDataGridColumnHeaderState state);
		System.Windows.FrameworkElement DragArrows { get; }
		bool IsSortingAllowed(AgDataGridColumn column);
		void ActivateEditor(AgDataGridColumn column, int rowHandle, object value);
		bool IsEditorShown { get; }
		bool AllowColumnSorting { get; }
		bool AllowColumnGrouping { get; }
		bool AllowColumnResizing { get; }
		bool AllowColumnMoving { get; }
		bool AllowEditing { get; }
		void EndEdit();
		bool CanStartEdit { get; }
	}

	public interface IAgDataGridRowOwner {
		DevExpress.Windows.Controls.Internal.PanelColumnElementsBuilderBase CreateElementsBuilder(AgDataGridRow row, System.Windows.Controls.Panel cellsPanel);
		/// <summary>
		/// The ref parameter lets the implementation read the caller's cached cell data and replace
		/// it, so the cache passed in may come back as a different object.
		/// </summary>
		AgDataGridCellData GetCellValue(int rowHandle, string columnName, ref AgDataGridCellData cachedCellValue);
		object GetPreviewValue(int rowHandle);
		bool IsPreviewRow(int handle);
		bool IsPreviewAnimationBlocked { get; }
		System.Windows.DataTemplate GetPreviewTemplate();
		int GetLevel(int rowHandle);
		bool IsFocused(int rowHandle);
		bool IsMouseOver(int rowHandle);
		bool IsRowExpanded(int rowHandle);
		void ChangeExpandState(int rowHandle);
		bool IsSelected(int rowHandle);
		void OnPreviewApplyTemplate();
		double DataPanelWidth { get; }
		AgDataGridColumn FocusedColumn { get; }
		bool ChangeOddRowsAppearance { get; }
		DataPreviewVisibility PreviewVisibility { get; set; }
		void RaisePreviewEvents(int newRow, int oldRow);
		void UpdateVerticalScrollBar();
		void ApplyCellStyle(AgDataGridCell cell);
		bool IsEditorShown { get; }
	}

	public interface IAgDataGridSummaryOwner {
		void OnSummaryItemChanged();
	}

	public interface IAgDataGridTotalCellOwner {
		System.Windows.Controls.Canvas Surface { get; }
		List<DevExpress.Windows.Data.SummaryItemType> SummaryList { get; set; }
		List<DevExpress.Windows.Data.SummaryItemType> UnavailableList { get; }
	}

	public interface IAgDataGridTotalSelectionOwner {
		void EndTotalSelection(AgDataGridTotalSelection totalSelection);
	}
}
namespace DevExpress.Windows.Controls {
	public delegate void TemplateColumnValueEditingEventHandler(object sender, EditingEventArgs e);
	public interface IGroupPanelDropElementOwner {
		void AcceptDragHeader(DevExpress.Windows.Controls.Internal.IDragableObject dragObject);
		int GroupedColumnCount { get; }
		double DefaultGroupPanelWidth { get; }
		System.Windows.FrameworkElement DragArrows { get; }
	}
}
namespace DevExpress.Windows.Controls.Internal {
	/// <summary>
	/// Lets an elements container map between row handles and visible indices, validate handles,
	/// create the element for an index and read panel sizes; DataPanel is typed as IChildrenOwner,
	/// so a line panel or a NullChildrenOwner can both fill it.
	/// </summary>
	public interface IElementsContainerOwner {
		int DataRowCount { get; } 
		IChildrenOwner DataPanel { get; }
		double PanelHeight { get; }
		double PanelWidth { get; }
		int GetRowHandleByVisibleIndex(int index);
		int GetVisibleIndexByRowHandle(int handle);
		int MoveNextRow(int row, int diff);
		bool IsHandleValid(int handle);
		double GetLinesWidth { get; }
		System.Windows.FrameworkElement CreateElement(int index);
		double DefaultElementHeight { get; }
		void SetFocusedElementHeight();
	}
	public interface IElementPerformLayout {
		void PerformVisualLayout();
		double HeightAfterAnimation { get; }
		System.Windows.Size Measure(System.Windows.Size availableSize);
		void BeforeRemove();
		void AfterAdd();
	}
	#region IResizableObject
	public interface IResizableObject {
		double Size { get; set; }
		double MinSize { get; }
		double MaxSize { get; }
	}
	#endregion
}
namespace DevExpress.Windows.Controls {
	public enum CodeLanguage {
		Plain,
		XAML,
		CS
	}
	public enum DataGridSelectionMode {
		None,
		MultiSelection
	}
	public enum DataPreviewVisibility {
		Collapsed,
		ForFocusedRow,
		ForAllRows
	}
	/// <summary>
	/// Default is declared first, so an unset DefaultBoolean field or default(DefaultBoolean) reads
	/// as Default rather than False.
	/// </summary>
	public enum DefaultBoolean {
		Default,
		False,
		True
	}
}
namespace DevExpress.Windows.Data {
	/// <summary>
	/// Calls the data controller makes into the visual layer; RowDeleting, RowEditing and
	/// FocusedRowChanging return bool so the client answers before the action, and their paired
	/// calls report after it.
	/// </summary>
	public interface IDataControllerVisualClient
	{
		void OnDataSourceChanging();
		void UpdateLayout();
		void OnBeforeRefresh();

		bool RowDeleting(int listSourceRow);
		void RowDeleted(int listSourceRow);
		object CalcCustomSummary(object sender, CustomSummaryEventArgs summaryCalculateArgs);
		bool IsCustomSummaryExists(DevExpress.Windows.Data.Helpers.GroupRowInfo groupRow, SummaryItem summaryItem);
		bool RowEditing(int controllerRow);
		void RowEdited(int controllerRow, Dictionary<DataColumn, object> savedValues, bool cancel);
		void SelectionChanged(SelectionChangedEventArgs e);
		bool FocusedRowChanging(int oldControllerRow, int newControllerRow);
		void FocusedRowChanged(int oldControllerRow, int newControllerRow);
	}
	/// <summary>
	/// None is declared last, so default(SummaryItemType) and any unset field of this type hold
	/// Sum, not None.
	/// </summary>
	public enum SummaryItemType
	{
		Sum,
		Min,
		Max,
		Count,
		Average,
		Custom,
		None
	}
	/// <summary>
	/// None is declared first, so an unset ColumnSortOrder means no sorting.
	/// </summary>
	public enum ColumnSortOrder {
		None,
		Ascending,
		Descending
	}
}
namespace DevExpress.Windows.Data {
	public delegate void RowDeletingEventHandler(object sender, RowDeletingEventArgs e);
	public delegate void RowDeletedEventHandler(object sender, RowDeletedEventArgs e);

	public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
	public delegate void CustomSummaryExistEventHandler(object sender, CustomSummaryExistEventArgs e);
	/// <summary>
	/// Defines stage of calculation.
	/// </summary>
	public enum CustomSummaryProcess {
		/// <summary>
		/// The common values of calculation process.
		/// </summary>
		Start,
		/// <summary>
		/// Sets during the values calculation process.
		/// </summary>
		Calculate,
		/// <summary>
		/// Sets at the calculation end.
		/// </summary>
		Finalize
	}

	public delegate void RowEditingEventHandler(object sender, RowEditingEventArgs e);
	public delegate void RowEditedEventHandler(object sender, RowEditedEventArgs e);

	public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
	public delegate void FocusedRowChangingEventHandler(object sender, FocusedRowChangingEventArgs e);
	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
}
namespace DevExpress.Windows.Controls {
	public enum ImageSourceKind {
		Data,
		Uri
	}
	public enum LexemType {
		Error,
		Block,
		Symbol,
		Object,
		Property,
		Value,
		Space,
		LineBreak,
		Complex,
		Comment,
		PlainText,
		String,
		KeyWord,
	}
}
namespace DevExpress.Windows.Controls {
	public delegate void MouseOverRowEventHandler(object sender, MouseOverRowEventArgs e);
	public delegate void ShowLineEventHandler(object sender, ShowLineEventArgs e);
	public delegate void PrepareCellDisplayElementEventHandler(object sender, PrepareCellDisplayElementEventArgs e);
}
namespace DevExpress.Windows.Controls.Internal {
	/// <summary>
	/// Chooses how AgLineStackPanel sizes each separator. ByPanel uses the largest child size and
	/// LinesMargin on every side. ByPreviousElement uses the desired size and margin of the element
	/// before the line. ByPreviousAndNextElements also folds in the element after it, taking the
	/// larger size and the smaller margin, when such an element exists.
	/// </summary>
	public enum AgStretchLine {
		ByPreviousElement,
		ByPreviousAndNextElements,
		ByPanel
	}
}
