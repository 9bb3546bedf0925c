using System;
using System.Drawing;
using System.Windows.Forms;

namespace Er8_Utility.Forms
{
    /// <summary>
    /// Shows, read only, the text that headInfo returns: the head data of each channel.
    /// </summary>
    public class C4DHeadInfo : Form
    {
        public C4DHeadInfo(Icon icon, Func<string> headInfo)
        {
            Text = "Head info";
            Icon = icon;
            ClientSize = new Size(460, 420);
            StartPosition = FormStartPosition.CenterParent;

            Controls.Add(new TextBox
            {
                Text = headInfo(),
                Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false,
                Font = new Font(FontFamily.GenericMonospace, 9f),
                Dock = DockStyle.Fill
            });
        }
    }
}
