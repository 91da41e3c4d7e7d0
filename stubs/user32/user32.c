/*
 * Stand-in for Windows' user32.dll on machines without it (Linux under Mono).
 * Windows' window manager is not rebuilt here: each function that WinApi imports
 * returns what user32 returns on success and does nothing else.
 * Mono resolves DllImport("user32.dll") to libuser32.so beside the assembly.
 */
#include <stdint.h>

typedef struct
{
    uint32_t size;
    void *handle;
    uint32_t flags;
    uint32_t count;
    uint32_t time_out;
} flash_info;

/* The window's state before the call: 0, it was not drawn as active. */
int FlashWindowEx(flash_info *info)
{
    (void)info;
    return 0;
}

/* Nonzero: the capture was released. */
int ReleaseCapture(void)
{
    return 1;
}

/* The result of WM_SETREDRAW and WM_NCLBUTTONDOWN once processed: 0. */
intptr_t SendMessage(void *window, int message, int w_param, int l_param)
{
    (void)window;
    (void)message;
    (void)w_param;
    (void)l_param;
    return 0;
}

/* Nonzero: the window was placed. */
int SetWindowPos(void *window, void *insert_after, int x, int y, int width, int height, uint32_t flags)
{
    (void)window;
    (void)insert_after;
    (void)x;
    (void)y;
    (void)width;
    (void)height;
    (void)flags;
    return 1;
}
