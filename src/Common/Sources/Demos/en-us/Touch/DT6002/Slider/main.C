#include "extern.h"

// Touch slider
void FPPA0 (void)
{
    TS_SliderInit();
    while (1) { TM2B = TS_SliderPosition(); }
}
