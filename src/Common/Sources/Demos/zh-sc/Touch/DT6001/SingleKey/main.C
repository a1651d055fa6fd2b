#include "extern.h"

// µ¥¼ü´¥Ãþ
void FPPA0 (void)
{
    TS_Init(TS_KEY0);
    while (1)
    {
        if (TS_Read() & TS_KEY0) PA.4 = 1;
    }
}
