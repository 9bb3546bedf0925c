using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;
using LanguageSupportNS;
// ReSharper disable InconsistentNaming

namespace SoftwareUpdateLibrary
{
    /// <summary>
    /// Modal dialog that downloads one string from the link and closes itself when done. WebPage
    /// stays empty on error.
    /// </summary>
    public class DownLoadingHttp : Form
    {/// <summary>
        /// Prevents the user from closing the dialog box.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;

        /// <summary>
        /// Private variable used to hold the value of what is returned
        /// after downloading the file.
        /// </summary>
        private readonly string _mLink;

        /// <summary>
        /// Used to track if the file has been downloaded yet.
        /// </summary>
        private bool _mDoneDownloading;

        /// <summary>
        /// Private variable to hold the WebClient class.
        /// </summary>
        private readonly WebClient _mWebClient;

        private IContainer components;
        private ProgressBar progressBar1;
        private Button button1;
        private Label workingLabel;
        private BackgroundWorker backgroundWorker1;
        private Timer timer1;

        /// <summary>
        /// Public accessor that returns what was downloaded.
        /// </summary>
        public string WebPage { get; set; }

        /// <summary>
        /// Class constructor that downloads text from the
        /// specified URL and writes it to the label.
        /// </summary>
        public DownLoadingHttp(string link, Icon icon, LanguageSupportNS.LanguageSupport languageSupport)
        {
            // Standard call required for UI setup.
            InitializeComponent();

            Icon = icon;
            Text = languageSupport.GetString("DownLoadingPlist_Title", "Checking for updates");
            workingLabel.Text = languageSupport.GetString("DownLoadingPlist_Working", "Checking ralviVo server for updates…");
            button1.Text = languageSupport.GetString("Button_Cancel", "Cancel");

            // Setup the progress bar.
            progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.MarqueeAnimationSpeed = 30;

            // Initialize other variables.
            WebPage = string.Empty;
            _mLink = link;

            // Start the download.
            _mWebClient = new WebClient {Encoding = Encoding.UTF8};
            // The handler is attached before the download starts, so the completion cannot be
            // missed.
            _mWebClient.DownloadStringCompleted += Detail_DownloadStringCompleted;

            // Download the file.
            backgroundWorker1.RunWorkerAsync();
            // timer1 polls _mDoneDownloading on the UI thread and closes the form once it is set.
            timer1.Enabled = true;
        }

        /// <summary>
        /// Sealing the override means the assignment in the constructor cannot reach a derived
        /// class's override.
        /// </summary>
        public sealed override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        private void Detail_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // Save what was downloaded to the local variable.
            if (e.Error == null)
            {
                // On error WebPage keeps its empty value, which the caller reads as a failed
                // check.
                WebPage = e.Result;
            }

            // Setup a variable to track if it's done downloading.
            _mDoneDownloading = true;
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork only starts the request and returns at once. Completion may arrive on a
            // non-UI thread, so the handler only sets fields and the timer closes the form.
            _mWebClient.DownloadStringAsync(new Uri(_mLink));
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Check to see if the file has finished downloading
            // before we end the form.
            if (!_mDoneDownloading)
            {
                // Exit the function if it's not finished
                // downloading just yet.
                return;
            }

            // Stop the timer & close the form.
            timer1.Enabled = false;
            Close();
        }
        protected override CreateParams CreateParams
        {
            get
            {
                var myCp = base.CreateParams;
                // The bit is ORed into the window class style, which disables the title-bar close
                // button, so Cancel or completion end the dialog.
                myCp.ClassStyle = myCp.ClassStyle | CP_NOCLOSE_BUTTON;
                return myCp;
            }
        }

        /// <summary>
        /// Exceptions from either cancel call are swallowed so the dialog always closes.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                if (backgroundWorker1 != null)
                {
                    backgroundWorker1.CancelAsync();
                }
                if (_mWebClient != null)
                {
                    _mWebClient.CancelAsync();
                }
            }
            catch
            {
            }
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            progressBar1 = new ProgressBar();
            button1 = new Button();
            workingLabel = new Label();
            backgroundWorker1 = new BackgroundWorker();
            timer1 = new Timer(components);
            SuspendLayout();
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(10, 35);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(360, 23);
            progressBar1.TabIndex = 0;
            // 
            // button1
            // 
            button1.Location = new Point(297, 67);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 1;
            button1.Text = "Cancel";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // workingLabel
            // 
            workingLabel.AutoSize = true;
            workingLabel.Location = new Point(10, 10);
            workingLabel.Name = "workingLabel";
            workingLabel.Size = new Size(181, 13);
            workingLabel.TabIndex = 2;
            workingLabel.Text = "Checking ralviVo server for updates...";
            // 
            // backgroundWorker1
            // 
            backgroundWorker1.DoWork += backgroundWorker1_DoWork;
            // 
            // timer1
            // 
            timer1.Enabled = false;
            timer1.Tick += timer1_Tick;
            // 
            // DownLoadingHttp
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(384, 102);
            Controls.Add(workingLabel);
            Controls.Add(button1);
            Controls.Add(progressBar1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DownLoadingHttp";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Checking for updates";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
