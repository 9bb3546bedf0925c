/*
 * Keeps the device's channels in the order they were added and maps between list positions and
 * channel numbers, both one-based and zero-based. Lookups by channel number scan the list and
 * return the first match. Lookups by position are bounds-checked and return null or InValid
 * instead of throwing.
 */
using System.Collections.Generic;


namespace C4DSerial
{
    public class ChannelInfoController : C4DTools
    {
        readonly List<ChannelInfo> mChannelInfo = new List<ChannelInfo>();
        /// <summary>
        /// DeleteIndex sets this when the list holds more than one entry, and nothing clears it.
        /// MoreThanOneChannel therefore stays true even after deletions leave a single channel.
        /// </summary>
        private bool moreThanOneOverRide;

        public short SerialChannelCount
        {
            get
            {
                return (short)mChannelInfo.Count;
            }
        }

        public bool MoreThanOneChannel
        {
            get
            {
                if (moreThanOneOverRide)
                    return moreThanOneOverRide;

                return (SerialChannelCount > 1);
            }
        }

        //----------------------------------------
        public void AddChan(ChannelInfo ch)
        {
            mChannelInfo.Add(ch);
        }

        //----------------------------------------
        public ChannelInfo LookupChannel(int chan)
        {
            // chan is the one-based channel number, not a list position.
            int loc = GetChannelIndex(chan);
            if (loc == InValid)
            {
                return null;
            }

            return mChannelInfo[loc];
        }

        //----------------------------------------
        //----------------------------------------
        public ChannelInfo GetChanViaIndex(int index)
        {
            if (index < 0 || index >= mChannelInfo.Count)
            {
                return null;
            }
            return mChannelInfo[index];
        } // GetChanViaIndex

        //----------------------------------------
        public void DeleteIndex(int index)
        {
            // The flag is raised before the bounds check, so even an out-of-range index on a list
            // of two or more entries sets it.
            if (mChannelInfo.Count > 1)
            {
                moreThanOneOverRide = true;
            }

            if (index < 0 || index >= mChannelInfo.Count)
            {
                return;
            }
            mChannelInfo.RemoveAt(index);
        }

        //----------------------------------------
        public int GetChannelIndex(int chan)
        {
            int loc = 0;
            foreach (ChannelInfo ch in mChannelInfo)
            {
                // If channel numbers repeat, the first one added wins.
                if (ch.GetChanBaseOne == chan)
                {
                    return loc;
                }
                ++loc;
            }
            return InValid;
        }

        //----------------------------------------
        public int GetIndex2ChanBaseOne(int index)
        {
            // Example: a channel numbered 3 at position 0 gives 3 here and 2 from
            // GetIndex2ChanBaseZero.
            if (index < 0 || index >= SerialChannelCount)
            {
                return InValid;
            }

            return mChannelInfo[index].GetChanBaseOne;
        }

        //----------------------------------------
        public int GetIndex2ChanBaseZero(int index)
        {
            if (index < 0 || index >= SerialChannelCount)
            {
                return InValid;
            }
            return mChannelInfo[index].GetChanBaseZero;
        } // GetIndex2ChanBaseZero
    } // ChannelInfoController
} // C4DSerial
