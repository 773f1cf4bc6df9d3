/* Stand-in for the system's mail client behind MAPISendMail of MAPI32.DLL, which these
   machines don't have. It takes the message it is handed: copies each attachment into the
   folder that REPORT_MAIL_OUTBOX names (else the temp folder) and writes there message.txt,
   listing the subject, text, recipients and attachments. Built into libmapi32.so, which
   report.dll.config maps MAPI32.DLL to. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef unsigned int ULONG; /* 32 bits, as on Windows */

typedef struct {
	ULONG ulReserved;
	ULONG ulRecipClass;
	char *lpszName;
	char *lpszAddress;
	ULONG ulEIDSize;
	void *lpEntryID;
} MapiRecipDesc;

typedef struct {
	ULONG ulReserved;
	ULONG flFlags;
	ULONG nPosition;
	char *lpszPathName;
	char *lpszFileName;
	void *lpFileType;
} MapiFileDesc;

typedef struct {
	ULONG ulReserved;
	char *lpszSubject;
	char *lpszNoteText;
	char *lpszMessageType;
	char *lpszDateReceived;
	char *lpszConversationID;
	ULONG flFlags;
	MapiRecipDesc *lpOriginator;
	ULONG nRecipCount;
	MapiRecipDesc *lpRecips;
	ULONG nFileCount;
	MapiFileDesc *lpFiles;
} MapiMessage;

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2
#define MAPI_E_ATTACHMENT_NOT_FOUND 11

static const char *text(const char *value)
{
	return value ? value : "";
}

/* The attachment's Windows path as a path of this machine */
static char *unix_path(const char *path)
{
	char *copy = strdup(path);
	for (char *c = copy; *c; c++)
		if (*c == '\\')
			*c = '/';
	return copy;
}

static int copy_file(const char *from, const char *to)
{
	char buffer[8192];
	size_t count;
	FILE *in = fopen(from, "rb");
	FILE *out;

	if (!in)
		return 0;
	out = fopen(to, "wb");
	if (!out) {
		fclose(in);
		return 0;
	}
	while ((count = fread(buffer, 1, sizeof buffer, in)) > 0)
		fwrite(buffer, 1, count, out);
	fclose(in);
	return fclose(out) == 0;
}

ULONG MAPISendMail(void *session, void *uiParam, MapiMessage *message, ULONG flags, ULONG reserved)
{
	const char *outbox = getenv("REPORT_MAIL_OUTBOX");
	char target[4096];
	FILE *listing;

	if (!outbox || !*outbox)
		outbox = getenv("TMPDIR");
	if (!outbox || !*outbox)
		outbox = "/tmp";

	for (ULONG i = 0; i < message->nFileCount; i++) {
		char *path = unix_path(message->lpFiles[i].lpszPathName);
		const char *name = message->lpFiles[i].lpszFileName;
		int copied;

		if (!name || !*name)
			name = strrchr(path, '/') ? strrchr(path, '/') + 1 : path;
		snprintf(target, sizeof target, "%s/%s", outbox, name);
		copied = copy_file(path, target);
		free(path);
		if (!copied)
			return MAPI_E_ATTACHMENT_NOT_FOUND;
	}

	snprintf(target, sizeof target, "%s/message.txt", outbox);
	listing = fopen(target, "w");
	if (!listing)
		return MAPI_E_FAILURE;
	fprintf(listing, "Subject: %s\nText: %s\n", text(message->lpszSubject), text(message->lpszNoteText));
	for (ULONG i = 0; i < message->nRecipCount; i++)
		fprintf(listing, "To: %s <%s>\n", text(message->lpRecips[i].lpszName), text(message->lpRecips[i].lpszAddress));
	for (ULONG i = 0; i < message->nFileCount; i++)
		fprintf(listing, "Attachment: %s\n", message->lpFiles[i].lpszPathName);
	fclose(listing);
	printf("Mail client stand-in: wrote %s\n", target);
	fflush(stdout);
	return SUCCESS_SUCCESS;
}
