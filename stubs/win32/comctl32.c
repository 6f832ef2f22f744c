/*
 * Stand-in for comctl32.dll (Windows API) under Mono on Linux. Mono's controls are the classic,
 * unthemed common controls, version 5.82.
 */
#include <stdint.h>

typedef struct
{
    uint32_t cbSize;
    uint32_t dwMajorVersion;
    uint32_t dwMinorVersion;
    uint32_t dwBuildNumber;
    uint32_t dwPlatformID;
} DLLVERSIONINFO;

#define DLLVER_PLATFORM_NT 2
#define E_INVALIDARG ((int32_t)0x80070057)

int32_t DllGetVersion(DLLVERSIONINFO *version)
{
    if (version->cbSize < sizeof(DLLVERSIONINFO))
        return E_INVALIDARG;
    version->dwMajorVersion = 5;
    version->dwMinorVersion = 82;
    version->dwBuildNumber = 0;
    version->dwPlatformID = DLLVER_PLATFORM_NT;
    return 0;
}
