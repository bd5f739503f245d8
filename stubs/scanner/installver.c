/* Stand-in for the scanner software's version libraries InstallVer_<NAME>.dll (build/bin/ExtDll/,
   one copy of this library under each name the agent loads), called through CallExtVLDll:
   getInstallVersion(version, display version) returns the install state, GetSCASupportLevel()
   the support level, Versioncheck(new, old) whether a package's version is later than the installed
   one (the updater, CallExtDll), getSoftwareExternalInfo(lcid, info) the software's external
   information (FMSoftwareInfo). Each copy reports the line install.<NAME>= of the description file
   ($AGENT_SCANNER), else install.*=, as "<state> <version> <display version> <support level>";
   with neither, the software is not installed (state 0, level 0); its external information is the
   line external.<NAME>=, none: empty. */
#define _GNU_SOURCE
#include <stdio.h>
#include <string.h>
#include "desc.h"

/* Fills the four fields of this library's line; returns 0 if the software is not described. */
static int installed(int *state, char *ver, char *disp, int *level)
{
    char key[300], line[1024];

    desc_key((void *)installed, "InstallVer_", "install", key, sizeof key);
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

/* Writes external.<NAME>= into info, UTF-16 (LPWStr) of 1024 characters and the terminator, and
   returns 1 (the caller, FMSoftwareInfo, takes the text only then); none: empty and 0. */
int getSoftwareExternalInfo(int lcid, uint16_t *info)
{
    char key[300], line[1024];
    int found;

    (void)lcid;
    desc_key((void *)installed, "InstallVer_", "external", key, sizeof key);
    found = desc_get(key, line, sizeof line) != NULL;
    desc_utf16(info, found ? line : "", 1024 + 1);
    return found;
}
