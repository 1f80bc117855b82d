/*
 * Declares Win32 text-drawing, brush and clipping calls from gdi32 and user32, along with the
 * alignment and background-mode constants, the RECT and SIZE structs and the ETO option flags that
 * their parameters take. Callers pass raw device-context handles. RECT converts implicitly to and
 * from System.Drawing.Rectangle, so native rectangles such as the client area that SearchTextBox
 * reads with GetClientRect can be used directly in managed drawing.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PelneLin
{
    class GDI
    {
        /// <summary>
        /// SetTextAlign values are ORed together, one from each group (update mode, horizontal,
        /// vertical); the zero members are the defaults of their group.
        /// </summary>
        public const int TA_NOUPDATECP = 0;
        public const int TA_UPDATECP = 1;
        public const int TA_LEFT = 0;
        public const int TA_RIGHT = 2;
        public const int TA_CENTER = 6;
        public const int TA_TOP = 0;
        public const int TA_BOTTOM = 8;
        public const int TA_BASELINE = 24;
        public const int TA_RTLREADING = 256;
        /// <summary>
        /// 287 is 1 | 6 | 24 | 256, the union of every non-zero TA_ bit above, so ANDing a
        /// SetTextAlign result with it keeps only alignment bits.
        /// </summary>
        public const int TA_MASK = 287;
        /// <summary>
        /// Vertical-text alignments reuse the TA_ bit positions, for example VTA_LEFT shares 8 with
        /// TA_BOTTOM, so their meaning depends on the font's orientation.
        /// </summary>
        public const int VTA_BASELINE = 24;
        public const int VTA_LEFT = 8;
        public const int VTA_RIGHT = 0;
        public const int VTA_CENTER = 6;
        public const int VTA_BOTTOM = 2;
        public const int VTA_TOP = 0;

        /// <summary>
        /// Arguments for SetBkMode: TRANSPARENT leaves the background behind text untouched, OPAQUE
        /// fills it with the current background colour.
        /// </summary>
        public const int TRANSPARENT = 1;
        public const int OPAQUE = 2;

        [DllImport("gdi32.dll")]
        public static extern uint SetTextAlign(IntPtr hdc, uint fMode);

        /// <summary>
        /// Wide-character overload taking a rectangle and a per-character spacing array; cbCount is
        /// a count of UTF-16 characters, not bytes.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "ExtTextOutW")]
        public static extern bool ExtTextOut(IntPtr hdc, int X, int Y, uint fuOptions, [In] ref RECT lprc, [MarshalAs(UnmanagedType.LPWStr)] String lpString, uint cbCount, [In] int[] lpDx);

        /// <summary>
        /// Overload for passing IntPtr.Zero when there is no clipping or opaque rectangle and no
        /// spacing array.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "ExtTextOutW")]
        public static extern bool ExtTextOut(IntPtr hdc, int X, int Y, uint fuOptions, IntPtr optionalRect,
            [MarshalAs(UnmanagedType.LPWStr)] String lpString, uint cbCount, IntPtr optionalDX);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("gdi32.dll")]
        public static extern bool MoveToEx(IntPtr hdc, int X, int Y, IntPtr lpPoint);

        [DllImport("gdi32.dll")]
        public static extern uint SetTextColor(IntPtr hdc, uint crColor);

        [DllImport("gdi32.dll")]
        public static extern uint SetBkColor(IntPtr hdc, uint crColor);

        /// <summary>
        /// Despite its name, cbString is a character count; the measured extent comes back in
        /// lpSize in logical units.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "GetTextExtentPoint32W")]
        public static extern bool GetTextExtentPoint32(IntPtr hdc, [MarshalAs(UnmanagedType.LPWStr)] string lpString, int cbString,
            out SIZE lpSize);

        /// <summary>
        /// Fills with a brush handle; right and bottom edges of the rectangle are not painted.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int FillRect(IntPtr hDC, [In] ref RECT lprc, IntPtr hbr);

        [Serializable]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;

            public RECT(int left_, int top_, int right_, int bottom_)
            {
                left = left_;
                top = top_;
                right = right_;
                bottom = bottom_;
            }

            /// <summary>
            /// Width and Height go negative when right &lt; left or bottom &lt; top.
            /// </summary>
            public int Height
            {
                get { return bottom - top; }
            }

            public int Width
            {
                get { return right - left; }
            }

            public Size Size
            {
                get { return new Size(Width, Height); }
            }

            public Point Location
            {
                get { return new Point(left, top); }
            }

            /// <summary>
            /// Example: RECT(10, 20, 110, 70) gives a Rectangle at (10, 20) with width 100 and
            /// height 50.
            /// </summary>
            public Rectangle ToRectangle()
            {
                return Rectangle.FromLTRB(left, top, right, bottom);
            }

            public static RECT FromRectangle(Rectangle rectangle)
            {
                return new RECT(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom);
            }

            /// <summary>
            /// Shifts top by 13, Width by 26 and Height by 7 places and ORs each with its opposite
            /// shift so high bits wrap round, keeping the four fields from cancelling out in the
            /// XOR.
            /// </summary>
            public override int GetHashCode()
            {
                return left ^ ((top << 13) | (top >> 19))
                    ^ ((Width << 26) | (Width >> 6))
                    ^ ((Height << 7) | (Height >> 25));
            }

            /// <summary>
            /// Both implicit conversions go through the LTRB conversions above, so a RECT can be
            /// passed wherever a Rectangle is expected and the other way round.
            /// </summary>
            public static implicit operator Rectangle(RECT rect)
            {
                return rect.ToRectangle();
            }

            public static implicit operator RECT(Rectangle rect)
            {
                return FromRectangle(rect);
            }
        }

        /// <summary>
        /// Sequential layout keeps cx then cy as in the native SIZE filled by GetTextExtentPoint32.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SIZE
        {
            public int cx;                      // specifies the rectangle's width. 
            public int cy;                      // specifies the rectangle's height, in logical units. 

            public SIZE(int cx, int cy)
            {
                this.cx = cx;
                this.cy = cy;
            }
        }

        /// <summary>
        /// Option bits for the fuOptions argument of ExtTextOut, combined with OR.
        /// </summary>
        [Flags]
        public enum ETO : uint
        {
            ETO_CLIPPED = 0x0004,           // The string must fit within the specified rectangle. lpRect must be set when Options is set to this value.
            ETO_GLYPH_INDEX = 0x0010,           // 16-bit glyph indexing.
            ETO_IGNORELANGUAGE = 0x1000,           // Overrides complex script processing to achieve the effect of ETO_GLYPH_INDEX.
            ETO_NUMERICSLATIN = 0x0800,
            ETO_NUMERICSLOCAL = 0x0400,
            ETO_OPAQUE = 0x0002,           // The rectangle is filled with the current background color. 
            ETO_PDY = 0x2000,           // Indicates that the lpDx parameter is an array of X and Y values.
            ETO_RTLREADING = 0x0800
        }

        [DllImport("gdi32.dll")]
        public static extern int SetBkMode(IntPtr hdc, int iBkMode);

        /// <summary>
        /// Returns the previous batch limit; GDI calls queued in a batch are flushed together.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern uint GdiSetBatchLimit(uint dwLimit);

        /// <summary>
        /// Clip region handles come from CreateRectRgn and belong to the caller, who frees them
        /// with DeleteObject; selecting one into a device context copies it.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int ExtSelectClipRgn(IntPtr hdc, IntPtr hrgn, int fnMode);

        [DllImport("gdi32.dll")]
        public static extern int SelectClipRgn(IntPtr hdc, IntPtr hrgn);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);

        [DllImport("gdi32.dll")]
        public static extern int GetClipRgn(IntPtr hdc, IntPtr hrgn);

        /// <summary>
        /// crColor is a COLORREF laid out as 0x00BBGGRR; brushes made here need DeleteObject, while
        /// stock objects do not.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateSolidBrush(uint crColor);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);


        [DllImport("gdi32.dll")]
        public static extern IntPtr GetStockObject(int fnObject);

    }
}
