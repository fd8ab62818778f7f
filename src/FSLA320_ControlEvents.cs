namespace FSConnectorEntities
{
    /// <summary>
    /// Key codes for the A320 cockpit keypad. The trailing comments pair each key with a character.
    /// Of the LSK, letter and digit runs, only the ends are named.
    /// </summary>
    public enum FSLA320_ControlEvents
    {
        keypadLsk1L = 112, // L1 - F1
        keypadLsk6L = 117, // L6 - F6
        keypadLsk1R = 120, // R1 - F9
        keypadLsk6R = 125, // R6 - F-
        keypadDir = 98, // DIR - 'b'
        keypadProg = 99, // PROG - 'c'
        keypadPerf = 100, // PERF - 'd'
        keypadInit = 101, // INIT - 'e'
        keypadData = 102, // DATA - 'f'
        keypadFPln = 103, // F-PLN - 'g'
        keypadRadNav = 104, // RAD NAV - 'h'
        keypadFuelPred = 105, // FUEL PRED - 'i'
        keypadSecFPln = 106, // SEC F-PLN - 'j'
        keypadATC = 107, // ATC - 'k'
        keypadMCDUMenu = 96, // MENU - '`'
        keypadAirport = 108, // AIRPORT - 'l'
        keypadPrevPage = 95, // PREV PAGE
        keypadUp = 94, // ↑ - '^'
        /// <summary>
        /// NEXT PAGE and ↓ use codes below the printable range, unlike most keys here.
        /// </summary>
        keypadNextPage = 31, // NEXT PAGE
        keypadDown = 30, // ↓
        keypadLetterA = 65, // 'A'
        keypadLetterZ = 90, //'Z'
        keypadSlash = 47, // / - '/'
        keypadSpace = 32,  // SP - ' '
        keypadOverfly = 110, // OVFY - 'n'
        keypadClear = 8,
        keypadDigit1 = 49,//'1',
        keypadDigit9 = 57,//'9',
        keypadDot = 46,//'.',
        keypadDigit0 = 48,  //'0',
        keypadPlusMinus = 36,
    }
}
