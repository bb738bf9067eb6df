/*
 * Stand-in for the vendor's DeviceDll.dll and the device behind it, built as libDeviceDll.so,
 * which Mono finds beside the exe for DllImport("DeviceDll.dll"). It has only the exports that the
 * updater calls. Its settings come from the environment: DEVICEDLL_DEVICE (mouse or audio; unset,
 * nothing is connected), DEVICEDLL_VID, DEVICEDLL_PID, DEVICEDLL_VERSION, and DEVICEDLL_FIRMWARE,
 * the path of an S-record firmware file.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

static volatile int progress;

static int connected(const char *device)
{
	const char *value = getenv("DEVICEDLL_DEVICE");
	return value && strcmp(value, device) == 0;
}

/* A copy of a setting; the caller frees it. */
static char *setting(const char *name)
{
	const char *value = getenv(name);
	return strdup(value ? value : "");
}

static double version(void)
{
	const char *value = getenv("DEVICEDLL_VERSION");
	return value ? strtod(value, NULL) : 0;
}

/* Line n of the firmware file, without its line end, in a malloc'd buffer; NULL past its end. */
static char *firmware_line(unsigned n, int *count)
{
	const char *path = getenv("DEVICEDLL_FIRMWARE");
	FILE *f = path ? fopen(path, "r") : NULL;
	char line[1024];
	char *result = NULL;

	*count = 0;
	while (f && fgets(line, sizeof(line), f)) {
		if ((unsigned)(*count)++ == n) {
			line[strcspn(line, "\r\n")] = 0;
			result = strdup(line);
		}
	}
	if (f)
		fclose(f);
	return result;
}

int MouseEnterBootloader(void) { return connected("mouse"); }
double GetMouseVersion(void) { return version(); }
int GetMouseDevice(void) { return connected("mouse"); }
char *GetMouseVID(void) { return setting("DEVICEDLL_VID"); }
char *GetMousePID(void) { return setting("DEVICEDLL_PID"); }

unsigned GetMouseFWNumLines(void)
{
	int count;
	free(firmware_line(0, &count));
	return count;
}

char *GetMouseFWLine(unsigned n, int *size)
{
	int count;
	char *line = firmware_line(n, &count);
	*size = line ? (int)strlen(line) + 1 : 0;
	return line;
}

int GetAudioDevice(void) { return connected("audio"); }
double GetAudioVersion(void) { return version(); }
char *GetAudioVID(void) { return setting("DEVICEDLL_VID"); }
char *GetAudioPID(void) { return setting("DEVICEDLL_PID"); }

/* Sends the firmware file to the device line by line; fails on a missing or empty file. */
int DownloadAudioFW(void)
{
	const char *path = getenv("DEVICEDLL_FIRMWARE");
	FILE *f = path ? fopen(path, "r") : NULL;
	char line[1024];
	int count, i = 0;

	free(firmware_line(0, &count));
	progress = 0;
	while (f && fgets(line, sizeof(line), f) && i < count) {
		usleep(50000);
		progress = ++i * 100 / count;
	}
	if (f)
		fclose(f);
	return count > 0;
}

int GetDownloadProgress(void) { return progress; }
