#include "extern.h"

// ´¥Ãþ»¬Ìõ
void FPPA0 (void)
{
    TS_SliderInit();
    while (1) { TM2B = TS_SliderPosition(); }
}
