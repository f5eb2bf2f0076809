/*
 * Checks the weekly schedule rule of Settings and its XML save and load. onlyDays builds Settings
 * with only the given weekdays enabled and a 00:00 schedule time. isRunDue is then asked about
 * last-run times around today, and the round trip covers per-client attributes set by index and
 * strict loading of broken files.
 */
using System;
using System.IO;
using DalneMex.Connect;
using Xunit;

namespace DalneMex.Tests
{
    public class SettingsTests
    {
        static Settings onlyDays(params DayOfWeek[] days)
        {
            var settings = new Settings();
            settings.scheduleMonday = settings.scheduleTuesday = settings.scheduleWednesday = settings.scheduleThursday =
                settings.scheduleFriday = settings.scheduleSaturday = settings.scheduleSunday = false;
            foreach (var day in days)
                settings.setAttribute("schedule" + day, true);
            settings.scheduleTime = new DateTime(2000, 1, 1, 0, 0, 0);
            return settings;
        }

        [Fact]
        public void isRunDueFollowsWeekdaysAndTime()
        {
            DateTime today = DateTime.Today;
            // A last run at 23:59 yesterday, one minute before today's 00:00 slot.
            DateTime lateYesterday = today.AddDays(-1).AddHours(23).AddMinutes(59);
            // The slot after a run at 23:59 yesterday is today 00:00, unless today is not enabled.
            Assert.True(onlyDays(today.DayOfWeek).isRunDue(lateYesterday));
            Assert.False(onlyDays(today.AddDays(1).DayOfWeek).isRunDue(lateYesterday));
            // A run missed for days is due once.
            Assert.True(onlyDays(today.AddDays(1).DayOfWeek).isRunDue(today.AddDays(-8)));
            // Today's slot is used up by a run after it.
            Assert.False(onlyDays(today.DayOfWeek, today.AddDays(1).DayOfWeek).isRunDue(today.AddMinutes(1)));
            // With no weekday enabled, no run is ever due, even after a 30-day gap.
            Assert.False(onlyDays().isRunDue(today.AddDays(-30)));
        }

        [Fact]
        public void saveAndLoadRoundTrip()
        {
            string path = Path.Combine(Path.GetTempPath(), "dalnemex-settings-" + Guid.NewGuid() + ".xml");
            // Loading a missing file gives empty settings with no clients.
            var settings = Settings.load(path);
            Assert.Empty(settings.clients);
            settings.scheduleTime = new DateTime(2000, 1, 1, 6, 45, 0);
            settings.setAttribute("proxyPort", "8080");
            // The third argument is a client index. Setting index 1 yields two clients, ids "0"
            // and "1".
            settings.setAttribute("dmsTypeLabel", "C/A/R/E", 1);
            settings.setAttribute("carsDeltaExportToTime", new DateTime(2000, 1, 1, 19, 5, 0), 1);
            settings.save();

            var loaded = Settings.loadStrict(path);
            Assert.Equal(6, loaded.scheduleTimeHours);
            Assert.Equal(45, loaded.scheduleTimeMinutes);
            Assert.Equal(8080, loaded.proxyPort);
            Assert.Equal(2, loaded.clients.Length);
            Assert.Equal("1", loaded.clients[1].id);
            // The label "C/A/R/E" comes back as dmsType "Care".
            Assert.Equal("Care", loaded.clients[1].dmsType);
            Assert.Equal(new DateTime(2000, 1, 1, 19, 5, 0), loaded.clients[1].carsDeltaExportToTime);
            // Loading sets each client's parent to the Settings that contains it.
            Assert.Same(loaded, loaded.clients[1].parent);

            File.WriteAllText(path, "<settings><broken>");
            // load falls back to empty settings on broken XML, while loadStrict throws.
            Assert.Empty(Settings.load(path).clients);
            Assert.ThrowsAny<Exception>(() => Settings.loadStrict(path));
            File.Delete(path);
        }
    }
}
