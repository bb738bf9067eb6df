/*
 * Stand-in for the parts of Windows' own DLLs that the updater calls, built as libwinapi.so and
 * mapped for Mono in App.config: kernel32's GetPrivateProfileStringW reads an INI file; user32's
 * FindWindow finds no window, since this desktop has no tray window; psapi's GetModuleFileNameEx
 * can't tell a process's file from Mono's process handle, so it answers none.
 */
#include <stdio.h>
#include <string.h>
#include <stdint.h>

typedef uint16_t WCHAR;

/* UTF-16 to UTF-8, for the file name. */
static void narrow(const WCHAR *in, char *out, int size)
{
	int n = 0;
	for (; *in && n < size - 4; in++) {
		if (*in < 0x80) {
			out[n++] = (char)*in;
		} else if (*in < 0x800) {
			out[n++] = (char)(0xC0 | (*in >> 6));
			out[n++] = (char)(0x80 | (*in & 0x3F));
		} else {
			out[n++] = (char)(0xE0 | (*in >> 12));
			out[n++] = (char)(0x80 | ((*in >> 6) & 0x3F));
			out[n++] = (char)(0x80 | (*in & 0x3F));
		}
	}
	out[n] = 0;
}

/* UTF-8 to UTF-16, for a line of the file; returns its length. */
static int widen(const char *in, WCHAR *out, int size)
{
	const unsigned char *s = (const unsigned char *)in;
	int n = 0;
	while (*s && n < size - 1) {
		if (*s < 0x80) {
			out[n++] = *s++;
		} else if ((*s & 0xE0) == 0xC0 && s[1]) {
			out[n++] = (WCHAR)(((s[0] & 0x1F) << 6) | (s[1] & 0x3F));
			s += 2;
		} else if ((*s & 0xF0) == 0xE0 && s[1] && s[2]) {
			out[n++] = (WCHAR)(((s[0] & 0x0F) << 12) | ((s[1] & 0x3F) << 6) | (s[2] & 0x3F));
			s += 3;
		} else {
			s++;
		}
	}
	out[n] = 0;
	return n;
}

static WCHAR lower(WCHAR c)
{
	return (c >= 'A' && c <= 'Z') ? (WCHAR)(c + 32) : c;
}

/* Whether the n characters at a name b, ignoring case as Windows does. */
static int same(const WCHAR *a, int n, const WCHAR *b)
{
	int i;
	for (i = 0; i < n; i++)
		if (!b[i] || lower(a[i]) != lower(b[i]))
			return 0;
	return !b[n];
}

static WCHAR *trim(WCHAR *s, int *len)
{
	while (*len > 0 && (*s == ' ' || *s == '\t')) {
		s++;
		(*len)--;
	}
	while (*len > 0 && (s[*len - 1] == ' ' || s[*len - 1] == '\t' || s[*len - 1] == '\r' || s[*len - 1] == '\n'))
		(*len)--;
	return s;
}

/* Copies the value of key in [section] of the file, or the default, into the buffer. */
int GetPrivateProfileStringW(const WCHAR *section, const WCHAR *key, const WCHAR *def, WCHAR *ret, int size, const WCHAR *file)
{
	char name[4096], line[4096];
	WCHAR wline[4096];
	static const WCHAR none[1] = { 0 };
	const WCHAR *value = def ? def : none;
	int inSection = 0, valueLen = 0, len;
	FILE *f;

	while (def && def[valueLen])
		valueLen++;
	narrow(file, name, sizeof(name));
	f = fopen(name, "r");
	while (f && fgets(line, sizeof(line), f)) {
		WCHAR *s;
		len = widen(line, wline, 4096);
		s = trim(wline, &len);
		if (len > 1 && s[0] == '[' && s[len - 1] == ']') {
			inSection = same(s + 1, len - 2, section);
		} else if (inSection) {
			int k;
			for (k = 0; k < len && s[k] != '='; k++)
				;
			if (k < len) {
				int keyLen = k, vLen = len - k - 1;
				WCHAR *v = trim(s + k + 1, &vLen);
				if (same(trim(s, &keyLen), keyLen, key)) {
					memmove(wline, v, vLen * sizeof(WCHAR));
					value = wline;
					valueLen = vLen;
					break;
				}
			}
		}
	}
	if (f)
		fclose(f);

	if (valueLen > size - 1)
		valueLen = size - 1;
	memmove(ret, value, valueLen * sizeof(WCHAR));
	ret[valueLen] = 0;
	return valueLen;
}

void *FindWindow(const WCHAR *className, const WCHAR *windowName)
{
	return NULL;
}

int GetModuleFileNameEx(void *process, void *module, char *path, int size)
{
	path[0] = 0;
	return 0;
}
