/*
 * Holds one device channel: its one-based number, its position among the channels, and its head
 * type. DetectHeadType sets the head type by comparing a text reply against the Head_* names
 * inherited from C4DTools.
 */
using System;

namespace C4DSerial
{
    public class ChannelInfo : C4DTools
    {
        /// <summary>
        /// One-based channel number. GetChanBaseZero derives the zero-based form by subtracting 1,
        /// so channel 1 maps to 0.
        /// </summary>
        readonly int mChannelOneBase;
        public readonly int mChannelOrder;   // the logical location in a list where the channels are in order

        //--------------------------------------
        private ChannelInfo()
        {
            // Only this private constructor sets ChannelType and SysGainHeadExist. The public
            // constructor leaves them at their type defaults until DetectHeadType runs.
            mChannelOneBase = 1;
            SysGainHeadExist = false;
            ChannelType = C4DInterface.HeadType.Normal;
        }
        //--------------------------------------
        public bool SysGainHeadExist { get; set; }
        public C4DInterface.HeadType ChannelType { get; set; }

        //--------------------------------------
        public ChannelInfo(int chan, int order)
        {
            mChannelOneBase = chan;
            mChannelOrder = order;
        } // ChannelInfo

        //--------------------------------------
        public int GetChanBaseOne
        {
            get
            {
                return mChannelOneBase;
            }
        } // GetChanBaseOne

        //--------------------------------------
        public int GetChanBaseZero
        {
            get
            {
                return mChannelOneBase - 1;
            }
        }

        //---------------------------------
        public void DetectHeadType(string sysGainHeadExist)
        {
            // Comparisons ignore case under the current culture. Unknown text falls back to Normal
            // and logs a warning, so ChannelType is always set. A null argument throws on this
            // first Equals call.
            if (sysGainHeadExist.Equals(Head_ET128, StringComparison.CurrentCultureIgnoreCase))
            {
                ChannelType = C4DInterface.HeadType.ET128;
                return;
            }
            if (sysGainHeadExist.Equals(Head_EA010, StringComparison.CurrentCultureIgnoreCase))
            {
                ChannelType = C4DInterface.HeadType.EA010;
                return;
            }
            if (sysGainHeadExist.Equals(Head_EA025, StringComparison.CurrentCultureIgnoreCase))
            {
                ChannelType = C4DInterface.HeadType.EA025;
                return;
            }
            if (sysGainHeadExist.Equals(Head_Normal, StringComparison.CurrentCultureIgnoreCase))
            {
                ChannelType = C4DInterface.HeadType.Normal;
                return;
            }
            ChannelType = C4DInterface.HeadType.Normal;
            ralviVo.DebugLogging.DebugWriteLine(
                ralviVo.IssueLevelE.Warning, "ChannelInfo::DetectHeadType, could not detect head");
        }
    } // ChannelInfo

} // C4DSerial
