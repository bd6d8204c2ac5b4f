/*
 * Maps the rows of a bound list or enumerable to sorted, grouped, focusable grid rows and computes
 * their summaries. A refresh rebuilds a controller-to-list index mapping by sorting, scans it into
 * nested group records, turns expanded groups into a visible-row list and then recalculates group
 * and total summaries. Callers address rows by controller handle, visible index or list index, and
 * the conversion methods translate between them. A visual client is asked before focus changes,
 * edits and deletions and is told afterwards, and an edit snapshots the focused row so it can be
 * rolled back. Changes to the sort or summary collections trigger a refresh or a recalculation,
 * and BeginUpdate/EndUpdate batch them into one refresh.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using SummaryItemUI = DevExpress.Windows.Data.SummaryItem;
using DevExpress.Windows.Data.Helpers;
using System.Collections.Specialized;
namespace DevExpress.Windows.Data {
	public class DataController {
		/// <summary>
		/// Sentinel handle returned by lookups that find no row; IsValidControllerRowHandle rejects
		/// it before any other check.
		/// </summary>
		public const int InvalidRow = -0x7fffffff;
		DataHelperBase helper;
		object dataSource;
		DataColumnSortInfoCollection sortInfo;
		ListSourceRowIndexCollection controllerRowIndexes;
		VisibleIndexCollection visibleRowIndexes;
		ValueComparer comparer;
		GroupRowInfoCollection groupInfo;
		IDataControllerVisualClient visualClient;
		EditingRowInfo editingInfo;
		SummaryItemCollection totalSummary;
		SummaryItemCollection groupSummary;
		GroupRowsKeeper groupRowsKeeper;
		/// <summary>
		/// Nesting depth of BeginUpdate calls; DoRefresh does nothing while it is above zero.
		/// </summary>
		int updateCount;
		protected internal EditingRowInfo EditingInfo { get { return editingInfo; } }
		#region Focused Row
		/// <summary>
		/// Raw stored handle; the public property hides it behind InvalidRow when no rows are
		/// visible and validates every assignment.
		/// </summary>
		int focusedControllerRowIndex;
		public int FocusedRowVisibleIndex {
			get { return GetVisibleIndex(FocusedControllerRowIndex);}
			// Clamps into the visible range before converting: with 5 visible rows, 9 becomes 4
			// and -3 becomes 0. With no rows the conversion yields InvalidRow, which the handle
			// setter treats as invalid.
			set {
				if(value >= VisibleRowCount) value = VisibleRowCount - 1;
				if(value < 0) value = 0;
				FocusedControllerRowIndex = GetControllerRowHandle(value);
			}
		}
		public int FocusedControllerRowIndex {
			get { 
				if(VisibleListSourceRowCount == 0) return InvalidRow;
				return focusedControllerRowIndex; 
			}
			set {
				// An invalid handle keeps the current focus if that is still valid, otherwise it
				// falls back to the first visible row; CheckFocusedControllerRow relies on this to
				// repair focus after a refresh.
				if(!IsValidControllerRowHandle(value)) {
					if(IsValidControllerRowHandle(focusedControllerRowIndex)) return;
					value = GetControllerRowHandle(0);
				}
				if(FocusedControllerRowIndex == value) return;
				// The client may veto the move; the stored value changes only after approval, and
				// the old value is kept for the changed notification.
				if(!OnFocusedControllerRowIndexChanging(FocusedControllerRowIndex, value)) return;
				int oldFocusedRow = focusedControllerRowIndex;
				focusedControllerRowIndex = value;
				OnFocusedControllerRowIndexChanged(oldFocusedRow, value);
			}
		}
		protected virtual void OnFocusedControllerRowIndexChanged(int oldControllerRowIndex, int newControllerRowIndex) {
			VisualClient.FocusedRowChanged(oldControllerRowIndex, newControllerRowIndex);
		}
		protected virtual bool OnFocusedControllerRowIndexChanging(int oldControllerRowIndex, int newControllerRowIndex) {
			bool result = VisualClient.FocusedRowChanging(oldControllerRowIndex, newControllerRowIndex);
			// An approved focus move discards any pending edit, so the old row's saved values are
			// written back before focus leaves it.
			if(result) CancelEdit();
			return result;
		}
		#endregion
		protected GroupRowsKeeper GroupRowsKeeper { get { return groupRowsKeeper; } }
		CustomSummaryEventArgs summaryCalculateArgs;
		/// <summary>
		/// One args object is created on first use and reused by every summary calculation; each
		/// phase sets it up again.
		/// </summary>
		protected internal CustomSummaryEventArgs SummaryCalculateArgs {
			get {
				if(summaryCalculateArgs == null)
					summaryCalculateArgs = new CustomSummaryEventArgs(this);
				return summaryCalculateArgs; 
			}
		}
		protected internal DataHelperBase Helper {
			get { 
				// Created on first use from the current DataSource; OnDataSourceChanged clears it
				// so the next access binds to the new source.
				if(helper == null) helper = CreateDataHelper();
				return helper; 
			}
		}
		public virtual object DataSource {
			get { return dataSource; }
			set {
				// Assigning the same instance is ignored, so the helper is not rebuilt and no
				// refresh runs.
				if(dataSource == value) return;
				dataSource = value;
				OnDataSourceChanged();
			}
		}
		public IDataControllerVisualClient VisualClient {
			get { return visualClient; }
			set {
				if(value == visualClient) return;
				// A null client is replaced by a no-op client, so the many VisualClient calls need
				// no null checks.
				if(value == null) value = new NullVisualClient();
				visualClient = value;
			}
		}
		public virtual DataColumnCollection Columns {
			get { return Helper.Columns; }
		}
		public DataColumnSortInfoCollection SortInfo { get { return sortInfo; } }
		public SummaryItemCollection TotalSummary { get { return totalSummary; } }
		public SummaryItemCollection GroupSummary { get { return groupSummary; } }
		public bool IsSorted { get { return SortInfo.Count > 0; } }
		public bool IsGrouped { get { return SortInfo.GroupCount > 0; } } 
		protected ValueComparer Comparer { get { return comparer; } }
		public GroupRowInfoCollection GroupInfo { get { return groupInfo; } }
		protected ListSourceRowIndexCollection ControllerRowIndexes { get { return controllerRowIndexes; } }
		protected VisibleIndexCollection VisibleRowIndexes { get { return visibleRowIndexes; } }
		public int VisibleRowCount {
			get {
				// When grouped, the count comes from the built visible list, which holds group
				// rows and the data rows of expanded groups.
				if(IsGrouped) return VisibleRowIndexes.Count;
				return VisibleListSourceRowCount;
			}
		}
		public virtual int ListSourceRowCount { get { return Helper.RowCount; } }
		public virtual int VisibleListSourceRowCount {
			get { 
				// With no mapping built, as when nothing is sorted, controller rows match list
				// rows one to one, so the full list count applies.
				if(!ControllerRowIndexes.IsEmpty) return controllerRowIndexes.Count;
				return ListSourceRowCount; 
			}
		}
		public virtual object GetListSourceRow(int listIndex) {
			return Helper.GetRow(listIndex);
		}
		public virtual object GetListSourceRowValue(int listIndex, int columnIndex) {
			// An out-of-range column index yields null.
			if(columnIndex < 0 || columnIndex >= Columns.Count) return null;
			return GetListSourceRowValue(listIndex, Columns[columnIndex]);
		}
		public virtual bool IsAllowEditing { get { return IsAllowRowEditing(FocusedControllerRowIndex); } }
		public virtual bool IsAllowSorting(string columnName) { return IsAllowSorting(Columns[columnName]); }
		public virtual bool IsAllowSorting(DataColumn column) {
			if(column == null) return false;
			// Array-typed columns cannot be sorted; a missing column also returns false.
			if(column.Type.IsArray) return false;
			return true;
		}
		public virtual bool IsAllowRowEditing(int controllerRow) {
			return IsValidControllerRowHandle(controllerRow) && !IsGroupRowHandle(controllerRow) && VisualClient.RowEditing(controllerRow);
		}
		public virtual bool BeginEdit() {
			if(!IsAllowRowEditing(FocusedControllerRowIndex)) return false;
			// An edit already in progress counts as success without a new snapshot, so the
			// original pre-edit values stay saved.
			if(IsEditing) return true;
			// The snapshot is null when the handle maps to no valid list index, which leaves the
			// controller not editing.
			editingInfo = SaveRowValues(FocusedControllerRowIndex);
			return editingInfo != null;
		}
		public virtual bool IsEditing { get { return editingInfo != null; } }
		public virtual void CancelEdit() {
			if(!IsEditing) return;
			// The client is told of the cancel before the saved values are put back.
			VisualClient.RowEdited(FocusedControllerRowIndex, editingInfo.SavedValues, true);
			RestoreValues(editingInfo);
			editingInfo = null;
		}
		protected virtual EditingRowInfo SaveRowValues(int controllerRow) {
			int listIndex = GetListSourceRowIndex(controllerRow);
			if(!Helper.IsValidListIndex(listIndex)) return null;
			EditingRowInfo info = new EditingRowInfo(controllerRow, listIndex, GetListSourceRow(listIndex));
			// Read-only columns are left out because RestoreValues writes every saved entry back.
			foreach(DataColumn column in Columns) {
				if(!column.ReadOnly)
					info.SavedValues.Add(column, GetListSourceRowValue(listIndex, column));
			}
			return info;
		}
		protected virtual void RestoreValues(EditingRowInfo editingInfo) {
			if(editingInfo == null) return;
			foreach(KeyValuePair<DataColumn, object> pair in editingInfo.SavedValues) {
				// A column whose write throws is skipped, and the remaining columns are still
				// restored.
				try {
					pair.Key.SetValue(editingInfo.ListIndex, editingInfo.EditingRow, pair.Value);
				} catch { }
			}
		}
		public virtual void EndEdit() {
			if(!IsEditing) return;
			// Committing only notifies the client and drops the snapshot; the values already
			// written stay in the row.
			VisualClient.RowEdited(FocusedControllerRowIndex, editingInfo.SavedValues, false);
			editingInfo = null;
		}
		public virtual void DeleteRow(int controllerRow) {
			// Group handles and invalid handles are ignored; only data rows map to a list row that
			// can be deleted.
			if(!IsDataRowHandle(controllerRow)) return;
			Helper.DeleteRow(GetListSourceRowIndex(controllerRow));
		}
		public virtual void SetRowValue(int controllerRow, DataColumn column, object value) {
			SetListSourceRowValue(GetListSourceRowIndex(controllerRow), column, value);
		}
		public virtual void SetRowValueWithConversion(DataColumn column, object value) {
			// Targets the focused row and converts the value through the column before writing it.
			SetListSourceRowValue(GetListSourceRowIndex(FocusedControllerRowIndex), column, column.ConvertValue(value));
		}
		public virtual void SetListSourceRowValue(int listIndex, DataColumn column, object value) {
			if(column == null) return;
			Helper.SetRowValue(listIndex, column, value);
		}
		public virtual object GetListSourceRowValue(int listIndex, string columnName) {
			return Helper.GetRowValue(listIndex, Columns[columnName]);
		}
		public virtual object GetListSourceRowValue(int listIndex, DataColumn column) {
			if(column == null) return null;
			return Helper.GetRowValue(listIndex, column);
		}
		public virtual object GetRowValue(int controllerRow) {
			return GetListSourceRow(GetListSourceRowIndex(controllerRow));
		}
		public virtual object GetRowValue(int controllerRow, DataColumn column) {
			return GetListSourceRowValue(GetListSourceRowIndex(controllerRow), column);
		}
		public virtual object GetRowValue(int controllerRow, string columnName) {
			return GetListSourceRowValue(GetListSourceRowIndex(controllerRow), columnName);
		}
		public object GetVisibleRowValue(int visibleIndex, string columnName) {
			return GetRowValue(GetControllerRowHandle(visibleIndex), columnName);
		}
		public object GetGroupRowValue(int controllerRow) {
			GroupRowInfo info = GroupInfo.GetGroupRowInfoByControllerRowHandle(controllerRow);
			if(info == null) return null;
			return GetGroupRowValue(info);
		}
		public virtual object GetGroupRowValue(GroupRowInfo group) {
			// Level n groups are keyed by the nth sort entry, and the value is read from the
			// group's first child row, which shares it with the group's other rows; with too few
			// grouping entries the result is null.
			if(sortInfo.GroupCount < group.Level + 1) return null;
			return GetRowValue(group.ChildControllerRow, SortInfo[group.Level].Column);
		}
		public int MoveNextRow(int controllerRow, int diff) {
			if(!IsValidControllerRowHandle(controllerRow)) return InvalidRow;
			int index = GetVisibleIndex(controllerRow);
			// The result is clamped to the visible range: visible index 2 with diff -5 gives index
			// 0.
			index += diff;
			if(index < 0) index = 0;
			if(index >= VisibleRowCount) index = VisibleRowCount - 1;
			return GetControllerRowHandle(index);
		}
		public int GetControllerRowLevel(int controllerRow) {
			if(!IsValidControllerRowHandle(controllerRow)) return -1;
			// Invalid handles report -1, and without grouping every row is at level 0.
			if(!IsGrouped) return 0;
			return GroupInfo.GetControllerRowLevel(controllerRow);
		}
		public virtual int GetControllerRow(int listSourceRow) {
			int cr = ControllerRowIndexes.GetControllerIndex(listSourceRow);
			if(cr >= 0) return cr;
			return InvalidRow;
		}
		public int GetControllerRowHandle(int visibleIndex) {
			if(visibleIndex < 0 || visibleIndex >= VisibleRowCount) return InvalidRow;
			// Without grouping, the visible index and the controller handle are the same number.
			if(!IsGrouped) return visibleIndex;
			return VisibleRowIndexes[visibleIndex];
		}
		public int GetVisibleIndex(int controllerRow) {
			if(!IsValidControllerRowHandle(controllerRow)) return InvalidRow;
			if(!IsGrouped) return controllerRow;
			int index = VisibleRowIndexes.IndexOf(controllerRow);
			if(index >= 0) return index;
			return InvalidRow;
		}
		public virtual bool IsValidControllerRowHandle(int controllerRow) {
			if(controllerRow == InvalidRow) return false;
			// A group handle is valid only if a group record exists for it; a data handle must be
			// below the visible data row count.
			if(IsGroupRowHandle(controllerRow)) return GroupInfo.GetGroupRowInfoByHandle(controllerRow) != null;
			return controllerRow < VisibleListSourceRowCount;
		}
		public virtual bool IsGroupRowHandle(int controllerRow) { return GroupRowInfo.IsGroupRowHandle(controllerRow); }
		public virtual bool IsDataRowHandle(int controllerRow) { return IsValidControllerRowHandle(controllerRow) && !IsGroupRowHandle(controllerRow); }
		protected void CheckFocusedControllerRow() {
			// Self-assignment runs the setter's validation, moving focus to a valid row after the
			// row set has changed.
			FocusedControllerRowIndex = FocusedControllerRowIndex;
		}
		#region Collections Changed
		protected virtual void OnSortInfoCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			DoRefresh();
		}
		protected virtual void OnTotalSummaryCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			// Removing an item leaves the other items' values as they were, so only the layout is
			// updated.
			if(e.Action != NotifyCollectionChangedAction.Remove)
				CalculateTotalSummary();
			VisualClientUpdateLayout();
		}
		protected virtual void OnGroupSummaryCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			if(e.Action != NotifyCollectionChangedAction.Remove)
				CalculateGroupSummary();
			VisualClientUpdateLayout();
		}
		#endregion
		protected virtual void VisualClientUpdateLayout() {
			VisualClient.UpdateLayout();
		}
		public void BeginUpdate() {
			updateCount++;
		}
		public void EndUpdate() {
			// Only the outermost EndUpdate refreshes: after two BeginUpdate calls, the second
			// EndUpdate runs the single refresh. CancelUpdate leaves one level without refreshing.
			CancelUpdate();
			if(updateCount == 0) DoRefresh();
		}
		public void CancelUpdate() {
			if(updateCount <= 0) return;
			updateCount--;
		}
		protected bool IsUpdating { get { return updateCount > 0; } }
		public virtual void DoRefresh() {
			if(IsUpdating) return;
			// The expanded state is saved before the group records are cleared and restored after
			// regrouping, so expansions carry over into the rebuilt groups.
			groupRowsKeeper.SaveGroupsState();
			// A pending edit is rolled back before the row mapping it refers to is rebuilt.
			CancelEdit();
			if(DataSource != null)
				OnBeforeRefresh();
			// The steps run in dependency order: the mapping is reset before sorting, grouping
			// scans the sorted rows, visible indexes need the restored expansion state, and
			// summaries need the group ranges.
			ControllerRowIndexes.IsEmpty = true;
			GroupInfo.Clear();
			VisibleRowIndexes.Clear();
			DoFilterRows();
			DoSortRows();
			DoGroupRows();
			groupRowsKeeper.RestoreGroupsState();
			BuildVisibleIndexes();
			CalculateSummary();
			VisualClientUpdateLayout();
		}
		protected virtual void OnBeforeRefresh() { 
			int temp = Columns.Count;
			VisualClient.OnBeforeRefresh();
		}
		protected internal virtual bool OnRowDeleting(int listSourceRow) {
			if(!VisualClient.RowDeleting(listSourceRow)) return false;
			if(GetListSourceRowIndex(FocusedControllerRowIndex) == listSourceRow) {
				int visibleIndex = GetVisibleIndex(FocusedControllerRowIndex);
				// When the focused row is being deleted and is the last visible row, focus moves
				// up one, for example from visible index 4 of 5 to 3. Otherwise focus stays on the
				// same handle.
				if(visibleIndex >= VisibleRowCount - 1) {
					visibleIndex--;
					visibleIndex = Math.Max(0, visibleIndex);
					FocusedControllerRowIndex = GetControllerRowHandle(visibleIndex);
				}
			}
			return true;
		}
		protected internal virtual void OnRowDeleted(int listSourceRow) {
			// The mapping and groups are rebuilt before the client is told of the deletion.
			DoRefresh();
			VisualClient.RowDeleted(listSourceRow);
		}
		#region Selection
		SelectionController selectionController;
		public SelectionController SelectionController { 
			get { return selectionController; }
		}
		protected internal virtual void OnSelectionChanged(SelectionChangedEventArgs e) {
			VisualClient.SelectionChanged(e);
		}
		#endregion
		protected virtual void DoFilterRows() {
		}
		protected virtual void DoSortRows() {
			if(!IsSorted) return;
			// Sorting needs an explicit mapping, so one covering all list rows is created first;
			// CompareRows receives list row indexes.
			if(ControllerRowIndexes.IsEmpty) ControllerRowIndexes.CreateList(ListSourceRowCount);
			ControllerRowIndexes.Sort(CompareRows);
		}
		protected virtual void DoGroupRows() {
			if(!IsGrouped) return;
			// Level n groups by SortInfo entry n, which sorting also compares first, so rows with
			// equal group values are adjacent when scanned.
			DoGroupColumn(SortInfo, GroupInfo, 0, VisibleListSourceRowCount, null);
			GroupInfo.UpdateIndexes();
		}
		protected internal virtual void DoGroupColumn(DataColumnSortInfoCollection sortInfo, GroupRowInfoCollection groupInfo, int controllerRow, int rowCount, GroupRowInfo parentGroup) {
			int newLevel = parentGroup == null ? 0 : parentGroup.Level + 1;
			DataColumn groupColumn = sortInfo[newLevel].Column;
			int fromRow = controllerRow;
			object lastVal = null;
			object val;
			GroupRowInfo ginfo = null;
			// Scans the rows in one pass, opening a group at each value change and counting each
			// following equal row into it. For values A, A, B, group A opens at row 0 and takes
			// row 1, and B opens at row 2. The extra pass at i == rowCount reads no value and only
			// closes the last group.
			for(int i = 0; i < rowCount + 1; i++) {
				if(i != rowCount) {
					int listIndex = GetListSourceRowIndex(controllerRow + i);
					val = Helper.GetRowValue(listIndex, groupColumn);
					if(i > 0 && IsEqualGroupValues(lastVal, val)) {
						ginfo.ChildControllerRowCount++;
						continue;
					}
					lastVal = val;
				}
				// Closing a group above the last grouping level recurses over its child range to
				// build subgroups; fromRow then moves to the start of the next group.
				if(i > 0 && !groupInfo.IsLastLevel(ginfo)) {
					DoGroupColumn(sortInfo, groupInfo, fromRow, ginfo.ChildControllerRowCount, ginfo);
					fromRow = controllerRow + i;
				}
				if(i == rowCount) return;
				ginfo = groupInfo.Add(newLevel, i + controllerRow, parentGroup);
			}
		}
		protected virtual void CalculateSummary() {
			CalculateGroupSummary();
			CalculateTotalSummary();
		}
		protected virtual void CalculateGroupSummary() {
			foreach(SummaryItemUI summaryItem in GroupSummary) {
				foreach(GroupRowInfo ginfo in GroupInfo) {
					// Each group summarizes its own contiguous range of child controller rows.
					object val = CalcSummaryValue(ginfo, summaryItem, ginfo.ChildControllerRow, ginfo.ChildControllerRowCount);
					ginfo.SetSummaryValue(summaryItem, val);
				}
			}
		}
		protected virtual void CalculateTotalSummary() {
			foreach(SummaryItemUI summaryItem in TotalSummary) {
				// Totals cover every visible data row from controller row 0, whatever the
				// grouping.
				summaryItem.SummaryValue = CalcSummaryValue(null, summaryItem, 0, VisibleListSourceRowCount);
			}
		}
		protected virtual object CalcSummaryValue(GroupRowInfo groupRow, SummaryItem summaryItem, int controllerRow, int rowCount) {
			// A None summary yields 0, and a client answering false yields null, both before any
			// row is read.
			if(summaryItem.IsNoneSummary) return 0;
			if(!VisualClient.IsCustomSummaryExists(groupRow, summaryItem)) return null;
			if(summaryItem.IsCustomSummary) {
				return CalcCustomSummaryValue(groupRow, summaryItem, controllerRow, rowCount);
			}
			return CalcSummaryValueCore(summaryItem, controllerRow, rowCount);
		}
		protected virtual object CalcCustomSummaryValue(GroupRowInfo groupRow, SummaryItem summaryItem, int controllerRow, int rowCount) {
			// Custom summaries run in client phases that share the args: Start first. Per-row
			// Calculate calls follow only when the client has not marked the total ready and the
			// item has a column. Finalize comes last, and its result is returned.
			SummaryCalculateArgs.Setup(0, null, null, groupRow, CustomSummaryProcess.Start, summaryItem.Key);
			VisualClient.CalcCustomSummary(null, SummaryCalculateArgs);
			if(!SummaryCalculateArgs.TotalValueReady && summaryItem.Column != null) {
				SummaryCalculateArgs.SetupSummaryProcess(CustomSummaryProcess.Calculate);
				// The per-row callbacks happen in CalcSummaryValueCore's Custom branch; its return
				// value is not used here.
				CalcSummaryValueCore(summaryItem, controllerRow, rowCount);
			}
			SummaryCalculateArgs.SetupSummaryProcess(CustomSummaryProcess.Finalize);
			return VisualClient.CalcCustomSummary(null, SummaryCalculateArgs);
		}
		protected virtual object CalcSummaryValueCore(SummaryItem summaryItem, int controllerRow, int rowCount) {
			if(!summaryItem.AllowCalculate) return null;
			// Count needs no values, so it returns the row count directly.
			if(summaryItem.SummaryType == SummaryItemType.Count) return rowCount;
			decimal sum = 0;
			decimal val;
			object extValue = null;
			object result;
			DataColumn column = summaryItem.Column;
			for(int i = controllerRow; i < controllerRow + rowCount; i++) {
				result = summaryItem.ConvertValue(GetRowValue(i, column), out val); 
				switch(summaryItem.SummaryType) {
					case SummaryItemType.Min:
					case SummaryItemType.Max:
						// The first row seeds the extreme, and for Max the comparison sign is
						// flipped, so over 3, 7, 5 the value moves to 7 and stays there. Values
						// that are not IComparable compare as null.
						if(i == controllerRow) extValue = result;
						else {
							if(!(result is IComparable)) result = null;
							if(Comparer.Compare(extValue, result) * (summaryItem.SummaryType == SummaryItemType.Max ? -1: 1) > 0) {
								extValue = result;
							}
						}
						break;
					case SummaryItemType.Custom:
						SummaryCalculateArgs.SetupCell(i, result);
						extValue = VisualClient.CalcCustomSummary(summaryItem, SummaryCalculateArgs);
						break;
					default:
						// ConvertValue supplies, through its out parameter, the decimal used by
						// the sum-based types.
						sum += val;
						break;
				}
			}
			if(summaryItem.RequireValueConvert) extValue = sum;
			// For example, 2, 4 and 9 give 15 / 3 = 5; with zero rows the division is skipped.
			if(summaryItem.SummaryType == SummaryItemType.Average && rowCount > 0) extValue = sum / rowCount;
			return extValue;
		}
		public virtual void RefreshSummaryValues() {
			CalculateSummary();
		}
		protected virtual int CompareRows(int listSourceRow1, int listSourceRow2) {
			// Columns are compared in SortInfo order until one differs; a full tie falls back to
			// list index order.
			if(listSourceRow1 == listSourceRow2) return 0;
			if(SortInfo.Count == 0) listSourceRow1.CompareTo(listSourceRow2);
			ColumnSortOrder so = ColumnSortOrder.Ascending;
			int result = 0;
			for(int i = 0; i < SortInfo.Count; i++) {
				so = SortInfo[i].SortOrder;
				object v1 = GetListSourceRowValue(listSourceRow1, SortInfo[i].Column);
				object v2 = GetListSourceRowValue(listSourceRow2, SortInfo[i].Column);
				result = Comparer.Compare(v1, v2);
				if(result != 0) break;
			}
			if(result == 0) result = listSourceRow1.CompareTo(listSourceRow2);
			// The sign is flipped by the sort order of the column that decided the result, or of
			// the last column when all tie, in which case the index order is reversed too.
			if(so == ColumnSortOrder.Descending) result = -result;
			return result;
		}
		public bool IsEqualGroupValues(object val1, object val2) {
			// Null and DBNull compare by reference: two nulls match and two DBNull.Value
			// references match, but null never matches DBNull.
			if(val1 == null || val2 == null || val1 is DBNull || val2 is DBNull)
				return val1 == val2;
			return IsEqualNonNullValues(val1, val2);
		}
		protected virtual bool IsEqualNonNullValues(object val1, object val2) {
			return val1.Equals(val2);
		}
		public void ExpandRow(int groupRowHandle) {
			ExpandRow(groupRowHandle, false);
		}
		public void ExpandRow(int groupRowHandle, bool recursive) {
			ChangeExpanded(groupRowHandle, true, recursive);
		}
		public void CollapseRow(int groupRowHandle) {
			CollapseRow(groupRowHandle, false);
		}
		public void CollapseRow(int groupRowHandle, bool recursive) {
			ChangeExpanded(groupRowHandle, false, recursive);
		}
		public void ExpandAll() {
			ChangeAllExpanded(true);
		}
		public bool IsRowExpanded(int groupRowHandle) {
			GroupRowInfo info = GroupInfo.GetGroupRowInfoByControllerRowHandle(groupRowHandle);
			return info != null && info.Expanded;
		}
		public void CollapseAll() {
			ChangeAllExpanded(false);
		}
		protected virtual void ChangeExpanded(int groupRowHandle, bool expanded, bool recursive) {
			// Visible indexes and layout are rebuilt only when the group collection reports an
			// actual change.
			if(GroupInfo.ChangeExpanded(groupRowHandle, expanded, recursive)) {
				BuildVisibleIndexes();
				VisualClientUpdateLayout();
			}
		}
		protected virtual void ChangeAllExpanded(bool expanded) {
			if(GroupInfo.ChangeAllExpanded(expanded)) {
				BuildVisibleIndexes();
				VisualClientUpdateLayout();
			}
		}
		protected void BuildVisibleIndexes() {
			VisibleRowIndexes.BuildVisibleIndexes(false);
		}
		protected virtual DataHelperBase CreateDataHelper() {
			// An IList is used as it is. Any other IEnumerable is copied into a list when the
			// helper is created, so the copy reflects the enumerable at that moment. Anything else
			// gets a base helper.
			IList ds = DataSource as IList;
			if(ds != null) return new DataHelperList(this, (IList)ds);
			IEnumerable enumerable = DataSource as IEnumerable;
			if(enumerable != null) return new DataHelperList(this, CreateListHelper(enumerable));
			return new DataHelperBase(this);
		}
		protected internal virtual int GetListSourceRowIndex(int controllerRow) {
			return ControllerRowIndexes.GetListSourceIndex(controllerRow);
		}
		protected virtual ValueComparer CreateComparer() { return new ValueComparer(); }
		protected virtual GroupRowInfoCollection CreateGroupInfo() { return new GroupRowInfoCollection(SortInfo); }
		IList CreateListHelper(IEnumerable enumerable) {
			List<object> list = new List<object>();
			foreach(object row in enumerable) {
				list.Add(row);
			}
			return list;
		}
		protected virtual void OnDataSourceChanged() {
			helper = null;
			VisualClient.OnDataSourceChanging();
			DoRefresh();
			CheckFocusedControllerRow();
		}
		public DataController() {
			// Starts with the no-op client, as the VisualClient setter does for null.
			visualClient = new NullVisualClient();
			sortInfo = new DataColumnSortInfoCollection();
			SortInfo.CollectionChanged += OnSortInfoCollectionChanged;
			selectionController = new SelectionController(this);
			controllerRowIndexes = new ListSourceRowIndexCollection();
			// SortInfo must exist before CreateGroupInfo reads it, and GroupInfo before the
			// visible index collection built on it.
			groupInfo = CreateGroupInfo();
			visibleRowIndexes = new VisibleIndexCollection(GroupInfo);
			comparer = CreateComparer();
			totalSummary = new SummaryItemCollection();
			TotalSummary.CollectionChanged += OnTotalSummaryCollectionChanged;
			groupSummary = new SummaryItemCollection();
			groupRowsKeeper = new GroupRowsKeeper(this);
			GroupSummary.CollectionChanged += OnGroupSummaryCollectionChanged;
		}
	}
}
