using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using Microsoft.Win32;
using System.IO.Ports;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using ralviVo;

namespace C4DSerial
{
    /// <summary>
    /// Owns one serial link to a detector. Loop sends a command and waits on mReadyLock, and
    /// spSerial_DataReceived stores the reply and sets that event, so commands go out one at a
    /// time.
    /// </summary>
    public class SerialThread
    {
        public enum DebugLevel { Normal = 0, Threading = 2 }
        private const string VID = "230E";
        private const string PID = "0301";
        private SerialPort mEcorderSerial;                  // The serial port.
        public C4DCommands mC4DCommands;                    // The commands.
        private bool mPortOpen;                             // Flag open.
        public bool aborted = false;                        // Oh aborted.
        /// <summary>
        /// Each Set releases one WaitOne in SendData and then resets itself, so one reply releases
        /// one command.
        /// </summary>
        public EventWaitHandle mReadyLock = new AutoResetEvent(false);       // Lock thread till response.
        /// <summary>
        /// Static, so the debug log and _BufferLocker are shared by every instance. TurnBufferOn
        /// creates it on first use and nothing here releases it.
        /// </summary>
        private static MyBuffer myBuffer = null;              // buffer STLIST.
        private bool mWriteToBuffer;                        // Flag to write to debug buffer.
        private static readonly object _BufferLocker = new object();  // lock debug plus the buffer.

        public SerialThread()
        {
            mWriteToBuffer = false;                         // Dont log to buffer.
        }


        #region Debug section ==================================================

        // turn on debugging buffer.
        public bool TurnBufferOn(bool buffOn)
        {
            // Returns the previous state so a caller can restore it. Turning logging off keeps the
            // buffer and its text.
            bool prev = mWriteToBuffer;
            mWriteToBuffer = buffOn;
            if (mWriteToBuffer && myBuffer == null)
            {
                myBuffer = new MyBuffer();
            }
            return prev;
        }

        // Just add a string to the buffer
        public void AddToBuffer(string note, DebugLevel level = DebugLevel.Normal)
        {
            // Only Normal notes are stored; every Threading note returns here.
            if (level != DebugLevel.Normal)
                return;

            // Also guards myBuffer, which exists once this flag has been true.
            if (!mWriteToBuffer)
                return;

            lock (_BufferLocker)
            {
                myBuffer.AddString(note);
            }
        }

        // get all the commands and replies since last time.
		// Sample
			// OpenPort
			// SendID
			// SetDevice
		// Result
			// Reply:230e 0301 42 28 30 36 31 31 d0 I am here
			// 230e 0301 42 28 30 36 31 31 d0 I am here
        public string GetBuffer()
        {
            // With logging off this returns an empty string, even if earlier text is still held.
            if (!mWriteToBuffer)
                return "";

            // Reading and clearing happen under one lock, so lines added by the receive thread
            // between the two calls are not lost.
            lock (_BufferLocker)
            {
                string value = myBuffer.GetBuffer().ToString();
                myBuffer.GetBuffer().Clear();
                return value;
            }
        }

        #endregion Debug section =================================================


        /// <summary>
        /// Get the device list, without opening the port.
        /// </summary>
        /// <returns>List of devices</returns>
        public List<C4DInterface.C4DSharedStruct> GetDeviceList()
        {
            DebugLogging.DebugWriteLine(EventE.StartUpE, IssueLevelE.Debug, "Look for Device List");
            try
            {
                // Get list of comports that are ralviVo Ecorders.
                List<C4DInterface.C4DSharedStruct> d = ComPortNames(VID, PID);
                List<C4DInterface.C4DSharedStruct> returnValue = new List<C4DInterface.C4DSharedStruct>();
                // Registry entries can outlive the device, so only entries whose port SerialPort
                // lists right now are returned. Example: the registry holds COM3 and COM7 but only
                // COM7 is present, giving one entry.
                if (d.Count > 0)
                {
                    DebugLogging.DebugWriteLine(EventE.StartUpE, IssueLevelE.Information, "Com port count: " + d.Count.ToString());

                    // Look for ecorders count.
                    foreach (string s in SerialPort.GetPortNames())
                    {
                        // Which ports are ralviVo ecorders?
                        foreach (C4DInterface.C4DSharedStruct c4DSharedStruct in d)
                        {
                            DebugLogging.DebugWriteLine(EventE.StartUpE, IssueLevelE.Information, "looking " + s);
                            if (c4DSharedStruct.MComPort.Equals(s))
                            {
                                DebugLogging.DebugWriteLine(EventE.StartUpE, IssueLevelE.Information, "IsPortAvailable " + s);
                                // MAvailable starts false and becomes true only if the port opens
                                // now. A port held by another program is still returned, marked
                                // unavailable.
                                if (IsPortAvailable(s))
                                {
                                    c4DSharedStruct.MAvailable = true;
                                    DebugLogging.DebugWriteLine(EventE.StartUpE, IssueLevelE.Information, "Found " + s);
                                }
                                DebugLogging.DebugWriteLine(EventE.StartUpE, IssueLevelE.Information, "Was Found  " + c4DSharedStruct.MAvailable);
                                returnValue.Add(c4DSharedStruct);
                            }
                        }
                    }
                }
                DebugLogging.DebugWriteLine(EventE.StartUpE, IssueLevelE.Debug, "Return serial device count:" + returnValue.Count);
                return returnValue;
            }
            catch
            {
                // Not much I can do about that.
            }
            // Callers get null on any failure, including registry errors, but an empty list when
            // nothing matches.
            return null;
        }

        public bool PortOpen()
        {
            return mPortOpen;
        }

        #region Request section =================================================


        /// <summary>
        /// Look for and open a port.
        /// In use.
        /// </summary>
        /// <param name="port">Port to open</param>
        /// <returns>False on failure.</returns>
        public bool SerialOpenPort(string port)
        {
            mPortOpen = Open(port);
            return mPortOpen;
        }

        #endregion Request section =================================================



        #region Winwill section =================================================

        /// <summary>
        /// Processing of the commands to send to device
        /// </summary>
        public void Loop()
        {
            bool returnValue = true;
            // Ends only after Disconnect clears mPortOpen and the next wait on mWaitForNextCommand
            // returns.
            while (mPortOpen)
            {
                try
                {
                    // Wait permission to send next command from Controller.
                    Controller.mWaitForNextCommand.WaitOne();

                    // Check, have command to do?
                    if ((mC4DCommands == null) || !mPortOpen)
                        continue;

                    // Send data to thread
                    if (mC4DCommands.mMode == Mode.GetInfo)
                    {
                        // Ask device command
                        returnValue = SendData(mC4DCommands.GetCommand());

                    }
                    else if (mC4DCommands.mMode == Mode.SetInfo)
                    {
                        returnValue = SendData(mC4DCommands.SetCommand());
                    }

                    // Were we successful?
                    if (!returnValue)
                    {
                        Disconnect();
                    }
                }
                catch
                {
                }
            }
        }
        #endregion Winwill section =================================================

        #region Serial read and write section ================================

        /// <summary>
        /// SerialPort raises this on a worker thread. It must always end with mReadyLock.Set, or
        /// SendData waits forever.
        /// </summary>
        private void spSerial_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            List<string> tempList = new List<string>();
            // Startup replies are drained in 5 ms steps until none is left. This releases SendData
            // but does not signal mWaitTillDone.
            if ((mC4DCommands == null) || mC4DCommands.ThrowAwayResults())
            {
                // On these commands, just toss the Response. (Startup)
                while (mEcorderSerial.BytesToRead > 0)
                {
                    mEcorderSerial.ReadExisting();
                    Thread.Sleep(5);
                }
                // Start "wait for answer" - thread. (main)
                mReadyLock.Set();
                AddToBuffer("mReadyLock.Set:" + (mC4DCommands != null ? mC4DCommands.GetCommand() : ""), DebugLevel.Threading);
                return;
            }
            // Blocks until this many lines arrive. Example: with LineCount 3 and two lines in the
            // first read, it sleeps 5 ms and reads again until the third arrives. A count of zero
            // or less skips collecting.
            int expectedLines = mC4DCommands.LineCount();

            while (tempList.Count < expectedLines)
            {
                try
                {
                    if (mEcorderSerial.IsOpen)
                    {
                        while (mEcorderSerial.BytesToRead > 0)
                        {
                            // ReadLine blocks until NewLine ("\n" by default) and drops it; the
                            // Replace calls strip any remaining "\r".
                            string actualReply = mEcorderSerial.ReadLine();
                            actualReply = actualReply.Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
                            string[] words = actualReply.Split(' ');

                            // Another response might come in.
                            if (actualReply.Length > 1)
                            {
                                tempList.Add(actualReply);
                            }
                        }
                    }
                }
                catch (InvalidOperationException)
                {
                    // Port open failed.
                }
                if (tempList.Count < expectedLines)
                {
                    Thread.Sleep(5);
                }

                // aborted, or a port that is no longer open, ends the wait early; whatever was
                // collected is still stored.
                if (aborted || !mEcorderSerial.IsOpen)
                    break;

            }
            // An empty reply skips SetResult, so the command keeps its previous result.
            if (tempList.Count >= 1)
            {
                mC4DCommands.SetResult(tempList);
            }


            if (mWriteToBuffer && (tempList.Count >= 1))
            {
                // Add results to buffer.
                if (mC4DCommands.LogMe())
                {
                    lock (_BufferLocker)
                    {
                        if (mC4DCommands.mMode == Mode.SetInfo)
                        {
                            myBuffer.AddString("Command:" + mC4DCommands.SetCommand());
                        }
                        else
                        {
                            myBuffer.AddString("Command:" + mC4DCommands.GetCommand());
                        }

                        // Results may be more than one line.
                        foreach (string output in tempList)
                        {
                            myBuffer.AddString("Reply:" + output);
                        }
                        myBuffer.AddString("");
                    }
                }
            }

            // Start "wait for answer" - thread. (main)
            AddToBuffer("mReadyLock.Set:" + mC4DCommands.GetCommand(), DebugLevel.Threading);
            mReadyLock.Set();

            // Start "command done" - thread. (main)
            AddToBuffer("mWaitTillDone.Set:" + mC4DCommands.GetCommand(), DebugLevel.Threading);
            Controller.mWaitTillDone.Set();
        }

        public bool IsPortAvailable(string comPort)
        {
            DebugLogging.DebugWriteLine(IssueLevelE.TraceStringE, "System.IO.Ports.SerialPort");
            // A probe port is opened and closed. Open throws when another handle holds the port,
            // which gives false.
            SerialPort s = new SerialPort()
            {
                BaudRate = 115200,
                PortName = comPort
            };
            bool returnValue = false;
            DebugLogging.DebugWriteLine(IssueLevelE.TraceStringE, "IsPortAvailable");
            try
            {
                s.Open();
                returnValue = true;
            }
            catch
            {
                returnValue = false;
            }
            DebugLogging.DebugWriteLine(IssueLevelE.Information, "looking worked " + returnValue.ToString());
            DebugLogging.DebugWriteLine(IssueLevelE.Information, "Open " + s.IsOpen.ToString());
            if (s.IsOpen)
            {
                try
                {
                    if (s != null && s.IsOpen)
                    {
                        s.DataReceived -= spSerial_DataReceived;
                        while (s.BytesToRead != 0 || s.BytesToWrite != 0)
                        {
                            s.DiscardInBuffer();
                            s.DiscardOutBuffer();
                        }
                        // The two 500 ms sleeps make each free port cost about one second in
                        // GetDeviceList.
                        Thread.Sleep(500);
                        s.Close();
                        s.Dispose();
                        Thread.Sleep(500);
                    }
                }
                catch
                {
                    // Not much to do if already closed.
                }
            }
            DebugLogging.DebugWriteLine(IssueLevelE.Information, "Close port done");
            return returnValue;
        }

        public bool Open(string port)
        {
            // A null port fails without creating a SerialPort.
            if (port == null)
                return false;
            // 115200 baud, 8 data bits, no parity, one stop bit.
            mEcorderSerial = new System.IO.Ports.SerialPort()
            {
                BaudRate = 115200,
                Parity = Parity.None,
                StopBits = StopBits.One,
                DataBits = 8,
                PortName = port
            };
            try
            {
                mEcorderSerial.Open();
                // Byte 27 is written right after opening, then everything pending is discarded.
                // The reply handler is attached only after this block, so no early bytes reach it.
                char c = (char)27;
                mEcorderSerial.Write(c.ToString());
                ClearBuffers();
            }
            catch (Exception oErr)
                        when (  oErr is ArgumentException
                              || oErr is IOException
                              || oErr is UnauthorizedAccessException
                             )
            {
                Disconnect();
                // Disconnect returns at once while mPortOpen is false, so a port that did open is
                // closed here.
                mEcorderSerial.Dispose();
                return false;
            }
            
            // Data is only available if port is open.
            mEcorderSerial.DataReceived += spSerial_DataReceived;
            // Mono never raises DataReceived, so there a background loop calls the handler whenever
            // bytes are waiting, for as long as this port stays open.
            if (Type.GetType("Mono.Runtime") != null)
                new Thread(() => PollForData(mEcorderSerial)) { IsBackground = true }.Start();
            
            return true;
        }

        private void PollForData(SerialPort port)
        {
            try
            {
                while (port.IsOpen)
                {
                    if (port.BytesToRead > 0)
                        spSerial_DataReceived(port, null);
                    else
                        Thread.Sleep(5);
                }
            }
            catch
            {
                // The port was closed under the loop.
            }
        }

        private void ClearBuffers()
        {
            // Repeats because bytes can arrive between the two discards. It returns only when both
            // buffers are empty at once.
            while (mEcorderSerial.BytesToRead != 0 || mEcorderSerial.BytesToWrite != 0)
            {
                mEcorderSerial.DiscardInBuffer();
                mEcorderSerial.DiscardOutBuffer(); 
            }
        }
        public void Disconnect()
        {
            if (!mPortOpen)
                return;
            // Cleared first, so repeat calls return early and Loop stops after its current pass.
            mPortOpen = false;
            try
            {
                Thread.Sleep(50);
                // Unhooked before closing, so no receive event runs on a closing port.
                mEcorderSerial.DataReceived -= spSerial_DataReceived;
				while (mEcorderSerial.BytesToRead != 0 || mEcorderSerial.BytesToWrite != 0)
                {
                    mEcorderSerial.DiscardInBuffer();
                    mEcorderSerial.DiscardOutBuffer();
                }
                Thread.Sleep(100);
                mEcorderSerial.Close();
                mEcorderSerial.Dispose();
                Thread.Sleep(100);
            }
            catch
            {
                // Tidying up, not important if this fails.
            }
        }

        #endregion Serial read and write section ================================


        // Check if port is open.
        public bool Checkstatus()
        {
            return mPortOpen;
        }


        #region Rewrite of serial data sending =========================

        /// <summary>
        /// Send data to the device
        /// </summary>
        /// <param name="data">Data to send</param>
        /// <returns>false on fail</returns>
        public bool SendData(string data)
        {
            try
            {
                //Send the data to the device
                mEcorderSerial.WriteLine(data);

                // Wait for the reply to come in. "SendData"
                AddToBuffer("Wait mReadyLock.WaitOne:SendData: " + mC4DCommands.GetCommand(), DebugLevel.Threading);
                mReadyLock.WaitOne();
                AddToBuffer("Set mReadyLock.WaitOne:SendData: " + mC4DCommands.GetCommand(), DebugLevel.Threading);
                return true;
            }
            catch { return false; };
        }

        #endregion

        #region Port reading section =================================================

        /// <summary>
        /// Returns a list of the comport IDs that all contain a device with the specified
        /// VID and specified PID.
        /// </summary>
        /// <param name="VID"></param>
        /// <param name="PID"></param>
        /// <returns>List of ComPPortGood PotGivenName</returns>
        private static List<C4DInterface.C4DSharedStruct> ComPortNames(String VID, String PID)
        {
            // Anchored at the start and case-insensitive, so key names that merely begin with this
            // text also match.
            String pattern = String.Format("^VID_{0}&PID_{1}", VID, PID);
            Regex _rx = new Regex(pattern, RegexOptions.IgnoreCase);

            List<C4DInterface.C4DSharedStruct> comports = new List<C4DInterface.C4DSharedStruct>();
            RegistryKey rk1 = Registry.LocalMachine;
            // Walks Enum\<bus>\<VID/PID key>\<instance>\Device Parameters and reads PortName. A
            // missing key makes OpenSubKey return null, and the resulting exception reaches
            // GetDeviceList, which returns null.
            using (RegistryKey rk2 = rk1.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum"))
            foreach (string s3 in rk2.GetSubKeyNames())
            {
                using (RegistryKey rk3 = rk2.OpenSubKey(s3))
                foreach (string s in rk3.GetSubKeyNames())
                {
                    if (_rx.Match(s).Success)
                    {
                        using (RegistryKey rk4 = rk3.OpenSubKey(s))
                        foreach (string s2 in rk4.GetSubKeyNames())
                        {
                            using (RegistryKey rk5 = rk4.OpenSubKey(s2))
                            if (rk5 != null)
                            {
                                string val = (string)rk5.GetValue("FriendlyName");
                                using (RegistryKey rk6 = rk5.OpenSubKey("Device Parameters"))
                                // Instances without Device Parameters are skipped.
                                if (rk6 != null)
                                {
                                    // PortName is passed as both the first and the last argument.
                                    // The availability flag starts false.
                                    comports.Add(new C4DInterface.C4DSharedStruct((string)rk6.GetValue("PortName"), val, false, (string)rk6.GetValue("PortName")));
                                }
                            }
                        }
                    }
                }
            }
            return comports;
        }

        #endregion Port reading section =================================================


    }
}
