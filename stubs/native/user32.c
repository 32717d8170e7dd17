/* Stand-in for the Windows user32.dll functions that PublicTool and NorviTra call: ReleaseCapture
 * and SendMessage with WM_SYSCOMMAND let a borderless window be dragged, GetFocus names the
 * control with the keyboard focus, ShowWindowAsync and SetForegroundWindow bring a running copy's
 * window forward. There is no Windows message queue or window manager here: ReleaseCapture
 * succeeds, SendMessage is not handled (0), no native window has the focus (GetFocus gives 0) and
 * no window is restored or brought forward (0). Built by stubs/native/Native.targets. */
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

intptr_t GetFocus(void)
{
    return 0;
}

int ShowWindowAsync(intptr_t hwnd, int cmdshow)
{
    (void)hwnd;
    (void)cmdshow;
    return 0;
}

int SetForegroundWindow(intptr_t hwnd)
{
    (void)hwnd;
    return 0;
}
