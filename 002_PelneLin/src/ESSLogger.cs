using System.IO;
using log4net.Core;
using log4net.Appender;

namespace PelneLin
{
	class ESSLogger : MemoryAppender
	{
		private static int _miRetainLogEvents = 1000;
		private static string _mzFilename = null;
		private static StreamWriter _mosw = null;

		public static void AddFileAppender(string logFilename)
		{
			_mzFilename = logFilename;

			// Write logfile updates immediately so they are not lost in the event of a crash
			_mosw = File.AppendText(_mzFilename);
		}

		/// <summary>
		/// Keep only the most recent _miRetainLogEvents messages.
		/// </summary>
		protected override void Append(LoggingEvent loggingEvent)
		{
			// Trimming happens before the append, so the list can hold up to _miRetainLogEvents +
			// 1 events, e.g. 1001.
			if (m_eventsList.Count > _miRetainLogEvents)
			{
				m_eventsList.RemoveRange(0 , m_eventsList.Count - _miRetainLogEvents);
			}

			base.Append(loggingEvent);
			// Nothing reaches the file until AddFileAppender has run. Each message ends with "\n",
			// not Environment.NewLine.
			if (_mosw != null)
			{
				_mosw.Write(loggingEvent.RenderedMessage + "\n");
				_mosw.Flush();
			}
		}
	}
}
