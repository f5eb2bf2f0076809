/*
 * Runs the built Run.exe under mono as a separate process and checks what it leaves behind:
 * log.xml, and the files that the local services from stubs/services.conf store. Before each run,
 * freshSettings deletes the old log and saves new settings, so a run sees only the clients the
 * test passes in. Within one test, later runs are checked against the entries that earlier runs
 * wrote. For this reason log() reloads the file after every run instead of keeping a Log object.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DalneMex.Connect;
using Xunit;

namespace DalneMex.Tests
{
    /// <summary>
    /// Run.exe as the service starts it, against the stand-ins; settings.xml and log.xml in the
    /// parent of Application.CommonAppDataPath.
    /// </summary>
    public class RunTests
    {
        /// <summary>
        /// The folder where Run.exe finds settings.xml and writes log.xml. freshSettings, log() and
        /// the service-host test must all use this same folder, or their assertions would read the
        /// wrong files.
        /// </summary>
        static readonly string dataPath = "/usr/share/DalneMex/DalneMex";

        static Settings freshSettings(params SettingsClient[] clients)
        {
            // The directory is created first because File.Delete fails on a missing directory,
            // though not on a missing file. Deleting the log makes the first run in each test
            // start with no entries.
            Directory.CreateDirectory(dataPath);
            File.Delete(Path.Combine(dataPath, "log.xml"));
            // savePath is static, so every later save() in the process writes here until some
            // other code changes it.
            Settings.savePath = Path.Combine(dataPath, "settings.xml");
            // The schedule is set to 00:00 with Sunday enabled, and the SOAP timeout is 1.
            // clientId gets six random hex characters, so this test's lines can be found in the
            // shared pings.log and error reports.
            var settings = new Settings { scheduleTimeHours = 0, scheduleTimeMinutes = 0, scheduleSunday = true, soapTimeout = 1,
                lantatecServiceUrl = StandIns.config("lantatec"), clientId = "R" + Guid.NewGuid().ToString("N").Substring(0, 6) };
            foreach (var client in clients)
            {
                // addClient returns the new client's index, which becomes its id as a string. For
                // example, the first client gets "0", which is the number the delta-run output and
                // carsDeltaRuns use later.
                client.id = settings.addClient(client).ToString();
                client.parent = settings;
            }
            settings.save();
            return settings;
        }

        static string run()
        {
            // stdout is redirected so the output can be asserted, which needs UseShellExecute to
            // be false.
            var start = new ProcessStartInfo("mono", Path.Combine(StandIns.repo, "DalneMexRun", "bin", "Debug", "net48", "Run.exe")) { UseShellExecute = false, RedirectStandardOutput = true };
            // Makes mono resolve paths leniently, ignoring case and accepting backslashes, so
            // Windows-style paths in Run.exe still work on this filesystem.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(start))
            {
                // The output is read to the end before WaitForExit. Waiting first could block if
                // the child filled the pipe buffer.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // A nonzero exit fails every test, including those where the run itself is
                // expected to end in error.
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        static Log log()
        {
            return Log.load(Path.Combine(dataPath, "log.xml"));
        }

        /// <summary>
        /// A Care client with parts and cars enabled. Its delta-export window runs from 00:00 to
        /// 23:59, so a second run on the same day falls inside it. The random carsClientId keeps
        /// this test's import files in their own folder.
        /// </summary>
        static SettingsClient careClient()
        {
            SettingsClient client = StandIns.servicesClient("Care");
            client.name = "Care-Mandant";
            client.partsStatus = true;
            client.carsStatus = true;
            client.carsClientId = "RUN" + Guid.NewGuid().ToString("N").Substring(0, 6);
            client.carsSendCustomerData = false;
            client.carsDeltaExport = 1;
            client.carsDeltaExportFromTime = new DateTime(2000, 1, 1, 0, 0, 0);
            client.carsDeltaExportToTime = new DateTime(2000, 1, 1, 23, 59, 0);
            return client;
        }

        [Fact]
        public void fullRunWhenDueThenDeltaRunsInTheWindow()
        {
            SettingsClient oneDealer = StandIns.servicesClient("OneDealer");
            oneDealer.name = "OneDealer-Mandant";
            oneDealer.seedsStatus = true;
            oneDealer.seedsTransferJobs = false;
            Settings settings = freshSettings(careClient(), oneDealer);
            // Imports are stored under carsClientId followed by "_" and the location id. The
            // location is unset here, so the folder name ends with the underscore.
            string carsFolder = Path.Combine(StandIns.config("folder"), "cars", settings.clients[0].carsClientId + "_");
            string output = run();
            Assert.Contains("Mandant Care-Mandant", output);
            Log first = log();
            Assert.False(first.isRunning);
            Assert.Equal("success", first.getLastEntry().status);
            Assert.Equal(new[] { "Care-Mandant", "OneDealer-Mandant" }, first.getLastEntry().clients);
            Assert.Contains(first.getLastEntry().messages, m => m.text == "(schrott.csv) schrott.csv: 2 Zeilen empfangen");
            // Only messages after the OneDealer header are counted, which excludes the Care
            // client's messages. The count of 2 means two CSV uploads succeeded for that client.
            Assert.Equal(2, first.getLastEntry().messages.SkipWhile(m => m.text != "Mandant OneDealer-Mandant").Count(m => m.text.Contains(".csv) OK: ")));
            Assert.Single(Directory.GetFiles(carsFolder, "import-*.xml"));
            // The ping service logs one line per ping, starting with the settings' clientId and a
            // semicolon.
            Assert.Contains(settings.clientId + ";", File.ReadAllText(Path.Combine(StandIns.config("folder"), "lantatec", "pings.log")));

            // not due again: the client in its window gets a delta run with the semagcars files only
            output = run();
            // The 0 is the Care client's id, given by addClient in freshSettings.
            Assert.Contains("Delta-Run 0", output);
            Log second = log();
            // The delta run appends a second entry, yet getLastEntry still returns the first. So a
            // delta entry does not count as the last full run.
            Assert.Equal(2, second.entries.Length);
            Assert.True(second.entries[1].delta);
            Assert.Equal("success", second.entries[1].status);
            Assert.Same(second.entries[0], second.getLastEntry());
            Assert.True(second.carsDeltaRuns.ContainsKey("0"));
            Assert.Equal(2, Directory.GetFiles(carsFolder, "import-*.xml").Length);
            // Import names sort in time order, so the last one is the delta upload, and it carries
            // no offerJobs element.
            Assert.DoesNotContain("<offerJobs>", File.ReadAllText(Directory.GetFiles(carsFolder, "import-*.xml").OrderBy(f => f).Last()));

            // within the interval: nothing
            Assert.DoesNotContain("Delta-Run", run());
            // The third run writes no new entry.
            Assert.Equal(2, log().entries.Length);
        }

        [Fact]
        public void failedUploadEndsInErrorAndSendsTheReport()
        {
            SettingsClient client = StandIns.servicesClient("AlphaPlus");
            client.seedsStatus = true;
            // A wrong seeds password makes the customer upload fail. The run still exits with 0,
            // because run() asserts that.
            client.seedsPassword = "falsch";
            client.seedsTransferJobs = false;
            Settings settings = freshSettings(client);
            run();
            LogEntry entry = log().getLastEntry();
            Assert.Equal("error", entry.status);
            Assert.Contains(entry.messages, m => m.text.StartsWith("(Kunden.csv) ERROR:"));
            // Error reports from all tests share one folder, so this run's report is the only one
            // that starts with its clientId and a semicolon.
            string report = Directory.GetFiles(Path.Combine(StandIns.config("folder"), "lantatec"), "error-*.txt")
                .Select(File.ReadAllText).Single(text => text.StartsWith(settings.clientId + ";"));
            Assert.Contains("] (Fahrzeuge.csv) ERROR: Benutzername oder Passwort falsch", report);
        }

        [Fact]
        public void settingsProblemsAndClientsWithoutServices()
        {
            // A fresh settings file is written and then deleted. Without any settings, Run.exe
            // exits normally and creates no log.
            freshSettings();
            File.Delete(Path.Combine(dataPath, "settings.xml"));
            run();
            Assert.False(File.Exists(Path.Combine(dataPath, "log.xml")));

            // Unclosed XML in the settings file still produces a log entry, with status error.
            File.WriteAllText(Path.Combine(dataPath, "settings.xml"), "<settings><client>");
            run();
            Assert.Equal("error", log().getLastEntry().status);

            // a client without services: an error once the log has earlier entries ...
            SettingsClient idle = StandIns.client("Care");
            idle.name = "Ohne Dienst";
            freshSettings(idle);
            // A hand-written earlier success entry means the run no longer counts as the first, so
            // the idle client is reported.
            File.WriteAllText(Path.Combine(dataPath, "log.xml"), "<log><entry time=\"2000-01-01T00:00:00\" status=\"success\" /></log>");
            run();
            Assert.Contains(log().getLastEntry().messages, m => m.text == "Für diesen Mandanten ist kein Dienst aktiviert.");
            // ... and dropped on the very first run
            File.Delete(Path.Combine(dataPath, "log.xml"));
            // Without a prior log, the idle client produces no entry at all.
            run();
            Assert.Empty(log().entries);
        }

        [Fact]
        public void logRunningStateSurvivesSaveAndLoad()
        {
            string path = Path.Combine(StandIns.tempDir(), "log.xml");
            // Loading a path with no file gives an empty log, not an exception.
            Log log = Log.load(path);
            Assert.Null(log.getLastEntry());
            // After addEntry the saved file reports isRunning, so other readers can see that a run
            // is in progress.
            log.addEntry();
            log.save();
            Assert.True(Log.load(path).isRunning);
            log.error("kaputt");
            // success after error leaves the status as error, as the assertion on the reloaded log
            // shows.
            log.success();
            // Opens a second entry for client "3" and records it in carsDeltaRuns. The next
            // message goes into that entry, not the first.
            log.startDeltaRun(new SettingsClient { id = "3", name = "D" });
            log.message("delta");
            log.save();

            Log loaded = Log.load(path);
            Assert.False(loaded.isRunning);
            Assert.Equal("error", loaded.getLastEntry().status);
            Assert.Equal("delta", loaded.entries[1].messages.Single().text);
            Assert.True(loaded.carsDeltaRuns.ContainsKey("3"));
        }
    }
}
