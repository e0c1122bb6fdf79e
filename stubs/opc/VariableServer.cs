// Stand-in for the OPC UA server stack CALLANOR's OPCObject would run (OPC Foundation's UA .NET
// stack, not served here): a server holding named, typed variables on a TCP port, with a user name
// and password. It speaks plain text lines, not the UA binary protocol; a client (opcclient.py, a
// test) sends, one command a line:
//   LOGIN user password   -> OK | ERROR BadUserAccessDenied   (needed before the others)
//   BROWSE                -> VARIABLES name name ...
//   READ name             -> VALUE name value | ERROR BadNodeIdUnknown
//   WRITE name value      -> OK | ERROR BadNodeIdUnknown | ERROR BadTypeMismatch
// A client's write raises VariableWritten (on the client's thread).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace OpcStandIn
{
    public sealed class VariableServer : IDisposable
    {
        public const string Version = "OPC stand-in 1.0 (plain text, not UA binary)";
        public event Action<string, string> VariableWritten;
        readonly string userName, password;
        readonly Dictionary<string, object> variables = new Dictionary<string, object>();
        TcpListener listener;

        public VariableServer(string userName, string password)
        {
            this.userName = userName; this.password = password;
        }

        public void AddVariable(string name, object value)
        {
            lock (variables) variables[name] = value;
        }

        /// <summary>The server's own write (no event); false for an unknown name or a value of the wrong type.</summary>
        public bool Write(string name, string value)
        {
            lock (variables)
            {
                if (!variables.TryGetValue(name, out object old)) return false;
                try { variables[name] = Convert.ChangeType(value, old.GetType(), System.Globalization.CultureInfo.InvariantCulture); }
                catch (Exception) { return false; }
                return true;
            }
        }

        public string Read(string name)
        {
            lock (variables) return variables.TryGetValue(name, out object value) ? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) : null;
        }

        /// <summary>Listens on every address of this machine; throws if the port is taken.</summary>
        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            new Thread(() =>
            {
                try { while (true) { TcpClient client = listener.AcceptTcpClient(); new Thread(() => Serve(client)) { IsBackground = true }.Start(); } }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (StreamReader reader = new StreamReader(client.GetStream()))
            using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" })
            {
                bool loggedIn = false;
                try
                {
                    for (string line; (line = reader.ReadLine()) != null;)
                    {
                        string[] words = line.Trim().Split(new[] { ' ' }, 3);
                        string command = words[0].ToUpperInvariant();
                        if (command == "LOGIN")
                        {
                            loggedIn = words.Length == 3 && words[1] == userName && words[2] == password;
                            writer.WriteLine(loggedIn ? "OK" : "ERROR BadUserAccessDenied");
                        }
                        else if (!loggedIn) writer.WriteLine("ERROR BadUserAccessDenied");
                        else if (command == "BROWSE")
                            lock (variables) writer.WriteLine("VARIABLES " + string.Join(" ", variables.Keys));
                        else if (command == "READ" && words.Length == 2)
                        {
                            string value = Read(words[1]);
                            writer.WriteLine(value == null ? "ERROR BadNodeIdUnknown" : "VALUE " + words[1] + " " + value);
                        }
                        else if (command == "WRITE" && words.Length == 3)
                        {
                            bool known = Read(words[1]) != null, written = known && Write(words[1], words[2]);
                            writer.WriteLine(written ? "OK" : known ? "ERROR BadTypeMismatch" : "ERROR BadNodeIdUnknown");
                            if (written) VariableWritten?.Invoke(words[1], Read(words[1]));
                        }
                        else writer.WriteLine("ERROR BadRequestNotAllowed");
                    }
                }
                catch (IOException) { }
            }
        }

        public void Stop()
        {
            listener?.Stop();
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
