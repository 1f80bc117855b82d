/*
 * A FileSystemWatcher that logs, when finalized, the path it stopped watching.
 */
using System.Windows.Forms;
using System.IO;
using log4net;

namespace PelneLin
{
	class ClusionWatcher : FileSystemWatcher
	{
		~ClusionWatcher()
		{
			ILog log = LogManager.GetLogger(GetType());
			log.Info("Cease watching '" + Path + "'");
		}

		public ClusionWatcher()
		{
		}
	}
}
