/*
 * OvrFileImport: a small stand-in for OvrFileImport.dll, the native converter of older farm files.
 * That library is outside code that can't be had; this replacement converts nothing. It hands back
 * farm files that are already in the object text form Parsers.DfmParser reads
 * ("object Farm: FarmDataV6" ... "end") and refuses anything else with an error message.
 *
 * The build compiles it into libOvrFileImport.so, the name Mono resolves for "OvrFileImport.dll".
 * Caller: OvrConversion.ConvertString ([DllImport], CharSet.Ansi, ref string / ref int), used by
 * OvrConversion.ImportPreOverseer55 in three calls:
 *   1. and 2. with no buffers (null strings): the sizes come back;
 *   3. with both strings pre-sized to those sizes: the buffers are filled and the result returned.
 * Each call sets *outputSize and *errorSize to the bytes that result needs, its terminating NUL
 * included (0 when there is none), and fills a buffer only when the caller passes one at least
 * that large. Returns 1 only when the farm text was written to the output buffer.
 */
#include <stdio.h>
#include <string.h>

static int is_blank(char c)
{
    return c == ' ' || c == '\t' || c == '\r' || c == '\n';
}

/* First line "object <Name>: FarmDataV6", last non-blank line "end". */
static int is_farm_text(const char *text)
{
    const char *s = text, *end = text + strlen(text), *line, *colon, *cls;
    size_t n;

    while (is_blank(*s))
        s++;
    while (end > s && is_blank(end[-1]))
        end--;
    n = strcspn(s, "\r\n");
    while (n > 0 && is_blank(s[n - 1]))
        n--;
    colon = memchr(s, ':', n);
    if (strncmp(s, "object ", 7) != 0 || colon == NULL)
        return 0;
    for (cls = colon + 1; is_blank(*cls); cls++)
        ;
    if (s + n - cls != 10 || memcmp(cls, "FarmDataV6", 10) != 0)
        return 0;
    for (line = end; line > s && line[-1] != '\n'; line--)
        ;
    while (is_blank(*line))
        line++;
    return line > s && end - line == 3 && memcmp(line, "end", 3) == 0;
}

/* Sets *size to what text needs; copies it when buffer holds that much. */
static int hand_back(const char *text, char **buffer, int *size)
{
    int need = text ? (int)strlen(text) + 1 : 0;
    int fits = need > 0 && buffer != NULL && *buffer != NULL && *size >= need;

    if (fits)
        memcpy(*buffer, text, (size_t)need);
    *size = need;
    return fits;
}

int ConvertString(const char *fileContents, const char *fileExt,
                  char **outputBuffer, int *outputSize,
                  char **errorBuffer, int *errorSize)
{
    char message[256];

    if (fileContents != NULL && is_farm_text(fileContents)) {
        hand_back(NULL, errorBuffer, errorSize);
        return hand_back(fileContents, outputBuffer, outputSize);
    }
    snprintf(message, sizeof message,
             "The %s file is not a farm file in object text form (object Farm: FarmDataV6 ... end); "
             "older farm files in other forms can't be converted here.",
             fileExt != NULL && *fileExt != '\0' ? fileExt : "input");
    hand_back(NULL, outputBuffer, outputSize);
    hand_back(message, errorBuffer, errorSize);
    return 0;
}
