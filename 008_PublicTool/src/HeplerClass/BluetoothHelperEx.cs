/*
 * Discovers nearby Bluetooth devices, caches their details, and resolves a device name to its
 * address or to its COM port, pairing with a code first when needed. GetBluetoothDevice, or its
 * task wrapper, fills the private device cache. Every name-based lookup goes through FindDevice
 * over that cache, so discovery has to run first or those lookups return string.Empty. Port
 * lookups are handed to BTHelper.QueryBTHPorts with the device address.
 */
using PublicTool.HeplerClass;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PublicTool.HeplerClass
{
    public class BluetoothHelperEx
    {
        public BluetoothHelperEx()
        {
            bluetoothClient = new InTheHand.Net.Sockets.BluetoothClient();
        }

        public InTheHand.Net.Sockets.BluetoothClient bluetoothClient { get; private set; }

        /// <summary>
        /// Holds the result of the last discovery and is replaced on each GetBluetoothDevice call.
        /// FindDevice searches it, and unlike the returned name list it also keeps devices that
        /// have no name.
        /// </summary>
        private readonly List<InTheHand.Net.Sockets.BluetoothDeviceInfo> _bluetoothDeviceList = new List<InTheHand.Net.Sockets.BluetoothDeviceInfo>();

        /// <summary>
        /// 获取蓝牙设备
        /// </summary>
        /// <returns></returns>
        public List<string> GetBluetoothDevice()
        {
            var list = new List<string>();
            using (var client = new InTheHand.Net.Sockets.BluetoothClient())
            {
                // The primary radio is set to connectable before discovery when one exists; with
                // no radio this step is skipped and discovery still runs.
                var radio = InTheHand.Net.Bluetooth.BluetoothRadio.PrimaryRadio;
                if (radio != null)
                {
                    radio.Mode = InTheHand.Net.Bluetooth.RadioMode.Connectable;//设置蓝牙可配对
                }
                // The discovery result is turned into a list once, so the cache and the returned
                // names come from the same set of devices.
                var deviceList = client.DiscoverDevices().ToList();
                _bluetoothDeviceList.Clear();
                _bluetoothDeviceList.AddRange(deviceList);
                foreach (var deviceInfo in deviceList)
                {
                    if (!string.IsNullOrEmpty(deviceInfo.DeviceName))
                        list.Add(deviceInfo.DeviceName);
                }
            }
            return list;
        }

        /// <summary>
        /// 获取蓝牙设备
        /// </summary>
        /// <returns></returns>
        public Task<List<string>> GetBluetoothDeviceAsync()
        {
            // Runs the blocking discovery on a task and writes the same cache as the direct call.
            return Task.Factory.StartNew(() => GetBluetoothDevice());
        }

        /// <summary>
        /// 根据蓝牙名字获取mac地址
        /// </summary>
        /// <param name="bluetoothname"></param>
        /// <returns></returns>
        public string GetBluetoothDeviecMac(string bluetoothname)
        {
            // Returns string.Empty when the name is empty or not in the cache, and otherwise the
            // string form of the device address.
            var deviceinfo = FindDevice(bluetoothname);
            if (deviceinfo == null)
                return string.Empty;
            return deviceinfo.DeviceAddress.ToString();
        }

        /// <summary>
        /// 获取com口信息
        /// </summary>
        /// <param name="bluetoothmac"></param>
        /// <returns></returns>
        public string GetBluetoothDeviecCOMInfo(string bluetoothmac)
        {
            // Passes the address straight through, and BTHelper matches it by substring against
            // the MAC part of each Bluetooth port's PNP ID.
            return BTHelper.QueryBTHPorts(bluetoothmac);
        }


        /// <summary>
        /// 根据蓝牙名字和蓝牙配对码,获取com口信息
        /// </summary>
        /// <param name="bluetoothname"></param>
        /// <param name="pairingcode"></param>
        /// <returns></returns>
        public string GetBluetoothDeviecCOMInfo(string bluetoothname, string pairingcode)
        {
            var deviceinfo = FindDevice(bluetoothname);
            if (deviceinfo == null)
                return string.Empty;
            if (deviceinfo.Authenticated)   //判断蓝牙设备是否已经配对
            {
                return BTHelper.QueryBTHPorts(deviceinfo.DeviceAddress.ToString());
            }
            else
            {
                //蓝牙设备没有配对,则使用蓝牙配对码进行配对
                var result = InTheHand.Net.Bluetooth.BluetoothSecurity.PairRequest(deviceinfo.DeviceAddress, pairingcode);
                if (result == false)    //无法配对,返回null
                    return string.Empty;

                // After a successful pairing, this enables the device's SerialPort service, then
                // looks up its port the same way as for a device that was already paired.
                deviceinfo.SetServiceState(InTheHand.Net.Bluetooth.BluetoothService.SerialPort, true);
                return BTHelper.QueryBTHPorts(deviceinfo.DeviceAddress.ToString());
            }
        }

        private InTheHand.Net.Sockets.BluetoothDeviceInfo FindDevice(string bluetoothname)
        {
            if (string.IsNullOrEmpty(bluetoothname) || _bluetoothDeviceList == null)
                return null;
            // A device matches by its plain name or by the form Name(Address). For example, a
            // device named "Scanner" is found by "Scanner" and by "Scanner(" + its address string
            // + ")". The first match in discovery order wins.
            return _bluetoothDeviceList.FirstOrDefault(f => f.DeviceName == bluetoothname || f.DeviceName + "(" + f.DeviceAddress?.ToString() + ")" == bluetoothname);
        }
    }
}
