/*
 * Stand-in for the cinst library (cinst.dll) of the CAD host's installation, which cannot be had
 * here. It exports the four functions that Allgemein.CInstWrapper imports and answers the
 * installation paths from this machine's environment instead of an installation:
 * CINST_USERPATH, CINST_CONFIGPATH and CINST_DATAPATH. Mono loads it as libcinst.so.
 */
#include <stdlib.h>
#include <string.h>

/* The callers hand in buffers of 256 characters. */
#define PFAD_LAENGE 256

static int prozessId;

int SetProcessID(int callerID)
{
	prozessId = callerID;
	return 1;
}

/* Copies the folder named by the variable into the buffer; unset, the buffer stays empty. */
static int kopiereOrdner(const char *variable, char *path)
{
	const char *ordner = getenv(variable);

	path[0] = '\0';
	if (ordner == NULL)
		return 0;

	strncat(path, ordner, PFAD_LAENGE - 1);
	return 1;
}

int UserPath(char *path)
{
	return kopiereOrdner("CINST_USERPATH", path);
}

int IsbcadConfigPath(char *path)
{
	return kopiereOrdner("CINST_CONFIGPATH", path);
}

int DataPath(char *path)
{
	return kopiereOrdner("CINST_DATAPATH", path);
}
