/*
 * Stand-in for shell32.dll (Windows API) under Mono on Linux. There is no shell icon for a
 * file, so the lookup fails and leaves the structure as given.
 */
#include <stdint.h>

uintptr_t SHGetFileInfo(const char *pszPath, uint32_t dwFileAttributes, void *psfi, uint32_t cbFileInfo, uint32_t uFlags)
{
    (void)pszPath;
    (void)dwFileAttributes;
    (void)psfi;
    (void)cbFileInfo;
    (void)uFlags;
    return 0;
}
