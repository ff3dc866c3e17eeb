/*
 * Stand-in for Windows' user32: the five window functions that the screen saver's preview path
 * calls, over X11. Under Mono a Form's Handle is its X client window, which sits inside the
 * top-level window that Mono made for the form. Built into libuser32.so beside the exe; the exe's
 * config maps user32.dll to it. X errors (a window that is gone) are caught, never fatal.
 */
#include <stdint.h>
#include <X11/Xlib.h>

static Display *display;
static int failed;

static int remember_error(Display *d, XErrorEvent *error)
{
    (void)d;
    (void)error;
    failed = 1;
    return 0;
}

/* Opens the display on first use and catches X errors until end_call. */
static XErrorHandler begin_call(void)
{
    if (!display)
        display = XOpenDisplay(NULL);
    failed = 0;
    return XSetErrorHandler(remember_error);
}

static int end_call(XErrorHandler previous)
{
    XSync(display, False);
    XSetErrorHandler(previous);
    return !failed;
}

/* The window that holds the given one directly below the root: Mono's top-level window for a
   form's client window, or the window itself when it is top-level. */
static Window holder(Window window)
{
    Window root, parent, *children = NULL;
    unsigned int count;

    if (!XQueryTree(display, window, &root, &parent, &children, &count))
        return window;
    if (children)
        XFree(children);
    return parent == root ? window : parent;
}

/* Fills left, top, right and bottom in screen coordinates. */
intptr_t GetWindowRect(intptr_t window, int *rectangle)
{
    XErrorHandler previous = begin_call();
    XWindowAttributes attributes;
    Window child;
    int x = 0, y = 0;

    if (display && XGetWindowAttributes(display, (Window)window, &attributes)) {
        XTranslateCoordinates(display, (Window)window, attributes.root, 0, 0, &x, &y, &child);
        rectangle[0] = x;
        rectangle[1] = y;
        rectangle[2] = x + attributes.width;
        rectangle[3] = y + attributes.height;
    }
    return display && end_call(previous);
}

/* Moves the window that holds the child into the parent, at its top left corner. */
intptr_t SetParent(intptr_t child, intptr_t parent)
{
    XErrorHandler previous = begin_call();

    if (!display)
        return 0;
    XReparentWindow(display, holder((Window)child), (Window)parent, 0, 0);
    return end_call(previous) ? DefaultRootWindow(display) : 0;
}

/* A child window has no frame or caption to take away: nothing to change. */
int32_t SetWindowLong(intptr_t window, int32_t index, int32_t value)
{
    (void)window;
    (void)index;
    (void)value;
    return 0;
}

#define SWP_SHOWWINDOW 0x40

/* Moves and resizes the window that holds the given one, and the given one with it; maps both
   when asked to show them. */
int32_t SetWindowPos(intptr_t window, intptr_t insertAfter, int32_t x, int32_t y, int32_t width, int32_t height, int32_t flags)
{
    XErrorHandler previous = begin_call();
    Window outer;

    (void)insertAfter;
    if (!display)
        return 0;
    outer = holder((Window)window);
    XMoveResizeWindow(display, outer, x, y, width, height);
    if (outer != (Window)window)
        XResizeWindow(display, (Window)window, width, height);
    if (flags & SWP_SHOWWINDOW) {
        XMapWindow(display, (Window)window);
        XMapWindow(display, outer);
    }
    return end_call(previous);
}

/* Viewable: mapped, and so are all its ancestors. False once the window is gone. */
int IsWindowVisible(intptr_t window)
{
    XErrorHandler previous = begin_call();
    XWindowAttributes attributes;
    int viewable;

    if (!display)
        return 0;
    viewable = XGetWindowAttributes(display, (Window)window, &attributes) && attributes.map_state == IsViewable;
    return end_call(previous) && viewable;
}
