using System.Windows.Forms;

namespace CALLANOR.Control
{
    public class HLabel : Label
    {
    }
}
