/*
 * Runs the Er8Utility form as the main window, passing it the command-line arguments and their
 * count.
 */
using System;
using System.Windows.Forms;

namespace Er8_Utility
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.Run(new Er8Utility(args, args.Length));
        }
    }
}
