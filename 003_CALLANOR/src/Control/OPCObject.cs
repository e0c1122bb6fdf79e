// OPCObject: a class the first commit uses but did not hold, written from its callers (MainForm, OPCView).
namespace CALLANOR.Control
{
    /// <summary>
    /// The OPC UA server of the OPC view. No OPC UA stack is served here, so InitOPC reports it
    /// disabled, Start fails and writeVariable does nothing and returns false.
    /// </summary>
    public class OPCObject
    {
        /// <summary>Called when an OPC client writes a variable: its name (as given to writeVariable) and new value.</summary>
        public delegate void ChangedValueDelegate(string name, string value);
        public ChangedValueDelegate ChangedValueCallback;
        public bool IsEnableUse { get; private set; }
        public bool IsStarted { get; private set; }
        public string Version { get; private set; } = "";

        public bool InitOPC()
        {
            IsEnableUse = false;
            return IsEnableUse;
        }

        public bool Start(string userName, string userPassword, int port)
        {
            return false;
        }

        public void StopServer()
        {
            IsStarted = false;
        }

        public bool writeVariable(string name, string value)
        {
            return false;
        }
    }
}
