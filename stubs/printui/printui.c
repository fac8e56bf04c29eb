/* Stand-in for the Windows printui.dll, built as libprintui.so for Mono: PrintUIEntryW with
   "/y /n "printer"" makes that printer the default printer, written to ~/.default-printer, where the
   Word stand-in (stubs/Office/Word.cs) finds its ActivePrinter. Other commands are left alone. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

/* The UTF-16 command line as UTF-8. */
static void to_utf8(const uint16_t *in, char *out, size_t size)
{
    size_t n = 0;
    for (; *in && n + 4 < size; in++) {
        unsigned c = *in;
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = (char)(0xC0 | c >> 6); out[n++] = (char)(0x80 | (c & 0x3F)); }
        else { out[n++] = (char)(0xE0 | c >> 12); out[n++] = (char)(0x80 | (c >> 6 & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F)); }
    }
    out[n] = 0;
}

void PrintUIEntryW(void *hwnd, void *hinst, const uint16_t *cmdLine, int nCmdShow)
{
    char cmd[2048], path[1024];
    to_utf8(cmdLine, cmd, sizeof cmd);
    if (strstr(cmd, "/y") == NULL)
        return;
    char *name = strstr(cmd, "/n");
    if (name == NULL)
        return;
    name += 2;
    while (*name == ' ') name++;
    char *end;
    if (*name == '"') { name++; end = strchr(name, '"'); }
    else end = strchr(name, ' ');
    if (end != NULL) *end = 0;
    const char *home = getenv("HOME");
    snprintf(path, sizeof path, "%s/.default-printer", home ? home : ".");
    FILE *f = fopen(path, "w");
    if (f == NULL)
        return;
    fprintf(f, "%s\n", name);
    fclose(f);
}
