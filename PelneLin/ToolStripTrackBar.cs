/*
 * Hosts a WinForms TrackBar inside a ToolStrip or StatusStrip. Its value and range pass straight
 * through to the inner TrackBar, and its ValueChanged event is re-raised from this item. The host
 * subscribes and unsubscribes the forwarding handler as the control is attached and detached.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing;

namespace PelneLin
{
	[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip), DesignerCategory("code")]
	class ToolStripTrackBar : ToolStripControlHost
	{
		public ToolStripTrackBar() : base(createContentControl())
		{}

		private static Control createContentControl() 
		{
			TrackBar trackBar = new TrackBar();
			// AutoSize is turned off because otherwise the TrackBar keeps its own height and
			// ignores the 16 pixels set below.
			trackBar.AutoSize = false;
			trackBar.Height = 16;
			trackBar.TickStyle = System.Windows.Forms.TickStyle.None;
			trackBar.Minimum = 0;
			trackBar.Maximum = 100;
			trackBar.Value = 0;

			return trackBar;
		}

		public TrackBar TrackBar { get { return Control as TrackBar; } }

		[DefaultValue(0)]
		public int Value
		{
			get { return TrackBar.Value; }
			set { TrackBar.Value = value; }
		}

		[DefaultValue(0)]
		public int Minimum
		{
			get { return TrackBar.Minimum; }
			set { TrackBar.Minimum = value; }
		}

		[DefaultValue(100)]
		public int Maximum
		{
			get { return TrackBar.Maximum; }
			set { TrackBar.Maximum = value; }
		}

		protected override void OnSubscribeControlEvents(Control control)
		{
			base.OnSubscribeControlEvents(control);
			((TrackBar)control).ValueChanged += new System.EventHandler(trackBarValueChanged);
		}

		protected override void OnUnsubscribeControlEvents(Control control)
		{
			base.OnUnsubscribeControlEvents(control);
			((TrackBar)control).ValueChanged -= new System.EventHandler(trackBarValueChanged);
		}

		void trackBarValueChanged(object sender, System.EventArgs e)
		{
			// The sender passed on is the inner TrackBar, not this ToolStrip item.
			if(ValueChanged != null)
				ValueChanged(sender, e);
		}

		public event System.EventHandler ValueChanged;

		protected override Size DefaultSize
		{
			get
			{
				return new Size(200, 16);
			}
		}

	}
}
