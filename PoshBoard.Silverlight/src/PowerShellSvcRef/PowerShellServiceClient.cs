namespace PoshBoard.Silverlight.PowerShellSvcRef {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class PowerShellServiceClient : System.ServiceModel.ClientBase<PowerShellService>, PowerShellService {
        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginGenerateStringDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndGenerateStringDelegate;

        private System.Threading.SendOrPostCallback onGenerateStringCompletedDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginGeneratePBElementDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndGeneratePBElementDelegate;

        private System.Threading.SendOrPostCallback onGeneratePBElementCompletedDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginUpdatePBElementDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndUpdatePBElementDelegate;

        private System.Threading.SendOrPostCallback onUpdatePBElementCompletedDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginUpdateInPBElementDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndUpdateInPBElementDelegate;

        private System.Threading.SendOrPostCallback onUpdateInPBElementCompletedDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginUpdateChartDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndUpdateChartDelegate;

        private System.Threading.SendOrPostCallback onUpdateChartCompletedDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginSaveScriptDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndSaveScriptDelegate;

        private System.Threading.SendOrPostCallback onSaveScriptCompletedDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginLoadConfigDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndLoadConfigDelegate;

        private System.Threading.SendOrPostCallback onLoadConfigCompletedDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginSaveConfigDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndSaveConfigDelegate;

        private System.Threading.SendOrPostCallback onSaveConfigCompletedDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginOpenDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndOpenDelegate;

        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginCloseDelegate;

        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndCloseDelegate;

        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        public PowerShellServiceClient() {
        }

        public PowerShellServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public PowerShellServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public PowerShellServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public PowerShellServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }

        public event System.EventHandler<GenerateStringCompletedEventArgs> GenerateStringCompleted;

        public event System.EventHandler<GeneratePBElementCompletedEventArgs> GeneratePBElementCompleted;

        public event System.EventHandler<UpdatePBElementCompletedEventArgs> UpdatePBElementCompleted;

        public event System.EventHandler<UpdateInPBElementCompletedEventArgs> UpdateInPBElementCompleted;

        public event System.EventHandler<UpdateChartCompletedEventArgs> UpdateChartCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SaveScriptCompleted;

        public event System.EventHandler<LoadConfigCompletedEventArgs> LoadConfigCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SaveConfigCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginGenerateString(string PoshCode, bool impersonation, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGenerateString(PoshCode, impersonation, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string PowerShellService.EndGenerateString(System.IAsyncResult result) {
            return base.Channel.EndGenerateString(result);
        }

        private System.IAsyncResult OnBeginGenerateString(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string PoshCode = ((string)(inValues[0]));
            bool impersonation = ((bool)(inValues[1]));
            return ((PowerShellService)(this)).BeginGenerateString(PoshCode, impersonation, callback, asyncState);
        }

        private object[] OnEndGenerateString(System.IAsyncResult result) {
            string retVal = ((PowerShellService)(this)).EndGenerateString(result);
            return new object[] {
                    retVal};
        }

        private void OnGenerateStringCompleted(object state) {
            if ((this.GenerateStringCompleted != null)) {
                System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs)(state));
                this.GenerateStringCompleted(this, new GenerateStringCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GenerateStringAsync(string PoshCode, bool impersonation) {
            this.GenerateStringAsync(PoshCode, impersonation, null);
        }

        public void GenerateStringAsync(string PoshCode, bool impersonation, object userState) {
            if ((this.onBeginGenerateStringDelegate == null)) {
                this.onBeginGenerateStringDelegate = new System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate(this.OnBeginGenerateString);
            }
            if ((this.onEndGenerateStringDelegate == null)) {
                this.onEndGenerateStringDelegate = new System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate(this.OnEndGenerateString);
            }
            if ((this.onGenerateStringCompletedDelegate == null)) {
                this.onGenerateStringCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGenerateStringCompleted);
            }
            base.InvokeAsync(this.onBeginGenerateStringDelegate, new object[] {
                        PoshCode,
                        impersonation}, this.onEndGenerateStringDelegate, this.onGenerateStringCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginGeneratePBElement(string PoshCode, bool impersonation, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGeneratePBElement(PoshCode, impersonation, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PoshBoard.UIClasses.PBElement PowerShellService.EndGeneratePBElement(System.IAsyncResult result) {
            return base.Channel.EndGeneratePBElement(result);
        }

        private System.IAsyncResult OnBeginGeneratePBElement(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string PoshCode = ((string)(inValues[0]));
            bool impersonation = ((bool)(inValues[1]));
            return ((PowerShellService)(this)).BeginGeneratePBElement(PoshCode, impersonation, callback, asyncState);
        }

        private object[] OnEndGeneratePBElement(System.IAsyncResult result) {
            PoshBoard.UIClasses.PBElement retVal = ((PowerShellService)(this)).EndGeneratePBElement(result);
            return new object[] {
                    retVal};
        }

        private void OnGeneratePBElementCompleted(object state) {
            if ((this.GeneratePBElementCompleted != null)) {
                System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs)(state));
                this.GeneratePBElementCompleted(this, new GeneratePBElementCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GeneratePBElementAsync(string PoshCode, bool impersonation) {
            this.GeneratePBElementAsync(PoshCode, impersonation, null);
        }

        public void GeneratePBElementAsync(string PoshCode, bool impersonation, object userState) {
            if ((this.onBeginGeneratePBElementDelegate == null)) {
                this.onBeginGeneratePBElementDelegate = new System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate(this.OnBeginGeneratePBElement);
            }
            if ((this.onEndGeneratePBElementDelegate == null)) {
                this.onEndGeneratePBElementDelegate = new System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate(this.OnEndGeneratePBElement);
            }
            if ((this.onGeneratePBElementCompletedDelegate == null)) {
                this.onGeneratePBElementCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGeneratePBElementCompleted);
            }
            base.InvokeAsync(this.onBeginGeneratePBElementDelegate, new object[] {
                        PoshCode,
                        impersonation}, this.onEndGeneratePBElementDelegate, this.onGeneratePBElementCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginUpdatePBElement(string PoshCode, string SenderType, bool impersonation, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdatePBElement(PoshCode, SenderType, impersonation, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PoshBoard.UIClasses.PBElement PowerShellService.EndUpdatePBElement(System.IAsyncResult result) {
            return base.Channel.EndUpdatePBElement(result);
        }

        private System.IAsyncResult OnBeginUpdatePBElement(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string PoshCode = ((string)(inValues[0]));
            string SenderType = ((string)(inValues[1]));
            bool impersonation = ((bool)(inValues[2]));
            return ((PowerShellService)(this)).BeginUpdatePBElement(PoshCode, SenderType, impersonation, callback, asyncState);
        }

        private object[] OnEndUpdatePBElement(System.IAsyncResult result) {
            PoshBoard.UIClasses.PBElement retVal = ((PowerShellService)(this)).EndUpdatePBElement(result);
            return new object[] {
                    retVal};
        }

        private void OnUpdatePBElementCompleted(object state) {
            if ((this.UpdatePBElementCompleted != null)) {
                System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdatePBElementCompleted(this, new UpdatePBElementCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void UpdatePBElementAsync(string PoshCode, string SenderType, bool impersonation) {
            this.UpdatePBElementAsync(PoshCode, SenderType, impersonation, null);
        }

        public void UpdatePBElementAsync(string PoshCode, string SenderType, bool impersonation, object userState) {
            if ((this.onBeginUpdatePBElementDelegate == null)) {
                this.onBeginUpdatePBElementDelegate = new System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate(this.OnBeginUpdatePBElement);
            }
            if ((this.onEndUpdatePBElementDelegate == null)) {
                this.onEndUpdatePBElementDelegate = new System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate(this.OnEndUpdatePBElement);
            }
            if ((this.onUpdatePBElementCompletedDelegate == null)) {
                this.onUpdatePBElementCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdatePBElementCompleted);
            }
            base.InvokeAsync(this.onBeginUpdatePBElementDelegate, new object[] {
                        PoshCode,
                        SenderType,
                        impersonation}, this.onEndUpdatePBElementDelegate, this.onUpdatePBElementCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginUpdateInPBElement(string PoshCode, string SenderType, bool impersonation, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateInPBElement(PoshCode, SenderType, impersonation, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PoshBoard.UIClasses.PBElement PowerShellService.EndUpdateInPBElement(System.IAsyncResult result) {
            return base.Channel.EndUpdateInPBElement(result);
        }

        private System.IAsyncResult OnBeginUpdateInPBElement(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string PoshCode = ((string)(inValues[0]));
            string SenderType = ((string)(inValues[1]));
            bool impersonation = ((bool)(inValues[2]));
            return ((PowerShellService)(this)).BeginUpdateInPBElement(PoshCode, SenderType, impersonation, callback, asyncState);
        }

        private object[] OnEndUpdateInPBElement(System.IAsyncResult result) {
            PoshBoard.UIClasses.PBElement retVal = ((PowerShellService)(this)).EndUpdateInPBElement(result);
            return new object[] {
                    retVal};
        }

        private void OnUpdateInPBElementCompleted(object state) {
            if ((this.UpdateInPBElementCompleted != null)) {
                System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateInPBElementCompleted(this, new UpdateInPBElementCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void UpdateInPBElementAsync(string PoshCode, string SenderType, bool impersonation) {
            this.UpdateInPBElementAsync(PoshCode, SenderType, impersonation, null);
        }

        public void UpdateInPBElementAsync(string PoshCode, string SenderType, bool impersonation, object userState) {
            if ((this.onBeginUpdateInPBElementDelegate == null)) {
                this.onBeginUpdateInPBElementDelegate = new System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate(this.OnBeginUpdateInPBElement);
            }
            if ((this.onEndUpdateInPBElementDelegate == null)) {
                this.onEndUpdateInPBElementDelegate = new System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate(this.OnEndUpdateInPBElement);
            }
            if ((this.onUpdateInPBElementCompletedDelegate == null)) {
                this.onUpdateInPBElementCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateInPBElementCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateInPBElementDelegate, new object[] {
                        PoshCode,
                        SenderType,
                        impersonation}, this.onEndUpdateInPBElementDelegate, this.onUpdateInPBElementCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginUpdateChart(string PoshCode, bool impersonation, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateChart(PoshCode, impersonation, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PoshBoard.UIClasses.PBChartSerie PowerShellService.EndUpdateChart(System.IAsyncResult result) {
            return base.Channel.EndUpdateChart(result);
        }

        private System.IAsyncResult OnBeginUpdateChart(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string PoshCode = ((string)(inValues[0]));
            bool impersonation = ((bool)(inValues[1]));
            return ((PowerShellService)(this)).BeginUpdateChart(PoshCode, impersonation, callback, asyncState);
        }

        private object[] OnEndUpdateChart(System.IAsyncResult result) {
            PoshBoard.UIClasses.PBChartSerie retVal = ((PowerShellService)(this)).EndUpdateChart(result);
            return new object[] {
                    retVal};
        }

        private void OnUpdateChartCompleted(object state) {
            if ((this.UpdateChartCompleted != null)) {
                System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateChartCompleted(this, new UpdateChartCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void UpdateChartAsync(string PoshCode, bool impersonation) {
            this.UpdateChartAsync(PoshCode, impersonation, null);
        }

        public void UpdateChartAsync(string PoshCode, bool impersonation, object userState) {
            if ((this.onBeginUpdateChartDelegate == null)) {
                this.onBeginUpdateChartDelegate = new System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate(this.OnBeginUpdateChart);
            }
            if ((this.onEndUpdateChartDelegate == null)) {
                this.onEndUpdateChartDelegate = new System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate(this.OnEndUpdateChart);
            }
            if ((this.onUpdateChartCompletedDelegate == null)) {
                this.onUpdateChartCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateChartCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateChartDelegate, new object[] {
                        PoshCode,
                        impersonation}, this.onEndUpdateChartDelegate, this.onUpdateChartCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginSaveScript(string PoshCode, string PortalName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveScript(PoshCode, PortalName, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void PowerShellService.EndSaveScript(System.IAsyncResult result) {
            base.Channel.EndSaveScript(result);
        }

        private System.IAsyncResult OnBeginSaveScript(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string PoshCode = ((string)(inValues[0]));
            string PortalName = ((string)(inValues[1]));
            return ((PowerShellService)(this)).BeginSaveScript(PoshCode, PortalName, callback, asyncState);
        }

        private object[] OnEndSaveScript(System.IAsyncResult result) {
            ((PowerShellService)(this)).EndSaveScript(result);
            return null;
        }

        private void OnSaveScriptCompleted(object state) {
            if ((this.SaveScriptCompleted != null)) {
                System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveScriptCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SaveScriptAsync(string PoshCode, string PortalName) {
            this.SaveScriptAsync(PoshCode, PortalName, null);
        }

        public void SaveScriptAsync(string PoshCode, string PortalName, object userState) {
            if ((this.onBeginSaveScriptDelegate == null)) {
                this.onBeginSaveScriptDelegate = new System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate(this.OnBeginSaveScript);
            }
            if ((this.onEndSaveScriptDelegate == null)) {
                this.onEndSaveScriptDelegate = new System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate(this.OnEndSaveScript);
            }
            if ((this.onSaveScriptCompletedDelegate == null)) {
                this.onSaveScriptCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveScriptCompleted);
            }
            base.InvokeAsync(this.onBeginSaveScriptDelegate, new object[] {
                        PoshCode,
                        PortalName}, this.onEndSaveScriptDelegate, this.onSaveScriptCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginLoadConfig(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadConfig(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PoshBoard.UIClasses.PBConfiguration PowerShellService.EndLoadConfig(System.IAsyncResult result) {
            return base.Channel.EndLoadConfig(result);
        }

        private System.IAsyncResult OnBeginLoadConfig(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((PowerShellService)(this)).BeginLoadConfig(callback, asyncState);
        }

        private object[] OnEndLoadConfig(System.IAsyncResult result) {
            PoshBoard.UIClasses.PBConfiguration retVal = ((PowerShellService)(this)).EndLoadConfig(result);
            return new object[] {
                    retVal};
        }

        private void OnLoadConfigCompleted(object state) {
            if ((this.LoadConfigCompleted != null)) {
                System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadConfigCompleted(this, new LoadConfigCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void LoadConfigAsync() {
            this.LoadConfigAsync(null);
        }

        public void LoadConfigAsync(object userState) {
            if ((this.onBeginLoadConfigDelegate == null)) {
                this.onBeginLoadConfigDelegate = new System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate(this.OnBeginLoadConfig);
            }
            if ((this.onEndLoadConfigDelegate == null)) {
                this.onEndLoadConfigDelegate = new System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate(this.OnEndLoadConfig);
            }
            if ((this.onLoadConfigCompletedDelegate == null)) {
                this.onLoadConfigCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadConfigCompleted);
            }
            base.InvokeAsync(this.onBeginLoadConfigDelegate, null, this.onEndLoadConfigDelegate, this.onLoadConfigCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginSaveConfig(PoshBoard.UIClasses.PBConfiguration currentConfig, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveConfig(currentConfig, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void PowerShellService.EndSaveConfig(System.IAsyncResult result) {
            base.Channel.EndSaveConfig(result);
        }

        private System.IAsyncResult OnBeginSaveConfig(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PoshBoard.UIClasses.PBConfiguration currentConfig = ((PoshBoard.UIClasses.PBConfiguration)(inValues[0]));
            return ((PowerShellService)(this)).BeginSaveConfig(currentConfig, callback, asyncState);
        }

        private object[] OnEndSaveConfig(System.IAsyncResult result) {
            ((PowerShellService)(this)).EndSaveConfig(result);
            return null;
        }

        private void OnSaveConfigCompleted(object state) {
            if ((this.SaveConfigCompleted != null)) {
                System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveConfigCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SaveConfigAsync(PoshBoard.UIClasses.PBConfiguration currentConfig) {
            this.SaveConfigAsync(currentConfig, null);
        }

        public void SaveConfigAsync(PoshBoard.UIClasses.PBConfiguration currentConfig, object userState) {
            if ((this.onBeginSaveConfigDelegate == null)) {
                this.onBeginSaveConfigDelegate = new System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate(this.OnBeginSaveConfig);
            }
            if ((this.onEndSaveConfigDelegate == null)) {
                this.onEndSaveConfigDelegate = new System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate(this.OnEndSaveConfig);
            }
            if ((this.onSaveConfigCompletedDelegate == null)) {
                this.onSaveConfigCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveConfigCompleted);
            }
            base.InvokeAsync(this.onBeginSaveConfigDelegate, new object[] {
                        currentConfig}, this.onEndSaveConfigDelegate, this.onSaveConfigCompletedDelegate, userState);
        }

        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }

        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }

        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void OpenAsync() {
            this.OpenAsync(null);
        }

        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }

        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }

        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }

        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<PowerShellService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void CloseAsync() {
            this.CloseAsync(null);
        }

        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }

        protected override PowerShellService CreateChannel() {
            return new PowerShellServiceClientChannel(this);
        }

        private class PowerShellServiceClientChannel : System.ServiceModel.ClientBase<PowerShellService>.ChannelBase<PowerShellService>, PowerShellService {

            public PowerShellServiceClientChannel(System.ServiceModel.ClientBase<PowerShellService> client) : 
                    base(client) {
            }

            public System.IAsyncResult BeginGenerateString(string PoshCode, bool impersonation, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = PoshCode;
                _args[1] = impersonation;
                System.IAsyncResult _result = base.BeginInvoke("GenerateString", _args, callback, asyncState);
                return _result;
            }

            public string EndGenerateString(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GenerateString", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginGeneratePBElement(string PoshCode, bool impersonation, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = PoshCode;
                _args[1] = impersonation;
                System.IAsyncResult _result = base.BeginInvoke("GeneratePBElement", _args, callback, asyncState);
                return _result;
            }

            public PoshBoard.UIClasses.PBElement EndGeneratePBElement(System.IAsyncResult result) {
                object[] _args = new object[0];
                PoshBoard.UIClasses.PBElement _result = ((PoshBoard.UIClasses.PBElement)(base.EndInvoke("GeneratePBElement", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginUpdatePBElement(string PoshCode, string SenderType, bool impersonation, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = PoshCode;
                _args[1] = SenderType;
                _args[2] = impersonation;
                System.IAsyncResult _result = base.BeginInvoke("UpdatePBElement", _args, callback, asyncState);
                return _result;
            }

            public PoshBoard.UIClasses.PBElement EndUpdatePBElement(System.IAsyncResult result) {
                object[] _args = new object[0];
                PoshBoard.UIClasses.PBElement _result = ((PoshBoard.UIClasses.PBElement)(base.EndInvoke("UpdatePBElement", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginUpdateInPBElement(string PoshCode, string SenderType, bool impersonation, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = PoshCode;
                _args[1] = SenderType;
                _args[2] = impersonation;
                System.IAsyncResult _result = base.BeginInvoke("UpdateInPBElement", _args, callback, asyncState);
                return _result;
            }

            public PoshBoard.UIClasses.PBElement EndUpdateInPBElement(System.IAsyncResult result) {
                object[] _args = new object[0];
                PoshBoard.UIClasses.PBElement _result = ((PoshBoard.UIClasses.PBElement)(base.EndInvoke("UpdateInPBElement", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginUpdateChart(string PoshCode, bool impersonation, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = PoshCode;
                _args[1] = impersonation;
                System.IAsyncResult _result = base.BeginInvoke("UpdateChart", _args, callback, asyncState);
                return _result;
            }

            public PoshBoard.UIClasses.PBChartSerie EndUpdateChart(System.IAsyncResult result) {
                object[] _args = new object[0];
                PoshBoard.UIClasses.PBChartSerie _result = ((PoshBoard.UIClasses.PBChartSerie)(base.EndInvoke("UpdateChart", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginSaveScript(string PoshCode, string PortalName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = PoshCode;
                _args[1] = PortalName;
                System.IAsyncResult _result = base.BeginInvoke("SaveScript", _args, callback, asyncState);
                return _result;
            }

            public void EndSaveScript(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SaveScript", _args, result);
            }

            public System.IAsyncResult BeginLoadConfig(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("LoadConfig", _args, callback, asyncState);
                return _result;
            }

            public PoshBoard.UIClasses.PBConfiguration EndLoadConfig(System.IAsyncResult result) {
                object[] _args = new object[0];
                PoshBoard.UIClasses.PBConfiguration _result = ((PoshBoard.UIClasses.PBConfiguration)(base.EndInvoke("LoadConfig", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginSaveConfig(PoshBoard.UIClasses.PBConfiguration currentConfig, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = currentConfig;
                System.IAsyncResult _result = base.BeginInvoke("SaveConfig", _args, callback, asyncState);
                return _result;
            }

            public void EndSaveConfig(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SaveConfig", _args, result);
            }
        }
    }
}
