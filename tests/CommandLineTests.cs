/*
 * Checks how the command-line inspector turns process arguments into an execution mode, a document
 * id and URL, or input and output paths. Each test builds a fresh log, options and inspector
 * through one helper, so an options file written beforehand in the assembly folder shapes the
 * result. Every call passes the executable name first, as process arguments carry it, and the
 * following arguments select the mode.
 */
using System.IO;
using Bririrex.KeFirma.Core;
using Bririrex.KeFirma.WPFClient;
using Xunit;

namespace KeFirma.Tests
{
    public class CommandLineTests
    {
        /// <summary>
        /// The options share the inspector's log and read their file when constructed, so a
        /// kefirma.properties written before this call takes effect.
        /// </summary>
        private static KeFirmaClientCommandInspector Inspect(params string[] args)
        {
            var log = new KeFirmaLog();
            return new KeFirmaClientCommandInspector(log, new KeFirmaOptions(log), args);
        }

        [Theory]
        [InlineData("kefirma:download;D1;http://localhost/orch", KeFirmaClientExecutionModes.KeFirmaOrchestrator)]
        [InlineData("kefirmareception:download;12;http://localhost/rec", KeFirmaClientExecutionModes.KeReception)]
        [InlineData("kefirmareception:printsign;12;http://localhost/rec", KeFirmaClientExecutionModes.KeReceptionPrint)]
        [InlineData("kefirmareception:printbadge;12;http://localhost/rec", KeFirmaClientExecutionModes.KeReceptionPrintBadge)]
        [InlineData("kefirmareception:printsignkeazienda;12;http://localhost/rec", KeFirmaClientExecutionModes.KeAziendaPrint)]
        [InlineData("KEFIRMAreception:PrintBadgeKeAzienda;12;http://localhost/rec", KeFirmaClientExecutionModes.KeAziendaPrintBadge)]
        public void LinkSetsModeIdAndUrl(string link, KeFirmaClientExecutionModes mode)
        {
            var inspector = Inspect("KeFirmaClient.exe", link);

            string[] parts = link.Split(';');
            Assert.Equal(mode, inspector.ClientExecMode);
            Assert.Equal(parts[1], inspector.WebDocumentID);
            Assert.Equal(parts[2], inspector.WebURL);
        }

        [Fact]
        public void NoParameterIsStandaloneAndUnknownLinkStaysStandalone()
        {
            Assert.Equal(KeFirmaClientExecutionModes.Standalone, Inspect("KeFirmaClient.exe").ClientExecMode);
            // "upload" is not a recognised verb, so the mode falls back to Standalone and no
            // document id is taken from the link.
            var unknown = Inspect("KeFirmaClient.exe", "kefirma:upload;D1;http://localhost/orch");
            Assert.Equal(KeFirmaClientExecutionModes.Standalone, unknown.ClientExecMode);
            Assert.Null(unknown.WebDocumentID);
        }

        [Fact]
        public void PrintAndBatchSetInputAndOutput()
        {
            string input = Path.Combine("docs", "contratto.pdf");

            var printer = Inspect("KeFirmaClient.exe", "PRINT", input);
            Assert.Equal(KeFirmaClientExecutionModes.FromVirtualPrinter, printer.ClientExecMode);
            Assert.Equal(input, printer.InputFilePath);
            // With PRINT the output is derived in the input's folder by appending _SIGN before the
            // extension: docs\contratto.pdf becomes docs\contratto_SIGN.pdf. The expected value
            // uses Windows separators.
            Assert.Equal("docs" + @"\" + "contratto_SIGN.pdf", printer.OutputFilePath);

            // Two plain paths mean batch mode, and the second is taken as the output unchanged.
            var batch = Inspect("KeFirmaClient.exe", input, "firmato.pdf");
            Assert.Equal(KeFirmaClientExecutionModes.Batch, batch.ClientExecMode);
            Assert.Equal(input, batch.InputFilePath);
            Assert.Equal("firmato.pdf", batch.OutputFilePath);

            // A lone input with no folder and no configured output folder gets the derived name
            // with no folder prefix.
            Assert.Equal("contratto_SIGN.pdf", Inspect("KeFirmaClient.exe", "contratto.pdf").OutputFilePath);
        }

        [Fact]
        public void DefaultOutputGoesIntoTheOutputFolder()
        {
            // The options file is looked up beside the options assembly, so it is written there
            // and deleted afterwards to keep it out of other tests.
            string folder = Path.GetDirectoryName(typeof(KeFirmaOptions).Assembly.Location);
            string optionFile = Path.Combine(folder, "kefirma.properties");
            File.WriteAllLines(optionFile, new[] { "outputfolder=" + folder });
            try
            {
                var batch = Inspect("KeFirmaClient.exe", "contratto.pdf");
                // The configured folder replaces the input's own folder, giving
                // folder\contratto_SIGN.pdf.
                Assert.Equal(folder + @"\" + "contratto_SIGN.pdf", batch.OutputFilePath);
            }
            finally
            {
                File.Delete(optionFile);
            }
        }
    }
}
