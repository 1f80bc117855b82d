/*
 * Static column indexes for the folder, file, line and hit columns of the results list view.
 */
using System.Windows.Forms;

namespace PelneLin
{
    public class Cols
    {
        public Cols()
        { }

        public static int FOLDER = 0;
        public static int FILE = 1;
        public static int LINE = 2;
        public static int HIT = 3;
    }
}
