/* Stand-in for GetLongPathName of kernel32.dll, which Mono has no entry point for on Linux.
   These file systems have no 8.3 short names, so the long name of an existing path is the path
   itself. Built into libkernel32.so, which report.dll.config maps kernel32.dll to. */
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

unsigned int GetLongPathName(const char *shortPath, char *longPath, unsigned int bufferSize)
{
	struct stat info;
	size_t length = strlen(shortPath);
	char *unixPath = strdup(shortPath);
	int exists;

	/* Callers build paths with backslashes, as Mono's MONO_IOMAP lets them. */
	for (char *c = unixPath; *c; c++)
		if (*c == '\\')
			*c = '/';
	exists = stat(unixPath, &info) == 0;
	free(unixPath);

	if (!exists)
		return 0;
	if (length + 1 > bufferSize)
		return (unsigned int)(length + 1);
	memcpy(longPath, shortPath, length + 1);
	return (unsigned int)length;
}
