using System.Windows.Controls;
using System.Windows.Navigation;

namespace PoshBoard.Silverlight.Views
{
    /// <summary>
    /// This class is responsible for providing a URI for the about dashboard
    /// </summary>
    public partial class About : Page
    {
        /// <summary>
        /// The default constructor which invoke the InitiliasiseCOmponenet method to 
        /// setup the UI before showing it to the user.
        /// </summary>
        public About()
        {
            InitializeComponent();
        }

        /// <summary>
        /// On Navigation, handle the request with the user interface
        /// </summary>
        /// <param name="e">Navigation event arguments</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
        }
    }
}
