/*
 * Fires a timer every five minutes and each time launches Run.exe from the running executable's
 * folder; stopWorker expects startWorker to have created the timer.
 */
using System.Diagnostics;
using System.IO;
using System.Timers;

namespace DalneMex.Service
{
    class Worker
    {
        private System.Timers.Timer timer;

        public void startWorker()
        {
            timer = new System.Timers.Timer();
            timer.Elapsed += new ElapsedEventHandler(onElapsedTime);

            timer.Interval = 300000; // 5 Minuten
            timer.Enabled = true;
        }

        public void stopWorker()
        {
            timer.Enabled = false;
            timer = null;
        }

        private void onElapsedTime(object source, ElapsedEventArgs e)
        {
            // The main module's folder locates Run.exe independent of the process's working
            // directory.
            string path = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            
            // The started Run.exe goes on alone; its process object is released at once.
            Process.Start(path + "\\Run.exe")?.Dispose();
        }
    }
}
