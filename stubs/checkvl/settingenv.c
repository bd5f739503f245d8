/* Stand-in for the settings libraries of the scanner software's three settings kinds in the install
   folder's CheckVL\ (FMACheckPSTwainEnv.dll, FMACheckPSIsisEnv.dll, FMACheckPSCaptureEnv.dll: one
   copy of this library under each name), called through CallExtVLDll:
   getImportEnvVersion(version) by the inventory (FMSoftwareInfo.GetVersionInfoFromCheckDLL), and
   Export_setting(folder, display info, lcid, message) by the settings program's export
   (FMSettingEnv.SaveEnvSetting), which then packs the folder with this library into the cab.
   Each copy, FMACheck<NAME>.dll, reports the lines setting.<NAME>=<version> (the software's settings
   can be imported and exported here) and setting.<NAME>.<key>=<value> (its settings) of the
   description file ($AGENT_SCANNER, see ../scanner/README.txt). */
#include <errno.h>
#include <stdio.h>
#include <string.h>
#include "desc.h"

/* The description key "setting.<NAME>" of this copy (a static function's address: this copy's own). */
static void key_of(char *key, size_t n)
{
    desc_key((void *)key_of, "FMACheck", "setting", key, n);
}

/* 1 and the settings version into version (512 bytes), or 0 and empty: nothing to import into. */
int getImportEnvVersion(char *version)
{
    char key[300], ver[512];

    key_of(key, sizeof key);
    if (!desc_get(key, ver, sizeof ver)) {
        *version = 0;
        return 0;
    }
    strcpy(version, ver);
    return 1;
}

/* Writes the settings into <folder>/<NAME>.txt (version=<version>, then a <key>=<value> line each)
   and returns 0; -1 with the reason in message (UTF-16, 1024 characters and the terminator) when the
   software is not described or the file cannot be written. The folder comes with '\' separators. */
int Export_setting(const char *folder, const char *dspVL, int lcid, uint16_t *message)
{
    char key[300], ver[512], path[4096], why[600], *p;
    FILE *f = NULL;

    (void)dspVL;
    (void)lcid;
    key_of(key, sizeof key);
    snprintf(path, sizeof path, "%s/%s.txt", folder, key + 8);
    for (p = path; *p; p++)
        if (*p == '\\')
            *p = '/';
    if (!desc_get(key, ver, sizeof ver))
        snprintf(why, sizeof why, "%s: no settings to export (not installed).", key + 8);
    else if (!(f = fopen(path, "w")))
        snprintf(why, sizeof why, "%s: %s", path, strerror(errno));
    if (!f) {
        desc_utf16(message, why, 1024 + 1);
        return -1;
    }
    fprintf(f, "version=%s\n", ver);
    strcat(key, ".");
    desc_each(key, f);
    fclose(f);
    desc_utf16(message, "", 1024 + 1);
    return 0;
}
