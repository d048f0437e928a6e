#pragma warning disable 1591

namespace Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://webservice.reception.example/", ConfigurationName="KeReception.ClientModeService.ClientMode")]
    public interface ClientMode {
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(docResponse))]
        Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.uploadDocumentResponse uploadDocument(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.uploadDocument request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.uploadDocumentResponse> uploadDocumentAsync(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.uploadDocument request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(docResponse))]
        Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printSignResponse printSign(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printSign request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printSignResponse> printSignAsync(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printSign request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(docResponse))]
        Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printBadgeResponse printBadge(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printBadge request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printBadgeResponse> printBadgeAsync(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.printBadge request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(docResponse))]
        Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.downloadDocumentResponse downloadDocument(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.downloadDocument request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.downloadDocumentResponse> downloadDocumentAsync(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.downloadDocument request);
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(docClientResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(docDocument))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.reception.example/")]
    public partial class docResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string messageField;
        
        private int statusCodeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
                this.RaisePropertyChanged("message");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public int statusCode {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
                this.RaisePropertyChanged("statusCode");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.reception.example/")]
    public partial class docClientResponse : docResponse {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webservice.reception.example/")]
    public partial class docDocument : docResponse {
        
        private byte[] fileContentField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary", Order=0)]
        public byte[] fileContent {
            get {
                return this.fileContentField;
            }
            set {
                this.fileContentField = value;
                this.RaisePropertyChanged("fileContent");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="uploadDocument", WrapperNamespace="http://webservice.reception.example/", IsWrapped=true)]
    public partial class uploadDocument {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int arg0;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")]
        public byte[] arg1;
        
        public uploadDocument() {
        }
        
        public uploadDocument(int arg0, byte[] arg1) {
            this.arg0 = arg0;
            this.arg1 = arg1;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="uploadDocumentResponse", WrapperNamespace="http://webservice.reception.example/", IsWrapped=true)]
    public partial class uploadDocumentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.docClientResponse @return;
        
        public uploadDocumentResponse() {
        }
        
        public uploadDocumentResponse(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.docClientResponse @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="printSign", WrapperNamespace="http://webservice.reception.example/", IsWrapped=true)]
    public partial class printSign {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int arg0;
        
        public printSign() {
        }
        
        public printSign(int arg0) {
            this.arg0 = arg0;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="printSignResponse", WrapperNamespace="http://webservice.reception.example/", IsWrapped=true)]
    public partial class printSignResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.docDocument @return;
        
        public printSignResponse() {
        }
        
        public printSignResponse(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.docDocument @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="printBadge", WrapperNamespace="http://webservice.reception.example/", IsWrapped=true)]
    public partial class printBadge {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int arg0;
        
        public printBadge() {
        }
        
        public printBadge(int arg0) {
            this.arg0 = arg0;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="printBadgeResponse", WrapperNamespace="http://webservice.reception.example/", IsWrapped=true)]
    public partial class printBadgeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.docDocument @return;
        
        public printBadgeResponse() {
        }
        
        public printBadgeResponse(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.docDocument @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="downloadDocument", WrapperNamespace="http://webservice.reception.example/", IsWrapped=true)]
    public partial class downloadDocument {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int arg0;
        
        public downloadDocument() {
        }
        
        public downloadDocument(int arg0) {
            this.arg0 = arg0;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="downloadDocumentResponse", WrapperNamespace="http://webservice.reception.example/", IsWrapped=true)]
    public partial class downloadDocumentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.docDocument @return;
        
        public downloadDocumentResponse() {
        }
        
        public downloadDocumentResponse(Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService.docDocument @return) {
            this.@return = @return;
        }
    }
}
#pragma warning restore 1591
