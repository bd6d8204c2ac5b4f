/*
 * Shows the application's current status in a TextBox. The constructor subscribes to
 * property-change notifications from the shared StatusBarState singleton. On each notification the
 * handler reads its StatusBar string and sets the box's text and background colour to match.
 */
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows.Media;
using System.Windows.Controls;


namespace PoshBoard.Silverlight
{
	public class StatusBarHandler
	{
		private TextBox statusBar;
		/// <summary>
		/// The subscription is never removed, so the singleton's event keeps this handler and its
		/// TextBox referenced for as long as the singleton lives.
		/// </summary>
		public StatusBarHandler(TextBox status)
		{
			statusBar = status;
			StatusBarState.Instance.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Instance_PropertyChanged);
		}

		/// <summary>
		/// This ignores which property changed and always re-reads StatusBar. A value that matches
		/// no case, null included, leaves the text and colour as they were.
		/// </summary>
		private void Instance_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (StatusBarState.Instance.StatusBar)
			{
				case "ScriptError":
					{  
						statusBar.Text = "Script Error";
						statusBar.Background = new SolidColorBrush(ColorConverter.GetColor("Red"));
						break;
					}
				case "Ready":
					{  
						statusBar.Text = "Ready";
						statusBar.Background = new SolidColorBrush(ColorConverter.GetColor("LightGreen"));
						break;
					}
				case "ScriptSaved":
					{  
						statusBar.Text = "Script Saved";
						statusBar.Background = new SolidColorBrush(ColorConverter.GetColor("Yellow"));
						break;
					}
				case "Updating":
					{  
						statusBar.Text = "Update ON";
						statusBar.Background = new SolidColorBrush(ColorConverter.GetColor("LightBlue"));  
						break;
					}
				case "Refreshing":
					{  
						statusBar.Text = "Refreshing";
						statusBar.Background = new SolidColorBrush(ColorConverter.GetColor("Orange"));
						break;
					}
				// These three cases build their brush from Colors.Orange directly rather than
				// through ColorConverter.GetColor.
				case "PageExists":
					{
						statusBar.Background = new SolidColorBrush(Colors.Orange);
						statusBar.Text = "Page Exists";
						break;
					}
				case "HeightSet":
					{
						statusBar.Background = new SolidColorBrush(Colors.Orange);
						statusBar.Text = "Height Set";
						break;
					}
				case "ScriptSet":
					{
						statusBar.Background = new SolidColorBrush(Colors.Orange);
						statusBar.Text = "Script Set";
						break;
					}
				case "SaveComplete":
					{
						statusBar.Text = "Config Saved";
						statusBar.Background = new SolidColorBrush(ColorConverter.GetColor("LightGreen"));
						break;
					}
				case "PageDeleted":
					{
						statusBar.Text = "Page Deleted";
						statusBar.Background = new SolidColorBrush(ColorConverter.GetColor("Yellow"));
						break;
					}
			}
		}
	}
}
