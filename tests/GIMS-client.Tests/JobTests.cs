/*
 * Exercises the GIMS client end to end with xUnit: every class here joins the "GIMS" collection
 * and passes its FtpServer fixture to the Env base, so the tests share one server, registry area
 * and pad folder and run one after another. A typical test stores login data, serves a
 * configuration file and image zips from the FTP root, builds a MainClient and calls init, then
 * clicks menu items by index. Any modal dialog is answered by a handler registered through
 * OnDialog before the click that opens it. Results are read back through Reg, from files under Pad
 * and the working directory, and from the log lines.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace GIMS_client.Tests
{
    [Collection("GIMS")]
    public class StartTests : Env
    {
        public StartTests(FtpServer ftp) : base(ftp)
        {
        }

        [Fact]
        public void InitDownloadsConfigurationIntoRegistry()
        {
            Login();
            ServeConf(7, 45, @"D:\pad", "Mon", "Fri");
            using (MainClient mc = new MainClient())
            {
                Assert.True(mc.init());
            }
            // Only Mon and Fri were served, so those two flags read 1 while Daily and the other
            // days read 0; hour, minute and folder come back exactly as passed to ServeConf.
            Assert.Equal(new object[] { 0, 0, 1, 0, 0, 0, 1, 0, 7, 45, @"D:\pad" },
                new[] { "Daily", "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Hour", "Minute", "DestFolder" }.Select(Reg));
        }

        [Fact]
        public void AboutShowsProductAndVersion()
        {
            Login();
            ServeConf(7, 45, "x", "Daily");
            using (MainClient mc = new MainClient())
            {
                mc.init();
                string text = null;
                // The handler is set before the click because the click opens the box and returns
                // only after the handler has read the text and pressed OK.
                OnDialog(box => { text = MessageText(box); Press(box, "OK"); });
                Menu(mc, 6).PerformClick();
                Assert.Equal("GIMS-client: assembly version 1.0.0.0", text);
            }
        }

        [Fact]
        public void ExitAsksFirstAndLogsOnOk()
        {
            Login();
            ServeConf(7, 45, "x", "Daily");
            using (MainClient mc = new MainClient())
            {
                mc.init();
                // Cancel must leave the log unchanged, so its last line still lacks the exit
                // message; only the OK run below writes it.
                OnDialog(box => Press(box, "Cancel"));
                Menu(mc, 7).PerformClick();
                Assert.DoesNotContain("program exit", LogLines().Last());

                OnDialog(box => Press(box, "OK"));
                Menu(mc, 7).PerformClick();
                // The expected text ends in a space, and EndsWith compares it exactly.
                Assert.EndsWith("GIMS-client: program exit from user command ", LogLines().Last());
            }
            // Mono's Application.Exit leaves a quit message that would end the next test's dialog: take it now.
            Application.DoEvents();
        }

        [Fact]
        public void FirstStartAsksForLoginAndDownloads()
        {
            // Login is not called here, so the client has no stored user and opens the login
            // dialog; the handler points it at the test server so the configuration download can
            // succeed.
            ServeConf(9, 5, "x", "Daily");
            OnDialog(login =>
            {
                Control<TextBox>(login, "txtUserName").Text = "gims";
                Control<TextBox>(login, "txtPassword").Text = "secret";
                Control<TextBox>(login, "txtHostName").Text = Ftp.Host;
                Press(login, "btnOK");
            });
            using (MainClient mc = new MainClient())
            {
                Assert.True(mc.init());
            }
            Assert.Equal(new object[] { "gims", Ftp.Host, 9, 5 }, new[] { "UserName", "HostName", "Hour", "Minute" }.Select(Reg));
            // The password is only checked to be stored as a byte array and is never compared with
            // the typed text.
            Assert.IsType<byte[]>(Reg("Password"));
        }

        [Fact]
        public void FirstStartCancelledEndsWithoutWritingAndFreesTheInstance()
        {
            OnDialog(login =>
            {
                Control<TextBox>(login, "txtUserName").Text = "gims";
                Press(login, "btnCancel");
            });
            // Main is private and static, so it is called through reflection with "restart" as its
            // argument; cancelling the login ends it before anything is written.
            typeof(MainClient).Assembly.GetType("GIMS_client.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new[] { "restart" } });
            Assert.Null(Reg("UserName"));
            bool free = false;
            // The mutex is probed on a new thread because Main ran on this thread, and a mutex
            // still held here could be taken again by the same thread even if it were never
            // released.
            Thread next = new Thread(() =>
            {
                using (Mutex m = new Mutex(false, "gimsclient"))
                {
                    // A zero timeout makes WaitOne return at once; a true result is released
                    // straight away so later tests can take the mutex.
                    free = m.WaitOne(0);
                    if (free)
                    {
                        m.ReleaseMutex();
                    }
                }
            });
            next.Start();
            next.Join();
            Assert.True(free);
        }

        [Fact]
        public void NewFtpServerInfoIsReadBack()
        {
            Login();
            ServeConf(7, 45, "x", "Daily");
            using (MainClient mc = new MainClient())
            {
                mc.init();
                string shown = null;
                OnDialog(login =>
                {
                    shown = Control<TextBox>(login, "txtHostName").Text;
                    Control<TextBox>(login, "txtHostName").Text = "localhost:21";
                    Press(login, "btnOK");
                });
                // The login dialog opened from item 4 must show the host in use before it is
                // replaced, and the private objFtp field is read to see the new host applied.
                Menu(mc, 4).PerformClick();
                Assert.Equal(Ftp.Host, shown);
                Assert.Equal("localhost:21", Field<WinFTP.Library.FTPclient>(mc, "objFtp").Hostname);
            }
        }
    }

    [Collection("GIMS")]
    public class DownloadTests : Env
    {
        public DownloadTests(FtpServer ftp) : base(ftp)
        {
        }

        /// <summary>
        /// Waits until the clicked item reports Enabled again, with a limit of 20 in the same unit
        /// as the seconds-based limit in the daily timer test.
        /// </summary>
        private static void ClickAndWait(MainClient mc, int n)
        {
            Menu(mc, n).PerformClick();
            PumpUntil(() => Menu(mc, n).Enabled, 20);
        }

        [Fact]
        public void ConfigurationMenuStoresNewValues()
        {
            Login();
            ServeConf(7, 45, "x", "Daily");
            using (MainClient mc = new MainClient())
            {
                mc.init();
                // The server configuration changes after init, so the values checked below can
                // only come from item 8 downloading it again.
                ServeConf(22, 10, "y", "Sat");
                Menu(mc, 8).PerformClick();
            }
            Assert.Equal(new object[] { 0, 1, 22, 10, "y" }, new[] { "Daily", "Sat", "Hour", "Minute", "DestFolder" }.Select(Reg));
        }

        [Fact]
        public void ScreenSaverImagesReachThePadOnceAndOnlyWhenServed()
        {
            Login();
            ServeConf(7, 45, "x", "Daily");
            // ServeZip's return value is expected to turn up later as the stored SSFile value; two
            // images are served, so the pad should get 0.img and 1.img.
            string sum = ServeZip("GIMS_ScreenSaver.zip", new Size(40, 30), new Size(50, 20));
            string screenSaver = Path.Combine(Pad, "ScreenSaver");
            using (MainClient mc = new MainClient())
            {
                mc.init();
                Ftp.Pause(4);
                ClickAndWait(mc, 1);
                Assert.Equal(new[] { "0.img", "1.img" }, Directory.GetFiles(screenSaver).Select(Path.GetFileName).OrderBy(f => f));
                Assert.Equal(sum, Reg("SSFile"));

                // With the pad removed and the zip unchanged, a second download is skipped on
                // equal checksums, so the folder must not come back.
                Directory.Delete(Pad, true);
                ClickAndWait(mc, 1);
                Assert.False(Directory.Exists(Pad));
                Assert.Contains(LogLines(), l => l.EndsWith("checksums of the current and previous downloaded image files are identical"));

                // Once the zip is gone the download reports False and still leaves the pad absent.
                File.Delete(Path.Combine(Ftp.Root, "GIMS_ScreenSaver.zip"));
                ClickAndWait(mc, 1);
                Assert.False(Directory.Exists(Pad));
                Assert.EndsWith("download screen saver return False", LogLines().Last());
            }
        }

        [Fact]
        public void BackgroundImageIsClippedToThePad()
        {
            Login();
            ServeConf(7, 45, "x", "Daily");
            string sum = ServeZip("GIMS_BackGround.zip", new Size(600, 300));
            using (MainClient mc = new MainClient())
            {
                mc.init();
                ClickAndWait(mc, 2);
            }
            // A 600 by 300 image is recorded as 0,0,480,272: the width is cut from 600 to 480 and
            // the height from 300 to 272.
            Assert.Equal("0,0,480,272", File.ReadAllText(Path.Combine(Pad, "Background.txt")));
            Assert.Equal(sum, Reg("BgFile"));
        }
    }

    [Collection("GIMS")]
    public class ScheduleTests : Env
    {
        public ScheduleTests(FtpServer ftp) : base(ftp)
        {
        }

        [Fact]
        public void NewDownloadTimeIsWrittenAndStoredEvenWhenNoTimerRanAtStart()
        {
            Login();
            ServeConf(7, 45, "x", "Daily");
            using (MainClient first = new MainClient())
            {
                first.init();
            }
            // Deleting the served configuration makes the second client start from what the first
            // one stored.
            File.Delete(Path.Combine(Ftp.Root, "GIMS.conf"));
            using (MainClient mc = new MainClient())
            {
                mc.init();
                bool shownDaily = false;
                // Each call registers a handler that makes the same edits and then presses the
                // given button; shownDaily is overwritten each time the dialog is shown.
                Action<string> editAndPress = button => OnDialog(dlg =>
                {
                    shownDaily = Control<CheckBox>(dlg, "chkDaily").Checked;
                    Control<CheckBox>(dlg, "chkDaily").Checked = false;
                    Control<CheckBox>(dlg, "chkTue").Checked = true;
                    Control<NumericUpDown>(dlg, "numHour").Value = 23;
                    Control<NumericUpDown>(dlg, "numMinute").Value = 59;
                    Press(dlg, button);
                });
                editAndPress("btnCancel");
                Menu(mc, 3).PerformClick();
                // After Cancel the first client's values remain: Daily 1, Tue 0, 7:45.
                Assert.Equal(new object[] { 1, 0, 7, 45 }, new[] { "Daily", "Tue", "Hour", "Minute" }.Select(Reg));

                editAndPress("btnOK");
                Menu(mc, 3).PerformClick();
                Assert.True(shownDaily);
            }
            Assert.Equal(new object[] { 0, 1, 23, 59 }, new[] { "Daily", "Tue", "Hour", "Minute" }.Select(Reg));
            XElement conf = XDocument.Load(WorkingDir + "\\GIMS.conf").Root;
            Assert.Equal(new[] { "0", "1", "23", "59", "x" }, new[] {
                conf.Element("Schedule").Attribute("Daily").Value, conf.Element("Schedule").Attribute("Tue").Value,
                conf.Element("Operation").Attribute("Hour").Value, conf.Element("Operation").Attribute("Minute").Value,
                conf.Element("Folder").Attribute("Destination").Value });
            // The event message is the second-to-last log line, not the last.
            Assert.EndsWith("GIMS-client: set up daily event at 23:59", LogLines()[LogLines().Length - 2]);
        }

        [Fact]
        public void DailyTimerDownloadsBothImageSetsOnASetDayAtTheLastTimeGiven()
        {
            // The target lies 15 to 75 seconds ahead once truncated to the minute, e.g. 10:00:30
            // plus 75 seconds is 10:01:45, cut to 10:01:00.
            DateTime at = DateTime.Now.AddSeconds(75);
            at = at.Date.AddHours(at.Hour).AddMinutes(at.Minute);
            Login();
            ServeConf(at.Hour, at.Minute, "x", Days[(int)at.DayOfWeek]);
            ServeZip("GIMS_ScreenSaver.zip", new Size(40, 30));
            ServeZip("GIMS_BackGround.zip", new Size(40, 30));
            using (MainClient mc = new MainClient())
            {
                mc.init();
                // The time moves one minute later, and the day name is taken again in case that
                // minute falls after midnight; the check after the wait proves the later time was
                // used.
                at = at.AddMinutes(1);
                ServeConf(at.Hour, at.Minute, "x", Days[(int)at.DayOfWeek]);
                Menu(mc, 8).PerformClick();
                // The wait limit is the seconds left until the new time plus 20.
                PumpUntil(() => File.Exists(Path.Combine(Pad, "Background.img")), (int)(at - DateTime.Now).TotalSeconds + 20);
                Assert.True(DateTime.Now >= at);
            }
            Assert.True(File.Exists(Path.Combine(Pad, "ScreenSaver", "0.img")));
            Assert.True(File.Exists(Path.Combine(Pad, "Background.img")));
        }

        [Fact]
        public void TimerEventDownloadsOnlyWhenDailyOrTodayIsSet()
        {
            // Tomorrow's name is taken, with (6 + 1) % 7 = 0 wrapping Saturday to the first entry,
            // so today is not set.
            string otherDay = Days[((int)DateTime.Now.DayOfWeek + 1) % 7];
            Login();
            ServeConf(7, 45, "x", otherDay);
            ServeZip("GIMS_ScreenSaver.zip", new Size(40, 30));
            using (MainClient mc = new MainClient())
            {
                mc.init();
                // The private timer handler is invoked directly with a null sender and the current
                // time, so no real timer has to fire.
                Action fire = () => typeof(MainClient).GetMethod("TimeEvent_Handler", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(mc, new object[] { null, new Schedule.ScheduledEventArgs(DateTime.Now) });
                fire();
                Assert.False(Directory.Exists(Pad));

                // Adding Daily and reloading through item 8 makes the same call download.
                ServeConf(7, 45, "x", "Daily", otherDay);
                Menu(mc, 8).PerformClick();
                fire();
                Assert.True(File.Exists(Path.Combine(Pad, "ScreenSaver", "0.img")));
            }
        }
    }

    [Collection("GIMS")]
    public class HistoryTests : Env
    {
        public HistoryTests(FtpServer ftp) : base(ftp)
        {
        }

        [Fact]
        public void HistoryListsTheLogNewestSelected()
        {
            Login();
            ServeConf(7, 45, "x", "Daily");
            using (MainClient mc = new MainClient())
            {
                mc.init();
                string[] items = null;
                int selected = -1;
                // The handler reads the list and its selection, then closes the dialog so the
                // click can return.
                OnDialog(dlg =>
                {
                    ListBox list = Control<ListBox>(dlg, "listBox1");
                    items = list.Items.Cast<string>().ToArray();
                    selected = list.SelectedIndex;
                    dlg.Close();
                });
                Menu(mc, 5).PerformClick();
                Assert.Equal(LogLines(), items);
                Assert.Equal(items.Length - 1, selected);
                // The last six entries follow the init sequence; Substring skips the 13 characters
                // of "GIMS-client: " to leave each message.
                Assert.Equal(new[] { "start", "write user info into registry", "start downloading client configuration file... ",
                    "download client configuration file True", "add daily event 7:45", "start timer " },
                    items.Skip(items.Length - 6).Select(l => l.Substring(l.IndexOf("GIMS-client: ") + 13)));
            }
        }
    }
}
