/* Stand-in for the Windows user32.dll, built as libuser32.so for Mono, whose Windows Forms raise and
   focus their own windows: it keeps which window the program made the foreground window. */
#include <stddef.h>

static void *foreground = NULL;

void *GetForegroundWindow(void)
{
    return foreground;
}

int SetForegroundWindow(void *window)
{
    foreground = window;
    return window != NULL;
}
