/*
 * Runs a tray-icon client that fetches a schedule configuration and two zip archives of images
 * over FTP, then loads the images onto a signature pad. init reads the saved credentials from the
 * current user's registry key, showing a login form first if there are none. It then downloads
 * GIMS.conf, parses it into actdays, acthour, actminute and destfolder, mirrors those values into
 * the registry and starts a daily ScheduleTimer. Every timer tick and every image menu click goes
 * through DoDownloadFile. That method downloads an archive, compares its checksum with the one
 * saved in the registry, and only when they differ unzips the archive and pushes its files to the
 * device. The static count keeps a second DoDownloadFile from starting while one is running, and
 * the single dwEvent reports when each download finishes.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using WinFTP.Library;
using System.Xml;
using Ionic.Zip;
using Interlink.ePad.ePadVision;
using Microsoft.Win32;
using System.Diagnostics;
using Schedule;
using System.Collections.Generic;
using System.Security.AccessControl;

namespace GIMS_client
{
    public partial class MainClient : Form
    {
        
        /// <summary>
        /// Auto-reset event passed to every CDownload built here. Each Download* method blocks on
        /// it and then checks download.Completed, and because it resets itself the same event can
        /// serve the next download.
        /// </summary>
        private AutoResetEvent dwEvent  = new AutoResetEvent(false);
        /// <summary>
        /// Static lock object that serialises the changes setCount and releaseCount make to the
        /// static count.
        /// </summary>
        private static object singlelock = new object();
        /// <summary>
        /// Index 0 is the Daily flag and indices 1 to 7 are Sunday through Saturday, matching the n
        /// that TimeEvent_Handler picks. That is why the array has 8 slots.
        /// </summary>
        private bool[] actdays = new bool[8];
        /// <summary>
        /// Busy counter shared by all instances. A value of 0 means no DoDownloadFile is running.
        /// </summary>
        private static int count = 0;
        readonly EventQueue TimerQ = new EventQueue();
        /// <summary>
        /// The same file name is used on the FTP server's current directory and in the local
        /// working folder.
        /// </summary>
        readonly string configName = "GIMS.conf";
        /// <summary>
        /// Set by GetWorkingFolder and read by the configuration menu handler to find the
        /// downloaded config file.
        /// </summary>
        string strWorkingDir = "";
        GIMSEventLog log=new  GIMSEventLog();
        /// <summary>
        /// Records the time of the last timer tick that actually ran downloads.
        /// </summary>
        private DateTime lastEventTime = DateTime.MinValue;

        /// <summary>
        /// Builds the designer controls, which makes the tray icon visible, and reads the running
        /// assembly's file version info for the About box.
        /// </summary>
        public MainClient()
        {   
            
            InitializeComponent();
            asm = Assembly.GetExecutingAssembly();

            fvi = FileVersionInfo.GetVersionInfo(asm.Location);
        }

        /// <summary>
        /// Returns false only when the login dialog had to be shown and was not confirmed with OK.
        /// A failed config download still returns true but leaves TickTimer unset, so no scheduled
        /// downloads happen until menu item 3 or 8 sets up a timer.
        /// </summary>
        public bool init()
        {
            bool ret = true;
            DialogResult dr = DialogResult.OK;
            log.writelog("GIMS-client: start");

            // A read-only open only tests whether credentials were saved before. The key is closed
            // straight away and opened again below.
            regkey = Registry.CurrentUser.OpenSubKey(RegKeystr);
            if (null == regkey)
            {
                // First start: the key is read again after this dialog, so only the dialog's OK
                // lets start-up continue.
                frmLogin fm = new frmLogin();
                dr = fm.ShowDialog();
            }
            else
            {
                regkey.Close();
            }
            // Also reached with the default OK when the key already existed and no dialog was
            // shown.
            if (dr == DialogResult.OK)
            { 
                regkey = Registry.CurrentUser.OpenSubKey(RegKeystr);
                if (null != regkey)
                {
                    this.txtUserName = (string)regkey.GetValue("UserName");
                    this.txtPassword = frmLogin.StoredPassword(regkey);
                    this.txtHostName = (string)regkey.GetValue("HostName");
                    regkey.Close();
                    log.writelog("GIMS-client: write user info into registry");

                }
                else
                {
                    // Execution goes on anyway and builds the FTP client from whatever the
                    // credential fields already hold, which is null on first start.
                    log.writelog("GIMS-client: failed to open registry key");
                }

                objFtp = new FTPclient(this.txtHostName, this.txtUserName, this.txtPassword);
                // The config file and both image archives are looked up relative to this
                // directory, which the Download* methods pass to CDownload.
                objFtp.CurrentDirectory = "/";

                log.writelog("GIMS-client: start downloading client configuration file... ");
                // Runs synchronously on the calling thread and blocks until dwEvent is signalled.
                bool downConfig = DownloadConfigFile();
                log.writelog("GIMS-client: download client configuration file "+ Convert.ToString(downConfig) );

                if (downConfig==true)
                {
                    TickTimer = new ScheduleTimer();
                    // No zero padding is applied, so hour 7 and minute 5 give "7:5".
                    string timestr = string.Format("{0}:{1}", this.acthour, this.actminute);
                    TickTimer.Elapsed += TimeEvent_Handler;
                    // A single "Daily" ScheduledTime is registered, and its Elapsed events go to
                    // TimeEvent_Handler.
                    TickTimer.AddEvent(new ScheduledTime("Daily", timestr));
                    log.writelog("GIMS-client: add daily event " + timestr);
                    TickTimer.Start();
                    log.writelog("GIMS-client: start timer ");
                }

            }
            else
            {
                log.writelog("GIMS-client: login dialog closed, app failed to initialize");
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Like the other menu handlers, this one disables its item while it works, and the Enabled
        /// check at the top ignores any click that arrives before the item is enabled again.
        /// </summary>
        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            if (toolStripMenuItem6.Enabled == true )
            {
                toolStripMenuItem6.Enabled = false;
                string strmsg = string.Format("{0}: assembly version {1}", fvi.ProductName, asm.GetName().Version.ToString());                
                MessageBox.Show(strmsg, fvi.ProductName, MessageBoxButtons.OK);
                toolStripMenuItem6.Enabled = true;
            }
        }

        /// <summary>
        /// Closing the never-shown form does not end the formless message loop started in
        /// Program.Main, so Application.Exit is called as well. On Cancel the item is simply
        /// enabled again.
        /// </summary>
        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {
            if (toolStripMenuItem7.Enabled == true ) 
            {
                toolStripMenuItem7.Enabled = false;
                string strmsg = string.Format("{0}: will close, press OK to exit", fvi.ProductName);
                DialogResult dr = MessageBox.Show(strmsg, fvi.ProductName, MessageBoxButtons.OKCancel);
                if (dr == DialogResult.OK)
                {
                    log.writelog("GIMS-client: program exit from user command ");
                    this.Close();
                    Application.Exit();
                }
                toolStripMenuItem7.Enabled = true ;
            }
        }

        /// <summary>
        /// Returns the per-user application data folder with "\GIMS-client" appended and caches
        /// that path in strWorkingDir. The access rule is added only when the folder is newly
        /// created; an existing folder keeps its current ACL.
        /// </summary>
        private string GetWorkingFolder()
        {
            strWorkingDir = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            strWorkingDir += "\\GIMS-client";

            if (!Directory.Exists(strWorkingDir))
            {
                DirectoryInfo di = Directory.CreateDirectory(strWorkingDir);
                try
                {
                    DirectorySecurity acl = di.GetAccessControl();

                    string usern = System.Environment.UserName;

                    // Grants the current user name read, write, append, attribute,
                    // extended-attribute and read-permission rights as an allow rule.
                    FileSystemAccessRule rule = new FileSystemAccessRule(usern
                        , FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData | FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes | FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes | FileSystemRights.ReadPermissions , AccessControlType.Allow);

                    acl.AddAccessRule(rule);
                    di.SetAccessControl(acl);
                }
                catch (PlatformNotSupportedException)
                {
                    // Mono has no Windows ACLs; the folder keeps the owner's permissions there.
                }

            }

            return strWorkingDir;
        }

        /// <summary>
        /// Reads every element and its attributes. On Schedule, the attributes Daily and Sun to Sat
        /// set their actdays entry to true only when the value is exactly "1". On Operation, Hour
        /// and Minute are converted with Convert.ToInt32, so a non-numeric value throws to the
        /// caller. On Folder, Destination sets destfolder. Other elements and attributes are
        /// ignored, and any attribute that is absent leaves its earlier value in place.
        /// </summary>
        private void ParseConfigFile(string source)
        {
            XmlTextReader reader = new XmlTextReader(source);  
            // With a null XmlResolver the reader resolves no external entities or DTD references.
            reader.XmlResolver = null;
            while (reader.Read()) 
            {  
                if (reader.NodeType == XmlNodeType.Element) 
                {
                    string elname = reader.Name;  
                    while (reader.MoveToNextAttribute()) 
                    {
                        if (elname == "Schedule")
                        {
                            if (reader.Name == "Daily")
                            {
                                // For example, Daily="0" and Wed="1" leave actdays[0] false and
                                // actdays[4] true.
                                actdays[0] = (reader.Value == "1") ? true : false ;
                            }
                            else if (reader.Name == "Sun")
                            {
                                actdays[1] = (reader.Value == "1") ? true : false;

                            }
                            else if (reader.Name == "Mon")
                            {
                                actdays[2] = (reader.Value == "1") ? true : false;
                            }
                            else if (reader.Name == "Tue")
                            {
                                actdays[3] = (reader.Value == "1") ? true : false;
                            }
                            else if (reader.Name == "Wed")
                            {
                                actdays[4] = (reader.Value == "1") ? true : false;
                            }
                            else if (reader.Name == "Thu")
                            {
                                actdays[5] = (reader.Value == "1") ? true : false;
                            }
                            else if (reader.Name == "Fri")
                            {
                                actdays[6] = (reader.Value == "1") ? true : false;
                            }
                            else if (reader.Name == "Sat")
                            {
                                actdays[7] = (reader.Value == "1") ? true : false;
                            }
                        }
                        else if (elname == "Operation")
                        {
                            if (reader.Name == "Hour")
                            {
                                acthour = Convert.ToInt32(reader.Value);

                            }
                            else if (reader.Name == "Minute")
                            {
                                actminute = Convert.ToInt32(reader.Value);
                            }
                        }
                        else if (elname == "Folder")
                        {
                            if (reader.Name == "Destination")
                            {
                                destfolder = reader.Value;
                            }
                        }
                            
                    }
                    // Moves the reader from the last attribute back to its element so the next
                    // Read continues with the element's content.
                    reader.MoveToElement();

                }
            }  
            reader.Close();
        }



        /// <summary>
        /// Downloads GIMS.conf into the working folder and, on success, parses it and writes the
        /// day flags, hour, minute and destination folder to the registry, creating the key if it
        /// is absent. A registry error is only logged, and the method still returns true because
        /// ret reflects only the download.
        /// </summary>
        private bool DownloadConfigFile()
        {
            String targetFileName = this.configName;
            String strLocalPath = GetWorkingFolder();
            string msg = string.Format("now ftp user {0} and hostname {1}...",objFtp.Username, objFtp.Hostname );
            Debug.WriteLine(msg);

            // The remote directory comes from objFtp.CurrentDirectory, so this depends on init or
            // another caller having created objFtp first.
            CDownload download = new CDownload(targetFileName, objFtp.CurrentDirectory, strLocalPath + "\\" + targetFileName, objFtp, this.dwEvent);
                
            // WaitOne has no timeout, so the calling thread blocks until the download signals.
            // Success also requires download.Completed to be true.
            bool ret = dwEvent.WaitOne() && download.Completed;
            if (!ret )
            {
                string logmsg = string.Format("download {0} failed", targetFileName);
                Debug.WriteLine(logmsg);
            }
            else
            {
                string logmsg = string.Format("download {0} completed", targetFileName);
                Debug.WriteLine(logmsg);
                // The parse sits outside the try block below, so a malformed file throws out of
                // this method.
                ParseConfigFile(strLocalPath + "\\" + targetFileName);

                try
                {

                    // The key is opened writable, and CreateSubKey is used only when it does not
                    // exist yet.
                    if (null == (regkey = Registry.CurrentUser.OpenSubKey(RegKeystr, true)))
                    {
                        regkey = Registry.CurrentUser.CreateSubKey(RegKeystr);

                    }
                    regkey.SetValue("Daily", actdays[0] == true ? 1 : 0);
                    regkey.SetValue("Sun", actdays[1] == true ? 1 : 0);
                    regkey.SetValue("Mon", actdays[2] == true ? 1 : 0);
                    regkey.SetValue("Tue", actdays[3] == true ? 1 : 0);
                    regkey.SetValue("Wed", actdays[4] == true ? 1 : 0);
                    regkey.SetValue("Thu", actdays[5] == true ? 1 : 0);
                    regkey.SetValue("Fri", actdays[6] == true ? 1 : 0);
                    regkey.SetValue("Sat", actdays[7] == true ? 1 : 0);
                    regkey.SetValue("Hour", acthour);
                    regkey.SetValue("Minute", actminute);
                    regkey.SetValue("DestFolder", destfolder);
                    regkey.Close();
                }
                catch (Exception e)
                {
                    log.writelog( "GIMS-client: download client configuration file, got error " + e.Message);
                }
                  
 
                          
            }
            return ret ;
        }


        /// <summary>
        /// Downloads GIMS_ScreenSaver.zip from the FTP current directory into the working folder.
        /// destfile is set before the download starts, so the caller gets the path whether or not
        /// the download succeeds.
        /// </summary>
        private bool DownloadSSFile(ref string destfile)
        {
            String targetFileName = "GIMS_ScreenSaver.zip";
            String strLocalPath = GetWorkingFolder();
            destfile = strLocalPath + "\\" + targetFileName;
            CDownload download = new CDownload(targetFileName, objFtp.CurrentDirectory, destfile, objFtp , this.dwEvent);
            bool ret = this.dwEvent.WaitOne() && download.Completed;
            if (!ret)
            {
                string logmsg = string.Format("download {0} failed", targetFileName);
                Debug.WriteLine(logmsg);
            }
            else
            {
                string logmsg = string.Format("download {0} completed", targetFileName);
                Debug.WriteLine(logmsg);

            }

            return ret;
        }

        /// <summary>
        /// Background counterpart of DownloadSSFile, fetching GIMS_BackGround.zip the same way.
        /// </summary>
        private bool DownloadBgFile(ref string destfile)
        {
           String targetFileName = "GIMS_BackGround.zip";
           String strLocalPath = GetWorkingFolder();

           destfile = strLocalPath + "\\" + targetFileName;
           CDownload download = new CDownload(targetFileName, objFtp.CurrentDirectory, destfile, objFtp, this.dwEvent);
           
           bool ret = dwEvent.WaitOne() && download.Completed;
           if (!ret)
           { 
               string logmsg = string.Format("download {0} failed", targetFileName);
               Debug.WriteLine(logmsg);
           }
           else
           { 
               string logmsg = string.Format("download {0} completed", targetFileName);
               Debug.WriteLine(logmsg);
           }
           return ret;
        }

        /// <summary>
        /// Shows the login form again. On OK it rereads the credentials and replaces objFtp, so
        /// later downloads use the new server. If the key cannot be opened, objFtp keeps the old
        /// credentials.
        /// </summary>
        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            frmLogin fm = new frmLogin();
            if (toolStripMenuItem4.Enabled == true) 
            {
                toolStripMenuItem4.Enabled = false;

                DialogResult dr = fm.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    if (null != (regkey = Registry.CurrentUser.OpenSubKey(RegKeystr)))
                    {
                        this.txtUserName = (string)regkey.GetValue("UserName");
                        this.txtPassword = frmLogin.StoredPassword(regkey);
                        this.txtHostName = (string)regkey.GetValue("HostName");
                        regkey.Close();
                        log.writelog("GIMS-client: login info been changed ");

                        objFtp = new FTPclient(this.txtHostName, this.txtUserName, this.txtPassword);
                    }

                }
                toolStripMenuItem4.Enabled = true ;
            }
        }

        /// <summary>
        /// Starts the screen saver download on a BackgroundWorker. The item stays disabled until
        /// ss_workdone runs.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            log.writelog("GIMS-client: download screen saver selected ");
            if (toolStripMenuItem1.Enabled == true ) 
            { 
                toolStripMenuItem1.Enabled = false;
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(bw_dowork);
               	bw.ProgressChanged += new ProgressChangedEventHandler(ss_prgrpt);
                bw.WorkerReportsProgress = true;
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ss_workdone);

                List<object> args = new List<object>();
                // Category 2 selects the screen saver path in DoDownloadFile. The worker is passed
                // as well so DoDownloadFile can call ReportProgress on it.
                args.Add(2);
                args.Add(bw);
                bw.RunWorkerAsync(args);
            }
        }

        /// <summary>
        /// Shared DoWork handler for both download items. vals[0] is the category (1 for
        /// background, anything else for screen saver) and vals[1] is the worker. The bool result
        /// reaches the completion handler as e.Result.
        /// </summary>
        private void bw_dowork(object sender, DoWorkEventArgs e)
        {
            List<object> vals = e.Argument as List<object>;
            int cat = (int)vals[0];
            BackgroundWorker bw2;
   			
            bw2 = (BackgroundWorker)vals[1];
			e.Result =DoDownloadFile(cat,bw2);
            
        }

        /// <summary>
        /// Appends the percentage to the caption DoDownloadFile saved. For example, 30 turns the
        /// caption into "Download and Install Screen Saver images now...30%".
        /// </summary>
        private void ss_prgrpt(object sender, ProgressChangedEventArgs e)
        {
            int i = e.ProgressPercentage;
            Debug.WriteLine("ss: got pcnt "+ i);

            string stxt = this.origtext + "..." + i.ToString()+ "%" ;
            this.toolStripMenuItem1.Text = stxt ;
        }

        /// <summary>
        /// Restores the saved caption and enables the item again, which ends the disabled state
        /// begun in toolStripMenuItem1_Click.
        /// </summary>
        private void ss_workdone(object sender, RunWorkerCompletedEventArgs e)
        {
            bool i = (bool)e.Result;
            log.writelog("GIMS-client: download screen saver return " + Convert.ToString(i) );
            this.toolStripMenuItem1.Text = origtext;
            this.toolStripMenuItem1.Enabled = true;
        }

        /// <summary>
        /// Background counterpart of ss_prgrpt, updating toolStripMenuItem2's caption.
        /// </summary>
        private void bg_prgrpt(object sender, ProgressChangedEventArgs e)
        {
            int i = e.ProgressPercentage;
            
               
            string stxt = this.origtext+ "..." + i.ToString()+ "%" ;

            this.toolStripMenuItem2.Text = stxt;
            Debug.WriteLine("bg_progress: got pcnt "+ i);
        }

        /// <summary>
        /// Background counterpart of ss_workdone.
        /// </summary>
        private void bg_workdone(object sender, RunWorkerCompletedEventArgs e)
        {
            bool i = (bool)e.Result;
            log.writelog("GIMS-client: download background image return " + Convert.ToString(i));
            this.toolStripMenuItem2.Text = this.origtext;
            this.toolStripMenuItem2.Enabled = true;
        }

        /// <summary>
        /// Background counterpart of toolStripMenuItem1_Click: it passes category 1 and wires up
        /// the bg_ progress and completion handlers.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            if (toolStripMenuItem2.Enabled == true ) 
            {
                toolStripMenuItem2.Enabled = false;
                log.writelog("GIMS-client: download background image selected ");

                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(bw_dowork);
                bw.ProgressChanged += new ProgressChangedEventHandler(bg_prgrpt);
                bw.WorkerReportsProgress = true;
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bg_workdone);

                List<object> args = new List<object>();
                args.Add(1);
                args.Add(bw);
                bw.RunWorkerAsync(args);
            }
        }


        /// <summary>
        /// Deletes the target folder's top-level files, clearing read-only flags first so Delete
        /// does not fail on them, and leaves subfolders alone. It then extracts the archive into
        /// the folder, overwriting files without asking. It returns true on every path that does
        /// not throw, so callers only learn of failures through exceptions.
        /// </summary>
        public bool UnZipFile(string source, string targetdir)
        {
            String destination = targetdir;

            if (System.IO.Directory.Exists(targetdir ))
            {
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(targetdir);
                FileInfo[] finfo = di.GetFiles();
                for (int i = 0; i < finfo.Length; i++)
                {
                    finfo[i].IsReadOnly = false;
                    finfo[i].Delete();
                }
            }


            // root ends with a separator so a sibling folder such as "BackGround2" cannot pass the
            // StartsWith test for "BackGround".
            string root = Path.GetFullPath(destination);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }

            using (ZipFile zip1 = ZipFile.Read(source))
            {
                foreach (ZipEntry entry in zip1)
                {
                    // An entry such as "..\x.png" resolves outside root and is skipped instead of
                    // being extracted.
                    string entryPath = Path.GetFullPath(Path.Combine(root, entry.FileName));
                    if (!entryPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    entry.Extract(destination, ExtractExistingFileAction.OverwriteSilently);
                }
            }

            return true;
        }

        /// <summary>
        /// Opens device 0. For each file in the folder it reads all the bytes, decodes them as a
        /// Bitmap only to measure the size, and sends the raw bytes with a pixel range that starts
        /// at the origin. Any exception stops the loop, logs the file being processed and returns
        /// false, and the device is closed either way. If no device is present, it logs the problem
        /// and returns false.
        /// </summary>
        private bool ImplementImage(String path, BackgroundWorker current)
        {
            bool ret = true;
            byte[] buffer = null;
            string filefail = "";

            ePadInstance = new ePadVision();

            if (ePadInstance.DeviceCount > 0)
            {
                ePadInstance.Open(0);

                try
                {
                    filefail = "";
                    int i = 40;
                    foreach (string file in Directory.GetFiles(path, "*.*"))
                    {
                        filefail = file;
                        FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read);
                        BinaryReader br = new BinaryReader(fs);
                        FileInfo fi = new FileInfo(file);
                        long numBytes = fi.Length;
                        buffer = br.ReadBytes((int)numBytes);
                        fs.Close();
                        fs.Dispose();
                        br.Close();
                        fi = null;

                        Bitmap bitmap = new Bitmap(new MemoryStream(buffer));
                        LCDPixelRange r = default(LCDPixelRange);
                        r.X = 0;
                        r.Y = 0;
                        // The range is clipped to at most 480 by 272 pixels. An 800x600 image
                        // gives 480x272, while a 320x240 image keeps its own size.
                        r.Width = (short)bitmap.Width;
                        if (bitmap.Width > 480)
                            r.Width = 480;

                        r.Height = (short)bitmap.Height;
                        if (r.Height > 272)
                            r.Height = 272;

                        if (current != null)
                        {
                            // Every file reports 75, so the progress stays at 75 however many
                            // files there are.
                            i = 75;
                            current.ReportProgress(i);
                        }
                        ePadInstance.SignaturePad.SetBackgroundImage(r, buffer);
                        bitmap.Dispose();
                        bitmap = null;
                    }
                }
                catch
                {
                    string msg = string.Format("GIMS-client:Load background image {0} failed ", filefail);
                    log.writelog(msg);
                    ret = false;
                }
                ePadInstance.Close();
                ePadInstance = null;
            }
            else
            {
                log.writelog("GIMS-client:Could not load the image to ePad-vision, because device is not available");
                ret = false;
 
            }
            return ret;
        }

        /// <summary>
        /// Stops the pad's screen saver, deletes its existing images, adds each file in the folder
        /// at consecutive indices starting at 0, and stores the settings to the default repository.
        /// A file that AddImage rejects is only written to debug output, and its index is still
        /// used up. Only a StoreSettings failure or a missing device makes the method return false,
        /// while file read errors propagate to the caller.
        /// </summary>
        private bool ImplementSSImages(String path, BackgroundWorker current)
        {
            bool ret = true;
            byte[] buffer = null;

            ePadInstance = new ePadVision();

            if (ePadInstance.DeviceCount > 0)
            {
                ePadInstance.Open(0);
                ePadInstance.ScreenSaver.Stop();
                int n = ePadInstance.ScreenSaver.ImageCount;

                // Deleting from the highest index down means each index passed to DeleteImage
                // still names an image, even if the remaining images shift down after a removal.
                for (int c = n - 1; c >= 0; c--)
                {
                    ePadInstance.ScreenSaver.DeleteImage(c);
                }
                int i = 0;
                int j = 40;
                foreach (string file in Directory.GetFiles(path, "*.*"))
                {

                    FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read);
                    BinaryReader br = new BinaryReader(fs);
                    FileInfo fi = new FileInfo(file);
                    long numBytes = fi.Length;
                    buffer = br.ReadBytes((int)numBytes);
                    fs.Close();
                    fs.Dispose();
                    br.Close();

                    try
                    {
                        ePadInstance.ScreenSaver.AddImage(i, buffer);
                    }
                    catch (Exception e)
                    {
                        string msg = string.Format("AddImage failed {0}, ind = {1}, filename {2}", e.Message, i, file);
                        Debug.WriteLine(msg);

                    }

                    i++;
                }
                try
                {
                    if (current != null)
                    {
                        // j goes from 40 to 60. A full screen saver run therefore reports 10, 20,
                        // 30, 60 and then 99 from DoDownloadFile.
                        j = j + 20;
                        current.ReportProgress(j);
                    }
                    ePadInstance.ScreenSaver.StoreSettings(ePadInstance.ScreenSaver.DefaultRepository);
                }
                catch (Exception e)
                {
                    string sMessage = "Loading the images to ePad-vision failed because of " + e.Message.ToString() + ", Please reselect screen saver images.";
                    log.writelog("GIMS-client:" + sMessage);
                    ret = false;

                }
                ePadInstance.Close();
            }
            else
            {
                ret = false;
                string sMessage = "Loading the images to ePad-vision failed because ePad-vision device not found.";
                log.writelog("GIMS-client:" + sMessage);
            }
            return ret;
        }


        /// <summary>
        /// Maps today's DayOfWeek to an actdays index from 1 (Sunday) to 7 (Saturday) and downloads
        /// when either the Daily flag or today's flag is set. On a Wednesday with Daily 0 and Wed
        /// 1, n is 4 and both archives are fetched. The screen saver runs before the background,
        /// neither gets a worker so no progress is shown, and either can be refused if another
        /// download is already running.
        /// </summary>
        private void TimeEvent_Handler( object sender, ScheduledEventArgs e)
        {
            DateTime dt = System.DateTime.Now;
            string msg = string.Format("GIMS-client: event time start at {0}", dt.DayOfWeek, dt.ToLongTimeString(), e.EventTime.ToLongTimeString());
            log.writelog(msg);

            bool download = false;
            int n = 0;

            if (dt.DayOfWeek == System.DayOfWeek.Sunday)
            {
                n = 1;
            }
            else if (dt.DayOfWeek == System.DayOfWeek.Monday)
            {
                n = 2;
            }
            else if (dt.DayOfWeek == System.DayOfWeek.Tuesday)
            {
                n = 3;
            }
            else if (dt.DayOfWeek == System.DayOfWeek.Wednesday)
            {
                n = 4;
            }
            else if (dt.DayOfWeek == System.DayOfWeek.Thursday)
            {
                n = 5;
            }
            else if (dt.DayOfWeek == System.DayOfWeek.Friday)
            {
                n = 6;
            }
            else if (dt.DayOfWeek == System.DayOfWeek.Saturday)
            {
                n = 7;
            }

            if (actdays[0] == true || actdays[n] == true)
            {
                download = true;
            }
            if (download == true)
            {
                bool dr = DoDownloadFile(2, null);

                msg = string.Format("GIMS-client: download screen saver return {0}", Convert.ToString(dr));
                log.writelog(msg);

                dr = DoDownloadFile(1, null);
                msg = string.Format("GIMS-client: download background return {0}", Convert.ToString(dr));
                log.writelog(msg);
                // Updated only when downloads were attempted, not on every tick.
                lastEventTime = dt;
            }
            msg = string.Format("GIMS-client: event time {1} end", dt, e.EventTime.ToShortTimeString());
            log.writelog(msg);
        }

        /// <summary>
        /// Stores the value under the given name, creating the key if needed. It always returns
        /// true, and registry errors surface as exceptions, which DoDownloadFile catches.
        /// </summary>
        private bool SetCheckSumtoReg(string keystr, string value)
        {
            if (null == (regkey = Registry.CurrentUser.OpenSubKey(RegKeystr, true)))
            {
                regkey = Registry.CurrentUser.CreateSubKey(RegKeystr);
            }
            regkey.SetValue(keystr, value);
            regkey.Close();
            return true;
        }

        /// <summary>
        /// Returns "" when the key is missing and null when the key exists but the value name does
        /// not.
        /// </summary>
        private string GetCheckSumfromReg(string keystr)
        {
            string ret = "";
            if (null != (regkey = Registry.CurrentUser.OpenSubKey(RegKeystr, true)))
            {
               ret = (String)regkey.GetValue(keystr);
               regkey.Close();
            }
            return ret ;
        }

        /// <summary>
        /// Common download path for both the timer and the menu workers. It runs only when count is
        /// 0, downloads the archive, and compares its checksum with the one recorded for that
        /// category. Only when they differ does it unzip the archive into BackGround or ScreenSaver
        /// beside the zip, push the images to the pad and record the new checksum. It returns false
        /// if refused, if any step fails or if an exception is caught, and it returns true without
        /// touching the device when the checksums match.
        /// </summary>
        private bool DoDownloadFile(int category, BackgroundWorker current)
        {
            string strdir;
            string regkeystr;
            bool ret = false;
            string imageType;

            // A nonzero count means another call sits between setCount and releaseCount, so this
            // call logs the fact and returns false.
            int i = getCount();
            if (i == 0)
            {
                setCount();
                if (category == 1)
                {
                    strdir = @"\BackGround";
                    regkeystr = @"BgFile";
                    imageType = "Background";
                    // The menu caption is saved here, before any progress text replaces it, so the
                    // completion handler can restore it.
                    origtext = this.toolStripMenuItem2.Text;
                }
                else
                {
                    strdir = @"\ScreenSaver";
                    regkeystr = @"SSFile";
                    imageType = "Screen Saver";
                    origtext = this.toolStripMenuItem1.Text;

                }

                String destfile = null;
                try
                {
                    if (current != null) current.ReportProgress(10);

                    if (category == 1)
                    {
                        ret = DownloadBgFile(ref destfile);
                    }
                    else
                    {
                        ret = DownloadSSFile(ref destfile);
                    }
                    if (ret)
                    {
                        if (current != null) current.ReportProgress(20);
                        string msg0 = String.Format("GIMS-client: DoDownloadFile: Downloaded " + imageType + " successfully");
                        log.writelog(msg0);

                        // For example, a destfile ending in "\GIMS-client\GIMS_BackGround.zip"
                        // gives "\GIMS-client\BackGround" as the extraction folder.
                        String strLocalPath = Path.GetDirectoryName(destfile) + strdir;

                        // The value names BgFile and SSFile keep the two categories' checksums
                        // separate in the registry.
                        string chksum = CDownload.GetCheckSumfromFile(destfile);
                        string prevchk = GetCheckSumfromReg(regkeystr);
                        System.Diagnostics.Debug.WriteLine(" checksum from registry =" + prevchk);
                        if (string.Compare(prevchk, chksum) != 0)
                        {
                            ret = UnZipFile(destfile, strLocalPath);
                            string msg1 = String.Format("GIMS-client: DoDownloadFile:unzip downloaded file return " + ret);
                            log.writelog(msg1);

                            if (ret == true)
                            {
                                if (current != null) current.ReportProgress(30);
                                if (category == 1)
                                {
                                    ret = ImplementImage(strLocalPath, current);
                                }
                                else
                                {
                                    ret = ImplementSSImages(strLocalPath, current);
                                }
                                string msg2 = String.Format("GIMS-client: DoDownloadFile:implementing " + imageType + " file return " + ret);
                                log.writelog(msg2);
                                if (ret == true)
                                {
                                    if (current != null) current.ReportProgress(99);
                                    // The checksum is saved only after the images were applied. A
                                    // failed unzip or device step leaves the old value in place,
                                    // so the next run tries the install again.
                                    ret = SetCheckSumtoReg(regkeystr, chksum);
                                }
                            }
                        }
                        else
                        {
                            log.writelog("GIMS-client: No image update action taken, since the checksums of the current and previous downloaded image files are identical");
                        }
                    }
                    else
                    {
                        string msg3 = String.Format("GIMS-client: DoDownloadFile: Download " + imageType + " failed");
                        log.writelog(msg3);
                    }
                            

                }
                catch (Exception e)
                {
                    string msg = String.Format("GIMS-client:exception:" + e.Message);
                    Debug.WriteLine(msg);
                    string msg4 = String.Format("GIMS-client: DoDownloadFile: exception on downloading " + imageType + " with " + e.Message);
                    log.writelog(msg4);
                }
                // Placed after the try and catch, so the count is released whether the steps
                // succeed, fail or throw.
                releaseCount();
            }
            else
            {
                string msg5 = String.Format("GIMS-client: DoDownloadFile is in processing, please try again later ");
                Debug.WriteLine(msg5);
                log.writelog(msg5);
            }
            return ret;
        }


        private int getCount()
        {
            return count;
        }

        /// <summary>
        /// Increments under singlelock and wraps any value above 2 back to 1. For example, 0
        /// becomes 1, and 2 becomes 3 and is then set to 1.
        /// </summary>
        private int setCount()
        {
            lock (singlelock)
            {
                count++;
                if (count > 2) 
                {
                    count = 1;
                }

            }
            return count;
        }
        /// <summary>
        /// Decrements under singlelock and clamps at 0, so an extra release cannot make count
        /// negative.
        /// </summary>
        private int releaseCount()
        {
            lock (singlelock)
            {
                count--;
                if (count < 0)
                {
                    count = 0;

                }

            }
            return count;
        }
        /// <summary>
        /// Shows the clientconfig dialog for the working folder. On OK it rereads GIMS.conf from
        /// that folder, writes the day flags, hour and minute to the registry (DestFolder is not
        /// written here), and reschedules the timer at the new time, creating a timer if init never
        /// did.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            clientconfig cc;

            if (toolStripMenuItem3.Enabled == true) 
            {
                toolStripMenuItem3.Enabled = false ;
                if (strWorkingDir == null)
                {
                    strWorkingDir = GetWorkingFolder();
                }
                cc = new clientconfig(strWorkingDir);
                cc.ShowDialog();
                if (cc.DialogResult == DialogResult.OK)
                {
                    // Lets pending window messages be processed after the dialog closes, before
                    // the parse and registry work run on the UI thread.
                    Application.DoEvents();
                    ParseConfigFile(strWorkingDir + "\\" + configName);

                    try
                    {
                        if (null == (regkey = Registry.CurrentUser.OpenSubKey(RegKeystr, true)))
                        {
                            regkey = Registry.CurrentUser.CreateSubKey(RegKeystr);
                        }
                        regkey.SetValue("Daily", actdays[0] == true ? 1 : 0);
                        regkey.SetValue("Sun", actdays[1] == true ? 1 : 0);
                        regkey.SetValue("Mon", actdays[2] == true ? 1 : 0);
                        regkey.SetValue("Tue", actdays[3] == true ? 1 : 0);
                        regkey.SetValue("Wed", actdays[4] == true ? 1 : 0);
                        regkey.SetValue("Thu", actdays[5] == true ? 1 : 0);
                        regkey.SetValue("Fri", actdays[6] == true ? 1 : 0);
                        regkey.SetValue("Sat", actdays[7] == true ? 1 : 0);
                        regkey.SetValue("Hour", acthour);
                        regkey.SetValue("Minute", actminute);
                        regkey.Close();
                        string msg1 = String.Format("GIMS-client: user redefines the client configuration ");
                        log.writelog(msg1);

                    }
                    catch (Exception f)
                    {
                        // A registry failure is shown to the user, and the timer is still
                        // rescheduled afterwards.
                        MessageBox.Show(f.Message);
                    }
                    if (TickTimer == null) TickTimer = new ScheduleTimer();
                    // Stopping the timer and clearing its jobs before AddEvent leaves only the new
                    // daily time scheduled.
                    TickTimer.Stop();
                    TickTimer.ClearJobs();
                    string timestr;
                    timestr = string.Format("{0}:{1}", this.acthour, this.actminute);
                    TickTimer.Elapsed += TimeEvent_Handler;
                    TickTimer.AddEvent(new ScheduledTime("Daily", timestr));
                    string msg2 = string.Format("GIMS-client: set up daily event at " + timestr);
                    log.writelog(msg2);

                    TickTimer.Start();
                    msg2 = string.Format("GIMS-client: timer restart...");
                    log.writelog(msg2);                 
                }
                toolStripMenuItem3.Enabled = true ;
            }
        }

        /// <summary>
        /// Fills EventDlg's list with the log entries that readlog returns, in queue order, and
        /// selects the last one added.
        /// </summary>
        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            if (toolStripMenuItem5.Enabled == true ) 
            {
                toolStripMenuItem5.Enabled = false;
                EventDlg evdlg = new EventDlg();
                Queue<string> qs = null;
                log.readlog(ref qs);
                int n = qs.Count;
                int i = n;
                while (i > 0)
                {
                    evdlg.listBox1.Items.Add(qs.Dequeue());
                    i--;

                }
                // With an empty queue n is 0, and SelectedIndex becomes -1, which leaves nothing
                // selected.
                evdlg.listBox1.SelectedIndex = n - 1;
                evdlg.ShowDialog();
                toolStripMenuItem5.Enabled = true;
            }
        }

        /// <summary>
        /// Downloads GIMS.conf again on the UI thread. If that works, it stops the old timer and
        /// replaces it with a new one scheduled at the newly parsed time; on failure the existing
        /// timer keeps running unchanged.
        /// </summary>
        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {
            log.writelog("GIMS-client: download client configuration selected");
            if (toolStripMenuItem8.Enabled == true)
            {
                toolStripMenuItem8.Enabled = false;

                bool downConfig = DownloadConfigFile();
                log.writelog("GIMS-client: download client configuration return " + Convert.ToString(downConfig));

                if (downConfig == true)
                {
                    if (TickTimer != null) TickTimer.Stop();
                    TickTimer = new ScheduleTimer();

                    string timestr = string.Format("{0}:{1}", this.acthour, this.actminute);
                    TickTimer.Elapsed += TimeEvent_Handler;
                    TickTimer.AddEvent(new ScheduledTime("Daily", timestr));
                    log.writelog("GIMS-client: add daily event " + timestr);
                    TickTimer.Start();
                    log.writelog("GIMS-client: start timer ");
                }
                else
                {
                    log.writelog("GIMS-client: timer did not restart ");
                }
                toolStripMenuItem8.Enabled = true;
            }
        }



    }
}
