/*
 * Builds a fixed-size dialog, centred on its parent, that shows the program's name and version
 * and, in a read-only scrolling box, the channel text that DeviceManager.GetInfo returns.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Er8_Utility.Forms
{
    /// <summary>
    /// The program's name and version, and the channels attached.
    /// </summary>
    public class About : Form
    {
        public About(DeviceManager deviceManager)
        {
            Text = "About";
            ClientSize = new Size(420, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;

            // Because DialogResult is set, clicking OK closes a form opened with ShowDialog and
            // returns OK, so the button needs no click handler.
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(333, 223), Size = new Size(75, 27) };
            var channels = deviceManager.GetInfo();
            Controls.Add(new Label { Text = Er8Utility.AppAndVersionString(), Location = new Point(12, 12), AutoSize = true });
            // An empty GetInfo text is replaced by a placeholder line.
            Controls.Add(new TextBox
            {
                Text = channels.Length > 0 ? channels : "No channels attached.",
                Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical,
                Location = new Point(12, 40), Size = new Size(396, 174)
            });
            Controls.Add(okButton);
            // Pressing Enter anywhere in the dialog clicks OK.
            AcceptButton = okButton;
        }
    }
}
