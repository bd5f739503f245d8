/* Scanner stand-ins: reading the scanner description file (see desc.h). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "desc.h"

char *desc_get(const char *key, char *buf, size_t n)
{
    const char *path = getenv("AGENT_SCANNER");
    FILE *f = path && *path ? fopen(path, "r") : NULL;
    char line[1024];
    size_t k = strlen(key);
    char *found = NULL;

    while (f && !found && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (strncmp(line, key, k) == 0 && line[k] == '=') {
            snprintf(buf, n, "%s", line + k + 1);
            found = buf;
        }
    }
    if (f)
        fclose(f);
    return found;
}

void desc_self(void *addr, char *buf, size_t n)
{
    Dl_info info;
    char *full;

    dladdr(addr, &info);
    full = realpath(info.dli_fname, NULL);
    snprintf(buf, n, "%s", full ? full : info.dli_fname);
    free(full);
}
