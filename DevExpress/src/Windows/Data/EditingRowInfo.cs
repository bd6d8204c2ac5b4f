/*
 * Snapshot of a row under edit: its controller handle, list index and row object, plus the
 * pre-edit values of its writable columns.
 */
using System.Collections.Generic;

namespace DevExpress.Windows.Data {
	public class EditingRowInfo {
		object editingRow;
		int controllerRow, listIndex;
		Dictionary<DataColumn, object> savedValues;
		public EditingRowInfo(int controllerRow, int listIndex, object editingRow) {
			this.editingRow = editingRow;
			this.controllerRow = controllerRow;
			this.listIndex = listIndex;
			savedValues = new Dictionary<DataColumn, object>();
		}
		public object EditingRow { get { return editingRow; } }
		public int ControllerRow { get { return controllerRow; } }
		public int ListIndex { get { return listIndex; } }
		/// <summary>
		/// SaveRowValues fills this per column, and RestoreValues writes each entry back on cancel.
		/// </summary>
		public Dictionary<DataColumn, object> SavedValues { get { return savedValues; } }
	}
}
