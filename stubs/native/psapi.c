/*
 * Stand-in for the psapi.dll call the VDI softphone makes. EmptyWorkingSet trims the
 * memory of the process: here the C heap gives its free pages back to the system.
 */
#include <malloc.h>

int EmptyWorkingSet(void *hProcess) { return malloc_trim(0) >= 0; }
