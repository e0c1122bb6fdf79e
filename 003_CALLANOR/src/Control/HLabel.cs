// HLabel: a class the first commit uses but did not hold, written from its callers (only Label members are used).
using System.Windows.Forms;

namespace CALLANOR.Control
{
    public class HLabel : Label
    {
    }
}
