using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Bririrex.KeFirma.WPFComponents.KeFirmaOrchestrator.ClientMode;
using Bririrex.KeFirma.WPFComponents.KeReception.ClientModeService;
using KeFirmaServices;
using Xunit;

namespace KeFirma.Tests
{
    /// <summary>
    /// The proxies, built from the client's App.config endpoints as DocumentWebConnector builds
    /// them, against the replacement services on a free loopback port.
    /// </summary>
    public class ServicesTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "kefirma-services-" + Guid.NewGuid());
        private readonly string _url;
        private readonly DocumentServices _services;

        public ServicesTests()
        {
            Directory.CreateDirectory(_folder);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _services = new DocumentServices(_folder, port, "utente", "segreta");
            _url = "http://127.0.0.1:" + port + "/";
        }

        public void Dispose()
        {
            _services.Dispose();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void OrchestratorExchangesDocuments()
        {
            File.WriteAllBytes(Path.Combine(_folder, "D1"), new byte[] { 1, 2, 3 });
            var client = new ClientModePortTypeClient("ClientModeHttpSoap12Endpoint", new EndpointAddress(_url + "services/ClientMode"));

            KDocDocument document = client.downloadDocument("D1");
            Assert.Equal(new byte[] { 1, 2, 3 }, document.fileContent);
            Assert.Equal("D1", document.id);

            Assert.Equal(0, client.uploadDocument("D2", new byte[] { 4, 5 }).statusCode);
            Assert.Equal(new byte[] { 4, 5 }, File.ReadAllBytes(Path.Combine(_folder, "D2")));

            KDocClientResponse refused = client.regClientWin("TAB1", "utente", "sbagliata");
            Assert.True(refused.statusCode < 0);
            Assert.False(string.IsNullOrEmpty(refused.message));
            Assert.Equal(0, client.regClientWin("TAB1", "utente", "segreta").statusCode);

            KListDocClientWin list = client.getListDocument("TAB1", "utente", "segreta");
            Assert.Equal(new[] { "D1", "D2" }, list.listDoc.Select(d => d.id).ToArray());
            Assert.All(list.listDoc, d => Assert.False(string.IsNullOrEmpty(d.dateIns)));

            Assert.Equal(new byte[] { 4, 5 }, client.downloadDocClienWin("D2", "utente", "segreta").fileContent);
            Assert.Equal(0, client.uploadDocClienWin("D3", new byte[] { 6 }, "utente", "segreta").statusCode);
            Assert.Equal(new byte[] { 6 }, File.ReadAllBytes(Path.Combine(_folder, "D3")));
        }

        [Fact]
        public void ReceptionExchangesDocumentsAndBadges()
        {
            File.WriteAllBytes(Path.Combine(_folder, "12"), new byte[] { 1 });
            File.WriteAllBytes(Path.Combine(_folder, "badges", "12"), new byte[] { 2 });
            var client = new ClientModeClient("ClientModePort", new EndpointAddress(_url + "reception"));

            Assert.Equal(new byte[] { 1 }, client.downloadDocument(12).fileContent);
            Assert.Equal(new byte[] { 1 }, client.printSign(12).fileContent);
            Assert.Equal(new byte[] { 2 }, client.printBadge(12).fileContent);
            Assert.Equal(0, client.uploadDocument(13, new byte[] { 3 }).statusCode);
            Assert.Equal(new byte[] { 3 }, File.ReadAllBytes(Path.Combine(_folder, "13")));

            docDocument unknown = client.downloadDocument(99);
            Assert.NotEqual(0, unknown.statusCode);
            Assert.False(string.IsNullOrEmpty(unknown.message));
        }
    }
}

// Mono, unlike .NET Framework, looks an App.config contract name up as a type name first, then by
// calling GetTypes on every loaded assembly, which fails on those holding WPF types (Mono has no
// WPF). These contracts carry the two configured names, so the look-up ends at this assembly; the
// proxies still use their own contracts and the configured bindings.
namespace KeFirmaOrchestrator.ClientMode
{
    [System.ServiceModel.ServiceContract]
    internal interface ClientModePortType
    {
    }
}

namespace KeReception.ClientModeService
{
    [System.ServiceModel.ServiceContract]
    internal interface ClientMode
    {
    }
}
