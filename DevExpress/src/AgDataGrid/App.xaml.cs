/*
 * Defines the app's Application subclass, which adds no behaviour of its own.
 */
using System.Windows;

namespace DevExpress.AgDataGrid {
	public partial class App : Application {
		/// <summary>
		/// The constructor does no setup of its own.
		/// </summary>
		public App() {
		}
	}
}
