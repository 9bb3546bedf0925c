/*
 * Holds the fixed tables for a 1-2-5 ladder of gain steps in volts. It also provides lookups
 * between a gain, its table position and the SI prefix and decimal places used to display it.
 * GainIndexLookup gives the numeric value for each position, and IndexFromGain reverses that with
 * a tolerant binary search. lookupGainInfo gives the display data for each GainValueE, and
 * FindGainInfo finds an entry by linear scan. GetslideValue combines FindGainInfo with
 * PrefixScaleTable to turn a gain into a number scaled to its displayed prefix.
 */
using System;
using System.Windows.Forms;
using ralviVo;
using GarreRa;

namespace GarreRa.Gain
{
// EnumTool.GetIndexOfEnumValue<T>(T value) returns the *position* of that enum value in the
// defined enum T. So for GainValueE, GainValueE.G500 would return 0, and  so on
public class GainNumInfo
{
    /// <summary>
    /// Indexed by the integer value of a UnitPrefix; in GetslideValue an entry of 0 is treated as
    /// "no scale" and the factor stays 1.
    /// </summary>
    public static double[] PrefixScaleTable = {0, 1, 1e18, 1e15, 1e12, 1e9, 1e6, 1000, 1, .001, .000001, .000000001, .000000000001, .000000000000001, .000000000000000001,};

    /// <summary>
    /// 45 entries in descending gain order, from G500 to G1e12, in groups of nine that share one
    /// prefix; the last step of each group (G1, G1e3, ...) already uses the next smaller prefix,
    /// and decimal places run 1,1,2,3,3,3,3,3 before restarting at 1.
    /// </summary>
    public static GainNumInfo[] lookupGainInfo= { new GainNumInfo(GainValueE.G500, UnitPrefix.KNoPrefix, 1),
                                                new GainNumInfo(GainValueE.G200, UnitPrefix.KNoPrefix, 1),
                                                new GainNumInfo(GainValueE.G100, UnitPrefix.KNoPrefix, 2),
                                                new GainNumInfo(GainValueE.G50,  UnitPrefix.KNoPrefix, 3),
                                                new GainNumInfo(GainValueE.G20,  UnitPrefix.KNoPrefix, 3),
                                                new GainNumInfo(GainValueE.G10,  UnitPrefix.KNoPrefix, 3),
                                                new GainNumInfo(GainValueE.G5,   UnitPrefix.KNoPrefix, 3),
                                                new GainNumInfo(GainValueE.G2,   UnitPrefix.KNoPrefix, 3),
                                                new GainNumInfo(GainValueE.G1,   UnitPrefix.KMilli, 1),
                                                // End the first Decade = Start the 2nd group
                                                new GainNumInfo(GainValueE.G5e1, UnitPrefix.KMilli, 1),
                                                new GainNumInfo(GainValueE.G2e1, UnitPrefix.KMilli, 1),
                                                new GainNumInfo(GainValueE.G1e1, UnitPrefix.KMilli, 2),
                                                new GainNumInfo(GainValueE.G5e2, UnitPrefix.KMilli, 3),
                                                new GainNumInfo(GainValueE.G2e2, UnitPrefix.KMilli, 3),
                                                new GainNumInfo(GainValueE.G1e2, UnitPrefix.KMilli, 3),
                                                new GainNumInfo(GainValueE.G5e3, UnitPrefix.KMilli, 3),
                                                new GainNumInfo(GainValueE.G2e3, UnitPrefix.KMilli, 3),
                                                new GainNumInfo(GainValueE.G1e3, UnitPrefix.KMicro, 1),

                                                new GainNumInfo(GainValueE.G5e4, UnitPrefix.KMicro, 1),
                                                new GainNumInfo(GainValueE.G2e4, UnitPrefix.KMicro, 1),
                                                new GainNumInfo(GainValueE.G1e4, UnitPrefix.KMicro, 2),
                                                new GainNumInfo(GainValueE.G5e5, UnitPrefix.KMicro, 3),
                                                new GainNumInfo(GainValueE.G2e5, UnitPrefix.KMicro, 3),
                                                new GainNumInfo(GainValueE.G1e5, UnitPrefix.KMicro, 3),
                                                new GainNumInfo(GainValueE.G5e6, UnitPrefix.KMicro, 3),
                                                new GainNumInfo(GainValueE.G2e6, UnitPrefix.KMicro, 3),
                                                new GainNumInfo(GainValueE.G1e6, UnitPrefix.KNano, 1),

                                                new GainNumInfo(GainValueE.G5e7, UnitPrefix.KNano, 1),
                                                new GainNumInfo(GainValueE.G2e7, UnitPrefix.KNano, 1),
                                                new GainNumInfo(GainValueE.G1e7, UnitPrefix.KNano, 2),
                                                new GainNumInfo(GainValueE.G5e8, UnitPrefix.KNano, 3),
                                                new GainNumInfo(GainValueE.G2e8, UnitPrefix.KNano, 3),
                                                new GainNumInfo(GainValueE.G1e8, UnitPrefix.KNano, 3),
                                                new GainNumInfo(GainValueE.G5e9, UnitPrefix.KNano, 3),
                                                new GainNumInfo(GainValueE.G2e9, UnitPrefix.KNano, 3),
                                                new GainNumInfo(GainValueE.G1e9, UnitPrefix.kPico, 1),

                                                new GainNumInfo(GainValueE.G5e10, UnitPrefix.kPico, 1),
                                                new GainNumInfo(GainValueE.G2e10, UnitPrefix.kPico, 1),
                                                new GainNumInfo(GainValueE.G1e10, UnitPrefix.kPico, 2),
                                                new GainNumInfo(GainValueE.G5e11, UnitPrefix.kPico, 3),
                                                new GainNumInfo(GainValueE.G2e11, UnitPrefix.kPico, 3),
                                                new GainNumInfo(GainValueE.G1e11, UnitPrefix.kPico, 3),
                                                new GainNumInfo(GainValueE.G5e12, UnitPrefix.kPico, 3),
                                                new GainNumInfo(GainValueE.G2e12, UnitPrefix.kPico, 3),
                                                new GainNumInfo(GainValueE.G1e12, UnitPrefix.kPico, 3) };

    public GainValueE GainValue;
    public UnitPrefix Unitprefix;
    /// <summary>
    /// The initializer yields 0, but the only constructor always overwrites it with the table
    /// value, 1 to 3 here.
    /// </summary>
    public short DecimalPlaces = new short();

    public GainNumInfo (GainValueE gainvalue, UnitPrefix unitprefixu, short decimalPlaces)
    {
        GainValue = gainvalue;
        Unitprefix = unitprefixu;
        DecimalPlaces = decimalPlaces;
        // Every table entry is built through this constructor, so all of them report volts.
        UnitType = "V";
    }
    /// <summary>
    /// Returns the SI prefix symbol for a unit prefix
    /// </summary>
    public static string UnitsString(UnitPrefix uP)
    {
        switch (uP)
        {
            case  UnitPrefix.KAtto:          return "a";
            case  UnitPrefix.KFemto:         return "f";
            case   UnitPrefix.kPico:         return "p";
            case   UnitPrefix.KNano:         return "n";
            case   UnitPrefix.KMicro:        return "µ";             // micro
            case   UnitPrefix.KMilli:        return "m";
            case UnitPrefix.KKilo:           return "k";
            case  UnitPrefix.KMega:          return "M";
            case   UnitPrefix.KGiga:         return "G";
            // KUndefinedPrefix, and any prefix without a case such as KNoPrefix, falls through to
            // an empty symbol, so the value is shown bare.
            case   UnitPrefix.KUndefinedPrefix: return "";
            default:       return "";
        }
    }
    public string GetUnitPrefixString()
    {
        return UnitsString(Unitprefix);
    }
    public string UnitType {get; set;}
    /// <summary>
    /// Returns the first entry whose GainValue equals gain.CurrentValue, or null when none of the
    /// 45 entries matches.
    /// </summary>
    public static GainNumInfo FindGainInfo(GainValue gain)
    {
        foreach (GainNumInfo info in lookupGainInfo)
        {
            if (gain.CurrentValue == info.GainValue)
                return info;
        }
        return null;
    }
}

/// <summary>
/// Static lookups convert between gain positions and values in volts; GetslideValue is the only
/// member that reads GainNumInfo.
/// </summary>
public class ralviVoGains
{
static private int NumGainIndexEntries() { return GainIndexLookup.Length; }

public static double GainFromIndex(GainValueE gainIndex)
{
    // Uses the enum's underlying integer as the array position, so GainValueE values must line up
    // with GainIndexLookup positions.
    return GainFromIndex((int)gainIndex);
}

public static double GainFromIndex(int gainIndex)
{
    // Out-of-range positions raise a debug assertion and yield 0 instead of throwing; for example,
    // position 9 returns 0.5.
    if (gainIndex<0 || gainIndex>=NumGainIndexEntries())
    {
        DebugAssertError.Assert0("Bad index GainFromIndex:"+gainIndex.ToString());
        return 0;
    }
    return GainIndexLookup[gainIndex];
}

    // Units == Volts
public static double[] GainIndexLookup = {500, 200, 100, 50, 20, 10, 5, 2, 1,
                                                0.5,0.2,0.1,0.05,0.02,0.01,0.005,0.002,0.001,
                                                500e-6, 200e-6, 100e-6, 50e-6, 20e-6, 10e-6, 5e-6, 2e-6, 1e-6,
                                                500e-9, 200e-9, 100e-9, 50e-9, 20e-9, 10e-9, 5e-9, 2e-9, 1e-9,
                                                500e-12, 200e-12, 100e-12, 50e-12, 20e-12, 10e-12, 5e-12, 2e-12, 1e-12};

    // Returns index of gain or -1 if not found
public static int IndexFromGain(double gain)
{
    // Make the lookup go a little outside of range...elminate round off error.
    double val = 0.999*gain;         // get range we're looking for

    // binary search log(n) vs N to find it
    int indexlow = 0;                // in range
    // The loop relies on GainIndexLookup being strictly descending; it ends with the last position
    // whose value is still >= val.
    int indexhigh = NumGainIndexEntries()-1;
    while (indexlow<indexhigh)
    {
        // Rounding mid up ensures that low=mid always makes progress; without it, the search could
        // loop forever when high equals low+1.
        int mid = (indexlow+indexhigh+1)>>1;
        // A larger target lies toward the front of the descending table. For example, with gain
        // 0.05 and val 0.04995, the search settles on position 12 (0.05), because position 13
        // holds 0.02, which is below val.
        if (val>GainIndexLookup[mid])
            indexhigh = mid-1;
        else indexlow=mid;
    }
    // Is there good agreement?
    if (System.Math.Abs(gain-GainIndexLookup[indexlow])>gain*0.001) indexlow = -1;
    // The relative check rejects gains that fall between steps. With gain 0.03, the search stops
    // at 0.05, and |0.03-0.05| = 0.02 exceeds 0.00003, so the result is -1. Zero, negative gains
    // and gains above 500 also end in -1.
    return indexlow;
}

/// <summary>
/// Unlike GainIndexLookup, these entries are not sorted and are per instance, so they can only be
/// read by position through GainFromIsoStimIndex.
/// </summary>
private readonly double[] IsoStimGainIndexLookup = {0,10e-3,1e-3,.1e-3,20,10,5,2,1,0.5,0.2,0.1,0.03,0.004,0.0004,.02,.1,.01,.001};
private int NumIsoStimGainIndexEntries() { return IsoStimGainIndexLookup.Length; }

private double GainFromIsoStimIndex(int stimGainIndex)
{
    // Same guard as GainFromIndex: a bad position asserts and returns 0.
    if (stimGainIndex<0 || stimGainIndex>=NumIsoStimGainIndexEntries())
    {
        DebugAssertError.Assert0("Bad index from GainFromIsoStimIndex: "+stimGainIndex.ToString());
        return 0;
    }
    return IsoStimGainIndexLookup[stimGainIndex];
}
/// <summary>
/// Gets the slider value of a gain, scaled by the unit prefix it is shown with
/// </summary>
public static bool GetslideValue(GainValue gain, out float scaleRange, out float range)
{
    // The gain's CurrentValue has to be one of the lookupGainInfo entries, because the result is
    // dereferenced without a check.
    GainNumInfo gainNumInfo = GainNumInfo.FindGainInfo(gain);
    scaleRange = 1;
    if (GainNumInfo.PrefixScaleTable[(int)gainNumInfo.Unitprefix] != 0)
        scaleRange = (float)GainNumInfo.PrefixScaleTable[(int)gainNumInfo.Unitprefix];
    // range is the gain in volts multiplied by its prefix factor, and the method returns true on
    // every path that completes.
    range = (float)gain.GainDoubleValue()*scaleRange;
    return true;
}

}
} // namespace GarreRa.Gain
