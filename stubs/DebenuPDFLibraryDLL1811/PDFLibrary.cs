// Replacement for the Windows PDF library DLL that PdfEngine calls, which can't be had here. It has
// only the members PdfEngine calls. Reading and the signed update's objects hand on to PdfPig, the
// PKCS#7 signature and the printed copy to PDFsharp.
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
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Signatures;
using UglyToad.PdfPig.AcroForms;
using UglyToad.PdfPig.AcroForms.Fields;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Tokens;
using UglyToad.PdfPig.Writer;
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

        /// <summary>
        /// The DLL file name is ignored and nothing is loaded here, unlike the real wrapper, which
        /// loads the library from that path.
        /// </summary>
        public PDFLibrary(string dllFileName)
        {
        }

        /// <summary>
        /// There is nothing to unlock: the answer is always 0.
        /// </summary>
        public int UnlockKey(string licenseKey)
        {
            // The real library answers 1 when it accepts the key, so here every key reads as
            // refused.
            return 0;
        }

        /// <summary>
        /// The file is read into memory, so it is not held open afterwards.
        /// </summary>
        public int LoadFromFile(string fileName, string password)
        {
            // The password is ignored here, whereas the real library uses it to open an encrypted
            // file.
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
            // The dpi and page arguments are ignored here; the real call draws that page at that
            // resolution.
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
            // Options is not read here: every call gives this word-by-word form, while in the real
            // library the options choose among several output forms.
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
            // Always this fixed name, where the real library reports this machine's default
            // printer.
            return "DefaultPrinter";
        }

        /// <summary>
        /// Stand-in for a printer: the pages from startPage (at least 1) to endPage go into
        /// "&lt;printer&gt;\&lt;file name&gt;" beside this assembly. Answers 1, or 0 on failure.
        /// </summary>
        public int PrintDocument(string printerName, int startPage, int endPage, int options)
        {
            // Options is not read here, and nothing reaches a printer, unlike the real call, which
            // sends the pages to the named printer.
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
            // The password is not used here; the file is only read as it stands.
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
            return WithProcess(id, p => p.Bounds = new[] { left, top - height, left + width, top });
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
        /// Writes the input unchanged, then an incremental update that adds the signed field, so that
        /// earlier signatures stay valid; an unsigned field of the same name becomes the signed one.
        /// Answers 1, or 0 on failure.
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
            public double[] Bounds = new double[4];
            public byte[] Image;
            public bool Locked;

            private readonly List<KeyValuePair<IndirectReference, byte[]>> _objects = new List<KeyValuePair<IndirectReference, byte[]>>();
            private long _size;

            /// <summary>
            /// The input unchanged, then one incremental update: the signature dictionary, the field
            /// with its appearance, the page that shows it and the form that lists it.
            /// </summary>
            public byte[] Sign()
            {
                var signer = new PdfSharpDefaultSigner(Certificate, PdfMessageDigestType.SHA256, null);
                string contentsPlaceholder = "<" + new string('0', 2 * signer.GetSignatureSizeAsync().GetAwaiter().GetResult()) + ">";
                using (var document = PigDocument.Open(Input))
                {
                    var structure = document.Structure;
                    _size = structure.Trailer.Size;
                    IToken Resolve(IToken token) => token is IndirectReferenceToken reference ? structure.GetObject(reference.Data).Data : token;
                    DictionaryToken Object(IndirectReference reference) => (DictionaryToken)structure.GetObject(reference).Data;
                    List<IndirectReference> PageReferences(IndirectReference node) =>
                        Object(node).TryGet(NameToken.Kids, out ArrayToken kids)
                            ? kids.Data.OfType<IndirectReferenceToken>().SelectMany(kid => PageReferences(kid.Data)).ToList()
                            : new List<IndirectReference> { node };
                    List<IToken> Items(DictionaryToken dictionary, string key) =>
                        dictionary.Data.TryGetValue(key, out IToken array) ? ((ArrayToken)Resolve(array)).Data.ToList() : new List<IToken>();

                    var catalogReference = structure.Trailer.Root;
                    var catalog = Object(catalogReference);
                    catalog.Data.TryGetValue("AcroForm", out IToken acroFormToken);
                    var acroForm = acroFormToken == null ? new DictionaryToken(new Dictionary<NameToken, IToken>()) : (DictionaryToken)Resolve(acroFormToken);
                    var fields = Items(acroForm, "Fields");
                    var unsignedField = fields.OfType<IndirectReferenceToken>().FirstOrDefault(f => Resolve(f) is DictionaryToken old
                        && old.TryGet(NameToken.T, out StringToken title) && title.Data == FieldName && !old.ContainsKey(NameToken.V));

                    var signatureEntries = new Dictionary<string, IToken>
                    {
                        ["Type"] = NameToken.Create("Sig"),
                        ["Filter"] = NameToken.Create("Adobe.PPKLite"),
                        ["SubFilter"] = NameToken.Create("adbe.pkcs7.detached"),
                        ["M"] = new StringToken(DateTime.UtcNow.ToString("'D:'yyyyMMddHHmmss'Z'", CultureInfo.InvariantCulture)),
                        ["Reason"] = new StringToken(Reason),
                        ["Location"] = new StringToken(Location),
                        ["ContactInfo"] = new StringToken(ContactInfo),
                    };
                    foreach (var entry in CustomEntries)
                    {
                        signatureEntries[entry.Key] = new StringToken(entry.Value);
                    }
                    byte[] written = Write(Dictionary(signatureEntries));
                    var signature = Add(written.Take(written.Length - 2)
                        .Concat(Encoding.ASCII.GetBytes("/ByteRange " + ByteRangePlaceholder + " /Contents " + contentsPlaceholder + " >>")).ToArray());

                    var fieldReference = unsignedField?.Data ?? new IndirectReference(_size++, 0);
                    var pageReference = PageReferences(((IndirectReferenceToken)catalog.Data["Pages"]).Data)[Page - 1];
                    Put(fieldReference, Dictionary(new Dictionary<string, IToken>
                    {
                        ["FT"] = NameToken.Create("Sig"),
                        ["T"] = new StringToken(FieldName),
                        ["Ff"] = new NumericToken(Locked ? 1 : 0),
                        ["V"] = new IndirectReferenceToken(signature),
                        ["Type"] = NameToken.Create("Annot"),
                        ["Subtype"] = NameToken.Create("Widget"),
                        ["F"] = new NumericToken(4),
                        ["P"] = new IndirectReferenceToken(pageReference),
                        ["Rect"] = Numbers(Bounds),
                        ["AP"] = Dictionary(new Dictionary<string, IToken> { ["N"] = new IndirectReferenceToken(CreateAppearance()) }),
                    }));

                    var page = Object(pageReference);
                    Put(pageReference, page.With("Annots", WithReference(Items(page, "Annots"), fieldReference)));
                    acroForm = acroForm.With("Fields", WithReference(fields, fieldReference)).With("SigFlags", new NumericToken(3));
                    if (acroFormToken is IndirectReferenceToken acroFormReference)
                    {
                        Put(acroFormReference.Data, acroForm);
                    }
                    else
                    {
                        Put(catalogReference, catalog.With("AcroForm", acroForm));
                    }

                    var trailer = new Dictionary<string, IToken>
                    {
                        ["Size"] = new NumericToken(_size),
                        ["Root"] = new IndirectReferenceToken(catalogReference),
                        ["Prev"] = new NumericToken(LastStartXref()),
                    };
                    if (structure.Trailer.Info != null)
                    {
                        trailer["Info"] = structure.Trailer.Info;
                    }
                    return SealSignature(WriteUpdate(Dictionary(trailer)), signer, contentsPlaceholder);
                }
            }

            /// <summary>
            /// The appearance: the image stretched over the field.
            /// </summary>
            private IndirectReference CreateAppearance()
            {
                double width = Bounds[2] - Bounds[0], height = Bounds[3] - Bounds[1];
                var xObjects = new Dictionary<string, IToken>();
                string content = "";
                if (Image != null)
                {
                    xObjects["Im0"] = new IndirectReferenceToken(CreateImage());
                    content = string.Format(CultureInfo.InvariantCulture, "q {0} 0 0 {1} 0 0 cm /Im0 Do Q", width, height);
                }
                return Add(Stream(new Dictionary<string, IToken>
                {
                    ["Type"] = NameToken.Create("XObject"),
                    ["Subtype"] = NameToken.Create("Form"),
                    ["BBox"] = Numbers(new[] { 0, 0, width, height }),
                    ["Resources"] = Dictionary(new Dictionary<string, IToken> { ["XObject"] = Dictionary(xObjects) }),
                }, Encoding.ASCII.GetBytes(content)));
            }

            /// <summary>
            /// The image as RGB samples, transparent parts on white.
            /// </summary>
            private IndirectReference CreateImage()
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
                    return Add(Stream(new Dictionary<string, IToken>
                    {
                        ["Type"] = NameToken.Create("XObject"),
                        ["Subtype"] = NameToken.Create("Image"),
                        ["Width"] = new NumericToken(bitmap.Width),
                        ["Height"] = new NumericToken(bitmap.Height),
                        ["ColorSpace"] = NameToken.Create("DeviceRGB"),
                        ["BitsPerComponent"] = new NumericToken(8),
                    }, samples));
                }
            }

            /// <summary>
            /// Where the input's newest cross-reference section starts, as its last startxref says.
            /// </summary>
            private long LastStartXref()
            {
                int tailLength = Math.Min(1024, Input.Length);
                string tail = Encoding.ASCII.GetString(Input, Input.Length - tailLength, tailLength);
                string offset = tail.Substring(tail.LastIndexOf("startxref", StringComparison.Ordinal) + "startxref".Length).TrimStart();
                return long.Parse(new string(offset.TakeWhile(char.IsDigit).ToArray()), CultureInfo.InvariantCulture);
            }

            private static DictionaryToken Dictionary(Dictionary<string, IToken> entries)
            {
                return new DictionaryToken(entries.ToDictionary(e => NameToken.Create(e.Key), e => e.Value));
            }

            private static StreamToken Stream(Dictionary<string, IToken> entries, byte[] data)
            {
                entries["Length"] = new NumericToken(data.Length);
                return new StreamToken(Dictionary(entries), data);
            }

            private static ArrayToken Numbers(IEnumerable<double> values)
            {
                return new ArrayToken(values.Select(v => (IToken)new NumericToken(v)).ToList());
            }

            private static ArrayToken WithReference(List<IToken> items, IndirectReference reference)
            {
                if (!items.OfType<IndirectReferenceToken>().Any(item => item.Data == reference))
                {
                    items.Add(new IndirectReferenceToken(reference));
                }
                return new ArrayToken(items);
            }

            private static byte[] Write(IToken token)
            {
                var output = new MemoryStream();
                TokenWriter.Instance.WriteToken(token, output);
                return output.ToArray();
            }

            private IndirectReference Add(IToken token)
            {
                return Add(Write(token));
            }

            private IndirectReference Add(byte[] body)
            {
                var reference = new IndirectReference(_size++, 0);
                _objects.Add(new KeyValuePair<IndirectReference, byte[]>(reference, body));
                return reference;
            }

            private void Put(IndirectReference reference, IToken token)
            {
                _objects.Add(new KeyValuePair<IndirectReference, byte[]>(reference, Write(token)));
            }

            /// <summary>
            /// The input, the objects of the update, their cross-reference section and a trailer that
            /// points back at the input's.
            /// </summary>
            private byte[] WriteUpdate(DictionaryToken trailer)
            {
                var output = new MemoryStream();
                void WriteText(string text)
                {
                    byte[] bytes = Encoding.ASCII.GetBytes(text);
                    output.Write(bytes, 0, bytes.Length);
                }
                output.Write(Input, 0, Input.Length);
                var xref = new StringBuilder("xref\n");
                foreach (var item in _objects)
                {
                    output.WriteByte((byte)'\n');
                    xref.AppendFormat(CultureInfo.InvariantCulture, "{0} 1\n{1:D10} {2:D5} n\r\n", item.Key.ObjectNumber, output.Position, item.Key.Generation);
                    TokenWriter.Instance.WriteObject(item.Key.ObjectNumber, item.Key.Generation, item.Value, output);
                }
                long xrefOffset = output.Position;
                WriteText(xref + "trailer\n");
                TokenWriter.Instance.WriteToken(trailer, output);
                WriteText("\nstartxref\n" + xrefOffset + "\n%%EOF\n");
                return output.ToArray();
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
