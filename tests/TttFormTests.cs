/*
 * Tests the tray app's main window by calling its private event handlers through reflection, as
 * Windows Forms would on user or system events, and checking what results: window and tray icon
 * state, reminder popups, the shared static timer, stored usage, mail and the single-instance
 * guard. xUnit builds a new instance per test, so each test gets its own shown TttForm, and
 * Dispose exits it. Call and Field reach private members. WithDialogs keeps modal windows answered
 * so blocking handlers return. Tick and Reminders fire the reminder handler and read the popups it
 * opens.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TwentyTwentyTwenty.Tests
{
    // Each test starts the main window as Program.Main does and ends it through File > Exit.
    public class TttFormTests : IDisposable
    {
        /// <summary>
        /// Static is included so the same flags also find Program.Main.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        readonly TttForm form = new TttForm();

        public TttFormTests()
        {
            // Shown here, yet StartHidesTheWindowToTheTray expects it hidden at once: showing
            // sends the window to the tray.
            form.Show();
        }

        public void Dispose()
        {
            // Tests that already chose Exit leave a disposed form, so Exit runs at most once per
            // test.
            if (!form.IsDisposed)
            {
                Call("exitToolStripMenuItem_Click", null, EventArgs.Empty);
            }
        }

        object Call(string method, params object[] args)
        {
            // Arguments go in as the handler's sender and event args; an unknown name makes
            // GetMethod return null and Invoke then throws.
            return typeof(TttForm).GetMethod(method, Private).Invoke(form, args);
        }

        object Field(string name)
        {
            return typeof(TttForm).GetField(name, Private).GetValue(form);
        }

        // Runs an action that opens modal windows until it returns, as a user would: closes each
        // message box it opens and returns their texts, and hands each other window to answer.
        static string[] WithDialogs(Action action, Action<Form> answer)
        {
            // Only windows opened after this snapshot are handled, so the main window and leftover
            // popups are left alone.
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            var said = new System.Collections.Generic.List<string>();
            // A Windows Forms timer ticks through the message loop that modal dialogs keep
            // pumping, so it runs while action is blocked inside one.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToArray copies the list first, because closing a form changes OpenForms during
                // the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToArray())
                {
                    // Anything that is not a message box goes to answer; a window it leaves open
                    // is offered again on the next tick, 100 ms later.
                    if (MessageText(f) == null)
                    {
                        answer(f);
                        continue;
                    }
                    said.Add(MessageText(f));
                    f.Close();
                }
            };
            timer.Start();
            // The timer is disposed even if action throws, so it cannot close windows in later
            // tests.
            try { action(); } finally { timer.Dispose(); }
            return said.ToArray();
        }

        // The text of Mono's message box, which draws it rather than holding it in a control.
        static string MessageText(Form box)
        {
            // The null-conditional yields null for any form without this field, which WithDialogs
            // takes to mean "not a message box".
            return box.GetType().GetField("msgbox_text", Private)?.GetValue(box) as string;
        }

        const string Msg20 = "Look at an object 20-feet away for 20 seconds.";
        const string Msg60 = "Walk 20 feet away and stretchout a bit.";

        PopupWindow Tick()
        {
            Call("mTimer_Tick", null, EventArgs.Empty);
            // Last picks the popup just opened, since one a test left open stays in OpenForms
            // ahead of it.
            return Application.OpenForms.OfType<PopupWindow>().Last();
        }

        // The texts of the next reminders, each popup closed as a user would.
        string[] Reminders(int count)
        {
            return Enumerable.Range(0, count).Select(i =>
            {
                PopupWindow popup = Tick();
                // Closing fires PopupWindow_FormClosed, which restarts the timer, as a user's
                // close would.
                popup.Close();
                return popup.label1.Text;
            }).ToArray();
        }

        void Session(SessionSwitchReason reason)
        {
            // The event args are built directly; no real session switch happens.
            Call("SystemEvents_SessionSwitch", null, new SessionSwitchEventArgs(reason));
        }

        [Fact]
        public void StartHidesTheWindowToTheTray()
        {
            Assert.False(form.Visible);
            var icon = (NotifyIcon)Field("mNotifyIcon");
            Assert.True(icon.Visible);
            Assert.Equal("Click to open 20-20-20 app", icon.BalloonTipText);
        }

        [Fact]
        public void TrayClickShowsTheWindow()
        {
            Call("mNotifyIcon_Click", null, EventArgs.Empty);
            Assert.True(form.Visible);
            // ToolStripItem.Visible reports whether the item is actually displayed, so the menu
            // must be dropped down before filtering on it.
            var file = (ToolStripMenuItem)Field("fileToolStripMenuItem");
            file.ShowDropDown();
            Assert.Equal(new[] { "&Mail", "&Template", "E&xit" },
                file.DropDownItems.Cast<ToolStripItem>().Where(item => item.Visible).Select(item => item.Text));
        }

        [Fact]
        public void CloseHidesToTheTrayAndExitEndsTheWindow()
        {
            Call("mNotifyIcon_Click", null, EventArgs.Empty);
            // Close only hides the window; the form stays alive until Exit.
            form.Close();
            Assert.False(form.Visible);
            Assert.False(form.IsDisposed);
            Assert.True(((NotifyIcon)Field("mNotifyIcon")).Visible);
            Call("exitToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            string text = null;
            WithDialogs(() => Call("aboutToolStripMenuItem_Click", null, EventArgs.Empty), box =>
            {
                text = string.Join("\n", box.Controls.Cast<Control>().Select(c => c.Text));
                box.Close();
            });
            Assert.Contains("Version 1.2", text);
        }

        [Fact]
        public void ReminderShowsAPopupAndClosingItStartsTheTimerAgain()
        {
            PopupWindow popup = Tick();
            Assert.Equal(Msg20, popup.label1.Text);
            Assert.True(popup.Visible && popup.TopMost);
            // The timer stays stopped while a popup is open.
            Assert.False(TttForm.mTimer.Enabled);
            popup.Close();
            Assert.True(TttForm.mTimer.Enabled);
        }

        [Fact]
        public void EveryThirdReminderIsTheHourlyOne()
        {
            // Tick counts 1 and 2 give the 20-minute text and count 3 the hourly one, then the
            // cycle repeats.
            Assert.Equal(new[] { Msg20, Msg20, Msg60, Msg20, Msg20, Msg60 }, Reminders(6));
        }

        [Fact]
        public void TemplateChangeSetsEachIntervalsTextAndDefaultRestoresThem()
        {
            WithDialogs(() => Call("changeToolStripMenuItem1_Click", null, EventArgs.Empty), dialog =>
            {
                // The first box holds the 20-minute text and the second the hourly text, as the
                // expected reminders below show.
                TextBox[] boxes = dialog.Controls.OfType<TextBox>().ToArray();
                boxes[0].Text = "Every twenty";
                boxes[1].Text = "Every sixty";
                dialog.Controls.OfType<Button>().Single().PerformClick();
            });
            Assert.Equal(new[] { "Every twenty", "Every twenty", "Every sixty" }, Reminders(3));
            Call("defaultToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { Msg20, Msg20, Msg60 }, Reminders(3));
        }

        [Fact]
        public void LockStopsTheTimerAndUnlockStartsIt()
        {
            Session(SessionSwitchReason.SessionLock);
            Assert.False(TttForm.mTimer.Enabled);
            Session(SessionSwitchReason.SessionUnlock);
            Assert.True(TttForm.mTimer.Enabled);
            // The popup is left open, so the timer is stopped; lock and unlock must still end with
            // it running.
            Tick();
            Session(SessionSwitchReason.SessionLock);
            Assert.False(TttForm.mTimer.Enabled);
            Session(SessionSwitchReason.SessionUnlock);
            Assert.True(TttForm.mTimer.Enabled);
        }

        // One reminder and one lock, then the usage info as the program stored it.
        string CountOneOfEach()
        {
            // The closed popup counts one notification and the lock one screen-off.
            Tick().Close();
            Session(SessionSwitchReason.SessionLock);
            return Properties.Settings.Default.TodaySettings;
        }

        [Fact]
        public void RemindersAndLocksAreCountedShownAndSaved()
        {
            CountOneOfEach();
            Assert.Equal("Times screen turned off: 1", ((Label)Field("msgLbl")).Text);
            // Reload reads the stored settings again, proving the counts were saved and not only
            // held in memory.
            Properties.Settings.Default.Reload();
            string saved = Properties.Settings.Default.TodaySettings;
            Assert.Contains("\"TimesScreenTurnedOff\":1", saved);
            Assert.Contains("\"TimesUserNotified\":1", saved);
        }

        // File > Mail with mailID typed into its input box; returns what message boxes said.
        string[] Mail(string mailID)
        {
            return WithDialogs(() => Call("mailToolStripMenuItem_Click", null, EventArgs.Empty), window =>
            {
                // Only the input window titled "Mail" is filled; other windows are left for later
                // ticks.
                if (window.Text == "Mail")
                {
                    window.Controls.OfType<TextBox>().Single().Text = mailID;
                    window.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                }
            });
        }

        [Fact]
        public void MailSendsTheCountsToTheEnteredAddressOnly()
        {
            // aiosmtpd's Mailbox handler writes each received message as a file under this
            // folder's "new" directory.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var start = new ProcessStartInfo("/usr/bin/python3",
                "-m aiosmtpd -n -l localhost:25 -c aiosmtpd.handlers.Mailbox " + folder) { UseShellExecute = false };
            Process smtp = Process.Start(start);
            try
            {
                // Polls every 100 ms until the server accepts connections; after 100 failed
                // retries the filter lets the next SocketException escape.
                for (int i = 0; ; i++)
                {
                    try { new TcpClient("localhost", 25).Close(); break; }
                    catch (SocketException) when (i < 100) { Thread.Sleep(100); }
                }
                string usage = CountOneOfEach();
                // An unusable address yields a single failure message box.
                Assert.Equal(new[] { "Mail sending failed!" }, Mail("no address"));
                Assert.Empty(Mail("user@example.com"));
                // Single also checks that the failed attempt delivered nothing.
                string mail = File.ReadAllText(Directory.GetFiles(Path.Combine(folder, "new")).Single());
                Assert.Contains("To: user@example.com", mail);
                // The mail body carries the same usage text the settings stored.
                Assert.Contains(usage, mail);
            }
            finally
            {
                // The server is killed even if an assertion fails; the folder is deleted only when
                // the test passes.
                smtp.Kill();
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SuspendStopsTheTimerAndResumeStartsIt()
        {
            Call("SystemEvents_PowerModeChanged", null, new PowerModeChangedEventArgs(PowerModes.Suspend));
            Assert.False(TttForm.mTimer.Enabled);
            Call("SystemEvents_PowerModeChanged", null, new PowerModeChangedEventArgs(PowerModes.Resume));
            Assert.True(TttForm.mTimer.Enabled);
        }

        [Fact]
        public void SecondStartShowsAnErrorAndNoWindow()
        {
            // Mutex ownership belongs to a thread, so a helper thread holds "TTT" and later
            // releases it on that same thread; held makes sure it is owned before Main runs.
            using (var held = new ManualResetEvent(false))
            using (var release = new ManualResetEvent(false))
            {
                var holder = new Thread(() =>
                {
                    using (var mutex = new Mutex(true, "TTT"))
                    {
                        held.Set();
                        release.WaitOne();
                    }
                });
                holder.Start();
                held.WaitOne();
                bool opened = false;
                MethodInfo main = typeof(TttForm).Assembly.GetType("TwentyTwentyTwenty.Program").GetMethod("Main", Private);
                string[] said = WithDialogs(() => main.Invoke(null, null), window =>
                {
                    // A second window would mean the guard failed; it is recorded and exited so
                    // Main's message loop returns.
                    if (window is TttForm second)
                    {
                        opened = true;
                        typeof(TttForm).GetMethod("exitToolStripMenuItem_Click", Private).Invoke(second, new object[] { null, EventArgs.Empty });
                    }
                });
                // Releasing and joining frees the mutex before the test ends, so later starts are
                // not refused.
                release.Set();
                holder.Join();
                Assert.Equal(new[] { "Instance Already Running!" }, said);
                Assert.False(opened);
            }
        }
    }
}
