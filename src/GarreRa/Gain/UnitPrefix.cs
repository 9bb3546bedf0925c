namespace GarreRa.Gain
{
    /// <summary>
    /// Values run from 0 to 15 in declaration order. KNoPrefix (1) and KUnity (8) both scale by 1
    /// but stay distinct values. KNumUnitPrefixes (15) is a count, not a prefix, and must stay last
    /// so it equals the number of entries above it.
    /// </summary>
    public enum UnitPrefix
    {
        /// <summary>  The prefix specified by the file is undefined.  </summary>        
        KUndefinedPrefix = 0,

        /// <summary>  The value specified by the file has no prefix. i.e. Value * 1  </summary>
        KNoPrefix,

        /// <summary>  The value specified by the file has the prefix atto. i.e. Value * 10^-18  </summary>
        KAtto,

        /// <summary>  The value specified by the file has the prefix femto. i.e. Value * 10^-15  </summary>
        KFemto,

        /// <summary>  The value specified by the file has the prefix pico. i.e. Value * 10^-12  </summary>
        kPico,

        /// <summary>  The value specified by the file has the prefix nano. i.e. Value * 10^-9  </summary>
        KNano,

        /// <summary>  The value specified by the file has the prefix micro. i.e. Value * 10^-6  </summary>
        KMicro,

        /// <summary> The value specified by the file has the prefix milli.  i.e. Value * 10^-3 </summary>
        KMilli,

        /// <summary> The value specified by the file has the prefix unity. i.e. Value * 1 </summary>
        KUnity,

        /// <summary> The value specified by the file has the prefix kilo.  i.e. Value * 10^3 </summary>
        KKilo,

        /// <summary> The value specified by the file has the prefix mega. i.e. Value * 10^6 </summary>
        KMega,

        /// <summary> The value specified by the file has the prefix Giga. i.e. Value * 10^9 </summary>
        KGiga,

        /// <summary> The value specified by the file has the prefix Tera. i.e. Value * 10^12 </summary>
        KTera,

        /// <summary> The value specified by the file has the prefix Peta. i.e. Value * 10^15 </summary>
        KP,

        /// <summary> The value specified by the file has the prefix Exa. i.e. Value * 10^18  </summary>
        KE,

        /// <summary> Number of unit prefixes. </summary>               
        KNumUnitPrefixes
    }
}
