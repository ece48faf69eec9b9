using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using WinFTP.Library;

namespace GIMS_client
{
    /// <summary>
    /// Downloads one file from the FTP server in the background; the event is set when the download ends,
    /// and Completed tells whether the file has arrived.
    /// </summary>
    class CDownload
    {
        /// <summary>
        /// Written by the worker thread only after a successful download; read it after doneEvent
        /// fires, since Set comes after this write.
        /// </summary>
        public bool Completed;

        public CDownload(string fileName, string remoteDir, string localPath, FTPclient ftp, AutoResetEvent doneEvent)
        {
            Thread worker = new Thread(() =>
            {
                try
                {
                    // remoteDir is joined to fileName as is, so it needs its trailing separator,
                    // e.g. "/pub/" + "a.zip".
                    ftp.Download(remoteDir + fileName, localPath);
                    Completed = true;
                }
                catch (Exception e)
                {
                    Debug.WriteLine(string.Format("download {0} got error {1}", fileName, e.Message));
                }
                // Set runs on both paths, so a failed download still wakes the waiter, with
                // Completed left false.
                doneEvent.Set();
            });
            // A background thread does not keep the process alive at exit.
            worker.IsBackground = true;
            worker.Start();
        }

        /// <summary>
        /// MD5 hash of the file's bytes, as hex text.
        /// </summary>
        public static string GetCheckSumfromFile(string path)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream fs = File.OpenRead(path))
            {
                // ToString gives pairs like "AB-CD-..."; dropping the dashes leaves 32 uppercase
                // hex digits.
                return BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "");
            }
        }
    }
}
