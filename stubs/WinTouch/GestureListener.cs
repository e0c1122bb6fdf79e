// Stand-in for the Alteridem.WinTouch library (not served by any package registry here):
// only the members GraphViewControl calls. Windows touch gestures (WM_GESTURE) do not exist
// on this machine, so the listener never raises Pan or Zoom.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alteridem.WinTouch
{
    public class GestureEventArgs : EventArgs
    {
        public Point Location { get; set; }
        public bool Begin { get; set; }
    }

    public class PanEventArgs : GestureEventArgs { }

    public class ZoomEventArgs : GestureEventArgs
    {
        public double PercentChange { get; set; }
    }

    public class GestureListener : NativeWindow
    {
        public event EventHandler<PanEventArgs> Pan;
        public event EventHandler<ZoomEventArgs> Zoom;

        public GestureListener(Control parent) { }
    }
}
