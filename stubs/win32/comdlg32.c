/*
 * Stand-in for comdlg32.dll (Windows API) under Mono on Linux. No dialog is shown: the print
 * dialog is confirmed at once with the settings it is given (handles, flags, copies unchanged),
 * as if the user pressed Print.
 */

int PrintDlg(void *lppd)
{
    (void)lppd;
    return 1;
}
