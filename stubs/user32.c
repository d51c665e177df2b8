/*
 * user32.dll の代替 (Linux/Mono 用スタブ)。
 * Windows の user32.dll が無い環境で、FormMain の記録処理が呼ぶ 3 関数だけを X サーバーから答える。
 * libuser32.so としてプログラムの EXE と同じフォルダーにビルドされ、Mono が "user32.dll" として読み込む。
 */
#include <X11/Xlib.h>
#include <X11/extensions/XRes.h>

typedef struct { int x, y; } POINT;

static Display *display(void)
{
    static Display *d;
    if (!d) d = XOpenDisplay(NULL);
    return d;
}

/* 仮想キーコード(VK_LBUTTON=1, VK_RBUTTON=2)のボタンが押されていれば 0x8000 */
short GetAsyncKeyState(int vKey)
{
    Display *d = display();
    Window root, child;
    int rx, ry, wx, wy;
    unsigned int mask = 0;
    XQueryPointer(d, DefaultRootWindow(d), &root, &child, &rx, &ry, &wx, &wy, &mask);
    if (vKey == 1) return (mask & Button1Mask) ? (short)0x8000 : 0;
    if (vKey == 2) return (mask & Button3Mask) ? (short)0x8000 : 0;
    return 0;
}

/* 座標にあるトップレベルウィンドウ(無ければ 0) */
Window WindowFromPoint(POINT pt)
{
    Display *d = display();
    Window child = 0;
    int x, y;
    XTranslateCoordinates(d, DefaultRootWindow(d), DefaultRootWindow(d), pt.x, pt.y, &x, &y, &child);
    return child;
}

/* ウィンドウを所有するプロセスの ID を X-Resource 拡張から取得し、スレッド ID としても返す(不明なら 0) */
unsigned int GetWindowThreadProcessId(Window w, unsigned int *processId)
{
    XResClientIdSpec spec = { w, XRES_CLIENT_ID_PID_MASK };
    XResClientIdValue *ids = NULL;
    long count = 0, i;
    pid_t pid = -1;
    *processId = 0;
    if (XResQueryClientIds(display(), 1, &spec, &count, &ids) != Success) return 0;
    for (i = 0; i < count && pid < 0; i++) pid = XResGetClientPid(&ids[i]);
    XResClientIdsDestroy(count, ids);
    if (pid < 0) return 0;
    *processId = (unsigned int)pid;
    return (unsigned int)pid;
}
