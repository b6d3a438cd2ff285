/*
 * Draws two silver vertical lines on the splitter's edges, inset 5 pixels at the top and bottom,
 * and redraws on resize so the lines follow the height.
 */
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    public class GuidedSplitContainer : SplitContainer
    {
        public GuidedSplitContainer()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var y1 = 5;
            var y2 = Height - 5;
            var x = SplitterDistance;
            // This is the splitter's last pixel column; a distance of 200 and a width of 4 put the
            // lines at 200 and 203.
            var x2 = x + SplitterWidth - 1;

            e.Graphics.DrawLine(Pens.Silver, x, y1, x, y2);
            e.Graphics.DrawLine(Pens.Silver, x2, y1, x2, y2);
        }
    }
}
