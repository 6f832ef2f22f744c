/*
 * Stand-in for user32.dll (Windows API) under Mono on Linux. Mono's windows are not Win32
 * windows, so each call succeeds without effect: rectangles and points come back as given,
 * there are no dialog items, and messages go nowhere.
 */
#include <stdint.h>

int PostMessage(void *hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
    (void)hWnd;
    (void)msg;
    (void)wParam;
    (void)lParam;
    return 1;
}

int SetWindowPos(void *hWnd, uint32_t hWndInsertAfter, int x, int y, int cx, int cy, uint16_t uFlags)
{
    (void)hWnd;
    (void)hWndInsertAfter;
    (void)x;
    (void)y;
    (void)cx;
    (void)cy;
    (void)uFlags;
    return 1;
}

void *GetDlgItem(void *hDlg, int nIDDlgItem)
{
    (void)hDlg;
    (void)nIDDlgItem;
    return 0;
}

/* Returns the previous parent: none. */
void *SetParent(void *hWndChild, void *hWndNewParent)
{
    (void)hWndChild;
    (void)hWndNewParent;
    return 0;
}

int MoveWindow(void *hWnd, int x, int y, int nWidth, int nHeight, int bRepaint)
{
    (void)hWnd;
    (void)x;
    (void)y;
    (void)nWidth;
    (void)nHeight;
    (void)bRepaint;
    return 1;
}

int GetWindowRect(void *hWnd, void *lpRect)
{
    (void)hWnd;
    (void)lpRect;
    return 1;
}

int ScreenToClient(void *hWnd, void *lpPoint)
{
    (void)hWnd;
    (void)lpPoint;
    return 1;
}

/* No window answers, so every message returns 0 (no text, unchecked). */
intptr_t SendMessage(void *hWnd, uint32_t msg, uintptr_t wParam, uintptr_t lParam)
{
    (void)hWnd;
    (void)msg;
    (void)wParam;
    (void)lParam;
    return 0;
}
