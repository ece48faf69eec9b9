// What the tests share: the FTP server they serve from (Debian's pyftpdlib on 127.0.0.1 and a free port),
// the program's registry key, working folder and pad folder, and driving the tray menu and its dialogs.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Interlink.ePad.ePadVision;
using Ionic.Zip;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GIMS_client.Tests
{
    /// <summary>
    /// Tests marked with the "GIMS" collection share one FtpServer, which xUnit creates before the
    /// first of them and disposes after the last.
    /// </summary>
    [CollectionDefinition("GIMS")]
    public class GimsCollection : ICollectionFixture<FtpServer>
    {
    }

    public sealed class FtpServer : IDisposable
    {
        /// <summary>
        /// A fresh folder name per run, so the served files never mix with an earlier run's.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "gims-ftp-" + Guid.NewGuid().ToString("N"));
        public readonly string Host;
        private readonly Process server;

        public FtpServer()
        {
            Directory.CreateDirectory(Root);
            // Binding to port 0 lets the OS pick a free port; the listener is stopped again so
            // that pyftpdlib can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Host = "127.0.0.1:" + port;
            // The server logs in user "gims" with password "secret", the same pair Login writes,
            // and serves Root as its top folder.
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                string.Format("-m pyftpdlib -i 127.0.0.1 -p {0} -u gims -P secret -d {1}", port, Root))
                { UseShellExecute = false });
            // Tries to connect up to 100 times, 100 ms apart, so about 10 seconds, before giving
            // up with the exception below.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    // The connection only succeeds once pyftpdlib is listening, which is when the
                    // fixture is ready.
                    new TcpClient("127.0.0.1", port).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("pyftpdlib did not start");
        }

        /// <summary>Holds the server still for the given time, so that a download started now takes at least that long.</summary>
        public void Pause(int seconds)
        {
            // SIGSTOP freezes the whole server process, so open transfers stall as well. The call
            // returns at once; for example, Pause(3) leaves the server frozen for about 3 seconds
            // while the test goes on.
            Process.Start("kill", "-STOP " + server.Id).WaitForExit();
            new Thread(() =>
            {
                Thread.Sleep(seconds * 1000);
                Process.Start("kill", "-CONT " + server.Id).WaitForExit();
            }).Start();
        }

        public void Dispose()
        {
            server.Kill();
            Directory.Delete(Root, true);
        }
    }

    public abstract class Env
    {
        protected static readonly string WorkingDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\GIMS-client";
        protected static readonly string Pad = ePadVision.Folder;
        protected static readonly string[] Days = { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };
        protected readonly FtpServer Ftp;

        protected Env(FtpServer ftp)
        {
            Ftp = ftp;
            // With false as the second argument, a missing key is not an error, so the first test
            // starts the same way as later ones.
            Registry.CurrentUser.DeleteSubKeyTree(MainClient.RegKeystr, false);
            foreach (string dir in new[] { WorkingDir, Pad, Ftp.Root })
            {
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
            }
            // Root was deleted with the other folders above, which empties the shared server
            // between tests; it must exist again before ServeConf or ServeZip write into it.
            Directory.CreateDirectory(Ftp.Root);
        }

        protected void Login(string host = null)
        {
            // Writes the values the client reads at startup, encrypting the password the same way
            // frmLogin's OK button does. Passing a host lets a test point at a server that does
            // not answer.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(MainClient.RegKeystr))
            {
                key.SetValue("UserName", "gims");
                key.SetValue("Password", ProtectedData.Protect(Encoding.UTF8.GetBytes("secret"), null, DataProtectionScope.CurrentUser));
                key.SetValue("HostName", host ?? Ftp.Host);
            }
        }

        protected static object Reg(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(MainClient.RegKeystr))
            {
                // Null when the key has not been created yet.
                return key?.GetValue(name);
            }
        }

        /// <summary>Serves GIMS.conf; days is the list of set day attributes ("Daily", "Sun".."Sat").</summary>
        protected void ServeConf(int hour, int minute, string destination, params string[] days)
        {
            // For example, days = {"Mon"} gives Daily="0" Sun="0" Mon="1" Tue="0" Wed="0" Thu="0"
            // Fri="0" Sat="0".
            string schedule = string.Join(" ", new[] { "Daily" }.Concat(Days)
                .Select(d => string.Format("{0}=\"{1}\"", d, days.Contains(d) ? 1 : 0)));
            File.WriteAllText(Path.Combine(Ftp.Root, "GIMS.conf"), string.Format(
                "<?xml version=\"1.0\"?>\n<GIMS>\n  <Schedule {0} />\n  <Operation Hour=\"{1}\" Minute=\"{2}\" />\n  <Folder Destination=\"{3}\" />\n</GIMS>\n",
                schedule, hour, minute, destination));
        }

        /// <summary>Serves a zip of PNG images of the given sizes; returns the zip's MD5 as hex.</summary>
        protected string ServeZip(string name, params System.Drawing.Size[] sizes)
        {
            string path = Path.Combine(Ftp.Root, name);
            using (ZipFile zip = new ZipFile())
            {
                for (int i = 0; i < sizes.Length; i++)
                {
                    using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(sizes[i].Width, sizes[i].Height))
                    using (MemoryStream png = new MemoryStream())
                    {
                        bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                        // Entries are named image0.png, image1.png and so on, in the order of
                        // sizes.
                        zip.AddEntry("image" + i + ".png", png.ToArray());
                    }
                }
                zip.Save(path);
            }
            using (MD5 md5 = MD5.Create())
            {
                // Hashes the saved zip file, matching the hex form of
                // CDownload.GetCheckSumfromFile so the two can be compared.
                return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(path))).Replace("-", "");
            }
        }

        protected static T Field<T>(object o, string name)
        {
            // Looks only at instance fields declared on the object's own runtime type, so a
            // private field of a base class is not found.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        protected static ToolStripMenuItem Menu(MainClient mc, int n)
        {
            return Field<ToolStripMenuItem>(mc, "toolStripMenuItem" + n);
        }

        /// <summary>Runs act on the next dialog that shows while the test's modal call runs, then returns.</summary>
        protected static void OnDialog(Action<Form> act)
        {
            // A Forms timer ticks on the UI thread, so it keeps firing inside the message loop of
            // a modal ShowDialog or MessageBox that the test has started.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (dialog != null)
                {
                    // Disposed before act runs, so act is applied to one dialog only, even if act
                    // opens another.
                    timer.Dispose();
                    act(dialog);
                }
            };
            timer.Start();
        }

        protected static T Control<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too; Single throws unless exactly one control has that
            // name.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>The text of a message box (Mono's MessageBoxForm keeps it in msgbox_text).</summary>
        protected static string MessageText(Form box)
        {
            return Field<string>(box, "msgbox_text");
        }

        protected static void Press(Form form, string buttonText)
        {
            // Only direct children of the form are searched, matched by caption or by control
            // name.
            form.Controls.OfType<Button>().Single(b => b.Text == buttonText || b.Name == buttonText).PerformClick();
        }

        protected static void PumpUntil(Func<bool> done, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // Returns when done holds or the time runs out, without saying which; callers check
            // the state themselves.
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        protected static string[] LogLines()
        {
            // The same file GIMSEventLog writes; ReadAllLines throws if nothing has been logged
            // yet.
            return File.ReadAllLines(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GIMS-client.log"));
        }
    }
}
