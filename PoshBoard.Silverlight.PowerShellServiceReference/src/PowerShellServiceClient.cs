namespace PoshBoard.Silverlight.PowerShellServiceReference {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class PowerShellServiceClient : System.ServiceModel.ClientBase<PowerShellService>, PowerShellService {
        
        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginGeneratePBElementDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndGeneratePBElementDelegate;
        
        private System.Threading.SendOrPostCallback onGeneratePBElementCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginUpdatePBelementDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndUpdatePBelementDelegate;
        
        private System.Threading.SendOrPostCallback onUpdatePBelementCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginSaveScriptDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndSaveScriptDelegate;
        
        private System.Threading.SendOrPostCallback onSaveScriptCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginCheckSuperAdminDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndCheckSuperAdminDelegate;
        
        private System.Threading.SendOrPostCallback onCheckSuperAdminCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginLoadConfigDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndLoadConfigDelegate;
        
        private System.Threading.SendOrPostCallback onLoadConfigCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginSaveConfigDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndSaveConfigDelegate;
        
        private System.Threading.SendOrPostCallback onSaveConfigCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginLoadSuperAdminsDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndLoadSuperAdminsDelegate;
        
        private System.Threading.SendOrPostCallback onLoadSuperAdminsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginSaveSuperAdminsDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndSaveSuperAdminsDelegate;
        
        private System.Threading.SendOrPostCallback onSaveSuperAdminsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.BeginOperationDelegate onBeginGetCurrentUserConfigDelegate;
        
        private System.ServiceModel.ClientBase<PowerShellService>.EndOperationDelegate onEndGetCurrentUserConfigDelegate;
        
        private System.Threading.SendOrPostCallback onGetCurrentUserConfigCompletedDelegate;
        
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an Ht" +
                            "tpCookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<GeneratePBElementCompletedEventArgs> GeneratePBElementCompleted;
        
        public event System.EventHandler<UpdatePBelementCompletedEventArgs> UpdatePBelementCompleted;
        
        public event System.EventHandler<SaveScriptCompletedEventArgs> SaveScriptCompleted;
        
        public event System.EventHandler<CheckSuperAdminCompletedEventArgs> CheckSuperAdminCompleted;
        
        public event System.EventHandler<LoadConfigCompletedEventArgs> LoadConfigCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SaveConfigCompleted;
        
        public event System.EventHandler<LoadSuperAdminsCompletedEventArgs> LoadSuperAdminsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SaveSuperAdminsCompleted;
        
        public event System.EventHandler<GetCurrentUserConfigCompletedEventArgs> GetCurrentUserConfigCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginGeneratePBElement(string code, bool impersonation, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGeneratePBElement(code, impersonation, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PoshBoard.UIClasses.PBElement PowerShellService.EndGeneratePBElement(System.IAsyncResult result) {
            return base.Channel.EndGeneratePBElement(result);
        }
        
        private System.IAsyncResult OnBeginGeneratePBElement(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string code = ((string)(inValues[0]));
            bool impersonation = ((bool)(inValues[1]));
            return ((PowerShellService)(this)).BeginGeneratePBElement(code, impersonation, callback, asyncState);
        }
        
        private object[] OnEndGeneratePBElement(System.IAsyncResult result) {
            PoshBoard.UIClasses.PBElement retVal = ((PowerShellService)(this)).EndGeneratePBElement(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGeneratePBElementCompleted(object state) {
            if ((this.GeneratePBElementCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GeneratePBElementCompleted(this, new GeneratePBElementCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GeneratePBElementAsync(string code, bool impersonation) {
            this.GeneratePBElementAsync(code, impersonation, null);
        }
        
        public void GeneratePBElementAsync(string code, bool impersonation, object userState) {
            if ((this.onBeginGeneratePBElementDelegate == null)) {
                this.onBeginGeneratePBElementDelegate = new BeginOperationDelegate(this.OnBeginGeneratePBElement);
            }
            if ((this.onEndGeneratePBElementDelegate == null)) {
                this.onEndGeneratePBElementDelegate = new EndOperationDelegate(this.OnEndGeneratePBElement);
            }
            if ((this.onGeneratePBElementCompletedDelegate == null)) {
                this.onGeneratePBElementCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGeneratePBElementCompleted);
            }
            base.InvokeAsync(this.onBeginGeneratePBElementDelegate, new object[] {
                        code,
                        impersonation}, this.onEndGeneratePBElementDelegate, this.onGeneratePBElementCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginUpdatePBelement(string code, bool impersonation, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdatePBelement(code, impersonation, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PoshBoard.UIClasses.PBElement PowerShellService.EndUpdatePBelement(System.IAsyncResult result) {
            return base.Channel.EndUpdatePBelement(result);
        }
        
        private System.IAsyncResult OnBeginUpdatePBelement(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string code = ((string)(inValues[0]));
            bool impersonation = ((bool)(inValues[1]));
            return ((PowerShellService)(this)).BeginUpdatePBelement(code, impersonation, callback, asyncState);
        }
        
        private object[] OnEndUpdatePBelement(System.IAsyncResult result) {
            PoshBoard.UIClasses.PBElement retVal = ((PowerShellService)(this)).EndUpdatePBelement(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdatePBelementCompleted(object state) {
            if ((this.UpdatePBelementCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdatePBelementCompleted(this, new UpdatePBelementCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdatePBelementAsync(string code, bool impersonation) {
            this.UpdatePBelementAsync(code, impersonation, null);
        }
        
        public void UpdatePBelementAsync(string code, bool impersonation, object userState) {
            if ((this.onBeginUpdatePBelementDelegate == null)) {
                this.onBeginUpdatePBelementDelegate = new BeginOperationDelegate(this.OnBeginUpdatePBelement);
            }
            if ((this.onEndUpdatePBelementDelegate == null)) {
                this.onEndUpdatePBelementDelegate = new EndOperationDelegate(this.OnEndUpdatePBelement);
            }
            if ((this.onUpdatePBelementCompletedDelegate == null)) {
                this.onUpdatePBelementCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdatePBelementCompleted);
            }
            base.InvokeAsync(this.onBeginUpdatePBelementDelegate, new object[] {
                        code,
                        impersonation}, this.onEndUpdatePBelementDelegate, this.onUpdatePBelementCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginSaveScript(string poshCode, string pageName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveScript(poshCode, pageName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string PowerShellService.EndSaveScript(System.IAsyncResult result) {
            return base.Channel.EndSaveScript(result);
        }
        
        private System.IAsyncResult OnBeginSaveScript(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string poshCode = ((string)(inValues[0]));
            string pageName = ((string)(inValues[1]));
            return ((PowerShellService)(this)).BeginSaveScript(poshCode, pageName, callback, asyncState);
        }
        
        private object[] OnEndSaveScript(System.IAsyncResult result) {
            string retVal = ((PowerShellService)(this)).EndSaveScript(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSaveScriptCompleted(object state) {
            if ((this.SaveScriptCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveScriptCompleted(this, new SaveScriptCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveScriptAsync(string poshCode, string pageName) {
            this.SaveScriptAsync(poshCode, pageName, null);
        }
        
        public void SaveScriptAsync(string poshCode, string pageName, object userState) {
            if ((this.onBeginSaveScriptDelegate == null)) {
                this.onBeginSaveScriptDelegate = new BeginOperationDelegate(this.OnBeginSaveScript);
            }
            if ((this.onEndSaveScriptDelegate == null)) {
                this.onEndSaveScriptDelegate = new EndOperationDelegate(this.OnEndSaveScript);
            }
            if ((this.onSaveScriptCompletedDelegate == null)) {
                this.onSaveScriptCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveScriptCompleted);
            }
            base.InvokeAsync(this.onBeginSaveScriptDelegate, new object[] {
                        poshCode,
                        pageName}, this.onEndSaveScriptDelegate, this.onSaveScriptCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginCheckSuperAdmin(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckSuperAdmin(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool PowerShellService.EndCheckSuperAdmin(System.IAsyncResult result) {
            return base.Channel.EndCheckSuperAdmin(result);
        }
        
        private System.IAsyncResult OnBeginCheckSuperAdmin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((PowerShellService)(this)).BeginCheckSuperAdmin(callback, asyncState);
        }
        
        private object[] OnEndCheckSuperAdmin(System.IAsyncResult result) {
            bool retVal = ((PowerShellService)(this)).EndCheckSuperAdmin(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCheckSuperAdminCompleted(object state) {
            if ((this.CheckSuperAdminCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CheckSuperAdminCompleted(this, new CheckSuperAdminCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CheckSuperAdminAsync() {
            this.CheckSuperAdminAsync(null);
        }
        
        public void CheckSuperAdminAsync(object userState) {
            if ((this.onBeginCheckSuperAdminDelegate == null)) {
                this.onBeginCheckSuperAdminDelegate = new BeginOperationDelegate(this.OnBeginCheckSuperAdmin);
            }
            if ((this.onEndCheckSuperAdminDelegate == null)) {
                this.onEndCheckSuperAdminDelegate = new EndOperationDelegate(this.OnEndCheckSuperAdmin);
            }
            if ((this.onCheckSuperAdminCompletedDelegate == null)) {
                this.onCheckSuperAdminCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckSuperAdminCompleted);
            }
            base.InvokeAsync(this.onBeginCheckSuperAdminDelegate, null, this.onEndCheckSuperAdminDelegate, this.onCheckSuperAdminCompletedDelegate, userState);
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
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.LoadConfigCompleted(this, new LoadConfigCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoadConfigAsync() {
            this.LoadConfigAsync(null);
        }
        
        public void LoadConfigAsync(object userState) {
            if ((this.onBeginLoadConfigDelegate == null)) {
                this.onBeginLoadConfigDelegate = new BeginOperationDelegate(this.OnBeginLoadConfig);
            }
            if ((this.onEndLoadConfigDelegate == null)) {
                this.onEndLoadConfigDelegate = new EndOperationDelegate(this.OnEndLoadConfig);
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
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveConfigCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveConfigAsync(PoshBoard.UIClasses.PBConfiguration currentConfig) {
            this.SaveConfigAsync(currentConfig, null);
        }
        
        public void SaveConfigAsync(PoshBoard.UIClasses.PBConfiguration currentConfig, object userState) {
            if ((this.onBeginSaveConfigDelegate == null)) {
                this.onBeginSaveConfigDelegate = new BeginOperationDelegate(this.OnBeginSaveConfig);
            }
            if ((this.onEndSaveConfigDelegate == null)) {
                this.onEndSaveConfigDelegate = new EndOperationDelegate(this.OnEndSaveConfig);
            }
            if ((this.onSaveConfigCompletedDelegate == null)) {
                this.onSaveConfigCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveConfigCompleted);
            }
            base.InvokeAsync(this.onBeginSaveConfigDelegate, new object[] {
                        currentConfig}, this.onEndSaveConfigDelegate, this.onSaveConfigCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginLoadSuperAdmins(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadSuperAdmins(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<PoshBoard.UIClasses.Access> PowerShellService.EndLoadSuperAdmins(System.IAsyncResult result) {
            return base.Channel.EndLoadSuperAdmins(result);
        }
        
        private System.IAsyncResult OnBeginLoadSuperAdmins(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((PowerShellService)(this)).BeginLoadSuperAdmins(callback, asyncState);
        }
        
        private object[] OnEndLoadSuperAdmins(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<PoshBoard.UIClasses.Access> retVal = ((PowerShellService)(this)).EndLoadSuperAdmins(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoadSuperAdminsCompleted(object state) {
            if ((this.LoadSuperAdminsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.LoadSuperAdminsCompleted(this, new LoadSuperAdminsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoadSuperAdminsAsync() {
            this.LoadSuperAdminsAsync(null);
        }
        
        public void LoadSuperAdminsAsync(object userState) {
            if ((this.onBeginLoadSuperAdminsDelegate == null)) {
                this.onBeginLoadSuperAdminsDelegate = new BeginOperationDelegate(this.OnBeginLoadSuperAdmins);
            }
            if ((this.onEndLoadSuperAdminsDelegate == null)) {
                this.onEndLoadSuperAdminsDelegate = new EndOperationDelegate(this.OnEndLoadSuperAdmins);
            }
            if ((this.onLoadSuperAdminsCompletedDelegate == null)) {
                this.onLoadSuperAdminsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadSuperAdminsCompleted);
            }
            base.InvokeAsync(this.onBeginLoadSuperAdminsDelegate, null, this.onEndLoadSuperAdminsDelegate, this.onLoadSuperAdminsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginSaveSuperAdmins(PoshBoard.UIClasses.PBPage adminsList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveSuperAdmins(adminsList, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void PowerShellService.EndSaveSuperAdmins(System.IAsyncResult result) {
            base.Channel.EndSaveSuperAdmins(result);
        }
        
        private System.IAsyncResult OnBeginSaveSuperAdmins(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PoshBoard.UIClasses.PBPage adminsList = ((PoshBoard.UIClasses.PBPage)(inValues[0]));
            return ((PowerShellService)(this)).BeginSaveSuperAdmins(adminsList, callback, asyncState);
        }
        
        private object[] OnEndSaveSuperAdmins(System.IAsyncResult result) {
            ((PowerShellService)(this)).EndSaveSuperAdmins(result);
            return null;
        }
        
        private void OnSaveSuperAdminsCompleted(object state) {
            if ((this.SaveSuperAdminsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveSuperAdminsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveSuperAdminsAsync(PoshBoard.UIClasses.PBPage adminsList) {
            this.SaveSuperAdminsAsync(adminsList, null);
        }
        
        public void SaveSuperAdminsAsync(PoshBoard.UIClasses.PBPage adminsList, object userState) {
            if ((this.onBeginSaveSuperAdminsDelegate == null)) {
                this.onBeginSaveSuperAdminsDelegate = new BeginOperationDelegate(this.OnBeginSaveSuperAdmins);
            }
            if ((this.onEndSaveSuperAdminsDelegate == null)) {
                this.onEndSaveSuperAdminsDelegate = new EndOperationDelegate(this.OnEndSaveSuperAdmins);
            }
            if ((this.onSaveSuperAdminsCompletedDelegate == null)) {
                this.onSaveSuperAdminsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveSuperAdminsCompleted);
            }
            base.InvokeAsync(this.onBeginSaveSuperAdminsDelegate, new object[] {
                        adminsList}, this.onEndSaveSuperAdminsDelegate, this.onSaveSuperAdminsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginGetCurrentUserConfig(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentUserConfig(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PoshBoard.UIClasses.PBUser PowerShellService.EndGetCurrentUserConfig(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentUserConfig(result);
        }
        
        private System.IAsyncResult OnBeginGetCurrentUserConfig(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((PowerShellService)(this)).BeginGetCurrentUserConfig(callback, asyncState);
        }
        
        private object[] OnEndGetCurrentUserConfig(System.IAsyncResult result) {
            PoshBoard.UIClasses.PBUser retVal = ((PowerShellService)(this)).EndGetCurrentUserConfig(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCurrentUserConfigCompleted(object state) {
            if ((this.GetCurrentUserConfigCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCurrentUserConfigCompleted(this, new GetCurrentUserConfigCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCurrentUserConfigAsync() {
            this.GetCurrentUserConfigAsync(null);
        }
        
        public void GetCurrentUserConfigAsync(object userState) {
            if ((this.onBeginGetCurrentUserConfigDelegate == null)) {
                this.onBeginGetCurrentUserConfigDelegate = new BeginOperationDelegate(this.OnBeginGetCurrentUserConfig);
            }
            if ((this.onEndGetCurrentUserConfigDelegate == null)) {
                this.onEndGetCurrentUserConfigDelegate = new EndOperationDelegate(this.OnEndGetCurrentUserConfig);
            }
            if ((this.onGetCurrentUserConfigCompletedDelegate == null)) {
                this.onGetCurrentUserConfigCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCurrentUserConfigCompleted);
            }
            base.InvokeAsync(this.onBeginGetCurrentUserConfigDelegate, null, this.onEndGetCurrentUserConfigDelegate, this.onGetCurrentUserConfigCompletedDelegate, userState);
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
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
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
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override PowerShellService CreateChannel() {
            return new PowerShellServiceClientChannel(this);
        }
        
        private class PowerShellServiceClientChannel : ChannelBase<PowerShellService>, PowerShellService {
            
            public PowerShellServiceClientChannel(System.ServiceModel.ClientBase<PowerShellService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGeneratePBElement(string code, bool impersonation, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = code;
                _args[1] = impersonation;
                System.IAsyncResult _result = base.BeginInvoke("GeneratePBElement", _args, callback, asyncState);
                return _result;
            }
            
            public PoshBoard.UIClasses.PBElement EndGeneratePBElement(System.IAsyncResult result) {
                object[] _args = new object[0];
                PoshBoard.UIClasses.PBElement _result = ((PoshBoard.UIClasses.PBElement)(base.EndInvoke("GeneratePBElement", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdatePBelement(string code, bool impersonation, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = code;
                _args[1] = impersonation;
                System.IAsyncResult _result = base.BeginInvoke("UpdatePBelement", _args, callback, asyncState);
                return _result;
            }
            
            public PoshBoard.UIClasses.PBElement EndUpdatePBelement(System.IAsyncResult result) {
                object[] _args = new object[0];
                PoshBoard.UIClasses.PBElement _result = ((PoshBoard.UIClasses.PBElement)(base.EndInvoke("UpdatePBelement", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSaveScript(string poshCode, string pageName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = poshCode;
                _args[1] = pageName;
                System.IAsyncResult _result = base.BeginInvoke("SaveScript", _args, callback, asyncState);
                return _result;
            }
            
            public string EndSaveScript(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("SaveScript", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginCheckSuperAdmin(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("CheckSuperAdmin", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndCheckSuperAdmin(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("CheckSuperAdmin", _args, result)));
                return _result;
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
            
            public System.IAsyncResult BeginLoadSuperAdmins(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("LoadSuperAdmins", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<PoshBoard.UIClasses.Access> EndLoadSuperAdmins(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<PoshBoard.UIClasses.Access> _result = ((System.Collections.ObjectModel.ObservableCollection<PoshBoard.UIClasses.Access>)(base.EndInvoke("LoadSuperAdmins", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSaveSuperAdmins(PoshBoard.UIClasses.PBPage adminsList, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = adminsList;
                System.IAsyncResult _result = base.BeginInvoke("SaveSuperAdmins", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSaveSuperAdmins(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SaveSuperAdmins", _args, result);
            }
            
            public System.IAsyncResult BeginGetCurrentUserConfig(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetCurrentUserConfig", _args, callback, asyncState);
                return _result;
            }
            
            public PoshBoard.UIClasses.PBUser EndGetCurrentUserConfig(System.IAsyncResult result) {
                object[] _args = new object[0];
                PoshBoard.UIClasses.PBUser _result = ((PoshBoard.UIClasses.PBUser)(base.EndInvoke("GetCurrentUserConfig", _args, result)));
                return _result;
            }
        }
    }
}
