using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Forms;
using ESSInterfaces;
using log4net;

namespace PelneLin
{
    internal class DoubleBufferedListView : ListView
    {
        /// <summary>
        /// Call after construction so that repopulating many items repaints without flicker.
        /// </summary>
        public void EnableDoubleBuffering()
        {
            // this derived class gives access to the protected member.
            DoubleBuffered = true;
        }
    }
}
