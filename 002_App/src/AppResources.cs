using System.Drawing;
using System.IO;

namespace App
{
    /// <summary>
    /// Images embedded in the program. The logo is a blank placeholder image.
    /// </summary>
    public static class AppResources
    {
        /// <summary>
        /// Each call returns a new copy, so every picture box owns its own image.
        /// </summary>
        public static Bitmap LoadBitmap()
        {
            using (Stream stream = typeof(AppResources).Assembly.GetManifestResourceStream("App.Logo.png"))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
