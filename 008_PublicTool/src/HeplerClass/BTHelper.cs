/*
 * Maps Bluetooth virtual serial ports to device MAC addresses using WMI's Win32_SerialPort
 * instances, keeping those whose PNPDeviceID starts with BTHENUM. Both lookups read the MAC from
 * the 12 characters after the last '&' of that ID. One builds a full MAC-to-port table, and the
 * other stops at the first port whose MAC contains a given address. A separate check creates and
 * closes a client to see whether Bluetooth works on this platform.
 */
using System;
using System.Collections;
using System.Management;

namespace PublicTool.HeplerClass
{
    public class BTHelper
    {
        /// <summary>
        /// Only PlatformNotSupportedException yields false; any other exception from creating the
        /// client reaches the caller.
        /// </summary>
        public static bool IsPlatformSupportBT()
        {
            try
            {
                var client = new InTheHand.Net.Sockets.BluetoothClient();
                client.Close();
                return true;
            }
            catch (PlatformNotSupportedException)
            {
                return false;
            }
        }
        /// <summary>
        /// 获取蓝牙mac地址和com口的对应关系
        /// </summary>
        /// <returns>hashtable  key  --蓝牙mac地址; value-- 蓝牙com口</returns>
        public static Hashtable QueryBTHPorts()
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(new SelectQuery("Win32_SerialPort"));
            Hashtable bthPorts = new Hashtable();

            foreach (ManagementObject serial in searcher.Get())
            {
                string port = serial.GetPropertyValue("DeviceID").ToString();
                string pnpDevID = serial.GetPropertyValue("PNPDeviceID").ToString();
                if (pnpDevID.StartsWith("BTHENUM"))
                {
                    // Example: an ID ending in "...&0&AABBCCDDEEFF_C00000000" puts idx on the last
                    // '&', giving the MAC "AABBCCDDEEFF"; the value stored for it is the port's
                    // DeviceID, such as a COM name.
                    int idx = pnpDevID.LastIndexOf('&');
                    string btmac = pnpDevID.Substring(idx + 1, 12);
                    // Only the first port seen for a MAC is kept, because Hashtable.Add would
                    // throw on a repeated key.
                    if (!bthPorts.Contains(btmac))
                        bthPorts.Add(btmac, port);
                }
            }
            return bthPorts;
        }
        /// <summary>
        /// 根据蓝牙物理地址查询蓝牙com口
        /// </summary>
        /// <param name="bluetoothaddr">蓝牙物理地址</param>
        /// <returns></returns>
        public static string QueryBTHPorts(string bluetoothaddr)
        {
            string com = string.Empty;
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(new SelectQuery("Win32_SerialPort"));
            foreach (ManagementObject serial in searcher.Get())
            {
                string port = serial.GetPropertyValue("DeviceID").ToString();
                string pnpDevID = serial.GetPropertyValue("PNPDeviceID").ToString();
                if (pnpDevID.StartsWith("BTHENUM"))
                {
                    int idx = pnpDevID.LastIndexOf('&');

                    // This is a substring match, so a partial address also matches, and the first
                    // match ends the search; string.Empty comes back when no port matches.
                    if (pnpDevID.Substring(idx + 1, 12).Contains(bluetoothaddr))
                    {
                        com = port;
                        break;
                    }
                }
            }
            return com;
        }

    }
}
