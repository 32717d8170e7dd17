/* Stand-in for the printer device contexts of the Windows GDI (gdi32.dll): CreateDC on a printer
 * gives a context whose GetDeviceCaps reports the printer's resolution, NORVITRA_PRINTER_DPI
 * (203 when unset), as the stand-in spooler (winspool.c) does; printer escapes are not supported.
 * Built by stubs/native/Native.targets; mapped with <dllmap dll="gdi32.dll" target="gdi32.dll" />. */
#include <stdlib.h>

#define LOGPIXELSX 88
#define LOGPIXELSY 90

typedef struct {
    int dpi;
} dc_t;

void *CreateDC(const char *driver, const char *device, const void *output, const void *initData)
{
    const char *env = getenv("NORVITRA_PRINTER_DPI");
    dc_t *dc;
    if (!device || !*device)
        return NULL;
    dc = calloc(1, sizeof *dc);
    dc->dpi = env ? atoi(env) : 203;
    return dc;
}

void *CreateDCA(const char *driver, const char *device, const void *output, const void *initData)
{
    return CreateDC(driver, device, output, initData);
}

int GetDeviceCaps(void *hdc, int index)
{
    dc_t *dc = hdc;
    if (!dc)
        return 0;
    return index == LOGPIXELSX || index == LOGPIXELSY ? dc->dpi : 0;
}

int DeleteDC(void *hdc)
{
    free(hdc);
    return hdc != NULL;
}

int ExtEscape(void *hdc, int escape, int inSize, const void *in, int outSize, void *out)
{
    return 0;
}
