/*
 * Stand-in for the three user32.dll functions that print.cs calls, built as libuser32.so beside
 * BRARIVO.exe for Mono. It is not Windows: this host has no native window to find, so FindWindow
 * answers none and print skips its bring-to-front step, as its code does when no window matches.
 */
#include <stddef.h>

void *FindWindow(const char *lpClassName, const char *lpWindowName)
{
    return NULL;
}

int SetForegroundWindow(void *hWnd)
{
    return 0;
}

int ShowWindowAsync(void *hWnd, int nCmdShow)
{
    return 0;
}
