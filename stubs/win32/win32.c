/* Stands in under Mono for the Windows DLL entries aIE calls that Mono lacks or only stubs: user32 (SetWindowLong, GetWindowLong, ReleaseCapture, SendMessage, SetForegroundWindow, RegisterHotKey, UnregisterHotKey), wininet (InternetGetConnectedState), kernel32 (SetProcessWorkingSetSize). src/App.config maps them here with <dllmap>.
   Build: gcc -shared -fPIC -o libaiewin32.so win32.c */
#include <stdint.h>
#include <ifaddrs.h>
#include <net/if.h>
#include <sys/socket.h>

/* Window longs, kept per window handle and index (GWL_STYLE, GWL_EXSTYLE, ...) in a small table. */
#define SLOTS 64
static struct { void *hwnd; int32_t index, value; } table[SLOTS];
static int used, next_free;

static int find(void *hwnd, int32_t index)
{
    for (int i = 0; i < used; i++)
        if (table[i].hwnd == hwnd && table[i].index == index)
            return i;
    return -1;
}

intptr_t GetWindowLong(void *hwnd, int32_t index)
{
    int i = find(hwnd, index);
    return i < 0 ? 0 : table[i].value;
}

/* Returns the previous value, as Windows does. When the table is full the oldest slot is reused. */
intptr_t SetWindowLong(void *hwnd, int32_t index, int32_t value)
{
    int i = find(hwnd, index);
    int32_t old = 0;
    if (i < 0) {
        if (used < SLOTS)
            i = used++;
        else
            i = next_free, next_free = (next_free + 1) % SLOTS;
        table[i].hwnd = hwnd;
        table[i].index = index;
    } else {
        old = table[i].value;
    }
    table[i].value = value;
    return old;
}

int ReleaseCapture(void) { return 1; }
int SetForegroundWindow(void *hwnd) { (void)hwnd; return 1; }
int RegisterHotKey(void *hwnd, int32_t id, uint32_t mods, uint32_t vk) { (void)hwnd; (void)id; (void)mods; (void)vk; return 1; }
int UnregisterHotKey(void *hwnd, int32_t id) { (void)hwnd; (void)id; return 1; }
intptr_t SendMessage(void *hwnd, int32_t msg, intptr_t wparam, intptr_t lparam) { (void)hwnd; (void)msg; (void)wparam; (void)lparam; return 0; }

/* Connected when an interface other than loopback is up and has an IPv4 or IPv6 address. */
int InternetGetConnectedState(int32_t *flags, int32_t reserved)
{
    (void)reserved;
    struct ifaddrs *list, *a;
    int up = 0;
    if (flags)
        *flags = 0;
    if (getifaddrs(&list) != 0)
        return 0;
    for (a = list; a && !up; a = a->ifa_next)
        up = a->ifa_addr && (a->ifa_addr->sa_family == AF_INET || a->ifa_addr->sa_family == AF_INET6)
             && (a->ifa_flags & IFF_UP) && !(a->ifa_flags & IFF_LOOPBACK);
    freeifaddrs(list);
    return up;
}

int SetProcessWorkingSetSize(intptr_t process, intptr_t min, intptr_t max) { (void)process; (void)min; (void)max; return 1; }
