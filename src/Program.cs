/*
 * Ensures a single running instance: a named mutex is tried without waiting, an error box appears
 * if another process owns it, and otherwise TttForm runs on the message loop.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace TwentyTwentyTwenty
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            string mutexName = "TTT";
            // The using block keeps the mutex open until Application.Run returns.
            using (Mutex mutex = new Mutex(false, mutexName))
            {
                if (!mutex.WaitOne(0, false))
                {
                    MessageBox.Show("Instance Already Running!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new TttForm());
                }
            }           
        }
    }
}
