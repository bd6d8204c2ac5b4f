/*
 * No-op visual client that the controller uses whenever no real client is set, so its callbacks
 * need no null checks.
 */
using System.Collections.Generic;
using DevExpress.Windows.Data.Helpers;

namespace DevExpress.Windows.Data {
	class NullVisualClient : IDataControllerVisualClient {
		#region IDataControllerVisualClient Members
		public virtual void OnDataSourceChanging() { }
		public virtual void UpdateLayout() { }
		public virtual void OnBeforeRefresh() { }
		/// <summary>
		/// Every approval hook here returns true, so deletions, edits, focus changes and summary
		/// calculation go ahead unopposed.
		/// </summary>
		public virtual bool RowDeleting(int listSourceRow) { return true; }
		public virtual void RowDeleted(int listSourceRow) { }
		/// <summary>
		/// Returning null here makes custom summaries finish with a null value.
		/// </summary>
		public virtual object CalcCustomSummary(object sender, CustomSummaryEventArgs summaryCalculateArgs) { return null; }
		public virtual bool IsCustomSummaryExists(GroupRowInfo groupRow, SummaryItem summaryItem) { return true; }
		public virtual bool RowEditing(int controllerRow) { return true; }
		public virtual void RowEdited(int controllerRow, Dictionary<DataColumn, object> savedValues, bool cancel) {
		}
		public virtual void SelectionChanged(SelectionChangedEventArgs e) { }
		public virtual bool FocusedRowChanging(int oldControllerRow, int newControllerRow) { return true; }
		public virtual void FocusedRowChanged(int oldControllerRow, int newControllerRow) { }
		#endregion
	}
}
