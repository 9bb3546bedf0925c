using System.Drawing;
using System.Windows.Forms;

namespace Er8_Utility.Forms
{
    /// <summary>
    /// A small modeless window with one line of text, shown while devices are looked for and set
    /// up.
    /// </summary>
    public class DeviceLoading : Form
    {
        private readonly Label _label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public DeviceLoading()
        {
            Text = "C4D";
            ClientSize = new Size(320, 70);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            Controls.Add(_label);
        }

        public void SetLabel(string text)
        {
            _label.Text = text;
        }
    }
}
