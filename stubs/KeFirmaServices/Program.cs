// Replacement for the two document services the client talks to, which can't be had here: the
// orchestrator (SOAP 1.2, "<URL>/services/ClientMode") and the reception service (SOAP 1.1). Both are
// served on one loopback port; documents are files in the folder given on the command line, badges
// in its "badges" subfolder.
//
//   KeFirmaServices.exe FOLDER PORT USER PASSWORD
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace KeFirmaServices
{
    public class DocumentServices : IDisposable
    {
        private static readonly XNamespace Soap11 = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Soap12 = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace Orchestrator = "http://ws.signhub.example";
        private static readonly XNamespace OrchestratorTypes = "http://docs.signhub.example/xsd";
        private static readonly XNamespace Reception = "http://webservice.reception.example/";

        private readonly string _folder;
        private readonly string _user;
        private readonly string _password;
        private readonly HashSet<string> _devices = new HashSet<string>();
        private readonly HttpListener _listener = new HttpListener();

        public DocumentServices(string folder, int port, string user, string password)
        {
            _folder = folder;
            _user = user;
            _password = password;
            Directory.CreateDirectory(Path.Combine(folder, "badges"));
            _listener.Prefixes.Add(string.Format(CultureInfo.InvariantCulture, "http://127.0.0.1:{0}/", port));
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.WriteLine("KeFirmaServices.exe FOLDER PORT USER PASSWORD");
                return;
            }
            using (new DocumentServices(args[0], int.Parse(args[1], CultureInfo.InvariantCulture), args[2], args[3]))
            {
                Console.WriteLine("Serving {0} on http://127.0.0.1:{1}/ (Enter stops)", args[0], args[1]);
                Console.ReadLine();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            XNamespace soap = Soap11;
            XElement answer;
            int status = 200;
            try
            {
                XDocument request = XDocument.Load(context.Request.InputStream);
                soap = request.Root.Name.Namespace;
                XElement operation = request.Root.Element(soap + "Body").Elements().First();
                answer = operation.Name.Namespace == Orchestrator ? AnswerOrchestrator(operation) : AnswerReception(operation);
            }
            catch (Exception ex)
            {
                status = 500;
                answer = soap == Soap12
                    ? new XElement(soap + "Fault", new XElement(soap + "Code", new XElement(soap + "Value", "soap:Receiver")),
                        new XElement(soap + "Reason", new XElement(soap + "Text", new XAttribute(XNamespace.Xml + "lang", "it"), ex.Message)))
                    : new XElement(soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message));
            }
            var envelope = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", answer));
            byte[] body = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = status;
            context.Response.ContentType = (soap == Soap12 ? "application/soap+xml" : "text/xml") + "; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private static string Value(XElement operation, string name)
        {
            return operation.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value ?? "";
        }

        /// <summary>
        /// An id is a plain file name in the folder.
        /// </summary>
        private static bool IsValidId(string id)
        {
            return id != "" && Path.GetFileName(id) == id && !id.Contains("..");
        }

        /// <summary>
        /// The file of a document id in the folder, or null for an id that names no file there.
        /// </summary>
        private static string DocumentPath(string folder, string id)
        {
            string path = Path.Combine(folder, id);
            return IsValidId(id) && File.Exists(path) ? path : null;
        }

        private XElement AnswerOrchestrator(XElement operation)
        {
            string op = operation.Name.LocalName;
            string id = Value(operation, "documentId");
            bool withCredentials = op == "regClientWin" || op == "getListDocument" || op.EndsWith("ClienWin", StringComparison.Ordinal);
            if (withCredentials && (Value(operation, "user") != _user || Value(operation, "password") != _password))
            {
                return OrchestratorAnswer(op, -1, "credenziali non valide");
            }
            switch (op)
            {
                case "regClientWin":
                    _devices.Add(Value(operation, "codDispositivo"));
                    return OrchestratorAnswer(op, 0, "dispositivo registrato");
                case "getListDocument":
                    if (!_devices.Contains(Value(operation, "codDispositivo")))
                    {
                        return OrchestratorAnswer(op, -2, "dispositivo non registrato");
                    }
                    var documents = Directory.GetFiles(_folder).OrderBy(f => f).Select(f => new XElement(OrchestratorTypes + "listDoc",
                        new XElement(OrchestratorTypes + "statusCode", 0),
                        new XElement(OrchestratorTypes + "dateIns", File.GetLastWriteTime(f).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture)),
                        new XElement(OrchestratorTypes + "fileName", Path.GetFileName(f)),
                        new XElement(OrchestratorTypes + "id", Path.GetFileName(f))));
                    return OrchestratorAnswer(op, 0, "", documents.ToArray());
                case "downloadDocument":
                case "downloadDocClienWin":
                    string path = DocumentPath(_folder, id);
                    if (path == null)
                    {
                        return OrchestratorAnswer(op, -3, "documento non trovato: " + id);
                    }
                    return OrchestratorAnswer(op, 0, "",
                        new XElement(OrchestratorTypes + "fileContent", Convert.ToBase64String(File.ReadAllBytes(path))),
                        new XElement(OrchestratorTypes + "fileName", id),
                        new XElement(OrchestratorTypes + "id", id));
                case "uploadDocument":
                case "uploadDocClienWin":
                    if (!IsValidId(id))
                    {
                        return OrchestratorAnswer(op, -3, "identificativo non valido: " + id);
                    }
                    File.WriteAllBytes(Path.Combine(_folder, id), Convert.FromBase64String(Value(operation, "fileContent")));
                    return OrchestratorAnswer(op, 0, "documento salvato");
                default:
                    throw new NotSupportedException("operazione sconosciuta: " + op);
            }
        }

        private static XElement OrchestratorAnswer(string op, int statusCode, string message, params XElement[] content)
        {
            return new XElement(Orchestrator + (op + "Response"),
                new XElement(Orchestrator + "return",
                    new XElement(OrchestratorTypes + "message", message),
                    new XElement(OrchestratorTypes + "statusCode", statusCode),
                    content));
        }

        private XElement AnswerReception(XElement operation)
        {
            string op = operation.Name.LocalName;
            string id = Value(operation, "arg0");
            var answer = new XElement(Reception + (op + "Response"));
            var result = new XElement("return");
            answer.Add(result);
            if (!int.TryParse(id, NumberStyles.None, CultureInfo.InvariantCulture, out _))
            {
                result.Add(new XElement("message", "identificativo non valido: " + id), new XElement("statusCode", 1));
                return answer;
            }
            switch (op)
            {
                case "uploadDocument":
                    File.WriteAllBytes(Path.Combine(_folder, id), Convert.FromBase64String(Value(operation, "arg1")));
                    result.Add(new XElement("message", "documento salvato"), new XElement("statusCode", 0));
                    return answer;
                case "downloadDocument":
                case "printSign":
                case "printBadge":
                    string path = DocumentPath(op == "printBadge" ? Path.Combine(_folder, "badges") : _folder, id);
                    if (path == null)
                    {
                        result.Add(new XElement("message", "documento non trovato: " + id), new XElement("statusCode", 2));
                        return answer;
                    }
                    result.Add(new XElement("statusCode", 0), new XElement("fileContent", Convert.ToBase64String(File.ReadAllBytes(path))));
                    return answer;
                default:
                    throw new NotSupportedException("operazione sconosciuta: " + op);
            }
        }
    }
}
