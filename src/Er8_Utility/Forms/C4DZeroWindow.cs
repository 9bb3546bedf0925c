/*
 * Zeroes one device channel as soon as the window appears. StartZero runs the device's blocking
 * Zero call on a pool thread, then posts the result back to the window's thread with BeginInvoke.
 * ZeroDone stores the offset, shows it, and sets DialogResult. Offset returns 0 until ZeroDone has
 * run.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Forms;
using C4DInterface;

namespace Er8_Utility.Forms
{
    /// <summary>
    /// Zeroes one channel: ZeroStart until shown, Zeroing while the device works, ZeroDone once the
    /// offset is found. It then shows the offset and closes with DialogResult.OK; closed before
    /// that, its result is not OK.
    /// </summary>
    public class C4DZeroWindow : Form
    {
        private readonly int _channel;
        private readonly IDevInterface _device;
        private readonly Label _label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private C4DZeroerState _state = C4DZeroerState.ZeroStart;
        private double _offset;

        public C4DZeroWindow(int channel, IDevInterface device, bool unused)
        {
            _channel = channel;
            _device = device;
            // The channel index is zero-based, but the title is one-based, so channel 0 reads
            // "Zero channel 1".
            Text = "Zero channel " + (channel + 1);
            ClientSize = new Size(300, 80);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(_label);
            // Starting on Shown means the window has a handle that BeginInvoke can post to.
            Shown += (s, e) => StartZero();
        }

        public double Offset()
        {
            return _offset;
        }

        private void StartZero()
        {
            _state = C4DZeroerState.Zeroing;
            _label.Text = "Zeroing channel " + (_channel + 1) + ", please wait...";
            Task.Run(() =>
            {
                var offset = _device.Zero(_channel, "Zero channel " + _channel);
                // Controls may only be changed on their own thread.
                BeginInvoke((Action)(() => ZeroDone(offset)));
            });
        }

        private void ZeroDone(double offset)
        {
            _offset = offset;
            _state = C4DZeroerState.ZeroDone;
            _label.Text = "Offset found: " + offset.ToString(CultureInfo.InvariantCulture);
            // Paints the offset before DialogResult closes a window opened with ShowDialog.
            _label.Refresh();
            DialogResult = DialogResult.OK;
        }
    }
}
