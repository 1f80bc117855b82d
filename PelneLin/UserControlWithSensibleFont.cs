/*
 * Base user control that uses Tahoma 9 when ClearType smoothing (type 2) is active, and MS Shell
 * Dlg 8.25 otherwise.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PelneLin
{
	public class UserControlWithSensibleFont : UserControl
	{
		public UserControlWithSensibleFont()
		{
			Font = (SystemInformation.FontSmoothingType == 2 ? 
			        new Font("Tahoma", 9) :
			        new Font("MS Shell Dlg", 8.25f));
		}
	}
}
