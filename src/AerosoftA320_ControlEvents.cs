/*
 * Numbers the MCDU keys as consecutive integers from 0, with explicit values pinning the digit and
 * letter ranges and a closing sentinel one past the last key.
 */
namespace FSConnectorEntities
{
    public enum AerosoftA320_ControlEvents
    {
        keypadLsk1L = 0,
        keypadLsk2L,
        keypadLsk3L,
        keypadLsk4L,
        keypadLsk5L,
        keypadLsk6L,
        keypadLsk1R,
        keypadLsk2R,
        keypadLsk3R,
        keypadLsk4R,
        keypadLsk5R,
        keypadLsk6R,

        keypadDir,
        keypadProg,
        keypadFPln,
        keypadRadNav,
        keypadAirport,
        keypadUp,

        keypadNextPage,
        keypadDown,
        keypadPerf,
        keypadInit,
        keypadData,
        keypadFuelPred,
        keypadSecFPln,
        keypadPrevPage,

        keypadMCDUMenu,
        /// <summary>
        /// Digits run from 27 to 36 with only the ends named, so digit 5 is keypadDigit0 + 5 = 32;
        /// letters A to Z likewise fill 39 to 64.
        /// </summary>
        keypadDigit0,
        keypadDigit9 = 36,
        keypadDot = 37,
        keypadSlash = 38,

        keypadLetterA = 39,
        keypadLetterZ = 64,
        keypadPlusMinus = 65,
        keypadSpace = 66,
        keypadOverfly = 67,
        keypadClear = 68,
        keypadATC = 69,
        
        keypadMaxValue = 70,
    }
}
