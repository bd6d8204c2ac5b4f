using System;
using System.Windows.Controls;
using PoshBoard.Silverlight.PowerShellServiceReference;

namespace PoshBoard.Silverlight
{
    /// <summary>
    /// This class provides the point of enty for the SilverLight application.
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Contains all information about widgets as defined by the dashboard maintainer.
        /// </summary>
        private Portal portal;
        /// <summary>
        /// This proxy is used to interface with the PB Runspace at the server.
        /// </summary>
        private PowerShellServiceClient proxy;

        /// <summary>
        /// This class's constructor is responsible for initialising the instance.
        /// </summary>
        public App()
        {
            Startup += Application_Startup;
            UnhandledException += Application_UnhandledException;

            this.InitializeComponent();
            // The config request starts during construction. The page only appears when that
            // request completes.
            ConfigLoader();
        }

        private void ConfigLoader()
        {
            portal = new PoshBoard.Silverlight.Portal();
            PowerShellProxy psProxy = new PowerShellProxy();
            proxy = psProxy.Proxy;
            proxy.GetCurrentUserConfigCompleted += new EventHandler<GetCurrentUserConfigCompletedEventArgs>(Proxy_GetCurrentUserConfigCompleted);
            proxy.GetCurrentUserConfigAsync();
        }

        void Proxy_GetCurrentUserConfigCompleted(object sender, GetCurrentUserConfigCompletedEventArgs e)
        {
            // A failed call has no result and no MainPage: its error is shown over an empty root,
            // which a ChildWindow needs.
            if (e.Error != null)
            {
                this.RootVisual = new Grid();
                new ErrorWindow(e.Error).Show();
                return;
            }
            CurrentUser.Instance.CurrentUserInfo = e.Result;
            // RootVisual is set on completion of the async call, not in Startup, so nothing shows
            // until the user's config arrives.
            this.RootVisual = new MainPage();
        }

        private void Application_Startup(object sender, System.Windows.StartupEventArgs e)
        {
           
        }

        private void Application_UnhandledException(object sender, System.Windows.ApplicationUnhandledExceptionEventArgs e)
        {
            // Errors are shown and marked handled only when no debugger is attached, so under a
            // debugger they reach the debugger instead.
            if (!System.Diagnostics.Debugger.IsAttached)
            {

                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                e.Handled = true;
                ChildWindow errorWin = new ErrorWindow(e.ExceptionObject);
                errorWin.Show();
            }
        }
    }
}
