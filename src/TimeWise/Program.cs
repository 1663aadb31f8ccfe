/*
 * Starts the tray application's main form on an STA thread. A named mutex keeps a second copy from
 * starting, and the process restarts itself if the form's message loop throws.
 */
using System;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;

namespace TimeWise
{
    internal static class Program
    {
        #region Member Variables

        private static readonly System.Threading.Mutex Mutex = new System.Threading.Mutex(false, "D.I.E. TimeServer für Work&Cash");
		#endregion

		#region Methoden

		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
        [HandleProcessCorruptedStateExceptions]
        private static void Main()
        {
            // Waits up to one second for the mutex. If it is still held elsewhere, this copy exits
            // without showing anything.
            if (!Mutex.WaitOne(1000, false))
                return;
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                Application.Run(new TimeServerForm());
            }
            catch (Exception)
            {
                // Restart launches a new process, and execution still reaches ReleaseMutex below.
                // The one-second wait above lets the new process get the mutex once it is released
                // here.
                Application.Restart();
            }

            Mutex.ReleaseMutex();
		}

		#endregion
	}
}
