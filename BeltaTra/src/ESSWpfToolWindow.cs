/*
 * Tool window pane, identified by its GUID, whose control receives the pane itself to reach its
 * frame later.
 */
using System;
using System.Windows.Controls;
using Microsoft.VisualStudio.Shell;
using System.Runtime.InteropServices;

namespace BeltaTra
{
	[Guid("A644F6EF-D0A3-464A-B93A-FBC14D3960A6")]
	public class ESSWpfToolWindow : ToolWindowPane
	{
		public ESSWpfToolWindow() : base(null)
		{
			this.Caption = "Solmeria Source Search";
			this.Content = new ESSToolWindowControl(this);
		}
	}
}
