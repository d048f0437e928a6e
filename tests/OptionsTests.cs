/*
 * Checks how the options read kefirma.properties and kefirma.license beside the assembly: defaults
 * when there is no file, rewriting a plain password as an encrypted pwd entry, output-folder
 * validation, culture-free numbers and the licence outcome. The constructor and Dispose delete
 * both files, so each test starts from the defaults and leaves nothing behind. After writing a
 * file, each test builds new options, because the options read the files when constructed.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Bririrex.KeFirma.Core;
using Bririrex.KeFirma.WPFClient;
using Xunit;

namespace KeFirma.Tests
{
    public class OptionsTests : IDisposable
    {
        private readonly string _folder = Path.GetDirectoryName(typeof(KeFirmaOptions).Assembly.Location);
        private string OptionFile => Path.Combine(_folder, "kefirma.properties");
        private string LicenseFile => Path.Combine(_folder, "kefirma.license");

        public OptionsTests()
        {
            // File.Delete does not throw when the file is absent, so a clean start needs no
            // existence check.
            File.Delete(OptionFile);
            File.Delete(LicenseFile);
        }

        public void Dispose()
        {
            File.Delete(OptionFile);
            File.Delete(LicenseFile);
        }

        [Fact]
        public void WithoutFileTheDefaultsApply()
        {
            var options = new KeFirmaOptions(new KeFirmaLog());

            Assert.Equal("https://orchestrator.example/KeFirmaOrchestrator", options.URL);
            Assert.Equal("", options.username);
            Assert.Equal("", options.GetOutputFolder());
            Assert.False(options.autoclose);
            Assert.Equal(1.0, options.GetScaleFactor());
        }

        [Fact]
        public void OldPasswordIsReadAndRewrittenEncryptedWithTheComments()
        {
            string outputFolder = Path.Combine(_folder, "out");
            Directory.CreateDirectory(outputFolder);
            // The first line is a '#' comment, and password= holds the password in plain text,
            // which loading converts.
            File.WriteAllLines(OptionFile, new[] { "# impostazioni", "username=mario", "password=segreta", "outputfolder=" + outputFolder, "url=http://localhost/orch" });

            var options = new KeFirmaOptions(new KeFirmaLog());

            Assert.Equal("segreta", options.password);
            // A valid output folder comes back with a trailing backslash appended.
            Assert.Equal(outputFolder + @"\", options.GetOutputFolder());
            // Loading has rewritten the file: the comment survives, a non-empty pwd= line replaces
            // the plain entry, and the clear text appears nowhere.
            string[] saved = File.ReadAllLines(OptionFile);
            Assert.Contains("# impostazioni", saved);
            Assert.Contains(saved, l => l.StartsWith("pwd=") && l.Length > "pwd=".Length);
            Assert.DoesNotContain(saved, l => l.Contains("segreta"));
            // A second load decrypts pwd= back to the same password, so the rewrite round-trips.
            Assert.Equal("segreta", new KeFirmaOptions(new KeFirmaLog()).password);
        }

        [Fact]
        public void OutputFolderThatIsNotAFullExistingPathIsIgnored()
        {
            // A relative path is rejected and yields an empty folder.
            File.WriteAllLines(OptionFile, new[] { "outputfolder=relativa", "username=x" });
            Assert.Equal("", new KeFirmaOptions(new KeFirmaLog()).GetOutputFolder());

            // A full path that does not exist is rejected as well.
            File.WriteAllLines(OptionFile, new[] { "outputfolder=" + Path.Combine(_folder, "manca"), "username=x" });
            Assert.Equal("", new KeFirmaOptions(new KeFirmaLog()).GetOutputFolder());
        }

        [Fact]
        public void ScaleFactorIsReadCultureFree()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Italian culture uses a comma as the decimal separator, so a culture-bound parse of
            // "1.5" would not give 1.5. The expected value shows the number is parsed invariantly.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            try
            {
                // The constructor has deleted the file, so the default 1.0 applies here.
                Assert.Equal(1.0, new KeFirmaOptions(new KeFirmaLog()).GetScaleFactor());
                File.WriteAllLines(OptionFile, new[] { "scalefactor=1.5" });
                Assert.Equal(1.5, new KeFirmaOptions(new KeFirmaLog()).GetScaleFactor());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void LicenceFileStillGivesDemoModeAndTheDemoCertificate()
        {
            // Even a licence claiming BIO mode and the prod type leaves the options in demo mode
            // with FLAT signatures, as the assertions below require.
            File.WriteAllText(LicenseFile, "<KeFirmaLicense><mode>BIO</mode><type>prod</type></KeFirmaLicense>");

            var options = new KeFirmaOptions(new KeFirmaLog());

            Assert.Equal("DEMO MODE", options.GetLicenseInfo());
            Assert.Equal("FLAT", options.GetSignatureMode());
            // The certificate bytes load with a private key, which lets the PDF signing tests sign
            // with them.
            var certificate = new X509Certificate2(options.GetSignCertificate(), "YOUR_PFX_PASSWORD");
            Assert.True(certificate.HasPrivateKey);
            Assert.False(string.IsNullOrEmpty(options.GetChallengeCode()));
        }
    }
}
