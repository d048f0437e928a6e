#pragma warning disable 1591

namespace Bririrex.KeFirma.WPFComponents.KeFirmaOrchestrator.ClientMode {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://webservice.kforch.pdor.it", ConfigurationName="KeFirmaOrchestrator.ClientMode.ClientModePortType")]
    public interface ClientModePortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:downloadDocClienWin", ReplyAction="urn:downloadDocClienWinResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KDocResponse))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        downloadDocClienWinResponse downloadDocClienWin(downloadDocClienWinRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:downloadDocClienWin", ReplyAction="urn:downloadDocClienWinResponse")]
        System.Threading.Tasks.Task<downloadDocClienWinResponse> downloadDocClienWinAsync(downloadDocClienWinRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:downloadDocument", ReplyAction="urn:downloadDocumentResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KDocResponse))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        downloadDocumentResponse downloadDocument(downloadDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:downloadDocument", ReplyAction="urn:downloadDocumentResponse")]
        System.Threading.Tasks.Task<downloadDocumentResponse> downloadDocumentAsync(downloadDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getListDocument", ReplyAction="urn:getListDocumentResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KDocResponse))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        getListDocumentResponse getListDocument(getListDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:getListDocument", ReplyAction="urn:getListDocumentResponse")]
        System.Threading.Tasks.Task<getListDocumentResponse> getListDocumentAsync(getListDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:regClientWin", ReplyAction="urn:regClientWinResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KDocResponse))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        regClientWinResponse regClientWin(regClientWinRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:regClientWin", ReplyAction="urn:regClientWinResponse")]
        System.Threading.Tasks.Task<regClientWinResponse> regClientWinAsync(regClientWinRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:uploadDocClienWin", ReplyAction="urn:uploadDocClienWinResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KDocResponse))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        uploadDocClienWinResponse uploadDocClienWin(uploadDocClienWinRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:uploadDocClienWin", ReplyAction="urn:uploadDocClienWinResponse")]
        System.Threading.Tasks.Task<uploadDocClienWinResponse> uploadDocClienWinAsync(uploadDocClienWinRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:uploadDocument", ReplyAction="urn:uploadDocumentResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(KDocResponse))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        uploadDocumentResponse uploadDocument(uploadDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:uploadDocument", ReplyAction="urn:uploadDocumentResponse")]
        System.Threading.Tasks.Task<uploadDocumentResponse> uploadDocumentAsync(uploadDocumentRequest request);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ClientModePortTypeClient : System.ServiceModel.ClientBase<ClientModePortType>, ClientModePortType {
        
        public ClientModePortTypeClient() {
        }
        
        public ClientModePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ClientModePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClientModePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClientModePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        downloadDocClienWinResponse ClientModePortType.downloadDocClienWin(downloadDocClienWinRequest request) {
            return base.Channel.downloadDocClienWin(request);
        }
        
        public KDocDocument downloadDocClienWin(string documentId, string user, string password) {
            downloadDocClienWinRequest inValue = new downloadDocClienWinRequest();
            inValue.documentId = documentId;
            inValue.user = user;
            inValue.password = password;
            downloadDocClienWinResponse retVal = ((ClientModePortType)(this)).downloadDocClienWin(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<downloadDocClienWinResponse> ClientModePortType.downloadDocClienWinAsync(downloadDocClienWinRequest request) {
            return base.Channel.downloadDocClienWinAsync(request);
        }
        
        public System.Threading.Tasks.Task<downloadDocClienWinResponse> downloadDocClienWinAsync(string documentId, string user, string password) {
            downloadDocClienWinRequest inValue = new downloadDocClienWinRequest();
            inValue.documentId = documentId;
            inValue.user = user;
            inValue.password = password;
            return ((ClientModePortType)(this)).downloadDocClienWinAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        downloadDocumentResponse ClientModePortType.downloadDocument(downloadDocumentRequest request) {
            return base.Channel.downloadDocument(request);
        }
        
        public KDocDocument downloadDocument(string documentId) {
            downloadDocumentRequest inValue = new downloadDocumentRequest();
            inValue.documentId = documentId;
            downloadDocumentResponse retVal = ((ClientModePortType)(this)).downloadDocument(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<downloadDocumentResponse> ClientModePortType.downloadDocumentAsync(downloadDocumentRequest request) {
            return base.Channel.downloadDocumentAsync(request);
        }
        
        public System.Threading.Tasks.Task<downloadDocumentResponse> downloadDocumentAsync(string documentId) {
            downloadDocumentRequest inValue = new downloadDocumentRequest();
            inValue.documentId = documentId;
            return ((ClientModePortType)(this)).downloadDocumentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getListDocumentResponse ClientModePortType.getListDocument(getListDocumentRequest request) {
            return base.Channel.getListDocument(request);
        }
        
        public KListDocClientWin getListDocument(string codDispositivo, string user, string password) {
            getListDocumentRequest inValue = new getListDocumentRequest();
            inValue.codDispositivo = codDispositivo;
            inValue.user = user;
            inValue.password = password;
            getListDocumentResponse retVal = ((ClientModePortType)(this)).getListDocument(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getListDocumentResponse> ClientModePortType.getListDocumentAsync(getListDocumentRequest request) {
            return base.Channel.getListDocumentAsync(request);
        }
        
        public System.Threading.Tasks.Task<getListDocumentResponse> getListDocumentAsync(string codDispositivo, string user, string password) {
            getListDocumentRequest inValue = new getListDocumentRequest();
            inValue.codDispositivo = codDispositivo;
            inValue.user = user;
            inValue.password = password;
            return ((ClientModePortType)(this)).getListDocumentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        regClientWinResponse ClientModePortType.regClientWin(regClientWinRequest request) {
            return base.Channel.regClientWin(request);
        }
        
        public KDocClientResponse regClientWin(string codDispositivo, string user, string password) {
            regClientWinRequest inValue = new regClientWinRequest();
            inValue.codDispositivo = codDispositivo;
            inValue.user = user;
            inValue.password = password;
            regClientWinResponse retVal = ((ClientModePortType)(this)).regClientWin(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<regClientWinResponse> ClientModePortType.regClientWinAsync(regClientWinRequest request) {
            return base.Channel.regClientWinAsync(request);
        }
        
        public System.Threading.Tasks.Task<regClientWinResponse> regClientWinAsync(string codDispositivo, string user, string password) {
            regClientWinRequest inValue = new regClientWinRequest();
            inValue.codDispositivo = codDispositivo;
            inValue.user = user;
            inValue.password = password;
            return ((ClientModePortType)(this)).regClientWinAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        uploadDocClienWinResponse ClientModePortType.uploadDocClienWin(uploadDocClienWinRequest request) {
            return base.Channel.uploadDocClienWin(request);
        }
        
        public KDocClientResponse uploadDocClienWin(string documentId, byte[] fileContent, string user, string password) {
            uploadDocClienWinRequest inValue = new uploadDocClienWinRequest();
            inValue.documentId = documentId;
            inValue.fileContent = fileContent;
            inValue.user = user;
            inValue.password = password;
            uploadDocClienWinResponse retVal = ((ClientModePortType)(this)).uploadDocClienWin(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<uploadDocClienWinResponse> ClientModePortType.uploadDocClienWinAsync(uploadDocClienWinRequest request) {
            return base.Channel.uploadDocClienWinAsync(request);
        }
        
        public System.Threading.Tasks.Task<uploadDocClienWinResponse> uploadDocClienWinAsync(string documentId, byte[] fileContent, string user, string password) {
            uploadDocClienWinRequest inValue = new uploadDocClienWinRequest();
            inValue.documentId = documentId;
            inValue.fileContent = fileContent;
            inValue.user = user;
            inValue.password = password;
            return ((ClientModePortType)(this)).uploadDocClienWinAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        uploadDocumentResponse ClientModePortType.uploadDocument(uploadDocumentRequest request) {
            return base.Channel.uploadDocument(request);
        }
        
        public KDocClientResponse uploadDocument(string documentId, byte[] fileContent) {
            uploadDocumentRequest inValue = new uploadDocumentRequest();
            inValue.documentId = documentId;
            inValue.fileContent = fileContent;
            uploadDocumentResponse retVal = ((ClientModePortType)(this)).uploadDocument(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<uploadDocumentResponse> ClientModePortType.uploadDocumentAsync(uploadDocumentRequest request) {
            return base.Channel.uploadDocumentAsync(request);
        }
        
        public System.Threading.Tasks.Task<uploadDocumentResponse> uploadDocumentAsync(string documentId, byte[] fileContent) {
            uploadDocumentRequest inValue = new uploadDocumentRequest();
            inValue.documentId = documentId;
            inValue.fileContent = fileContent;
            return ((ClientModePortType)(this)).uploadDocumentAsync(inValue);
        }
    }
}
