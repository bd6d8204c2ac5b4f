namespace PoshBoard.Silverlight.PowerShellSvcRef {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [ServiceContractAttribute(Namespace="", ConfigurationName="PowerShellSvcRef.PowerShellService")]
    public interface PowerShellService {

        [OperationContractAttribute(AsyncPattern=true, Action="urn:PowerShellService/GenerateString", ReplyAction="urn:PowerShellService/GenerateStringResponse")]

        System.IAsyncResult BeginGenerateString(string PoshCode, bool impersonation, System.AsyncCallback callback, object asyncState);
        string EndGenerateString(System.IAsyncResult result);

        [OperationContractAttribute(AsyncPattern=true, Action="urn:PowerShellService/GeneratePBElement", ReplyAction="urn:PowerShellService/GeneratePBElementResponse")]

        System.IAsyncResult BeginGeneratePBElement(string PoshCode, bool impersonation, System.AsyncCallback callback, object asyncState);
        PoshBoard.UIClasses.PBElement EndGeneratePBElement(System.IAsyncResult result);

        [OperationContractAttribute(AsyncPattern=true, Action="urn:PowerShellService/UpdatePBElement", ReplyAction="urn:PowerShellService/UpdatePBElementResponse")]

        System.IAsyncResult BeginUpdatePBElement(string PoshCode, string SenderType, bool impersonation, System.AsyncCallback callback, object asyncState);
        PoshBoard.UIClasses.PBElement EndUpdatePBElement(System.IAsyncResult result);

        [OperationContractAttribute(AsyncPattern=true, Action="urn:PowerShellService/UpdateInPBElement", ReplyAction="urn:PowerShellService/UpdateInPBElementResponse")]

        System.IAsyncResult BeginUpdateInPBElement(string PoshCode, string SenderType, bool impersonation, System.AsyncCallback callback, object asyncState);
        PoshBoard.UIClasses.PBElement EndUpdateInPBElement(System.IAsyncResult result);

        [OperationContractAttribute(AsyncPattern=true, Action="urn:PowerShellService/UpdateChart", ReplyAction="urn:PowerShellService/UpdateChartResponse")]

        System.IAsyncResult BeginUpdateChart(string PoshCode, bool impersonation, System.AsyncCallback callback, object asyncState);
        PoshBoard.UIClasses.PBChartSerie EndUpdateChart(System.IAsyncResult result);

        [OperationContractAttribute(AsyncPattern=true, Action="urn:PowerShellService/SaveScript", ReplyAction="urn:PowerShellService/SaveScriptResponse")]

        System.IAsyncResult BeginSaveScript(string PoshCode, string PortalName, System.AsyncCallback callback, object asyncState);
        void EndSaveScript(System.IAsyncResult result);

        [OperationContractAttribute(AsyncPattern=true, Action="urn:PowerShellService/LoadConfig", ReplyAction="urn:PowerShellService/LoadConfigResponse")]

        System.IAsyncResult BeginLoadConfig(System.AsyncCallback callback, object asyncState);
        PoshBoard.UIClasses.PBConfiguration EndLoadConfig(System.IAsyncResult result);

        [OperationContractAttribute(AsyncPattern=true, Action="urn:PowerShellService/SaveConfig", ReplyAction="urn:PowerShellService/SaveConfigResponse")]

        System.IAsyncResult BeginSaveConfig(PoshBoard.UIClasses.PBConfiguration currentConfig, System.AsyncCallback callback, object asyncState);
        void EndSaveConfig(System.IAsyncResult result);
    }
}
