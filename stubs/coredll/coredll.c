/*
 * Stand-in for coredll.dll, the Windows CE system library, on Linux under Mono.
 * Mono loads this file (libcoredll.so, beside the assemblies) for DllImport("coredll.dll").
 * Only the calls the code reaches are here:
 *   GetDeviceUniqueID  (VelvizaActivation WindowsCEIdGenerator)  an id for this machine: SHA-1 (libcrypto) of /etc/machine-id and the salt
 *   keybd_event        (VelvizaFRSBase TabHelper)                the key is sent into the X display through XTest
 *   AlphaBlend         (VelvizaGps AlphaBlender)                 a constant-alpha blend done with cairo on libgdiplus' graphics
 */
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <X11/extensions/XTest.h>
#include <openssl/evp.h>

/* ---- GetDeviceUniqueID ---- */

#define E_FAIL 0x80004005

/* HRESULT GetDeviceUniqueID(LPBYTE pbApplicationData, DWORD cbApplicationData, DWORD dwDeviceIDVersion,
 *                           LPBYTE pbDeviceIDOutput, DWORD *pcbDeviceIDOutput)
 * The id is the SHA-1 of this machine's id (machine-id) followed by the application's salt: the same on
 * every call on this machine, different for each salt. Up to 20 bytes are written. */
int GetDeviceUniqueID(const uint8_t *salt, uint32_t saltSize, uint32_t version, uint8_t *id, uint32_t *idSize)
{
    static const char *paths[] = { "/etc/machine-id", "/var/lib/dbus/machine-id" };
    char machine[128];
    size_t n = 0;
    uint8_t digest[20];
    EVP_MD_CTX *sha1;
    int i;

    for (i = 0; i < 2 && n == 0; i++) {
        FILE *f = fopen(paths[i], "r");
        if (f) {
            n = fread(machine, 1, sizeof machine, f);
            fclose(f);
        }
    }
    while (n > 0 && (machine[n - 1] == '\n' || machine[n - 1] == ' '))
        n--;
    if (n == 0)
        return (int) E_FAIL;

    sha1 = EVP_MD_CTX_new();
    EVP_DigestInit_ex(sha1, EVP_sha1(), NULL);
    EVP_DigestUpdate(sha1, machine, n);
    EVP_DigestUpdate(sha1, salt, saltSize);
    EVP_DigestFinal_ex(sha1, digest, NULL);
    EVP_MD_CTX_free(sha1);
    if (*idSize > sizeof digest)
        *idSize = sizeof digest;
    memcpy(id, digest, *idSize);
    return 0;
}

/* ---- keybd_event ---- */

#define KEYEVENTF_KEYUP 0x2

/* The Windows virtual keys the code sends, as X keysyms. */
static KeySym keysym_of(uint8_t vk)
{
    switch (vk) {
    case 0x08: return XK_BackSpace;
    case 0x0D: return XK_Return;
    case 0x26: return XK_Up;
    case 0x28: return XK_Down;
    default:   return NoSymbol;
    }
}

/* With no window manager (Xvfb) the X focus stays PointerRoot and keys would go to whatever lies under the
 * pointer; as a window manager would, the focus is given to the topmost window on the screen. Mono hands
 * every key its windows receive to the control that has the focus in the program. */
static void focus_topmost_window(Display *display)
{
    Window focus, root, parent, *children;
    unsigned int n;
    int revert;
    XWindowAttributes attributes;

    XGetInputFocus(display, &focus, &revert);
    if (focus != PointerRoot && focus != None)
        return;
    if (!XQueryTree(display, DefaultRootWindow(display), &root, &parent, &children, &n))
        return;
    while (n-- > 0) {
        /* children are listed from the bottom of the stack to the top */
        if (XGetWindowAttributes(display, children[n], &attributes) && attributes.map_state == IsViewable
            && attributes.class == InputOutput) {
            XSetInputFocus(display, children[n], RevertToPointerRoot, CurrentTime);
            break;
        }
    }
    if (children)
        XFree(children);
}

/* void keybd_event(BYTE bVk, BYTE bScan, DWORD dwFlags, DWORD dwExtraInfo): the key goes down (or up with
 * KEYEVENTF_KEYUP) in the X display named by DISPLAY, so the window with the keyboard focus receives it. */
void keybd_event(uint8_t vk, uint8_t scan, uint32_t flags, uint32_t extra)
{
    static Display *display;
    KeyCode code;

    if (display == NULL && (display = XOpenDisplay(NULL)) == NULL)
        return;
    code = XKeysymToKeycode(display, keysym_of(vk));
    if (code == 0)
        return;
    focus_topmost_window(display);
    XTestFakeKeyEvent(display, code, (flags & KEYEVENTF_KEYUP) ? False : True, CurrentTime);
    XFlush(display);
}

/* ---- AlphaBlend ---- */

/* Under Mono, Graphics.GetHdc gives libgdiplus' own GpGraphics pointer (libgdiplus has no GDI device
 * context). Its first fields are the back end (0 = cairo) and the cairo context that draws on the
 * window or bitmap; the blend is done with cairo, loaded by libgdiplus in this process. */
typedef struct { int backend; void *ct; } GdipGraphics;

typedef struct { uint8_t BlendOp, BlendFlags, SourceConstantAlpha, AlphaFormat; } BLENDFUNCTION;

#define CAIRO_CONTENT_COLOR 0x1000

/* BOOL AlphaBlend(HDC hdcDest, int xDest, int yDest, int cxDest, int cyDest, HDC hdcSrc, int xSrc, int ySrc,
 *                 int cxSrc, int cySrc, BLENDFUNCTION blendFunction)
 * Blends the source rectangle over the destination rectangle (stretched to it) with the constant alpha
 * SourceConstantAlpha/255, in device coordinates. AlphaFormat 0: the source's own alpha is not used. */
int AlphaBlend(GdipGraphics *dest, int xd, int yd, int wd, int hd, GdipGraphics *src, int xs, int ys, int ws, int hs,
               BLENDFUNCTION blend)
{
    static void *cairo;
    void *(*get_target)(void *);
    void (*fn)(void *);
    void (*rect)(void *, double, double, double, double);
    void (*xy)(void *, double, double);
    void (*push_group)(void *, int);
    void (*set_source_surface)(void *, void *, double, double);
    void (*paint_with_alpha)(void *, double);
    void *ct;

    if (dest == NULL || src == NULL || dest->backend != 0 || src->backend != 0 || ws <= 0 || hs <= 0)
        return 0;
    if (cairo == NULL && (cairo = dlopen("libcairo.so.2", RTLD_LAZY)) == NULL)
        return 0;
    ct = dest->ct;
    get_target = (void *(*)(void *)) dlsym(cairo, "cairo_get_target");
    rect = (void (*)(void *, double, double, double, double)) dlsym(cairo, "cairo_rectangle");
    push_group = (void (*)(void *, int)) dlsym(cairo, "cairo_push_group_with_content");
    set_source_surface = (void (*)(void *, void *, double, double)) dlsym(cairo, "cairo_set_source_surface");
    paint_with_alpha = (void (*)(void *, double)) dlsym(cairo, "cairo_paint_with_alpha");

    fn = (void (*)(void *)) dlsym(cairo, "cairo_save"); fn(ct);
    fn = (void (*)(void *)) dlsym(cairo, "cairo_identity_matrix"); fn(ct);
    rect(ct, xd, yd, wd, hd);
    fn = (void (*)(void *)) dlsym(cairo, "cairo_clip"); fn(ct);
    xy = (void (*)(void *, double, double)) dlsym(cairo, "cairo_translate"); xy(ct, xd, yd);
    xy = (void (*)(void *, double, double)) dlsym(cairo, "cairo_scale"); xy(ct, (double) wd / ws, (double) hd / hs);
    /* an opaque copy of the source rectangle, then painted over the destination with the constant alpha */
    push_group(ct, CAIRO_CONTENT_COLOR);
    set_source_surface(ct, get_target(src->ct), -xs, -ys);
    fn = (void (*)(void *)) dlsym(cairo, "cairo_paint"); fn(ct);
    fn = (void (*)(void *)) dlsym(cairo, "cairo_pop_group_to_source"); fn(ct);
    paint_with_alpha(ct, blend.SourceConstantAlpha / 255.0);
    fn = (void (*)(void *)) dlsym(cairo, "cairo_restore"); fn(ct);
    return 1;
}
