/*
 * Holds the page state that the views share, as one lazily created instance behind a lock. Views
 * read and write its properties and subscribe to PropertyChanged to react to changes. The
 * properties with backing fields raise PropertyChanged with their own name on every set. The
 * auto-properties raise nothing, so listeners are not told when they change.
 */
using PoshBoard.UIClasses;
using System;
using System.ComponentModel;

namespace PoshBoard.Silverlight
{
    public sealed class CurrentPage : INotifyPropertyChanged
    {
        #region Singleton
        /// <summary>
        /// Serializes first access from the UI thread and worker threads, so only one instance is
        /// ever created.
        /// </summary>
        private static readonly object padlock = new object();
        private static CurrentPage instance = null;

        public static CurrentPage Instance
        {
            get
            {
                lock (padlock)
                {
                    // Only the first call constructs the instance; every later call returns that
                    // same object.
                    if (instance == null)
                    {
                        instance = new CurrentPage();
                    }
                    return instance;
                }
            }
        }
        #endregion

        //Data Fields
        public bool CheckAdmin { get; set; }
        /// <summary>
        /// These setters raise no notification, so changing them never reaches PropertyChanged
        /// subscribers.
        /// </summary>
        public DateTime LastStroke { get; set; }
        public bool DynamicUpdater { get; set; }
        public bool RequestPending { get; set; }
        public string Code { get; set; }

        public bool RefreshPortal
        {
            get
            {
                return refreshPortal;
            }
            set
            {
                refreshPortal = value;
                // The event fires on every assignment, even when the value is unchanged: setting
                // false when it is already false still notifies listeners.
                OnPropertyChanged("RefreshPortal");
            }
        }

        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }
        public PBPage PageObject
        {
            get
            {
                return pageObject;
            }
            set
            {
                pageObject = value;
                OnPropertyChanged("PageObject");
            }
        }
        public bool Refresh
        {
            get
            {
                return refresh;
            }
            set
            {
                refresh = value;
                OnPropertyChanged("Refresh");
            }
        }
        public bool EditMode
        {
            get
            {
                return editMode;
            }
            set
            {
                editMode = value;
                OnPropertyChanged("EditMode");
            }
        }
        public bool LiveRefresh
        {
            get
            {
                return liveRefresh;
            }
            set
            {
                liveRefresh = value;
                OnPropertyChanged("LiveRefresh");
            }
        }
        public bool FullScreenMode
        {
            get
            {
                return fullScreenMode;
            }
            set
            {
                fullScreenMode = value;
                OnPropertyChanged("FullScreenMode");
            }
        }
        #region Private
        //Local Field Data
        private PBPage pageObject;
        private bool editMode;
        private bool fullScreenMode;
        private bool liveRefresh;
        private bool refresh;
        private string errorMessage;
        private bool refreshPortal;

        //Event for Data Fields
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Listeners compare the name string, so it must match the property name exactly.
        /// </summary>
        private void OnPropertyChanged(String name)
        {
            // The local copy means that if the last subscriber is removed after the null check,
            // the call still has a non-null delegate.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
