/*
 * Opens a PDF through the PDF library by copying it into a tmp folder beside the executing
 * assembly and loading that copy, so rendering, printing and signing all work on the copy. The
 * engine renders pages to bitmaps, prints, lists signature form fields, finds text markers that
 * begin with `sig, and signs the copy in place. Screen rectangles become PDF pages and points
 * through pageDimensionsDictionary, which the caller must fill for pages 1 to PageCount before
 * SignPdf or a page lookup runs. FindSigString and GetUnsignedAnnotations only see the fields that
 * FindEmbeddedSignatures has already collected, so that method should run first.
 */
using DebenuPDFLibraryDLL1811;
using Bririrex.KeFirma.Core.Security;
using Bririrex.KeFirma.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Bririrex.KeFirma.Logic.PdfEngines
{
    public class PdfEngine : IDisposable
    {
        private string _padesCertificateFileName = string.Empty;
        /// <summary>
        /// Screen size of each page, keyed by 1-based page number. The constructor creates it empty
        /// and the page lookups index it directly, so a page missing from it throws
        /// KeyNotFoundException.
        /// </summary>
        public readonly Dictionary<int, PageDimensions> pageDimensionsDictionary;
        /// <summary>
        /// Key that SignPdf passes to CertEncryption.EncryptCompress to encrypt the signature
        /// metadata.
        /// </summary>
        byte[] _encryptionKey = null;
        /// <summary>
        /// PFX bytes that SignPdf loads into every sign process.
        /// </summary>
        private byte[] _padesCertificate = null;
        /// <summary>
        /// Signature form fields gathered by FindEmbeddedSignatures or OLDFindEmbeddedSignatures.
        /// The list is only appended to and never cleared, so a second scan adds the same fields
        /// again.
        /// </summary>
        private List<SigStringCoordinates> _embeddedSignCoord;
        private KeFirmaLog _keFirmaLog = null;

        /// <summary>
        /// Immutable record of one signature spot: its 1-based page, its x and y in the library's
        /// page units, and whether it is required and already signed. The name is the field title,
        /// and it is empty for text markers.
        /// </summary>
        public class SigStringCoordinates
        {
            public SigStringCoordinates(int pageNumber, double x, double y, bool required, bool signed, string name)
            {
                this.pageNumber = pageNumber;
                this.x = x;
                this.y = y;
                this.required = required;
                this.signed = signed;
                this.name = name;
            }

            public int pageNumber { get; }
            public double x { get; }
            public double y { get; }
            public bool required { get; }
            public bool signed { get; }
            public string name { get; }
        }

        /// <summary>
        /// Size of one page in screen units. The parameterless constructor gives an all-zero size.
        /// </summary>
        public class PageDimensions
        {
            public PageDimensions()
            {
                Width = 0;
                Height = 0;
                Margin = 0;
            }

            public PageDimensions(double width, double height, double margin)
            {
                Width = width;
                Height = height;
                Margin = margin;
            }

            public double Width { get; set; }
            public double Height { get; set; }
            public double Margin { get; set; }
        }


        public class TextPos
        {
            public string Text { get; set; }
            public double X { get; set; }
            public double Y { get; set; }
        }

        /// <summary>
        /// Library instance holding the working copy. Its selected page is shared state, because
        /// every page loop calls SelectPage on it.
        /// </summary>
        internal PDFLibrary PDFLib { get; }

        /// <summary>
        /// Gap in screen units between stacked pages. GetPdfPageFromScreenPosition adds it after
        /// each page, and CreatePDFRectFromSignaturePointPosition scales it into the PDF y.
        /// </summary>
        public double pageBottomMargin { get; }
        public int PageCount { get; }
        public string PdfFilePath { get; }
        public string PdfTempPath { get; }

        /// <summary>
        /// The temp path has to exist before the copy is made, and the library loads the copy, so
        /// signing writes only to PdfTempPath and leaves the file at pdfFilePath as it was.
        /// </summary>
        public PdfEngine(string pdfFilePath, byte[] encryptionKey, byte[] padesCertificate)
        {
            PdfFilePath = pdfFilePath;
            _keFirmaLog = new KeFirmaLog();
            _encryptionKey = encryptionKey;
            _padesCertificate = padesCertificate;
            pageDimensionsDictionary = new Dictionary<int, PageDimensions>();
            _embeddedSignCoord = new List<SigStringCoordinates>();
            pageBottomMargin = 10;

            PdfTempPath = GetTempFilePath(pdfFilePath);
            PDFLib = new PDFLibrary(@"DebenuPDFLibraryDLL1811.dll");
            PDFLib.UnlockKey("YOUR_PDF_LIBRARY_LICENSE_KEY");
            // Files with the same name from different folders map to the same temp path, and the
            // later copy replaces the earlier one.
            File.Copy(pdfFilePath, PdfTempPath, true);
            PDFLib.LoadFromFile(PdfTempPath, "");
            // PageCount is read once here; nothing later in this class updates it, including after
            // signing.
            PageCount = PDFLib.PageCount();
        }
        /// <summary>
        /// Prints on the system default printer with the same arguments as Print and returns the
        /// library's result unchanged.
        /// </summary>
        public int PrintDefault()
        {
            return PDFLib.PrintDocument(PDFLib.GetDefaultPrinterName(), 0, PageCount, 0);
        }

        public int Print(string namePrinter)
        {
            return PDFLib.PrintDocument(namePrinter,0,PageCount,0);
        }

        string GetTempFilePath(string originalFilePath)
        {
            string tempDirectoryPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\tmp\\";
            try
            {
                if (!Directory.Exists(tempDirectoryPath))
                {
                    _keFirmaLog.WriteLog(KeFirmaLogLevels.Debug, "creating temp directory " + tempDirectoryPath);
                    Directory.CreateDirectory(tempDirectoryPath);
                }
            }
            catch (Exception exception)
            {
                _keFirmaLog.WriteLog(KeFirmaLogLevels.Error, exception.Message);
                // If the folder cannot be created, the error is logged and the whole process ends
                // with exit code 1 instead of returning.
                Environment.Exit(1);
            }
            return tempDirectoryPath + Path.GetFileName(originalFilePath);
        }

        /// <summary>
        /// Lazily yields one image per page, in page order, rendering each page only when the
        /// enumerator advances. The size in pixels is the page size in points divided by 72 and
        /// multiplied by dpi. For example, an A4 page of 595×842 points at 96 dpi gives 793×1122
        /// pixels after truncation.
        /// </summary>
        public IEnumerable<BitmapSource> AsBitmapSource(double dpi = 96)
        {
            int Zoom = 1;
            for (int pageNo = 1; pageNo <= PageCount; pageNo++)
            {
                // PageWidth and PageHeight read the selected page, so it must be selected before
                // the size is computed.
                PDFLib.SelectPage(pageNo);
                var pageWidth = PDFLib.PageWidth() / 72 / Zoom;
                var pageHeight = PDFLib.PageHeight() / 72 / Zoom;
                Bitmap bmp = new Bitmap((int)(pageWidth * dpi), (int)(pageHeight * dpi),
                        System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                using (Graphics graphics = Graphics.FromImage(bmp))
                {
                    // The device context has to be released before the Graphics is disposed and
                    // before the bitmap's pixels are copied.
                    IntPtr hdc = graphics.GetHdc();
                    PDFLib.RenderPageToDC(dpi, pageNo, hdc);
                    graphics.ReleaseHdc(hdc);
                }
                BitmapSource pageSource = BmpToBmpSource(bmp, dpi);
                bmp.Dispose();
                yield return pageSource;
            }
        }

        /// <summary>
        /// Copies the pixels into the BitmapSource before UnlockBits, because the locked buffer is
        /// only valid until then. AsBitmapSource disposes the Bitmap once the copy is made.
        /// </summary>
        private static BitmapSource BmpToBmpSource(Bitmap bitmap, double dpi)
        {
            var bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                    System.Drawing.Imaging.ImageLockMode.ReadOnly, bitmap.PixelFormat);
            // The buffer length is stride × height, because stride is the byte width of one row
            // including any padding.
            var source = BitmapSource.Create(bitmapData.Width, bitmapData.Height, dpi, dpi,
                    PixelFormats.Bgr32, null, bitmapData.Scan0, bitmapData.Stride * bitmapData.Height, bitmapData.Stride);
            bitmap.UnlockBits(bitmapData);
            return source;
        }

        /// <summary>
        /// Maps the screen rectangle to a page and a PDF rectangle, then packs a SHA-1 of the file,
        /// the capture device and the biometric data into JSON. That JSON is encrypted and stored
        /// as a custom dictionary in the signature. The working copy is signed into a .signed file,
        /// which is then copied back over the working copy. If the library returns a process ID of
        /// 0 or less, nothing is signed and no error is raised.
        /// </summary>
        public void SignPdf(Signature signature, Rect position)
        {
            int PDFPage = GetPdfPageFromScreenPosition(position);
            string OutFilePath = (PdfTempPath + ".signed");
            Rect coordinates = CreatePDFRectFromSignaturePointPosition(position);

            Dictionary<string, string> metadatas = new Dictionary<string, string>();

            // The hash is taken from PdfFilePath, not from the working copy, so later signatures
            // still hash the file as it was opened.
            metadatas.Add("sha1", CertEncryption.CalculateSHA1(PdfFilePath));
            metadatas.Add("capturedevice", signature.CaptureDevice);
            metadatas.Add("signaturedata", signature.BiometricDatas);
            var metadataEncrypted = CertEncryption.EncryptCompress(JsonConvert.SerializeObject(metadatas), _encryptionKey);
            Console.WriteLine("Lunghezza: " + metadataEncrypted.Length.ToString());
            var keyKeFirmaESDC = "KeFirmaESDC";
            if (signature.BiometricDatas == "FLAT")
            {
                keyKeFirmaESDC = "KeFirmaESDC_FLAT";
            }
            int newFileID = PDFLib.NewSignProcessFromFile(PdfTempPath, "");
            if (newFileID > 0)
            {
                PDFLib.SetSignProcessInfo(newFileID, "KeFirma Document Integrity Seal", "", "info@docseal.example");
                PDFLib.SetSignProcessFieldPage(newFileID, PDFPage);
                // The certificate password is the pfxpassword setting of the application's config.
                PDFLib.SetSignProcessPFXFromString(newFileID, _padesCertificate, ConfigurationManager.AppSettings["pfxpassword"]);
                PDFLib.SetSignProcessField(newFileID, signature.DigitalSignatureFieldName);
                PDFLib.SetSignProcessCustomDict(newFileID, keyKeFirmaESDC, metadataEncrypted, 0);
                // coordinates.Top is the rectangle's Y, which
                // CreatePDFRectFromSignaturePointPosition sets to the field's upper edge in PDF
                // coordinates measured from the bottom.
                PDFLib.SetSignProcessFieldBounds(newFileID, coordinates.Left, coordinates.Top, coordinates.Width, coordinates.Height);
                PDFLib.SetSignProcessFieldImageFromString(newFileID, signature.ImageData, 6);
                PDFLib.SetSignProcessFieldLocked(newFileID, 1);
                // PDFLib is not reloaded after the copy below, so later page and text reads go to
                // the document it loaded in the constructor.
                PDFLib.EndSignProcessToFile(newFileID, OutFilePath);
                PDFLib.ReleaseSignProcess(newFileID);
                System.IO.File.Copy(OutFilePath, PdfTempPath, true);
                System.IO.File.Delete(OutFilePath);
            }
        }

        /// <summary>
        /// Scales screen units by 0.75, because 96 × 0.75 = 72, and flips y to measure from the
        /// bottom of the page. Adding pageBottomMargin × (page − 1) afterwards gives the same
        /// result as first subtracting the gaps above the page from Y. For example, with pages 1123
        /// high, X=100, Y=1200, W=200, H=100 on page 2: pdfY = 77, so (1123 − 77 − 100) × 0.75 + 10
        /// × 1 × 0.75 = 717, and the result is Rect(75, 792, 150, 75).
        /// </summary>
        private Rect CreatePDFRectFromSignaturePointPosition(Rect position)
        {
            double ScreenPdfSizeRatio = 0.75;
            int PDFPage = GetPdfPageFromScreenPosition(position);
            double pdfX = position.X * ScreenPdfSizeRatio;
            double actualPage = 0;
            double pdfY = 0;
            for (int i = 1; i < PDFPage; i++)
            {
                actualPage += pageDimensionsDictionary[i].Height;
            }
            pdfY = position.Y - actualPage;
            var tempPdfY = pageDimensionsDictionary[PDFPage].Height - pdfY - position.Height;
            tempPdfY = tempPdfY * ScreenPdfSizeRatio + pageBottomMargin * (PDFPage - 1) * ScreenPdfSizeRatio;
            var pdfWidth = position.Width * ScreenPdfSizeRatio;
            var pdfHeight = position.Height * ScreenPdfSizeRatio;
            var pdfYplusHeight = tempPdfY + pdfHeight;
            return new Rect(pdfX, pdfYplusHeight, pdfWidth, pdfHeight);
        }

        /// <summary>
        /// Treats every page as having the height of the first entry, and ignores the margins. The
        /// page is Y divided by that height, plus one when the whole-number remainder is above 0.
        /// With a height of 1123, Y=1200 gives page 2, Y=1123.5 gives page 1 and Y=0 gives page 0.
        /// </summary>
        public int GetPdfPageFromScreenPositionOLD(Rect position)
        {
            var pageHeight = pageDimensionsDictionary.First().Value.Height;
            int pdfPage = (int)(position.Y / pageHeight);
            pdfPage = (int)(position.Y % pageHeight) > 0 ? pdfPage + 1 : pdfPage;
            return pdfPage;
        }

        /// <summary>
        /// Adds each page's height plus pageBottomMargin in turn and returns the first page whose
        /// running bottom reaches the rectangle's top Y. With heights of 1123 and a margin of 10,
        /// Y=1133 is page 1 and Y=1134 is page 2. A Y at or above 0 up to the first bottom, or any
        /// negative Y, gives page 1. A Y past the last page gives PageCount.
        /// </summary>
        public int GetPdfPageFromScreenPosition(Rect position)
        {
            int tempPageCount = 1;
            double previousPageHeight = 0;
            while (tempPageCount <= PageCount)
            {
                previousPageHeight += (pageDimensionsDictionary[tempPageCount].Height + pageBottomMargin);
                if (position.Y <= previousPageHeight)
                {
                    return tempPageCount;
                }
                tempPageCount++;
            }
            return PageCount;
        }

        public void RemoveSignatureAnnotationInDoc(Signature signature)
        {
        }

        /// <summary>
        /// Collects the signature form fields (type 6) of each page. A field counts as signed when
        /// it has a non-blank value.
        /// </summary>
        public void FindEmbeddedSignatures()
        {
            for (int pageCounter = 1; pageCounter <= PageCount; pageCounter++)
            {
                PDFLib.SelectPage(pageCounter);

                int numOfFormFields = PDFLib.FormFieldCount();
                if (numOfFormFields > 0)
                {
                    for (int i = 1; i <= numOfFormFields; i++)
                    {
                        // The page check stores each field once, for its own page, even if the
                        // library's field count covers more than the selected page.
                        if (PDFLib.GetFormFieldPage(i) == pageCounter && PDFLib.GetFormFieldType(i) == 6)
                        {
                            string label = PDFLib.GetFormFieldTitle(i);
                            var xCoord = PDFLib.GetFormFieldBound(i, 0);
                            var yCoord = PDFLib.GetFormFieldBound(i, 1);
                            var fieldHeight = PDFLib.GetFormFieldBound(i, 3);
                            bool required = false;
                            if (PDFLib.GetFormFieldRequired(i) != 0)
                            {
                                required = true;
                            }
                            bool signed = true;
                            if (PDFLib.GetFormFieldValue(i).Trim() == "")
                            {
                                signed = false;
                            }
                            // Stores the Y bound minus the height, and existEmbeddedSignature
                            // compares against that exact value.
                            _embeddedSignCoord.Add(new SigStringCoordinates(pageCounter, xCoord, yCoord - fieldHeight, required, signed, label));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each page, the same index i is used for the annotation and for the form field. Empty
        /// contents together with a type-6 field record an unsigned, unnamed field. Then the
        /// contents are parsed as embedded signature JSON, and each signature that parses is
        /// yielded. Because this is an iterator, nothing is scanned or recorded until it is
        /// enumerated.
        /// </summary>
        public IEnumerable<(Signature signature, Rect position)> OLDFindEmbeddedSignatures()
        {
            int numOfAnnotsOnPage = 0;
            for (int pageCounter = 1; pageCounter <= PageCount; pageCounter++)
            {
                PDFLib.SelectPage(pageCounter);

                numOfAnnotsOnPage = PDFLib.AnnotationCount();

                if (numOfAnnotsOnPage > 0)
                {
                    for (int i = 1; i <= numOfAnnotsOnPage; i++)
                    {
                        var annotationContents = PDFLib.GetAnnotStrProperty(i, 102);

                        if (annotationContents == "" && PDFLib.GetFormFieldType(i) == 6)
                        {
                            var xCoord = PDFLib.GetFormFieldBound(i, 0);
                            var yCoord = PDFLib.GetFormFieldBound(i, 1);
                            var fieldHeight = PDFLib.GetFormFieldBound(i, 3);
                            _embeddedSignCoord.Add(new SigStringCoordinates(pageCounter, xCoord, yCoord - fieldHeight, false, false, ""));
                        }


                        var (sig, metadata) = SignatureConverter.TryDeserialize(annotationContents);
                        if (sig != null)
                        {
                            // Any of x, y, width or height that is missing or does not parse stays
                            // 0.
                            Rect position = new Rect();
                            if (metadata != null)
                            {
                                if (TryGetDouble("x", out var x, metadata))
                                    position.X = x;
                                if (TryGetDouble("y", out var y, metadata))
                                    position.Y = y;
                                if (TryGetDouble("width", out var width, metadata))
                                    position.Width = width;
                                if (TryGetDouble("height", out var height, metadata))
                                    position.Height = height;
                            }
                            yield return (sig, position);
                        }
                    }
                }
            }
        }

        public void WriteAsAnnotation(Signature signature, Rect position)
        {
        }

        public void rimuoviPuntiFirmaSig()
        {
        }

        /// <summary>
        /// Matches on the page and the exact x and y.
        /// </summary>
        private bool existEmbeddedSignature(int pageNumber, double x, double y)
        {
            bool retValue = false;

            _embeddedSignCoord.ForEach(ssc =>
            {
                // Scanning goes on after a match; the result is true if any stored field matches.
                if (ssc.pageNumber == pageNumber && ssc.x == x && ssc.y == y)
                {
                    retValue = true;
                }
            });
            return retValue;
        }

        /// <summary>
        /// Returns a new list, so callers can change it without touching the stored fields, though
        /// the items themselves are shared. The list is empty until a field scan has run.
        /// </summary>
        public List<SigStringCoordinates> GetUnsignedAnnotations()
        {
            var retValue = new List<SigStringCoordinates>();
            foreach (var item in _embeddedSignCoord)
            {
                if (!item.signed)
                {
                    retValue.Add(item);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Returns one entry for each text item on any page that starts with `sig and is not at the
        /// exact place of a collected signature field. An exception on a page is swallowed. Markers
        /// already taken from that page are kept, its remaining lines are dropped, and the next
        /// page is read.
        /// </summary>
        public List<SigStringCoordinates> FindSigString()
        {
            List<SigStringCoordinates> signatureValues = new List<SigStringCoordinates>();
            for (int pageCounter = 1; pageCounter <= PageCount; pageCounter++)
            {
                try
                {
                    PDFLib.SelectPage(pageCounter);
                    var textData = PDFLib.GetPageText(3);
                    if (textData != "")
                    {
                        string[] lines = textData.Split(new[] { "\n" }, StringSplitOptions.None);
                        foreach (var line in lines)
                        {
                            // Field 11 holds the word text and fields 3 and 4 its position. The
                            // split limit of 12 keeps any commas inside the text in the last
                            // field. A shorter line is skipped, and the page's other lines are read.
                            var keyvalue = line.Split(new[] { ',' }, 12);
                            if (keyvalue.Length < 12)
                            {
                                continue;
                            }
                            // Removing the quotes lets a quoted text field match the `sig prefix
                            // test.
                            var labelText = keyvalue[11].Replace("\"", "");
                            bool required = false;
                            if (labelText.StartsWith("`sig"))
                            {
                                // req is looked for anywhere in the text, so both `sigreq1 and
                                // `sig_required mark the spot as required.
                                if (labelText.Contains("req"))
                                {
                                    required = true;
                                }
                                // The library writes '.' decimals, so they are parsed
                                // culture-free; a marker whose place does not parse is skipped.
                                double x, y;
                                if (double.TryParse(keyvalue[3], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                                    && double.TryParse(keyvalue[4], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
                                    && !existEmbeddedSignature(pageCounter, x, y))
                                {
                                    signatureValues.Add(new SigStringCoordinates(
                                        pageCounter,
                                        x,
                                        y, required, false, ""));
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return signatureValues;
        }

        public byte[] Save()
        {
            return new byte[] { };
        }


        public void Dispose() => _keFirmaLog = null;

        /// <summary>
        /// Sets val to 0 before any lookup, so a missing key, a null value or a failed parse all
        /// leave 0. Parsing uses the current culture, unlike the invariant parsing in
        /// FindSigString.
        /// </summary>
        private static bool TryGetDouble(string name, out double val, Dictionary<string, string> metadata)
        {
            val = 0;
            if (metadata.TryGetValue(name, out var value))
                return double.TryParse(value?.ToString(), out val);

            return false;
        }
    }


}
