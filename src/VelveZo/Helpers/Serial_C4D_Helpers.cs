/*
 * Converts between three gain settings and the range-button positions 0 to 2, with G5 at 2, G5e1
 * at 1 and G5e2 at 0. Any other gain or position falls back to G5, or to position 2.
 */
using System;
using Microsoft.Win32;
using GarreRa.Gain;

namespace VelveZo.Helpers
{
    public class Serial_C4D_Helpers
    {
        public const Int32 Filter_1_hz = 1;
        public const Int32 Filter_10_hz = 10;
        public const Int32 Filter_10_Kz = 10000;
        public const Int32 Filter_OFF = 10000;

        /// <summary>
        /// Converts a gain value to its range button index.
        /// </summary>

        public static int Gain2Index(GainValueE gain)
        {
            switch (gain)
            {
                case GainValueE.G5:
                    return 2;
                case GainValueE.G5e1:
                    return 1;
                case GainValueE.G5e2:
                    return 0;
                default:
                    // Gains other than the three listed share G5's position, so Gain2Index cannot
                    // tell them apart from G5.
                    return 2;
            }
        }
        public static GainValueE Index2Gain(int index)
        {
            switch (index)
            {
                case 2:
                    return GainValueE.G5;
                case 1:
                    return GainValueE.G5e1;
                case 0:
                    return GainValueE.G5e2;
                default:
                    // Because of these fallbacks, Index2Gain(Gain2Index(g)) gives back g only for
                    // G5, G5e1 and G5e2.
                    return GainValueE.G5;
            }
        }
    }
}
