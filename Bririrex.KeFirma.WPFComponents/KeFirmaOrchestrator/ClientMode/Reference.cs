namespace Bririrex.KeFirma.WPFComponents.KeFirmaOrchestrator.ClientMode {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.signhub.example/xsd")]
    public class KDocDocument : KDocResponse {
        
        private byte[] fileContentField;
        
        private string fileNameField;
        
        private string idField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true, Order=0)]
        public byte[] fileContent {
            get {
                return this.fileContentField;
            }
            set {
                this.fileContentField = value;
                this.RaisePropertyChanged("fileContent");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
                this.RaisePropertyChanged("fileName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("id");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.signhub.example/xsd")]
    public class KDocDocumentWin : KDocResponse {
        
        private string dateInsField;
        
        private byte[] fileContentField;
        
        private string fileNameField;
        
        private string idField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string dateIns {
            get {
                return this.dateInsField;
            }
            set {
                this.dateInsField = value;
                this.RaisePropertyChanged("dateIns");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true, Order=1)]
        public byte[] fileContent {
            get {
                return this.fileContentField;
            }
            set {
                this.fileContentField = value;
                this.RaisePropertyChanged("fileContent");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
                this.RaisePropertyChanged("fileName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("id");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.signhub.example/xsd")]
    public class KListDocClientWin : KDocResponse {
        
        private KDocDocumentWin[] listDocField;
        
        [System.Xml.Serialization.XmlElementAttribute("listDoc", IsNullable=true, Order=0)]
        public KDocDocumentWin[] listDoc {
            get {
                return this.listDocField;
            }
            set {
                this.listDocField = value;
                this.RaisePropertyChanged("listDoc");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.signhub.example/xsd")]
    public class KDocClientResponse : KDocResponse {
        
        private string actionGoBackField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string actionGoBack {
            get {
                return this.actionGoBackField;
            }
            set {
                this.actionGoBackField = value;
                this.RaisePropertyChanged("actionGoBack");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getListDocument", WrapperNamespace="http://ws.signhub.example", IsWrapped=true)]
    public class getListDocumentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codDispositivo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string user;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        public getListDocumentRequest() {
        }
        
        public getListDocumentRequest(string codDispositivo, string user, string password) {
            this.codDispositivo = codDispositivo;
            this.user = user;
            this.password = password;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="downloadDocClienWin", WrapperNamespace="http://ws.signhub.example", IsWrapped=true)]
    public class downloadDocClienWinRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string documentId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string user;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        public downloadDocClienWinRequest() {
        }
        
        public downloadDocClienWinRequest(string documentId, string user, string password) {
            this.documentId = documentId;
            this.user = user;
            this.password = password;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="regClientWin", WrapperNamespace="http://ws.signhub.example", IsWrapped=true)]
    public class regClientWinRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codDispositivo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string user;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        public regClientWinRequest() {
        }
        
        public regClientWinRequest(string codDispositivo, string user, string password) {
            this.codDispositivo = codDispositivo;
            this.user = user;
            this.password = password;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="uploadDocClienWin", WrapperNamespace="http://ws.signhub.example", IsWrapped=true)]
    public class uploadDocClienWinRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string documentId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
        public byte[] fileContent;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string user;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        public uploadDocClienWinRequest() {
        }
        
        public uploadDocClienWinRequest(string documentId, byte[] fileContent, string user, string password) {
            this.documentId = documentId;
            this.fileContent = fileContent;
            this.user = user;
            this.password = password;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="uploadDocument", WrapperNamespace="http://ws.signhub.example", IsWrapped=true)]
    public class uploadDocumentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string documentId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
        public byte[] fileContent;
        
        public uploadDocumentRequest() {
        }
        
        public uploadDocumentRequest(string documentId, byte[] fileContent) {
            this.documentId = documentId;
            this.fileContent = fileContent;
        }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KDocClientResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KListDocClientWin))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KDocDocumentWin))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KDocDocument))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.signhub.example/xsd")]
    public partial class KDocResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string messageField;
        
        private int statusCodeField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
                this.RaisePropertyChanged("message");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="downloadDocument", WrapperNamespace="http://ws.signhub.example", IsWrapped=true)]
    public class downloadDocumentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string documentId;
        
        public downloadDocumentRequest() {
        }
        
        public downloadDocumentRequest(string documentId) {
            this.documentId = documentId;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="downloadDocClienWinResponse", WrapperNamespace="http://ws.signhub.example", IsWrapped=true)]
    public class downloadDocClienWinResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KDocDocument @return;
        
        public downloadDocClienWinResponse() {
        }
        
        public downloadDocClienWinResponse(KDocDocument @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="downloadDocumentResponse", WrapperNamespace="http://ws.signhub.example", IsWrapped=true)]
    public class downloadDocumentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KDocDocument @return;
        
        public downloadDocumentResponse() {
        }
        
        public downloadDocumentResponse(KDocDocument @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getListDocumentResponse", WrapperNamespace="http://ws.signhub.example", IsWrapped=true)]
    public class getListDocumentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KListDocClientWin @return;
        
        public getListDocumentResponse() {
        }
        
        public getListDocumentResponse(KListDocClientWin @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="regClientWinResponse", WrapperNamespace="http://ws.signhub.example", IsWrapped=true)]
    public class regClientWinResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KDocClientResponse @return;
        
        public regClientWinResponse() {
        }
        
        public regClientWinResponse(KDocClientResponse @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="uploadDocClienWinResponse", WrapperNamespace="http://ws.signhub.example", IsWrapped=true)]
    public class uploadDocClienWinResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KDocClientResponse @return;
        
        public uploadDocClienWinResponse() {
        }
        
        public uploadDocClienWinResponse(KDocClientResponse @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="uploadDocumentResponse", WrapperNamespace="http://ws.signhub.example", IsWrapped=true)]
    public class uploadDocumentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.signhub.example", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public KDocClientResponse @return;
        
        public uploadDocumentResponse() {
        }
        
        public uploadDocumentResponse(KDocClientResponse @return) {
            this.@return = @return;
        }
    }
}
