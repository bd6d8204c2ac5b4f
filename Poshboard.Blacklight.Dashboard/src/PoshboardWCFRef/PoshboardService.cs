namespace Poshboard.Blacklight.Dashboard.PoshboardWCFRef {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="PoshboardWCFRef.PoshboardService")]
    public interface PoshboardService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:PoshboardService/ReturnString", ReplyAction="urn:PoshboardService/ReturnStringResponse")]
        System.IAsyncResult BeginReturnString(string strPoshCode, System.AsyncCallback callback, object asyncState);
        
        string EndReturnString(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:PoshboardService/ReturnCharts", ReplyAction="urn:PoshboardService/ReturnChartsResponse")]
        System.IAsyncResult BeginReturnCharts(string strPoshCode, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<VisifireClass.VFChart> EndReturnCharts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="urn:PoshboardService/SaveWidgetState")]
        System.IAsyncResult BeginSaveWidgetState(int widgetId, string state, System.AsyncCallback callback, object asyncState);
        
        void EndSaveWidgetState(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="urn:PoshboardService/RestoreWidgetInstance")]
        System.IAsyncResult BeginRestoreWidgetInstance(int widgetId, System.AsyncCallback callback, object asyncState);
        
        void EndRestoreWidgetInstance(System.IAsyncResult result);
    }
}
