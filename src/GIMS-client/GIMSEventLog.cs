using System;
using System.Collections.Generic;
using System.IO;

namespace GIMS_client
{
    /// <summary>
    /// The download history: timestamped lines in a log file of its own under the user's application data
    /// folder, kept across restarts. Written from the UI, worker and timer threads.
    /// </summary>
    class GIMSEventLog
    {
        /// <summary>
        /// The lock is static, so every instance shares one lock on the one log file, and lines
        /// from different threads never interleave.
        /// </summary>
        private static readonly object loglock = new object();
        private readonly string logfile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GIMS-client.log");

        public void writelog(string msg)
        {
            lock (loglock)
            {
                File.AppendAllText(logfile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg + Environment.NewLine);
            }
        }

        /// <summary>
        /// qs gets a new queue, oldest line first, which is empty when no log exists yet.
        /// </summary>
        public void readlog(ref Queue<string> qs)
        {
            qs = new Queue<string>(lines());
        }

        private string[] lines()
        {
            lock (loglock)
            {
                return File.Exists(logfile) ? File.ReadAllLines(logfile) : new string[0];
            }
        }
    }
}
