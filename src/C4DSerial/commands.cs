/*
 * Builds text commands for a serial device and parses its text replies. Each C4DCommands subclass
 * fixes a command word, how many reply lines to expect, and which space-separated token of a reply
 * holds the value. GetCommand or SetCommand produces the line to send; the caller passes the
 * received lines to SetResult. One of the ProcessReply methods then splits a chosen line into
 * mResult and converts the token at mResultArgument. C4DCommandsChannel adds an optional "channel
 * N" prefix, and ChanInfo and HInfoChan turn multi-line info replies into ChannelInfoController
 * entries.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

using ralviVo;

namespace C4DSerial
{
    public abstract class C4DCommands : C4DTools
    {
        /// <summary>
        /// Set to SetInfo or GetInfo by SetValue and GetValue.
        /// </summary>
        public Mode mMode;
        /// <summary>
        /// Number of reply lines expected, counting the echoed command line; LineCount subtracts
        /// one. The default of 2 gives LineCount 1, so the float and double readers parse line
        /// index 0.
        /// </summary>
        protected int mLineCountWithEcho = 2;

        /// <summary>
        /// SetResult sets this to true only when a non-null reply list was supplied. While it is
        /// false, every ProcessReply path fails at once.
        /// </summary>
        protected bool mValidResult;
        /// <summary>
        /// Reported by ThrowAwayResults. ClearER_Buffer and Prompt set it to true.
        /// </summary>
        protected bool mThrowAwayResults;
        /// <summary>
        /// Token position in the split reply line that holds the value; InValid makes the getters
        /// fail unless a subclass sets it.
        /// </summary>
        protected int mResultArgument = InValid;
        /// <summary>
        /// Non-empty tokens of the line most recently parsed by ProcessReplyBase. It is replaced on
        /// every call, so the getters always read the latest parsed line.
        /// </summary>
        protected List<string> mResult;
        /// <summary>
        /// The reply lines stored by SetResult, indexed by line number.
        /// </summary>
        protected List<string> mReceivedData;
        /// <summary>
        /// Reported by LogMe. GetOneSample and GetAllSamples clear it.
        /// </summary>
        protected bool mLogMe = true;
        /// <summary>
        /// Command word placed between the get or set verb and the arguments. Subclasses set it in
        /// their constructors.
        /// </summary>
        protected string mCommand = "";

        //----------------------
        public abstract string SetArgumentString();

        //----------------------
        public bool ThrowAwayResults()
        {
            return mThrowAwayResults;
        }

        //----------------------
        protected bool ProcessReplyBase(int index)
        {
            if (!mValidResult)
            {
                return false;
            }

            try
            {
                mResult = new List<string>();
                string[] temp = mReceivedData[index].Split(' ');
                if (temp.Any())
                {
                    foreach (string elem in temp)
                    {
                        if (elem.Length > 0)
                        {
                            mResult.Add(elem);
                        } // if
                    } // foreach
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
        //----------------------
        protected virtual bool GetBool(int index)
        {
            // Convert.ToBoolean accepts only the words true and false, ignoring case. A missing or
            // different token is reported through AssertError and yields false. Prompt, HeadGain
            // and ET126MK2Gain override this method to read ON instead.
            try
            {
                return Convert.ToBoolean(mResult[index], cultureInfo);
            }

            catch
            {
                AssertError("GetBool");
            }
            return false;
        }
        //----------------------
        protected virtual int GetInt(int index)
        {
            // A missing or non-integer token is reported through AssertError and yields InValid.
            // ET128Reference overrides this to read OFF as -1.
            try
            {
                return Convert.ToInt32(mResult[index], cultureInfo);
            }

            catch
            {
                AssertError("GetInt");
            }
            return InValid;
        }
        //----------------------
        protected double GetDouble(int index)
        {
            // Same pattern as GetInt, returning InValid widened to double on failure.
            try
            {
                return Convert.ToDouble(mResult[index], cultureInfo);
            }

            catch
            {
                AssertError("GetDouble");
            }
            return InValid;
        }
        //----------------------
        protected double[] GetArrayDouble()
        {
            // Converts every token of mResult, so the whole line must be numeric. A single
            // non-numeric token makes the call report through AssertError and return null. An
            // empty mResult gives an empty array.
            try
            {
                double[] temp = new double[mResult.Count];
                for (int i = 0; i < mResult.Count; ++i)
                {
                    temp[i] = Convert.ToDouble(mResult[i], cultureInfo);
                }

                return temp;
            }

            catch
            {
                AssertError("GetArrayDouble");
            }
            return null;
        }

        //----------------------
        protected string GetString(int index)
        {
            // Returns the raw token, or an empty string after AssertError when index is outside
            // mResult.
            try
            {
                return mResult[index];
            }

            catch
            {
                AssertError("GetString");
            }
            return "";
        }

        //-------------------------------------------------------------
        public void SetResult(List<string> inputData)
        {
            // Must be called before any ProcessReply method. A null list clears mValidResult so
            // later parsing fails at once. Otherwise the list reference itself is kept and read
            // line by line by the parsers.
            if (inputData == null)
            {
                AssertError("SetResult was NULL");
                mValidResult = false;
                return;
            }
            mValidResult = true;
            mReceivedData = inputData;
        }

        //-------------------------------------------------------------
        public int ProcessReplyBool()
        {
            bool parseOk = ProcessReplyBase(0);
            if (parseOk)
            {
                return GetInt(mResultArgument);
            }
            else
            {
                return InValid;
            }
        }

        //-------------------------------------------------------------
        public int ProcessReplyInt()
        {
            bool parseOk = ProcessReplyBase(0);
            if (parseOk)
            {
                return GetInt(mResultArgument);
            }
            else
            {
                return InValid;
            }
        }

        //-------------------------------------------------------------
        public float ProcessReplyFloat()
        {
            bool parseOk = ProcessReplyBase(LineCount() - 1);
            if (parseOk)
            {
                return (float)GetDouble(mResultArgument);
            }
            else
            {
                return InValid;
            }
        }

        //-------------------------------------------------------------
        public double ProcessReplyDouble()
        {
            bool parseOk = ProcessReplyBase(LineCount() - 1);
            if (parseOk)
            {
                return GetDouble(mResultArgument);
            }
            return InValid;
        }

        //-------------------------------------------------------------
        public double[] ProcessAllReplyDouble()
        {
            // Returns every token of the last expected line as a double. The result is null if
            // that line is missing or any token on it is not numeric.
            bool parseOk = ProcessReplyBase(LineCount() - 1);
            if (parseOk)
            {
                return GetArrayDouble();
            }
            else
            {
                return null;
            }
        }

        //-------------------------------------------------------------
        public bool ProcessReplyBoolean()
        {
            bool parseOk = ProcessReplyBase(0);
            // Uses the virtual GetBool, so subclasses that override it decide which words mean
            // true.
            return parseOk ? GetBool(mResultArgument) : false;
        }

        //-------------------------------------------------------------
        public string ProcessReplyString()
        {
            bool parseOk = ProcessReplyBase(0);
            if (parseOk)
            {
                return GetString(mResultArgument);
            }
            return "";
        }

        //-------------------------------------------------------------
        public string GetRawString()
        {
            bool parseOk = ProcessReplyBase(0);          
            StringBuilder builder = new StringBuilder();
            
            if (mResult != null)
            {
                if (parseOk)
                {
                    foreach (var line in mReceivedData)
                    {
                        builder.AppendLine(line);
                    }
                }
            }

            return builder.ToString();
        }

        //-------------------------------------------------------------
        public void SetValue()
        {
            // Only records the mode; the text to send still comes from GetCommand or SetCommand.
            mMode = Mode.SetInfo;
        }

        //-------------------------------------------------------------
        public void GetValue()
        {
            mMode = Mode.GetInfo;
        }

        //-------------------------------------------------------------
        public virtual string GetCommand()
        {
            // With mCommand "frequency" this gives "get frequency". Subclasses whose command has
            // no get verb override it.
            return "get " + mCommand;
        }

        //-------------------------------------------------------------
        public virtual string SetCommand()
        {
            // Appends the subclass argument. For example, Frequency(10) gives "set frequency 10",
            // with the number formatted through cultureInfo.
            return "set " + mCommand + " " + SetArgumentString();
        }

        /// <summary>
        /// Prompt sets mLineCountWithEcho to 0, so LineCount is -1 there. A reader using
        /// LineCount()-1 would then ask for line -2, and ProcessReplyBase would return false.
        /// </summary>
        public int LineCount()
        {
            // Example: mLineCountWithEcho of 12 expects 11 lines to be read.
            return mLineCountWithEcho - 1; //because "r" doesn't spit back an echo
        }

        public bool LogMe()
        {
            return mLogMe;
        }

    } // class commands

    //========================= class Version ==========================
    public class Version : C4DCommands
    {
        public Version()
        {
            // The value is taken from token 2 of the first reply line.
            mResultArgument = 2;
            mCommand = "version";
        }

        //---------------------------------
        public override string SetArgumentString()
        {
            AssertError("Info::SetArgumentString - This should never be called");
            return "";
        }

        public override string GetCommand()
        {
            // Sends the bare word "version" with no get prefix.
            return mCommand;
        }

        public string GetDeviceName()
        {
            // Takes token 1 of the same first line, so one reply supplies both the name and the
            // value at token 2.
            bool parseOk = ProcessReplyBase(0);
            if (parseOk)
            {
                string name = GetString(1);
                return name;
            }

            return "";
        }

    }


    //========================= class ClearER_Buffer ==========================
    public class ClearER_Buffer : C4DCommands
    {
        public ClearER_Buffer()
        {
            // Sends the single escape character U+001B with no verb. mLineCountWithEcho of 1 gives
            // LineCount 0, and ThrowAwayResults reports that the reply is not to be parsed.
            mThrowAwayResults = true;
            mResultArgument = 0;
            mLineCountWithEcho = 1;
            mCommand = '\u001B'.ToString();
        }
        //------------------------
        public override string SetArgumentString()
        {
            AssertError("ClearER_Buffer::SetArgumentString - This should never be called");
            return "";
        }
        //------------------------
        public override string GetCommand()
        {
            return mCommand; //<CTRL> [
        }
    }

    //========================= class DeviceName ==========================
    public class DeviceName : C4DCommands
    {
        public DeviceName()
        {
            // Sends "name" with no verb and reads token 1 of the first reply line.
            mResultArgument = 1;
            mCommand = "name";
        }
        //------------------------
        public override string SetArgumentString()
        {
            AssertError("Info::SetArgumentString - This should never be called");
            return "";
        }
        //------------------------
        public override string GetCommand()
        {
            return mCommand;
        }
    }

    //========================= class GetOneSample ==========================
    public class GetOneSample : C4DCommands
    {
        public GetOneSample(ChannelInfoController info, int chan)
        {
            mCommand = "r";
            mLogMe = false;
            // With several channels, the token read is the one at the channel's mChannelOrder;
            // otherwise it is token 0. When there are several channels, chan must be a registered
            // one-based channel number, because a null from LookupChannel would throw here.
            mResultArgument = info.MoreThanOneChannel ? (info.LookupChannel(chan)).mChannelOrder
                                                      : 0;
        }
        //------------------------
        public override string SetArgumentString()
        {
            AssertError("Info::SetArgumentString - This should never be called");
            return "";
        }

        //------------------------
        public override string GetCommand()
        {
            return mCommand;
        }
    }

    //========================= class GetAllSamples ==========================
    public class GetAllSamples : C4DCommands
    {

        public GetAllSamples(ChannelInfoController info)
        {
            // Sends the same "r" and leaves mResultArgument at its default, which
            // ProcessAllReplyDouble does not use.
            mCommand = "r";
            mLogMe = false;
        }
        //------------------------
        public override string SetArgumentString()
        {
            AssertError("Info::SetArgumentString - This should never be called");
            return "";
        }

        //------------------------
        public override string GetCommand()
        {
            return mCommand;
        }
    }

    //========================= class Prompt ==========================
    public class Prompt : C4DCommands
    {
        private readonly bool _mPromptState;

        public Prompt(bool promptState)
        {
            // GetCommand returns an empty string and SetCommand omits the set verb. The only
            // non-empty text this class produces is therefore "prompt " followed by ON or OFF.
            // mLineCountWithEcho of 0 makes LineCount -1.
            mLineCountWithEcho = 0;
            mResultArgument = 1;
            mThrowAwayResults = true;
            mCommand = "prompt";
            _mPromptState = promptState;
        }
        //------------------------
        public override string SetArgumentString()
        {
            return _mPromptState ? ON : OFF;
        }

        //-------------
        public bool ReadState(string state)
        {
            // Ordinal match against ON, ignoring case. Any other word, including OFF, reads as
            // false.
            return (String.Compare(state, ON, StringComparison.OrdinalIgnoreCase) == 0);
        }

        //-------------
        protected override bool GetBool(int index)
        {
            // Replaces Convert.ToBoolean so the device's ON and OFF words map to bool. A missing
            // token logs an error and gives false.
            try
            {
                return ReadState(mResult[index]);
            }

            catch
            {
                AssertError("HeadGain::GetBool");
            }
            return false;
        }

        //------------------------
        public override string GetCommand()
        {
            return "";
        }

        //------------------------
        public override string SetCommand()
        {
            return mCommand + " " + SetArgumentString();
        }
    }

    //========================= class ChanInfo ==========================
    public class ChanInfo : C4DCommands
    {
        private enum LineIndex
        {
            Header,
            Freq,
            OverLoad,
            Channel,
            HeadGain,
            Range,
            Filter,
            Offset,
            Excite,
            Reading,
            Status
        }

        /// <summary>
        /// Owned by this instance, filled by ProcessReplyChannelInfo, and handed to callers as is.
        /// </summary>
        readonly ChannelInfoController mChannelInfo;

        public ChanInfo()
        {
            mChannelInfo = new ChannelInfoController();
            mLineCountWithEcho = 12;
            mCommand = "info";
        }
        //------------------------
        public override string SetArgumentString()
        {
            AssertError("Info::SetArgumentString - This should never be called");
            return "";
        }

        //------------------------
        private bool ReadAndSetUpChannels()
        {
            bool parseOk = ProcessReplyBase((int)LineIndex.Channel);
            if (!parseOk)
            {
                return false;
            }

            List<string> channelNames = new List<string>();
            foreach (string s in mResult)
            {
                if (!s.Equals(""))
                {
                    channelNames.Add(s);
                }
            }

            int offset = 0;
            for (int loop = channelNames.Count() - 1; loop > 0; --loop)
            {
                int value = InValid;
                try
                {
                    value = Convert.ToInt32(channelNames[offset + 1], cultureInfo);
                }
                catch
                {
                } // ignore error
                // A non-integer token leaves value at InValid and is skipped. offset still
                // advances, so later channels keep their token positions as their order.
                ++offset;
                if (value != InValid)
                {
                    mChannelInfo.AddChan(new ChannelInfo(value, offset - 1));
                }
            }
            return true;
        }

        //------------------------
        public ChannelInfoController ProcessReplyChannelInfo()
        {
            // With no reply, the controller is returned unchanged.
            if (mReceivedData == null)
            {
                return mChannelInfo;
            }

          // Accepts either 11 or 12 lines: LineCount, or LineCount plus one.
          if (LineCount() != mReceivedData.Count && LineCount()+1 != mReceivedData.Count)
          {
            AssertError("ChanInfo::ProcessReplyChannelInfo");
            return null;
          }

          DebugLogging.DebugWriteLine(EventE.StartUpE, IssueLevelE.Information, "Channel Info");
          
          foreach (var s in mReceivedData)
            DebugLogging.DebugWriteLine(EventE.StartUpE, IssueLevelE.Information, s);

          DebugLogging.DebugWriteLine(EventE.StartUpE, IssueLevelE.Information, "---------------");

          // The controller is returned whether or not the channel line could be split. Each call
          // appends to the same controller, so a second call registers the channels again.
          ReadAndSetUpChannels();

          return mChannelInfo;
        }

    }

    //========================= class HInfoChan ==========================
    public class HInfoChan : C4DCommands
    {
        /// <summary>
        /// Header is 0, Channel is 1 and TypeGain is 2. The channel line and the type line are read
        /// token by token in parallel.
        /// </summary>
        private enum LineIndex
        {
            Header,
            Channel,
            TypeGain,
            SysGain,
            HeadGain,
        }

        public HInfoChan()
        {
            // Gives LineCount 5.
            mLineCountWithEcho = 6;
            mCommand = "hinfo";
        }
        //------------------------
        public override string SetArgumentString()
        {
            AssertError("Info::SetArgumentString - This should never be called");
            return "";
        }

        //------------------------
        private bool ReadAndSetUpChannels(ChannelInfoController chanInfo)
        {
            bool parseOk = ProcessReplyBase((int)LineIndex.Channel);
            if (!parseOk)
            {
                return false;
            }

            List<string> channelNames = new List<string>();
            foreach (string s in mResult)
            {
                if (!s.Equals(""))
                {
                    channelNames.Add(s);
                }
            }

            parseOk = ProcessReplyBase((int)LineIndex.TypeGain);
            for (int loop = channelNames.Count() - 1, offset = 0; loop > 0; ++offset, --loop)
            {
                int value;
                try
                {
                    value = Convert.ToInt32(channelNames[offset + 1], cultureInfo);
                }
                catch
                {
                    value = InValid;
                } // ignore error
                if (value != InValid)
                {
                    chanInfo.LookupChannel(value).DetectHeadType((mResult[offset + 1]));
                }
            }
            return true;
        }

        //------------------------
        public bool ProcessReplyChannelInfo(ChannelInfoController chanList)
        {
            if (mReceivedData == null)
            {
                return false;
            }

            // Accepts 5 or 4 lines, that is LineCount or one fewer. Any other count, or no data,
            // returns false.
            if (LineCount() != mReceivedData.Count && LineCount() - 1 != mReceivedData.Count)
            {
                AssertError("HInfoChan::ProcessReplyChannelInfo");
                return false;
            }

            return ReadAndSetUpChannels(chanList);
        } // ProcessReplyChannelInfo
    } // class HInfoChan

    //========================= class Frequency ==========================
    public class Frequency : C4DCommands
    {

        private readonly double _khz;

        /// <summary>
        /// InValid marks a get-only instance; building a set argument from it logs an error and sends
        /// 0.
        /// </summary>
        public Frequency(double khz = InValid)
        {
            // The value is read from token 2 of the reply line.
            mResultArgument = 2;
            mCommand = "frequency";
            _khz = khz;
        }

        //------------------------
        public override string SetArgumentString()
        {
            // Compared with a 0.1 tolerance because _khz is a double, so any value within 0.1 of
            // InValid counts as unset.
            if (Math.Abs(_khz - InValid) < 0.1)
            {
                AssertError("Frequency::SetArgumentString");
                return (0).ToString();
            }
            else
            {
                return _khz.ToString(cultureInfo);
            }
        }
    }

    //========================= class ScaleAnalogOut ==========================
    public class ScaleAnalogOut : C4DCommands
    {
        private readonly double _volt;

        /// <summary>
        /// Same pattern as Frequency, for "fsoutput": the default InValid marks an instance used
        /// only for reading, and token 2 holds the reply value.
        /// </summary>
        public ScaleAnalogOut(double volt = InValid)
        {
            mResultArgument = 2;
            mCommand = "fsoutput";
            _volt = volt;
        }

        //------------------------
        public override string SetArgumentString()
        {
            if (Math.Abs(_volt - InValid) < 0.1)
            {
                AssertError("ScaleAnalogOut::SetArgumentString");
                return (0).ToString();
            }
            else
            {
                return _volt.ToString(cultureInfo);
            }
        }
    }

    //========================= class ET128Reference ==========================
    public class ET128Reference : C4DCommands
    {

        private readonly double mSetArgument = InValid;

        //------------------------
        public ET128Reference(int refChan)
        {
            mResultArgument = 2;
            mCommand = "reference";
            // -1 is sent as OFF; the InValid sentinel stays only if the field initialiser is not
            // overwritten, which this constructor always does.
            mSetArgument = refChan;
        }

        //------------------------
        public override string SetArgumentString()
        {
            if (Math.Abs(mSetArgument - InValid) < 0.1)
            {
                AssertError("ScaleAnalogOut::SetArgumentString");
                return (0).ToString();
            }

            // Example: refChan -1 sends OFF and refChan 3 sends "3", formatted through
            // cultureInfo.
            return Math.Abs(mSetArgument - (-1.0)) < 0.1 ? OFF : mSetArgument.ToString(cultureInfo);
        }

        //-------------
        protected override int GetInt(int index)
        {

            try
            {
                // Mirrors SetArgumentString: an OFF reply, compared ignoring case under the
                // current culture, reads back as -1. Any other token must be an integer.
                if (mResult[index].Equals(OFF, StringComparison.CurrentCultureIgnoreCase))
                {
                    return -1;
                }

                return Convert.ToInt32(mResult[index], cultureInfo);
            }
            catch
            {
                AssertError("GetInt");
            }
            return InValid;
        }
    }

    //========================= class C4DCommandsChannel ==========================
    public abstract class C4DCommandsChannel : C4DCommands
    {
        /// <summary>
        /// Channel number written after "channel" in the command text.
        /// </summary>
        protected int Channel { get; set; }

        /// <summary>
        /// When false, the channel prefix is left out and the command carries no channel number.
        /// </summary>
        protected bool MoreThanOneChannel { get; set; }

        private string GetChannelString()
        {
            // Example: Channel 2 with MoreThanOneChannel true gives "channel 2 ", so Offset(2,
            // true, 0.5f).SetCommand() produces "set channel 2 offset 0.5", with the number
            // formatted through cultureInfo.
            return !MoreThanOneChannel
                ? ""
                : "channel " + Channel.ToString(cultureInfo) + " ";
        } // GetChannelString()

        public override string GetCommand()
        {
            return "get " + GetChannelString() + mCommand;
        }

        public override string SetCommand()
        {
            return "set " + GetChannelString() + mCommand + " " + SetArgumentString();
        }
    }

    //========================= class HeadGain ==========================
    public class HeadGain : C4DCommandsChannel
    {

        readonly bool mHeadGain;

        public HeadGain(int chan, bool multipleChannels, bool headGain = false)
        {
            // The value is read from token 4 of the reply line. headGain only affects SetCommand,
            // which sends ON or OFF.
            mResultArgument = 4;
            mCommand = "headgain";
            mHeadGain = headGain;
            MoreThanOneChannel = multipleChannels;
            Channel = chan;
        }
        //------------------------
        public override string SetArgumentString()
        {
            return mHeadGain ? ON : OFF;
        }
        //-------------
        public bool readState(string state)
        {
            return (String.Compare(state, ON, StringComparison.OrdinalIgnoreCase) == 0);
        }
        //-------------
        protected override bool GetBool(int index)
        {
            // A token equal to ON, ignoring case, means true; any other token means false.
            try
            {
                return readState(mResult[index]);
            }

            catch
            {
                AssertError("HeadGain::GetBool");
            }
            return false;
        }

    } // HeadGain


    /// <summary>
    /// Same on and off handling as HeadGain, but for the "sysgain" command.
    /// </summary>
    public class ET126MK2Gain : C4DCommandsChannel
    {

        readonly bool mHeadGain;

        public ET126MK2Gain(int chan, bool multipleChannels, bool headGain = false)
        {
            mResultArgument = 4;
            mCommand = "sysgain";
            mHeadGain = headGain;
            MoreThanOneChannel = multipleChannels;
            Channel = chan;
        }
        //------------------------
        public override string SetArgumentString()
        {
            return mHeadGain ? ON : OFF;
        }
        //-------------
        public bool readState(string state)
        {
            return (String.Compare(state, ON, StringComparison.OrdinalIgnoreCase) == 0);
        }
        //-------------
        protected override bool GetBool(int index)
        {
            try
            {
                return readState(mResult[index]);
            }

            catch
            {
                AssertError("ET126MK2Gain::GetBool");
            }
            return false;
        }

    } // ET126MK2Gain

    //========================= class Excite ==========================
    public class Excite : C4DCommandsChannel
    {

        /// <summary>
        /// Only SetArgumentString reads this value; the default of 0.0 is sent if SetCommand is
        /// called without one.
        /// </summary>
        private readonly double mExcite;

        //------------------------
        public Excite(int chan, bool multipleChannels, double excite = 0.0)
        {
            mResultArgument = 4;
            mCommand = "excite";
            mExcite = excite;
            MoreThanOneChannel = multipleChannels;
            Channel = chan;
        }
        //------------------------
        public override string SetArgumentString()
        {
            return mExcite.ToString(cultureInfo);
        }
    }

    //========================= class Offset ==========================
    public class Offset : C4DCommandsChannel
    {
        private readonly float mOffset;

        //------------------------
        public Offset(int chan, bool multipleChannels, float offset = 0.0f)
        {
            mResultArgument = 4;
            mCommand = "offset";
            mOffset = offset;
            MoreThanOneChannel = multipleChannels;
            Channel = chan;
        }
        //------------------------
        public override string SetArgumentString()
        {
            return mOffset.ToString(cultureInfo);
        }
    }

    //========================= class OffsetAuto ==========================
    public class OffsetAuto : C4DCommandsChannel
    {
        //------------------------
        public OffsetAuto(int chan, bool multipleChannels)
        {
            mResultArgument = 4;
            mCommand = "offset";
            MoreThanOneChannel = multipleChannels;
            Channel = chan;
        }
        //------------------------
        public override string SetArgumentString()
        {
            return "auto";
        }
        //------------------------
        public override string GetCommand()
        {
            // A get request sends the set form, "set [channel N ]offset auto", so both directions
            // issue the automatic offset command.
            return SetCommand();
        }
    }

    //========================= class Range ==========================
    public class Range : C4DCommandsChannel
    {
        public enum RangeE //1.1.3.3
        {
            V5,
            V05,
            V005
        }

        readonly C4DInterface.HeadType mheadType;
        readonly RangeE mRange;

        public Range(int chan, bool multipleChannels, C4DInterface.HeadType headType, RangeE range = RangeE.V5)
        {
            mResultArgument = 4;
            mheadType = headType;
            mCommand = "range";
            mRange = range;
            MoreThanOneChannel = multipleChannels;
            Channel = chan;
        }
        //------------------------
        public override string SetArgumentString()
        {
            // EA010 heads use ten times the nominal values: V5 sends 10.0, V05 sends 1.0 and V005
            // sends 0.10.
            if (mheadType == C4DInterface.HeadType.EA010)
            {
                switch (mRange)
                {
                    case RangeE.V5:
                        return "10.0"; //1.3.4.3
                    case RangeE.V05:
                        return "1.0"; //1.3.4.3
                    case RangeE.V005:
                        return "0.10";  //1.3.4.3
                    default:
                        return "10.0"; //1.3.4.3
                }
            }

            switch (mRange)
            {
                case RangeE.V5:
                    return "5.0";
                case RangeE.V05:
                    return "0.5";
                case RangeE.V005:
                    return "0.05";
                default:
                    return "5.0";
            }
        }
        //------------------------
        public RangeE GetRange(string arg)
        {
            // Matches by substring, so the order of tests matters. For EA010, "0.1" is tested
            // before "10", which "0.10" also contains, and "10" is tested before "1". For other
            // heads, "0.5" is tested before "5". Unmatched text gives V5.
            if (mheadType == C4DInterface.HeadType.EA010)
            {
                if (arg.Contains("0.1"))
                {
                    return RangeE.V005;
                }

                if (arg.Contains("10"))
                {
                    return RangeE.V5;
                }

                if (arg.Contains("1"))
                {
                    return RangeE.V05;
                }

                return RangeE.V5;
            }

            if (arg.Contains("0.05"))
            {
                return RangeE.V005;
            }
            if (arg.Contains("0.5"))
            {
                return RangeE.V05;
            }
            if (arg.Contains("5"))
            {
                return RangeE.V5;
            }

            return RangeE.V5;
        }
        //------------------------
        public RangeE ProcessReplyRange()
        {
            bool parseOk = ProcessReplyBase(0);
            if (parseOk)
            {
                string name = GetString(mResultArgument);
                if (name != null)
                {
                    return GetRange(name);
                }
            }
            AssertError("Range::ProcessReplyRange - Read failed");
            return RangeE.V5;
        }
    }

    //========================= class Filter ==========================
    public class Filter : C4DCommandsChannel
    {
        public enum FilterE //1.1.3.3
        {
            f1,
            f10,
            fOFF
        }
        readonly FilterE mFilter;

        public Filter(int chan, bool multipleChannels, FilterE filter = FilterE.f1)
        {
            mResultArgument = 4;      
            mCommand = "filter";
            mFilter = filter;
            MoreThanOneChannel = multipleChannels;
            Channel = chan;
        }
        //------------------------
        public override string SetArgumentString()
        {
            switch (mFilter)
            {
                case FilterE.f1:
                    return "1";
                case FilterE.f10:
                    return "10";
                case FilterE.fOFF:
                    return OFF;
                default:
                    return "1";
            }
        }
        //------------------------
        public FilterE GetFilter(string arg)
        {
            // OFF is tested first, then "10". Anything else, including "1", gives f1.
            if (arg.Contains(OFF))
            {
                return FilterE.fOFF;
            }
            if (arg.Contains("10"))
            {
                return FilterE.f10;
            }
            return FilterE.f1;
        }
        //------------------------
        public FilterE ProcessReplyFilter()
        {
            // A missing token yields an empty string, which GetFilter maps to f1.
            bool parseOk = ProcessReplyBase(0);
            if (parseOk)
            {
                string name = GetString(mResultArgument);
                if (name != null)
                {
                    return GetFilter(name);
                }
            }
            AssertError("Range::ProcessReplyRange - Read failed");
            return FilterE.f1;
        }
    }

    //========================= class C4DHeadInfo ==========================
    public class C4DHeadInfo : C4DCommandsChannel
    {
        public C4DHeadInfo(int chan)
        {
            // Sends "_hidump N" with no verb and always includes the channel number, whatever
            // MoreThanOneChannel says. LineCount expects 19 lines.
            mLineCountWithEcho = 20;
            mCommand = "_hidump";
            Channel = chan;
        }

        //------------------------
        public override string GetCommand()
        {
            return mCommand + " " + Channel.ToString(cultureInfo);
        }

        //------------------------
        public override string SetArgumentString()
        {
            AssertError("Info::SetArgumentString - This should never be called");
            return "";
        }
    }
} // namespace C4DSerial
