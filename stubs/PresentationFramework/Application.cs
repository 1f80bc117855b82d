// Stand-in for WPF's System.Windows.Application (not WPF): there is no WPF application outside Visual Studio.
namespace System.Windows
{
	public class Application : System.Windows.Threading.DispatcherObject
	{
		public static Application Current { get { return null; } }
	}
}
