/*
 * Exercises the PDF engine on a two-page sample form: copying into tmp, finding unsigned fields
 * and marker strings, mapping a screen position to a page, printing, and incremental signing. Each
 * test opens the engine through one helper that adds 816 by 1056 page sizes (8.5 by 11 inches at
 * 96 per inch), because position mapping and signing rely on them. The signing test reads the
 * result back with PdfPig, decrypts the embedded metadata with the scheme mirrored in Decrypt, and
 * checks each CMS signature over its byte range.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Text;
using System.Windows;
using Bririrex.KeFirma.Core;
using Bririrex.KeFirma.Logic.PdfEngines;
using Bririrex.KeFirma.WPFClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UglyToad.PdfPig.AcroForms;
using UglyToad.PdfPig.AcroForms.Fields;
using UglyToad.PdfPig.Tokens;
using Xunit;

namespace KeFirma.Tests
{
    public class PdfEngineTests
    {
        private static readonly string Folder = Path.GetDirectoryName(typeof(PdfEngineTests).Assembly.Location);
        private static readonly string Source = Path.Combine(Folder, "data", "fields.pdf");

        /// <summary>
        /// Opens the file as ContextualPdfViewer does: the pages' sizes at 96 per inch come first.
        /// </summary>
        private static PdfEngine Open(byte[] key = null, byte[] certificate = null)
        {
            // Key and certificate stay null for the tests that do not sign. The signing test
            // passes the same certificate bytes for both.
            var engine = new PdfEngine(Source, key, certificate);
            for (int page = 1; page <= engine.PageCount; page++)
            {
                // Pages are numbered from 1, and each page also gets the engine's own bottom
                // margin.
                engine.pageDimensionsDictionary.Add(page, new PdfEngine.PageDimensions(816, 1056, engine.pageBottomMargin));
            }
            return engine;
        }

        [Fact]
        public void OpeningCopiesIntoTmpAndCountsPages()
        {
            var engine = Open();

            Assert.Equal(2, engine.PageCount);
            // The working copy is tmp\fields.pdf beside the assembly and starts byte-identical to
            // the source.
            Assert.Equal(Folder + @"\tmp\fields.pdf", engine.PdfTempPath);
            Assert.Equal(File.ReadAllBytes(Source), File.ReadAllBytes(Path.Combine(Folder, "tmp", "fields.pdf")));
        }

        [Fact]
        public void UnsignedFieldsComeBackOnTheirPages()
        {
            var engine = Open();
            // The fields are gathered before they are queried.
            engine.FindEmbeddedSignatures();

            var unsigned = engine.GetUnsignedAnnotations().OrderBy(s => s.pageNumber).ToList();
            Assert.Equal(2, unsigned.Count);
            // Each entry carries page, name, position and whether it is required. Firma1 on page 1
            // is required, and Firma2 on page 2 is not.
            Assert.Equal((1, "Firma1", 100.0, 100.0, true), (unsigned[0].pageNumber, unsigned[0].name, unsigned[0].x, unsigned[0].y, unsigned[0].required));
            Assert.Equal((2, "Firma2", 350.0, 400.0, false), (unsigned[1].pageNumber, unsigned[1].name, unsigned[1].x, unsigned[1].y, unsigned[1].required));
        }

        [Fact]
        public void MarkersComeBackUnlessAFieldStandsThereOnTheSamePage()
        {
            var engine = Open();
            engine.FindEmbeddedSignatures();

            // A marker is dropped only when a field stands at its spot on the same page. Page 2's
            // marker at 100,100 stays even though Firma1 sits at 100,100 on page 1.
            var markers = engine.FindSigString().Select(s => (s.pageNumber, s.x, s.y, s.required)).OrderBy(s => s.pageNumber).ToList();

            Assert.Equal(new[] { (1, 400.0, 700.0, true), (2, 100.0, 100.0, false) }, markers);
        }

        [Fact]
        public void PageFromScreenPositionCountsTheGapAndStopsAtTheLastPage()
        {
            var engine = Open();

            // Pages are 1056 tall. y 1060 lies past page 1's end but still counts as page 1, y
            // 1067 falls on page 2, and y 5000, beyond both pages, is held at the last page.
            Assert.Equal(1, engine.GetPdfPageFromScreenPosition(new Rect(0, 1060, 1, 1)));
            Assert.Equal(2, engine.GetPdfPageFromScreenPosition(new Rect(0, 1067, 1, 1)));
            Assert.Equal(2, engine.GetPdfPageFromScreenPosition(new Rect(0, 5000, 1, 1)));
        }

        [Fact]
        public void PrintingWritesThePagesThroughThePrinter()
        {
            var engine = Open();

            // Each print call returns 1 and, as the loop checks, leaves a two-page copy in a
            // folder named after the printer beside the assembly, with DefaultPrinter used for the
            // default one.
            Assert.Equal(1, engine.PrintDefault());
            Assert.Equal(1, engine.Print("Stampante ufficio"));

            foreach (string printer in new[] { "DefaultPrinter", "Stampante ufficio" })
            {
                using (var printed = UglyToad.PdfPig.PdfDocument.Open(Path.Combine(Folder, printer, "fields.pdf")))
                {
                    Assert.Equal(2, printed.NumberOfPages);
                }
            }
        }

        [Fact]
        public void SignPdfSealsTheFieldsAndKeepsTheEarlierOne()
        {
            byte[] certificate = new KeFirmaOptions(new KeFirmaLog()).GetSignCertificate();
            // The certificate both signs and supplies the key for the metadata encryption.
            var engine = Open(certificate, certificate);
            // The first signature targets the existing Firma1 field with FLAT data. The second is
            // unnamed and carries JSON pen data, and it is later found through its
            // DigitalSignatureFieldName.
            var first = new Signature("Firma1") { ImageData = File.ReadAllBytes(Path.Combine(Folder, "data", "sign.png")), BiometricDatas = "FLAT", CaptureDevice = "Mouse" };
            var second = new Signature { ImageData = first.ImageData, BiometricDatas = JsonConvert.SerializeObject(new[] { new FlatBiometricData { X = 1, Pressure = 700 } }), CaptureDevice = "Pen" };

            engine.SignPdf(first, new Rect(200, 100, 200, 80));
            // y 1166 is 100 below page 2's screen start of 1066 (1056 plus a 10 gap), so both
            // rectangles land at the same spot on their own page.
            engine.SignPdf(second, new Rect(200, 1166, 200, 80));

            byte[] signedPdf = File.ReadAllBytes(engine.PdfTempPath);
            byte[] unsignedPdf = File.ReadAllBytes(Source);
            // Signing appends incremental updates, so the original bytes remain the file's
            // unchanged prefix.
            Assert.Equal(unsignedPdf, signedPdf.Take(unsignedPdf.Length));
            using (var document = UglyToad.PdfPig.PdfDocument.Open(signedPdf))
            {
                Assert.True(document.TryGetForm(out AcroForm form));
                var fields = form.GetFields().OfType<AcroSignatureField>().ToList();
                var firstField = fields.Single(f => f.Information.PartialName == first.DigitalSignatureFieldName);
                var secondField = fields.Single(f => f.Information.PartialName == second.DigitalSignatureFieldName);
                Assert.Equal(1, firstField.PageNumber);
                Assert.Equal(2, secondField.PageNumber);
                foreach (var field in new[] { firstField, secondField })
                {
                    // Screen units at 96 per inch become points at 72 (×0.75) with y flipped: x
                    // 200→150, width 200→150 (right 300), and top 792−75=717, bottom 717−60=657.
                    Assert.Equal((150.0, 657.0, 300.0, 717.0), (field.Bounds.Value.Left, field.Bounds.Value.Bottom, field.Bounds.Value.Right, field.Bounds.Value.Top));
                    // Bit 1 of the field flags, the read-only flag in PDF forms, is set on both
                    // fields.
                    Assert.Equal(1u, field.FieldFlags & 1);
                }

                var signature = SignatureDictionary(document, secondField);
                // The KeFirmaESDC entry holds base64 metadata that decrypts with the certificate
                // bytes and records the source's SHA-1, the capture device and the raw signature
                // data.
                JObject metadata = Decrypt(((StringToken)signature.Data["KeFirmaESDC"]).Data, certificate);
                Assert.Equal(Sha1(Source), (string)metadata["sha1"]);
                Assert.Equal("Pen", (string)metadata["capturedevice"]);
                Assert.Equal(second.BiometricDatas, (string)metadata["signaturedata"]);
                Assert.Equal(700, (int)JArray.Parse((string)metadata["signaturedata"])[0]["Pressure"]);
                // The last signature's byte range must reach the file's end, so it covers the
                // whole final file.
                Assert.Equal(signedPdf.Length, VerifySignature(signedPdf, signature));

                var flat = SignatureDictionary(document, firstField);
                // A signature made with FLAT data stores its metadata under KeFirmaESDC_FLAT
                // instead.
                Assert.Equal("FLAT", (string)Decrypt(((StringToken)flat.Data["KeFirmaESDC_FLAT"]).Data, certificate)["signaturedata"]);
                VerifySignature(signedPdf, flat);
            }
        }

        private static DictionaryToken SignatureDictionary(UglyToad.PdfPig.PdfDocument document, AcroFieldBase field)
        {
            // The field's V entry is an indirect reference, and resolving it through the document
            // structure gives the signature dictionary.
            return (DictionaryToken)document.Structure.GetObject(((IndirectReferenceToken)field.Dictionary.Data["V"]).Data).Data;
        }

        private static JObject Decrypt(string base64, byte[] key)
        {
            // The layout is a 16-byte IV followed by the ciphertext. The AES key is the 32-byte
            // SHA-256 of the key bytes, and the plaintext is gzip-compressed UTF-8 JSON.
            byte[] data = Convert.FromBase64String(base64);
            using (Aes aes = Aes.Create())
            {
                aes.Key = SHA256.Create().ComputeHash(key);
                aes.IV = data.Take(16).ToArray();
                byte[] compressed = aes.CreateDecryptor().TransformFinalBlock(data, 16, data.Length - 16);
                using (var gzip = new GZipStream(new MemoryStream(compressed), CompressionMode.Decompress))
                using (var reader = new StreamReader(gzip, Encoding.UTF8))
                {
                    return JObject.Parse(reader.ReadToEnd());
                }
            }
        }

        private static string Sha1(string path)
        {
            // Lower-case hex without dashes, matching the form stored in the metadata.
            return BitConverter.ToString(SHA1.Create().ComputeHash(File.ReadAllBytes(path))).Replace("-", "").ToLowerInvariant();
        }

        /// <summary>
        /// The byte range is the file as it was signed but its own contents, which lie in the gap; the
        /// detached signature covers it. Answers where the range ends.
        /// </summary>
        private static int VerifySignature(byte[] pdf, DictionaryToken signature)
        {
            // ByteRange is offset1, length1, offset2, length2, and the first part must start at 0.
            var range = ((ArrayToken)signature.Data["ByteRange"]).Data.Cast<NumericToken>().Select(n => n.Int).ToArray();
            Assert.Equal(0, range[0]);
            byte[] contents = ((HexToken)signature.Data["Contents"]).Bytes.ToArray();
            // The gap between the two parts must hold exactly the Contents hex string in angle
            // brackets, compared ignoring case.
            Assert.Equal("<" + BitConverter.ToString(contents).Replace("-", "") + ">", Encoding.ASCII.GetString(pdf, range[1], range[2] - range[1]), true);
            // The two parts are joined: for ranges 0, a, b, c this takes bytes 0 to a−1 and b to
            // b+c−1.
            byte[] signedBytes = pdf.Skip(range[0]).Take(range[1]).Concat(pdf.Skip(range[2]).Take(range[3])).ToArray();
            // The CMS is detached, so the content is supplied rather than embedded.
            // CheckSignature(true) verifies the signature only, without validating the certificate
            // chain.
            var cms = new SignedCms(new ContentInfo(signedBytes), true);
            cms.Decode(contents);
            cms.CheckSignature(true);
            Assert.Contains("KeFirma Demo", cms.SignerInfos[0].Certificate.Subject);
            // The end of the second part, which the caller compares with the file length.
            return range[2] + range[3];
        }
    }
}
