/* Stand-in for the printer vendor's USB library hprtio_api.dll (a device driver interface).
 * GetUsbDescList reports the USB printers named in the environment variable
 * NORVITRA_USB_PRINTERS, written the way the library answers: descriptors separated by '|',
 * fields of a descriptor by ',' (for example "HPRT TP805,USB001|PRT X,USB002").
 * With the variable unset no printer is attached.
 * WriteData sends a job to the printer: the buffer starts with its own length (4 bytes, little
 * endian), which must equal buflen. The job's data (after the length) is written as one file in
 * the spool folder of spool.h, where a run can read what was printed.
 * Built by stubs/native/Native.targets. */
#include "spool.h"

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

int WriteData(const unsigned char *buf, int buflen)
{
    if (buflen < 4 || (buf[0] | buf[1] << 8 | buf[2] << 16 | (unsigned)buf[3] << 24) != (unsigned)buflen)
        return -1;
    FILE *file = spool_open("USB");
    if (file == NULL)
        return -1;
    size_t written = fwrite(buf + 4, 1, buflen - 4, file);
    fclose(file);
    return (int)written;
}
