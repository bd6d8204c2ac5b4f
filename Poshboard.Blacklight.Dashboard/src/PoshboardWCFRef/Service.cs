namespace Poshboard.Blacklight.Dashboard.PoshboardWCFRef
{
    using System.Diagnostics;
    using System.ServiceModel;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class ReturnStringCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        public ReturnStringCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class ReturnChartsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        public ReturnChartsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<VisifireClass.VFChart> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<VisifireClass.VFChart>)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class PoshboardServiceClient : System.ServiceModel.ClientBase<PoshboardService>, PoshboardService {
        
        private BeginOperationDelegate onBeginReturnStringDelegate;
        
        private EndOperationDelegate onEndReturnStringDelegate;
        
        private System.Threading.SendOrPostCallback onReturnStringCompletedDelegate;
        
        private BeginOperationDelegate onBeginReturnChartsDelegate;
        
        private EndOperationDelegate onEndReturnChartsDelegate;
        
        private System.Threading.SendOrPostCallback onReturnChartsCompletedDelegate;
        
        private BeginOperationDelegate onBeginSaveWidgetStateDelegate;
        
        private EndOperationDelegate onEndSaveWidgetStateDelegate;
        
        private System.Threading.SendOrPostCallback onSaveWidgetStateCompletedDelegate;
        
        private BeginOperationDelegate onBeginRestoreWidgetInstanceDelegate;
        
        private EndOperationDelegate onEndRestoreWidgetInstanceDelegate;
        
        private System.Threading.SendOrPostCallback onRestoreWidgetInstanceCompletedDelegate;
        
        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public PoshboardServiceClient() {
        }
        
        public PoshboardServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PoshboardServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PoshboardServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PoshboardServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<ReturnStringCompletedEventArgs> ReturnStringCompleted;
        public event System.EventHandler<ReturnChartsCompletedEventArgs> ReturnChartsCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SaveWidgetStateCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RestoreWidgetInstanceCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PoshboardService.BeginReturnString(string strPoshCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReturnString(strPoshCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string PoshboardService.EndReturnString(System.IAsyncResult result) {
            return base.Channel.EndReturnString(result);
        }
        
        private System.IAsyncResult OnBeginReturnString(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strPoshCode = ((string)(inValues[0]));
            return ((PoshboardService)(this)).BeginReturnString(strPoshCode, callback, asyncState);
        }
        
        private object[] OnEndReturnString(System.IAsyncResult result) {
            string retVal = ((PoshboardService)(this)).EndReturnString(result);
            return new object[] {
                    retVal};
        }
        
        private void OnReturnStringCompleted(object state) {
            if ((this.ReturnStringCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ReturnStringCompleted(this, new ReturnStringCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ReturnStringAsync(string strPoshCode) {
            this.ReturnStringAsync(strPoshCode, null);
        }
        
        public void ReturnStringAsync(string strPoshCode, object userState) {
            if ((this.onBeginReturnStringDelegate == null)) {
                this.onBeginReturnStringDelegate = new BeginOperationDelegate(this.OnBeginReturnString);
            }
            if ((this.onEndReturnStringDelegate == null)) {
                this.onEndReturnStringDelegate = new EndOperationDelegate(this.OnEndReturnString);
            }
            if ((this.onReturnStringCompletedDelegate == null)) {
                this.onReturnStringCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReturnStringCompleted);
            }
            base.InvokeAsync(this.onBeginReturnStringDelegate, new object[] {
                        strPoshCode}, this.onEndReturnStringDelegate, this.onReturnStringCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PoshboardService.BeginReturnCharts(string strPoshCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReturnCharts(strPoshCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<VisifireClass.VFChart> PoshboardService.EndReturnCharts(System.IAsyncResult result) {
            return base.Channel.EndReturnCharts(result);
        }
        
        private System.IAsyncResult OnBeginReturnCharts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string strPoshCode = ((string)(inValues[0]));
            return ((PoshboardService)(this)).BeginReturnCharts(strPoshCode, callback, asyncState);
        }
        
        private object[] OnEndReturnCharts(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<VisifireClass.VFChart> retVal = ((PoshboardService)(this)).EndReturnCharts(result);
            return new object[] {
                    retVal};
        }
        
        private void OnReturnChartsCompleted(object state) {
            if ((this.ReturnChartsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ReturnChartsCompleted(this, new ReturnChartsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ReturnChartsAsync(string strPoshCode) {
            this.ReturnChartsAsync(strPoshCode, null);
        }
        
        public void ReturnChartsAsync(string strPoshCode, object userState) {
            if ((this.onBeginReturnChartsDelegate == null)) {
                this.onBeginReturnChartsDelegate = new BeginOperationDelegate(this.OnBeginReturnCharts);
            }
            if ((this.onEndReturnChartsDelegate == null)) {
                this.onEndReturnChartsDelegate = new EndOperationDelegate(this.OnEndReturnCharts);
            }
            if ((this.onReturnChartsCompletedDelegate == null)) {
                this.onReturnChartsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReturnChartsCompleted);
            }
            base.InvokeAsync(this.onBeginReturnChartsDelegate, new object[] {
                        strPoshCode}, this.onEndReturnChartsDelegate, this.onReturnChartsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PoshboardService.BeginSaveWidgetState(int widgetId, string state, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveWidgetState(widgetId, state, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void PoshboardService.EndSaveWidgetState(System.IAsyncResult result) {
            base.Channel.EndSaveWidgetState(result);
        }
        
        private System.IAsyncResult OnBeginSaveWidgetState(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int widgetId = ((int)(inValues[0]));
            string state = ((string)(inValues[1]));
            return ((PoshboardService)(this)).BeginSaveWidgetState(widgetId, state, callback, asyncState);
        }
        
        private object[] OnEndSaveWidgetState(System.IAsyncResult result) {
            ((PoshboardService)(this)).EndSaveWidgetState(result);
            return null;
        }
        
        private void OnSaveWidgetStateCompleted(object state) {
            if ((this.SaveWidgetStateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveWidgetStateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveWidgetStateAsync(int widgetId, string state) {
            this.SaveWidgetStateAsync(widgetId, state, null);
        }
        
        public void SaveWidgetStateAsync(int widgetId, string state, object userState) {
            if ((this.onBeginSaveWidgetStateDelegate == null)) {
                this.onBeginSaveWidgetStateDelegate = new BeginOperationDelegate(this.OnBeginSaveWidgetState);
            }
            if ((this.onEndSaveWidgetStateDelegate == null)) {
                this.onEndSaveWidgetStateDelegate = new EndOperationDelegate(this.OnEndSaveWidgetState);
            }
            if ((this.onSaveWidgetStateCompletedDelegate == null)) {
                this.onSaveWidgetStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveWidgetStateCompleted);
            }
            base.InvokeAsync(this.onBeginSaveWidgetStateDelegate, new object[] {
                        widgetId,
                        state}, this.onEndSaveWidgetStateDelegate, this.onSaveWidgetStateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult PoshboardService.BeginRestoreWidgetInstance(int widgetId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestoreWidgetInstance(widgetId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void PoshboardService.EndRestoreWidgetInstance(System.IAsyncResult result) {
            base.Channel.EndRestoreWidgetInstance(result);
        }
        
        private System.IAsyncResult OnBeginRestoreWidgetInstance(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int widgetId = ((int)(inValues[0]));
            return ((PoshboardService)(this)).BeginRestoreWidgetInstance(widgetId, callback, asyncState);
        }
        
        private object[] OnEndRestoreWidgetInstance(System.IAsyncResult result) {
            ((PoshboardService)(this)).EndRestoreWidgetInstance(result);
            return null;
        }
        
        private void OnRestoreWidgetInstanceCompleted(object state) {
            if ((this.RestoreWidgetInstanceCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RestoreWidgetInstanceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RestoreWidgetInstanceAsync(int widgetId) {
            this.RestoreWidgetInstanceAsync(widgetId, null);
        }
        
        public void RestoreWidgetInstanceAsync(int widgetId, object userState) {
            if ((this.onBeginRestoreWidgetInstanceDelegate == null)) {
                this.onBeginRestoreWidgetInstanceDelegate = new BeginOperationDelegate(this.OnBeginRestoreWidgetInstance);
            }
            if ((this.onEndRestoreWidgetInstanceDelegate == null)) {
                this.onEndRestoreWidgetInstanceDelegate = new EndOperationDelegate(this.OnEndRestoreWidgetInstance);
            }
            if ((this.onRestoreWidgetInstanceCompletedDelegate == null)) {
                this.onRestoreWidgetInstanceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestoreWidgetInstanceCompleted);
            }
            base.InvokeAsync(this.onBeginRestoreWidgetInstanceDelegate, new object[] {
                        widgetId}, this.onEndRestoreWidgetInstanceDelegate, this.onRestoreWidgetInstanceCompletedDelegate, userState);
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
        
        protected override PoshboardService CreateChannel() {
            return new PoshboardServiceClientChannel(this);
        }
        
        private class PoshboardServiceClientChannel : ChannelBase<PoshboardService>, PoshboardService {
            
            public PoshboardServiceClientChannel(System.ServiceModel.ClientBase<PoshboardService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginReturnString(string strPoshCode, System.AsyncCallback callback, object asyncState) {
                object[] inValues = new object[1];
                inValues[0] = strPoshCode;
                System.IAsyncResult result = base.BeginInvoke("ReturnString", inValues, callback, asyncState);
                return result;
            }
            
            public string EndReturnString(System.IAsyncResult result) {
                object[] outValues = new object[0];
                string retVal = ((string)(base.EndInvoke("ReturnString", outValues, result)));
                return retVal;
            }
            
            public System.IAsyncResult BeginReturnCharts(string strPoshCode, System.AsyncCallback callback, object asyncState) {
                object[] inValues = new object[1];
                inValues[0] = strPoshCode;
                System.IAsyncResult result = base.BeginInvoke("ReturnCharts", inValues, callback, asyncState);
                return result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<VisifireClass.VFChart> EndReturnCharts(System.IAsyncResult result) {
                object[] outValues = new object[0];
                System.Collections.ObjectModel.ObservableCollection<VisifireClass.VFChart> retVal = ((System.Collections.ObjectModel.ObservableCollection<VisifireClass.VFChart>)(base.EndInvoke("ReturnCharts", outValues, result)));
                return retVal;
            }
            
            public System.IAsyncResult BeginSaveWidgetState(int widgetId, string state, System.AsyncCallback callback, object asyncState) {
                object[] inValues = new object[2];
                inValues[0] = widgetId;
                inValues[1] = state;
                System.IAsyncResult result = base.BeginInvoke("SaveWidgetState", inValues, callback, asyncState);
                return result;
            }
            
            public void EndSaveWidgetState(System.IAsyncResult result) {
                object[] outValues = new object[0];
                base.EndInvoke("SaveWidgetState", outValues, result);
            }
            
            public System.IAsyncResult BeginRestoreWidgetInstance(int widgetId, System.AsyncCallback callback, object asyncState) {
                object[] inValues = new object[1];
                inValues[0] = widgetId;
                System.IAsyncResult result = base.BeginInvoke("RestoreWidgetInstance", inValues, callback, asyncState);
                return result;
            }
            
            public void EndRestoreWidgetInstance(System.IAsyncResult result) {
                object[] outValues = new object[0];
                base.EndInvoke("RestoreWidgetInstance", outValues, result);
            }
        }
    }
}
