/*
 * Stand-in for the Windows user32.dll calls that DraleToTT makes (MainForm's key translation and
 * GlobalHotkey), for running under Mono on Linux. Built into libuser32.so, which Mono loads for
 * DllImport("user32.dll") from beside DraleToTT.exe or from LD_LIBRARY_PATH.
 */
#include <dlfcn.h>
#include <string.h>

#define VK_SHIFT 0x10
#define VK_LSHIFT 0xA0
#define VK_RSHIFT 0xA1
#define KEY_DOWN 0x80

/* Fills the 256-byte key state; Shift is read from the X server's keymap when there is one. */
int GetKeyboardState(unsigned char *keyState)
{
    static void *x11;
    static void *display;
    static void *(*openDisplay)(const char *);
    static int (*queryKeymap)(void *, char *);
    static unsigned char (*keysymToKeycode)(void *, unsigned long);
    char keys[32];
    unsigned char left, right;

    memset(keyState, 0, 256);
    if (!x11 && (x11 = dlopen("libX11.so.6", RTLD_LAZY)) != NULL) {
        openDisplay = dlsym(x11, "XOpenDisplay");
        queryKeymap = dlsym(x11, "XQueryKeymap");
        keysymToKeycode = dlsym(x11, "XKeysymToKeycode");
        display = openDisplay ? openDisplay(NULL) : NULL;
    }
    if (!display || !queryKeymap || !keysymToKeycode)
        return 1;
    queryKeymap(display, keys);
    left = keysymToKeycode(display, 0xffe1);  /* Shift_L */
    right = keysymToKeycode(display, 0xffe2); /* Shift_R */
    if (keys[left / 8] & (1 << (left % 8)))
        keyState[VK_LSHIFT] = KEY_DOWN;
    if (keys[right / 8] & (1 << (right % 8)))
        keyState[VK_RSHIFT] = KEY_DOWN;
    if (keyState[VK_LSHIFT] || keyState[VK_RSHIFT])
        keyState[VK_SHIFT] = KEY_DOWN;
    return 1;
}

/* Turns a virtual key into its character: letters, digits and space. Returns 1 when it wrote one. */
int ToAscii(int virtualKey, int scanCode, const unsigned char *keyState, unsigned int *character, int flags)
{
    int key = virtualKey & 0xFF;
    int shift = keyState != NULL && (keyState[VK_SHIFT] & KEY_DOWN);

    if (key >= 'A' && key <= 'Z') {
        *character = shift ? key : key - 'A' + 'a';
        return 1;
    }
    if ((key >= '0' && key <= '9') || key == ' ') {
        *character = key;
        return 1;
    }
    return 0;
}

/* Nothing here can deliver a system-wide key, so registration always fails. */
int RegisterHotKey(void *window, int id, unsigned int modifiers, unsigned int virtualKey)
{
    return 0;
}

int UnregisterHotKey(void *window, int id)
{
    return 0;
}
