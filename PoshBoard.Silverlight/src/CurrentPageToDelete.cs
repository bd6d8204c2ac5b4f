/*
 * Holds the flags for the admin mode's page handling as an object that bindings can watch. Setting
 * IsFlipBook or PageSelectorClicked stores the value and then raises PropertyChanged, so listeners
 * read the new value.
 */
namespace PoshBoard.Silverlight
{
    /// <summary>
    /// This class keeps track of the state of adminiing mode.
    /// </summary>
	public class CurrentPageToDelete : System.ComponentModel.INotifyPropertyChanged
	{
        #region Properties

        private bool pageSelectorClicked;
        private bool isFlipBook;
        private static readonly object padlock = new object();

        public bool IsFlipBook
        {
            get { return isFlipBook; }
            set
            {
                isFlipBook = value;
                OnPropertyChanged("IsFlipBook");
            }
        }

        public bool PageSelectorClicked
        {
            get { return pageSelectorClicked; }
            set
            {
                pageSelectorClicked = value;
                OnPropertyChanged("PageSelector");
            }
        }

        /// <summary>
        /// An auto-property raises no PropertyChanged, so bound listeners are not told when it
        /// changes.
        /// </summary>
        public bool SelectedPage
        { 
            get; 
            set; 
        }	 

        #endregion
       
        #region Events
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is subscribed. Listeners tell properties apart by the name
        /// passed here.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }	 
        #endregion
	}
}
