using System;
using System.IO;

namespace SolmeriaOpLock
{
	// Folder operations for the index manager: each returns null, or the reason it failed.
	public static class EOUtils
	{
		/// <summary>
		/// Recursive: the folder's files and subfolders go too. Any exception becomes its message.
		/// </summary>
		public static string DeleteDirectory(IntPtr owner, string pathname)
		{
			try
			{
				Directory.Delete(pathname, true);
				return null;
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		// Moves the folder into destinationParent, keeping its name.
		public static string MoveDirectory(IntPtr owner, string pathname, string destinationParent)
		{
			try
			{
				// The folder's own name comes from Path.GetFileName, so pathname must not end in a
				// separator.
				Directory.Move(pathname, Path.Combine(destinationParent, Path.GetFileName(pathname)));
				return null;
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}
	}
}
