global using ThemeSupport = PelneLin.Misc;

using System;
using System.IO;
using System.Threading;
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
	}
}
