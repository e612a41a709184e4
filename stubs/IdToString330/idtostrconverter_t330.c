/* Stand-in for the analyser maker's native IDTOSTRCONVERTER_t330.dll (ID to text): only the log entry functions that
 * ElnoRex.Obbera350_2010 calls. It turns a log entry's IDs into plain English text (section, category, number, sensor slot).
 * Built by gcc from ElnoRex.Obbera350_2010's project file; Mono finds it through ElnoRex.Obbera350_2010.dll.config. */
#include <stdint.h>
#include <stdio.h>

#pragma pack(push, 1)
typedef struct { uint8_t bySection, byCategory, byNumber; } LOGENTRY;
typedef struct { LOGENTRY logEntry; uint8_t byAddDataID; uint8_t bySlotNr; } LOGENTRYSET;
#pragma pack(pop)

/* Copies text into the caller's UTF-16 buffer of size characters; 1 when it does not fit. */
static int put(const char *text, uint16_t *result, uint32_t *used, uint32_t size)
{
    uint32_t n = 0;
    while (text[n]) n++;
    if (n + 1 > size) return 1;
    for (uint32_t i = 0; i <= n; i++) result[i] = (uint8_t)text[i];
    *used = n;
    return 0;
}

int GetLogEntrySetHeader1(const uint16_t *culture, LOGENTRYSET set, uint16_t *result, uint32_t *used, uint32_t size)
{
    char text[64];
    snprintf(text, sizeof text, "%s: section %u, category %u", (set.logEntry.byCategory & 0x18) ? "Error" : "Warning",
             set.logEntry.bySection, set.logEntry.byCategory);
    return put(text, result, used, size);
}

int GetLogEntrySetHeader2(const uint16_t *culture, LOGENTRYSET set, uint16_t *result, uint32_t *used, uint32_t size)
{
    char text[32];
    snprintf(text, sizeof text, "number %u", set.logEntry.byNumber);
    return put(text, result, used, size);
}

int GetLogEntrySetBody(const uint16_t *culture, LOGENTRYSET set, uint16_t *result, uint32_t *used, uint32_t size)
{
    char text[32] = "";
    if (set.byAddDataID == 1) snprintf(text, sizeof text, "sensor slot %u", set.bySlotNr);
    return put(text, result, used, size);
}
