using System;
using System.Threading.Tasks;
using SSD_Bravelix;

namespace AlvaVik
{
    /// <summary>
    /// A device the scanner lists, under the names BLEView uses. The link itself is the SC01 link of
    /// SSD_Bravelix.Sc01BleDevice; events come on the radio's threads.
    /// </summary>
    public class BleDevice
    {
        public delegate void ReceivedDataEventHandler(object sender, byte[] data, int datasize);

        public event EventHandler OnDeviceConnected;
        public event EventHandler OnDeviceDisconnected;
        public event ReceivedDataEventHandler OnReceivedData;

        private readonly Sc01BleDevice link = new Sc01BleDevice();

        public ulong address { get { return link.Address; } set { link.Address = value; } }
        public string name { get { return link.Name; } set { link.Name = value; } }
        public bool status;

        public bool CanWrite { get { return link.CanWrite; } }
        public bool CanNotify { get { return link.CanNotify; } }

        public BleDevice()
        {
            link.ConnectedChanged += device => SetStatus(device.Connected);
            link.DataReceived += data => OnReceivedData?.Invoke(this, data, data.Length);
        }

        /// <summary>
        /// Connects in the background; OnDeviceConnected or OnDeviceDisconnected tells the outcome.
        /// </summary>
        public async void Connect()
        {
            try
            {
                await link.ConnectAsync();
                SetStatus(true);
            }
            catch (Exception)
            {
                SetStatus(false);
            }
        }

        public Task SendDataBufferAsync(byte[] data)
        {
            return link.SendAsync(data);
        }

        private void SetStatus(bool connected)
        {
            status = connected;
            if (connected) OnDeviceConnected?.Invoke(this, EventArgs.Empty);
            else OnDeviceDisconnected?.Invoke(this, EventArgs.Empty);
        }
    }
}
