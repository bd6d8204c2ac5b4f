using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using PoshBoard.UIClasses;

namespace PoshBoard.Silverlight.PowerShellServiceReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "", ConfigurationName = "PowerShellServiceReference.PowerShellService")]
    public interface PowerShellService
    {

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:PowerShellService/GeneratePBElement", ReplyAction = "urn:PowerShellService/GeneratePBElementResponse")]
        System.IAsyncResult BeginGeneratePBElement(string code, bool impersonation, AsyncCallback callback, object asyncState);

        PBElement EndGeneratePBElement(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:PowerShellService/UpdatePBelement", ReplyAction = "urn:PowerShellService/UpdatePBelementResponse")]
        System.IAsyncResult BeginUpdatePBelement(string code, bool impersonation, AsyncCallback callback, object asyncState);

        PBElement EndUpdatePBelement(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:PowerShellService/SaveImage", ReplyAction = "urn:PowerShellService/SaveImageResponse")]
        System.IAsyncResult BeginSaveImage(string image, string name, AsyncCallback callback, object asyncState);

        bool EndSaveImage(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:PowerShellService/SaveScript", ReplyAction = "urn:PowerShellService/SaveScriptResponse")]
        System.IAsyncResult BeginSaveScript(PBWidget widget, AsyncCallback callback, object asyncState);

        string EndSaveScript(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:PowerShellService/UpdatePage", ReplyAction = "urn:PowerShellService/UpdatePageResponse")]
        System.IAsyncResult BeginUpdatePage(PBPage page, string newName, AsyncCallback callback, object asyncState);

        void EndUpdatePage(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:PowerShellService/DeletePage", ReplyAction = "urn:PowerShellService/DeletePageResponse")]
        System.IAsyncResult BeginDeletePage(PBPage page, AsyncCallback callback, object asyncState);

        void EndDeletePage(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:PowerShellService/SaveWidgets", ReplyAction = "urn:PowerShellService/SaveWidgetsResponse")]
        System.IAsyncResult BeginSaveWidgets(PBConfiguration currentConfig, AsyncCallback callback, object asyncState);

        void EndSaveWidgets(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:PowerShellService/SavePages", ReplyAction = "urn:PowerShellService/SavePagesResponse")]
        System.IAsyncResult BeginSavePages(PBConfiguration config, AsyncCallback callback, object asyncState);

        void EndSavePages(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:PowerShellService/SavePage", ReplyAction = "urn:PowerShellService/SavePageResponse")]
        System.IAsyncResult BeginSavePage(PBPage page, AsyncCallback callback, object asyncState);

        string EndSavePage(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:PowerShellService/CheckSuperAdmin", ReplyAction = "urn:PowerShellService/CheckSuperAdminResponse")]
        System.IAsyncResult BeginCheckSuperAdmin(AsyncCallback callback, object asyncState);

        bool EndCheckSuperAdmin(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:PowerShellService/LoadConfig", ReplyAction = "urn:PowerShellService/LoadConfigResponse")]
        System.IAsyncResult BeginLoadConfig(AsyncCallback callback, object asyncState);

        PBConfiguration EndLoadConfig(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:PowerShellService/SaveConfig", ReplyAction = "urn:PowerShellService/SaveConfigResponse")]
        System.IAsyncResult BeginSaveConfig(PBConfiguration currentConfig, AsyncCallback callback, object asyncState);

        void EndSaveConfig(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:PowerShellService/LoadSuperAdmins", ReplyAction = "urn:PowerShellService/LoadSuperAdminsResponse")]
        System.IAsyncResult BeginLoadSuperAdmins(AsyncCallback callback, object asyncState);

        ObservableCollection<Access> EndLoadSuperAdmins(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:PowerShellService/SaveSuperAdmins", ReplyAction = "urn:PowerShellService/SaveSuperAdminsResponse")]
        System.IAsyncResult BeginSaveSuperAdmins(PBWidget adminsList, AsyncCallback callback, object asyncState);

        void EndSaveSuperAdmins(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "urn:PowerShellService/GetCurrentUserConfig", ReplyAction = "urn:PowerShellService/GetCurrentUserConfigResponse")]
        System.IAsyncResult BeginGetCurrentUserConfig(AsyncCallback callback, object asyncState);

        PBUser EndGetCurrentUserConfig(System.IAsyncResult result);
    }
}
