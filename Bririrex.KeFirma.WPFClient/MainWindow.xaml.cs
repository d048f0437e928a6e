/*
 * Ties a PDF viewer to its signatures list, chooses where the document comes from and sends the
 * finished copy on. The mode the command-line inspector reports decides the start: Batch and
 * FromVirtualPrinter open the input file, and the service modes download through a
 * DocumentWebConnector dialog, the print modes printing the download first. The other modes wait
 * for Apri or for a double-click in the Documenti list. Fine uploads the viewer's temporary file
 * when the document came from the user's list or a service mode, and otherwise copies it to the
 * output path, which Stampa then prints. _userDocumentID and _savedFilePath carry that choice
 * between the handlers.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Bririrex.KeFirma.Core;
using Bririrex.KeFirma.Logic.PdfEngines;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace Bririrex.KeFirma.WPFClient
{
    /// <summary>
    /// Joins the viewer and the signatures list, opens the document the command line names and
    /// hands the signed copy on.
    /// </summary>
    public partial class MainWindow : Window
    {
        private const double ZoomRatio = 1.25;

        private readonly KeFirmaLog _keFirmaLog;
        private readonly KeFirmaOptions _keFirmaOptions;
        private readonly KeFirmaClientCommandInspector _inspector;
        /// <summary>
        /// The document chosen in Documenti, which goes back with UserUpload.
        /// </summary>
        private string _userDocumentID;
        /// <summary>
        /// The file Fine saved, which Stampa prints.
        /// </summary>
        private string _savedFilePath;

        public MainWindow()
        {
            InitializeComponent();
            _keFirmaLog = new KeFirmaLog();
            // The options need the log and the inspector needs both, so these are built in this
            // order; the viewer settings below then read the options.
            _keFirmaOptions = new KeFirmaOptions(_keFirmaLog);
            _inspector = new KeFirmaClientCommandInspector(_keFirmaLog, _keFirmaOptions, Environment.GetCommandLineArgs());
            PdfViewer.ScaleFactor = _keFirmaOptions.GetScaleFactor();
            LabelLicenseInfo.Content = _keFirmaOptions.GetLicenseInfo();
            LabelLicenseInfo.Foreground = _keFirmaOptions.GetLicenseLabelColor();

            // The list is added to and removed from only by the viewer's events, while removal
            // requests from either side go to PdfViewer.Remove.
            PdfViewer.OnSignatureAdded += SignaturesList.Add;
            PdfViewer.OnSignatureRemoved += SignaturesList.Remove;
            PdfViewer.OnRemovalRequested += PdfViewer.Remove;
            SignaturesList.OnRemovalRequested += PdfViewer.Remove;
            SignaturesList.OnSignatureClicked += PdfViewer.ScrollTo;
            // Each signature the viewer is about to acquire is routed to AcquireSignature, which
            // opens the capture dialog.
            PdfViewer.OnBeforeAcquiringSign += AcquireSignature;

            // Documents open on Loaded rather than here because the connector dialogs take this
            // window as Owner, and WPF refuses an owner window that has not been shown yet.
            Loaded += MainWindow_Loaded;
        }

        /// <summary>
        /// True for the six modes whose document is downloaded with, and uploaded to, the
        /// inspector's URL and document ID; Loaded and Fine branch on it.
        /// </summary>
        private bool IsServiceMode
        {
            get
            {
                switch (_inspector.ClientExecMode)
                {
                    case KeFirmaClientExecutionModes.KeFirmaOrchestrator:
                    case KeFirmaClientExecutionModes.KeReception:
                    case KeFirmaClientExecutionModes.KeReceptionPrint:
                    case KeFirmaClientExecutionModes.KeReceptionPrintBadge:
                    case KeFirmaClientExecutionModes.KeAziendaPrint:
                    case KeFirmaClientExecutionModes.KeAziendaPrintBadge:
                        return true;
                }
                return false;
            }
        }

        private Task OpenAsync(string pdfFilePath)
        {
            // Every way of opening a document ends here, with the options' sign certificate given
            // for both certificate arguments.
            return PdfViewer.LoadPdfAsync(pdfFilePath, _keFirmaOptions.GetSignCertificate(), _keFirmaOptions.GetSignCertificate());
        }

        private async void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            KeFirmaClientExecutionModes mode = _inspector.ClientExecMode;
            // Any other mode that is not a service mode opens nothing at load; the user then opens
            // a file with Apri or from Documenti.
            if (mode == KeFirmaClientExecutionModes.Batch || mode == KeFirmaClientExecutionModes.FromVirtualPrinter)
            {
                await OpenAsync(_inspector.InputFilePath);
            }
            else if (IsServiceMode)
            {
                var connector = new DocumentWebConnector { Owner = this, ClientExecMode = mode, URL = _inspector.WebURL, DocumentID = _inspector.WebDocumentID };
                // ShowDialog blocks until the connector closes, so RetrievedDocumentPath is read
                // only after the download step is over.
                connector.ShowDialog();
                // The print modes print what they download before it is opened, badges on the
                // badge printer.
                if (mode == KeFirmaClientExecutionModes.KeReceptionPrint || mode == KeFirmaClientExecutionModes.KeAziendaPrint)
                {
                    // An empty printer name in the options falls back to the default printer
                    // inside PrintFile.
                    PrintFile(connector.RetrievedDocumentPath, _keFirmaOptions.printer);
                }
                else if (mode == KeFirmaClientExecutionModes.KeReceptionPrintBadge || mode == KeFirmaClientExecutionModes.KeAziendaPrintBadge)
                {
                    PrintFile(connector.RetrievedDocumentPath, _keFirmaOptions.zebra);
                }
                await OpenAsync(connector.RetrievedDocumentPath);
            }
        }

        /// <summary>
        /// Prints through an engine of its own, on a file that is not the one open in the viewer.
        /// </summary>
        private void PrintFile(string pdfFilePath, string printer)
        {
            // A null or empty printer name prints to the engine's default; the engine is disposed
            // as soon as the print call returns.
            using (var engine = new PdfEngine(pdfFilePath, _keFirmaOptions.GetSignCertificate(), _keFirmaOptions.GetSignCertificate()))
            {
                if (string.IsNullOrEmpty(printer))
                {
                    engine.PrintDefault();
                }
                else
                {
                    engine.Print(printer);
                }
            }
        }

        private void AcquireSignature(Signature signature)
        {
            var capture = new SignatureCaptureWindow { Owner = this };
            // Only Conferma sets DialogResult to true; Annulla or closing the window ends the
            // acquisition instead, leaving the signature unfilled.
            if (capture.ShowDialog() == true)
            {
                signature.ImageData = capture.ImageData;
                signature.CaptureDevice = capture.CaptureDevice;
                // In FLAT mode the literal "FLAT" is stored in place of the samples; any other
                // mode serialises all samples to JSON.
                signature.BiometricDatas = _keFirmaOptions.GetSignatureMode() == "FLAT" ? "FLAT" : JsonConvert.SerializeObject(capture.Samples);
                // The captured signature is first loaded into the viewer, and that result is what
                // gets saved into the PDF.
                PdfViewer.SaveSignatureToPdf(PdfViewer.LoadAcquiredSignature(signature));
            }
            else
            {
                PdfViewer.EndAcquiringSignature(signature);
            }
        }

        private async void ApriButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = "Documenti PDF (*.pdf)|*.pdf", InitialDirectory = _keFirmaOptions.lastOpenedFolder };
            if (dialog.ShowDialog(this) == true)
            {
                // Remembered so the next Apri starts in the same folder.
                _keFirmaOptions.lastOpenedFolder = Path.GetDirectoryName(dialog.FileName);
                // The output path follows the chosen file, and clearing _userDocumentID makes Fine
                // save locally rather than upload to a list document opened earlier, unless the
                // window runs in a service mode.
                _inspector.setDefaultOutputFilePath(dialog.FileName);
                _userDocumentID = null;
                await OpenAsync(dialog.FileName);
            }
        }

        /// <summary>
        /// A connector for the user's own documents on the orchestrator, with the options' account.
        /// </summary>
        private DocumentWebConnector UserConnector(DocumentWebConnector.DocumentWebConnectorAction action)
        {
            var connector = new DocumentWebConnector { Owner = this };
            connector.Action = action;
            connector.URL = _keFirmaOptions.URL;
            connector.Username = _keFirmaOptions.username;
            connector.Password = _keFirmaOptions.password;
            return connector;
        }

        private void DocumentiButton_Click(object sender, RoutedEventArgs e)
        {
            var connector = UserConnector(DocumentWebConnector.DocumentWebConnectorAction.GetDocumentList);
            // Only the list request carries the tablet code.
            connector.CodiceTablet = _keFirmaOptions.codiceTablet;
            connector.ShowDialog();
            // The connector's list becomes the grid's rows, which the double-click handler reads
            // as DataRowView items with an id column.
            DocumentList.ItemsSource = connector.DocumentList;
            DocumentList.Visibility = Visibility.Visible;
        }

        private async void DocumentList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click with no row selected does nothing.
            if (DocumentList.SelectedItem is DataRowView row)
            {
                var connector = UserConnector(DocumentWebConnector.DocumentWebConnectorAction.UserDownload);
                connector.DocumentID = row["id"].ToString();
                connector.ShowDialog();
                // Kept after the download so that Fine sends the signed copy back under the same
                // ID with UserUpload.
                _userDocumentID = connector.DocumentID;
                await OpenAsync(connector.RetrievedDocumentPath);
            }
        }

        private void FineButton_Click(object sender, RoutedEventArgs e)
        {
            // An empty temporary path means no document is loaded, so Fine does nothing.
            if (PdfViewer.PdfTempPath == "")
            {
                return;
            }
            // Finishing is refused while any mandatory signature field is still unsigned.
            if (PdfViewer.CountUnsignedMandatorySignatures() > 0)
            {
                MessageBox.Show("Mancano firme obbligatorie: apporle prima di concludere.", Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (_userDocumentID != null || IsServiceMode)
            {
                DocumentWebConnector connector;
                // A document from the user's list takes precedence over the service mode: it goes
                // back with the options' account, while a service-mode document goes back to the
                // inspector's URL and document ID.
                if (_userDocumentID != null)
                {
                    connector = UserConnector(DocumentWebConnector.DocumentWebConnectorAction.UserUpload);
                    connector.DocumentID = _userDocumentID;
                }
                else
                {
                    connector = new DocumentWebConnector { Owner = this, ClientExecMode = _inspector.ClientExecMode, URL = _inspector.WebURL, DocumentID = _inspector.WebDocumentID };
                    connector.Action = DocumentWebConnector.DocumentWebConnectorAction.Upload;
                }
                connector.UploadingDocumentPath = PdfViewer.PdfTempPath;
                connector.ShowDialog();
            }
            else
            {
                // An existing file at the output path is overwritten.
                File.Copy(PdfViewer.PdfTempPath, _inspector.OutputFilePath, true);
                // Only a local save sets _savedFilePath; an upload leaves it as it was.
                _savedFilePath = _inspector.OutputFilePath;
                if (_keFirmaOptions.openOutputFolder)
                {
                    // Starting a folder path opens that folder in the shell's file browser.
                    Process.Start(Path.GetDirectoryName(Path.GetFullPath(_savedFilePath)));
                }
            }

            // Autoclose applies after either branch, whatever the upload dialog did.
            if (_keFirmaOptions.autoclose)
            {
                Close();
            }
        }

        private void StampaButton_Click(object sender, RoutedEventArgs e)
        {
            if (_savedFilePath == null)
            {
                MessageBox.Show("Nessun documento salvato da stampare: premere prima Fine.", Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            // Prints the saved output file, not the viewer's temporary copy.
            PrintFile(_savedFilePath, _keFirmaOptions.printer);
        }

        private void ZoomInButton_Click(object sender, RoutedEventArgs e)
        {
            PdfViewer.ZoomIn(ZoomRatio);
        }

        private void ZoomOutButton_Click(object sender, RoutedEventArgs e)
        {
            PdfViewer.ZoomOut(ZoomRatio);
        }

        private void RimuoviBozzeButton_Click(object sender, RoutedEventArgs e)
        {
            PdfViewer.RemoveAllDrafts();
        }

        private void OpzioniButton_Click(object sender, RoutedEventArgs e)
        {
            new OptionsWindows(_keFirmaOptions) { Owner = this }.ShowDialog();
        }
    }
}
