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

		// Off Windows a closed form left to Mono's finalizer ends the process, so the dialog and the forms it
		// owned (its message boxes) are released here, on the UI thread; their fields stay readable.
		public static DialogResult lShowDialog(Form form)
		{
			DialogResult result = form.ShowDialog();
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				foreach (Form owned in form.OwnedForms) owned.Dispose();
				form.Dispose();
			}
			return result;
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

		// A colour as a Windows COLORREF (0x00BBGGRR).
		public static uint lColorRef(Color colour)
		{
			return (uint)ColorTranslator.ToWin32(colour);
		}

		// The pathname, its leading folders replaced by "...", to fit width pixels.
		public static string lEllipsisPath(string pathname, int width, Graphics graphics, Font font)
		{
			string shown = pathname;
			int cut = 0;
			while (TextRenderer.MeasureText(graphics, shown, font).Width > width)
			{
				int next = pathname.IndexOfAny(new char[] { '\\', '/' }, cut + 1);
				if (next < 0) break;
				cut = next;
				shown = "..." + pathname.Substring(cut);
			}
			return shown;
		}

		// Per-monitor DPI is a Windows feature. Mono does not scale windows by DPI, so off Windows each window
		// lays itself out at its own DPI, as a per-monitor aware window does.
		public static bool lIsPerMonitorDpiAware()
		{
			return Environment.OSVersion.Platform == PlatformID.Unix;
		}

		// The DPI of the window's monitor, where the system can tell it.
		public static bool lGetWindowDpi(IntPtr hwnd, ref int dpi)
		{
			try
			{
				using (Graphics graphics = Graphics.FromHwnd(hwnd))
					dpi = (int)graphics.DpiX;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		// The product and runtime, for crash reports.
		public static string lVersionDescription()
		{
			return Const.messageCaption + " " + typeof(Misc).Assembly.GetName().Version + ", " + Environment.OSVersion + ", CLR " + Environment.Version;
		}

		// The text of a crash report: the exception, its stack and the stack that led to it.
		public static string lExceptionReport(Form form, string threadName, Exception e, System.Diagnostics.StackTrace parentStack, string version)
		{
			StringBuilder report = new StringBuilder();
			report.Append(version).Append("\r\n");
			report.Append("Thread: ").Append(threadName).Append("\r\n\r\n");
			report.Append(e.ToString()).Append("\r\n\r\n");
			report.Append("Called from:\r\n").Append(parentStack);
			return report.ToString();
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
