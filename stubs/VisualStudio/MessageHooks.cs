// Stand-in for Windows' message hooks off Windows (not user32): Mono's message loop runs no WH_GETMESSAGE hooks,
// so this filter hands each key message to the hooks that the native stand-in (stubs/native) keeps, drops the
// message when a hook turns it into WM_NULL, and delivers to their windows the messages the hooks post.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VisualStudioStandIn
{
	public class MessageHooks : IMessageFilter
	{
		[StructLayout(LayoutKind.Sequential)]
		struct MSG
		{
			public IntPtr hwnd;
			public int message;
			public IntPtr wParam, lParam;
			public uint time;
			public int x, y;
		}

		[DllImport("libessnative.so")]
		static extern int essnative_run_message_hooks(ref MSG msg, int modifiers);

		[DllImport("libessnative.so")]
		static extern int essnative_take_posted(out MSG msg);

		static bool installed;
		int modifiersDown;	// 1 Alt, 2 Control, 4 Shift, from the key messages seen, as Windows keeps key state

		public static void Install()
		{
			if (installed || Environment.OSVersion.Platform != PlatformID.Unix)
				return;
			installed = true;
			Application.AddMessageFilter(new MessageHooks());
		}

		public bool PreFilterMessage(ref Message m)
		{
			bool down = m.Msg == 0x100 || m.Msg == 0x104;	// WM_KEYDOWN, WM_SYSKEYDOWN
			if (!down && m.Msg != 0x101 && m.Msg != 0x105)	// WM_KEYUP, WM_SYSKEYUP
				return false;
			int key = (int)m.WParam, bit = key == 0x12 ? 1 : key == 0x11 ? 2 : key == 0x10 ? 4 : 0;
			modifiersDown = down ? modifiersDown | bit : modifiersDown & ~bit;
			if (!down)
				return false;
			Keys keys = Control.ModifierKeys;
			int modifiers = modifiersDown | ((keys & Keys.Alt) != 0 ? 1 : 0) | ((keys & Keys.Control) != 0 ? 2 : 0) | ((keys & Keys.Shift) != 0 ? 4 : 0);
			MSG msg = new MSG { hwnd = m.HWnd, message = m.Msg, wParam = m.WParam, lParam = m.LParam, time = (uint)Environment.TickCount };
			bool dropped = essnative_run_message_hooks(ref msg, modifiers) == 0;
			MSG posted;
			while (essnative_take_posted(out posted) != 0)
			{
				Control target = Control.FromHandle(posted.hwnd);
				if (target != null)
				{
					Message message = Message.Create(posted.hwnd, posted.message, posted.wParam, posted.lParam);
					target.WindowTarget.OnMessage(ref message);
				}
			}
			return dropped;
		}
	}
}
