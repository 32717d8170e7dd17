/* Stand-in for the Windows spooler winspool.drv (a printer is a device): every printer name
 * opens, and each RAW document (StartDocPrinter to EndDocPrinter) is written as one file in the
 * spool folder of spool.h. DocumentPropertiesW and DeviceCapabilitiesW report the resolution in
 * NORVITRA_PRINTER_DPI (203 when unset). Built by stubs/native/Native.targets; mapped with
 * <dllmap dll="winspool.drv" target="winspool.dll" />. */
#include "spool.h"
#include <stdint.h>

typedef struct {
    char name[256];
    FILE *job;
} printer_t;

int OpenPrinterA(const char *name, void **handle, void *defaults)
{
    printer_t *p;
    if (!name || !*name || !handle)
        return 0;
    p = calloc(1, sizeof *p);
    snprintf(p->name, sizeof p->name, "%s", name);
    *handle = p;
    return 1;
}

int StartDocPrinterA(void *handle, int level, void *docInfo)
{
    printer_t *p = handle;
    if (!p || p->job)
        return 0;
    p->job = spool_open(p->name);
    return p->job ? spool_sequence : 0;
}

int StartPagePrinter(void *handle)
{
    return handle != NULL;
}

int WritePrinter(void *handle, const void *bytes, int count, int *written)
{
    printer_t *p = handle;
    size_t n;
    if (!p || !p->job)
        return 0;
    n = fwrite(bytes, 1, (size_t)count, p->job);
    if (written)
        *written = (int)n;
    return n == (size_t)count;
}

int EndPagePrinter(void *handle)
{
    return handle != NULL;
}

int EndDocPrinter(void *handle)
{
    printer_t *p = handle;
    if (!p || !p->job)
        return 0;
    fclose(p->job);
    p->job = NULL;
    return 1;
}

int ClosePrinter(void *handle)
{
    printer_t *p = handle;
    if (!p)
        return 0;
    if (p->job)
        fclose(p->job);
    free(p);
    return 1;
}

/* The printer's resolution (dots an inch). */
static short printer_dpi(void)
{
    const char *env = getenv("NORVITRA_PRINTER_DPI");
    return (short)(env ? atoi(env) : 203);
}

/* DEVMODEW: 220 bytes; dmSize at 68, dmFields at 72, dmPrintQuality at 90, dmYResolution at 96. */
int DocumentPropertiesW(void *hwnd, void *handle, const uint16_t *device, void *out, void *in, int mode)
{
    short dpi = printer_dpi();
    unsigned char *dm = out;
    if (mode == 0)
        return 220;
    if (!dm)
        return -1;
    memset(dm, 0, 220);
    *(uint16_t *)(dm + 68) = 220;
    *(uint32_t *)(dm + 72) = 0x400 | 0x2000;
    *(int16_t *)(dm + 90) = dpi;
    *(int16_t *)(dm + 96) = dpi;
    return 1;
}

/* Asked for LOGPIXELSX (88) or LOGPIXELSY (90), the resolution; nothing else is known (-1). */
int DeviceCapabilitiesW(const uint16_t *device, const uint16_t *port, int capability, void *output, void *devMode)
{
    return capability == 88 || capability == 90 ? printer_dpi() : -1;
}
