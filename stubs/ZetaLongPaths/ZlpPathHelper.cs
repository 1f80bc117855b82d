// Stand-in for the ZetaLongPaths library (not served by NuGet): only the three ZlpPathHelper
// members PelneLin calls, splitting the stored paths on '\' (and '/').
using System;

namespace ZetaLongPaths
{
	public static class ZlpPathHelper
	{
		private static int lastSeparator(string filePath)
		{
			if (filePath == null) throw new ArgumentNullException("filePath");
			return filePath.LastIndexOfAny(new char[] { '\\', '/' });
		}

		public static string GetDirectoryPathNameFromFilePath(string filePath)
		{
			int sep = lastSeparator(filePath);
			return sep < 0 ? "" : filePath.Substring(0, sep);
		}

		public static string GetFileNameFromFilePath(string filePath)
		{
			return filePath.Substring(lastSeparator(filePath) + 1);
		}

		public static string GetExtension(string filePath)
		{
			string name = GetFileNameFromFilePath(filePath);
			int dot = name.LastIndexOf('.');
			return dot < 0 ? "" : name.Substring(dot);
		}
	}
}
