using System.Drawing;
using System.Windows.Forms;

namespace PelneLin
{
    public class FormWithSensibleFont : Form
    {
        /// <summary>
        /// Runs before derived constructors, so their controls inherit this font unless set.
        /// </summary>
        public FormWithSensibleFont()
        {
            // Use a slightly larger dialog font when ClearType font smoothing is active.
            Font = SystemInformation.FontSmoothingType == 2 ?
                new Font("Microsoft Sans Serif", 9.0f) :
                new Font("Microsoft Sans Serif", 8.25f);
        }
    }
}
