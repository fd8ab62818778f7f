/*
 * Gives each key and brightness control of two CDUs, one set named LEFT and one set named RIGHT, a
 * fixed integer, so a member casts to its number and a matching number casts back to that member.
 * The whole file is a single int-backed enum with no logic. Every member has an explicit value, so
 * declaration order never affects a value. LEFT values mostly step by 1 and RIGHT values mostly
 * step by 2, and no value appears twice, so each number names exactly one member.
 */
namespace FSConnectorEntities
{
    /// <summary>
    /// The underlying type is the default int, and every value here lies between 73979 and 74531.
    /// Casting an int that is not listed still compiles and yields an unnamed value, which
    /// Enum.IsDefined reports as false.
    /// </summary>
    public enum TFDi_B717_ControlEvents
    {
        /// <summary>
        /// The LEFT block runs contiguously from 73979 here to 74049 at the brightness keys; PERIOD
        /// is the only LEFT member outside that run. Inserting a member means choosing a value that
        /// no other member uses.
        /// </summary>
        LEFT_CDU_LEFT_LEVEL_SELECT_1                = 73979,
        LEFT_CDU_LEFT_LEVEL_SELECT_2                = 73980,
        LEFT_CDU_LEFT_LEVEL_SELECT_3                = 73981,
        LEFT_CDU_LEFT_LEVEL_SELECT_4                = 73982,
        LEFT_CDU_LEFT_LEVEL_SELECT_5                = 73983,
        LEFT_CDU_LEFT_LEVEL_SELECT_6                = 73984,
        /// <summary>
        /// RIGHT_LEVEL_SELECT_1 is LEFT_LEVEL_SELECT_1 plus 6, which is 73979 + 6 = 73985, because
        /// the six left-side entries come first in the run.
        /// </summary>
        LEFT_CDU_RIGHT_LEVEL_SELECT_1               = 73985,
        LEFT_CDU_RIGHT_LEVEL_SELECT_2               = 73986,
        LEFT_CDU_RIGHT_LEVEL_SELECT_3               = 73987,
        LEFT_CDU_RIGHT_LEVEL_SELECT_4               = 73988,
        LEFT_CDU_RIGHT_LEVEL_SELECT_5               = 73989,
        LEFT_CDU_RIGHT_LEVEL_SELECT_6               = 73990,
        /// <summary>
        /// The page keys follow the level selects without a gap, starting at 73991.
        /// </summary>
        LEFT_CDU_DIRECT_INTERCEPT                   = 73991,
        LEFT_CDU_NAVIGATION_RADIO                   = 73992,
        LEFT_CDU_PERFORMANCE                        = 73993,
        LEFT_CDU_INITIALIZATION                     = 73994,
        LEFT_CDU_TAKE_OFF_APPROACH                  = 73995,
        LEFT_CDU_FLIGHT_PLAN                        = 73996,
        LEFT_CDU_PROGRESS                           = 73997,
        LEFT_CDU_FIXES                              = 73998,
        LEFT_CDU_SECONDARY_FLIGHT_PLAN              = 73999,
        LEFT_CDU_REFERENCE                          = 74000,
        LEFT_CDU_ENGINE_OUT                         = 74001,
        LEFT_CDU_ATC                                = 74002,
        LEFT_CDU_MENU                               = 74003,
        LEFT_CDU_NEXT_PAGE                          = 74004,
        LEFT_CDU_UP_ARROW                           = 74005,
        LEFT_CDU_DOWN_ARROW                         = 74006,
        /// <summary>
        /// The letters A through Z take 26 consecutive values, 74007 to 74032. A letter's value is
        /// 74007 plus its alphabet index; for example, Z is 74007 + 25 = 74032.
        /// </summary>
        LEFT_CDU_A                                  = 74007,
        LEFT_CDU_B                                  = 74008,
        LEFT_CDU_C                                  = 74009,
        LEFT_CDU_D                                  = 74010,
        LEFT_CDU_E                                  = 74011,
        LEFT_CDU_F                                  = 74012,
        LEFT_CDU_G                                  = 74013,
        LEFT_CDU_H                                  = 74014,
        LEFT_CDU_I                                  = 74015,
        LEFT_CDU_J                                  = 74016,
        LEFT_CDU_K                                  = 74017,
        LEFT_CDU_L                                  = 74018,
        LEFT_CDU_M                                  = 74019,
        LEFT_CDU_N                                  = 74020,
        LEFT_CDU_O                                  = 74021,
        LEFT_CDU_P                                  = 74022,
        LEFT_CDU_Q                                  = 74023,
        LEFT_CDU_R                                  = 74024,
        LEFT_CDU_S                                  = 74025,
        LEFT_CDU_T                                  = 74026,
        LEFT_CDU_U                                  = 74027,
        LEFT_CDU_V                                  = 74028,
        LEFT_CDU_W                                  = 74029,
        LEFT_CDU_X                                  = 74030,
        LEFT_CDU_Y                                  = 74031,
        LEFT_CDU_Z                                  = 74032,
        /// <summary>
        /// The digits run from 1 to 9 and then 0, so 0 takes 74042, after 9 at 74041, rather than
        /// coming first.
        /// </summary>
        LEFT_CDU_1                                  = 74033,
        LEFT_CDU_2                                  = 74034,
        LEFT_CDU_3                                  = 74035,
        LEFT_CDU_4                                  = 74036,
        LEFT_CDU_5                                  = 74037,
        LEFT_CDU_6                                  = 74038,
        LEFT_CDU_7                                  = 74039,
        LEFT_CDU_8                                  = 74040,
        LEFT_CDU_9                                  = 74041,
        LEFT_CDU_0                                  = 74042,
        /// <summary>
        /// The symbol keys continue the run from 74043 to 74047.
        /// </summary>
        LEFT_CDU_SLASH                              = 74043,
        LEFT_CDU_PLUS                               = 74044,
        LEFT_CDU_SPACE                              = 74045,
        LEFT_CDU_CLEAR                              = 74046,
        LEFT_CDU_MINUS                              = 74047,
        /// <summary>
        /// PERIOD breaks the LEFT sequence. At 74366 it sits well above the run that MINUS ends at
        /// 74047, so it cannot be derived from its neighbours and has to be read as written.
        /// </summary>
        LEFT_CDU_PERIOD                             = 74366,
        /// <summary>
        /// With PERIOD outside the run, the brightness pair continues directly from MINUS at 74048
        /// and 74049.
        /// </summary>
        LEFT_CDU_CDU_BRIGHTNESS_INCREASE            = 74048,
        LEFT_CDU_CDU_BRIGHTNESS_DECREASE            = 74049,
        /// <summary>
        /// The RIGHT block starts at 74390 and steps by 2, so the member k places into the block
        /// has the value 74390 + 2k. For example, PERIOD is k = 69, giving 74390 + 138 = 74528.
        /// </summary>
        RIGHT_CDU_LEFT_LEVEL_SELECT_1               = 74390,
        RIGHT_CDU_LEFT_LEVEL_SELECT_2               = 74392,
        RIGHT_CDU_LEFT_LEVEL_SELECT_3               = 74394,
        RIGHT_CDU_LEFT_LEVEL_SELECT_4               = 74396,
        RIGHT_CDU_LEFT_LEVEL_SELECT_5               = 74398,
        RIGHT_CDU_LEFT_LEVEL_SELECT_6               = 74400,
        /// <summary>
        /// The RIGHT level selects follow the same order as LEFT, so RIGHT_LEVEL_SELECT_1 is 74390
        /// + 2 × 6 = 74402.
        /// </summary>
        RIGHT_CDU_RIGHT_LEVEL_SELECT_1              = 74402,
        RIGHT_CDU_RIGHT_LEVEL_SELECT_2              = 74404,
        RIGHT_CDU_RIGHT_LEVEL_SELECT_3              = 74406,
        RIGHT_CDU_RIGHT_LEVEL_SELECT_4              = 74408,
        RIGHT_CDU_RIGHT_LEVEL_SELECT_5              = 74410,
        RIGHT_CDU_RIGHT_LEVEL_SELECT_6              = 74412,
        /// <summary>
        /// The RIGHT members keep the same order as the LEFT block, which lets a LEFT key and its
        /// RIGHT counterpart be matched by position. The numeric offset between them is not
        /// constant, because LEFT steps by 1 and RIGHT steps by 2.
        /// </summary>
        RIGHT_CDU_DIRECT_INTERCEPT                  = 74414,
        RIGHT_CDU_NAVIGATION_RADIO                  = 74416,
        RIGHT_CDU_PERFORMANCE                       = 74418,
        RIGHT_CDU_INITIALIZATION                    = 74420,
        RIGHT_CDU_TAKE_OFF_APPROACH                 = 74422,
        RIGHT_CDU_FLIGHT_PLAN                       = 74424,
        RIGHT_CDU_PROGRESS                          = 74426,
        RIGHT_CDU_FIXES                             = 74428,
        RIGHT_CDU_SECONDARY_FLIGHT_PLAN             = 74430,
        RIGHT_CDU_REFERENCE                         = 74432,
        RIGHT_CDU_ENGINE_OUT                        = 74434,
        RIGHT_CDU_ATC                               = 74436,
        RIGHT_CDU_MENU                              = 74438,
        RIGHT_CDU_NEXT_PAGE                         = 74440,
        RIGHT_CDU_UP_ARROW                          = 74442,
        RIGHT_CDU_DOWN_ARROW                        = 74444,
        /// <summary>
        /// RIGHT letters are 74446 plus twice the alphabet index; for example, Z is 74446 + 50 =
        /// 74496.
        /// </summary>
        RIGHT_CDU_A                                 = 74446,
        RIGHT_CDU_B                                 = 74448,
        RIGHT_CDU_C                                 = 74450,
        RIGHT_CDU_D                                 = 74452,
        RIGHT_CDU_E                                 = 74454,
        RIGHT_CDU_F                                 = 74456,
        RIGHT_CDU_G                                 = 74458,
        RIGHT_CDU_H                                 = 74460,
        RIGHT_CDU_I                                 = 74462,
        RIGHT_CDU_J                                 = 74464,
        RIGHT_CDU_K                                 = 74466,
        RIGHT_CDU_L                                 = 74468,
        RIGHT_CDU_M                                 = 74470,
        RIGHT_CDU_N                                 = 74472,
        RIGHT_CDU_O                                 = 74474,
        RIGHT_CDU_P                                 = 74476,
        RIGHT_CDU_Q                                 = 74478,
        RIGHT_CDU_R                                 = 74480,
        RIGHT_CDU_S                                 = 74482,
        RIGHT_CDU_T                                 = 74484,
        RIGHT_CDU_U                                 = 74486,
        RIGHT_CDU_V                                 = 74488,
        RIGHT_CDU_W                                 = 74490,
        RIGHT_CDU_X                                 = 74492,
        RIGHT_CDU_Y                                 = 74494,
        RIGHT_CDU_Z                                 = 74496,
        /// <summary>
        /// The RIGHT digits keep the LEFT order, 1 to 9 and then 0, with 0 at 74516.
        /// </summary>
        RIGHT_CDU_1                                 = 74498,
        RIGHT_CDU_2                                 = 74500,
        RIGHT_CDU_3                                 = 74502,
        RIGHT_CDU_4                                 = 74504,
        RIGHT_CDU_5                                 = 74506,
        RIGHT_CDU_6                                 = 74508,
        RIGHT_CDU_7                                 = 74510,
        RIGHT_CDU_8                                 = 74512,
        RIGHT_CDU_9                                 = 74514,
        RIGHT_CDU_0                                 = 74516,
        /// <summary>
        /// Unlike the LEFT block, the RIGHT block has PERIOD inside its regular step-2 sequence.
        /// </summary>
        RIGHT_CDU_SLASH                             = 74518,
        RIGHT_CDU_PLUS                              = 74520,
        RIGHT_CDU_SPACE                             = 74522,
        RIGHT_CDU_CLEAR                             = 74524,
        RIGHT_CDU_MINUS                             = 74526,
        /// <summary>
        /// PERIOD at 74528 fits the step-2 pattern, so the RIGHT run has no outlier up to this
        /// point.
        /// </summary>
        RIGHT_CDU_PERIOD                            = 74528,
        /// <summary>
        /// The brightness increase continues the step of 2 from PERIOD, giving 74530.
        /// </summary>
        RIGHT_CDU_CDU_BRIGHTNESS_INCREASE           = 74530,
        /// <summary>
        /// The brightness decrease is the only RIGHT member that steps by 1 from its predecessor,
        /// and at 74531 it is the highest value in the enum.
        /// </summary>
        RIGHT_CDU_CDU_BRIGHTNESS_DECREASE           = 74531,
    }
}
