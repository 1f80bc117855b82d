using System;
using System.IO;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Filter;
using log4net.Layout;

namespace PelneLin {
    /// <summary>
    /// Keeps roughly the last maxMessages log events in memory and, once SetLogFile has been
    /// called, also appends each one to a file.
    /// </summary>
    class ESSLogger : MemoryAppender {
        // Keep this many log messages in memory (max).
        private static int maxMessages = 1000;

        // When this is set, every time a log message is sent, it gets appended to the log file.
        private static String logFilename = null;
        private static StreamWriter logWriter = null;

        public static void SetLogFile(String logFilename) {
            ESSLogger.logFilename = logFilename;
            logWriter = File.AppendText(ESSLogger.logFilename);
        }

        protected override void Append(LoggingEvent loggingEvent) {
            // The oldest events are dropped first, before the new one is stored.
            if (m_eventsList.Count > maxMessages)
                m_eventsList.RemoveRange(0, m_eventsList.Count - maxMessages);
            base.Append(loggingEvent);
            if (logWriter != null) {
                logWriter.Write(loggingEvent.RenderedMessage + zz237z.zz1af4zz("Aw.."));
                // Flushing after every message keeps the file current even if the process ends
                // abruptly.
                logWriter.Flush();
            }
        }
    }

    // This exception is used to flag that the user has been informed why the index stopped.
    public class ESSIndexException : Exception {
        public bool _userInformed = false;

        public ESSIndexException() {
        }
    }
}
