/* Spool folder shared by the printer stand-ins (winspool.c, Io1.c): every print job becomes
 * one file there, so a run can read what was printed. The folder is the environment variable
 * NORVITRA_SPOOL_DIR, or "spool" beside the stand-in library (that is, beside the program). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/time.h>

static int spool_sequence;

static void spool_dir(char *dir, size_t size)
{
    const char *env = getenv("NORVITRA_SPOOL_DIR");
    if (env && *env) {
        snprintf(dir, size, "%s", env);
    } else {
        Dl_info info;
        char *slash;
        snprintf(dir, size, ".");
        if (dladdr((void *)spool_dir, &info) && info.dli_fname) {
            snprintf(dir, size, "%s", info.dli_fname);
            slash = strrchr(dir, '/');
            if (slash)
                *slash = 0;
            else
                snprintf(dir, size, ".");
        }
        strncat(dir, "/spool", size - strlen(dir) - 1);
    }
    mkdir(dir, 0777);
}

/* Opens a new job file named after the printer: <printer>_<seconds>_<microseconds>_<n>.prn. */
static FILE *spool_open(const char *printer)
{
    char dir[1024], path[1400], name[128];
    struct timeval now;
    size_t i;
    snprintf(name, sizeof name, "%s", printer && *printer ? printer : "printer");
    for (i = 0; name[i]; i++)
        if (name[i] == '/' || name[i] == '\\' || name[i] == ':' || name[i] == ' ')
            name[i] = '_';
    spool_dir(dir, sizeof dir);
    gettimeofday(&now, NULL);
    snprintf(path, sizeof path, "%s/%s_%ld_%06ld_%d.prn", dir, name, (long)now.tv_sec, (long)now.tv_usec, ++spool_sequence);
    return fopen(path, "wb");
}
