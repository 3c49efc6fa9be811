/* Stand-in for the three Windows calls of ToolTipListBox: user32's GetDC and ReleaseDC and gdi32's
   GetTextExtentPoint32. The text is measured with the X display's "fixed" font through Xlib. The
   app's config (App.config) maps user32.dll and gdi32.dll to this library on systems other than
   Windows. */
#include <string.h>
#include <X11/Xlib.h>

typedef struct
{
	int cx;
	int cy;
} SIZE;

static Display *display;
static XFontStruct *font;

/* The device context is the font, loaded once; NULL when there is no display. */
void *GetDC(void *hWnd)
{
	if (display == NULL)
		display = XOpenDisplay(NULL);
	if (display != NULL && font == NULL)
		font = XLoadQueryFont(display, "fixed");
	return font;
}

int ReleaseDC(void *hWnd, void *hdc)
{
	return 1;
}

/* The string arrives as UTF-8, so its bytes are measured rather than its UTF-16 length. */
int GetTextExtentPoint32(void *hdc, const char *text, int length, SIZE *size)
{
	XFontStruct *dcFont = hdc;
	if (dcFont == NULL)
		return 0;
	size->cx = XTextWidth(dcFont, text, (int)strlen(text));
	size->cy = dcFont->ascent + dcFont->descent;
	return 1;
}
