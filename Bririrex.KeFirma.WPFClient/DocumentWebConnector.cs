/*
 * Shows a small progress window that carries out one web-service exchange with a KeFirma server
 * and then closes itself. The caller sets URL, ClientExecMode, Action and whatever that action
 * needs (DocumentID, UploadingDocumentPath, CodiceTablet, Username, Password), then shows the
 * window. Loaded raises a flag, and ContentRendered, seeing it, dispatches on Action to one
 * operation method. Each operation gets its address and endpoint name from ClientExecMode through
 * getServicesURL and getServicesEndpoint, exchanges bytes with the server and stores its result in
 * RetrievedDocumentPath, RegistrationResult or DocumentList. Downloads land in a cache folder
 * beside the executing assembly, and exceptions during document transfers end the process, while
 * registration and list failures are only logged.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.ServiceModel;

using Bririrex.KeFirma.Core;
using System.Data;
using Bririrex.KeFirma.WPFComponents.KeFirmaOrchestrator.ClientMode;
using Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService;

namespace Bririrex.KeFirma.WPFClient
{
    public partial class DocumentWebConnector : Window
    {
        /// <summary>
        /// Selected operation, read by ContentRendered to choose which method runs; it is set
        /// through Action so that the label and mode follow it.
        /// </summary>
        private DocumentWebConnectorAction _action;
        private KeFirmaLog _keFirmaLog;
        /// <summary>
        /// Set by Loaded and cleared by ContentRendered, so the operation starts only after the
        /// window has loaded and once for each Loaded event.
        /// </summary>
        private bool _dialogOpen;
        /// <summary>
        /// Picks the service contract, the address form and the endpoint name. A mode the switches
        /// do not handle, for example Standalone, gives an empty URL and endpoint, and
        /// UploadDocument and DownloadDocument then make no service call at all.
        /// </summary>
        public KeFirmaClientExecutionModes ClientExecMode;
        /// <summary>
        /// Null until DownloadDocumentList runs; exposed read-only through DocumentList.
        /// </summary>
        private DataView _dvListaDocumenti;

        public enum DocumentWebConnectorAction
        {
            Download,
            Upload,
            ClientRegistration,
            GetDocumentList,
            UserDownload,
            UserUpload
        }

        /// <summary>
        /// Absolute folder of the executing assembly plus \cache\; it always ends with a separator,
        /// which the prefix check in getCacheFilePath relies on.
        /// </summary>
        public string CachePath { get; private set; }

        public string URL { get; set; }
        public string DocumentID { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string CodiceTablet { get; set; }

        /// <summary>
        /// Service status code from regClientWin, or -999 when the registration call threw; it
        /// stays 0 if ClientRegistration never ran.
        /// </summary>
        public int RegistrationResult { get; private set; }

        /// <summary>
        /// Full cache path of the file a download writes; it is assigned just before the bytes are
        /// written.
        /// </summary>
        public string RetrievedDocumentPath { get; private set; }

        /// <summary>
        /// File whose bytes the upload methods send; it is deleted only when the service answers
        /// with status 0.
        /// </summary>
        public string UploadingDocumentPath { get; set; }

        public DocumentWebConnectorAction Action
        {
            get { return _action; }
            // Besides storing the action, this updates the progress label and, for every action
            // except Download and Upload, forces ClientExecMode to KeFirmaOrchestrator. Download
            // and Upload keep the mode the caller chose, so for them the order does not matter.
            // For the other actions, a mode assigned after Action replaces the forced one.
            set
            {
                _action = value;
                switch (_action)
                {
                    case DocumentWebConnectorAction.Download:
                        MainLabel.Content = "Apertura documento in corso...";
                        break;
                    case DocumentWebConnectorAction.Upload:
                        MainLabel.Content = "Chiusura documento in corso...";
                        break;
                    case DocumentWebConnectorAction.ClientRegistration:
                        MainLabel.Content = "Registrazione del client in corso...";
                        ClientExecMode = KeFirmaClientExecutionModes.KeFirmaOrchestrator;
                        break;
                    case DocumentWebConnectorAction.GetDocumentList:
                        MainLabel.Content = "Aggiornamento lista documenti...";
                        ClientExecMode = KeFirmaClientExecutionModes.KeFirmaOrchestrator;
                        break;
                    case DocumentWebConnectorAction.UserDownload:
                        MainLabel.Content = "Apertura documento in corso...";
                        ClientExecMode = KeFirmaClientExecutionModes.KeFirmaOrchestrator;
                        break;
                    case DocumentWebConnectorAction.UserUpload:
                        MainLabel.Content = "Chiusura documento in corso...";
                        ClientExecMode = KeFirmaClientExecutionModes.KeFirmaOrchestrator;
                        break;
                }
            }
        }

        /// <summary>
        /// Rows have a "documento" text column and an "id" column; the value is null until a list
        /// download has run.
        /// </summary>
        public DataView DocumentList
        {
            get { return _dvListaDocumenti; }
        }

        public DocumentWebConnector()
        {
            InitializeComponent();

            _keFirmaLog = new KeFirmaLog();
            // Loaded and ContentRendered together start the chosen operation once the window is on
            // screen; see _dialogOpen.
            this.Loaded += DocumentWebConnector_Loaded;
            this.IsVisibleChanged += DocumentWebConnector_IsVisibleChanged;
            this.ContentRendered += DocumentWebConnector_ContentRendered;
            // String concatenation keeps a trailing separator, e.g. an assembly in C:\App gives
            // C:\App\cache\.
            this.CachePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\cache\\";
            try
            {
                if (!Directory.Exists(this.CachePath))
                {
                    _keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "creazione cache directory " + CachePath);
                    Directory.CreateDirectory(this.CachePath);
                }
            }
            catch (Exception err)
            {
                // A cache folder that cannot be created is logged, and then the process ends at
                // once with exit code 0.
                _keFirmaLog.WriteLog(KeFirmaLogLevels.Error, err.Message);
                Environment.Exit(0);
            }
            // The Action setter writes to MainLabel, so it can only run after InitializeComponent.
            // Download is the default and leaves ClientExecMode unchanged.
            Action = DocumentWebConnectorAction.Download;
            // Empty strings rather than null, so string calls such as URL.EndsWith in
            // getServicesURL work before the caller sets anything.
            this.URL = "";
            this.DocumentID = "";
            this.Username = "";
            this.Password = "";
            this.CodiceTablet = "";
        }

        private void DocumentWebConnector_ContentRendered(object sender, EventArgs e)
        {
            // Runs only if Loaded set the flag; clearing it first stops a later ContentRendered
            // from starting the operation again.
            if (_dialogOpen)
            {
                _dialogOpen = false;
                // The operation methods below call the service synchronously on the UI thread,
                // which blocks rendering until they return, so layout is brought up to date before
                // that.
                this.UpdateLayout();
                this.UpdateLayout();

                // The operation methods close the window when they are done or end the process on
                // error, so control returns to whoever showed the window.
                switch (_action)
                {
                    case DocumentWebConnectorAction.Download:
                        DownloadDocument();
                        break;
                    case DocumentWebConnectorAction.Upload:
                        UploadDocument();
                        break;
                    case DocumentWebConnectorAction.ClientRegistration:
                        ClientRegistration();
                        break;
                    case DocumentWebConnectorAction.GetDocumentList:
                        DownloadDocumentList();
                        break;
                    case DocumentWebConnectorAction.UserDownload:
                        DownloadUserDocument();
                        break;
                    case DocumentWebConnectorAction.UserUpload:
                        UploadUserDocument();
                        break;
                }

            }
        }

        private void DocumentWebConnector_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        void DocumentWebConnector_Loaded(object sender, RoutedEventArgs e)
        {
            _dialogOpen = true;
        }

        /// <summary>
        /// Orchestrator mode makes sure URL ends with a slash, writes that slash back into URL and
        /// appends the fixed service path: a URL of base gives base/services/ClientMode and leaves
        /// URL as base/. Reception and Azienda modes use URL unchanged as the full address, and any
        /// other mode yields an empty string.
        /// </summary>
        private string getServicesURL()
        {
            switch (this.ClientExecMode)
            {
                case KeFirmaClientExecutionModes.KeFirmaOrchestrator:
                    if (!this.URL.EndsWith("/"))
                        this.URL += "/";
                    return this.URL + "services/ClientMode";
                case KeFirmaClientExecutionModes.KeReception:
                case KeFirmaClientExecutionModes.KeReceptionPrint:
                case KeFirmaClientExecutionModes.KeReceptionPrintBadge:
                case KeFirmaClientExecutionModes.KeAziendaPrint:
                case KeFirmaClientExecutionModes.KeAziendaPrintBadge:
                    return this.URL;
            }
            return "";
        }

        /// <summary>
        /// Name of the client endpoint configuration that is handed to the generated WCF client
        /// constructors together with the address from getServicesURL. Orchestrator and reception
        /// clients use different names, and other modes give an empty string.
        /// </summary>
        private string getServicesEndpoint()
        {
            switch (this.ClientExecMode)
            {
                case KeFirmaClientExecutionModes.KeFirmaOrchestrator:
                    return "ClientModeHttpSoap12Endpoint";
                case KeFirmaClientExecutionModes.KeReception:
                case KeFirmaClientExecutionModes.KeReceptionPrint:
                case KeFirmaClientExecutionModes.KeReceptionPrintBadge:
                case KeFirmaClientExecutionModes.KeAziendaPrint:
                case KeFirmaClientExecutionModes.KeAziendaPrintBadge:
                    return "ClientModePort";
            }
            return "";
        }

        /// <summary>
        /// Resolves a document id to an absolute file inside the cache folder and throws for
        /// anything else. With CachePath C:\App\cache\, id 42 gives C:\App\cache\42, while ..\x
        /// resolves to C:\App\x and fails the prefix test. An empty id resolves to the cache folder
        /// itself and fails the length test. Because cacheRoot ends with a separator, a sibling
        /// such as C:\App\cache2\x does not pass. The download callers catch the exception and end
        /// the process.
        /// </summary>
        private string getCacheFilePath(string documentID)
        {
            string cacheRoot = Path.GetFullPath(this.CachePath);
            string filePath = Path.GetFullPath(Path.Combine(cacheRoot, documentID));
            if (filePath.Length <= cacheRoot.Length || !filePath.StartsWith(cacheRoot, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("identificativo documento non valido: " + documentID);
            return filePath;
        }

        /// <summary>
        /// Sends the file at UploadingDocumentPath for DocumentID through the contract that matches
        /// ClientExecMode. Status 0 removes the local file, and any other status is logged while
        /// the file stays. The window closes in both cases. An exception, such as an unreadable
        /// file or a service fault, is logged and ends the process.
        /// </summary>
        public void UploadDocument()
        {
            this._keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "avvio upload documento...");
            string url = this.getServicesURL();
            string endpoint = this.getServicesEndpoint();
            _keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "endpoint " + endpoint);
            _keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "endpoint address " + url);

            switch (this.ClientExecMode)
            {
                case KeFirmaClientExecutionModes.KeFirmaOrchestrator:
                    try
                    {
                        ClientModePortTypeClient client = new ClientModePortTypeClient(endpoint, new EndpointAddress(url));

                        this._keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "uploading document " + DocumentID);
                        // The whole file is read into memory and sent as one byte array.
                        KDocClientResponse response = client.uploadDocument(DocumentID, File.ReadAllBytes(UploadingDocumentPath));
                        if (response.statusCode == 0)
                        {
                            this._keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "upload successful");
                            File.Delete(this.UploadingDocumentPath);
                            this._keFirmaLog.WriteLog(KeFirmaLogLevels.Debug, "cache flie removed");
                        }
                        else
                            this._keFirmaLog.WriteLog(KeFirmaLogLevels.Error, "web service error: " + response.message);
                        this.Close();
                    }
                    catch (Exception ex)
                    {
                        this._keFirmaLog.WriteLog(KeFirmaLogLevels.Error, ex.Message);
                        Environment.Exit(0);
                    }
                    break;
                case KeFirmaClientExecutionModes.KeReception:
                case KeFirmaClientExecutionModes.KeReceptionPrint:
                case KeFirmaClientExecutionModes.KeReceptionPrintBadge:
                case KeFirmaClientExecutionModes.KeAziendaPrint:
                case KeFirmaClientExecutionModes.KeAziendaPrintBadge:
                    try
                    {
                        ClientModeClient client = new ClientModeClient(endpoint, new EndpointAddress(url));
                        this._keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "uploading document " + DocumentID);
                        // The reception service takes a numeric id, so a DocumentID that is not an
                        // integer throws FormatException here and ends the process through the
                        // catch below.
                        docResponse response = client.uploadDocument(Convert.ToInt32(DocumentID), File.ReadAllBytes(UploadingDocumentPath));
                        if (response.statusCode == 0)
                        {
                            this._keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "upload successful");
                            File.Delete(this.UploadingDocumentPath);
                            this._keFirmaLog.WriteLog(KeFirmaLogLevels.Debug, "cache flie removed");
                        }
                        else
                            this._keFirmaLog.WriteLog(KeFirmaLogLevels.Error, "web service error: " + response.message);
                        this.Close();
                    }
                    catch (Exception ex)
                    {
                        this._keFirmaLog.WriteLog(KeFirmaLogLevels.Error, ex.Message);
                        Environment.Exit(0);
                    }
                    break;
            }
        }

        /// <summary>
        /// Same flow as the orchestrator branch of UploadDocument, but it calls uploadDocClienWin
        /// with Username and Password. It always uses the orchestrator client, which matches the
        /// mode the Action setter forces for UserUpload.
        /// </summary>
        private void UploadUserDocument()
        {
            this._keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "avvio upload documento...");
            string url = this.getServicesURL();
            string endpoint = this.getServicesEndpoint();
            _keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "endpoint " + endpoint);
            _keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "endpoint address " + url);

            try
            {
                ClientModePortTypeClient client = new ClientModePortTypeClient(endpoint, new EndpointAddress(url));

                this._keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "uploading document " + DocumentID);
                KDocClientResponse response = client.uploadDocClienWin(DocumentID, File.ReadAllBytes(UploadingDocumentPath), Username, Password);
                if (response.statusCode == 0)
                {
                    this._keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "upload successful");
                    File.Delete(this.UploadingDocumentPath);
                    this._keFirmaLog.WriteLog(KeFirmaLogLevels.Debug, "cache flie removed");
                }
                else
                    this._keFirmaLog.WriteLog(KeFirmaLogLevels.Error, "web service error: " + response.message);
                this.Close();
            }
            catch (Exception ex)
            {
                this._keFirmaLog.WriteLog(KeFirmaLogLevels.Error, ex.Message);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Fetches DocumentID with Username and Password from the orchestrator service and writes
        /// its content into the cache under the document id, replacing any earlier copy. Any
        /// failure, including an id that resolves outside the cache, is logged and ends the
        /// process.
        /// </summary>
        private void DownloadUserDocument()
        {
            this._keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "avvio download documento...");
            string url = this.getServicesURL();
            string endpoint = this.getServicesEndpoint();
            _keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "endpoint " + endpoint);
            _keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "endpoint address " + url);

            try
            {
                ClientModePortTypeClient client = new ClientModePortTypeClient(endpoint, new EndpointAddress(url));
                this._keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "downloading document " + DocumentID);
                KDocDocument doc = client.downloadDocClienWin(DocumentID, Username, Password);
                RetrievedDocumentPath = this.getCacheFilePath(DocumentID);
                File.WriteAllBytes(RetrievedDocumentPath, doc.fileContent);
                this.Close();
            }
            catch (Exception ex)
            {
                this._keFirmaLog.WriteLog(KeFirmaLogLevels.Error, ex.Message);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Downloads DocumentID into the cache for the mode in ClientExecMode. The orchestrator
        /// takes the id as text, while the reception and Azienda modes take it as an integer and
        /// call a different operation for each mode. The caller reads RetrievedDocumentPath after
        /// the window closes.
        /// </summary>
        private void DownloadDocument()
        {
            this._keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "avvio download documento...");
            string url = this.getServicesURL();
            string endpoint = this.getServicesEndpoint();
            _keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "endpoint " + endpoint);
            _keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "endpoint address " + url);
            switch (ClientExecMode)
            {
                case KeFirmaClientExecutionModes.KeFirmaOrchestrator:
                    try
                    {
                        ClientModePortTypeClient client = new ClientModePortTypeClient(endpoint, new EndpointAddress(url));
                        this._keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "downloading document " + DocumentID);
                        KDocDocument doc = client.downloadDocument(DocumentID);
                        RetrievedDocumentPath = this.getCacheFilePath(DocumentID);
                        File.WriteAllBytes(RetrievedDocumentPath, doc.fileContent);
                        this.Close();
                    }
                    catch (Exception ex)
                    {
                        this._keFirmaLog.WriteLog(KeFirmaLogLevels.Error, ex.Message);
                        Environment.Exit(0);
                    }
                    break;
                case KeFirmaClientExecutionModes.KeReception:
                case KeFirmaClientExecutionModes.KeReceptionPrint:
                case KeFirmaClientExecutionModes.KeReceptionPrintBadge:
                case KeFirmaClientExecutionModes.KeAziendaPrint:
                case KeFirmaClientExecutionModes.KeAziendaPrintBadge:
                    try
                    {
                        ClientModeClient client = new ClientModeClient(endpoint, new EndpointAddress(url));
                        docDocument receptionDoc = null;
                        // The printsign modes (reception and azienda) take the document to print
                        // and sign, the printbadge modes the badge.
                        switch (ClientExecMode)
                        {
                            case KeFirmaClientExecutionModes.KeReception:
                                this._keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "downloading document " + DocumentID);
                                receptionDoc = client.downloadDocument(Convert.ToInt32(DocumentID));
                                break;
                            case KeFirmaClientExecutionModes.KeReceptionPrint:
                            case KeFirmaClientExecutionModes.KeAziendaPrint:
                                this._keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "downloading document " + DocumentID);
                                receptionDoc = client.printSign(Convert.ToInt32(DocumentID));
                                break;
                            case KeFirmaClientExecutionModes.KeReceptionPrintBadge:
                            case KeFirmaClientExecutionModes.KeAziendaPrintBadge:
                                this._keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "downloading badge " + DocumentID);
                                receptionDoc = client.printBadge(Convert.ToInt32(DocumentID));
                                break;
                        }
                        RetrievedDocumentPath = this.getCacheFilePath(DocumentID);
                        File.WriteAllBytes(RetrievedDocumentPath, receptionDoc.fileContent);
                        this.Close();
                    }
                    catch (Exception ex)
                    {
                        this._keFirmaLog.WriteLog(KeFirmaLogLevels.Error, ex.Message);
                        Environment.Exit(0);
                    }
                    break;
            }
        }

        /// <summary>
        /// Registers CodiceTablet with the orchestrator using Username and Password and records the
        /// service status in RegistrationResult. Unlike the document methods, a failure does not
        /// end the process: it sets RegistrationResult to -999 and the window still closes.
        /// </summary>
        private void ClientRegistration()
        {
            string url = this.getServicesURL();
            string endpoint = this.getServicesEndpoint();
            _keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "Registrating device...");
            try
            {
                ClientModePortTypeClient client = new ClientModePortTypeClient(endpoint, new EndpointAddress(url));
                KDocClientResponse clientResponse = client.regClientWin(CodiceTablet, Username, Password);
                client.Close();
                this.RegistrationResult = clientResponse.statusCode;
                _keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "Registration done.");
            }
            catch (Exception ex)
            {
                this.RegistrationResult = -999;
                _keFirmaLog.WriteLog(KeFirmaLogLevels.Error, ex.Message);
            }
            Close();
        }

        /// <summary>
        /// Fills a two-column table from getListDocument for CodiceTablet. Each entry becomes a row
        /// whose documento text is the insertion date, a dash and the file name, and whose id is
        /// the document id. On failure the error is only logged, and the table, empty or partly
        /// filled, is still published as DocumentList.
        /// </summary>
        public void DownloadDocumentList()
        {
            DataTable dt = new DataTable();
            dt.Clear();
            dt.Columns.Add("documento");
            dt.Columns.Add("id");
            string url = this.getServicesURL();
            string endpoint = this.getServicesEndpoint();
            _keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "Downloading document list...");
            try
            {
                ClientModePortTypeClient client = new ClientModePortTypeClient(endpoint, new EndpointAddress(url));
                KListDocClientWin clientResponse = client.getListDocument(CodiceTablet, Username, Password);
                client.Close();

                foreach (KDocDocumentWin doc in clientResponse.listDoc)
                {
                    DataRow row = dt.NewRow();
                    row["documento"] = doc.dateIns + " - " + doc.fileName;
                    row["id"] = doc.id;
                    dt.Rows.Add(row);
                }
                _keFirmaLog.WriteLog(KeFirmaLogLevels.Verbose, "Document list downloaded.");
            }
            catch (Exception ex)
            {
                _keFirmaLog.WriteLog(KeFirmaLogLevels.Error, ex.Message);
            }
            _dvListaDocumenti = dt.DefaultView;
            // Closes only when the window is shown, so the method can also be called on a window
            // that was never displayed, just to refresh DocumentList.
            if (this.Visibility == Visibility.Visible)
                this.Close();
        }

        private void Chiudi(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

    }
}
