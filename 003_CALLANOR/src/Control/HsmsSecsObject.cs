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
    public class Secs4Loger : ISecsGemLogger
    {
        public event EventHandler<MessageEventArgs> MessageInEvent;
        public event EventHandler<MessageEventArgs> MessageOutEvent;
        /// <summary>Where the link's own notes and errors go (HsmsSecsObject passes its AppendLog).</summary>
        public SerialComObject.LogDelegate AppendLog;

        public void MessageIn(SecsMessage msg, int systembyte) { MessageInEvent?.Invoke(this, new MessageEventArgs { secsmsg = msg }); }
        public void MessageOut(SecsMessage msg, int systembyte) { MessageOutEvent?.Invoke(this, new MessageEventArgs { secsmsg = msg }); }
        public void Info(string msg) { AppendLog?.Invoke(LOGTYPE.INFO, DIRECTION.NONE, msg); }
        public void Error(string msg, Exception ex = null) { AppendLog?.Invoke(LOGTYPE.ERROR, DIRECTION.NONE, msg); }
    }

    /// <summary>
    /// The HSMS (SECS over TCP) link, a Secs4Net SecsGem. OnConnectEvent is raised when a host
    /// selects the link and when a selected link is lost; messages in and out reach the logger.
    /// Primaries from the host are logged and not answered (MainForm has no HSMS replies).
    /// </summary>
    public class HsmsSecsObject : IDisposable
    {
        public SerialComObject.LogDelegate AppendLog;
        public event EventHandler OnConnectEvent;
        public bool Connected { get { return gem != null && gem.State == ConnectionState.Selected; } }
        public string DeviceAddress { get { return gem?.DeviceAddress; } }
        readonly Secs4Loger logger;
        SecsGem gem;
        bool wasSelected;

        public HsmsSecsObject(Secs4Loger logger)
        {
            this.logger = logger;
        }

        /// <summary>Passive (isActive false): listens on ip:port for the host.</summary>
        public void Connect(IPAddress ip, int port, bool isActive)
        {
            Disconnect();
            logger.AppendLog = AppendLog;
            SecsGem link = gem = new SecsGem(ip, port, isActive, null, logger);
            link.ConnectionChanged += (_, __) =>
            {
                if (link.State != ConnectionState.Selected && !wasSelected) return;
                wasSelected = link.State == ConnectionState.Selected;
                OnConnectEvent?.Invoke(this, EventArgs.Empty);
            };
            try
            {
                link.Start();
            }
            catch (Exception ex)
            {
                AppendLog?.Invoke(LOGTYPE.ERROR, DIRECTION.NONE, "HSMS can't listen on " + ip + ":" + port + ": " + ex.Message);
            }
        }

        public void Disconnect()
        {
            gem?.Dispose();
            gem = null;
            wasSelected = false;
        }

        public void SendSMLMessage(SecsMessage message)
        {
            if (!Connected)
            {
                AppendLog?.Invoke(LOGTYPE.ERROR, DIRECTION.NONE, "HSMS not connected: " + message + " not sent.");
                return;
            }
            try
            {
                gem.SendAsync(message).ContinueWith(t => AppendLog?.Invoke(LOGTYPE.ERROR, DIRECTION.NONE, "HSMS " + t.Exception.InnerException.Message),
                    System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
            }
            catch (Exception ex)
            {
                AppendLog?.Invoke(LOGTYPE.ERROR, DIRECTION.NONE, "HSMS " + message + " not sent: " + ex.Message);
            }
        }

        public void Dispose()
        {
            Disconnect();
        }
    }
}
