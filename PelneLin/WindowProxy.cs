/*
 * Wraps a native window handle so it can be passed where WinForms expects an IWin32Window.
 */
using System;
using System.Windows.Forms;

namespace PelneLin
{
	public class WindowProxy : IWin32Window
	{
		private IntPtr hwnd;
		
		public WindowProxy(IntPtr handle)
		{
			hwnd = handle;
		}
		
		public IntPtr Handle
		{
		    get { return hwnd; }
		}
	}
}
