using System;
using System.IO;
using MovieMaker.LogFactory.ITF;

namespace MovieMaker.LogFactory
{
    /// <summary>
    /// Appends each entry, with its time and type, to one log file.
    /// </summary>
    public class FileLog : ILog
    {
        private readonly string _LogFile;
        private readonly object _Lock = new object();

        public FileLog(string logFile)
        {
            _LogFile = logFile;
        }

        public void Log(LogType type, string message, Exception ex = null)
        {
            var entry = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{type}] {message}{Environment.NewLine}";
            if (ex != null)
            {
                entry += ex + Environment.NewLine;
            }

            // Keeps concurrent entries of this instance from interleaving. Other instances writing
            // the same file are not covered.
            lock (_Lock)
            {
                // Creates the file when it is missing, but its folder must exist.
                File.AppendAllText(_LogFile, entry);
            }
        }
    }
}
