/*
 * Adapts a serially connected device to IDevInterface by turning each get or set call into a
 * command object sent through a Controller and reading back a typed reply. DeviceSelected must
 * supply the device first, because SetUpComPort opens its port, switches prompting off, reads the
 * channel list that most per-channel commands depend on, and records DeviceMode. Command calls
 * take one static lock, store the command in mLastCommand and let the controller's out flag
 * overwrite mCommandsWorking. Sampling starts a worker thread that reads one sample into mResult
 * and mResultSet, which GetAvgSampleValue consumes once, then runs the caller's callback.
 * SerialDetails is a small details holder with settable properties and fixed answers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using C4DSerial;
using GarreRa;
using Gain = GarreRa.Gain;
using ralviVo;
using ObjectFactory.HardWareNS;
using VelveZo.Helpers;

namespace C4DInterface
{
    /// <summary>
    /// Details object for the serial device; most properties are plain settable values, and the
    /// capability queries below answer with constants.
    /// </summary>
    public class SerialDetails : HardWareDetailsI
    {
        readonly string mInfo;

        /// <summary>
        /// The given text is kept as is and handed back by InfoString.
        /// </summary>
        public SerialDetails(string info)
        {
            mInfo = info;
        }

        public string InfoString()
        {
            return mInfo;
        }

        public int kKeyADCPerChannelID { get; set; }

        public int kKeyUSBSpeedID { get; set; }

        public int ROMVers { get; set; }
        public int ROMSubvers { get; set; }
        public int Mains { get; set; }
        public bool MainsSupported { get { return false;} }

        public int CpuClock { get; set; }

        public int TotalRAM { get; set; }

        public int TimeUnit { get; set; }

        public string CpuKind { get; set; }

        public string BoxType { get; set; }

        public string BoxName { get; set; }

        public int LastFESelectID { get; set; }

        public bool CanDisableUSB2ID { get; set; }

        public bool AmIThisECorder(string eCoder)
        {
            return false;
        }

        /// <summary>
        /// C4D device does not have a FE
        /// </summary>
        /// <returns></returns>
        public string EnablerFile()
        {
            return "";
        }

        public bool SupportAnalogOutput
        {
            get { return false; }
        }

    }

    public class SerialInterfaceC4D : IDevInterface
    {


        // no hi pass filter buy default
        public const uint FilterOFF = 10000;

        protected C4DSharedStruct MIc4DSharedStruct;
        /// <summary>
        /// Set by DeviceSelected; SetUpComPort reads its MComPort, so it must be assigned before
        /// the port is opened.
        /// </summary>
        protected C4DSharedStruct mDevice;

        /// <summary>
        /// Overwritten by every command and passed by ref to the controller, so it always holds the
        /// command sent most recently.
        /// </summary>
        private C4DSerial.C4DCommands mLastCommand;

        private C4DSerial.ChannelInfoController chanList;
        private C4DSerial.Controller controller;

        /// <summary>
        /// Last sample read by GetSingleValue or the worker thread; mResultSet marks it as fresh
        /// until GetAvgSampleValue consumes it.
        /// </summary>
        private double mResult;
        private bool mResultSet;

        /// <summary>
        /// Static, so every instance shares this lock and no two commands from any instance are
        /// sent at the same time. C# locks are reentrant, so methods such as RestoreState and
        /// SetUpComPort can call other locking methods while holding it.
        /// </summary>
        private readonly static object mSerialBlocker = new object();

        private bool mShowAlertOnError;
        /// <summary>
        /// Set once the disconnect alert has been shown and never cleared in this class, so each
        /// instance shows that alert at most once.
        /// </summary>
        private bool mCurrentlyShowingAlert;
        private Form mParent;
        /// <summary>
        /// Channel in device numbering (already passed through chanPlus) used by the worker thread;
        /// it stays -1 until GetSingleValue or StartSampling sets it.
        /// </summary>
        private int mRecordedChan = -1;
        /// <summary>
        /// Each controller call overwrites this through its out parameter, so it reflects only the
        /// latest command; ResetErrors sets it back to true.
        /// </summary>
        protected bool mCommandsWorking = true;

        public C4DSharedStruct GetDevice
        {
            get { return mDevice; }
        }

        public HeadType DeviceMode { get; private set; }

        public bool IsUsbSource()
        {
            return false;
        }

        public bool IsSerialSource()
        {
            return true;
        }


        public SerialInterfaceC4D()
        {
            controller = new C4DSerial.Controller();
        }


        /// <summary>
        /// EA010 can only be connected via ET128, so remove from serial port enumaretion
        /// </summary>
        public void RemoveUnsupportedDevices()
        {
            // Indices are collected first and deleted afterwards, so the list is not modified
            // while the loop still walks it.
            List<int> lTobeRemoved = new List<int>();

            if (chanList != null)
            {
                for (int i = 0; i < chanList.SerialChannelCount; i++)
                {
                    if (chanList.GetChanViaIndex(i).ChannelType == HeadType.EA010)
                    {
                        DebugLogging.DebugWriteLine(EventE.StartUpE, IssueLevelE.Information,
                                                    "Found EA010 on Channel: " + i + " Removing from list");
                        lTobeRemoved.Add(i);
                    }

                }

                if (lTobeRemoved.Count > 0)
                {
                    // Deleting from the highest index down keeps the indices still to delete
                    // valid: with matches at 1 and 3, removing 3 first leaves index 1 in place.
                    for (int i = lTobeRemoved.Count - 1; i >= 0; i--)
                    {
                        chanList.DeleteIndex(lTobeRemoved[i]);
                    }
                }

            }

        }

        public int MaxSamplePerSecondsIn()
        {
            return -1;
        }

        public void SetMonitorMode(bool modeMode)
        {
        }

        private bool ET128Mode
        {
            get
            {
                // Commands marked for ET128 only or for normal mode only check this before taking
                // the lock, raise an assert and return a default when the mode does not match.
                return (DeviceMode == HeadType.ET128);
            }
        }

        public void DeviceSelected(C4DSharedStruct dev)
        {
            mDevice = dev;

            // Mode goes back to Normal on every selection; SetUpComPort may then replace it with
            // the type of the first channel.
            DeviceMode = HeadType.Normal;
        }

        /// <summary>
        /// Serial does not see AC4D in the moment
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        public bool IsThereAc4D(int channel)
        {
            return true;
        }

        public void StopSampling()
        {
        }

        public bool HasErrorHappened()
        {
            // Reads the port status without the alert that CheckstatusOK may show.
            return !controller.Checkstatus();
        }

        public void TraceString(string debug)
        {
            DebugLogging.DebugWriteLine(IssueLevelE.TraceStringE, debug);
        }

        public void TurnOnErrorMessage(Form parent)
        {
            mParent = parent;
            mShowAlertOnError = true;
        }

        public void ResetErrors()
        {
            mCommandsWorking = true;
        }

        public bool NoErrorsDetected()
        {
            return mCommandsWorking;
        }

        private int chanPlus(int c)
        {
            // Converts the caller's channel to the number the commands use, so channel 0 is sent
            // as 1 and channel 2 as 3.
            return c + 1;
        }


        public long GetCountSamples()
        {
            return 1;
        }

        public int Samples2Drop()
        {
            return 0;
        }

        //***********************************
        public double Version()
        {
            lock (mSerialBlocker)
            {
                mLastCommand = new C4DSerial.Version();
                // The out flag from the controller updates mCommandsWorking, so asking for the
                // version also changes NoErrorsDetected.
                double version = controller.GetCommand(ref mLastCommand, out mCommandsWorking).ProcessReplyDouble();

                return version;
            }
        }

        public string DeviceName()
        {
            lock (mSerialBlocker)
            {
                mLastCommand = new C4DSerial.Version();
                // Sends the same Version command as Version(); the reply object is cast back to
                // Version to get the name.
                return (controller.GetCommand(ref mLastCommand, out mCommandsWorking) as C4DSerial.Version).GetDeviceName();
            }
        }

        public bool SetUpComPort()
        {

            lock (mSerialBlocker)
            {
                try
                {
                    // A null controller makes setup fail without touching the port.
                    if (controller == null)
                    {
                        return false;
                    }

                    // At most two attempts; an attempt that cannot open the port ends setup at
                    // once with false and is not retried.
                    for (int att = 0;  att < 2; att++)
                    {
                        bool res = controller.StartComDevice(mDevice.MComPort);

                        if (!res)
                        {
                            return false;
                        }

                        controller.AddToBuffer("DEBUG: clear buffer\n", SerialThread.DebugLevel.Normal);
                        // Each step sends one command, waits 50 ms and then moves on, so the
                        // device has time to handle the buffer clear and the prompt change before
                        // the channel list is requested.
                        mLastCommand = new C4DSerial.ClearER_Buffer();
                        controller.GetCommand(ref mLastCommand, out mCommandsWorking);
                        Thread.Sleep(50);

                        //try to work with binary being the default
                        controller.AddToBuffer("DEBUG:Prompt false\n", SerialThread.DebugLevel.Normal);
                        // Prompt(false) switches the device to binary replies; DisConnectUsb sends
                        // Prompt(true) to undo this.
                        mLastCommand = new C4DSerial.Prompt(false);
                        controller.SetCommand(ref mLastCommand, out mCommandsWorking);
                        Thread.Sleep(50);

                        controller.AddToBuffer("DEBUG:Read ChanInfo\n", SerialThread.DebugLevel.Normal);
                        mLastCommand = new C4DSerial.ChanInfo();
                        // The channel list read here is what later per-channel commands pass to
                        // the device and use for lookups.
                        chanList =
                            (controller.GetCommand(ref mLastCommand, out mCommandsWorking) as ChanInfo)
                                .ProcessReplyChannelInfo();

                        // A null or empty list is asked for once more by sending the same command
                        // object again, and whatever comes back is kept.
                        if (chanList == null || chanList.SerialChannelCount == 0)
                        {
                            chanList =
                           (controller.GetCommand(ref mLastCommand, out mCommandsWorking) as ChanInfo)
                               .ProcessReplyChannelInfo();
                        }

                        // The attempt only counts as done when both the port status and the latest
                        // command flag are good; a failed status can also raise the disconnect
                        // alert here.
                        if (CheckstatusOK() && mCommandsWorking)
                        {
                            DebugAssertError.Assert(chanList != null);
                            break;
                        }

                        controller.AddToBuffer("Try again....................n", SerialThread.DebugLevel.Normal);

                        // A failed attempt closes the port, drops the list and builds a fresh
                        // controller, so the second attempt starts clean. After a second failure
                        // the fresh controller is kept.
                        controller.Disconnect();
                        chanList = null;

                        controller = new C4DSerial.Controller();
                    }

                    // A failed try drops its channel list, so failing both tries, or channel list
                    // problems, fall through to false rather than throwing.
                    if (chanList != null && chanList.SerialChannelCount > 0)
                    {
                        // Version() takes the same lock again, which is allowed because the lock
                        // is reentrant.
                        double version = Version();
                        DebugLogging.DebugWriteLine(EventE.StartUpE, IssueLevelE.Information,
                                                    "Version:" + version);
                        // Devices at or above this version also answer HInfoChan, which fills
                        // extra details into the existing chanList; the mode is then taken from
                        // the channel at index 0, so an ET128 there switches on ET128Mode. Older
                        // devices keep the mode from DeviceSelected.
                        if (version >= C4DTools.Version_SysGainAdded)
                        {
                            mLastCommand = new C4DSerial.HInfoChan();
                            (controller.GetCommand(ref mLastCommand, out mCommandsWorking) as HInfoChan)
                                .ProcessReplyChannelInfo(chanList);

                            DeviceMode = chanList.GetChanViaIndex(0).ChannelType;
                        }

                        return true;
                    }

                }
                catch
                {
                    // Any exception during setup is logged and turned into a false result.
                    DebugLogging.DebugWriteLine(IssueLevelE.Error,
                                           "SetUpComPort catch :(");
                }

                return false;
            }
        }

        public C4DSerial.ChannelInfoController GetChanList()
        {
            return chanList;
        }

        public double GetAvgSampleValue(out bool okResult)
        {
            // One-shot read: a fresh value is returned once and the flag cleared, so a second call
            // without a new sample gives okResult false and 0.
            if (!mResultSet)
            {
                okResult = false;
                return 0;
            }
            okResult = true;
            mResultSet = false;
            return mResult;
        }

        /// <summary>
        /// This is averged and RMS as one value
        /// </summary>
        /// <param name="okResult"></param>
        /// <param name="v"></param>
        /// <param name="rms"></param>
        /// <returns></returns>
        public long GetAvgSampleValueAndRms(out bool okResult, out double v, out double rms)
        {
            // Unlike GetAvgSampleValue, this neither checks nor clears mResultSet, reports success
            // every time and returns a count of 1.
            okResult = true;
            v = mResult;
            rms = mResult;
            return 1;
        }


        /// <summary>
        /// Returns InValid when the port status is already bad. If the read fails the result is 0 and
        /// the result flag is cleared; exceptions are logged, clear the flag too and leave the
        /// result at 0.
        /// </summary>
        public double GetSingleValue(int channel, string debugString)
        {
            lock (mSerialBlocker)
            {
                // Cleared first so every failure path, including an exception, returns 0 unless
                // the status check returns InValid.
                mResult = 0;
                if (!CheckstatusOK())
                {
                    return C4DTools.InValid;
                }

                try
                {
                    // Stored for later, so the worker started by StartSampling reads from the same
                    // channel.
                    mRecordedChan = chanPlus(channel);

                    mLastCommand = new C4DSerial.GetOneSample(chanList, mRecordedChan);

                    double v = controller.GetCommand(ref mLastCommand, out mCommandsWorking).ProcessReplyDouble();

                    // Status is checked again after the read, so a value that arrives while the
                    // port has gone bad is thrown away as 0.
                    if (CheckstatusOK())
                    {
                        mResultSet = true;
                    }
                    else
                    {
                        mResultSet = false;
                        v = 0;
                    }
                    mResult = v;
                }
                catch
                {
                    mResultSet = false;
                    DebugLogging.DebugWriteLine(IssueLevelE.Error, "GetSingleValue catch");
                }

                return mResult;
            }
        }


        public double[] GetAllValues(string debugString)
        {
            lock (mSerialBlocker)
            {
                // Both a bad status and an exception give null, so callers must check for null
                // before using the array.
                mResult = 0;
                if (!CheckstatusOK())
                {
                    return null;
                }

                try
                {
                    mLastCommand = new C4DSerial.GetAllSamples(chanList);

                    double[] v = controller.GetCommand(ref mLastCommand, out mCommandsWorking).ProcessAllReplyDouble();

                    return v;
                }
                catch
                {

                }

                return null;
            }
        }

        /// <summary>
        /// Central status check used after most commands; when the port is bad and
        /// TurnOnErrorMessage has supplied a parent form, it shows a modal warning once, and it
        /// returns false only after the user dismisses it.
        /// </summary>
        private bool CheckstatusOK()
        {
            bool sOK = controller.Checkstatus();

            if (!sOK)
            {
                if (mShowAlertOnError && mParent != null && !mCurrentlyShowingAlert)
                {
                    mCurrentlyShowingAlert = true;
                    MessageBox.Show(mParent, "Please restart the application to continue.", "Detector has been disconnected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            }

            return true;
        }

        public void SetAmplitude(int channel, int amp, string debugString)
        {
            if (ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with ET128Mode  - SetAmplitude");
                return;
            }

            lock (mSerialBlocker)
            {
                // Sends the amplitude together with the device channel number and the channel
                // list's multi-channel flag; the status check afterwards only serves to trigger
                // the alert.
                mLastCommand = new C4DSerial.Excite(chanPlus(channel), chanList.MoreThanOneChannel, amp);

                controller.SetCommand(ref mLastCommand, out mCommandsWorking);

                CheckstatusOK();

            }

        }

        public double GetAmplitude(int channel, string debugString)
        {
            if (ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with ET128Mode  - GetAmplitude");
                return 0;
            }

            lock (mSerialBlocker)
            {
                // The read goes through GetCommand, with 0 in the value position.
                mLastCommand = new C4DSerial.Excite(chanPlus(channel), chanList.MoreThanOneChannel, 0d);

                double g = controller.GetCommand(ref mLastCommand, out mCommandsWorking).ProcessReplyDouble();

                CheckstatusOK();

                return g;
            }

        }

        public void SetOffset(int channel, float offset, string debugString)
        {
            lock (mSerialBlocker)
            {
                mLastCommand = new C4DSerial.Offset(chanPlus(channel), chanList.MoreThanOneChannel, offset);

                float o = controller.SetCommand(ref mLastCommand, out mCommandsWorking).ProcessReplyFloat();

                if (CheckstatusOK())
                {
                    // The device echoes the offset; when the port is fine the echo must be within
                    // 0.01 of the request, so asking for 1.5 and getting back 1.505 passes.
                    DebugAssertError.Assert(Math.Abs(offset - o) < 0.01);
                }

            }

        }

        public float GetOffset(int channel, string debugString)
        {
            lock (mSerialBlocker)
            {
                // The read goes through GetCommand with 0 as the value and returns the reply
                // without a status check.
                mLastCommand = new C4DSerial.Offset(chanPlus(channel), chanList.MoreThanOneChannel, 0f);

                float o = controller.GetCommand(ref mLastCommand, out mCommandsWorking).ProcessReplyFloat();

                return o;
            }
        }

        public void SetFrequency(int channel, double frequencyKHz, string debugString)
        {
            lock (mSerialBlocker)
            {
                // The Frequency command is built from the frequency alone, with no channel number.
                mLastCommand = new C4DSerial.Frequency(frequencyKHz);

                controller.SetCommand(ref mLastCommand, out mCommandsWorking);

                CheckstatusOK();
            }

        }

        public double GetFrequency(int channel, string debugString)
        {
            lock (mSerialBlocker)
            {
                // InValid marks this as a query and not a value to set.
                mLastCommand = new C4DSerial.Frequency(C4DTools.InValid);

                double frequency = controller.GetCommand(ref mLastCommand, out mCommandsWorking).ProcessReplyDouble();

                return frequency;
            }
        }

        public void SetScaleOutput(int channel, double volatage, string debugString)
        {
            if (ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with ET128Mode  - SetScaleOutput");
                return;
            }

            lock (mSerialBlocker)
            {
                // The scale command is built from the voltage alone, with no channel number.
                mLastCommand = new C4DSerial.ScaleAnalogOut(volatage);

                controller.SetCommand(ref mLastCommand, out mCommandsWorking);

                CheckstatusOK();

            }
        }

        public double GetScaleOutput(int channel, string debugString)
        {
            if (ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with ET128Mode  - GetScaleOutput");
                return 0;
            }

            lock (mSerialBlocker)
            {
                // The read sends InValid in the value position and returns the reply without a
                // status check.
                mLastCommand = new C4DSerial.ScaleAnalogOut(C4DTools.InValid);

                double volatage = controller.GetCommand(ref mLastCommand, out mCommandsWorking).ProcessReplyDouble();

                return volatage;
            }
        }

        public void SetET128Reference(int channel, string debugString)
        {
            if (!ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with Normal mode  - SetET128Reference");
                return;
            }

            lock (mSerialBlocker)
            {
                // Unlike most commands, the channel is passed as given and not through chanPlus.
                mLastCommand = new C4DSerial.ET128Reference(channel);

                controller.SetCommand(ref mLastCommand, out mCommandsWorking);

                CheckstatusOK();

            }
        }

        public int GetET128Reference(string debugString)
        {
            if (!ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with Normal mode  - GetET128Reference");
                return -1;
            }

            lock (mSerialBlocker)
            {
                // The read sends -1 as the channel and returns the device's reference channel as
                // an int.
                mLastCommand = new C4DSerial.ET128Reference(-1);

                int refChan = controller.GetCommand(ref mLastCommand, out mCommandsWorking).ProcessReplyInt();

                return refChan;
            }
        }

        public void SetHeadgain(int channel, bool gain, string debugString)
        {
            if (ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with Normal mode  - SetHeadgain");
                return;
            }

            lock (mSerialBlocker)
            {
                // The reply is parsed as a boolean but not compared with the request; only the
                // port status is checked.
                mLastCommand = new C4DSerial.HeadGain(chanPlus(channel), chanList.MoreThanOneChannel, gain);

                controller.SetCommand(ref mLastCommand, out mCommandsWorking).ProcessReplyBoolean();

                CheckstatusOK();
            }
        }

        public bool GetHeadgain(int channel, string debugString)
        {
            if (ET128Mode)
            {
                DebugAssertError.Assert0("This call is not supported with Normal mode  - GetHeadgain");
                return false;
            }

            lock (mSerialBlocker)
            {
                mLastCommand = new C4DSerial.HeadGain(chanPlus(channel), chanList.MoreThanOneChannel, false);

                bool g = controller.GetCommand(ref mLastCommand, out mCommandsWorking).ProcessReplyBoolean();

                return g;
            }
        }

        public void SetGain(int channel, Gain.GainValueE gain, string debugString)
        {
            // Gain to range mapping: G5 becomes V5, G5e1 becomes V05, and any other gain falls
            // back to V005.
            C4DSerial.Range.RangeE r;

            switch (gain)
            {
                case Gain.GainValueE.G5:
                    r = C4DSerial.Range.RangeE.V5;
                    break;
                case Gain.GainValueE.G5e1:
                    r = C4DSerial.Range.RangeE.V05;
                    break;
                default:
                    r = C4DSerial.Range.RangeE.V005;
                    break;
            }

            lock (mSerialBlocker)
            {
                // The Range command also needs the channel's type, looked up in chanList by its
                // device number (channel 0 looks up 1), so the list must hold that channel.
                mLastCommand = new C4DSerial.Range(chanPlus(channel), chanList.MoreThanOneChannel, chanList.LookupChannel(chanPlus(channel)).ChannelType, r);

                C4DSerial.Range.RangeE tmp = (controller.SetCommand(ref mLastCommand, out mCommandsWorking) as Range).ProcessReplyRange();

                if (CheckstatusOK())
                {
                    // When the port is fine, the range the device echoes must match the one
                    // requested.
                    DebugAssertError.Assert(r == tmp);
                }
            }

        }

        public Gain.GainValueE GetGain(int channel)
        {
            lock (mSerialBlocker)
            {
                // G5 is the starting result, so a reply that matches no case below is reported as
                // G5.
                Gain.GainValueE enumG = Gain.GainValueE.G5;

                mLastCommand = new C4DSerial.Range(chanPlus(channel), chanList.MoreThanOneChannel, chanList.LookupChannel(chanPlus(channel)).ChannelType, C4DSerial.Range.RangeE.V5);

                C4DSerial.Range.RangeE getRange = (controller.GetCommand(ref mLastCommand, out mCommandsWorking) as Range).ProcessReplyRange();

                switch (getRange)
                {
                    case C4DSerial.Range.RangeE.V5:
                        enumG = Gain.GainValueE.G5;
                        break;
                    case C4DSerial.Range.RangeE.V05:
                        enumG = Gain.GainValueE.G5e1;
                        break;
                    case C4DSerial.Range.RangeE.V005:
                        enumG = Gain.GainValueE.G5e2;
                        break;
                }

                return enumG;
            }

        }


        public void SetOptionFilter(int channel, int filterNum, string debugString)
        {


            lock (mSerialBlocker)
            {
                // f1 is the starting filter, so a filterNum that matches none of the three known
                // values sets the 1 Hz filter.
                C4DSerial.Filter.FilterE fl = C4DSerial.Filter.FilterE.f1;

                if (filterNum == Serial_C4D_Helpers.Filter_1_hz)
                {
                    fl = C4DSerial.Filter.FilterE.f1;
                }
                else if (filterNum == Serial_C4D_Helpers.Filter_10_hz)
                {
                    fl = C4DSerial.Filter.FilterE.f10;
                }
                else if (filterNum == FilterOFF)
                {
                    fl = C4DSerial.Filter.FilterE.fOFF;
                }


                mLastCommand = new C4DSerial.Filter(chanPlus(channel), chanList.MoreThanOneChannel, fl);

                C4DSerial.Filter.FilterE setFilter = (controller.SetCommand(ref mLastCommand, out mCommandsWorking) as Filter).ProcessReplyFilter();


                if (CheckstatusOK())
                {
                    // When the port is fine, the filter the device echoes must match the one
                    // requested.
                    DebugAssertError.Assert(fl == setFilter);
                }

            }


        }

        public int GetOptionFilter(int channel)
        {
            lock (mSerialBlocker)
            {
                mLastCommand = new C4DSerial.Filter(chanPlus(channel), chanList.MoreThanOneChannel, C4DSerial.Filter.FilterE.f1);

                C4DSerial.Filter.FilterE getFilter = (controller.GetCommand(ref mLastCommand, out mCommandsWorking) as Filter).ProcessReplyFilter();

                // Reverse mapping: f1 and f10 give the helper constants, and any other reply is
                // reported as FilterOFF.
                if (getFilter == C4DSerial.Filter.FilterE.f1)
                {
                    return Serial_C4D_Helpers.Filter_1_hz;
                }
                if (getFilter == C4DSerial.Filter.FilterE.f10)
                {
                    return Serial_C4D_Helpers.Filter_10_hz;
                }

                return (int)FilterOFF;
            }
        }

        public void ConnectUsb()
        {

        }


        public void WorkThreadFunction()
        {
            lock (mSerialBlocker)
            {
                try
                {
                    // Runs on the thread started by StartSampling; the short pause comes before
                    // the lock is taken.
                    Thread.Sleep(5);

                    // Reads from mRecordedChan as set by StartSampling or the last GetSingleValue
                    // call.
                    mLastCommand = new C4DSerial.GetOneSample(chanList, mRecordedChan);

                    double v = controller.GetCommand(ref mLastCommand, out mCommandsWorking).ProcessReplyDouble();

                    // The flag follows the port status, so GetAvgSampleValue only accepts the
                    // value when the port was fine after the read.
                    mResultSet = CheckstatusOK();

                    mResult = v;

                }
                catch (Exception)
                {
                }
            }

            // The callback runs on this worker thread after the lock is released, and it also runs
            // when the read threw, in which case the stored result and flag are left as before.
            if (mCallBack != null)
            {
                mCallBack();
            }
        }

        private CallBackWhenDone mCallBack;
        /// <summary>
        /// Each call stores the callback and channel, waits 200 ms on the caller's thread and
        /// starts a new worker thread that reads a single sample.
        /// </summary>
        public void StartSampling(int c4dChan, int speedIndex, int numSam, CallBackWhenDone callBack)
        {
            mCallBack = callBack;
            mRecordedChan = chanPlus(c4dChan);

            Thread.Sleep(200);

            Thread thrd = new Thread(WorkThreadFunction);
            thrd.Start();

        }


        public void CollectSamples(int c4dChan, short speedIndex, int numSam, CallBackWhenDone callBack)
        {
            // The short speed index is widened to int and passed on unchanged.
            StartSampling(c4dChan, speedIndex, numSam, callBack);
        }

        public string GetHeadInfo(int channel, string debugString)
        {

            lock (mSerialBlocker)
            {
                mLastCommand = new C4DSerial.C4DHeadInfo(chanPlus(channel));

                // Returns the reply text as received, without a status check.
                string info = controller.GetCommand(ref mLastCommand, out mCommandsWorking).GetRawString();

                return info;
            }
        }

        //----------------------------------------------------

        public double Zero(int chan, string debugString)
        {
            lock (mSerialBlocker)
            {
                // The debug text is logged before the automatic offset command is sent.
                TraceString(debugString);
                mLastCommand = new C4DSerial.OffsetAuto(chanPlus(chan), chanList.MoreThanOneChannel);

                double v = controller.SetCommand(ref mLastCommand, out mCommandsWorking).ProcessReplyDouble();

                // A bad port status gives 0 instead of the reply.
                if (!CheckstatusOK()) return 0;

                return v;
            }
        }

        public ulong NumberOfOffsetSteps(int channel)
        {
            return 0;
        }

        public void UpdateFE(int channel, bool onlyIfSampling)
        {

        }

        /// <summary>
        /// State saved by SaveDeviceState and written back by RestoreState.
        /// </summary>
        private double mFreq;
        private int mAmp;
        private bool mSaveHeadGain;
        public void SaveDeviceState(int channel)
        {
            lock (mSerialBlocker)
            {
                mLastCommand = new C4DSerial.Excite(chanPlus(channel), chanList.MoreThanOneChannel, 0d);

                // The amplitude reply is cast to int, so any fraction is dropped (12.7 is stored
                // as 12).
                mAmp = (int)controller.GetCommand(ref mLastCommand, out mCommandsWorking).ProcessReplyDouble();
                // Each early return leaves the fields not yet read with their earlier values.
                if (!CheckstatusOK()) return;

                mLastCommand = new C4DSerial.Frequency(0);

                mFreq = controller.GetCommand(ref mLastCommand, out mCommandsWorking).ProcessReplyDouble();

                mLastCommand = new C4DSerial.HeadGain(chanPlus(channel), chanList.MoreThanOneChannel, false);

                if (!CheckstatusOK()) return;

                mSaveHeadGain = controller.GetCommand(ref mLastCommand, out mCommandsWorking).ProcessReplyBoolean();

                if (!CheckstatusOK()) return;

            }

        }

        public void RestoreState(int channel)
        {
            lock (mSerialBlocker)
            {
                // The setters below take the lock again, which the reentrant lock allows; gain is
                // set to G5 rather than to a saved value.
                if (!CheckstatusOK()) return;

                SetAmplitude(channel, mAmp, "");
                SetFrequency(channel, mFreq, "");
                SetHeadgain(channel, mSaveHeadGain, "");
                SetGain(channel, Gain.GainValueE.G5, "RestoreState");
            }
        }

        /// <summary>
        /// Switches the device back out of binary mode, then waits 50 ms so the command goes out
        /// before the port is closed. It holds the serial lock like every other command.
        /// </summary>
        public void DisConnectUsb()
        {
            lock (mSerialBlocker)
            {
                mLastCommand = new C4DSerial.Prompt(true); // true back to USB mode
                controller.SetCommand(ref mLastCommand, out mCommandsWorking);

                Thread.Sleep(50); //so it gets there before disconnect

                controller.Disconnect();
            }
        }

        public List<C4DSharedStruct> GetListOfDevices()
        {
            // Null when no controller exists, so callers must handle a null list.
            return controller == null ? null : controller.GetDeviceList();
        }


        /// <summary>
        /// At the start up run this to force records
        /// </summary>
        /// <param name="buffOn"></param>
        /// <returns></returns>
        public bool TurnBufferOn(bool buffOn)
        {
            // Passed straight to the controller, which decides what it records.
            return controller.TurnBufferOn(buffOn);
        }


        public String GetBuffer()
        {
            return controller.GetBuffer();
        }

        /// <summary>
        /// Serial does not have to many details
        /// </summary>
        /// <returns></returns>
        public HardWareDetailsI GetHardWareDetails()
        {
            // Callers get null, so they must check before using the result.
            return null;
        }
    }
}
