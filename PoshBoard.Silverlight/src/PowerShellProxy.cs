using System;
using System.Windows;
using PoshBoard.Silverlight.PowerShellServiceReference;
using PoshBoard.UIClasses;

namespace PoshBoard.Silverlight
{
    /// <summary>
    /// This class provides methods for instantiating and trasfiguring the proxy for server communication.
    /// </summary>
	public class PowerShellProxy
	{
        /// <summary>
        /// Contains information about the current PowerShell Instance on the server.
        /// </summary>
        private PowerShellServiceClient proxy;
        public PowerShellServiceClient Proxy
        {
            get
            {//points to the service 
               // The service address is resolved relative to the XAP's location, one level up from
               // it.
               Uri uri = new Uri(Application.Current.Host.Source, "../PowerShellService.svc");
               System.ServiceModel.EndpointAddress endpointAddress = new System.ServiceModel.EndpointAddress(uri);
               // Each read of Proxy builds a new client and overwrites the stored field, so two
               // reads give two separate clients.
               proxy = new PowerShellServiceClient("CustomBinding_PowerShellService", endpointAddress);
               return proxy;
            }
            set { proxy = value; }
        }

        
	}
}
