namespace CALLANOR.View
{
    /// <summary>The four 800x480 screens MainForm.TransformPage switches between; stored in Settings.ScreenIndex.</summary>
    public enum VIEW { HOME, QA, SETTINGS, OPC }
}
