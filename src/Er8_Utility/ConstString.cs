/*
 * Shared string constants for frequency unit labels and an off label.
 */
namespace Er8_Utility
{
    internal class ConstString
    {
        public const string Hz = "Hz";
        public const string Khz = "kHz";
        public const string Off = "off";
    }
}
