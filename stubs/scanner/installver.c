/* Stand-in for the scanner software's version libraries InstallVer_<NAME>.dll (build/bin/ExtDll/,
   one copy of this library under each name the agent loads), called through CallExtVLDll:
   getInstallVersion(version, display version) returns the install state, GetSCASupportLevel()
   the support level, Versioncheck(new, old) whether a package's version is later than the installed
   one (the updater, 015 CallExtDll). Each copy reports the line install.<NAME>= of the description file
   ($AGENT_SCANNER), else install.*=, as "<state> <version> <display version> <support level>";
   with neither, the software is not installed (state 0, level 0). */
#define _GNU_SOURCE
#include <stdio.h>
#include <string.h>
#include "desc.h"

/* Fills the four fields of this library's line; returns 0 if the software is not described. */
static int installed(int *state, char *ver, char *disp, int *level)
{
    char self[4096], key[300], line[1024];
    char *name;

    desc_self((void *)installed, self, sizeof self);
    name = strrchr(self, '/') ? strrchr(self, '/') + 1 : self;
    name += strncmp(name, "InstallVer_", 11) == 0 ? 11 : 0;
    snprintf(key, sizeof key, "install.%.*s", (int)strcspn(name, "."), name);
    if (!desc_get(key, line, sizeof line) && !desc_get("install.*", line, sizeof line))
        return 0;
    return sscanf(line, "%d %511s %511s %d", state, ver, disp, level) == 4;
}

int getInstallVersion(char *version, char *display)
{
    char ver[512], disp[512];
    int state, level;

    if (!installed(&state, ver, disp, &level))
        return 0;
    strcpy(version, ver);
    strcpy(display, disp);
    return state;
}

int GetSCASupportLevel(void)
{
    char ver[512], disp[512];
    int state, level;

    return installed(&state, ver, disp, &level) ? level : 0;
}

/* 1 when the version newVL is later than oldVL (nothing installed: empty), else 0. */
int Versioncheck(const char *newVL, const char *oldVL)
{
    return strverscmp(newVL, oldVL) > 0;
}
