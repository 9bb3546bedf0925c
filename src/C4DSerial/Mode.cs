/*
 * Names two modes, GetInfo and SetInfo, for choosing between reading and writing info.
 */
using System.Windows.Forms;
using C4DInterface;
using SolmeZa.Dialogs;
using ralviVo;
using ObjectFactory.HardWareNS;

namespace C4DSerial
{
    public enum Mode
    {
        GetInfo,
        SetInfo
    }
}
