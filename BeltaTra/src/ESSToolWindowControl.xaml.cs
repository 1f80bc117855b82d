/*
 * Hosts content supplied by the package: the child is built in the constructor, and the package's
 * second setup step runs on Loaded with the parent pane's frame.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.VisualStudio.Shell.Interop;

namespace BeltaTra
{
    public partial class ESSToolWindowControl : UserControl
	{
		ESSWpfToolWindow _parentPane = null;
		
		public ESSToolWindowControl(ESSWpfToolWindow parentPane)
		{
			_parentPane = parentPane;
            InitializeComponent();
			host.Child = PelneLinPackage.Instance.onToolWindowCreate1();
            Loaded += ESSToolWindowControl_Loaded;
		}

        void ESSToolWindowControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs after construction, so the first step has always completed.
            PelneLinPackage.Instance.onToolWindowCreate2((IVsWindowFrame)_parentPane.Frame);
        }
    }
}
