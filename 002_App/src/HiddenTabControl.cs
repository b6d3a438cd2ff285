using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Tab control without visible tab headers; the code switches its pages by SelectedIndex.
    /// </summary>
    public class HiddenTabControl : TabControl
    {
        public HiddenTabControl()
        {
            // Fixed headers of zero width and one pixel height leave nothing to click or see.
            SizeMode = TabSizeMode.Fixed;
            ItemSize = new Size(0, 1);
        }
    }
}
