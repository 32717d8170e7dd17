// Stand-in for the 32feet.NET Bluetooth library (InTheHand.Net), which no registry serves. The
// Bluetooth radio is a device this machine doesn't have, so the radio reports the devices named in
// the environment variable NORVITRA_BT_DEVICES: entries separated by '|', fields by ',' as
// "name,address[,pin]" (for example "HM-A300-EEFF,001122AAEEFF,0000"). With the variable unset
// there is no radio and BluetoothClient throws PlatformNotSupportedException, as the library does
// on a machine without a Bluetooth stack. Discovery takes two seconds, as a radio's inquiry takes
// a while. A device with a PIN is unpaired until PairRequest gives that PIN; one without a PIN
// pairs with any.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using InTheHand.Net.Sockets;

namespace InTheHand.Net
{
    public sealed class BluetoothAddress
    {
        private readonly ulong value;

        public BluetoothAddress(ulong value)
        {
            this.value = value;
        }

        public static BluetoothAddress Parse(string address)
        {
            return new BluetoothAddress(ulong.Parse(address.Replace(":", "").Replace("-", ""), NumberStyles.HexNumber));
        }

        /// <summary>Twelve upper-case hex digits, with no separators.</summary>
        public override string ToString()
        {
            return value.ToString("X12");
        }

        public override bool Equals(object obj)
        {
            return obj is BluetoothAddress other && other.value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }
    }
}

namespace InTheHand.Net.Sockets
{
    public class BluetoothClient : IDisposable
    {
        public BluetoothClient()
        {
            if (Environment.GetEnvironmentVariable(BluetoothDeviceInfo.DevicesVariable) == null)
                throw new PlatformNotSupportedException("No supported Bluetooth protocol stack found.");
        }

        public BluetoothDeviceInfo[] DiscoverDevices()
        {
            Thread.Sleep(2000);
            return BluetoothDeviceInfo.InRange().ToArray();
        }

        public void Close()
        {
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class BluetoothDeviceInfo
    {
        internal const string DevicesVariable = "NORVITRA_BT_DEVICES";

        /// <summary>Pairings made in this process, by address.</summary>
        private static readonly HashSet<BluetoothAddress> paired = new HashSet<BluetoothAddress>();

        internal string Pin;

        public string DeviceName { get; private set; }

        public BluetoothAddress DeviceAddress { get; private set; }

        public bool Authenticated
        {
            get { lock (paired) return paired.Contains(DeviceAddress); }
        }

        /// <summary>Services are the device's own; there is no serial port to open here.</summary>
        public void SetServiceState(Guid service, bool state)
        {
        }

        internal static void Pair(BluetoothAddress address)
        {
            lock (paired) paired.Add(address);
        }

        internal static List<BluetoothDeviceInfo> InRange()
        {
            List<BluetoothDeviceInfo> devices = new List<BluetoothDeviceInfo>();
            string setting = Environment.GetEnvironmentVariable(DevicesVariable) ?? "";
            foreach (string entry in setting.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = entry.Split(',');
                if (fields.Length < 2)
                    continue;
                devices.Add(new BluetoothDeviceInfo
                {
                    DeviceName = fields[0].Trim(),
                    DeviceAddress = BluetoothAddress.Parse(fields[1].Trim()),
                    Pin = fields.Length > 2 ? fields[2].Trim() : ""
                });
            }
            return devices;
        }
    }
}

namespace InTheHand.Net.Bluetooth
{
    public enum RadioMode
    {
        PowerOff,
        Connectable,
        Discoverable
    }

    public class BluetoothRadio
    {
        private static readonly BluetoothRadio primary = new BluetoothRadio();

        /// <summary>The radio, or null when there is none.</summary>
        public static BluetoothRadio PrimaryRadio
        {
            get { return Environment.GetEnvironmentVariable(BluetoothDeviceInfo.DevicesVariable) == null ? null : primary; }
        }

        public RadioMode Mode { get; set; } = RadioMode.Connectable;
    }

    public static class BluetoothSecurity
    {
        /// <summary>Pairs with a device in range whose PIN is the one given (or that has none).</summary>
        public static bool PairRequest(BluetoothAddress device, string pin)
        {
            foreach (BluetoothDeviceInfo info in BluetoothDeviceInfo.InRange())
            {
                if (info.DeviceAddress.Equals(device) && (info.Pin == "" || info.Pin == pin))
                {
                    BluetoothDeviceInfo.Pair(device);
                    return true;
                }
            }
            return false;
        }
    }

    public static class BluetoothService
    {
        /// <summary>The Serial Port Profile's service class id.</summary>
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }
}
