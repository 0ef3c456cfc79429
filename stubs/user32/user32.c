/* Stand-in for the two functions of user32.dll (the Windows desktop) that the program calls.
   The desktop's windows are the lines of the file named by the environment variable
   LORRILIA_WINDOWS, one window title a line; a window's handle is its line number. The window
   brought to the front is written to the file named by LORRILIA_FOREGROUND, when it is set. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static FILE *windows(void)
{
    const char *name = getenv("LORRILIA_WINDOWS");
    return name ? fopen(name, "r") : NULL;
}

/* The handle of the window whose title is the UTF-16 windowName, or 0. */
intptr_t FindWindowW(const uint16_t *className, const uint16_t *windowName)
{
    char title[1024], line[1024];
    size_t n = 0;
    intptr_t handle = 0, number = 0;
    FILE *file = windows();
    (void)className;
    for (; windowName && windowName[n] && n < sizeof title - 1; n++)
        title[n] = windowName[n] < 0x80 ? (char)windowName[n] : '?';
    title[n] = 0;
    while (file && !handle && fgets(line, sizeof line, file))
    {
        number++;
        line[strcspn(line, "\r\n")] = 0;
        if (strcmp(line, title) == 0)
            handle = number;
    }
    if (file)
        fclose(file);
    return handle;
}

int SetForegroundWindow(intptr_t window)
{
    const char *name = getenv("LORRILIA_FOREGROUND");
    FILE *file = name ? fopen(name, "w") : NULL;
    if (file)
    {
        fprintf(file, "%ld\n", (long)window);
        fclose(file);
    }
    return window != 0;
}
