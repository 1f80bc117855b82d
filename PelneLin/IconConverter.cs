/*
 * Subclasses AxHost only to reach its protected static converter, turning a System.Drawing image
 * into an OLE IPictureDisp object.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;

namespace PelneLin
{
	public class IconConverter : AxHost
	{
		private IconConverter()
			: base("59EE46BA-677D-4d20-BF10-8D8067CB8B33")
		{
		}
	
		public static object GetIPictureDispFromImage(Image image)
		{
			object p = AxHost.GetIPictureDispFromPicture(image);
			return p;
		}
	}
}
