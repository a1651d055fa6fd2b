#include "extern.h"

// PWM output
void FPPA0 (void)
{
    TM2C = TM2C_SYSCLK | TM2C_PA3 | TM2C_PWM;
    TM2S = 0;
    TM2B = 128;
    while (1) { }
}
