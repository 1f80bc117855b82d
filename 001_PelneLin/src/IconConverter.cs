using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace PelneLin
{
	/// <summary>
	/// Wraps a System.Drawing.Image into a class derived from AxHost
	/// </summary>
	public class IconConverter : AxHost
	{
        private IconConverter()
			: base("59EE46BA-677D-4d20-BF10-8D8067CB8B33") 
		{
		}
		
        /// <summary>
        /// Subclassing AxHost only serves to reach its protected GetIPictureDispFromPicture; the
        /// private constructor prevents instances.
        /// </summary>
        public static object GetIPictureDispFromImage(Image image) {
            return GetIPictureDispFromPicture(image);
        }
    }
}
