using System;
using System.Windows.Forms;

namespace CALLANOR.Control
{
    /// <summary>
    /// An HRadio that toggles on each press and raises OnChangeCheckStatus then. As in HRadio,
    /// setting Checked in code raises no event.
    /// </summary>
    public class HCheckBox : HRadio
    {
        public new event SimpleEvent OnChangeCheckStatus;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Checked = !Checked;
            OnChangeCheckStatus?.Invoke(this, EventArgs.Empty);
        }
    }
}
