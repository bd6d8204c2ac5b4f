namespace Poshboard.Widgets.Designer.PoshboardWCFRef {
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="PoshboardWCFRef.PoshboardService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public interface PoshboardService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/PoshboardService/ReturnCharts", ReplyAction="http://tempuri.org/PoshboardService/ReturnChartsResponse")]
        System.IAsyncResult BeginReturnCharts(string strPoshCode, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<VisifireClass.VFChart> EndReturnCharts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/PoshboardService/SaveWidgetState")]
        System.IAsyncResult BeginSaveWidgetState(int widgetId, string state, string username, System.AsyncCallback callback, object asyncState);
        
        void EndSaveWidgetState(System.IAsyncResult result);
    }
}
