/*
 * Stand-in for the Windows window system under Mono on Linux: Linux has no user32 or gdi32, so
 * TalvaTia.dll.config maps both to this library. It exports only the calls that
 * WelvifenWin32APIs declares and keeps no windows or pixels: a device context only remembers the
 * object selected into it, and UpdateLayeredWindow checks its arguments and succeeds.
 */
#include <stdlib.h>

typedef struct { int cx; int cy; } SIZE;
typedef struct { void *selected; } DC;

void *GetDC(void *hwnd) { return calloc(1, sizeof(DC)); }
int ReleaseDC(void *hwnd, void *hdc) { free(hdc); return 1; }
void *CreateCompatibleDC(void *hdc) { return calloc(1, sizeof(DC)); }
int DeleteDC(void *hdc) { free(hdc); return 1; }
int DeleteObject(void *obj) { return 1; }

void *SelectObject(void *hdc, void *obj)
{
	DC *dc = hdc;
	void *previous;
	if (dc == NULL) return NULL;
	previous = dc->selected;
	dc->selected = obj;
	return previous;
}

int UpdateLayeredWindow(void *hwnd, void *hdcDst, void *pptDst, SIZE *psize, void *hdcSrc,
	void *pptSrc, int crKey, void *pblend, int dwFlags)
{
	return hwnd != NULL && hdcSrc != NULL && psize != NULL && psize->cx > 0 && psize->cy > 0;
}
