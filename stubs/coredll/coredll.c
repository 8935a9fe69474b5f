/**
 * Stand-in for Windows CE's coredll.dll, the device's operating system, which does not exist here.
 * Built as libcoredll.so beside the exe, where Mono loads it for DllImport("coredll.dll").
 * It holds only the functions that the program calls, working on the windows of the X display.
 */
#include <stdint.h>
#include <X11/Xlib.h>

#define WM_SIZE 0x0005
#define SIZE_MAXIMIZED 2

/**
 * Injects a key event on the device: the program only sends key 0 after handling a key itself
 */
void keybd_event(unsigned char bVk, unsigned char bScan, int dwFlags, int dwExtraInfo) {
}

/**
 * True when a window name equals a UTF-16 caption
 */
static int SameCaption(const char *name, const uint16_t *caption) {
	while (*name && (unsigned char)*name == *caption) {
		name++;
		caption++;
	}
	return *name == 0 && *caption == 0;
}

/**
 * Searches a window and the window tree below it for a window name
 */
static Window FindByName(Display *display, Window window, const uint16_t *caption) {
	char *name = NULL;
	Window root, parent, *children = NULL, found = 0;
	unsigned int count, i;
	
	if (XFetchName(display, window, &name) && name != NULL) {
		if (SameCaption(name, caption)) {
			found = window;
		}
		XFree(name);
	}
	if (found == 0 && XQueryTree(display, window, &root, &parent, &children, &count)) {
		for (i = 0; i < count && found == 0; i++) {
			found = FindByName(display, children[i], caption);
		}
		if (children != NULL) {
			XFree(children);
		}
	}
	return found;
}

/**
 * Finds the window with a caption, whatever its class; 0 when there is none
 */
intptr_t FindWindowW(const uint16_t *className, const uint16_t *caption) {
	Display *display = XOpenDisplay(NULL);
	Window found;
	
	if (display == NULL) {
		return 0;
	}
	found = FindByName(display, DefaultRootWindow(display), caption);
	XCloseDisplay(display);
	return (intptr_t)found;
}

/**
 * Sends a message to a window: WM_SIZE with SIZE_MAXIMIZED makes it screen-sized and raises it
 */
intptr_t SendMessageW(intptr_t hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam) {
	Display *display;
	
	if (msg != WM_SIZE || wParam != SIZE_MAXIMIZED || (display = XOpenDisplay(NULL)) == NULL) {
		return 0;
	}
	XMoveResizeWindow(display, (Window)hWnd, 0, 0, DisplayWidth(display, DefaultScreen(display)), DisplayHeight(display, DefaultScreen(display)));
	XRaiseWindow(display, (Window)hWnd);
	XCloseDisplay(display);
	return 0;
}
