// Replacement for the Windows PDF library DLL that PdfEngine calls, which can't be had here. It has
// only the members PdfEngine calls. Reading hands on to PdfPig, writing and signing to PDFsharp.
// Page rendering and printing are plain stand-ins: the renderer paints the page white, the printer
// writes the printed pages as a PDF into a folder named after the printer beside this assembly.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Signatures;
using UglyToad.PdfPig.AcroForms;
using UglyToad.PdfPig.AcroForms.Fields;
using UglyToad.PdfPig.Tokens;
using PigDocument = UglyToad.PdfPig.PdfDocument;

namespace DebenuPDFLibraryDLL1811
{
    public class PDFLibrary
    {
        private const int SignatureFieldType = 6;
        private const int AnnotationContents = 102;
        private const string ByteRangePlaceholder = "[0 0000000000 0000000000 0000000000]";

        private readonly Dictionary<int, SignProcess> _signProcesses = new Dictionary<int, SignProcess>();
        private int _lastSignProcessId;
        private string _fileName = "";
        private byte[] _fileBytes;
        private PigDocument _document;
        private List<AcroFieldBase> _formFields = new List<AcroFieldBase>();
        private int _selectedPage = 1;

        public PDFLibrary(string dllFileName)
        {
        }

        /// <summary>
        /// There is nothing to unlock: the answer is always 0.
        /// </summary>
        public int UnlockKey(string licenseKey)
        {
            return 0;
        }

        /// <summary>
        /// The file is read into memory, so it is not held open afterwards.
        /// </summary>
        public int LoadFromFile(string fileName, string password)
        {
            try
            {
                byte[] bytes = File.ReadAllBytes(fileName);
                PigDocument document = PigDocument.Open(bytes);
                _document?.Dispose();
                _document = document;
                _fileBytes = bytes;
                _fileName = fileName;
                _selectedPage = 1;
                _formFields = document.TryGetForm(out AcroForm form)
                    ? form.GetFields().Where(f => f.FieldType != AcroFieldType.Unknown && f.PageNumber.HasValue).ToList()
                    : new List<AcroFieldBase>();
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int PageCount()
        {
            return _document?.NumberOfPages ?? 0;
        }

        public int SelectPage(int pageNumber)
        {
            if (_document == null || pageNumber < 1 || pageNumber > _document.NumberOfPages)
            {
                return 0;
            }
            _selectedPage = pageNumber;
            return 1;
        }

        public double PageWidth()
        {
            return _document.GetPage(_selectedPage).Width;
        }

        public double PageHeight()
        {
            return _document.GetPage(_selectedPage).Height;
        }

        /// <summary>
        /// Stand-in for the renderer: the device context is painted white.
        /// </summary>
        public int RenderPageToDC(double dpi, int page, IntPtr dc)
        {
            using (Graphics graphics = Graphics.FromHdc(dc))
            {
                graphics.Clear(Color.White);
            }
            return 1;
        }

        public int AnnotationCount()
        {
            return _document.GetPage(_selectedPage).GetAnnotations().Count();
        }

        /// <summary>
        /// Annotations are 1-based on the selected page; only the text contents (102) is known.
        /// </summary>
        public string GetAnnotStrProperty(int index, int tag)
        {
            var annotation = _document.GetPage(_selectedPage).GetAnnotations().ElementAtOrDefault(index - 1);
            if (annotation == null || tag != AnnotationContents)
            {
                return "";
            }
            return annotation.Content ?? "";
        }

        public int FormFieldCount()
        {
            return _formFields.Count;
        }

        private AcroFieldBase FormField(int index)
        {
            return index >= 1 && index <= _formFields.Count ? _formFields[index - 1] : null;
        }

        /// <summary>
        /// 1 text, 2 push button, 3 check box, 4 radio button, 5 choice, 6 signature, 0 unknown.
        /// </summary>
        public int GetFormFieldType(int index)
        {
            switch (FormField(index)?.FieldType)
            {
                case AcroFieldType.Text: return 1;
                case AcroFieldType.PushButton: return 2;
                case AcroFieldType.Checkbox:
                case AcroFieldType.Checkboxes: return 3;
                case AcroFieldType.RadioButton:
                case AcroFieldType.RadioButtons: return 4;
                case AcroFieldType.ComboBox:
                case AcroFieldType.ListBox: return 5;
                case AcroFieldType.Signature: return SignatureFieldType;
                default: return 0;
            }
        }

        public int GetFormFieldPage(int index)
        {
            return FormField(index)?.PageNumber ?? 0;
        }

        public string GetFormFieldTitle(int index)
        {
            return FormField(index)?.Information.PartialName ?? "";
        }

        /// <summary>
        /// Edge 0 is the left, 1 the top, 2 the width, 3 the height, in points from the page's bottom
        /// left.
        /// </summary>
        public double GetFormFieldBound(int index, int edge)
        {
            var bounds = FormField(index)?.Bounds;
            if (!bounds.HasValue)
            {
                return 0;
            }
            switch (edge)
            {
                case 0: return bounds.Value.Left;
                case 1: return bounds.Value.Top;
                case 2: return bounds.Value.Width;
                case 3: return bounds.Value.Height;
                default: return 0;
            }
        }

        public int GetFormFieldRequired(int index)
        {
            var field = FormField(index);
            return field != null && (field.FieldFlags & 2) != 0 ? 1 : 0;
        }

        /// <summary>
        /// A signature field's value is its signature dictionary, given here as its signing time or
        /// "signed"; "" while unsigned.
        /// </summary>
        public string GetFormFieldValue(int index)
        {
            var field = FormField(index);
            if (field == null || !field.Dictionary.TryGet(NameToken.V, out IToken value))
            {
                return "";
            }
            if (value is StringToken text)
            {
                return text.Data;
            }
            if (value is NameToken name)
            {
                return name.Data;
            }
            return field.FieldType == AcroFieldType.Signature ? "signed" : value.ToString();
        }

        /// <summary>
        /// A line a word: font name, font size, 0, the four corners' x and y from the lower left
        /// counter-clockwise, and the text in quotes; numbers with '.' decimals.
        /// </summary>
        public string GetPageText(int options)
        {
            var lines = new List<string>();
            foreach (var word in _document.GetPage(_selectedPage).GetWords())
            {
                var first = word.Letters[0];
                var box = word.BoundingBox;
                double left = first.StartBaseLine.X;
                double bottom = first.StartBaseLine.Y;
                double[] values = { first.PointSize, 0, left, bottom, box.Right, bottom, box.Right, box.Top, left, box.Top };
                lines.Add(word.FontName + "," + string.Join(",", values.Select(v => v.ToString(CultureInfo.InvariantCulture)))
                    + ",\"" + word.Text + "\"");
            }
            return string.Join("\n", lines);
        }

        /// <summary>
        /// Stand-in for the printers of this machine.
        /// </summary>
        public string GetDefaultPrinterName()
        {
            return "DefaultPrinter";
        }

        /// <summary>
        /// Stand-in for a printer: the pages from startPage (at least 1) to endPage go into
        /// "&lt;printer&gt;\&lt;file name&gt;" beside this assembly. Answers 1, or 0 on failure.
        /// </summary>
        public int PrintDocument(string printerName, int startPage, int endPage, int options)
        {
            try
            {
                string safeName = new string(printerName.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray());
                string folder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), safeName);
                Directory.CreateDirectory(folder);
                using (var source = PdfReader.Open(new MemoryStream(_fileBytes), PdfDocumentOpenMode.Import))
                using (var printed = new PdfSharp.Pdf.PdfDocument())
                {
                    for (int page = Math.Max(startPage, 1); page <= Math.Min(endPage, source.PageCount); page++)
                    {
                        printed.AddPage(source.Pages[page - 1]);
                    }
                    printed.Save(Path.Combine(folder, Path.GetFileName(_fileName)));
                }
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int NewSignProcessFromFile(string inputFileName, string password)
        {
            if (!File.Exists(inputFileName))
            {
                return 0;
            }
            _signProcesses[++_lastSignProcessId] = new SignProcess { Input = File.ReadAllBytes(inputFileName) };
            return _lastSignProcessId;
        }

        public int SetSignProcessInfo(int id, string reason, string location, string contactInfo)
        {
            return WithProcess(id, p => { p.Reason = reason; p.Location = location; p.ContactInfo = contactInfo; });
        }

        public int SetSignProcessFieldPage(int id, int page)
        {
            return WithProcess(id, p => p.Page = page);
        }

        public int SetSignProcessPFXFromString(int id, byte[] pfx, string password)
        {
            return WithProcess(id, p => p.Certificate = new X509Certificate2(pfx, password, X509KeyStorageFlags.Exportable));
        }

        public int SetSignProcessField(int id, string fieldName)
        {
            return WithProcess(id, p => p.FieldName = fieldName);
        }

        public int SetSignProcessCustomDict(int id, string key, string value, int storageType)
        {
            return WithProcess(id, p => p.CustomEntries[key] = value);
        }

        /// <summary>
        /// Top is the field's upper edge in points from the page's bottom.
        /// </summary>
        public int SetSignProcessFieldBounds(int id, double left, double top, double width, double height)
        {
            return WithProcess(id, p => p.Bounds = new PdfRectangle(new XRect(left, top - height, width, height)));
        }

        public int SetSignProcessFieldImageFromString(int id, byte[] image, int options)
        {
            return WithProcess(id, p => p.Image = image);
        }

        public int SetSignProcessFieldLocked(int id, int locked)
        {
            return WithProcess(id, p => p.Locked = locked != 0);
        }

        /// <summary>
        /// Writes the signed document: an unsigned field of the same name is replaced by the signed
        /// one. Answers 1, or 0 on failure.
        /// </summary>
        public int EndSignProcessToFile(int id, string outputFileName)
        {
            if (!_signProcesses.TryGetValue(id, out SignProcess process) || process.Certificate == null)
            {
                return 0;
            }
            try
            {
                File.WriteAllBytes(outputFileName, process.Sign());
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int ReleaseSignProcess(int id)
        {
            return _signProcesses.Remove(id) ? 1 : 0;
        }

        private int WithProcess(int id, Action<SignProcess> set)
        {
            if (!_signProcesses.TryGetValue(id, out SignProcess process))
            {
                return 0;
            }
            set(process);
            return 1;
        }

        private class SignProcess
        {
            public byte[] Input;
            public string Reason = "";
            public string Location = "";
            public string ContactInfo = "";
            public int Page = 1;
            public X509Certificate2 Certificate;
            public string FieldName = "Signature1";
            public readonly Dictionary<string, string> CustomEntries = new Dictionary<string, string>();
            public PdfRectangle Bounds = new PdfRectangle();
            public byte[] Image;
            public bool Locked;

            /// <summary>
            /// The appearance: the image stretched over the field.
            /// </summary>
            private PdfDictionary CreateAppearance(PdfSharp.Pdf.PdfDocument document)
            {
                double width = Bounds.Width, height = Bounds.Height;
                var appearance = new PdfDictionary(document);
                appearance.Elements["/Type"] = new PdfName("/XObject");
                appearance.Elements["/Subtype"] = new PdfName("/Form");
                appearance.Elements["/BBox"] = new PdfRectangle(new XRect(0, 0, width, height));
                var xObjects = new PdfDictionary(document);
                string content = "";
                if (Image != null)
                {
                    var image = CreateImage(document);
                    xObjects.Elements["/Im0"] = image.Reference;
                    content = string.Format(CultureInfo.InvariantCulture, "q {0} 0 0 {1} 0 0 cm /Im0 Do Q", width, height);
                }
                var resources = new PdfDictionary(document);
                resources.Elements["/XObject"] = xObjects;
                appearance.Elements["/Resources"] = resources;
                appearance.CreateStream(Encoding.ASCII.GetBytes(content));
                document.Internals.AddObject(appearance);
                return appearance;
            }

            /// <summary>
            /// The image as RGB samples, transparent parts on white.
            /// </summary>
            private PdfDictionary CreateImage(PdfSharp.Pdf.PdfDocument document)
            {
                using (var bitmap = new Bitmap(new MemoryStream(Image)))
                {
                    var samples = new byte[bitmap.Width * bitmap.Height * 3];
                    for (int y = 0; y < bitmap.Height; y++)
                    {
                        for (int x = 0; x < bitmap.Width; x++)
                        {
                            Color pixel = bitmap.GetPixel(x, y);
                            int offset = (y * bitmap.Width + x) * 3;
                            samples[offset] = (byte)(255 - (255 - pixel.R) * pixel.A / 255);
                            samples[offset + 1] = (byte)(255 - (255 - pixel.G) * pixel.A / 255);
                            samples[offset + 2] = (byte)(255 - (255 - pixel.B) * pixel.A / 255);
                        }
                    }
                    var image = new PdfDictionary(document);
                    image.Elements["/Type"] = new PdfName("/XObject");
                    image.Elements["/Subtype"] = new PdfName("/Image");
                    image.Elements["/Width"] = new PdfInteger(bitmap.Width);
                    image.Elements["/Height"] = new PdfInteger(bitmap.Height);
                    image.Elements["/ColorSpace"] = new PdfName("/DeviceRGB");
                    image.Elements["/BitsPerComponent"] = new PdfInteger(8);
                    image.CreateStream(samples);
                    document.Internals.AddObject(image);
                    return image;
                }
            }

            public byte[] Sign()
            {
                var signer = new PdfSharpDefaultSigner(Certificate, PdfMessageDigestType.SHA256, null);
                string contentsPlaceholder = "<" + new string('0', 2 * signer.GetSignatureSizeAsync().GetAwaiter().GetResult()) + ">";
                byte[] prepared;
                using (var document = PdfReader.Open(new MemoryStream(Input), PdfDocumentOpenMode.Modify))
                {
                    PdfPage page = document.Pages[Page - 1];
                    var acroForm = document.Internals.Catalog.Elements.GetDictionary("/AcroForm");
                    if (acroForm == null)
                    {
                        acroForm = new PdfDictionary(document);
                        acroForm.Elements["/Fields"] = new PdfArray(document);
                        document.Internals.AddObject(acroForm);
                        document.Internals.Catalog.Elements["/AcroForm"] = acroForm.Reference;
                    }
                    RemoveUnsignedField(document, acroForm.Elements.GetArray("/Fields"));
                    acroForm.Elements["/SigFlags"] = new PdfInteger(3);

                    var signature = new PdfDictionary(document);
                    signature.Elements["/Type"] = new PdfName("/Sig");
                    signature.Elements["/Filter"] = new PdfName("/Adobe.PPKLite");
                    signature.Elements["/SubFilter"] = new PdfName("/adbe.pkcs7.detached");
                    signature.Elements["/M"] = new PdfDate(DateTime.Now);
                    signature.Elements["/Reason"] = new PdfString(Reason);
                    signature.Elements["/Location"] = new PdfString(Location);
                    signature.Elements["/ContactInfo"] = new PdfString(ContactInfo);
                    foreach (var entry in CustomEntries)
                    {
                        signature.Elements["/" + entry.Key] = new PdfString(entry.Value);
                    }
                    signature.Elements["/ByteRange"] = new PdfLiteral(ByteRangePlaceholder);
                    signature.Elements["/Contents"] = new PdfLiteral(contentsPlaceholder);
                    document.Internals.AddObject(signature);

                    var field = new PdfDictionary(document);
                    field.Elements["/FT"] = new PdfName("/Sig");
                    field.Elements["/T"] = new PdfString(FieldName);
                    field.Elements["/Ff"] = new PdfInteger(Locked ? 1 : 0);
                    field.Elements["/V"] = signature.Reference;
                    field.Elements["/Type"] = new PdfName("/Annot");
                    field.Elements["/Subtype"] = new PdfName("/Widget");
                    field.Elements["/F"] = new PdfInteger(4);
                    field.Elements["/P"] = page.Reference;
                    field.Elements["/Rect"] = Bounds;
                    var appearances = new PdfDictionary(document);
                    appearances.Elements["/N"] = CreateAppearance(document).Reference;
                    field.Elements["/AP"] = appearances;
                    document.Internals.AddObject(field);

                    var annotations = page.Elements.GetArray("/Annots");
                    if (annotations == null)
                    {
                        annotations = new PdfArray(document);
                        page.Elements["/Annots"] = annotations;
                    }
                    annotations.Elements.Add(field.Reference);
                    acroForm.Elements.GetArray("/Fields").Elements.Add(field.Reference);

                    var output = new MemoryStream();
                    document.Save(output, false);
                    prepared = output.ToArray();
                }
                return SealSignature(prepared, signer, contentsPlaceholder);
            }

            /// <summary>
            /// Drops a field of the same name that holds no signature, with its widgets on the pages.
            /// </summary>
            private void RemoveUnsignedField(PdfSharp.Pdf.PdfDocument document, PdfArray fields)
            {
                foreach (var item in fields.Elements.ToList())
                {
                    var old = (item as PdfReference)?.Value as PdfDictionary ?? item as PdfDictionary;
                    if (old == null || old.Elements.GetString("/T") != FieldName || old.Elements.ContainsKey("/V"))
                    {
                        continue;
                    }
                    fields.Elements.Remove(item);
                    var kids = old.Elements.GetArray("/Kids");
                    var widgets = new List<PdfDictionary> { old };
                    if (kids != null)
                    {
                        widgets.AddRange(kids.Elements.Select(k => (k as PdfReference)?.Value as PdfDictionary).Where(k => k != null));
                    }
                    foreach (PdfPage page in document.Pages)
                    {
                        var annotations = page.Elements.GetArray("/Annots");
                        foreach (var annotation in annotations?.Elements.ToList() ?? new List<PdfItem>())
                        {
                            if (widgets.Contains((annotation as PdfReference)?.Value as PdfDictionary))
                            {
                                annotations.Elements.Remove(annotation);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Fills the byte range and the signature of the whole file but the contents string.
            /// </summary>
            private static byte[] SealSignature(byte[] pdf, PdfSharpDefaultSigner signer, string contentsPlaceholder)
            {
                Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");
                string text = latin1.GetString(pdf);
                int byteRangeStart = text.LastIndexOf(ByteRangePlaceholder, StringComparison.Ordinal);
                int contentsStart = text.LastIndexOf(contentsPlaceholder, StringComparison.Ordinal);
                int contentsEnd = contentsStart + contentsPlaceholder.Length;
                string byteRange = string.Format(CultureInfo.InvariantCulture, "[0 {0} {1} {2}]", contentsStart, contentsEnd, pdf.Length - contentsEnd);
                latin1.GetBytes(byteRange.PadRight(ByteRangePlaceholder.Length)).CopyTo(pdf, byteRangeStart);

                var signed = new MemoryStream();
                signed.Write(pdf, 0, contentsStart);
                signed.Write(pdf, contentsEnd, pdf.Length - contentsEnd);
                signed.Position = 0;
                byte[] cms = signer.GetSignatureAsync(signed).GetAwaiter().GetResult();
                string hex = BitConverter.ToString(cms).Replace("-", "");
                latin1.GetBytes(hex).CopyTo(pdf, contentsStart + 1);
                return pdf;
            }
        }
    }
}
