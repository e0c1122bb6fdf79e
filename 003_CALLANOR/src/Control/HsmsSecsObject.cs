// HsmsSecsObject, Secs4Loger, MessageEventArgs: classes the first commit uses but did not hold,
// written from their callers (MainForm, SettingsView).
using System;
using System.Net;
using Secs4Net;

namespace CALLANOR.Control
{
    public class MessageEventArgs : EventArgs
    {
        public SecsMessage secsmsg;
    }

    /// <summary>The logger handed to the HSMS link: it raises an event for each SECS message in and out.</summary>
    public class Secs4Loger
    {
        public event EventHandler<MessageEventArgs> MessageInEvent;
        public event EventHandler<MessageEventArgs> MessageOutEvent;
    }

    /// <summary>
    /// The HSMS (SECS over TCP) link. No HSMS transport is part of this build (Secs4Net is a
    /// stand-in here), so Connect and SendSMLMessage report through AppendLog that there is no
    /// link, and Connected stays false.
    /// </summary>
    public class HsmsSecsObject : IDisposable
    {
        public SerialComObject.LogDelegate AppendLog;
        public event EventHandler OnConnectEvent;
        public bool Connected { get; private set; }
        public IPEndPoint DeviceAddress { get; private set; }
        /// <summary>A link would report each message in and out to the logger's events.</summary>
        public HsmsSecsObject(Secs4Loger logger)
        {
        }

        public void Connect(IPAddress ip, int port, bool isActive)
        {
            DeviceAddress = new IPEndPoint(ip, port);
            AppendLog?.Invoke(LOGTYPE.ERROR, DIRECTION.NONE, "HSMS " + (isActive ? "connect to " : "listen on ") + DeviceAddress + ": no HSMS transport in this build.");
        }

        public void Disconnect()
        {
            Connected = false;
        }

        public void SendSMLMessage(SecsMessage message)
        {
            AppendLog?.Invoke(LOGTYPE.ERROR, DIRECTION.NONE, "HSMS not connected: " + message + " not sent.");
        }

        public void Dispose()
        {
            Disconnect();
        }
    }
}
