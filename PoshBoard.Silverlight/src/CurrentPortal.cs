/*
 * Holds one shared portal state (configuration, current page and widget, modes, error text and a
 * list of text blocks), reached through the lazily created Instance property. Setters with a
 * backing field store the value and then raise an event. Some raise the general PropertyChanged
 * event, others a dedicated event for edit mode, current page, refresh, error text or widget. No
 * setter compares old and new values, so assigning the same value raises its event again.
 * Auto-properties raise no event at all.
 */
using PoshBoard.UIClasses;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using System;

namespace PoshBoard.Silverlight
{
    public sealed class CurrentPortal : INotifyPropertyChanged
    {
        #region REGION SINGLETONFIELDS
        /// <summary>
        /// Guards the check-and-create step in Instance so two threads cannot each build their own
        /// portal object.
        /// </summary>
        static readonly object padlock = new object();
        static CurrentPortal instance = null;
        ObservableCollection<TextBlock> itemsList = new ObservableCollection<TextBlock>();
        string errorMessage;
        bool reloadAll;
        bool editMode;
        bool liveRefresh;
        bool refresh;
        string selectedPage;
        /// <summary>
        /// Starts null and stays null until a page is assigned, so readers must handle the no-page
        /// case.
        /// </summary>
        PBPage currentPage = null;
        bool pageSelectorClicked;
        PBWidget currentWidget;
        PBConfiguration poshBoardConfiguration;
        #endregion

        #region REGION PROPERTIES
        public string LastNavPageVisited { get; set; }
        public int SelectedOrder { get; set; }
        public int SelectedPageIndex { get; set; }
        public bool DebugMode { get; set; }
        /// <summary>
        /// Assigning this raises PropertyChanged under the name "PageSelector", not the
        /// PageSelectorClick event.
        /// </summary>
        public bool PageSelectorClicked
        {
            get { return this.pageSelectorClicked; }
            set
            {
                this.pageSelectorClicked = value;
                this.OnPropertyChanged("PageSelector");
            }
        }
        /// <summary>
        /// Raises only CurrentPageChanged, so a subscriber listening to PropertyChanged alone is
        /// not told about page switches.
        /// </summary>
        public PBPage CurrentPage
        {
            get { return currentPage; }
            set
            {
                currentPage = value;
                this.OnCurrentPageChanged();
            }
        }
        /// <summary>
        /// Like the other auto-properties here, changes to this flag notify nobody; readers must
        /// poll it.
        /// </summary>
        public bool DynamicUpdater
        {
            get;
            set;
        }
        public bool RequestPending { get; set; }
        public DateTime LastStroke { get; set; }

        public PBWidget CurrentWidget
        {
            get { return currentWidget; }
            set
            {
                currentWidget = value;
                this.OnCurrentWidgetChanged();
            }
        }
        public bool ReloadAll
        {
            get { return this.reloadAll; }
            set
            {
                this.reloadAll = value;
                this.OnPropertyChanged("ReloadAll");
            }
        }

        /// <summary>
        /// The change is reported through PropertyChanged with the name "SelectedPage", so handlers
        /// matching on "SelectedNavPage" will not see it.
        /// </summary>
        public string SelectedNavPage
        {
            get { return this.selectedPage; }
            set
            {
                this.selectedPage = value;
                this.OnPropertyChanged("SelectedPage");
            }
        }
        /// <summary>
        /// Only replacing the whole collection raises "ItemsList"; adding to or removing from the
        /// current collection is reported by the collection's own change events instead.
        /// </summary>
        public ObservableCollection<TextBlock> ItemsList
        {
            get { return this.itemsList; }
            set
            {
                this.itemsList = value;
                this.OnPropertyChanged("ItemsList");
            }
        }
        /// <summary>
        /// Refresh and LiveRefresh share RefreshChanged; handlers tell them apart by the
        /// PropertyName, "Refresh" or "LiveRefresh".
        /// </summary>
        public bool Refresh
        {
            get { return this.refresh; }
            set
            {
                this.refresh = value;
                this.OnRefreshChanged("Refresh");
            }
        }
        public bool EditMode
        {
            get { return this.editMode; }
            set
            {
                this.editMode = value;
                this.OnEditModeChanged();
            }
        }
        public bool LiveRefresh
        {
            get
            {
                return this.liveRefresh;
            }
            set
            {
                this.liveRefresh = value;
                this.OnRefreshChanged("LiveRefresh");
            }
        }
        public bool FullScreenMode { get; set; }

        /// <summary>
        /// Raises ErrorMessageChanged with an empty property name, so handlers must read
        /// ErrorMessage themselves rather than rely on the event arguments.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                errorMessage = value;
                this.OnErrorMessageChanged();
            }
        }
        public int LastWidgetSelected { get; set; }
        public int LastPageSelected { get; set; }

        /// <summary>
        /// Notifies through the general PropertyChanged event, the same channel as ReloadAll and
        /// ItemsList.
        /// </summary>
        public PBConfiguration PoshBoardConfiguration
        {
            set
            {
                poshBoardConfiguration = value;
                OnPropertyChanged("PoshBoardConfiguration");
            }
            get
            {
                return poshBoardConfiguration;
            }
        }
        #endregion

        #region REGION EVENTS AND EVENTMETHODS
        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangedEventHandler EditModeChanged;
        public event PropertyChangedEventHandler CurrentPageChanged;
        public event PropertyChangedEventHandler RefreshChanged;
        public event PropertyChangedEventHandler PageSelectorClick;
        public event PropertyChangedEventHandler ErrorMessageChanged;
        public event PropertyChangedEventHandler CurrentWidgetChanged;

        /// <summary>
        /// The delegate is copied to a local first so that a handler removed between the null check
        /// and the call cannot cause a null dereference; each raise method below follows the same
        /// pattern.
        /// </summary>
        void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        void OnEditModeChanged()
        {
            PropertyChangedEventHandler handler = EditModeChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs("EditMode"));
            }
        }
        void OnCurrentPageChanged()
        {
            PropertyChangedEventHandler handler = CurrentPageChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs("CurrentPage"));
            }
        }
        /// <summary>
        /// Takes the name from the caller because two properties feed this one event.
        /// </summary>
        void OnRefreshChanged(String propertyName)
        {
            PropertyChangedEventHandler handler = RefreshChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        void OnPageSelectorClick()
        {
            PropertyChangedEventHandler handler = PageSelectorClick;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs("PageSelector"));
            }
        }
        void OnErrorMessageChanged()
        {
            PropertyChangedEventHandler handler = ErrorMessageChanged;
            if (handler != null)
            {
                // The empty string is the standard PropertyChangedEventArgs way of saying "not
                // tied to one named property".
                handler(this, new PropertyChangedEventArgs(""));
            }
        }

        /// <summary>
        /// Reports the change under the name "Widget" rather than "CurrentWidget".
        /// </summary>
        void OnCurrentWidgetChanged()
        {
            PropertyChangedEventHandler handler = CurrentWidgetChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs("Widget"));
            }
        }
        #endregion

        #region Region Singleton_Members 
        /// <summary>
        /// Every read takes the lock, even after creation; the first read builds the object and
        /// every later read returns that same object.
        /// </summary>
        public static CurrentPortal Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new CurrentPortal();
                    }
                    return instance;
                }
            }
        }
        #endregion
    }
}
