/*
 * Stand-in for uxtheme.dll (Windows API) under Mono on Linux: no visual style is active.
 */

int IsThemeActive(void)
{
    return 0;
}

int IsAppThemed(void)
{
    return 0;
}
