/*
 * Runs one scheduled transfer pass each time it starts. It loads the log and settings from the
 * folder above the common application data path, then either does a full run for every configured
 * client or, when no full run is due, checks each client for a cars delta run. For each client,
 * every enabled service picks a reader by the client's dmsType string; the reader writes export
 * files into a shared "run" folder, and on success an uploader sends them. Progress and errors
 * pass through reportStatus to both the console and the static log, whose current entry decides at
 * the end whether an error report is sent.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using DalneMex.Connect;
using DalneMex.Connect.Dms;
using DalneMex.Connect.Service;

namespace DalneMex.Run
{
    class Program
    {
        /// <summary>
        /// Filled by loadSettings and read by Main, reportError and sendPing; it must be set before
        /// any of them runs.
        /// </summary>
        public static Settings settings;
        /// <summary>
        /// Loaded first in Main, so that loadSettings can already write failures into it.
        /// </summary>
        public static Log log;

        /// <summary>
        /// Handed to every reader and uploader as its reportingDelegate. Empty messages are
        /// dropped, a percentage of -1 marks an error, and any other value (0, 50, 100) is logged
        /// as a plain message; the percentage is not used otherwise.
        /// </summary>
        static void reportStatus(string message, int percentage)
        {
            if (message.Length > 0) {
                if (percentage == -1) {
                    error(message);
                }
                else {
                    // Qualified with Program because the parameter named message hides the method.
                    Program.message(message);
                }
            }
        }

        /// <summary>
        /// Needs the static log to be loaded already, as it writes to both the console and the log.
        /// </summary>
        static void message(string message)
        {
            Console.WriteLine(message);
            log.message(message);
        }

        static void error(string message)
        {
            Console.WriteLine(message);
            log.error(message);
        }

        /// <summary>
        /// Fetches inventory data with the client's reader and uploads the resulting files only if
        /// the fetch reported success.
        /// </summary>
        static void transferPartsData(SettingsClient client)
        {
            // This "run" folder under the shared base folder is used by all transfer methods and
            // is created when it is missing.
            string path = Directory.GetParent(Application.CommonAppDataPath).ToString() + "\\run";
            if (!(Directory.Exists(path))) {
                Directory.CreateDirectory(path);
            }

            bool success = false;
            // A dmsType other than the two listed leaves success false, so nothing is uploaded.
            switch (client.dmsType) {
                case "AlphaPlus":
                    AlphaPlus alphaPlus = new AlphaPlus(client);
                    success = alphaPlus.fetchInventoryData(path, new AlphaPlus.reportingDelegate(reportStatus));
                    break;
                case "Care":
                    Care care = new Care(client);
                    success = care.fetchInventoryData(path, new Care.reportingDelegate(reportStatus));
                    break;
            }

            if (success) {
                Parts parts = new Parts(client);
                bool result;
                // Up to three upload attempts with a 5-second pause after each failure, including
                // the last. For example, fail, fail, succeed waits 10 seconds in total; three
                // failures end the method without any further report from here.
                for (int uploadTries = 1; uploadTries <= 3; uploadTries++) {
                    result = parts.uploadFiles(path, new Parts.reportingDelegate(reportStatus));
                    if (result) {
                        break;
                    }
                    Thread.Sleep(5000);
                }
            }
        }

        /// <summary>
        /// Seeds export: it picks an API client first, lets the reader fill the run folder through
        /// that client, then uploads with the same client.
        /// </summary>
        static void transferSeedsData(SettingsClient client)
        {
            string path = Directory.GetParent(Application.CommonAppDataPath).ToString() + "\\run";
            if (!(Directory.Exists(path))) {
                Directory.CreateDirectory(path);
            }

            bool success = false;
            int seedsApiVersion;
            // Held as object because two unrelated client types are possible; seedsApiVersion
            // records which one, for the casts below.
            object lantatecSeedsClient;
            // Only an exact match with this one fixed service address selects the version 1
            // client. Any other seedsUrl, including an empty one, selects Seeds2.
            if (client.seedsUrl == "https://www.dealer-portal.example/service")
            {
                lantatecSeedsClient = new Seeds(client);
                seedsApiVersion = 1;
            }
            else
            {
                lantatecSeedsClient = new Seeds2(client);
                seedsApiVersion = 2;
            }
            switch (client.dmsType) {
                case "AlphaPlus":
                    AlphaPlus alphaPlus = new AlphaPlus(client);
                    // The reader gets the same client object that later does the upload.
                    alphaPlus.serviceObject = lantatecSeedsClient;
                    success = alphaPlus.fetchLantatecSeedsData(path, new AlphaPlus.reportingDelegate(reportStatus));
                    break;
                case "Care":
                    Care care = new Care(client);
                    care.serviceObject = lantatecSeedsClient;
                    success = care.fetchLantatecSeedsData(path, new Care.reportingDelegate(reportStatus));
                    break;
                case "Cidcar":
                    Cidcar cidcar = new Cidcar(client);
                    cidcar.serviceObject = lantatecSeedsClient;
                    success = cidcar.fetchLantatecSeedsData(path, new Cidcar.reportingDelegate(reportStatus));
                    break;
                case "CustomerOne":
                    CustomerOne customerOne = new CustomerOne(client);
                    customerOne.serviceObject = lantatecSeedsClient;
                    success = customerOne.fetchLantatecSeedsData(path, new CustomerOne.reportingDelegate(reportStatus));
                    break;
                case "OneDealer":
                    OneDealer oneDealer = new OneDealer(client);
                    oneDealer.serviceObject = lantatecSeedsClient;
                    success = oneDealer.fetchLantatecSeedsData(path, new OneDealer.reportingDelegate(reportStatus));
                    break;
            }

            if (success) {
                bool result;
                for (int uploadTries = 1; uploadTries <= 3; uploadTries++) {
                    // The cast must match the type chosen above; seedsApiVersion keeps the two in
                    // step.
                    if (seedsApiVersion == 1)
                    {
                        result = ((Seeds)lantatecSeedsClient).uploadFiles(path, new Seeds.reportingDelegate(reportStatus), Application.ProductVersion);
                    }
                    else
                    {
                        result = ((Seeds2)lantatecSeedsClient).uploadFiles(path, new Seeds2.reportingDelegate(reportStatus), Application.ProductVersion);
                    }
                    if (result) {
                        break;
                    }
                    Thread.Sleep(5000);
                }
            }
        }

        /// <summary>
        /// The reader returns the number of cars it exported, and that count gates the uploads.
        /// deltaRun is passed to the reader and also skips the full-data files.
        /// </summary>
        static void transferCarsData(SettingsClient client, bool deltaRun)
        {
            string path = Directory.GetParent(Application.CommonAppDataPath).ToString() + "\\run";
            if (!(Directory.Exists(path))) {
                Directory.CreateDirectory(path);
            }

            int numCars = 0;
            Cars lantatecCars = new Cars(client);
            // The uploader gets the application startup folder, while the export files themselves
            // are read from the run folder.
            lantatecCars.path = Application.StartupPath;

            switch (client.dmsType) {
                case "AlphaPlus":
                    AlphaPlus alphaPlus = new AlphaPlus(client);
                    alphaPlus.serviceObject = lantatecCars;
                    numCars = alphaPlus.fetchLantatecCarsData(path, new AlphaPlus.reportingDelegate(reportStatus), deltaRun);
                    break;
                case "Care":
                    Care care = new Care(client);
                    care.serviceObject = lantatecCars;
                    numCars = care.fetchLantatecCarsData(path, new Care.reportingDelegate(reportStatus), deltaRun, false);
                    break;
                case "CustomerOne":
                    CustomerOne customerOne = new CustomerOne(client);
                    customerOne.serviceObject = lantatecCars;
                    numCars = customerOne.fetchLantatecCarsData(path, new CustomerOne.reportingDelegate(reportStatus), deltaRun, false);
                    break;
            }

            // A count of zero or less means nothing is uploaded. The one-second pause comes before
            // the first upload, and the upload results are not checked or retried.
            if (numCars > 0) {
                Thread.Sleep(1000);
                lantatecCars.uploadFile(path + "\\semagcars.xml", new Cars.reportingDelegate(reportStatus), numCars);
                // The all-customers file and the all-offers file are sent only on full runs; the
                // offers file needs both of its flags.
                if (!deltaRun) {
                    if (client.carsSendCustomerData) {
                        lantatecCars.uploadAllCustomersFile(path + "\\semagcars_all.xml", new Cars.reportingDelegate(reportStatus));
                    }

                    if ((client.carsTransferCaroffers) && (client.carsSendAllCarOffers)) {
                        lantatecCars.uploadAllCaroffersFile(path + "\\semagcars_allOffers.xml", new Cars.reportingDelegate(reportStatus));
                    }
                }
            }
        }

        /// <summary>
        /// Full-run overload called from Main's client loop.
        /// </summary>
        static void transferCarsData(SettingsClient client)
        {
            transferCarsData(client, false);
        }

        /// <summary>
        /// Tyre-price export: only AlphaPlus fetches data, so any other dmsType leaves success
        /// false and skips the upload.
        /// </summary>
        static void transferLantatecData(SettingsClient client)
        {
            string path = Directory.GetParent(Application.CommonAppDataPath).ToString() + "\\run";
            if (!(Directory.Exists(path))) {
                Directory.CreateDirectory(path);
            }
            bool success = false;

            switch (client.dmsType) {
                case "AlphaPlus":
                    AlphaPlus alphaPlus = new AlphaPlus(client);
                    success = alphaPlus.fetchTyrepricesData(path, new AlphaPlus.reportingDelegate(reportStatus));
                    break;
                case "Care":
                    break;
            }

            if (success) {
                Thread.Sleep(1000);
                LantatecTyreprices lantatecTyreprices = new LantatecTyreprices(client);
                lantatecTyreprices.uploadFile(path, new LantatecTyreprices.reportingDelegate(reportStatus));
            }
        }

        /// <summary>
        /// Returns true only when loadStrict returns normally. A missing file returns false with
        /// nothing logged; any other exception is written into a new log entry and saved before
        /// returning false, and Main then exits.
        /// </summary>
        static bool loadSettings(string path)
        {
            try {
                settings = Settings.loadStrict(path + "\\settings.xml");
                return true;
            }
            catch (FileNotFoundException) {
                return false;
            }
            catch (Exception generalEx) {
                log.addEntry();
                log.error(generalEx.ToString());
                log.save();
                return false;
            }
        }

        static void Main(string[] args)
        {
            // Base folder holding log.xml and settings.xml; the transfer methods put their run
            // folder beneath it.
            string path = Directory.GetParent(Application.CommonAppDataPath).ToString();
            log = Log.load(path + "\\log.xml");

            if (!loadSettings(path)) {
                return;
            }

            LogEntry lastLogEntry = log.getLastEntry();

            // A full run starts only when nothing is marked as running and there is either no
            // earlier entry or settings judge a run due from the last entry's time.
            if (!(log.isRunning) && ((lastLogEntry == null) || (settings.isRunDue(lastLogEntry.time)))) {
                // The new entry is saved before any transfer begins.
                log.addEntry();
                log.save();

                bool result;
                // The ping is tried up to three times 5 seconds apart; if all attempts fail, the
                // transfers still go ahead.
                for (int pingTries = 1; pingTries <= 3; pingTries++) {
                    result = sendPing();
                    if (result) {
                        break;
                    }
                    Thread.Sleep(5000);
                }

                bool transferred;
                try {
                    // One try wraps the whole client loop, so an exception in one client skips the
                    // remaining clients. The message is logged, and the run is still closed with
                    // log.success below.
                    foreach (SettingsClient client in settings.clients) {
                        message("Mandant " + client.name);
                        log.current.addClient(client.name);
                        transferred = false;

                        if (client.partsStatus) {
                            transferPartsData(client);
                            transferred = true;
                        }
                        if (client.seedsStatus) {
                            transferSeedsData(client);
                            transferred = true;
                        }
                        if (client.carsStatus) {
                            transferCarsData(client);
                            transferred = true;
                        }
                        if (client.lantatecStatus) {
                            transferLantatecData(client);
                            transferred = true;
                        }

                        if (!transferred) {
                            // A client with no enabled service is logged as an error when the log
                            // holds more than one entry; otherwise the current entry is removed.
                            if (log.entries.Length > 1) {
                                error("Für diesen Mandanten ist kein Dienst aktiviert.");
                            }
                            else {
                                log.removeCurrentEntry();
                            }
                        }
                    }
                }
                catch (Exception e) {
                    log.error(e.Message + " (" + e.TargetSite + ", " + e.Source + ")");
                }

                // The entry is closed and saved first; its status is checked afterwards, and only
                // the status "error" triggers reportError.
                log.success();
                log.save();
                if (log.current.status == "error") {
                    reportError();
                }
            }
            else {
                // Delta runs are considered only when no full run was due and nothing is marked as
                // running.
                if (!(log.isRunning)) { // Delta-Run
                    foreach (SettingsClient client in settings.clients) {
                        // Minutes since midnight, e.g. 14:30 gives 870. Both ends of the window
                        // are exclusive: with 08:00 to 18:00 (480 to 1080), exactly 480 or 1080
                        // does not qualify, and a window whose end is earlier than its start never
                        // matches.
                        int minutesNow = DateTime.Now.Hour * 60 + DateTime.Now.Minute;
                        int carsDeltaExportFromMinutes = client.carsDeltaExportFromTimeHours * 60 + client.carsDeltaExportFromTimeMinutes;
                        int carsDeltaExportToMinutes = client.carsDeltaExportToTimeHours * 60 + client.carsDeltaExportToTimeMinutes;
                        // carsDeltaExport is the interval in minutes; 0 turns delta runs off for
                        // the client.
                        if ((client.carsStatus) && (client.carsDeltaExport > 0) && 
                            (carsDeltaExportFromMinutes < minutesNow) && (minutesNow < carsDeltaExportToMinutes)) {

                            // Default for clients without a recorded delta run, which makes their
                            // first check due right away.
                            DateTime lastClientDeltaRun = DateTime.Parse("2000-01-01");
                            if (log.carsDeltaRuns.ContainsKey(client.id)) {
                                lastClientDeltaRun = log.carsDeltaRuns[client.id];
                            }
                            lastClientDeltaRun = lastClientDeltaRun.AddMinutes(client.carsDeltaExport);

                            // Due when last run plus interval is earlier than now, e.g. last run
                            // 10:00 with interval 30 becomes due after 10:30.
                            if (lastClientDeltaRun.CompareTo(DateTime.Now) < 0) {
                                Console.WriteLine("Delta-Run " + client.id.ToString());
                                // The delta run is recorded before the transfer, and the log is
                                // saved afterwards even when the transfer threw.
                                log.startDeltaRun(client);
                                try {
                                    transferCarsData(client, true);
                                }
                                catch (Exception e) {
                                    log.error(e.Message + " (" + e.TargetSite + ", " + e.Source + ")");
                                }
                                log.save();
                            }
                        }
                    }
                }
            }

            // Every path except a settings load failure waits 5 seconds before the process ends.
            Thread.Sleep(5000);
        }

        /// <summary>
        /// Builds one "[HH:mm:ss] text" line per message of the current entry and sends it with the
        /// product version. Any exception is caught and dropped, so reporting cannot end Main with
        /// an error.
        /// </summary>
        private static void reportError()
        {
            try {
                string errorLog = "";
                foreach (LogEntryMessage message in log.current.messages) {
                    errorLog += message.time.ToString("[HH:mm:ss] ") + message.text + "\n";
                }
                Lantatec lantatec = new Lantatec(settings);
                lantatec.errorReport(Application.ProductVersion, errorLog);
            }
            catch {}
        }

        /// <summary>
        /// Returns true if ping returns normally and false on any exception; Main uses the result
        /// only to decide whether to try again.
        /// </summary>
        private static bool sendPing()
        {
            try {
                Lantatec lantatec = new Lantatec(settings);
                lantatec.ping(Application.ProductVersion);
                return true;
            }
            catch {
                return false;
            }
        }
    }
}
