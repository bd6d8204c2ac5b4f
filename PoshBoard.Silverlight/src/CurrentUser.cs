using PoshBoard.UIClasses;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace PoshBoard.Silverlight
{
    /// <summary>
    /// One shared instance holds the signed-in user's configuration, as GetCurrentUserConfig
    /// returned it, and the lists built from it for the selector and the snapshot cover flows.
    /// </summary>
    public sealed class CurrentUser
    {
        #region REGION SINGLETONFIELDS
        static readonly object padlock = new object();
        static CurrentUser instance = null;
        ObservableCollection<TextBlock> pagesList = new ObservableCollection<TextBlock>();
        ObservableCollection<TextBlock> widgetsList = new ObservableCollection<TextBlock>();
        ObservableCollection<Image> pagesSnapshotsBinder = new ObservableCollection<Image>();
        ObservableCollection<Image> widgetsSnapshotsBinder = new ObservableCollection<Image>();
        #endregion

        #region REGION PROPERTIES
        public PBUser CurrentUserInfo { get; set; }

        /// <summary>
        /// The page names, in UserPages order, handed to CurrentPortal.ItemsList for the selector.
        /// </summary>
        public ObservableCollection<TextBlock> PagesList
        {
            get { return this.pagesList; }
        }

        /// <summary>
        /// The widget names, in UserWidgets order, handed to CurrentPortal.ItemsList for the selector.
        /// </summary>
        public ObservableCollection<TextBlock> WidgetsList
        {
            get { return this.widgetsList; }
        }

        public ObservableCollection<Image> PagesSnapshotsBinder
        {
            get { return this.pagesSnapshotsBinder; }
        }

        public ObservableCollection<Image> WidgetsSnapshotsBinder
        {
            get { return this.widgetsSnapshotsBinder; }
        }
        #endregion

        #region Region Singleton_Members
        public static CurrentUser Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new CurrentUser();
                    }
                    return instance;
                }
            }
        }
        #endregion
    }
}
