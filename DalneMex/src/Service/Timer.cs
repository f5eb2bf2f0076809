/*
 * Windows service whose start creates a Worker and starts its periodic timer, and whose stop halts
 * that timer; both outcomes are written to the service's event log.
 */
using System;
using System.ServiceProcess;

namespace DalneMex.Service
{
    public partial class Timer : ServiceBase
    {
        private Worker worker;

        public Timer()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                worker = new Worker();
                worker.startWorker();
                EventLog.WriteEntry("DalneMexService wurde erfolgreich gestartet");
            }
            catch (Exception ex)
            {

                // Start errors are logged with message, throwing method and exception type but not
                // rethrown, so OnStart still returns normally.
                EventLog.WriteEntry(ex.Message + " (" + ex.TargetSite + ", " + ex.GetType().ToString() + ")", System.Diagnostics.EventLogEntryType.Error);
            }

        }

        protected override void OnStop()
        {
            worker.stopWorker();
            EventLog.WriteEntry("DalneMexService wurde beendet");
        }
    }
}
