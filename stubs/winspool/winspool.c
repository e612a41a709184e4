/*
 * Stand-in for the Windows print spooler's GetDefaultPrinter (winspool.drv), built as
 * libwinspool.so and mapped for Mono by ZenlaLix.dll.config. It answers with this system's
 * default printer: $PRINTER, else the CUPS default from `lpstat -d`, else none (an empty name).
 * The caller's StringBuilder is marshalled as an ANSI buffer, which Mono passes as UTF-8 bytes.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static void default_printer(char *name, size_t size)
{
    const char *env = getenv("PRINTER");
    name[0] = '\0';
    if (env != NULL && env[0] != '\0') {
        snprintf(name, size, "%s", env);
        return;
    }
    FILE *lp = popen("lpstat -d 2>/dev/null", "r");
    if (lp == NULL)
        return;
    char line[512];
    if (fgets(line, sizeof line, lp) != NULL) {
        char *colon = strchr(line, ':');
        if (colon != NULL && strncmp(line, "system default destination", 26) == 0) {
            char *start = colon + 1;
            while (*start == ' ')
                start++;
            start[strcspn(start, "\r\n")] = '\0';
            snprintf(name, size, "%s", start);
        }
    }
    pclose(lp);
}

/* Returns 1 and the name in buffer; 0 with the needed size in *size when the buffer is short. */
int GetDefaultPrinter(char *buffer, int *size)
{
    char name[256];
    default_printer(name, sizeof name);
    int length = (int)strlen(name);
    if (buffer == NULL || *size <= length) {
        *size = length + 1;
        return 0;
    }
    memcpy(buffer, name, length + 1);
    *size = length + 1;
    return 1;
}
