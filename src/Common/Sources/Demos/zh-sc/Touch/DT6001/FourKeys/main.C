#include "extern.h"

// ËÄ¼ü´¥Ãþ
void FPPA0 (void)
{
    TS_Init(TS_KEY0 | TS_KEY1 | TS_KEY2 | TS_KEY3);
    while (1) { PB = TS_Read(); }
}
