/*
 * Holds a single shared status bar text and raises PropertyChanged on every change, so bound UI
 * can follow it. Instance creates the object on first access under a lock, so concurrent first
 * reads get the same object.
 */
using System.ComponentModel;
namespace PoshBoard.Silverlight
{
    public sealed class StatusBarState:INotifyPropertyChanged
    {
        private static readonly object padlock = new object();
        private static StatusBarState instance = null;
        public static StatusBarState Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new StatusBarState();
                    }
                    return instance;
                }
            }
        }

        private string statusBar;

        public string StatusBar
        {
            get { return statusBar; }
            set
            {
                statusBar = value;
                // Raised on every set, even when the new text equals the old one.
                OnPropertyChanged("StatusBar");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {

            // Copying to a local means an unsubscribe between the null check and the call cannot
            // leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
