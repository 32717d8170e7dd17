/* Stand-in for BTCommLibrary.dll, the Windows library that opens a Bluetooth device's serial (COM)
 * port. The Bluetooth radio and its serial ports are devices this machine doesn't have, so no port
 * is ever opened: BTCommConnectCOM answers false, and the caller falls back to pairing through the
 * Bluetooth library. Built by stubs/native/Native.targets. */

int BTCommConnectCOM(const char *address, const char *pin)
{
    (void)address;
    (void)pin;
    return 0;
}

void BTCommDisconnectCOM(const char *address)
{
    (void)address;
}

void BTCommRemove(const char *address)
{
    (void)address;
}
