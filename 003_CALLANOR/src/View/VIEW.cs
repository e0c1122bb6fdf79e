// VIEW: a type the first commit uses but did not hold, written from its callers.
namespace CALLANOR.View
{
    /// <summary>The four 800x480 screens MainForm.TransformPage switches between; stored in Settings.ScreenIndex.</summary>
    public enum VIEW { HOME, QA, SETTINGS, OPC }
}
