/*
 * Collects text lines in a StringBuilder that starts with room for 16000 characters and grows as
 * needed; each added line also goes to SendMessage, and GetBuffer returns the live builder itself.
 */
using System;
using System.Text;

namespace C4DSerial
{
    public class MyBuffer
    {
        readonly StringBuilder mBufferString;
        public static String UDP_IP_Address = "127.0.0.1";
        public static Int32 UDP_IP_Port = 8001;

        public MyBuffer()
        {
            mBufferString = new StringBuilder(16000);
        }

        public void AddString(String addMe)
        {
            mBufferString.AppendLine(addMe);
            SendMessage(addMe);
        }

        public StringBuilder GetBuffer()
        {
            return mBufferString;
        }

        private void SendMessage(String message)
        {
        }

    }
}
