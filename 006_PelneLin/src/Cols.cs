/*
 * Column index constants for the folder, file, line and hit columns.
 */
namespace PelneLin
{
	public class Cols
	{
		public static int FOLDER = 0;
		public static int FILE = 1;
		public static int LINE = 2;
		public static int HIT = 3;

		public Cols()
		{
		}
	}
}
