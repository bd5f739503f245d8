/* Stand-in for Windows' Sti.dll (Still Image), built as build/bin/Sti.dll: StiCreateInstanceW and
   the COM methods the agent calls on what it returns (FMASTIInfoWin32 declarations, called through
   Mono's COM interop): IStillImage GetDeviceList and CreateDevice, IStiDevice LockDevice and
   UnLockDevice. The one device it knows is the scanner of the description file ($AGENT_SCANNER):
   vendor=, model=, bus=USB|SCSI, busy=yes (another program holds the scanner); no model= means
   nothing is attached. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include "desc.h"

typedef int32_t HRESULT;
typedef uint16_t WCHAR;
typedef struct { uint32_t a; uint16_t b, c; uint8_t d[8]; } GUID;

#define S_OK 0
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define STIERR_NO_MATCH ((HRESULT)0x80070491)   /* no device with that name / no device at all */
#define STIERR_LOCKED ((HRESULT)0x80070021)     /* lock violation: the device is in use */

static const GUID IID_IUnknown = {0x00000000, 0x0000, 0x0000, {0xc0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IStillImageW = {0x641bd880, 0x2dc8, 0x11d0, {0x90, 0xea, 0x00, 0xaa, 0x00, 0x60, 0xf8, 0x6c}};
static const GUID IID_IStiDevice = {0x6cfa5a80, 0x2dc8, 0x11d0, {0x90, 0xea, 0x00, 0xaa, 0x00, 0x60, 0xf8, 0x6c}};

/* STI_DEVICE_INFORMATIONW as FMASTIInfoWin32 declares it (WCHAR is UTF-16 under Mono). */
typedef struct {
    uint32_t dwSize;
    uint32_t DeviceType;
    WCHAR szDeviceInternalName[128];
    uint32_t dwGeneric;
    uint32_t dwHardwareConfiguration;
    WCHAR *pszVendorDescription, *pszDeviceDescription, *pszPortName, *pszPropProvider, *pszLocalName;
} STI_DEVICE_INFORMATIONW;

#define STI_SCANNER 0x00010000u   /* device type in the high word, as GET_STIDEVICE_TYPE reads it */
#define STI_HW_CONFIG_SCSI 2u
#define STI_HW_CONFIG_USB 4u
static const char INTERNAL_NAME[] = "{6BDD1FC6-810F-11D0-BEC7-08002BE2092F}\\0000";

typedef struct { void **vtbl; int refs; const GUID *iid; } Obj;

/* UTF-8 to UTF-16 (the basic plane), returns the position after the terminating 0. */
static WCHAR *put(WCHAR *w, const char *s)
{
    const unsigned char *p = (const unsigned char *)s;
    while (*p) {
        if (*p < 0x80) { *w++ = *p++; }
        else if (*p < 0xe0 && p[1]) { *w++ = (WCHAR)((p[0] & 0x1f) << 6 | (p[1] & 0x3f)); p += 2; }
        else if (p[1] && p[2]) { *w++ = (WCHAR)((p[0] & 0x0f) << 12 | (p[1] & 0x3f) << 6 | (p[2] & 0x3f)); p += 3; }
        else break;
    }
    *w++ = 0;
    return w;
}

static HRESULT QueryInterface(Obj *o, const GUID *iid, void **out)
{
    if (memcmp(iid, &IID_IUnknown, sizeof(GUID)) && memcmp(iid, o->iid, sizeof(GUID))) {
        *out = NULL;
        return E_NOINTERFACE;
    }
    o->refs++;
    *out = o;
    return S_OK;
}

static uint32_t AddRef(Obj *o) { return (uint32_t)++o->refs; }

static uint32_t Release(Obj *o)
{
    int refs = --o->refs;
    if (refs == 0)
        free(o);
    return (uint32_t)refs;
}

static HRESULT NotImpl(void) { return E_NOTIMPL; }

static Obj *new_obj(void **vtbl, const GUID *iid)
{
    Obj *o = calloc(1, sizeof(Obj));
    if (o) {
        o->vtbl = vtbl;
        o->refs = 1;
        o->iid = iid;
    }
    return o;
}

/* IStiDevice */
static HRESULT LockDevice(Obj *o, uint32_t timeout)
{
    char v[16];
    return desc_get("busy", v, sizeof v) && strcmp(v, "yes") == 0 ? STIERR_LOCKED : S_OK;
}

static HRESULT UnLockDevice(Obj *o) { return S_OK; }

static void *device_vtbl[20] = {
    QueryInterface, AddRef, Release, NotImpl, NotImpl, NotImpl, NotImpl, NotImpl, NotImpl, NotImpl,
    LockDevice, UnLockDevice, NotImpl, NotImpl, NotImpl, NotImpl, NotImpl, NotImpl, NotImpl, NotImpl};

/* IStillImage */
static HRESULT GetDeviceList(Obj *o, uint32_t type, uint32_t flags, uint32_t *count, void **buffer)
{
    char vendor[256] = "", model[256], bus[16] = "USB";
    STI_DEVICE_INFORMATIONW *info;

    *count = 0;
    if (!desc_get("model", model, sizeof model))
        return STIERR_NO_MATCH;
    desc_get("vendor", vendor, sizeof vendor);
    desc_get("bus", bus, sizeof bus);
    info = malloc(sizeof *info + (strlen(vendor) + strlen(model) + 2) * sizeof(WCHAR));
    if (!info)
        return E_OUTOFMEMORY;
    memset(info, 0, sizeof *info);
    info->dwSize = sizeof *info;
    info->DeviceType = STI_SCANNER;
    put(info->szDeviceInternalName, INTERNAL_NAME);
    info->dwHardwareConfiguration = strcmp(bus, "SCSI") == 0 ? STI_HW_CONFIG_SCSI : STI_HW_CONFIG_USB;
    info->pszVendorDescription = (WCHAR *)(info + 1);
    info->pszDeviceDescription = put(info->pszVendorDescription, vendor);
    put(info->pszDeviceDescription, model);
    *count = 1;
    *buffer = info;
    return S_OK;
}

static HRESULT CreateDevice(Obj *o, const WCHAR *name, uint32_t mode, Obj **device, void *outer)
{
    char model[256];
    WCHAR internal[128];
    size_t i = 0;

    *device = NULL;
    put(internal, INTERNAL_NAME);
    while (name && name[i] && name[i] == internal[i])
        i++;
    if (!desc_get("model", model, sizeof model) || !name || name[i] != internal[i])
        return STIERR_NO_MATCH;
    *device = new_obj(device_vtbl, &IID_IStiDevice);
    return *device ? S_OK : E_OUTOFMEMORY;
}

static void *still_image_vtbl[18] = {
    QueryInterface, AddRef, Release, NotImpl, GetDeviceList, NotImpl, CreateDevice, NotImpl, NotImpl,
    NotImpl, NotImpl, NotImpl, NotImpl, NotImpl, NotImpl, NotImpl, NotImpl, NotImpl};

HRESULT StiCreateInstanceW(void *hinst, uint32_t version, Obj **sti, void *outer)
{
    *sti = new_obj(still_image_vtbl, &IID_IStillImageW);
    return *sti ? S_OK : E_OUTOFMEMORY;
}
