// The images the program's views use; Resources.resx holds blank placeholders, as the original
// art is not in the repository.
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace SharpSerialDisplay.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("SharpSerialDisplay.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        private static Bitmap Get(string name)
        {
            return (Bitmap)ResourceManager.GetObject(name, CultureInfo.CurrentUICulture);
        }

        internal static Bitmap ble { get { return Get("ble"); } }
        internal static Bitmap ping_32x32 { get { return Get("ping_32x32"); } }
        internal static Bitmap capture { get { return Get("capture"); } }
        internal static Bitmap clipboard_32x32 { get { return Get("clipboard_32x32"); } }
        internal static Bitmap clear { get { return Get("clear"); } }
        internal static Bitmap save_32x32 { get { return Get("save_32x32"); } }
        internal static Bitmap copy_32x32 { get { return Get("copy_32x32"); } }
        internal static Bitmap reset { get { return Get("reset"); } }
        internal static Bitmap connector_32x32 { get { return Get("connector_32x32"); } }
        internal static Bitmap band_32x32 { get { return Get("band_32x32"); } }
        internal static Bitmap file_gcode { get { return Get("file_gcode"); } }
        internal static Bitmap help { get { return Get("help"); } }
    }
}
