global using ThemeSupport = PelneLin.Misc;

using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using log4net;
using log4net.Core;
using System.Windows.Forms;

namespace PelneLin
{
	/////////////////////////////////////////////////////////////////////////////////////////
	// Misc
	//
	// Description:
	//   Helpers shared by the settings class and the dialogs.
	/////////////////////////////////////////////////////////////////////////////////////////
	internal class Misc
	{
		private Misc()
		{
		}

		// A solution or index pathname in the form used as a settings key.
		public static string lpathname_x(string pathname)
		{
			try
			{
				pathname = Path.GetFullPath(pathname);
			}
			catch (Exception)
			{
			}
			return pathname.TrimEnd('\\', '/').ToLowerInvariant();
		}

		// Whether the folder exists, giving up after timeoutMs (network paths can hang).
		public static bool lPathExists(string pathname, int timeoutMs)
		{
			bool exists = false;
			Thread check = new Thread(() => exists = Directory.Exists(pathname));
			check.IsBackground = true;
			check.Start();
			return check.Join(timeoutMs) && exists;
		}

		public static DialogResult lShowDialog(Form form)
		{
			return form.ShowDialog();
		}

		public static void paintBackground(object sender, PaintEventArgs e)
		{
			e.Graphics.Clear(((Control)sender).BackColor);
		}

		// A soft shadow along the right and bottom edges of a picture.
		public static void drawTranslucentEdge(object sender, PaintEventArgs e)
		{
			Rectangle r = ((Control)sender).ClientRectangle;
			using (Pen pen = new Pen(Color.FromArgb(64, Color.Black)))
			{
				e.Graphics.DrawLine(pen, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
				e.Graphics.DrawLine(pen, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
			}
		}

		// The messages the in-memory log holds, oldest first.
		public static string logText()
		{
			StringBuilder text = new StringBuilder();
			foreach (log4net.Appender.IAppender appender in LogManager.GetRepository().GetAppenders())
				if (appender is ESSLogger)
					foreach (LoggingEvent loggingEvent in ((ESSLogger)appender).GetEvents())
						text.Append(loggingEvent.TimeStamp.ToString("HH:mm:ss ")).Append(loggingEvent.RenderedMessage).Append("\r\n");
			return text.ToString();
		}
	}
}
