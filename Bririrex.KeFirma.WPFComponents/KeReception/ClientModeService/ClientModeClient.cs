namespace Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ClientModeClient : System.ServiceModel.ClientBase<Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode>, Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode {
        
        public ClientModeClient() {
        }
        
        public ClientModeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ClientModeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClientModeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClientModeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.uploadDocumentResponse Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode.uploadDocument(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.uploadDocument request) {
            return base.Channel.uploadDocument(request);
        }
        
        public Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.docClientResponse uploadDocument(int arg0, byte[] arg1) {
            Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.uploadDocument inValue = new Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.uploadDocument();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            return ((Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode)(this)).uploadDocument(inValue).@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.uploadDocumentResponse> Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode.uploadDocumentAsync(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.uploadDocument request) {
            return base.Channel.uploadDocumentAsync(request);
        }
        
        public System.Threading.Tasks.Task<Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.uploadDocumentResponse> uploadDocumentAsync(int arg0, byte[] arg1) {
            Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.uploadDocument inValue = new Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.uploadDocument();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            return ((Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode)(this)).uploadDocumentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printSignResponse Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode.printSign(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printSign request) {
            return base.Channel.printSign(request);
        }
        
        public Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.docDocument printSign(int arg0) {
            Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printSign inValue = new Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printSign();
            inValue.arg0 = arg0;
            return ((Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode)(this)).printSign(inValue).@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printSignResponse> Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode.printSignAsync(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printSign request) {
            return base.Channel.printSignAsync(request);
        }
        
        public System.Threading.Tasks.Task<Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printSignResponse> printSignAsync(int arg0) {
            Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printSign inValue = new Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printSign();
            inValue.arg0 = arg0;
            return ((Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode)(this)).printSignAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printBadgeResponse Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode.printBadge(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printBadge request) {
            return base.Channel.printBadge(request);
        }
        
        public Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.docDocument printBadge(int arg0) {
            Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printBadge inValue = new Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printBadge();
            inValue.arg0 = arg0;
            return ((Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode)(this)).printBadge(inValue).@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printBadgeResponse> Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode.printBadgeAsync(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printBadge request) {
            return base.Channel.printBadgeAsync(request);
        }
        
        public System.Threading.Tasks.Task<Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printBadgeResponse> printBadgeAsync(int arg0) {
            Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printBadge inValue = new Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printBadge();
            inValue.arg0 = arg0;
            return ((Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode)(this)).printBadgeAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.downloadDocumentResponse Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode.downloadDocument(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.downloadDocument request) {
            return base.Channel.downloadDocument(request);
        }
        
        public Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.docDocument downloadDocument(int arg0) {
            Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.downloadDocument inValue = new Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.downloadDocument();
            inValue.arg0 = arg0;
            return ((Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode)(this)).downloadDocument(inValue).@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.downloadDocumentResponse> Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode.downloadDocumentAsync(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.downloadDocument request) {
            return base.Channel.downloadDocumentAsync(request);
        }
        
        public System.Threading.Tasks.Task<Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.downloadDocumentResponse> downloadDocumentAsync(int arg0) {
            Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.downloadDocument inValue = new Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.downloadDocument();
            inValue.arg0 = arg0;
            return ((Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.ClientMode)(this)).downloadDocumentAsync(inValue);
        }
    }
}
