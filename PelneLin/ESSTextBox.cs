using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelneLin
{
	/////////////////////////////////////////////////////////////////////////////////////////
	// ESSTextBox
	//
	// Description:
	//   The search box: its text is coloured by the kind of query part under it.
	/////////////////////////////////////////////////////////////////////////////////////////
	public class ESSTextBox : TextBox
	{
		private SearchForm searchForm;
		private ESSToolStripTextBox host;

		public ESSTextBox()
		{
			// The hosting panel draws the border, and setToolStrip leaves room for it around this
			// box.
			BorderStyle = BorderStyle.None;
		}

		public void SetRelations(SearchForm searchForm, ESSToolStripTextBox host)
		{
			this.searchForm = searchForm;
			this.host = host;
		}

		// A box holds one colour: that of a query when the text holds one, grey when it is all filters.
		public void Colourise()
		{
			bool hasQuery = false;
			bool hasParts = false;
			// Until SetRelations has run, the box keeps the plain text colour.
			if (searchForm != null)
				foreach (ESSQueryPart part in SearchForm._getQueryParts(Text))
				{
					hasParts = true;
					hasQuery |= part.type == ESSQueryPartType.QP_QUERY;
				}
			Color text = SearchForm._isDark ? SearchForm._darkToolbarFG : SystemColors.WindowText;
			// Only filters gives grey. Empty text has no parts and any query keeps the normal
			// colour.
			ForeColor = hasParts && !hasQuery ? SearchForm._greyText : text;
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////////
	// ESSToolStripTextBox
	//
	// Description:
	//   Hosts the search box, in a bordered panel, on the tool strip.
	/////////////////////////////////////////////////////////////////////////////////////////
	public class ESSToolStripTextBox : ToolStripControlHost
	{
		public ESSToolStripTextBox()
			: base(new ESSPanel())
		{
			// The TextBox property reads Controls[0], so this box must stay the panel's first
			// control.
			Panel.Controls.Add(new ESSTextBox());
			AutoSize = false;
			Size = new Size(200, 22);
		}

		public ESSPanel Panel
		{
			get { return (ESSPanel)Control; }
		}

		public ESSTextBox TextBox
		{
			get { return (ESSTextBox)Panel.Controls[0]; }
		}

		// Fits the box, inside its border, to the host's width and the tool strip's height.
		public void setToolStrip(ToolStrip toolStrip, int dpi)
		{
			// Border is 1 pixel at 96 dpi and 2 at 192; integer division gives 1 at 144.
			int border = Math.Max(1, dpi / 96);
			// For example, PreferredHeight 20 at 96 dpi gives 20 + 2*1 + 2 = 24.
			int height = TextBox.PreferredHeight + 2 * border + 2;
			Size = new Size(Width, Math.Min(height, Math.Max(toolStrip.Height - 2, height)));
			// The box is inset by the border plus 2 pixels and centred vertically.
			TextBox.Location = new Point(border + 2, (Height - TextBox.Height) / 2);
			// Max(0) keeps the width non-negative when the host is narrower than border and
			// padding.
			TextBox.Width = Math.Max(0, Width - 2 * border - 4);
		}
	}
}
