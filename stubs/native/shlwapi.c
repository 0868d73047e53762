/*
 * Stand-in for the shlwapi.dll call the program makes: IsOS, exported by ordinal
 * 437 only. This is no Windows server, so every test answers false.
 */
int IsOS(int os) __asm__("\"#437\"");

int IsOS(int os) { return 0; }
