using System;
using System.Runtime.InteropServices;

namespace PrinterManager
{
    /// <summary>
    /// 端口通讯
    /// The printer's USB port through the vendor's IO library (Io1.dll): open, write, read with
    /// the timeouts set in Timeout, close. A job written between OpenPort and ClosePort is one job.
    /// </summary>
    public class IOPort : IDisposable
    {
        /// <summary>Port timeouts in milliseconds.</summary>
        public struct TimeoutSetting
        {
            public int read_interval_Timeout;
            public int read_total_timeout_multiplier;
            public int read_total_timeout_constant;
            public int write_total_timeout_multiplier;
            public int write_total_timeout_constant;
            public int open_timeout_constant;
        }

        [DllImport("Io1", CharSet = CharSet.Ansi)]
        private static extern IntPtr PortOpen(string name, int timeout);

        [DllImport("Io1")]
        private static extern int PortWrite(IntPtr handle, byte[] buffer, int length, int timeout);

        [DllImport("Io1")]
        private static extern int PortRead(IntPtr handle, byte[] buffer, int length, int timeout);

        [DllImport("Io1")]
        private static extern int PortClose(IntPtr handle);

        private readonly string portName;
        private IntPtr handle = IntPtr.Zero;

        public IOPort(string name)
        {
            portName = name ?? "";
            Timeout = new TimeoutSetting
            {
                read_interval_Timeout = 100,
                read_total_timeout_constant = 3000,
                write_total_timeout_constant = 3000,
                open_timeout_constant = 3000
            };
        }

        public TimeoutSetting Timeout { get; set; }

        public bool IsOpen
        {
            get { return handle != IntPtr.Zero; }
        }

        public void OpenPort()
        {
            if (!IsOpen)
                handle = PortOpen(portName, Timeout.open_timeout_constant);
        }

        /// <summary>Writes length bytes of data; the number written, or -1 when the port is closed.</summary>
        public int WriteData(byte[] data, int length)
        {
            if (!IsOpen)
                return -1;
            return PortWrite(handle, data, Math.Min(length, data.Length), Timeout.write_total_timeout_constant);
        }

        /// <summary>Reads what the printer has sent already, without waiting.</summary>
        public int ReadExist(byte[] buffer, int length)
        {
            if (!IsOpen)
                return -1;
            return PortRead(handle, buffer, Math.Min(length, buffer.Length), 0);
        }

        /// <summary>Reads up to length bytes into buffer from offset, waiting up to the read timeout.</summary>
        public int ReadData(byte[] buffer, int offset, int length)
        {
            if (!IsOpen)
                return -1;
            byte[] part = new byte[Math.Max(0, Math.Min(length, buffer.Length - offset))];
            int n = PortRead(handle, part, part.Length, Timeout.read_total_timeout_constant);
            if (n > 0)
                Array.Copy(part, 0, buffer, offset, n);
            return n;
        }

        public void ClosePort()
        {
            if (IsOpen)
            {
                PortClose(handle);
                handle = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            ClosePort();
        }
    }
}
