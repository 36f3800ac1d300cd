/* Stands in for Windows' shell32.dll under mono (dllmap in Selrotra/src/App.config): only
   SHGetKnownFolderPath, and of the known folders only FOLDERID_Downloads, the user's Downloads folder
   ($XDG_DOWNLOAD_DIR, else $HOME/Downloads).
   mono (6.8) ignores PreserveSig = false on a P/Invoke: it passes the three declared arguments and
   takes the return value itself as the UTF-16 string (CharSet.Unicode), which it frees with g_free,
   i.e. free(). So the path is returned from malloc, and an unknown folder or a failure returns NULL
   (a null string), where Windows would answer an HRESULT and an out parameter. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

static const GUID FOLDERID_Downloads =
    { 0x374DE290, 0x123F, 0x4565, { 0x91, 0x64, 0x39, 0xC4, 0x92, 0x5E, 0x46, 0x7B } };

/* Decodes UTF-8 into a NUL-terminated UTF-16 string allocated with malloc. */
static uint16_t *utf8_to_utf16(const char *s)
{
    size_t n = strlen(s), o = 0;
    uint16_t *w = malloc((n + 1) * 2 * sizeof(uint16_t));
    if (!w)
        return NULL;
    for (size_t i = 0; i < n;)
    {
        unsigned char c = (unsigned char)s[i];
        uint32_t cp;
        int len;
        if (c < 0x80) { cp = c; len = 1; }
        else if ((c & 0xE0) == 0xC0) { cp = c & 0x1F; len = 2; }
        else if ((c & 0xF0) == 0xE0) { cp = c & 0x0F; len = 3; }
        else { cp = c & 0x07; len = 4; }
        for (int k = 1; k < len && i + k < n; k++)
            cp = (cp << 6) | ((unsigned char)s[i + k] & 0x3F);
        i += len;
        if (cp >= 0x10000)
        {
            cp -= 0x10000;
            w[o++] = (uint16_t)(0xD800 + (cp >> 10));
            w[o++] = (uint16_t)(0xDC00 + (cp & 0x3FF));
        }
        else
            w[o++] = (uint16_t)cp;
    }
    w[o] = 0;
    return w;
}

uint16_t *SHGetKnownFolderPath(const GUID *rfid, uint32_t dwFlags, void *hToken)
{
    (void)dwFlags;
    (void)hToken;
    if (!rfid || memcmp(rfid, &FOLDERID_Downloads, sizeof(GUID)) != 0)
        return NULL;

    const char *dir = getenv("XDG_DOWNLOAD_DIR");
    if (dir && *dir)
        return utf8_to_utf16(dir);
    const char *home = getenv("HOME");
    if (!home || !*home)
        return NULL;
    char *path = malloc(strlen(home) + sizeof("/Downloads"));
    if (!path)
        return NULL;
    strcpy(path, home);
    strcat(path, "/Downloads");
    uint16_t *w = utf8_to_utf16(path);
    free(path);
    return w;
}
