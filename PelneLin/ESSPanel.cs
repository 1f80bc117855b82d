/*
 * Draws a bordered panel whose background follows the search form's dark-mode flag. The
 * constructor turns on user painting, double buffering and a full repaint on resize, and OnPaint
 * fills the client area, then outlines it in gray.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PelneLin
{
    [System.ComponentModel.DesignerCategory("Code")]
    public class ESSPanel : Panel
    {
        public ESSPanel()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (var textBrush = new SolidBrush(SearchForm._isDark ? SearchForm._darkToolbarBG : SystemColors.Window))
            using (var pen = new Pen(Color.FromArgb(255, 160, 160, 160)))
            {
                e.Graphics.FillRectangle(textBrush, ClientRectangle);
                // Width and height minus one keep the right and bottom edges of the outline inside
                // the client area, because DrawRectangle's outline extends one pixel past the
                // given size.
                e.Graphics.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }
    }
}
