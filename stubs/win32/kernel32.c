/*
 * Stand-in for kernel32.dll (Windows API) under Mono on Linux: the locale's paper size and global
 * memory locking, for the functions the library P/Invokes.
 */
#define _GNU_SOURCE
#include <langinfo.h>
#include <locale.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define LOCALE_IPAPERSIZE 0x100A

/* DMPAPER_* codes that LOCALE_IPAPERSIZE returns. */
#define DMPAPER_LETTER 1
#define DMPAPER_LEGAL 5
#define DMPAPER_A3 8
#define DMPAPER_A4 9

/*
 * Only LOCALE_IPAPERSIZE is answered: the paper of the LC_PAPER locale taken from the environment
 * (LC_ALL, LC_PAPER, LANG), as a decimal string. Like Windows, it returns the characters written
 * including the terminating null, the size needed when cchData is 0, and 0 on failure.
 */
int GetLocaleInfo(uint32_t Locale, uint32_t LCType, char *lpLCData, int cchData)
{
    (void)Locale;
    if (LCType != LOCALE_IPAPERSIZE)
        return 0;

    locale_t loc = newlocale(LC_PAPER_MASK, "", (locale_t)0);
    if (loc == (locale_t)0)
        loc = newlocale(LC_PAPER_MASK, "C", (locale_t)0);
    if (loc == (locale_t)0)
        return 0;
    /* Millimetres, portrait. */
    int height = (int)(intptr_t)nl_langinfo_l(_NL_PAPER_HEIGHT, loc);
    int width = (int)(intptr_t)nl_langinfo_l(_NL_PAPER_WIDTH, loc);
    freelocale(loc);

    int code;
    if (width == 216 && height == 279)
        code = DMPAPER_LETTER;
    else if (width == 216 && height == 356)
        code = DMPAPER_LEGAL;
    else if (width == 297 && height == 420)
        code = DMPAPER_A3;
    else
        code = DMPAPER_A4;

    char text[8];
    int needed = snprintf(text, sizeof text, "%d", code) + 1;
    if (cchData == 0)
        return needed;
    if (cchData < needed)
        return 0;
    memcpy(lpLCData, text, (size_t)needed);
    return needed;
}

/* Memory from Marshal.AllocHGlobal is fixed, so its handle is its address. */
void *GlobalLock(void *hMem)
{
    return hMem;
}

/* Zero: the block is no longer locked. */
int GlobalUnlock(void *hMem)
{
    (void)hMem;
    return 0;
}
