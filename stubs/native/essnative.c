/*
 * Stand-in for the Windows DLLs that the add-in's P/Invoke calls reach (user32, gdi32,
 * kernel32, shell32), for running it under Mono on Linux.  PelneLin_14.dll.config maps
 * those DLLs here.
 *
 * gdi32 text calls draw for real through libgdiplus: under Mono, Graphics.GetHdc() hands
 * out the GpGraphics pointer and Font.ToHfont() the GpFont pointer, so a device context is
 * a GpGraphics and a selected font a GpFont.  user32 subclassing and tooltip messages are
 * plain stand-ins (Mono's Windows Forms delivers keys and paints itself); WH_GETMESSAGE hooks
 * are kept and run on each key message by the message filter in stubs/VisualStudio, which also
 * delivers what they post.
 * kernel32's console colours become ANSI escapes; shell32 opens links with xdg-open.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <sys/wait.h>

typedef uint16_t WCHAR;
typedef uint32_t COLORREF;
typedef struct { int left, top, right, bottom; } RECT;
typedef struct { int cx, cy; } SIZE;
typedef struct { int x, y; } POINT;
typedef struct { float X, Y, Width, Height; } GpRectF;

/* libgdiplus's flat API */
extern int GdipCreateSolidFill(uint32_t argb, void **brush);
extern int GdipDeleteBrush(void *brush);
extern int GdipFillRectangle(void *graphics, void *brush, float x, float y, float w, float h);
extern int GdipDrawString(void *graphics, const WCHAR *s, int length, void *font, const GpRectF *layout, void *format, void *brush);
extern int GdipMeasureString(void *graphics, const WCHAR *s, int length, void *font, const GpRectF *layout, void *format,
	GpRectF *box, int *fitted, int *lines);
extern int GdipStringFormatGetGenericTypographic(void **format);
extern int GdipCloneStringFormat(void *format, void **clone);
extern int GdipSetStringFormatFlags(void *format, int flags);
extern int GdipGetFontHeight(void *font, void *graphics, float *height);
extern int GdipGetFamily(void *font, void **family);
extern int GdipDeleteFontFamily(void *family);
extern int GdipGetFontStyle(void *font, int *style);
extern int GdipGetCellAscent(void *family, int style, uint16_t *ascent);
extern int GdipGetLineSpacing(void *family, int style, uint16_t *spacing);
extern int GdipSetClipRect(void *graphics, float x, float y, float w, float h, int mode);
extern int GdipResetClip(void *graphics);

#define TA_UPDATECP 1
#define TA_RIGHT 2
#define TA_CENTER 6
#define TA_BASELINE 24
#define OPAQUE 2
#define ETO_OPAQUE 2
#define ETO_CLIPPED 4

/* Objects this library makes; anything else selected into a DC is a font. */
#define BRUSH_MAGIC 0x42525348u
#define REGION_MAGIC 0x5247494fu
typedef struct { uint32_t magic; COLORREF colour; } Brush;
typedef struct { uint32_t magic; RECT rect; } Region;

typedef struct {
	void *hdc;
	void *font;
	unsigned align;
	COLORREF text, back;
	int mode;
	POINT pos;
} DC;

#define MAX_DCS 64
static DC dcs[MAX_DCS];

static DC *dc_of(void *hdc)
{
	int free_slot = -1;
	for (int i = 0; i < MAX_DCS; i++) {
		if (dcs[i].hdc == hdc) return &dcs[i];
		if (dcs[i].hdc == NULL && free_slot < 0) free_slot = i;
	}
	if (free_slot < 0) free_slot = (int)(((uintptr_t)hdc >> 4) % MAX_DCS);
	DC *dc = &dcs[free_slot];
	memset(dc, 0, sizeof *dc);
	dc->hdc = hdc;
	dc->back = 0xffffff;
	dc->mode = OPAQUE;
	return dc;
}

static uint32_t argb(COLORREF c)
{
	return 0xff000000u | ((c & 0xff) << 16) | (c & 0xff00) | ((c >> 16) & 0xff);
}

static void *typographic(void)
{
	static void *format;
	if (!format) {
		void *generic;
		GdipStringFormatGetGenericTypographic(&generic);
		GdipCloneStringFormat(generic, &format);
		GdipSetStringFormatFlags(format, 0x0800 | 0x1000);	/* measure trailing spaces, no wrap */
	}
	return format;
}

static float measure(DC *dc, const WCHAR *s, int n, float *height)
{
	GpRectF layout = { 0, 0, 100000, 100000 }, box = { 0, 0, 0, 0 };
	*height = 0;
	if (!dc->font) return 0;
	GdipGetFontHeight(dc->font, dc->hdc, height);
	if (n <= 0) return 0;
	GdipMeasureString(dc->hdc, s, n, dc->font, &layout, typographic(), &box, NULL, NULL);
	return box.Width;
}

static float ascent(DC *dc, float height)
{
	void *family = NULL;
	int style = 0;
	uint16_t cell = 0, spacing = 0;
	if (!dc->font || GdipGetFamily(dc->font, &family) != 0) return height * 0.8f;
	GdipGetFontStyle(dc->font, &style);
	GdipGetCellAscent(family, style, &cell);
	GdipGetLineSpacing(family, style, &spacing);
	GdipDeleteFontFamily(family);
	return spacing ? height * cell / spacing : height * 0.8f;
}

static void fill(void *hdc, COLORREF colour, const RECT *r)
{
	void *brush;
	if (GdipCreateSolidFill(argb(colour), &brush) != 0) return;
	GdipFillRectangle(hdc, brush, (float)r->left, (float)r->top, (float)(r->right - r->left), (float)(r->bottom - r->top));
	GdipDeleteBrush(brush);
}

/* ---- gdi32 ---- */

void *SelectObject(void *hdc, void *object)
{
	DC *dc = dc_of(hdc);
	if (object && (((Brush *)object)->magic == BRUSH_MAGIC || ((Region *)object)->magic == REGION_MAGIC)) return NULL;
	void *old = dc->font;
	dc->font = object;
	return old;
}

unsigned SetTextAlign(void *hdc, unsigned mode) { DC *dc = dc_of(hdc); unsigned old = dc->align; dc->align = mode; return old; }
COLORREF SetTextColor(void *hdc, COLORREF c) { DC *dc = dc_of(hdc); COLORREF old = dc->text; dc->text = c; return old; }
COLORREF SetBkColor(void *hdc, COLORREF c) { DC *dc = dc_of(hdc); COLORREF old = dc->back; dc->back = c; return old; }
int SetBkMode(void *hdc, int mode) { DC *dc = dc_of(hdc); int old = dc->mode; dc->mode = mode; return old; }

int MoveToEx(void *hdc, int x, int y, POINT *old)
{
	DC *dc = dc_of(hdc);
	if (old) *old = dc->pos;
	dc->pos.x = x;
	dc->pos.y = y;
	return 1;
}

int GetTextExtentPoint32W(void *hdc, const WCHAR *s, int n, SIZE *size)
{
	float height;
	float width = measure(dc_of(hdc), s, n, &height);
	size->cx = (int)(width + 0.5f);
	size->cy = (int)(height + 0.5f);
	return 1;
}

int ExtTextOutW(void *hdc, int x, int y, unsigned options, const RECT *rect, const WCHAR *s, unsigned n, const int *dx)
{
	DC *dc = dc_of(hdc);
	float height;
	float width = measure(dc, s, (int)n, &height);
	if (dc->align & TA_UPDATECP) {
		x = dc->pos.x;
		y = dc->pos.y;
	}
	float left = (float)x;
	if ((dc->align & TA_CENTER) == TA_CENTER) left -= width / 2;
	else if (dc->align & TA_RIGHT) left -= width;
	float top = (dc->align & TA_BASELINE) == TA_BASELINE ? y - ascent(dc, height) : (float)y;

	if (rect && (options & ETO_OPAQUE)) fill(hdc, dc->back, rect);
	else if (dc->mode == OPAQUE && n > 0) {
		RECT behind = { (int)left, (int)top, (int)(left + width + 0.5f), (int)(top + height + 0.5f) };
		fill(hdc, dc->back, &behind);
	}
	if (rect && (options & ETO_CLIPPED))
		GdipSetClipRect(hdc, (float)rect->left, (float)rect->top, (float)(rect->right - rect->left), (float)(rect->bottom - rect->top), 0);
	if (n > 0 && dc->font) {
		void *brush;
		GpRectF layout = { left, top, width + height, height * 2 };
		if (GdipCreateSolidFill(argb(dc->text), &brush) == 0) {
			GdipDrawString(hdc, s, (int)n, dc->font, &layout, typographic(), brush);
			GdipDeleteBrush(brush);
		}
	}
	if (rect && (options & ETO_CLIPPED)) GdipResetClip(hdc);
	if (dc->align & TA_UPDATECP) dc->pos.x += (int)(width + 0.5f);
	return 1;
}

void *CreateSolidBrush(COLORREF colour)
{
	Brush *b = malloc(sizeof *b);
	b->magic = BRUSH_MAGIC;
	b->colour = colour;
	return b;
}

void *CreateRectRgn(int left, int top, int right, int bottom)
{
	Region *r = malloc(sizeof *r);
	r->magic = REGION_MAGIC;
	r->rect.left = left; r->rect.top = top; r->rect.right = right; r->rect.bottom = bottom;
	return r;
}

int DeleteObject(void *object)
{
	/* fonts belong to their System.Drawing.Font; only this library's objects are freed */
	if (object && (((Brush *)object)->magic == BRUSH_MAGIC || ((Region *)object)->magic == REGION_MAGIC)) {
		((Brush *)object)->magic = 0;
		free(object);
	}
	return 1;
}

void *GetStockObject(int index) { (void)index; return NULL; }
unsigned GdiSetBatchLimit(unsigned limit) { (void)limit; return 1; }
int SelectClipRgn(void *hdc, void *region) { (void)hdc; (void)region; return 2; }
int ExtSelectClipRgn(void *hdc, void *region, int mode) { (void)hdc; (void)region; (void)mode; return 2; }
int GetClipRgn(void *hdc, void *region) { (void)hdc; (void)region; return 0; }

/* ---- user32 ---- */

int FillRect(void *hdc, const RECT *rect, void *brush)
{
	if (brush && ((Brush *)brush)->magic == BRUSH_MAGIC) fill(hdc, ((Brush *)brush)->colour, rect);
	return 1;
}

intptr_t SendMessage(void *hwnd, unsigned msg, intptr_t w, intptr_t l) { (void)hwnd; (void)msg; (void)w; (void)l; return 0; }

/* Message hooks: WH_GETMESSAGE procedures see each key message before its window does. */
typedef struct { void *hwnd; unsigned message; intptr_t wParam, lParam; uint32_t time; POINT pt; } MSG;
typedef int (*GetMsgProc)(int code, intptr_t removed, MSG *msg);
#define MAX_HOOKS 8
#define MAX_POSTED 64
static GetMsgProc hooks[MAX_HOOKS];
static MSG posted[MAX_POSTED];
static int postedCount;
static int modifierKeys;	/* 1 Alt, 2 Control, 4 Shift, while the hooks run */

int PostMessage(void *hwnd, unsigned msg, intptr_t w, intptr_t l)
{
	if (postedCount == MAX_POSTED) return 0;
	MSG m = { hwnd, msg, w, l, 0, { 0, 0 } };
	posted[postedCount++] = m;
	return 1;
}

/* Runs the hooks on a key message (they may change it to WM_NULL); returns its message. */
unsigned essnative_run_message_hooks(MSG *msg, int modifiers)
{
	modifierKeys = modifiers;
	for (int i = 0; i < MAX_HOOKS; i++)
		if (hooks[i]) hooks[i](0 /* HC_ACTION */, 1 /* PM_REMOVE */, msg);
	modifierKeys = 0;
	return msg->message;
}

/* The oldest posted message, taken off the queue; 0 when there is none. */
int essnative_take_posted(MSG *msg)
{
	if (postedCount == 0) return 0;
	*msg = posted[0];
	memmove(posted, posted + 1, --postedCount * sizeof(MSG));
	return 1;
}

unsigned RegisterWindowMessage(const WCHAR *name)
{
	static unsigned next = 0xC000;
	(void)name;
	return next++;
}

intptr_t SetWindowLong(void *hwnd, int index, intptr_t value) { (void)hwnd; (void)index; (void)value; return 0; }
intptr_t GetWindowLong(void *hwnd, int index) { (void)hwnd; (void)index; return 0; }
intptr_t CallWindowProc(void *proc, void *hwnd, unsigned msg, intptr_t w, intptr_t l) { (void)proc; (void)hwnd; (void)msg; (void)w; (void)l; return 0; }

int SetWindowsHookExW(int id, void *proc, void *module, int thread)
{
	(void)module; (void)thread;
	if (id != 3 /* WH_GETMESSAGE */) return 0;
	for (int i = 0; i < MAX_HOOKS; i++)
		if (!hooks[i]) { hooks[i] = (GetMsgProc)proc; return i + 1; }
	return 0;
}

int UnhookWindowsHookEx(int hook)
{
	if (hook < 1 || hook > MAX_HOOKS) return 0;
	hooks[hook - 1] = 0;
	return 1;
}

int CallNextHookEx(int hook, int code, intptr_t w, void *msg) { (void)hook; (void)code; (void)w; (void)msg; return 0; }

/* Down (high bit) for Shift, Control and Alt as the message filter found them. */
short GetKeyState(int key)
{
	int bit = key == 0x12 ? 1 : key == 0x11 ? 2 : key == 0x10 ? 4 : 0;
	return (modifierKeys & bit) ? (short)0x8000 : 0;
}
int InvalidateRect(void *hwnd, const RECT *rect, int erase) { (void)hwnd; (void)rect; (void)erase; return 1; }
int DestroyIcon(void *icon) { (void)icon; return 1; }

int GetClientRect(void *hwnd, RECT *rect)
{
	(void)hwnd;
	memset(rect, 0, sizeof *rect);
	return 0;
}

int GetCursorPos(POINT *point)
{
	point->x = point->y = 0;
	return 0;
}

/* ---- kernel32: console colours as ANSI escapes ---- */

typedef struct { short x, y; } COORD;
typedef struct { COORD size, cursor; uint16_t attributes; short l, t, r, b; COORD max; } CONSOLE_SCREEN_BUFFER_INFO;

void *GetStdHandle(int which) { return isatty(which == -12 ? 2 : 1) ? (void *)(intptr_t)(-which) : NULL; }

int GetConsoleScreenBufferInfo(void *handle, CONSOLE_SCREEN_BUFFER_INFO *info)
{
	(void)handle;
	memset(info, 0, sizeof *info);
	info->attributes = 7;
	return 1;
}

int SetConsoleTextAttribute(void *handle, uint16_t attributes)
{
	static const int ansi[8] = { 30, 34, 32, 36, 31, 35, 33, 37 };	/* Windows BGR order */
	FILE *out = (intptr_t)handle == 12 ? stderr : stdout;
	fprintf(out, "\033[%d;%dm", (attributes & 8) ? 1 : 22, ansi[attributes & 7]);
	fflush(out);
	return 1;
}

/* ---- shell32 ---- */

intptr_t SHGetFileInfo(const char *path, unsigned attributes, void *info, unsigned size, unsigned flags)
{
	(void)path; (void)attributes; (void)flags;
	memset(info, 0, size);
	return 0;
}

intptr_t ShellExecuteA(void *hwnd, const char *operation, const char *file, const char *parameters, const char *directory, int show)
{
	(void)hwnd; (void)operation; (void)parameters; (void)directory; (void)show;
	if (!file || access("/usr/bin/xdg-open", X_OK) != 0) return 2;	/* ERROR_FILE_NOT_FOUND */
	pid_t pid = fork();
	if (pid == 0) {	/* a grandchild runs xdg-open, so no finished child is left unreaped */
		if (fork() == 0) execl("/usr/bin/xdg-open", "xdg-open", file, (char *)NULL);
		_exit(127);
	}
	if (pid > 0) waitpid(pid, NULL, 0);
	return 42;
}
