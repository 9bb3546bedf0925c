using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C4DInterface;

namespace Er8_Utility.Forms
{
    /// <summary>
    /// Lists the C4D devices found, with each one's name, port and whether it is free, and lets the
    /// user connect to one, choose Analysis Mode, or Quit. SelectionPicked gives the chosen row,
    /// -2 for Analysis Mode and -1 for Quit; closing the window without a choice is Quit too, and
    /// Quit ends the program.
    /// </summary>
    public class DeviceSelector : Form
    {
        public const int AnalysisModeSelection = -2;
        public const int QuitSelection = -1;

        private readonly List<C4DSharedStruct> _devices = new List<C4DSharedStruct>();
        private readonly ListBox _deviceList = new ListBox { Location = new Point(12, 30), Size = new Size(396, 108) };
        private readonly Button _connectButton = new Button { Text = "Connect", Location = new Point(12, 150), Size = new Size(120, 27), Enabled = false };
        private int _selection = QuitSelection;

        public DeviceSelector(Form owner)
        {
            Text = "Select a C4D device";
            Icon = owner.Icon;
            ClientSize = new Size(420, 190);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;

            var analysisButton = new Button { Text = "Analysis Mode", Location = new Point(150, 150), Size = new Size(120, 27) };
            var quitButton = new Button { Text = "Quit", Location = new Point(288, 150), Size = new Size(120, 27) };
            _deviceList.SelectedIndexChanged += (s, e) => _connectButton.Enabled = _deviceList.SelectedIndex >= 0;
            _deviceList.DoubleClick += (s, e) => PickDevice();
            _connectButton.Click += (s, e) => PickDevice();
            analysisButton.Click += (s, e) => Pick(AnalysisModeSelection);
            quitButton.Click += (s, e) => Pick(QuitSelection);

            Controls.Add(new Label { Text = "C4D devices found:", Location = new Point(12, 9), AutoSize = true });
            Controls.Add(_deviceList);
            Controls.Add(_connectButton);
            Controls.Add(analysisButton);
            Controls.Add(quitButton);
        }

        /// <summary>
        /// A null list means the registry could not be read, which counts as no device.
        /// </summary>
        public void AddDevices(List<C4DSharedStruct> devices)
        {
            if (devices == null)
                return;
            foreach (var device in devices)
            {
                _devices.Add(device);
                _deviceList.Items.Add(device.MFriendlyName + " (" + device.MComPort + ") - " + (device.MAvailable ? "free" : "in use"));
            }
        }

        public bool OnlyOneDevice()
        {
            return _devices.Count == 1;
        }

        public C4DSharedStruct ReturnFirstDevice()
        {
            return _devices.Count > 0 ? _devices[0] : null;
        }

        public C4DSharedStruct PickedDevice()
        {
            return _selection >= 0 && _selection < _devices.Count ? _devices[_selection] : null;
        }

        public int SelectionPicked()
        {
            return _selection;
        }

        private void PickDevice()
        {
            if (_deviceList.SelectedIndex >= 0)
                Pick(_deviceList.SelectedIndex);
        }

        private void Pick(int selection)
        {
            _selection = selection;
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (_selection == QuitSelection && e.CloseReason == CloseReason.UserClosing)
                Environment.Exit(0);
        }
    }
}
