#include "extern.h"

// LED иак╦
void FPPA0 (void)
{
    PAC.0 = 1;
    while (1)
    {
        PA.0 = !PA.0;
        .delay 50000
    }
}
