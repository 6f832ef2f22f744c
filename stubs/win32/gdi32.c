/*
 * Stand-in for gdi32.dll (Windows API) under Mono on Linux: device capabilities of a 96-dpi
 * display. Mono draws printed pages from the corner of the paper, so a device has no physical
 * offset.
 */
#include <stdint.h>

#define LOGPIXELSX 88
#define LOGPIXELSY 90
#define PHYSICALOFFSETX 112
#define PHYSICALOFFSETY 113

int GetDeviceCaps(void *hdc, int nIndex)
{
    (void)hdc;
    switch (nIndex)
    {
    case LOGPIXELSX:
    case LOGPIXELSY:
        return 96;
    case PHYSICALOFFSETX:
    case PHYSICALOFFSETY:
        return 0;
    }
    return 0;
}

/* The display device context: any non-null handle, as every device answers alike. */
void *CreateDC(const char *lpszDriver, const char *lpszDevice, const char *lpszOutput, void *lpInitData)
{
    (void)lpszDriver;
    (void)lpszDevice;
    (void)lpszOutput;
    (void)lpInitData;
    return (void *)(intptr_t)1;
}

int DeleteDC(void *hdc)
{
    (void)hdc;
    return 1;
}
