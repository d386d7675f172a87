/*
 * Stand-in for the user32.dll functions that FormMain declares with [DllImport("user32.dll")]:
 * GetSystemMenu, GetMenuItemCount, DrawMenuBar and RemoveMenu (used to remove the title-bar close
 * button). On Linux the project builds this file into libuser32.so next to GalvoLin.exe, where
 * Mono finds it. Under Mono the window has no system menu to change, so each function only
 * returns: GetSystemMenu 0 (no menu), GetMenuItemCount 0, DrawMenuBar and RemoveMenu 1 (TRUE).
 * On Windows the real user32.dll is used and this file is not built.
 */

void *GetSystemMenu(void *hWnd, int bRevert)
{
    (void)hWnd;
    (void)bRevert;
    return 0;
}

int GetMenuItemCount(void *hMenu)
{
    (void)hMenu;
    return 0;
}

int DrawMenuBar(void *hWnd)
{
    (void)hWnd;
    return 1;
}

int RemoveMenu(void *hMenu, unsigned int uPosition, unsigned int uFlags)
{
    (void)hMenu;
    (void)uPosition;
    (void)uFlags;
    return 1;
}
