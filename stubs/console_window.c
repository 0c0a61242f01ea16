/* Stand-in for the console-window calls of kernel32.dll (GetConsoleWindow) and user32.dll (ShowWindow), built as
   libconsolewindow.so in builds that are not on Windows and joined to the program by the <dllmap> lines of
   stubs/app.config: this machine has no console window, so GetConsoleWindow returns none and ShowWindow does nothing. */
#include <stddef.h>

void *GetConsoleWindow(void)
{
	return NULL;
}

int ShowWindow(void *hWnd, int nCmdShow)
{
	return 0;
}
