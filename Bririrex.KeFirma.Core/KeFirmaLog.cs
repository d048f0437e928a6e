/*
 * Appends timestamped, level-tagged lines to a text file in a logs folder beside the executing
 * assembly. Each constructor creates that folder and an empty file when they are missing, so later
 * writes only append. The file is either one per local day or one named after a document id.
 * WriteLog checks each message against the level fixed at construction and opens and closes the
 * file on every call. DeleteLog removes the file.
 */
namespace Bririrex.KeFirma.Core
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Order matters: filtering keeps a message when its level is at or below the configured one,
    /// so Debug lets everything through and Error only errors. Verbose and Fatal are other names
    /// for Debug and Error.
    /// </summary>
    public enum KeFirmaLogLevels { Error, Warning, Info, Debug, Verbose = Debug, Fatal = Error }

    public class KeFirmaLog
    {
        private readonly string version = "3.0.0 05/05/2021";
        private readonly string logPath;

        private KeFirmaLogLevels _logLevel;

        public KeFirmaLog() : this(KeFirmaLogLevels.Debug) { }

        public KeFirmaLog(KeFirmaLogLevels logLevel)
        {
            this._logLevel = logLevel;
            this.logPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\logs\";

            if ( !Directory.Exists(logPath) ) {
                Directory.CreateDirectory(logPath);
            }
            // The local date in yyyyMMdd form gives one log file per day, shared by all instances
            // built that day.
            logPath = logPath + DateTime.Now.ToString("yyyyMMdd") + " - kefirmaclient.txt";
            if ( !File.Exists(logPath) ) {
                // File.Create returns an open stream, and closing it at once releases the handle
                // so the append streams in WriteLog can open the file.
                File.Create(logPath).Close();
            }
        }

        /// <summary>
        /// _logLevel is left at its default of Error, so this instance writes only Error and Fatal
        /// messages.
        /// </summary>
        public KeFirmaLog(string documentId)
        {
            this.logPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\logs\";

            if ( !Directory.Exists(logPath) ) {
                Directory.CreateDirectory(logPath);
            }
            logPath = logPath + documentId + ".txt";
            if ( !File.Exists(logPath) ) {
                File.Create(logPath).Close();
            }
        }

        /// <summary>
        /// Labels are padded to seven characters so messages line up. Verbose and Fatal share
        /// values with Debug and Error, so they print those labels.
        /// </summary>
        private string getLogLevelLabel(KeFirmaLogLevels loglevel)
        {
            switch ( loglevel ) {
                case KeFirmaLogLevels.Error:
                    return "ERROR  ";

                case KeFirmaLogLevels.Warning:
                    return "WARNING";

                case KeFirmaLogLevels.Info:
                    return "INFO   ";

                case KeFirmaLogLevels.Debug:
                    return "DEBUG  ";
            }
            return "DEBUG  ";
        }

        public void WriteLog(KeFirmaLogLevels loglevel, string strMessage)
        {
            // For example, with the level set to Info (2), a Debug message (3) fails 2 >= 3 and is
            // dropped, while a Warning message (1) is written.
            if ( _logLevel >= loglevel ) {
                using ( var writer = new StreamWriter(new FileStream(logPath, FileMode.Append)) ) {
                    writer.WriteLine("{0}-{1}- {2}", System.DateTime.Now.ToString(), getLogLevelLabel(loglevel), strMessage);
                }
            }
        }

        public void WriteLog(KeFirmaLogLevels loglevel, string[] args)
        {
            if ( _logLevel >= loglevel ) {
                using ( var writer = new StreamWriter(new FileStream(logPath, FileMode.Append)) ) {
                    // Each array element goes on its own line, numbered from 0, all with the same
                    // timestamp format and label.
                    int i = 0;
                    foreach ( string s in args ) {
                        writer.WriteLine("{0}-{1}- #{2} {3} ", System.DateTime.Now.ToString(), getLogLevelLabel(loglevel), i, s);
                        i++;
                    }
                }
            }
        }

        public void DeleteLog()
        {
            // A later WriteLog recreates the file, because FileMode.Append creates a missing file.
            File.Delete(logPath);
        }
    }
}
