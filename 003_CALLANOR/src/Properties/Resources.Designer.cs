// Resources: the strongly-typed access to Resources.resx (blank placeholder images).
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace CALLANOR.Properties
{
    internal class Resources
    {
        static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new ResourceManager("CALLANOR.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap backward { get { return (Bitmap)ResourceManager.GetObject("backward", Culture); } }
        internal static Bitmap clean { get { return (Bitmap)ResourceManager.GetObject("clean", Culture); } }
        internal static Bitmap exit_25x25 { get { return (Bitmap)ResourceManager.GetObject("exit_25x25", Culture); } }
        internal static Bitmap first { get { return (Bitmap)ResourceManager.GetObject("first", Culture); } }
        internal static Bitmap forward { get { return (Bitmap)ResourceManager.GetObject("forward", Culture); } }
        internal static Bitmap hex_off { get { return (Bitmap)ResourceManager.GetObject("hex_off", Culture); } }
        internal static Bitmap hex_on { get { return (Bitmap)ResourceManager.GetObject("hex_on", Culture); } }
        internal static Bitmap home_25x25 { get { return (Bitmap)ResourceManager.GetObject("home_25x25", Culture); } }
        internal static Bitmap last { get { return (Bitmap)ResourceManager.GetObject("last", Culture); } }
        internal static Bitmap open_25x25 { get { return (Bitmap)ResourceManager.GetObject("open_25x25", Culture); } }
        internal static Bitmap pct { get { return (Bitmap)ResourceManager.GetObject("pct", Culture); } }
        internal static Bitmap save_25x25 { get { return (Bitmap)ResourceManager.GetObject("save_25x25", Culture); } }
        internal static Bitmap saveas_25x25 { get { return (Bitmap)ResourceManager.GetObject("saveas_25x25", Culture); } }
        internal static Bitmap timer_off { get { return (Bitmap)ResourceManager.GetObject("timer_off", Culture); } }
        internal static Bitmap timer_on { get { return (Bitmap)ResourceManager.GetObject("timer_on", Culture); } }
        internal static Bitmap update_25x25 { get { return (Bitmap)ResourceManager.GetObject("update_25x25", Culture); } }
    }
}
