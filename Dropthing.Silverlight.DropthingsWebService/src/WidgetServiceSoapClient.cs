namespace Dropthing.Silverlight.DropthingsWebService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class WidgetServiceSoapClient : System.ServiceModel.ClientBase<Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap>, Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap {
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate onBeginAddWidgetInstanceDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate onEndAddWidgetInstanceDelegate;
        
        private System.Threading.SendOrPostCallback onAddWidgetInstanceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate onBeginAssignPermissionDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate onEndAssignPermissionDelegate;
        
        private System.Threading.SendOrPostCallback onAssignPermissionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate onBeginChangePageLayoutDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate onEndChangePageLayoutDelegate;
        
        private System.Threading.SendOrPostCallback onChangePageLayoutCompletedDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate onBeginChangeWidgetTitleDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate onEndChangeWidgetTitleDelegate;
        
        private System.Threading.SendOrPostCallback onChangeWidgetTitleCompletedDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate onBeginCollaspeWidgetInstanceDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate onEndCollaspeWidgetInstanceDelegate;
        
        private System.Threading.SendOrPostCallback onCollaspeWidgetInstanceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate onBeginDeleteWidgetInstanceDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate onEndDeleteWidgetInstanceDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteWidgetInstanceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate onBeginExpandWidgetInstanceDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate onEndExpandWidgetInstanceDelegate;
        
        private System.Threading.SendOrPostCallback onExpandWidgetInstanceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate onBeginGetWidgetStateDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate onEndGetWidgetStateDelegate;
        
        private System.Threading.SendOrPostCallback onGetWidgetStateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate onBeginMaximizeWidgetInstanceDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate onEndMaximizeWidgetInstanceDelegate;
        
        private System.Threading.SendOrPostCallback onMaximizeWidgetInstanceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate onBeginMoveWidgetInstanceDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate onEndMoveWidgetInstanceDelegate;
        
        private System.Threading.SendOrPostCallback onMoveWidgetInstanceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate onBeginResizeWidgetInstanceDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate onEndResizeWidgetInstanceDelegate;
        
        private System.Threading.SendOrPostCallback onResizeWidgetInstanceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate onBeginRestoreWidgetInstanceDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate onEndRestoreWidgetInstanceDelegate;
        
        private System.Threading.SendOrPostCallback onRestoreWidgetInstanceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate onBeginSaveWidgetStateDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate onEndSaveWidgetStateDelegate;
        
        private System.Threading.SendOrPostCallback onSaveWidgetStateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AddWidgetInstanceCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AssignPermissionCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ChangePageLayoutCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ChangeWidgetTitleCompleted;

        public event System.EventHandler<CollaspeWidgetInstanceCompletedEventArgs> CollaspeWidgetInstanceCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteWidgetInstanceCompleted;

        public event System.EventHandler<ExpandWidgetInstanceCompletedEventArgs> ExpandWidgetInstanceCompleted;

        public event System.EventHandler<GetWidgetStateCompletedEventArgs> GetWidgetStateCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> MaximizeWidgetInstanceCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> MoveWidgetInstanceCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ResizeWidgetInstanceCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RestoreWidgetInstanceCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SaveWidgetStateCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;

        public WidgetServiceSoapClient() {
        }

        public WidgetServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public WidgetServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public WidgetServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public WidgetServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.BeginAddWidgetInstance(int widgetId, int toZone, int toRow, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddWidgetInstance(widgetId, toZone, toRow, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.EndAddWidgetInstance(System.IAsyncResult result) {
            base.Channel.EndAddWidgetInstance(result);
        }
        
        private System.IAsyncResult OnBeginAddWidgetInstance(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int widgetId = ((int)(inValues[0]));
            int toZone = ((int)(inValues[1]));
            int toRow = ((int)(inValues[2]));
            return ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).BeginAddWidgetInstance(widgetId, toZone, toRow, callback, asyncState);
        }
        
        private object[] OnEndAddWidgetInstance(System.IAsyncResult result) {
            ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).EndAddWidgetInstance(result);
            return null;
        }
        
        private void OnAddWidgetInstanceCompleted(object state) {
            if ((this.AddWidgetInstanceCompleted != null)) {
                System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.AddWidgetInstanceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddWidgetInstanceAsync(int widgetId, int toZone, int toRow) {
            this.AddWidgetInstanceAsync(widgetId, toZone, toRow, null);
        }
        
        public void AddWidgetInstanceAsync(int widgetId, int toZone, int toRow, object userState) {
            if ((this.onBeginAddWidgetInstanceDelegate == null)) {
                this.onBeginAddWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate(this.OnBeginAddWidgetInstance);
            }
            if ((this.onEndAddWidgetInstanceDelegate == null)) {
                this.onEndAddWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate(this.OnEndAddWidgetInstance);
            }
            if ((this.onAddWidgetInstanceCompletedDelegate == null)) {
                this.onAddWidgetInstanceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddWidgetInstanceCompleted);
            }
            base.InvokeAsync(this.onBeginAddWidgetInstanceDelegate, new object[] {
                        widgetId,
                        toZone,
                        toRow}, this.onEndAddWidgetInstanceDelegate, this.onAddWidgetInstanceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.BeginAssignPermission(Dropthing.Silverlight.DropthingsWebService.AssignPermissionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAssignPermission(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginAssignPermission(string widgetPermissions, System.AsyncCallback callback, object asyncState) {
            Dropthing.Silverlight.DropthingsWebService.AssignPermissionRequest inValue = new Dropthing.Silverlight.DropthingsWebService.AssignPermissionRequest();
            inValue.Body = new Dropthing.Silverlight.DropthingsWebService.AssignPermissionRequestBody();
            inValue.Body.widgetPermissions = widgetPermissions;
            return ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).BeginAssignPermission(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Dropthing.Silverlight.DropthingsWebService.AssignPermissionResponse Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.EndAssignPermission(System.IAsyncResult result) {
            return base.Channel.EndAssignPermission(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void EndAssignPermission(System.IAsyncResult result) {
            ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).EndAssignPermission(result);
        }
        
        private System.IAsyncResult OnBeginAssignPermission(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string widgetPermissions = ((string)(inValues[0]));
            return this.BeginAssignPermission(widgetPermissions, callback, asyncState);
        }
        
        private object[] OnEndAssignPermission(System.IAsyncResult result) {
            this.EndAssignPermission(result);
            return null;
        }
        
        private void OnAssignPermissionCompleted(object state) {
            if ((this.AssignPermissionCompleted != null)) {
                System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.AssignPermissionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AssignPermissionAsync(string widgetPermissions) {
            this.AssignPermissionAsync(widgetPermissions, null);
        }
        
        public void AssignPermissionAsync(string widgetPermissions, object userState) {
            if ((this.onBeginAssignPermissionDelegate == null)) {
                this.onBeginAssignPermissionDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate(this.OnBeginAssignPermission);
            }
            if ((this.onEndAssignPermissionDelegate == null)) {
                this.onEndAssignPermissionDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate(this.OnEndAssignPermission);
            }
            if ((this.onAssignPermissionCompletedDelegate == null)) {
                this.onAssignPermissionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAssignPermissionCompleted);
            }
            base.InvokeAsync(this.onBeginAssignPermissionDelegate, new object[] {
                        widgetPermissions}, this.onEndAssignPermissionDelegate, this.onAssignPermissionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.BeginChangePageLayout(int newLayout, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangePageLayout(newLayout, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.EndChangePageLayout(System.IAsyncResult result) {
            base.Channel.EndChangePageLayout(result);
        }
        
        private System.IAsyncResult OnBeginChangePageLayout(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int newLayout = ((int)(inValues[0]));
            return ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).BeginChangePageLayout(newLayout, callback, asyncState);
        }
        
        private object[] OnEndChangePageLayout(System.IAsyncResult result) {
            ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).EndChangePageLayout(result);
            return null;
        }
        
        private void OnChangePageLayoutCompleted(object state) {
            if ((this.ChangePageLayoutCompleted != null)) {
                System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.ChangePageLayoutCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ChangePageLayoutAsync(int newLayout) {
            this.ChangePageLayoutAsync(newLayout, null);
        }
        
        public void ChangePageLayoutAsync(int newLayout, object userState) {
            if ((this.onBeginChangePageLayoutDelegate == null)) {
                this.onBeginChangePageLayoutDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate(this.OnBeginChangePageLayout);
            }
            if ((this.onEndChangePageLayoutDelegate == null)) {
                this.onEndChangePageLayoutDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate(this.OnEndChangePageLayout);
            }
            if ((this.onChangePageLayoutCompletedDelegate == null)) {
                this.onChangePageLayoutCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangePageLayoutCompleted);
            }
            base.InvokeAsync(this.onBeginChangePageLayoutDelegate, new object[] {
                        newLayout}, this.onEndChangePageLayoutDelegate, this.onChangePageLayoutCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.BeginChangeWidgetTitle(Dropthing.Silverlight.DropthingsWebService.ChangeWidgetTitleRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangeWidgetTitle(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginChangeWidgetTitle(int widgetId, string newTitle, System.AsyncCallback callback, object asyncState) {
            Dropthing.Silverlight.DropthingsWebService.ChangeWidgetTitleRequest inValue = new Dropthing.Silverlight.DropthingsWebService.ChangeWidgetTitleRequest();
            inValue.Body = new Dropthing.Silverlight.DropthingsWebService.ChangeWidgetTitleRequestBody();
            inValue.Body.widgetId = widgetId;
            inValue.Body.newTitle = newTitle;
            return ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).BeginChangeWidgetTitle(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Dropthing.Silverlight.DropthingsWebService.ChangeWidgetTitleResponse Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.EndChangeWidgetTitle(System.IAsyncResult result) {
            return base.Channel.EndChangeWidgetTitle(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void EndChangeWidgetTitle(System.IAsyncResult result) {
            ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).EndChangeWidgetTitle(result);
        }
        
        private System.IAsyncResult OnBeginChangeWidgetTitle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int widgetId = ((int)(inValues[0]));
            string newTitle = ((string)(inValues[1]));
            return this.BeginChangeWidgetTitle(widgetId, newTitle, callback, asyncState);
        }
        
        private object[] OnEndChangeWidgetTitle(System.IAsyncResult result) {
            this.EndChangeWidgetTitle(result);
            return null;
        }
        
        private void OnChangeWidgetTitleCompleted(object state) {
            if ((this.ChangeWidgetTitleCompleted != null)) {
                System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.ChangeWidgetTitleCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ChangeWidgetTitleAsync(int widgetId, string newTitle) {
            this.ChangeWidgetTitleAsync(widgetId, newTitle, null);
        }
        
        public void ChangeWidgetTitleAsync(int widgetId, string newTitle, object userState) {
            if ((this.onBeginChangeWidgetTitleDelegate == null)) {
                this.onBeginChangeWidgetTitleDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate(this.OnBeginChangeWidgetTitle);
            }
            if ((this.onEndChangeWidgetTitleDelegate == null)) {
                this.onEndChangeWidgetTitleDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate(this.OnEndChangeWidgetTitle);
            }
            if ((this.onChangeWidgetTitleCompletedDelegate == null)) {
                this.onChangeWidgetTitleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangeWidgetTitleCompleted);
            }
            base.InvokeAsync(this.onBeginChangeWidgetTitleDelegate, new object[] {
                        widgetId,
                        newTitle}, this.onEndChangeWidgetTitleDelegate, this.onChangeWidgetTitleCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.BeginCollaspeWidgetInstance(Dropthing.Silverlight.DropthingsWebService.CollaspeWidgetInstanceRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCollaspeWidgetInstance(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginCollaspeWidgetInstance(int widgetId, string postbackUrl, System.AsyncCallback callback, object asyncState) {
            Dropthing.Silverlight.DropthingsWebService.CollaspeWidgetInstanceRequest inValue = new Dropthing.Silverlight.DropthingsWebService.CollaspeWidgetInstanceRequest();
            inValue.Body = new Dropthing.Silverlight.DropthingsWebService.CollaspeWidgetInstanceRequestBody();
            inValue.Body.widgetId = widgetId;
            inValue.Body.postbackUrl = postbackUrl;
            return ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).BeginCollaspeWidgetInstance(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Dropthing.Silverlight.DropthingsWebService.CollaspeWidgetInstanceResponse Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.EndCollaspeWidgetInstance(System.IAsyncResult result) {
            return base.Channel.EndCollaspeWidgetInstance(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndCollaspeWidgetInstance(System.IAsyncResult result) {
            Dropthing.Silverlight.DropthingsWebService.CollaspeWidgetInstanceResponse retVal = ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).EndCollaspeWidgetInstance(result);
            return retVal.Body.CollaspeWidgetInstanceResult;
        }
        
        private System.IAsyncResult OnBeginCollaspeWidgetInstance(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int widgetId = ((int)(inValues[0]));
            string postbackUrl = ((string)(inValues[1]));
            return this.BeginCollaspeWidgetInstance(widgetId, postbackUrl, callback, asyncState);
        }
        
        private object[] OnEndCollaspeWidgetInstance(System.IAsyncResult result) {
            string retVal = this.EndCollaspeWidgetInstance(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCollaspeWidgetInstanceCompleted(object state) {
            if ((this.CollaspeWidgetInstanceCompleted != null)) {
                System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.CollaspeWidgetInstanceCompleted(this, new CollaspeWidgetInstanceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CollaspeWidgetInstanceAsync(int widgetId, string postbackUrl) {
            this.CollaspeWidgetInstanceAsync(widgetId, postbackUrl, null);
        }
        
        public void CollaspeWidgetInstanceAsync(int widgetId, string postbackUrl, object userState) {
            if ((this.onBeginCollaspeWidgetInstanceDelegate == null)) {
                this.onBeginCollaspeWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate(this.OnBeginCollaspeWidgetInstance);
            }
            if ((this.onEndCollaspeWidgetInstanceDelegate == null)) {
                this.onEndCollaspeWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate(this.OnEndCollaspeWidgetInstance);
            }
            if ((this.onCollaspeWidgetInstanceCompletedDelegate == null)) {
                this.onCollaspeWidgetInstanceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCollaspeWidgetInstanceCompleted);
            }
            base.InvokeAsync(this.onBeginCollaspeWidgetInstanceDelegate, new object[] {
                        widgetId,
                        postbackUrl}, this.onEndCollaspeWidgetInstanceDelegate, this.onCollaspeWidgetInstanceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.BeginDeleteWidgetInstance(int widgetId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteWidgetInstance(widgetId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.EndDeleteWidgetInstance(System.IAsyncResult result) {
            base.Channel.EndDeleteWidgetInstance(result);
        }
        
        private System.IAsyncResult OnBeginDeleteWidgetInstance(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int widgetId = ((int)(inValues[0]));
            return ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).BeginDeleteWidgetInstance(widgetId, callback, asyncState);
        }
        
        private object[] OnEndDeleteWidgetInstance(System.IAsyncResult result) {
            ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).EndDeleteWidgetInstance(result);
            return null;
        }
        
        private void OnDeleteWidgetInstanceCompleted(object state) {
            if ((this.DeleteWidgetInstanceCompleted != null)) {
                System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteWidgetInstanceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteWidgetInstanceAsync(int widgetId) {
            this.DeleteWidgetInstanceAsync(widgetId, null);
        }
        
        public void DeleteWidgetInstanceAsync(int widgetId, object userState) {
            if ((this.onBeginDeleteWidgetInstanceDelegate == null)) {
                this.onBeginDeleteWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate(this.OnBeginDeleteWidgetInstance);
            }
            if ((this.onEndDeleteWidgetInstanceDelegate == null)) {
                this.onEndDeleteWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate(this.OnEndDeleteWidgetInstance);
            }
            if ((this.onDeleteWidgetInstanceCompletedDelegate == null)) {
                this.onDeleteWidgetInstanceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteWidgetInstanceCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteWidgetInstanceDelegate, new object[] {
                        widgetId}, this.onEndDeleteWidgetInstanceDelegate, this.onDeleteWidgetInstanceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.BeginExpandWidgetInstance(Dropthing.Silverlight.DropthingsWebService.ExpandWidgetInstanceRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExpandWidgetInstance(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginExpandWidgetInstance(int widgetId, string postbackUrl, System.AsyncCallback callback, object asyncState) {
            Dropthing.Silverlight.DropthingsWebService.ExpandWidgetInstanceRequest inValue = new Dropthing.Silverlight.DropthingsWebService.ExpandWidgetInstanceRequest();
            inValue.Body = new Dropthing.Silverlight.DropthingsWebService.ExpandWidgetInstanceRequestBody();
            inValue.Body.widgetId = widgetId;
            inValue.Body.postbackUrl = postbackUrl;
            return ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).BeginExpandWidgetInstance(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Dropthing.Silverlight.DropthingsWebService.ExpandWidgetInstanceResponse Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.EndExpandWidgetInstance(System.IAsyncResult result) {
            return base.Channel.EndExpandWidgetInstance(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndExpandWidgetInstance(System.IAsyncResult result) {
            Dropthing.Silverlight.DropthingsWebService.ExpandWidgetInstanceResponse retVal = ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).EndExpandWidgetInstance(result);
            return retVal.Body.ExpandWidgetInstanceResult;
        }
        
        private System.IAsyncResult OnBeginExpandWidgetInstance(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int widgetId = ((int)(inValues[0]));
            string postbackUrl = ((string)(inValues[1]));
            return this.BeginExpandWidgetInstance(widgetId, postbackUrl, callback, asyncState);
        }
        
        private object[] OnEndExpandWidgetInstance(System.IAsyncResult result) {
            string retVal = this.EndExpandWidgetInstance(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExpandWidgetInstanceCompleted(object state) {
            if ((this.ExpandWidgetInstanceCompleted != null)) {
                System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.ExpandWidgetInstanceCompleted(this, new ExpandWidgetInstanceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExpandWidgetInstanceAsync(int widgetId, string postbackUrl) {
            this.ExpandWidgetInstanceAsync(widgetId, postbackUrl, null);
        }
        
        public void ExpandWidgetInstanceAsync(int widgetId, string postbackUrl, object userState) {
            if ((this.onBeginExpandWidgetInstanceDelegate == null)) {
                this.onBeginExpandWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate(this.OnBeginExpandWidgetInstance);
            }
            if ((this.onEndExpandWidgetInstanceDelegate == null)) {
                this.onEndExpandWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate(this.OnEndExpandWidgetInstance);
            }
            if ((this.onExpandWidgetInstanceCompletedDelegate == null)) {
                this.onExpandWidgetInstanceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExpandWidgetInstanceCompleted);
            }
            base.InvokeAsync(this.onBeginExpandWidgetInstanceDelegate, new object[] {
                        widgetId,
                        postbackUrl}, this.onEndExpandWidgetInstanceDelegate, this.onExpandWidgetInstanceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.BeginGetWidgetState(Dropthing.Silverlight.DropthingsWebService.GetWidgetStateRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWidgetState(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetWidgetState(int widgetId, System.AsyncCallback callback, object asyncState) {
            Dropthing.Silverlight.DropthingsWebService.GetWidgetStateRequest inValue = new Dropthing.Silverlight.DropthingsWebService.GetWidgetStateRequest();
            inValue.Body = new Dropthing.Silverlight.DropthingsWebService.GetWidgetStateRequestBody();
            inValue.Body.widgetId = widgetId;
            return ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).BeginGetWidgetState(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Dropthing.Silverlight.DropthingsWebService.GetWidgetStateResponse Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.EndGetWidgetState(System.IAsyncResult result) {
            return base.Channel.EndGetWidgetState(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndGetWidgetState(System.IAsyncResult result) {
            Dropthing.Silverlight.DropthingsWebService.GetWidgetStateResponse retVal = ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).EndGetWidgetState(result);
            return retVal.Body.GetWidgetStateResult;
        }
        
        private System.IAsyncResult OnBeginGetWidgetState(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int widgetId = ((int)(inValues[0]));
            return this.BeginGetWidgetState(widgetId, callback, asyncState);
        }
        
        private object[] OnEndGetWidgetState(System.IAsyncResult result) {
            string retVal = this.EndGetWidgetState(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetWidgetStateCompleted(object state) {
            if ((this.GetWidgetStateCompleted != null)) {
                System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetWidgetStateCompleted(this, new GetWidgetStateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWidgetStateAsync(int widgetId) {
            this.GetWidgetStateAsync(widgetId, null);
        }
        
        public void GetWidgetStateAsync(int widgetId, object userState) {
            if ((this.onBeginGetWidgetStateDelegate == null)) {
                this.onBeginGetWidgetStateDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate(this.OnBeginGetWidgetState);
            }
            if ((this.onEndGetWidgetStateDelegate == null)) {
                this.onEndGetWidgetStateDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate(this.OnEndGetWidgetState);
            }
            if ((this.onGetWidgetStateCompletedDelegate == null)) {
                this.onGetWidgetStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWidgetStateCompleted);
            }
            base.InvokeAsync(this.onBeginGetWidgetStateDelegate, new object[] {
                        widgetId}, this.onEndGetWidgetStateDelegate, this.onGetWidgetStateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.BeginMaximizeWidgetInstance(int widgetId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMaximizeWidgetInstance(widgetId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.EndMaximizeWidgetInstance(System.IAsyncResult result) {
            base.Channel.EndMaximizeWidgetInstance(result);
        }
        
        private System.IAsyncResult OnBeginMaximizeWidgetInstance(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int widgetId = ((int)(inValues[0]));
            return ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).BeginMaximizeWidgetInstance(widgetId, callback, asyncState);
        }
        
        private object[] OnEndMaximizeWidgetInstance(System.IAsyncResult result) {
            ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).EndMaximizeWidgetInstance(result);
            return null;
        }
        
        private void OnMaximizeWidgetInstanceCompleted(object state) {
            if ((this.MaximizeWidgetInstanceCompleted != null)) {
                System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.MaximizeWidgetInstanceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MaximizeWidgetInstanceAsync(int widgetId) {
            this.MaximizeWidgetInstanceAsync(widgetId, null);
        }
        
        public void MaximizeWidgetInstanceAsync(int widgetId, object userState) {
            if ((this.onBeginMaximizeWidgetInstanceDelegate == null)) {
                this.onBeginMaximizeWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate(this.OnBeginMaximizeWidgetInstance);
            }
            if ((this.onEndMaximizeWidgetInstanceDelegate == null)) {
                this.onEndMaximizeWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate(this.OnEndMaximizeWidgetInstance);
            }
            if ((this.onMaximizeWidgetInstanceCompletedDelegate == null)) {
                this.onMaximizeWidgetInstanceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMaximizeWidgetInstanceCompleted);
            }
            base.InvokeAsync(this.onBeginMaximizeWidgetInstanceDelegate, new object[] {
                        widgetId}, this.onEndMaximizeWidgetInstanceDelegate, this.onMaximizeWidgetInstanceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.BeginMoveWidgetInstance(int instanceId, int toZoneId, int toRow, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMoveWidgetInstance(instanceId, toZoneId, toRow, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.EndMoveWidgetInstance(System.IAsyncResult result) {
            base.Channel.EndMoveWidgetInstance(result);
        }
        
        private System.IAsyncResult OnBeginMoveWidgetInstance(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            int toZoneId = ((int)(inValues[1]));
            int toRow = ((int)(inValues[2]));
            return ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).BeginMoveWidgetInstance(instanceId, toZoneId, toRow, callback, asyncState);
        }
        
        private object[] OnEndMoveWidgetInstance(System.IAsyncResult result) {
            ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).EndMoveWidgetInstance(result);
            return null;
        }
        
        private void OnMoveWidgetInstanceCompleted(object state) {
            if ((this.MoveWidgetInstanceCompleted != null)) {
                System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.MoveWidgetInstanceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MoveWidgetInstanceAsync(int instanceId, int toZoneId, int toRow) {
            this.MoveWidgetInstanceAsync(instanceId, toZoneId, toRow, null);
        }
        
        public void MoveWidgetInstanceAsync(int instanceId, int toZoneId, int toRow, object userState) {
            if ((this.onBeginMoveWidgetInstanceDelegate == null)) {
                this.onBeginMoveWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate(this.OnBeginMoveWidgetInstance);
            }
            if ((this.onEndMoveWidgetInstanceDelegate == null)) {
                this.onEndMoveWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate(this.OnEndMoveWidgetInstance);
            }
            if ((this.onMoveWidgetInstanceCompletedDelegate == null)) {
                this.onMoveWidgetInstanceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMoveWidgetInstanceCompleted);
            }
            base.InvokeAsync(this.onBeginMoveWidgetInstanceDelegate, new object[] {
                        instanceId,
                        toZoneId,
                        toRow}, this.onEndMoveWidgetInstanceDelegate, this.onMoveWidgetInstanceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.BeginResizeWidgetInstance(int widgetId, int width, int height, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResizeWidgetInstance(widgetId, width, height, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.EndResizeWidgetInstance(System.IAsyncResult result) {
            base.Channel.EndResizeWidgetInstance(result);
        }
        
        private System.IAsyncResult OnBeginResizeWidgetInstance(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int widgetId = ((int)(inValues[0]));
            int width = ((int)(inValues[1]));
            int height = ((int)(inValues[2]));
            return ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).BeginResizeWidgetInstance(widgetId, width, height, callback, asyncState);
        }
        
        private object[] OnEndResizeWidgetInstance(System.IAsyncResult result) {
            ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).EndResizeWidgetInstance(result);
            return null;
        }
        
        private void OnResizeWidgetInstanceCompleted(object state) {
            if ((this.ResizeWidgetInstanceCompleted != null)) {
                System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.ResizeWidgetInstanceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ResizeWidgetInstanceAsync(int widgetId, int width, int height) {
            this.ResizeWidgetInstanceAsync(widgetId, width, height, null);
        }
        
        public void ResizeWidgetInstanceAsync(int widgetId, int width, int height, object userState) {
            if ((this.onBeginResizeWidgetInstanceDelegate == null)) {
                this.onBeginResizeWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate(this.OnBeginResizeWidgetInstance);
            }
            if ((this.onEndResizeWidgetInstanceDelegate == null)) {
                this.onEndResizeWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate(this.OnEndResizeWidgetInstance);
            }
            if ((this.onResizeWidgetInstanceCompletedDelegate == null)) {
                this.onResizeWidgetInstanceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResizeWidgetInstanceCompleted);
            }
            base.InvokeAsync(this.onBeginResizeWidgetInstanceDelegate, new object[] {
                        widgetId,
                        width,
                        height}, this.onEndResizeWidgetInstanceDelegate, this.onResizeWidgetInstanceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.BeginRestoreWidgetInstance(int widgetId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestoreWidgetInstance(widgetId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.EndRestoreWidgetInstance(System.IAsyncResult result) {
            base.Channel.EndRestoreWidgetInstance(result);
        }
        
        private System.IAsyncResult OnBeginRestoreWidgetInstance(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int widgetId = ((int)(inValues[0]));
            return ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).BeginRestoreWidgetInstance(widgetId, callback, asyncState);
        }
        
        private object[] OnEndRestoreWidgetInstance(System.IAsyncResult result) {
            ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).EndRestoreWidgetInstance(result);
            return null;
        }
        
        private void OnRestoreWidgetInstanceCompleted(object state) {
            if ((this.RestoreWidgetInstanceCompleted != null)) {
                System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.RestoreWidgetInstanceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RestoreWidgetInstanceAsync(int widgetId) {
            this.RestoreWidgetInstanceAsync(widgetId, null);
        }
        
        public void RestoreWidgetInstanceAsync(int widgetId, object userState) {
            if ((this.onBeginRestoreWidgetInstanceDelegate == null)) {
                this.onBeginRestoreWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate(this.OnBeginRestoreWidgetInstance);
            }
            if ((this.onEndRestoreWidgetInstanceDelegate == null)) {
                this.onEndRestoreWidgetInstanceDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate(this.OnEndRestoreWidgetInstance);
            }
            if ((this.onRestoreWidgetInstanceCompletedDelegate == null)) {
                this.onRestoreWidgetInstanceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestoreWidgetInstanceCompleted);
            }
            base.InvokeAsync(this.onBeginRestoreWidgetInstanceDelegate, new object[] {
                        widgetId}, this.onEndRestoreWidgetInstanceDelegate, this.onRestoreWidgetInstanceCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.BeginSaveWidgetState(Dropthing.Silverlight.DropthingsWebService.SaveWidgetStateRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveWidgetState(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginSaveWidgetState(int widgetId, string state, System.AsyncCallback callback, object asyncState) {
            Dropthing.Silverlight.DropthingsWebService.SaveWidgetStateRequest inValue = new Dropthing.Silverlight.DropthingsWebService.SaveWidgetStateRequest();
            inValue.Body = new Dropthing.Silverlight.DropthingsWebService.SaveWidgetStateRequestBody();
            inValue.Body.widgetId = widgetId;
            inValue.Body.state = state;
            return ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).BeginSaveWidgetState(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Dropthing.Silverlight.DropthingsWebService.SaveWidgetStateResponse Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap.EndSaveWidgetState(System.IAsyncResult result) {
            return base.Channel.EndSaveWidgetState(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void EndSaveWidgetState(System.IAsyncResult result) {
            ((Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap)(this)).EndSaveWidgetState(result);
        }
        
        private System.IAsyncResult OnBeginSaveWidgetState(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int widgetId = ((int)(inValues[0]));
            string state = ((string)(inValues[1]));
            return this.BeginSaveWidgetState(widgetId, state, callback, asyncState);
        }
        
        private object[] OnEndSaveWidgetState(System.IAsyncResult result) {
            this.EndSaveWidgetState(result);
            return null;
        }
        
        private void OnSaveWidgetStateCompleted(object state) {
            if ((this.SaveWidgetStateCompleted != null)) {
                System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveWidgetStateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveWidgetStateAsync(int widgetId, string state) {
            this.SaveWidgetStateAsync(widgetId, state, null);
        }
        
        public void SaveWidgetStateAsync(int widgetId, string state, object userState) {
            if ((this.onBeginSaveWidgetStateDelegate == null)) {
                this.onBeginSaveWidgetStateDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate(this.OnBeginSaveWidgetState);
            }
            if ((this.onEndSaveWidgetStateDelegate == null)) {
                this.onEndSaveWidgetStateDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate(this.OnEndSaveWidgetState);
            }
            if ((this.onSaveWidgetStateCompletedDelegate == null)) {
                this.onSaveWidgetStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveWidgetStateCompleted);
            }
            base.InvokeAsync(this.onBeginSaveWidgetStateDelegate, new object[] {
                        widgetId,
                        state}, this.onEndSaveWidgetStateDelegate, this.onSaveWidgetStateCompletedDelegate, userState);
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
                System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate(this.OnEndOpen);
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
                System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<WidgetServiceSoap>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<WidgetServiceSoap>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap CreateChannel() {
            return new WidgetServiceSoapClientChannel(this);
        }
        
        private class WidgetServiceSoapClientChannel : ChannelBase<Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap>, Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap {
            
            public WidgetServiceSoapClientChannel(System.ServiceModel.ClientBase<Dropthing.Silverlight.DropthingsWebService.WidgetServiceSoap> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginAddWidgetInstance(int widgetId, int toZone, int toRow, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = widgetId;
                _args[1] = toZone;
                _args[2] = toRow;
                System.IAsyncResult _result = base.BeginInvoke("AddWidgetInstance", _args, callback, asyncState);
                return _result;
            }
            
            public void EndAddWidgetInstance(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("AddWidgetInstance", _args, result);
            }
            
            public System.IAsyncResult BeginAssignPermission(Dropthing.Silverlight.DropthingsWebService.AssignPermissionRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("AssignPermission", _args, callback, asyncState);
                return _result;
            }
            
            public Dropthing.Silverlight.DropthingsWebService.AssignPermissionResponse EndAssignPermission(System.IAsyncResult result) {
                object[] _args = new object[0];
                Dropthing.Silverlight.DropthingsWebService.AssignPermissionResponse _result = ((Dropthing.Silverlight.DropthingsWebService.AssignPermissionResponse)(base.EndInvoke("AssignPermission", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginChangePageLayout(int newLayout, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = newLayout;
                System.IAsyncResult _result = base.BeginInvoke("ChangePageLayout", _args, callback, asyncState);
                return _result;
            }
            
            public void EndChangePageLayout(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ChangePageLayout", _args, result);
            }
            
            public System.IAsyncResult BeginChangeWidgetTitle(Dropthing.Silverlight.DropthingsWebService.ChangeWidgetTitleRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("ChangeWidgetTitle", _args, callback, asyncState);
                return _result;
            }
            
            public Dropthing.Silverlight.DropthingsWebService.ChangeWidgetTitleResponse EndChangeWidgetTitle(System.IAsyncResult result) {
                object[] _args = new object[0];
                Dropthing.Silverlight.DropthingsWebService.ChangeWidgetTitleResponse _result = ((Dropthing.Silverlight.DropthingsWebService.ChangeWidgetTitleResponse)(base.EndInvoke("ChangeWidgetTitle", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginCollaspeWidgetInstance(Dropthing.Silverlight.DropthingsWebService.CollaspeWidgetInstanceRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("CollaspeWidgetInstance", _args, callback, asyncState);
                return _result;
            }
            
            public Dropthing.Silverlight.DropthingsWebService.CollaspeWidgetInstanceResponse EndCollaspeWidgetInstance(System.IAsyncResult result) {
                object[] _args = new object[0];
                Dropthing.Silverlight.DropthingsWebService.CollaspeWidgetInstanceResponse _result = ((Dropthing.Silverlight.DropthingsWebService.CollaspeWidgetInstanceResponse)(base.EndInvoke("CollaspeWidgetInstance", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginDeleteWidgetInstance(int widgetId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = widgetId;
                System.IAsyncResult _result = base.BeginInvoke("DeleteWidgetInstance", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDeleteWidgetInstance(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteWidgetInstance", _args, result);
            }
            
            public System.IAsyncResult BeginExpandWidgetInstance(Dropthing.Silverlight.DropthingsWebService.ExpandWidgetInstanceRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("ExpandWidgetInstance", _args, callback, asyncState);
                return _result;
            }
            
            public Dropthing.Silverlight.DropthingsWebService.ExpandWidgetInstanceResponse EndExpandWidgetInstance(System.IAsyncResult result) {
                object[] _args = new object[0];
                Dropthing.Silverlight.DropthingsWebService.ExpandWidgetInstanceResponse _result = ((Dropthing.Silverlight.DropthingsWebService.ExpandWidgetInstanceResponse)(base.EndInvoke("ExpandWidgetInstance", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetWidgetState(Dropthing.Silverlight.DropthingsWebService.GetWidgetStateRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetWidgetState", _args, callback, asyncState);
                return _result;
            }
            
            public Dropthing.Silverlight.DropthingsWebService.GetWidgetStateResponse EndGetWidgetState(System.IAsyncResult result) {
                object[] _args = new object[0];
                Dropthing.Silverlight.DropthingsWebService.GetWidgetStateResponse _result = ((Dropthing.Silverlight.DropthingsWebService.GetWidgetStateResponse)(base.EndInvoke("GetWidgetState", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginMaximizeWidgetInstance(int widgetId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = widgetId;
                System.IAsyncResult _result = base.BeginInvoke("MaximizeWidgetInstance", _args, callback, asyncState);
                return _result;
            }
            
            public void EndMaximizeWidgetInstance(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("MaximizeWidgetInstance", _args, result);
            }
            
            public System.IAsyncResult BeginMoveWidgetInstance(int instanceId, int toZoneId, int toRow, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = instanceId;
                _args[1] = toZoneId;
                _args[2] = toRow;
                System.IAsyncResult _result = base.BeginInvoke("MoveWidgetInstance", _args, callback, asyncState);
                return _result;
            }
            
            public void EndMoveWidgetInstance(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("MoveWidgetInstance", _args, result);
            }
            
            public System.IAsyncResult BeginResizeWidgetInstance(int widgetId, int width, int height, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = widgetId;
                _args[1] = width;
                _args[2] = height;
                System.IAsyncResult _result = base.BeginInvoke("ResizeWidgetInstance", _args, callback, asyncState);
                return _result;
            }
            
            public void EndResizeWidgetInstance(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ResizeWidgetInstance", _args, result);
            }
            
            public System.IAsyncResult BeginRestoreWidgetInstance(int widgetId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = widgetId;
                System.IAsyncResult _result = base.BeginInvoke("RestoreWidgetInstance", _args, callback, asyncState);
                return _result;
            }
            
            public void EndRestoreWidgetInstance(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RestoreWidgetInstance", _args, result);
            }
            
            public System.IAsyncResult BeginSaveWidgetState(Dropthing.Silverlight.DropthingsWebService.SaveWidgetStateRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("SaveWidgetState", _args, callback, asyncState);
                return _result;
            }
            
            public Dropthing.Silverlight.DropthingsWebService.SaveWidgetStateResponse EndSaveWidgetState(System.IAsyncResult result) {
                object[] _args = new object[0];
                Dropthing.Silverlight.DropthingsWebService.SaveWidgetStateResponse _result = ((Dropthing.Silverlight.DropthingsWebService.SaveWidgetStateResponse)(base.EndInvoke("SaveWidgetState", _args, result)));
                return _result;
            }
        }
    }
}
