/*
 * Names three C4D zeroer states: zero start, zeroing and zero done.
 */
using System.Windows.Forms;
using Er8_Utility;
using Er8_Utility.Forms;


namespace Er8_Utility.Forms
{
    internal enum C4DZeroerState
    {
        ZeroStart,
        Zeroing,
        ZeroDone
    }
}
