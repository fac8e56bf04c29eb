/* Stand-in for the Windows user32.dll, built as libuser32.so for Mono. Windows Forms raise and focus
   their own windows here: SetForegroundWindow keeps which window the program made the foreground
   window. FindWindow looks for a top-level window by its title through X11 (libX11, loaded when
   first needed); there are no window classes, so the class name is not compared. */
#include <stddef.h>
#include <string.h>
#include <dlfcn.h>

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

typedef unsigned long XID;
static void *(*XOpenDisplay_)(const char *);
static int (*XCloseDisplay_)(void *);
static XID (*XDefaultRootWindow_)(void *);
static int (*XQueryTree_)(void *, XID, XID *, XID *, XID **, unsigned int *);
static int (*XFetchName_)(void *, XID, char **);
static int (*XFree_)(void *);

static int load_x11(void)
{
    static void *x11;
    if (x11 == NULL && (x11 = dlopen("libX11.so.6", RTLD_LAZY)) != NULL) {
        XOpenDisplay_ = dlsym(x11, "XOpenDisplay");
        XCloseDisplay_ = dlsym(x11, "XCloseDisplay");
        XDefaultRootWindow_ = dlsym(x11, "XDefaultRootWindow");
        XQueryTree_ = dlsym(x11, "XQueryTree");
        XFetchName_ = dlsym(x11, "XFetchName");
        XFree_ = dlsym(x11, "XFree");
    }
    return x11 != NULL;
}

/* The window, or the first of its descendants, whose title is name; 0 when there is none. */
static XID find(void *display, XID window, const char *name)
{
    char *title = NULL;
    if (XFetchName_(display, window, &title) && title != NULL) {
        int same = strcmp(title, name) == 0;
        XFree_(title);
        if (same)
            return window;
    }
    XID root, parent, *children = NULL, found = 0;
    unsigned int count = 0;
    if (XQueryTree_(display, window, &root, &parent, &children, &count)) {
        for (unsigned int i = 0; i < count && found == 0; i++)
            found = find(display, children[i], name);
        if (children != NULL)
            XFree_(children);
    }
    return found;
}

void *FindWindow(const char *className, const char *windowName)
{
    if (windowName == NULL || !load_x11())
        return NULL;
    void *display = XOpenDisplay_(NULL);
    if (display == NULL)
        return NULL;
    XID window = find(display, XDefaultRootWindow_(display), windowName);
    /* Mono draws a form in a child of its titled window (the client window), whose id is the
       form's Handle: that one is the window Windows Forms knows. */
    XID root, parent, *children = NULL;
    unsigned int count = 0;
    if (window != 0 && XQueryTree_(display, window, &root, &parent, &children, &count) && count > 0)
        window = children[0];
    if (children != NULL)
        XFree_(children);
    XCloseDisplay_(display);
    return (void *)window;
}
