/*
 * A Form base class that sets window buttons, border and start position from a dialog style value.
 * SetupUI stores the style and sets the icon first, then chooses settings for the three handled
 * styles, each centred on the parent. Any other style value changes only the icon and leaves the
 * form's other settings as they were.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SolmeZa.Dialogs
{
    public class DialogBaseClass : Form
    {
        private DialogStyeE mDialogStyeE;
        public void SetupUI(DialogStyeE style, Icon appIcon)
        {
            mDialogStyeE = style;
            Icon = appIcon;
            if (mDialogStyeE == DialogStyeE.QueryDialogE)
            {
                MaximizeBox = false;
                MinimizeBox = false;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterParent;
            }
            else if (mDialogStyeE == DialogStyeE.ModalDialogE)
            {
                // This differs from the query style only in its border: a fixed tool window
                // instead of a fixed dialog.
                MaximizeBox = false;
                MinimizeBox = false;
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
                StartPosition = FormStartPosition.CenterParent;
            }
            else if (mDialogStyeE == DialogStyeE.SizableE)
            {
                MaximizeBox = true;
                MinimizeBox = true;
                FormBorderStyle = FormBorderStyle.Sizable;
                StartPosition = FormStartPosition.CenterParent;
            }
        }
    }
}
