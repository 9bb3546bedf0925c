using System.Windows.Forms;

namespace ralviVo
{
    /// <summary>
    /// Enumerator describing the variuos catagorires of events .
    /// No Set action is always the action zero.
    /// </summary>
    public enum EventE
    {
        /// <summary>
        /// NoSetE is 0, so it is the default for unassigned EventE fields. Values follow
        /// declaration order, so inserting an entry renumbers every later one.
        /// </summary>
        NoSetE,
        QuickSetCodesE,
        DataTypeE,
        SamplingE,
        MessagesE,
        USBE,
        StartUpE,
        StimulatorE,
        PodE,
        SettingUpSamplingE,
        FileSaveOpenE,
        /// <summary>
        /// This is a separate value from QuickSetCodesE above.
        /// </summary>
        QuickSetCodeE,
        GeneralActionE,
        Zero_C4D,
        PotentiostatE,
        MarcoE,
        UI_Issues,
        AssertE,
    }
    /// <summary>
    /// Issue Level - Enumerator describing the various values of issue level
    /// </summary>
    public enum IssueLevelE
    {
        /// <summary>
        /// Numeric order is not severity order, because Information comes after Fatal.
        /// </summary>
        NoSetE,
        Warning,
        Error,
        Fatal,
        Information,
        MessagesE,
        EventsE,
        TraceStringE,
        Debug   // i.e. Debug string.
    }
}
