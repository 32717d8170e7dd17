/* Stand-in for the Windows file system's '\\' between folders, for the native picture library
 * (libgdiplus, which System.Drawing uses under Mono) and the libraries beside it. The programs
 * build picture paths with '\\' (pdftemp\, temp\, PrinterSetting\Thumbnails\...): Mono's own file
 * functions take them as '/' (MONO_IOMAP), but libgdiplus opens files with fopen, which takes
 * '\\' as part of a file name. Loaded with LD_PRELOAD (see the README's commands), this fopen
 * opens a path written with '\\' as the same path with '/'. Built by stubs/native/Native.targets
 * (as winpaths.dll, beside PublicTool and the programs and tests that use it). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "unix_path.h"

static FILE *open_mapped(const char *name, const char *path, const char *mode)
{
    FILE *(*real)(const char *, const char *) = (FILE *(*)(const char *, const char *))dlsym(RTLD_NEXT, name);
    if (path == NULL || strchr(path, '\\') == NULL)
        return real(path, mode);
    char *copy = unix_path(path);
    if (copy == NULL)
        return NULL;
    FILE *file = real(copy, mode);
    free(copy);
    return file;
}

FILE *fopen(const char *path, const char *mode)
{
    return open_mapped("fopen", path, mode);
}

FILE *fopen64(const char *path, const char *mode)
{
    return open_mapped("fopen64", path, mode);
}
