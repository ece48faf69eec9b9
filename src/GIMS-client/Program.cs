/*
 * Allows only one running copy of the tray client, using a named mutex. If init succeeds, the
 * message loop runs with no main form, and the mutex is released once that loop returns.
 */
using System;
using System.Windows.Forms;
using System.Threading;


namespace GIMS_client
{
    static class Program
    {

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Mutex m = new Mutex(false, "gimsclient");

            if (args.Length > 0)
            {
                if (args[0] == "restart")
                {
                    // With "restart", waits in 15-second slices until the previous instance gives
                    // up the mutex, then releases it so the check below can take it.
                    while (WaitHandle.WaitAny(new WaitHandle[] { m }, TimeSpan.FromSeconds(15), true) == WaitHandle.WaitTimeout)
                    {
                    }
                    m.ReleaseMutex();
                }
            }

            // A zero timeout makes this a non-blocking test, so a second copy gets false straight
            // away.
            if (m.WaitOne(TimeSpan.Zero, true))
            {

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                MainClient mc = new MainClient();

                if (mc.init() == true)
                {
                    Application.Run();
                }

                GlobalMouseHandler gmh = new GlobalMouseHandler();
                gmh.Dispose();
                m.ReleaseMutex();
            }
            else
            {
                MessageBox.Show("One instance already running");
            }
           

        }




    }
}
