/*
 * Wraps a Windows BLE advertisement watcher in active scanning mode and keeps a list of named
 * devices found through scan responses. FoundDeviceEvent is raised once for each new address, with
 * that device as the sender. Callers subscribe to the event and then call Start and Stop, and the
 * list keeps its entries across those calls within this class.
 */
using System;
using System.Collections.Generic;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Storage.Streams;

namespace AlvaVik
{
    public class BluetoochScanner
    {
        public delegate void BLEScannerEventHandler(object sender, EventArgs e);
        public event BLEScannerEventHandler FoundDeviceEvent;

        public List<BleDevice> deviceList;

        BluetoothLEAdvertisementWatcher BleWatcher;


        public bool IsStarted { get => BleWatcher.Status == BluetoothLEAdvertisementWatcherStatus.Started; }

        public BluetoochScanner()
        {
            deviceList = new List<BleDevice>();
            BleWatcher = new BluetoothLEAdvertisementWatcher();
            // Active mode makes the watcher send scan requests, so scan response packets arrive,
            // and those are the only packets the Received handler records.
            BleWatcher.ScanningMode = BluetoothLEScanningMode.Active;
            BleWatcher.AllowExtendedAdvertisements = true;

            BleWatcher.Received += BleWatcher_Received;
            BleWatcher.Stopped +=  BleWatcher_Stopped;

        }

        private void BleWatcher_Received(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementReceivedEventArgs args)
        {
            // Advertisements without a local name are dropped before any lookup.
            if (args.Advertisement.LocalName.Length == 0) return;

            try
            {
                if (args.AdvertisementType == BluetoothLEAdvertisementType.ScanResponse)
                {
                    // Deduplicates by Bluetooth address, so a repeated response from a known
                    // device does nothing.
                    int index = deviceList.FindIndex(e => e.address == args.BluetoothAddress);
                    if (index < 0)
                    {
                        BleDevice dev = new BleDevice();
                        dev.address = args.BluetoothAddress;
                        dev.status = false;
                        dev.name = args.Advertisement.LocalName;

                        deviceList.Add(dev);
                        // The event's sender is the new BleDevice, not the scanner.
                        FoundDeviceEvent?.Invoke(dev, EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("ERROR: BLE Watcher " + ex.Message);
            }
        }

        private void BleWatcher_Stopped(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementWatcherStoppedEventArgs args)
        {
        }

        public void Start()
        {
            BleWatcher.Start();
        }

        public void Stop()
        {
            BleWatcher.Stop();
        }
    }
}
