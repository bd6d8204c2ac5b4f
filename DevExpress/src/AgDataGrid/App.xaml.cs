using System.Windows;

namespace DevExpress.AgDataGrid {
	public partial class App : Application {
		/// <summary>
		/// Empty by design; the application defines no resources and needs no setup.
		/// </summary>
		public App() {
		}
	}
}
