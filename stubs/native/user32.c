/* Stand-in for the Windows user32.dll functions that PublicTool and NorviTra call: ReleaseCapture
 * and SendMessage with WM_SYSCOMMAND let a borderless window be dragged, GetFocus names the
 * control with the keyboard focus, ShowWindowAsync and SetForegroundWindow bring a running copy's
 * window forward. There is no Windows message queue or window manager here: ReleaseCapture
 * succeeds, SendMessage is not handled (0) and no window is restored or brought forward (0).
 * The windows are those of Mono's System.Windows.Forms, which keeps the keyboard focus itself:
 * GetFocus asks it (XplatUI.GetFocus, through Mono's embedding API) and gives that window's
 * handle, or 0 outside Mono. Built by stubs/native/Native.targets. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stddef.h>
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
    void *(*image_loaded)(const char *) = dlsym(RTLD_DEFAULT, "mono_image_loaded");
    void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
    void *(*method_from_name)(void *, const char *, int) = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    void *(*runtime_invoke)(void *, void *, void **, void **) = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    void *(*unbox)(void *) = dlsym(RTLD_DEFAULT, "mono_object_unbox");
    if (!image_loaded || !class_from_name || !method_from_name || !runtime_invoke || !unbox)
        return 0;
    void *image = image_loaded("System.Windows.Forms");
    void *xplatui = image ? class_from_name(image, "System.Windows.Forms", "XplatUI") : NULL;
    void *method = xplatui ? method_from_name(xplatui, "GetFocus", 0) : NULL;
    void *exception = NULL;
    void *focus = method ? runtime_invoke(method, NULL, NULL, &exception) : NULL;
    return focus && !exception ? *(intptr_t *)unbox(focus) : 0;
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
