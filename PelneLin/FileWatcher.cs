/*
 * Extends FileSystemWatcher only to log the watched path on finalization.
 */
using System.IO;

using log4net;

namespace PelneLin
{
	class FileWatcher : FileSystemWatcher
	{
		/// <summary>
		/// Runs only when the garbage collector finalizes the object; Component.Dispose suppresses
		/// finalization, so a watcher disposed explicitly logs nothing.
		/// </summary>
		~FileWatcher()
		{
			ILog log = LogManager.GetLogger(this.GetType());
			log.Info("FileSystemWatcher for '" + this.Path + "' has been disposed.");
		}
	};
}
