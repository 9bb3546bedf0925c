using System;
using System.Collections.Generic;
using System.Threading;
using ralviVo;
using C4DInterface;

namespace C4DSerial
{
    /// <summary>
    /// Hands commands to SerialThread one at a time. The wait handles are static, so every
    /// Controller instance shares them.
    /// </summary>
    public class Controller
    {
        public static EventWaitHandle mWaitForNextCommand = new AutoResetEvent(false);
        public static EventWaitHandle mWaitTillDone = new AutoResetEvent(false);
        
        /// <summary>
        /// Lock for all calls to the shared class.
        /// </summary>
        private static readonly object mCommandControlBlocker = new object();

        /// <summary>
        /// Constructor for the controller class.
        /// </summary>
        public Controller()
        {
            mSerialThread = new SerialThread();
        }
        
        /// <summary>
        /// Starts a fresh com device that the thread is controlling.
        /// </summary>
        /// <param name="port">Com port to open</param>
        /// <returns>true if port opened okay.</returns>
        public Boolean StartComDevice(string port)
        {
            // The thread starts only if the port opened; on failure no thread is created and false
            // is returned.
            mSerialThread.SerialOpenPort(port);
            if (!mSerialThread.PortOpen()) return false;

            // Create a new thread
            mSerialThreadController = new Thread(mSerialThread.Loop) {IsBackground = true};
            mSerialThreadController.Start();

            return true;
        }
      
        /// <summary>
        /// This function just closes and terminates the threads and the serial connection.
        /// Careful, after this the SerialComm object member variable may need to be reconstructed at
        /// the top of this class.
        /// </summary>
        public void Disconnect()
        {
            // Close the port and kill the thread
            mSerialThread.Disconnect();
            // Set after disconnecting so anything waiting on mWaitForNextCommand is released
            // rather than waiting for a command that will not come.
            mWaitForNextCommand.Set();
        }
        
        /// <summary>
        /// Verifies whether the port is open and still working.
        /// </summary>
        public Boolean Checkstatus()
        {
            return mSerialThread.Checkstatus();
        }
        
        /// <summary>
        /// for class ChanInfo or C4DHeadInfo only.
        /// </summary>
        public C4DCommands GetCommand(ref C4DCommands newCommand, out bool worked)
        {
            return PushCommand(ref newCommand, out worked, false);
        }
        /// <summary>
        /// For any other class besides ChanInfo/C4DHeadinfo.
        /// </summary>
        public C4DCommands SetCommand(ref  C4DCommands newCommand, out bool worked)
        {
            return PushCommand(ref newCommand, out worked, true);
        }
        /// <summary>
        /// This funciton controls a reply from the device.
        /// </summary>
        /// <param name="newCommand">The class w/ the data</param>
        /// <param name="worked">False if fails to get a reply back.</param>
        /// <param name="setCommand">set/true means Set command; otherwise get command</param>
        private C4DCommands PushCommand(ref C4DCommands newCommand, out bool worked, bool setCommand)
        {
            // The lock also spans the wait below, so other callers queue behind a slow command for
            // up to its whole timeout.
            lock (mCommandControlBlocker)
            { // To enforce calls one at a time.

                // Each pass waits timeWait seconds. With the defaults, the third empty wait marks
                // aborted and the fourth fails, about 8 s in all. ChanInfo fails after about 10 s
                // and C4DHeadInfo after about 1.5 s.
                int timeOut = 2; // default
                int state = 0;
                bool signalState = false;
                worked = true;
                double timeWait = 2;

                if (newCommand.GetType() == typeof (ChanInfo)) 
                {
                    timeOut = 3; 
                }
                else if (newCommand.GetType() == typeof (C4DHeadInfo))
                {
                    timeOut = 1; timeWait = 0.5;
                }

                // The command builds its set or get form before it is published.
                if (setCommand)  newCommand.SetValue();
                else             newCommand.GetValue();
            
                // This is the only command passed to Serial Thread thus: signal it.
                mSerialThread.mC4DCommands = newCommand;
                mSerialThread.aborted = false;
                mWaitForNextCommand.Set();
            
                // These commands return at once with worked true and never wait on mWaitTillDone.
                // The 20 ms pause comes before mReadyLock is released.
                if (newCommand.ThrowAwayResults())
                {
                    // return to process ExtraSamples command
                    // wait till the thread is ready for channel 2
                    Thread.Sleep(20);
                    mSerialThread.mReadyLock.Set();

                    return mSerialThread.mC4DCommands;
                }

                while (!signalState)
                {
                    state++;
                    AddToBuffer("Wait mWaitTillDone.WaitOne:" + ((setCommand) ? newCommand.SetCommand() : newCommand.GetCommand()), SerialThread.DebugLevel.Threading);

                    // A signal ends the loop with worked true, even after aborted was set.
                    signalState = mWaitTillDone.WaitOne(TimeSpan.FromSeconds(timeWait));

                    bool portOpen = mSerialThread.PortOpen(); // Debugging time out point

                    // A closed port counts as a timeout on every pass without a signal, so failure
                    // comes after two waits.
                    if (!signalState && (!portOpen || state > timeOut))
                    {
                        // If this fails, a list of commands that started, ended, cancelled
                        // should be available for printing.
                        DebugLogging.DebugWriteLine(IssueLevelE.Error, "DEBUG:Time Out - " + ((setCommand) ? newCommand.SetCommand() : newCommand.GetCommand()) + "\n");
                        
                        // The first timeout only marks aborted and waits one more round; the
                        // second gives up with worked false.
                        if (mSerialThread.aborted)
                        {
                            worked = false;
                            break;
                        }

                        mSerialThread.aborted = true;
                    }
                } // while
                
                // The reply is read back from mSerialThread.mC4DCommands, not from newCommand.
                return mSerialThread.mC4DCommands;
            } // End of lock
        }

        public List<C4DSharedStruct> GetDeviceList()
        {
            return mSerialThread.GetDeviceList();
        }
        private readonly SerialThread mSerialThread;
        private Thread mSerialThreadController;

        /// <summary>
        /// A log to show all commands going out onto the wire.
        /// </summary>
        public bool TurnBufferOn(bool buff)
        {
            return mSerialThread.TurnBufferOn(buff);
        }

        public string GetBuffer()
        {
            return mSerialThread.GetBuffer();
        }

        public void AddToBuffer(string note, SerialThread.DebugLevel level = SerialThread.DebugLevel.Normal)
        {
            mSerialThread.AddToBuffer(note, level);
        }

    }
}
