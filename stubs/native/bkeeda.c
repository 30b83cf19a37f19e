/* Stand-in for CENTUM VP's libbkeeda.dll (BKEEdaEdtFindContents): finds an item's contents
 * entry in a mapped EDT file header. Header: uint32 entry count, then the entries. */
#include <stdint.h>
#include <string.h>

#define CHX_BKE_SUCCESS 0u
#define CHX_BKE_ERR_NO_CONTENTS 0x20000104u

typedef struct
{
    char ItemID[8];
    uint32_t Number;
    uint32_t Offset;
    uint32_t Pitch;
} BKEEdtContents;

typedef struct
{
    uint32_t Count;
    BKEEdtContents Contents[];
} BKEEdtFileHeader;

uint32_t BKEEdaEdtFindContents(const BKEEdtFileHeader *header, const char *item, const BKEEdtContents **contents)
{
    uint32_t i;
    for (i = 0; i < header->Count; i++)
    {
        if (strncmp(header->Contents[i].ItemID, item, sizeof header->Contents[i].ItemID) == 0)
        {
            *contents = &header->Contents[i];
            return CHX_BKE_SUCCESS;
        }
    }
    *contents = NULL;
    return CHX_BKE_ERR_NO_CONTENTS;
}
