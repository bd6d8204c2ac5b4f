using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.ServiceModel;
using PoshBoard.UIClasses;
using PoshBoard.Silverlight.PowerShellServiceReference;

namespace PoshBoard.Silverlight.PowerShellServiceReference {
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class PowerShellServiceClient : ClientBase<PowerShellService>, PowerShellService {
        private BeginOperationDelegate onBeginGeneratePBElementDelegate;
        
        private EndOperationDelegate onEndGeneratePBElementDelegate;
        
        private SendOrPostCallback onGeneratePBElementCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdatePBelementDelegate;
        
        private EndOperationDelegate onEndUpdatePBelementDelegate;
        
        private SendOrPostCallback onUpdatePBelementCompletedDelegate;
        
        private BeginOperationDelegate onBeginSaveImageDelegate;
        
        private EndOperationDelegate onEndSaveImageDelegate;
        
        private SendOrPostCallback onSaveImageCompletedDelegate;
        
        private BeginOperationDelegate onBeginSaveScriptDelegate;
        
        private EndOperationDelegate onEndSaveScriptDelegate;
        
        private SendOrPostCallback onSaveScriptCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdatePageDelegate;
        
        private EndOperationDelegate onEndUpdatePageDelegate;
        
        private SendOrPostCallback onUpdatePageCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeletePageDelegate;
        
        private EndOperationDelegate onEndDeletePageDelegate;
        
        private SendOrPostCallback onDeletePageCompletedDelegate;
        
        private BeginOperationDelegate onBeginSaveWidgetsDelegate;
        
        private EndOperationDelegate onEndSaveWidgetsDelegate;
        
        private SendOrPostCallback onSaveWidgetsCompletedDelegate;
        
        private BeginOperationDelegate onBeginSavePagesDelegate;
        
        private EndOperationDelegate onEndSavePagesDelegate;
        
        private SendOrPostCallback onSavePagesCompletedDelegate;
        
        private BeginOperationDelegate onBeginSavePageDelegate;
        
        private EndOperationDelegate onEndSavePageDelegate;
        
        private SendOrPostCallback onSavePageCompletedDelegate;
        
        private BeginOperationDelegate onBeginCheckSuperAdminDelegate;
        
        private EndOperationDelegate onEndCheckSuperAdminDelegate;
        
        private SendOrPostCallback onCheckSuperAdminCompletedDelegate;
        
        private BeginOperationDelegate onBeginLoadConfigDelegate;
        
        private EndOperationDelegate onEndLoadConfigDelegate;
        
        private SendOrPostCallback onLoadConfigCompletedDelegate;
        
        private BeginOperationDelegate onBeginSaveConfigDelegate;
        
        private EndOperationDelegate onEndSaveConfigDelegate;
        
        private SendOrPostCallback onSaveConfigCompletedDelegate;
        
        private BeginOperationDelegate onBeginLoadSuperAdminsDelegate;
        
        private EndOperationDelegate onEndLoadSuperAdminsDelegate;
        
        private SendOrPostCallback onLoadSuperAdminsCompletedDelegate;
        
        private BeginOperationDelegate onBeginSaveSuperAdminsDelegate;
        
        private EndOperationDelegate onEndSaveSuperAdminsDelegate;
        
        private SendOrPostCallback onSaveSuperAdminsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCurrentUserConfigDelegate;
        
        private EndOperationDelegate onEndGetCurrentUserConfigDelegate;
        
        private SendOrPostCallback onGetCurrentUserConfigCompletedDelegate;
        
        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private SendOrPostCallback onCloseCompletedDelegate;

        public event System.EventHandler<GeneratePBElementCompletedEventArgs> GeneratePBElementCompleted;
        
        public event System.EventHandler<UpdatePBelementCompletedEventArgs> UpdatePBelementCompleted;
        
        public event System.EventHandler<SaveImageCompletedEventArgs> SaveImageCompleted;
        
        public event System.EventHandler<SaveScriptCompletedEventArgs> SaveScriptCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdatePageCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeletePageCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SaveWidgetsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SavePagesCompleted;
        
        public event System.EventHandler<SavePageCompletedEventArgs> SavePageCompleted;
        
        public event System.EventHandler<CheckSuperAdminCompletedEventArgs> CheckSuperAdminCompleted;
        
        public event System.EventHandler<LoadConfigCompletedEventArgs> LoadConfigCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SaveConfigCompleted;
        
        public event System.EventHandler<LoadSuperAdminsCompletedEventArgs> LoadSuperAdminsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SaveSuperAdminsCompleted;
        
        public event System.EventHandler<GetCurrentUserConfigCompletedEventArgs> GetCurrentUserConfigCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains a" +
                            "n HttpCookieContainerBindingElement.");
                }
            }
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginGeneratePBElement(string code, bool impersonation, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGeneratePBElement(code, impersonation, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        PBElement PowerShellService.EndGeneratePBElement(System.IAsyncResult result) {
            return base.Channel.EndGeneratePBElement(result);
        }
        
        private System.IAsyncResult OnBeginGeneratePBElement(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string code = ((string)(inValues[0]));
            bool impersonation = ((bool)(inValues[1]));
            return ((PowerShellService)(this)).BeginGeneratePBElement(code, impersonation, callback, asyncState);
        }
        
        private object[] OnEndGeneratePBElement(System.IAsyncResult result) {
            PBElement retVal = ((PowerShellService)(this)).EndGeneratePBElement(result);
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
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginUpdatePBelement(string code, bool impersonation, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdatePBelement(code, impersonation, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        PBElement PowerShellService.EndUpdatePBelement(System.IAsyncResult result) {
            return base.Channel.EndUpdatePBelement(result);
        }
        
        private System.IAsyncResult OnBeginUpdatePBelement(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string code = ((string)(inValues[0]));
            bool impersonation = ((bool)(inValues[1]));
            return ((PowerShellService)(this)).BeginUpdatePBelement(code, impersonation, callback, asyncState);
        }
        
        private object[] OnEndUpdatePBelement(System.IAsyncResult result) {
            PBElement retVal = ((PowerShellService)(this)).EndUpdatePBelement(result);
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
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginSaveImage(string image, string name, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveImage(image, name, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        bool PowerShellService.EndSaveImage(System.IAsyncResult result) {
            return base.Channel.EndSaveImage(result);
        }
        
        private System.IAsyncResult OnBeginSaveImage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string image = ((string)(inValues[0]));
            string name = ((string)(inValues[1]));
            return ((PowerShellService)(this)).BeginSaveImage(image, name, callback, asyncState);
        }
        
        private object[] OnEndSaveImage(System.IAsyncResult result) {
            bool retVal = ((PowerShellService)(this)).EndSaveImage(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSaveImageCompleted(object state) {
            if ((this.SaveImageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveImageCompleted(this, new SaveImageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveImageAsync(string image, string name) {
            this.SaveImageAsync(image, name, null);
        }
        
        public void SaveImageAsync(string image, string name, object userState) {
            if ((this.onBeginSaveImageDelegate == null)) {
                this.onBeginSaveImageDelegate = new BeginOperationDelegate(this.OnBeginSaveImage);
            }
            if ((this.onEndSaveImageDelegate == null)) {
                this.onEndSaveImageDelegate = new EndOperationDelegate(this.OnEndSaveImage);
            }
            if ((this.onSaveImageCompletedDelegate == null)) {
                this.onSaveImageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveImageCompleted);
            }
            base.InvokeAsync(this.onBeginSaveImageDelegate, new object[] {
                        image,
                        name}, this.onEndSaveImageDelegate, this.onSaveImageCompletedDelegate, userState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginSaveScript(PBWidget widget, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveScript(widget, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        string PowerShellService.EndSaveScript(System.IAsyncResult result) {
            return base.Channel.EndSaveScript(result);
        }
        
        private System.IAsyncResult OnBeginSaveScript(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PBWidget widget = ((PBWidget)(inValues[0]));
            return ((PowerShellService)(this)).BeginSaveScript(widget, callback, asyncState);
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
        
        public void SaveScriptAsync(PBWidget widget) {
            this.SaveScriptAsync(widget, null);
        }
        
        public void SaveScriptAsync(PBWidget widget, object userState) {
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
                        widget}, this.onEndSaveScriptDelegate, this.onSaveScriptCompletedDelegate, userState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginUpdatePage(PBPage page, string newName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdatePage(page, newName, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        void PowerShellService.EndUpdatePage(System.IAsyncResult result) {
            base.Channel.EndUpdatePage(result);
        }
        
        private System.IAsyncResult OnBeginUpdatePage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PBPage page = ((PBPage)(inValues[0]));
            string newName = ((string)(inValues[1]));
            return ((PowerShellService)(this)).BeginUpdatePage(page, newName, callback, asyncState);
        }
        
        private object[] OnEndUpdatePage(System.IAsyncResult result) {
            ((PowerShellService)(this)).EndUpdatePage(result);
            return null;
        }
        
        private void OnUpdatePageCompleted(object state) {
            if ((this.UpdatePageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdatePageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdatePageAsync(PBPage page, string newName) {
            this.UpdatePageAsync(page, newName, null);
        }
        
        public void UpdatePageAsync(PBPage page, string newName, object userState) {
            if ((this.onBeginUpdatePageDelegate == null)) {
                this.onBeginUpdatePageDelegate = new BeginOperationDelegate(this.OnBeginUpdatePage);
            }
            if ((this.onEndUpdatePageDelegate == null)) {
                this.onEndUpdatePageDelegate = new EndOperationDelegate(this.OnEndUpdatePage);
            }
            if ((this.onUpdatePageCompletedDelegate == null)) {
                this.onUpdatePageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdatePageCompleted);
            }
            base.InvokeAsync(this.onBeginUpdatePageDelegate, new object[] {
                        page,
                        newName}, this.onEndUpdatePageDelegate, this.onUpdatePageCompletedDelegate, userState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginDeletePage(PBPage page, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeletePage(page, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        void PowerShellService.EndDeletePage(System.IAsyncResult result) {
            base.Channel.EndDeletePage(result);
        }
        
        private System.IAsyncResult OnBeginDeletePage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PBPage page = ((PBPage)(inValues[0]));
            return ((PowerShellService)(this)).BeginDeletePage(page, callback, asyncState);
        }
        
        private object[] OnEndDeletePage(System.IAsyncResult result) {
            ((PowerShellService)(this)).EndDeletePage(result);
            return null;
        }
        
        private void OnDeletePageCompleted(object state) {
            if ((this.DeletePageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeletePageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeletePageAsync(PBPage page) {
            this.DeletePageAsync(page, null);
        }
        
        public void DeletePageAsync(PBPage page, object userState) {
            if ((this.onBeginDeletePageDelegate == null)) {
                this.onBeginDeletePageDelegate = new BeginOperationDelegate(this.OnBeginDeletePage);
            }
            if ((this.onEndDeletePageDelegate == null)) {
                this.onEndDeletePageDelegate = new EndOperationDelegate(this.OnEndDeletePage);
            }
            if ((this.onDeletePageCompletedDelegate == null)) {
                this.onDeletePageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeletePageCompleted);
            }
            base.InvokeAsync(this.onBeginDeletePageDelegate, new object[] {
                        page}, this.onEndDeletePageDelegate, this.onDeletePageCompletedDelegate, userState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginSaveWidgets(PBConfiguration currentConfig, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveWidgets(currentConfig, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        void PowerShellService.EndSaveWidgets(System.IAsyncResult result) {
            base.Channel.EndSaveWidgets(result);
        }
        
        private System.IAsyncResult OnBeginSaveWidgets(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PBConfiguration currentConfig = ((PBConfiguration)(inValues[0]));
            return ((PowerShellService)(this)).BeginSaveWidgets(currentConfig, callback, asyncState);
        }
        
        private object[] OnEndSaveWidgets(System.IAsyncResult result) {
            ((PowerShellService)(this)).EndSaveWidgets(result);
            return null;
        }
        
        private void OnSaveWidgetsCompleted(object state) {
            if ((this.SaveWidgetsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveWidgetsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveWidgetsAsync(PBConfiguration currentConfig) {
            this.SaveWidgetsAsync(currentConfig, null);
        }
        
        public void SaveWidgetsAsync(PBConfiguration currentConfig, object userState) {
            if ((this.onBeginSaveWidgetsDelegate == null)) {
                this.onBeginSaveWidgetsDelegate = new BeginOperationDelegate(this.OnBeginSaveWidgets);
            }
            if ((this.onEndSaveWidgetsDelegate == null)) {
                this.onEndSaveWidgetsDelegate = new EndOperationDelegate(this.OnEndSaveWidgets);
            }
            if ((this.onSaveWidgetsCompletedDelegate == null)) {
                this.onSaveWidgetsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveWidgetsCompleted);
            }
            base.InvokeAsync(this.onBeginSaveWidgetsDelegate, new object[] {
                        currentConfig}, this.onEndSaveWidgetsDelegate, this.onSaveWidgetsCompletedDelegate, userState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginSavePages(PBConfiguration config, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSavePages(config, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        void PowerShellService.EndSavePages(System.IAsyncResult result) {
            base.Channel.EndSavePages(result);
        }
        
        private System.IAsyncResult OnBeginSavePages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PBConfiguration config = ((PBConfiguration)(inValues[0]));
            return ((PowerShellService)(this)).BeginSavePages(config, callback, asyncState);
        }
        
        private object[] OnEndSavePages(System.IAsyncResult result) {
            ((PowerShellService)(this)).EndSavePages(result);
            return null;
        }
        
        private void OnSavePagesCompleted(object state) {
            if ((this.SavePagesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SavePagesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SavePagesAsync(PBConfiguration config) {
            this.SavePagesAsync(config, null);
        }
        
        public void SavePagesAsync(PBConfiguration config, object userState) {
            if ((this.onBeginSavePagesDelegate == null)) {
                this.onBeginSavePagesDelegate = new BeginOperationDelegate(this.OnBeginSavePages);
            }
            if ((this.onEndSavePagesDelegate == null)) {
                this.onEndSavePagesDelegate = new EndOperationDelegate(this.OnEndSavePages);
            }
            if ((this.onSavePagesCompletedDelegate == null)) {
                this.onSavePagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSavePagesCompleted);
            }
            base.InvokeAsync(this.onBeginSavePagesDelegate, new object[] {
                        config}, this.onEndSavePagesDelegate, this.onSavePagesCompletedDelegate, userState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginSavePage(PBPage page, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSavePage(page, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        string PowerShellService.EndSavePage(System.IAsyncResult result) {
            return base.Channel.EndSavePage(result);
        }
        
        private System.IAsyncResult OnBeginSavePage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PBPage page = ((PBPage)(inValues[0]));
            return ((PowerShellService)(this)).BeginSavePage(page, callback, asyncState);
        }
        
        private object[] OnEndSavePage(System.IAsyncResult result) {
            string retVal = ((PowerShellService)(this)).EndSavePage(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSavePageCompleted(object state) {
            if ((this.SavePageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SavePageCompleted(this, new SavePageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SavePageAsync(PBPage page) {
            this.SavePageAsync(page, null);
        }
        
        public void SavePageAsync(PBPage page, object userState) {
            if ((this.onBeginSavePageDelegate == null)) {
                this.onBeginSavePageDelegate = new BeginOperationDelegate(this.OnBeginSavePage);
            }
            if ((this.onEndSavePageDelegate == null)) {
                this.onEndSavePageDelegate = new EndOperationDelegate(this.OnEndSavePage);
            }
            if ((this.onSavePageCompletedDelegate == null)) {
                this.onSavePageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSavePageCompleted);
            }
            base.InvokeAsync(this.onBeginSavePageDelegate, new object[] {
                        page}, this.onEndSavePageDelegate, this.onSavePageCompletedDelegate, userState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginCheckSuperAdmin(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckSuperAdmin(callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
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
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginLoadConfig(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadConfig(callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        PBConfiguration PowerShellService.EndLoadConfig(System.IAsyncResult result) {
            return base.Channel.EndLoadConfig(result);
        }
        
        private System.IAsyncResult OnBeginLoadConfig(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((PowerShellService)(this)).BeginLoadConfig(callback, asyncState);
        }
        
        private object[] OnEndLoadConfig(System.IAsyncResult result) {
            PBConfiguration retVal = ((PowerShellService)(this)).EndLoadConfig(result);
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
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginSaveConfig(PBConfiguration currentConfig, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveConfig(currentConfig, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        void PowerShellService.EndSaveConfig(System.IAsyncResult result) {
            base.Channel.EndSaveConfig(result);
        }
        
        private System.IAsyncResult OnBeginSaveConfig(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PBConfiguration currentConfig = ((PBConfiguration)(inValues[0]));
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
        
        public void SaveConfigAsync(PBConfiguration currentConfig) {
            this.SaveConfigAsync(currentConfig, null);
        }
        
        public void SaveConfigAsync(PBConfiguration currentConfig, object userState) {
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
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginLoadSuperAdmins(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadSuperAdmins(callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        ObservableCollection<Access> PowerShellService.EndLoadSuperAdmins(System.IAsyncResult result) {
            return base.Channel.EndLoadSuperAdmins(result);
        }
        
        private System.IAsyncResult OnBeginLoadSuperAdmins(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((PowerShellService)(this)).BeginLoadSuperAdmins(callback, asyncState);
        }
        
        private object[] OnEndLoadSuperAdmins(System.IAsyncResult result) {
            ObservableCollection<Access> retVal = ((PowerShellService)(this)).EndLoadSuperAdmins(result);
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
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginSaveSuperAdmins(PBWidget adminsList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveSuperAdmins(adminsList, callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        void PowerShellService.EndSaveSuperAdmins(System.IAsyncResult result) {
            base.Channel.EndSaveSuperAdmins(result);
        }
        
        private System.IAsyncResult OnBeginSaveSuperAdmins(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PBWidget adminsList = ((PBWidget)(inValues[0]));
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
        
        public void SaveSuperAdminsAsync(PBWidget adminsList) {
            this.SaveSuperAdminsAsync(adminsList, null);
        }
        
        public void SaveSuperAdminsAsync(PBWidget adminsList, object userState) {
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
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult PowerShellService.BeginGetCurrentUserConfig(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentUserConfig(callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        PBUser PowerShellService.EndGetCurrentUserConfig(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentUserConfig(result);
        }
        
        private System.IAsyncResult OnBeginGetCurrentUserConfig(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((PowerShellService)(this)).BeginGetCurrentUserConfig(callback, asyncState);
        }
        
        private object[] OnEndGetCurrentUserConfig(System.IAsyncResult result) {
            PBUser retVal = ((PowerShellService)(this)).EndGetCurrentUserConfig(result);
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
            
            public PBElement EndGeneratePBElement(System.IAsyncResult result) {
                object[] _args = new object[0];
                PBElement _result = ((PBElement)(base.EndInvoke("GeneratePBElement", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdatePBelement(string code, bool impersonation, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = code;
                _args[1] = impersonation;
                System.IAsyncResult _result = base.BeginInvoke("UpdatePBelement", _args, callback, asyncState);
                return _result;
            }
            
            public PBElement EndUpdatePBelement(System.IAsyncResult result) {
                object[] _args = new object[0];
                PBElement _result = ((PBElement)(base.EndInvoke("UpdatePBelement", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSaveImage(string image, string name, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = image;
                _args[1] = name;
                System.IAsyncResult _result = base.BeginInvoke("SaveImage", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndSaveImage(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("SaveImage", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSaveScript(PBWidget widget, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = widget;
                System.IAsyncResult _result = base.BeginInvoke("SaveScript", _args, callback, asyncState);
                return _result;
            }
            
            public string EndSaveScript(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("SaveScript", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdatePage(PBPage page, string newName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = page;
                _args[1] = newName;
                System.IAsyncResult _result = base.BeginInvoke("UpdatePage", _args, callback, asyncState);
                return _result;
            }
            
            public void EndUpdatePage(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("UpdatePage", _args, result);
            }
            
            public System.IAsyncResult BeginDeletePage(PBPage page, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = page;
                System.IAsyncResult _result = base.BeginInvoke("DeletePage", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDeletePage(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeletePage", _args, result);
            }
            
            public System.IAsyncResult BeginSaveWidgets(PBConfiguration currentConfig, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = currentConfig;
                System.IAsyncResult _result = base.BeginInvoke("SaveWidgets", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSaveWidgets(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SaveWidgets", _args, result);
            }
            
            public System.IAsyncResult BeginSavePages(PBConfiguration config, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = config;
                System.IAsyncResult _result = base.BeginInvoke("SavePages", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSavePages(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SavePages", _args, result);
            }
            
            public System.IAsyncResult BeginSavePage(PBPage page, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = page;
                System.IAsyncResult _result = base.BeginInvoke("SavePage", _args, callback, asyncState);
                return _result;
            }
            
            public string EndSavePage(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("SavePage", _args, result)));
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
            
            public PBConfiguration EndLoadConfig(System.IAsyncResult result) {
                object[] _args = new object[0];
                PBConfiguration _result = ((PBConfiguration)(base.EndInvoke("LoadConfig", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSaveConfig(PBConfiguration currentConfig, System.AsyncCallback callback, object asyncState) {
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
            
            public ObservableCollection<Access> EndLoadSuperAdmins(System.IAsyncResult result) {
                object[] _args = new object[0];
                ObservableCollection<Access> _result = ((ObservableCollection<Access>)(base.EndInvoke("LoadSuperAdmins", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSaveSuperAdmins(PBWidget adminsList, System.AsyncCallback callback, object asyncState) {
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
            
            public PBUser EndGetCurrentUserConfig(System.IAsyncResult result) {
                object[] _args = new object[0];
                PBUser _result = ((PBUser)(base.EndInvoke("GetCurrentUserConfig", _args, result)));
                return _result;
            }
        }
    }
}
