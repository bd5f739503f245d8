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

void desc_each(const char *prefix, FILE *out)
{
    const char *path = getenv("AGENT_SCANNER");
    FILE *f = path && *path ? fopen(path, "r") : NULL;
    char line[1024];
    size_t k = strlen(prefix);

    while (f && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (strncmp(line, prefix, k) == 0 && strchr(line + k, '='))
            fprintf(out, "%s\n", line + k);
    }
    if (f)
        fclose(f);
}

void desc_utf16(uint16_t *w, const char *s, size_t n)
{
    const unsigned char *p = (const unsigned char *)s;
    size_t i = 0;

    while (*p && i + 1 < n) {
        uint32_t c = *p++;
        int more = c >= 0xf0 ? 3 : c >= 0xe0 ? 2 : c >= 0xc0 ? 1 : 0;

        if (more)
            c &= 0x3f >> more;
        while (more-- && (*p & 0xc0) == 0x80)
            c = c << 6 | (*p++ & 0x3f);
        if (c >= 0x10000) {   /* a surrogate pair */
            if (i + 2 >= n)
                break;
            w[i++] = (uint16_t)(0xd800 + ((c - 0x10000) >> 10));
            c = 0xdc00 + ((c - 0x10000) & 0x3ff);
        }
        w[i++] = (uint16_t)c;
    }
    w[i] = 0;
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

void desc_key(void *addr, const char *prefix, const char *what, char *key, size_t n)
{
    char self[4096];
    char *name;

    desc_self(addr, self, sizeof self);
    name = strrchr(self, '/') ? strrchr(self, '/') + 1 : self;
    name += strncmp(name, prefix, strlen(prefix)) == 0 ? strlen(prefix) : 0;
    snprintf(key, n, "%s.%.*s", what, (int)strcspn(name, "."), name);
}
