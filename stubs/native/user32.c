/* Stand-in for the Windows user32.dll functions that PublicTool calls to let a borderless window
 * be dragged (ReleaseCapture, then SendMessage with WM_SYSCOMMAND). There is no Windows message
 * queue here: ReleaseCapture succeeds and SendMessage is not handled (0). Built by
 * stubs/native/Native.targets. */
#include <stdint.h>

int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(intptr_t hwnd, int msg, int wparam, int lparam)
{
    (void)hwnd;
    (void)msg;
    (void)wparam;
    (void)lparam;
    return 0;
}
