/* Stand-in for the two msvcrt.dll functions the proxies call, for code page 932 (Shift_JIS). */
int _ismbblead(unsigned int c)
{
    return (c >= 0x81 && c <= 0x9F) || (c >= 0xE0 && c <= 0xFC);
}

int _ismbbkana(unsigned int c)
{
    return c >= 0xA1 && c <= 0xDF;
}
