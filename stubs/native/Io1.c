/* Stand-in for the printer vendor's USB IO library Io1.dll (a device): PortOpen opens the USB
 * printer, everything written until PortClose is one job, written as one file in the spool
 * folder of spool.h (named after the port, "USB" when none is given). The stand-in printer
 * answers no queries: PortRead returns 0 bytes. Built by stubs/native/Native.targets; mapped with
 * <dllmap dll="Io1" target="Io1.dll" />. */
#include "spool.h"

void *PortOpen(const char *name, int timeout)
{
    return spool_open(name && *name ? name : "USB");
}

int PortWrite(void *handle, const void *buffer, int length, int timeout)
{
    if (!handle || length < 0)
        return -1;
    return (int)fwrite(buffer, 1, (size_t)length, (FILE *)handle);
}

int PortRead(void *handle, void *buffer, int length, int timeout)
{
    return handle ? 0 : -1;
}

int PortClose(void *handle)
{
    return handle ? fclose((FILE *)handle) == 0 : 0;
}
