/*
 * Reads the program's command-line arguments once, in the constructor, and turns them into an
 * execution mode plus the values that mode needs. Request-style arguments give a document id and a
 * web address, and batch and virtual-printer runs give input and output file paths. Element 0 is
 * skipped: one element means standalone, two go through GetRequestValues alone, and three or more
 * add a second parameter through GetMultiParametersValues. Default output names come from
 * getDefaultOutputFileName, which can redirect them to the output folder set in KeFirmaOptions.
 */
using System;
using System.IO;
using System.Windows;

using Bririrex.KeFirma.Core;

namespace Bririrex.KeFirma.WPFClient
{
    internal class KeFirmaClientCommandInspector
    {
        private KeFirmaLog _logFile;
        private KeFirmaOptions _keFirmaOptions;

        /// <summary>
        /// Left at the enum default when a request argument names an unknown action.
        /// </summary>
        public KeFirmaClientExecutionModes ClientExecMode { get; private set; }
        public string WebURL { get; private set; }
        public string WebDocumentID { get; private set; }

        /// <summary>
        /// Null unless a batch or virtual-printer argument provides a file.
        /// </summary>
        public string InputFilePath { get; set; }
        /// <summary>
        /// Starts as "" and is replaced by the derived default name or by an explicit second
        /// parameter.
        /// </summary>
        public string OutputFilePath { get; set; }

        private string[] Arguments { get; }

        public KeFirmaClientCommandInspector(KeFirmaLog logFile, KeFirmaOptions keFirmaOptions, string[] args)
        {
            // Arguments, log and options must be stored before InspectCommandLine runs, because
            // parsing reads all three; the options are read when the default output name is
            // derived.
            this.Arguments = args;
            _logFile = logFile;
            OutputFilePath = "";
            _keFirmaOptions = keFirmaOptions;
            InspectCommandLine();
        }

        private void InspectCommandLine()
        {
            this._logFile.WriteLog(KeFirmaLogLevels.Verbose, "inspecting command line...");
            this._logFile.WriteLog(KeFirmaLogLevels.Verbose, this.Arguments);
            switch (this.Arguments.Length)
            {
                // abbiamo solamente l'esecuzione del programma eseguibile stand alone
                case 1:
                {
                    ClientExecMode = KeFirmaClientExecutionModes.Standalone;
                    WebURL = "";
                    break;
                }
                // sulla linea di comando abbiamo solamente un parametro
                // si tratta di un luogo di lavoro oppure la stampa da stampante virtuale
                case 2:
                {
                    GetRequestValues(Arguments[1].Trim());
                    break;
                }
                default:
                {
                    GetMultiParametersValues();
                    break;
                }
            }
        }

        /// <summary>
        /// A request is one argument whose fields are joined by ';'. The first field, in any case,
        /// picks the mode, the second is the document id and the third is the web address.
        /// kefirma:download;42;base gives KeFirmaOrchestrator, id 42 and URL base. A known action
        /// with fewer than three fields throws IndexOutOfRangeException, and an unknown action
        /// leaves all three values unchanged.
        /// </summary>
        private void GetRequestValues(string arg)
        {
            // Luogo di Lavoro (KeFirmaOrchestrator-KeRequest)
            if (arg.ToLower().StartsWith("kefirma"))
            {
                // Only the first field is trimmed for matching; the id and address keep any spaces
                // around them.
                string[] args = this.splitRequestArguments(arg);
                switch (args[0].Trim().ToLower())
                {
                    case "kefirma:download":
                        {
                            ClientExecMode = KeFirmaClientExecutionModes.KeFirmaOrchestrator;
                            this.WebDocumentID = args[1];
                            this.WebURL = args[2];
                            break;
                        }

                    case "kefirmareception:download":
                        {
                            ClientExecMode = KeFirmaClientExecutionModes.KeReception;
                            this.WebDocumentID = args[1];
                            this.WebURL = args[2];
                            break;
                        }
                    case "kefirmareception:printsign":
                        {
                            ClientExecMode = KeFirmaClientExecutionModes.KeReceptionPrint;
                            this.WebDocumentID = args[1];
                            this.WebURL = args[2];
                            break;
                        }
                    case "kefirmareception:printbadge":
                        {
                            ClientExecMode = KeFirmaClientExecutionModes.KeReceptionPrintBadge;
                            this.WebDocumentID = args[1];
                            this.WebURL = args[2];
                            break;
                        }
                    case "kefirmareception:printbadgekeazienda":
                        {
                            ClientExecMode = KeFirmaClientExecutionModes.KeAziendaPrintBadge;
                            this.WebDocumentID = args[1];
                            this.WebURL = args[2];
                            break;
                        }
                    case "kefirmareception:printsignkeazienda":
                        {
                            ClientExecMode = KeFirmaClientExecutionModes.KeAziendaPrint;
                            this.WebDocumentID = args[1];
                            this.WebURL = args[2];
                            break;
                        }
                }
            }
            else // stampa da stampante virtuale
            {
                // Outside request syntax, the word PRINT in any case selects virtual-printer mode.
                // Any other text is taken as the path of an input file for batch mode, with the
                // default output name.
                if ("PRINT".Equals(arg.Trim().ToUpper()))
                    ClientExecMode = KeFirmaClientExecutionModes.FromVirtualPrinter;
                else
                {
                    ClientExecMode = KeFirmaClientExecutionModes.Batch;
                    this.InputFilePath = arg.Trim();
                    this.setDefaultOutputFilePath(this.InputFilePath);
                }
            }
        }

        /// <summary>
        /// The first parameter is parsed as a single argument would be, and the second completes
        /// it. For PRINT it is the input file, whose default output name is derived. For batch it
        /// replaces the default output path. With PRINT and C:\t\x.pdf and no output folder set,
        /// the output is C:\t\x_SIGN.pdf; with a.pdf and b.pdf it is b.pdf. Request modes keep
        /// their values and only log a warning, and parameters after the second are ignored.
        /// </summary>
        private void GetMultiParametersValues()
        {
            GetRequestValues(Arguments[1].Trim());
            switch (this.ClientExecMode)
            {
                case KeFirmaClientExecutionModes.FromVirtualPrinter:
                    {
                        InputFilePath = Arguments[2].Trim();
                        setDefaultOutputFilePath(InputFilePath);
                        break;
                    }
                case KeFirmaClientExecutionModes.Batch:
                    {
                        OutputFilePath = Arguments[2].Trim();
                        break;
                    }
                default:
                    {
                        this._logFile.WriteLog(KeFirmaLogLevels.Warning, "sulla command line sono presenti parametri non riconosciuti");
                        break;
                    }
            }   
        }

        /// <summary>
        /// Lets code outside the parser reset OutputFilePath from any input path with the same
        /// default-name rule.
        /// </summary>
        public void setDefaultOutputFilePath(string infile)
        {
            OutputFilePath = getDefaultOutputFileName(infile);
        }

        /// <summary>
        /// "C:\in\a.pdf" becomes "C:\in\a_SIGN.pdf", or "&lt;OutputFolder&gt;a_SIGN.pdf" when an
        /// output folder is configured. That folder is concatenated directly, so it needs its own
        /// trailing separator. A bare "a.pdf" gives "a_SIGN.pdf", in the working folder. A blank
        /// input gives "".
        /// </summary>
        private string getDefaultOutputFileName(string infile)
        {
            if ("".Equals(infile.Trim()))
                return "";
            string dir = Path.GetDirectoryName(infile);
            if (!"".Equals(dir))
                dir += "\\";
            if (!"".Equals(_keFirmaOptions.GetOutputFolder()))
                dir = _keFirmaOptions.GetOutputFolder();
            return (dir + Path.GetFileNameWithoutExtension(infile) + "_SIGN" + Path.GetExtension(infile));
        }

        /// <summary>
        /// Split keeps empty fields, so kefirma:download;;base gives an empty id and base as the
        /// address.
        /// </summary>
        private string[] splitRequestArguments(string arg)
        {
            return arg.Split(';');
        }
    }
}
