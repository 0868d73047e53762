/*
 * Stand-in for the user32.dll calls the program makes. Mono's WinForms keeps its
 * own windows, so native window handles do not exist here: lookups find no window and
 * messages to a handle go nowhere, which the calling code already handles as "no such
 * window".
 */
#include <string.h>

typedef struct { int left, top, right, bottom; } RECT;

int FindWindow(const char *className, const char *windowName) { return 0; }
int FindWindowA(const char *className, const char *windowName) { return 0; }
int SendMessage(void *hwnd, unsigned msg, long wParam, long lParam) { return 0; }
int SendMessageA(void *hwnd, unsigned msg, long wParam, long lParam) { return 0; }
int PostMessage(void *hwnd, int msg, int wParam, int lParam) { return 0; }
int IsWindow(void *hwnd) { return 0; }
int IsWindowVisible(void *hwnd) { return 0; }
int GetClientRect(void *hwnd, RECT *rect) { if (rect) memset(rect, 0, sizeof *rect); return 0; }
int GetWindowRect(void *hwnd, RECT *rect) { if (rect) memset(rect, 0, sizeof *rect); return 0; }
void *GetDesktopWindow(void) { return 0; }
void *OpenInputDesktop(int flags, int inherit, int access) { return 0; }
int GetUserObjectInformation(void *obj, int index, void *info, int length, int *needed) { if (needed) *needed = 0; return 0; }
int CloseDesktop(void *desktop) { return 0; }
int SetForegroundWindow(void *hwnd) { return 0; }
int ShowWindow(void *hwnd, int cmd) { return 0; }
int SetWindowLong(void *hwnd, int index, long value) { return 0; }
int GetWindowLong(void *hwnd, int index) { return 0; }
int SetWindowPos(void *hwnd, void *after, int x, int y, int cx, int cy, unsigned flags) { return 0; }
int GetSubMenu(int menu, int pos) { return 0; }
int SetMenuItemInfoA(int menu, int item, int byPosition, void *info) { return 0; }
void *RegisterSuspendResumeNotification(void *recipient, int flags) { return 0; }
int UnregisterSuspendResumeNotification(void *handle) { return 0; }
int AttachThreadInput(int attach, int to, int doAttach) { return 0; }
int GetWindowThreadProcessId(void *hwnd, int *pid) { if (pid) *pid = 0; return 0; }
void *GetForegroundWindow(void) { return 0; }
int EnumChildWindows(void *parent, void *callback, long param) { return 0; }
int SystemParametersInfoA(unsigned action, unsigned param, void *pv, unsigned winIni) { return 0; }
int GetWindowText(void *hwnd, char *buffer, int length) { if (buffer && length > 0) buffer[0] = 0; return 0; }
int IsIconic(void *hwnd) { return 0; }
int OpenIcon(void *hwnd) { return 0; }

/* Synthesized mouse input: there is no Windows input queue to put it in. */
void mouse_event(int flags, int dx, int dy, int data, long extraInfo) { }
