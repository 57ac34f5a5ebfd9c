/*
 * Runs a tray-resident reminder: a Windows Forms timer fires every 20 minutes and shows a
 * PopupWindow whose text alternates between two messages, with the longer-break message on every
 * third tick. Screen lock and system suspend stop the timer and bump a counter, and unlock or
 * resume start it again. Usage counters live in an AppUsageInfo that UpdateUsageInfo serializes to
 * JSON in user settings after each change, and the mail menu sends that JSON. Closing the window
 * hides it to a notification icon unless Exit set IsClosable first, and clicking the icon brings
 * the window back.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net.Mail;
using Microsoft.VisualBasic;

namespace TwentyTwentyTwenty
{
    public partial class TttForm : Form
    {
        /// <summary>
        /// Shown at the top of the About box text.
        /// </summary>
        private const string appVersion = "Version 1.2";
        /// <summary>
        /// Position in the three-tick reminder cycle; starting at 1 makes the first two ticks use
        /// the 20-minute message.
        /// </summary>
        int mCountPopup = 1;
        /// <summary>
        /// Stays false until Exit is chosen; OnClosing reads it to choose between really closing
        /// and hiding to the tray.
        /// </summary>
        bool IsClosable;
        /// <summary>
        /// Static, so it is reachable without a form instance; the constructor, tick, power and
        /// session handlers all start or stop this one timer.
        /// </summary>
        public static System.Windows.Forms.Timer mTimer;
        string mMsgEvery60Min = "Walk 20 feet away and stretchout a bit.";
        string mMsgEvery20Min = "Look at an object 20-feet away for 20 seconds.";
        /// <summary>
        /// Last address typed in the mail prompt; an empty value means nothing is sent.
        /// </summary>
        string mUserMailID = string.Empty;

        /// <summary>
        /// Recreated by every ShowNotificationIcon call and disposed when the window is shown again
        /// or the app exits.
        /// </summary>
        private NotifyIcon mNotifyIcon;
        private Form mFrmAboutBox;
        private Label mLblAboutBoxContent1;
        private Label mLblAboutBoxContent2;

        private Form mFrmTemplate;
        private Label mLblTemplateEvery20Min;
        private Label mLblTemplateEvery60Min;
        private TextBox mTxtEvery20Min;
        private TextBox mTxtEvery60Min;
        private Button mBtnTemplateSet;
        private SystemInformation systemInfo;
        private Process processInfo;
        /// <summary>
        /// Counters for this run; every change to it is followed by UpdateUsageInfo so the saved
        /// JSON stays current.
        /// </summary>
        private AppUsageInfo todayUsageInfo;
        private List<AppUsageInfo> allDayUsageInfo;

        public TttForm()
        {
            InitializeComponent();
            mTimer = new System.Windows.Forms.Timer();
            mTimer.Enabled = true;
            // 1,200,000 ms is 20 minutes between reminders.
            mTimer.Interval = 1200000;
            mTimer.Tick += mTimer_Tick;
            this.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            // The form is hidden on Shown rather than here, because Application.Run makes the form
            // visible after construction.
            this.Shown += TttForm_Shown;

            // SystemEvents events are static and keep the form referenced; OnClosing removes both
            // handlers only on a real exit.
            Microsoft.Win32.SystemEvents.PowerModeChanged += new Microsoft.Win32.PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
            Microsoft.Win32.SystemEvents.SessionSwitch += new Microsoft.Win32.SessionSwitchEventHandler(SystemEvents_SessionSwitch);

            processInfo = Process.GetCurrentProcess();
            // The start time comes from the process and is stored in UTC; the counters start at
            // zero on each launch, so the first save overwrites whatever TodaySettings held
            // before.
            todayUsageInfo = new AppUsageInfo()
            {
                AppStartTime = processInfo.StartTime.ToUniversalTime(),                
                IsAppRunning = true,
                TimesScreenTurnedOff =0,
                TimesUserNotified =0,
                AllAppStartTime = new List<DateTime>()
            };
            // UpdateUsageInfo stores the usage info and saves it to the user settings file.
            UpdateUsageInfo();
        }

        /// <summary>
        /// Writes the whole todayUsageInfo as one JSON string into TodaySettings, persists the user
        /// settings, and refreshes the count on the main window; each call replaces the previous
        /// saved value.
        /// </summary>
        private void UpdateUsageInfo()
        {            
            TwentyTwentyTwenty.Properties.Settings.Default.TodaySettings = JsonConvert.SerializeObject(todayUsageInfo);
            TwentyTwentyTwenty.Properties.Settings.Default.Save();
            msgLbl.Text = "Times screen turned off: " + todayUsageInfo.TimesScreenTurnedOff;
        }

        void ShowForm()
        {
            // ShowForm is called only from the icon's Click handler, so the icon exists here;
            // disposing it removes it from the tray.
            mNotifyIcon.Dispose();
            mailToolStripMenuItem.Visible = true;
            // The template item stays visible from now on, while ShowNotificationIcon hides only
            // the mail item again.
            templateToolStripMenuItem.Visible = true;
            this.Visible = true;
        }

        void ShowNotificationIcon()
        {
            this.Visible = false;

            // Disposing the previous icon first keeps at most one tray icon when the window is
            // hidden repeatedly.
            if (mNotifyIcon != null)
            {
                mNotifyIcon.Dispose();
            }

            mNotifyIcon = new NotifyIcon();
            mNotifyIcon.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            mNotifyIcon.Text = "20-20-20";
            mNotifyIcon.BalloonTipTitle = "20-20-20";
            mNotifyIcon.BalloonTipText = "Click to open 20-20-20 app";
            mNotifyIcon.BalloonTipIcon = ToolTipIcon.Info;
            mNotifyIcon.Visible = true;
            mNotifyIcon.Click += mNotifyIcon_Click;
            // 500 ms is the requested balloon timeout.
            mNotifyIcon.ShowBalloonTip(500);
            mailToolStripMenuItem.Visible = false;
        }
        
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new About form is built on every click and shown modally at the end, so this
            // handler blocks until that form closes.
            mFrmAboutBox = new Form()
            {

                Text = "20-20-20",
                Size = new Size(300, 200),
                StartPosition = FormStartPosition.CenterScreen,
                FormBorderStyle = FormBorderStyle.Fixed3D,
                Icon = this.Icon,
                ShowInTaskbar = false,
                MinimizeBox = false,
                MaximizeBox = false,
                TopMost = true
            };
            mLblAboutBoxContent1 = new Label()
            {
                Font = new Font("", 9),
                AutoSize = true,
                Text = string.Format("{0}\n\n{1}\n\n{2}", appVersion,
                                                        "An app to help you follow 20-20-20 rule.",
                                                        "Developed by: Alex Sample"),

                TextAlign = ContentAlignment.MiddleLeft

            };
            // Centering runs from SizeChanged, which AutoSize raises when the label takes the size
            // of its text.
            mLblAboutBoxContent1.SizeChanged += mLblAboutBoxContent1_SizeChanged;
            mLblAboutBoxContent2 = new Label()
            {
                Text = "Mail: alex.sample@example.com",
                ForeColor = Color.Blue,
                AutoSize = true,
                Font = new Font("Consolas", 10, FontStyle.Underline),
                Location = new Point(0, mLblAboutBoxContent1.Location.Y + mLblAboutBoxContent1.Height + 20),
                Dock = DockStyle.Bottom
            };
            mLblAboutBoxContent2.MouseHover += mLblAboutBoxContent2_MouseHover;

            mFrmAboutBox.Controls.Add(mLblAboutBoxContent1);
            mFrmAboutBox.Controls.Add(mLblAboutBoxContent2);
            mLblAboutBoxContent2.Click += mLblAboutBoxContent2_Click;
            mFrmAboutBox.ShowDialog();
        }

        private void mLblAboutBoxContent1_SizeChanged(object sender, EventArgs e)
        {
            SizeF size;
            using (Graphics graphics = mLblAboutBoxContent1.CreateGraphics())
            {
                size = graphics.MeasureString(mLblAboutBoxContent1.Text, mLblAboutBoxContent1.Font);
            }
            // Centers the label horizontally at y = 10 from its measured text width; e.g. a client
            // width of 280 and a measured width of 181.6 give 140 - 181 / 2 = 140 - 90 = 50.
            mLblAboutBoxContent1.Location = new Point(mFrmAboutBox.ClientSize.Width / 2 - (int)size.Width / 2, 10);
        }

        private void mLblAboutBoxContent2_Click(object sender, EventArgs e)
        {
            // Passing an address to Process.Start opens it through the shell in the default
            // handler.
            Process.Start("http://www.outlook.com");
        }

        private void mLblAboutBoxContent2_MouseHover(object sender, EventArgs e)
        {
            // The hand cursor is set on the first hover and stays on the label afterwards.
            mLblAboutBoxContent2.Cursor = Cursors.Hand;
        }

        private void TttForm_Shown(object sender, EventArgs e)
        {
            ShowNotificationIcon();
        }

        private void mTimer_Tick(object sender, EventArgs e)
        {
            // Each tick counts one reminder: counts 1 and 2 get mMsgEvery20Min, count 3 gets
            // mMsgEvery60Min and resets to 0, then the increment makes it 1, so every third tick
            // shows mMsgEvery60Min.
            PopupWindow popup = new PopupWindow();
            if (mCountPopup % 3 == 0)
            {
                popup.label1.Text = mMsgEvery60Min;
                mCountPopup = 0;
            }
            else
            {
                popup.label1.Text = mMsgEvery20Min;
            }
            // Show is non-modal, so the tick returns while the popup stays open.
            popup.Show();
            mCountPopup = mCountPopup + 1;
            // Every tick counts as one notification, whichever message it shows.
            todayUsageInfo.TimesUserNotified++;
            UpdateUsageInfo();
            // The timer stops while the popup is up; closing the popup starts it again, so the next
            // reminder comes 20 minutes later.
            mTimer.Stop();
        }

        private void mNotifyIcon_Click(object sender, EventArgs e)
        {
            ShowForm();
        }

        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            // Only Resume and Suspend are handled; StatusChange and other modes leave the timer as
            // it is.
            switch (e.Mode)
            {
                case PowerModes.Resume:
                    // Start after a Stop restarts the full 20-minute interval, so the next
                    // reminder comes 20 minutes after waking.
                    mTimer.Start();
                    break;
                case PowerModes.Suspend:
                    mTimer.Stop();
                    // A suspend counts as a screen-off just like a lock, so locking and then
                    // sleeping adds 2.
                    todayUsageInfo.TimesScreenTurnedOff++;
                    UpdateUsageInfo();
                    break;
            }
        }

        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            // Only lock and unlock matter; logon, logoff and remote-session switches leave the
            // timer as it is.
            switch (e.Reason)
            {
                case SessionSwitchReason.SessionUnlock:
                    mTimer.Start();
                    break;
                case SessionSwitchReason.SessionLock:
                    mTimer.Stop();
                    todayUsageInfo.TimesScreenTurnedOff++;
                    UpdateUsageInfo();
                    break;
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // base.OnClosing runs first, so Closing event subscribers see the event before Cancel
            // is set here.
            base.OnClosing(e);

            if (IsClosable)
            {
                mNotifyIcon.Dispose();
                Microsoft.Win32.SystemEvents.PowerModeChanged -= SystemEvents_PowerModeChanged;
                Microsoft.Win32.SystemEvents.SessionSwitch -= SystemEvents_SessionSwitch;
            }
            else
            {
                // Cancelling keeps the process and timer alive, and the window goes back to the
                // tray icon instead.
                e.Cancel = true;
                ShowNotificationIcon();
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Must be set before Close so OnClosing lets the close through.
            IsClosable = true;
            this.Close();
        }

        private void changeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            
            // Built anew on each click and shown modally; the text boxes start empty rather than
            // holding the current messages.
            mFrmTemplate = new Form()
            {
                Text = "Message Template",
                Size = new Size(300, 300),
                StartPosition = FormStartPosition.CenterScreen,
                FormBorderStyle = FormBorderStyle.Fixed3D,
                Icon = this.Icon,
                ShowInTaskbar = false,
                MinimizeBox = false,
                MaximizeBox = false,
                TopMost = true
            };

            mLblTemplateEvery20Min = new Label()
            {
                AutoSize = true,
                Location = new Point(50, 50),                
                Text = "Message for every 20 minutes: ",
                Margin = new Padding(10),
            };
            mFrmTemplate.Controls.Add(mLblTemplateEvery20Min);
            // Each control's Y is the previous control's Y plus its Height, stacking them in one
            // column at x = 50; MaxLength limits each typed message to 20 characters.
            mTxtEvery20Min = new TextBox()
            {
                MaxLength = 20,
                Size = new Size(100, 20),
                Location= new Point(mLblTemplateEvery20Min.Location.X, mLblTemplateEvery20Min.Location.Y + mLblTemplateEvery20Min.Height)
            };
            mFrmTemplate.Controls.Add(mTxtEvery20Min);

            mLblTemplateEvery60Min = new Label()
            {
                AutoSize = true,
                Location = new Point(mTxtEvery20Min.Location.X, mTxtEvery20Min.Location.Y+ mTxtEvery20Min.Height),
                Text = "Message for every 60 minutes: ",
                Margin = new Padding(10),
            };
            mFrmTemplate.Controls.Add(mLblTemplateEvery60Min);
            mTxtEvery60Min = new TextBox()
            {
                MaxLength = 20,
                Size = new Size(100, 20),
                Location = new Point(mLblTemplateEvery60Min.Location.X, mLblTemplateEvery60Min.Location.Y + mLblTemplateEvery60Min.Height)
            };
            mFrmTemplate.Controls.Add(mTxtEvery60Min);

            mBtnTemplateSet = new Button()
            {
                Size = new Size(100, 20),
                Location = new Point(mTxtEvery60Min.Location.X, mTxtEvery60Min.Location.Y + mTxtEvery60Min.Height),
                Text = "Set",
                Margin = new Padding(10),
            };
            mBtnTemplateSet.Click += mBtnTemplateSet_Click;
            mFrmTemplate.Controls.Add(mBtnTemplateSet);

            mFrmTemplate.ShowDialog();
        }

        private void mBtnTemplateSet_Click(object sender, EventArgs e)
        {
            // Both messages are replaced even when a box is left empty, so an empty box makes
            // later popups show no text; the new messages live only in these fields until exit.
            mMsgEvery20Min = mTxtEvery20Min.Text;
            mMsgEvery60Min = mTxtEvery60Min.Text;
            mFrmTemplate.Close();
        }

        private void defaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Restores the same texts the fields are initialized with.
            mMsgEvery60Min = "Walk 20 feet away and stretchout a bit.";
            mMsgEvery20Min = "Look at an object 20-feet away for 20 seconds.";
        }

        private void mailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // InputBox returns an empty string when cancelled, which the check below treats as no
            // address.
            mUserMailID = Interaction.InputBox("Mail ID: ", "Mail", "", -1, -1);
            if (mUserMailID != "")
            {
                try
                {
                    // The SMTP host, port and sender address come from system.net/mailSettings in
                    // App.config.
                    MailMessage mail = new MailMessage();
                    // To.Add throws on a malformed address, which the catch below reports the same
                    // way as a send failure.
                    mail.To.Add(mUserMailID);
                    mail.Subject = "20-20-20";
                    // The body is the raw JSON last saved by UpdateUsageInfo.
                    mail.Body = TwentyTwentyTwenty.Properties.Settings.Default.TodaySettings;
                    using (SmtpClient client = new SmtpClient())
                    {
                        client.Send(mail);
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Mail sending failed!");
                }
            }
        }
    }
}
