/* Stand-in for the members of Windows' user32.dll that ScreenBite P/Invokes, built on Xlib as
 * libuser32.so beside ScreenBite.exe, where Mono finds it for DllImport("user32.dll"). Under
 * Mono's X11 driver a Control.Handle is an X window id, so each member works on the X display. */
#include <X11/Xlib.h>
#include <X11/keysym.h>

typedef struct { int x, y; } POINT;
typedef struct { int left, top, right, bottom; } RECT;

static Display *display;
static Window captured;

static Display *open_display(void)
{
	if (!display)
		display = XOpenDisplay(NULL);
	return display;
}

static unsigned int pointer_state(void)
{
	Window root, child;
	int root_x, root_y, x, y;
	unsigned int mask = 0;
	XQueryPointer(open_display(), DefaultRootWindow(display), &root, &child, &root_x, &root_y, &x, &y, &mask);
	return mask;
}

/* The modifier bit that carries Num Lock, found in the modifier map. */
static unsigned int num_lock_mask(void)
{
	unsigned int mask = 0;
	KeyCode num = XKeysymToKeycode(display, XK_Num_Lock);
	XModifierKeymap *map = XGetModifierMapping(display);
	for (int i = 0; i < 8 * map->max_keypermod; i++)
		if (num && map->modifiermap[i] == num)
			mask = 1u << (i / map->max_keypermod);
	XFreeModifiermap(map);
	return mask;
}

/* Bit 0x8000 while the key is down, bit 1 while Caps Lock or Num Lock is on. */
short GetKeyState(int vk)
{
	KeySym sym = vk == 0x14 ? XK_Caps_Lock : vk == 0x90 ? XK_Num_Lock : vk == 0x2D ? XK_Insert : NoSymbol;
	if (sym == NoSymbol || !open_display())
		return 0;
	char keys[32];
	XQueryKeymap(display, keys);
	KeyCode code = XKeysymToKeycode(display, sym);
	int state = code && (keys[code / 8] & (1 << (code % 8))) ? 0x8000 : 0;
	unsigned int toggle = vk == 0x14 ? LockMask : vk == 0x90 ? num_lock_mask() : 0;
	if (pointer_state() & toggle)
		state |= 1;
	return (short)state;
}

/* The deepest viewable window under the screen point. */
Window WindowFromPoint(POINT point)
{
	if (!open_display())
		return 0;
	Window root = DefaultRootWindow(display), window = root, child;
	int x, y;
	while (XTranslateCoordinates(display, root, window, point.x, point.y, &x, &y, &child) && child != None)
		window = child;
	return window;
}

int GetWindowRect(Window window, RECT *rect)
{
	XWindowAttributes attributes;
	Window child;
	int x, y;
	if (!window || !open_display() || !XGetWindowAttributes(display, window, &attributes))
		return 0;
	XTranslateCoordinates(display, window, attributes.root, 0, 0, &x, &y, &child);
	rect->left = x;
	rect->top = y;
	rect->right = x + attributes.width;
	rect->bottom = y + attributes.height;
	return 1;
}

void ClientToScreen(Window window, POINT *point)
{
	Window child;
	if (open_display())
		XTranslateCoordinates(display, window, DefaultRootWindow(display), point->x, point->y, &point->x, &point->y, &child);
}

Window SetCapture(Window window)
{
	Window previous = captured;
	captured = window;
	return previous;
}

/* The captured window while a pointer button is held; capture ends on button up. */
Window GetCapture(void)
{
	if (open_display() && !(pointer_state() & (Button1Mask | Button2Mask | Button3Mask | Button4Mask | Button5Mask)))
		captured = 0;
	return captured;
}

static void expose_tree(Window window)
{
	Window root, parent, *children;
	unsigned int count;
	XClearArea(display, window, 0, 0, 0, 0, True);
	if (!XQueryTree(display, window, &root, &parent, &children, &count))
		return;
	for (unsigned int i = 0; i < count; i++)
		expose_tree(children[i]);
	if (children)
		XFree(children);
}

/* A zero window repaints every window on the screen. */
void InvalidateRect(Window window, void *rect, int erase)
{
	if (!open_display())
		return;
	if (window)
		XClearArea(display, window, 0, 0, 0, 0, True);
	else
		expose_tree(DefaultRootWindow(display));
	XFlush(display);
}

/* The top-level window that has the input focus, else the root window. With the focus on
 * PointerRoot or the root window, as without a window manager, the keyboard goes to the top-level
 * under the pointer. */
Window GetForegroundWindow(void)
{
	Window root = open_display() ? DefaultRootWindow(display) : 0, focus, parent, *children;
	unsigned int count;
	int revert, x, y;
	if (!root)
		return 0;
	XGetInputFocus(display, &focus, &revert);
	if (focus == PointerRoot || focus == root)
		XQueryPointer(display, root, &parent, &focus, &x, &y, &x, &y, &count);
	if (focus == None)
		return root;
	for (Window window = focus; window != root; window = parent)
	{
		if (!XQueryTree(display, window, &root, &parent, &children, &count))
			return DefaultRootWindow(display);
		if (children)
			XFree(children);
		if (parent == root)
			return window;
	}
	return root;
}
