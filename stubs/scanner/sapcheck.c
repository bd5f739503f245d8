/* Stand-in for ScandAll PRO's ScandAllPRO_check.dll (build/bin/ScandAllPRO_check.dll), called by
   FMASetSAPEnv and FMSettingEnv: getSAPInstallDir(dir) returns 2 (installed, a version
   that imports and exports settings) and the install folder, ending with '/', from sap_dir= of the
   description file ($AGENT_SCANNER; a relative folder is taken from the folder of this library,
   the install folder); without sap_dir= it returns 0 (not installed). */
#include <stdio.h>
#include <string.h>
#include "desc.h"

int getSAPInstallDir(char *dir)
{
    char sap[1024], self[4096];
    size_t n;

    if (!desc_get("sap_dir", sap, sizeof sap))
        return 0;
    desc_self((void *)getSAPInstallDir, self, sizeof self);
    *strrchr(self, '/') = 0;
    n = strlen(sap);
    snprintf(dir, 260, "%s%s%s%s", sap[0] == '/' ? "" : self, sap[0] == '/' ? "" : "/", sap,
             n && sap[n - 1] == '/' ? "" : "/");
    return 2;
}
