/* Shared by the native stand-ins that open files named with Windows paths (ImageProcessDll.c,
 * winpaths.c): the path with '/' for each '\\' between folders. */
#include <stdlib.h>
#include <string.h>

/* The path with '/' for each '\\' (to be freed). */
static char *unix_path(const char *path)
{
    char *copy = strdup(path);
    for (char *c = copy; c != NULL && *c; c++)
        if (*c == '\\')
            *c = '/';
    return copy;
}
