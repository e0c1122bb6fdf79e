using System;
using System.Collections.Generic;
using OpcStandIn;

namespace CALLANOR.Control
{
    /// <summary>
    /// The OPC view's server: the live and recipe values as Int32 variables, under the names the
    /// views write them with, for clients that log in with the user and password given to Start.
    /// The values are kept while the server is stopped, so a start publishes the current ones.
    /// </summary>
    public class OPCObject
    {
        /// <summary>Called when an OPC client writes a variable: its name (as given to writeVariable) and new value.</summary>
        public delegate void ChangedValueDelegate(string name, string value);
        public ChangedValueDelegate ChangedValueCallback;
        public bool IsEnableUse { get; private set; }
        public bool IsStarted { get; private set; }
        public string Version { get; private set; } = "";
        static readonly string[] Names = { "AmpUnit", "Channel", "Frequency1", "TC6", "Frequency2", "Power1", "Power2", "BathTemperature",
            "TC1", "TC2", "DisplayFlag", "ProcessTime", "DesiredPower", "DesiredTemp", "MinTemp", "MaxTemp" };
        readonly Dictionary<string, int> values = new Dictionary<string, int>();
        VariableServer server;

        public bool InitOPC()
        {
            foreach (string name in Names) values[name] = 0;
            Version = VariableServer.Version;
            IsEnableUse = true;
            return IsEnableUse;
        }

        public bool Start(string userName, string userPassword, int port)
        {
            VariableServer started = new VariableServer(userName, userPassword);
            lock (values)
                foreach (KeyValuePair<string, int> value in values) started.AddVariable(value.Key, value.Value);
            started.VariableWritten += (name, value) =>
            {
                lock (values) values[name] = int.Parse(value);
                ChangedValueCallback?.Invoke(name, value);
            };
            try
            {
                started.Start(port);
            }
            catch (Exception)
            {
                return false;
            }
            server = started;
            IsStarted = true;
            return true;
        }

        public void StopServer()
        {
            server?.Stop();
            server = null;
            IsStarted = false;
        }

        /// <summary>False (the value kept for the next start) while stopped; false for an unknown name or a non-number.</summary>
        public bool writeVariable(string name, string value)
        {
            lock (values)
            {
                if (!values.ContainsKey(name) || !int.TryParse(value, out int number)) return false;
                values[name] = number;
            }
            return IsStarted && server.Write(name, value);
        }
    }
}
