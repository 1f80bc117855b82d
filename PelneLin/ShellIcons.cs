/*
 * Fetches the small shell icon for a file name's type and returns a managed copy that the caller
 * owns. It returns null when the shell gives no icon or when the native calls are unavailable.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PelneLin
{
    // The shell's small icon for a file name's type.
    static class ShellIcons
    {
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        public static Icon getAssociatedIcon(string pathname)
        {
            try
            {
                __Shell32.__SHFILEINFO info = new __Shell32.__SHFILEINFO();
                // SHGFI_USEFILEATTRIBUTES together with the normal-file attribute makes the shell
                // judge by the name alone, so the path need not exist.
                IntPtr found = __Shell32.SHGetFileInfo(pathname, __Shell32.FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info),
                    __Shell32.SHGFI_ICON | __Shell32.SHGFI_SMALLICON | __Shell32.SHGFI_USEFILEATTRIBUTES);
                if (found == IntPtr.Zero || info.hIcon == IntPtr.Zero)
                    return null;
                // FromHandle does not own the native handle, but the clone does, so the native
                // icon can be destroyed straight away without leaking it.
                Icon icon = (Icon)Icon.FromHandle(info.hIcon).Clone();
                DestroyIcon(info.hIcon);
                return icon;
            }
            catch (DllNotFoundException)
            {
                // A missing native library or entry point gives no icon instead of an exception.
                return null;
            }
            catch (EntryPointNotFoundException)
            {
                return null;
            }
        }
    }
}
