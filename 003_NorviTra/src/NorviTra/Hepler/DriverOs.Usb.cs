namespace NorviTra.Hepler
{
    partial class DriverOs
    {
        /// <summary>The USB port that IOPort opens for the direct RFID path.</summary>
        private const string DefaultUsbOpenName = "USB";

        /// <summary>Error handling of the ^RS setup: none (N).</summary>
        private const string RfidErrorHandlingNone = "N";
    }
}
