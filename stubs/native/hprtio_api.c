/* Stand-in for the printer vendor's USB library hprtio_api.dll (a device driver interface).
 * GetUsbDescList reports the USB printers named in the environment variable
 * NORVITRA_USB_PRINTERS, written the way the library answers: descriptors separated by '|',
 * fields of a descriptor by ',' (for example "HPRT TP805,USB001|PRT X,USB002").
 * With the variable unset no printer is attached. Built by stubs/native/Native.targets. */
#include <stdlib.h>
#include <string.h>

int GetUsbDescList(unsigned char *buf, int buflen)
{
    const char *devices = getenv("NORVITRA_USB_PRINTERS");
    int len = devices ? (int)strlen(devices) : 0;
    if (buflen <= 0)
        return -1;
    if (len >= buflen)
        len = buflen - 1;
    memcpy(buf, devices ? devices : "", len);
    buf[len] = 0;
    return len;
}
