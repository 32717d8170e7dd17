/*
 * Sends raw bytes to a named printer and returns the number of payload bytes sent, or -1 on bad
 * input or a failed send. The requested length is capped to int range and to the buffer size. When
 * the first two bytes hold a little-endian value equal to the remaining length, they are treated
 * as a prefix and dropped, and only the payload slice is sent.
 */
using System;

namespace NorviTra.Hepler
{
    /// <summary>
    /// 将 RAW 数据写入打印机。
    /// </summary>
    public static class RawPrinterWriter
    {
        public static int WriteDataToPrinter(string printerName, byte[] pbBuffer, long dwBufferBytes)
        {
            if (string.IsNullOrWhiteSpace(printerName) || pbBuffer == null || dwBufferBytes <= 0) return -1;

            var length = dwBufferBytes > int.MaxValue ? int.MaxValue : (int)dwBufferBytes;
            if (length > pbBuffer.Length) length = pbBuffer.Length;

            int payloadOffset;
            var payloadLength = ExtractPayloadLength(pbBuffer, length, out payloadOffset);
            if (payloadLength <= 0) return -1;

            return SendSlice(printerName, pbBuffer, payloadOffset, payloadLength) ? payloadLength : -1;
        }

        /// <summary>
        /// 兼容"开头 2 字节长度前缀"的写法：
        /// 当开头 2 字节的小端值 == bufferLength - 2 时视为长度前缀，跳过它，只发送真实 payload。
        /// </summary>
        private static int ExtractPayloadLength(byte[] buffer, int bufferLength, out int payloadOffset)
        {
            payloadOffset = 0;
            if (bufferLength >= 3)
            {
                // For example, bytes 0x03 0x00 followed by three bytes, with a length of 5: 3 == 5
                // - 2, so the three bytes from offset 2 are sent.
                var payloadLength = buffer[0] | (buffer[1] << 8);
                if (payloadLength == bufferLength - 2)
                {
                    payloadOffset = 2;
                    return payloadLength;
                }
            }
            return bufferLength;
        }

        private static bool SendSlice(string printerName, byte[] buffer, int offset, int count)
        {
            if (count <= 0) return false;
            // The whole buffer is sent without copying; any other slice is copied into a new array
            // first.
            if (offset == 0 && count == buffer.Length)
                return PrinterManager.ZebraPrintHelper.SendBytesToPrinter(printerName, buffer);

            var slice = new byte[count];
            Buffer.BlockCopy(buffer, offset, slice, 0, count);
            return PrinterManager.ZebraPrintHelper.SendBytesToPrinter(printerName, slice);
        }
    }
}
