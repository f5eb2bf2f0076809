/*
 * Loads DalneMex.exe by reflection, creates its non-public Worker and calls its private
 * onElapsedTime handler once. It then polls log.xml until the run that the handler starts is no
 * longer running. Settings are saved in the same folder Run.exe reads, with one AlphaPlus client
 * that has lantatecStatus enabled.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using DalneMex.Connect;
using Xunit;

namespace DalneMex.Tests
{
    public class ServiceHostTests
    {
        [Fact]
        public void workerTickStartsRunExe()
        {
            string dataPath = "/usr/share/DalneMex/DalneMex";
            Directory.CreateDirectory(dataPath);
            File.Delete(Path.Combine(dataPath, "log.xml"));
            // a new install: no run folder yet, and Reifenbarometer is the client's only service
            if (Directory.Exists(Path.Combine(dataPath, "run")))
                Directory.Delete(Path.Combine(dataPath, "run"), true);
            Settings.savePath = Path.Combine(dataPath, "settings.xml");
            var settings = new Settings { scheduleTimeHours = 0, scheduleTimeMinutes = 0, scheduleSunday = true, lantatecServiceUrl = StandIns.config("lantatec") };
            SettingsClient client = StandIns.servicesClient("AlphaPlus");
            client.lantatecStatus = true;
            settings.addClient(client);
            settings.save();

            Assembly service = Assembly.LoadFrom(Path.Combine(StandIns.repo, "DalneMexRun", "bin", "Debug", "net48", "DalneMex.exe"));
            // The true argument allows Worker's non-public constructor.
            object worker = Activator.CreateInstance(service.GetType("DalneMex.Service.Worker"), true);
            // The handler is invoked directly with null sender and null event args, as a timer
            // tick would call it. The loop below waits for the run it starts.
            worker.GetType().GetMethod("onElapsedTime", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(worker, new object[] { null, null });

            LogEntry entry = null;
            // Up to 120 polls, 500 ms apart, which is about one minute. The loop stops early once
            // an entry exists and is no longer "running".
            for (int i = 0; i < 120 && (entry == null || entry.status == "running"); i++)
            {
                Thread.Sleep(500);
                entry = Log.load(Path.Combine(dataPath, "log.xml")).getLastEntry();
            }
            Assert.NotNull(entry);
            Assert.Equal("success", entry.status);
            Assert.Contains(entry.messages, m => m.text.StartsWith("Import: "));
        }
    }
}
