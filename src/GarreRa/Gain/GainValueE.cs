/*
 * Enumerates gain settings as one contiguous run of explicit values, from G500 at 0 to G1e12 at
 * 44, so each member's integer equals its position in the list.
 */
using ralviVo;

namespace GarreRa.Gain
{
    public enum GainValueE
    {
        G500 = 0,
        G200 = 1,
        G100 = 2,
        G50 = 3,
        G20 = 4,
        G10 = 5,
        G5 = 6,
        G2 = 7,
        G1 = 8,
        G5e1 = 9,
        G2e1 = 10,
        G1e1 = 11,
        G5e2 = 12,
        G2e2 = 13,
        G1e2 = 14,
        G5e3 = 15,
        G2e3 = 16,
        G1e3 = 17,
        G5e4 = 18,
        G2e4 = 19,
        G1e4 = 20,
        G5e5 = 21,
        G2e5 = 22,
        G1e5 = 23,
        G5e6 = 24,
        G2e6 = 25,
        G1e6 = 26,
        G5e7 = 27,
        G2e7 = 28,
        G1e7 = 29,
        G5e8 = 30,
        G2e8 = 31,
        G1e8 = 32,
        G5e9 = 33,
        G2e9 = 34,
        G1e9 = 35,
        G5e10 = 36,
        G2e10 = 37,
        G1e10 = 38,
        G5e11 = 39,
        G2e11 = 40,
        G1e11 = 41,
        G5e12 = 42,
        G2e12 = 43,
        G1e12 = 44,
        /// <summary>
        /// InVaild is -1, outside the 0 to 44 run, so it can never collide with a real setting.
        /// </summary>
        InVaild = -1
    }
}
