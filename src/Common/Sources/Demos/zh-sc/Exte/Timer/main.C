#include "extern.h"

// ¶¨Ê±Æ÷ÖÐ¶Ï
void FPPA0 (void)
{
    T16M = (T16M_SYSCLK | T16M_DIV4 | BIT15);
    INTEN = INTEN_T16;
    ENGINT;
    while (1) { }
}
