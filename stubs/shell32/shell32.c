/* Stand-in for the Windows shell32.dll, built as libshell32.so for Mono: there is no shell here, so
   SHGetFileInfo finds no icon and answers 0, as shell32 does for a file it cannot describe. */
#include <stddef.h>

void *SHGetFileInfo(const void *path, unsigned int attributes, void *info, unsigned int size, unsigned int flags)
{
    return NULL;
}
