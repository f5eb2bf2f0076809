using System;
using System.Collections.Generic;
using System.IO;
using DalneMex.Connect;

namespace DalneMex.Tests
{
    /// <summary>
    /// Settings and folders for running the project's code against the stand-ins that
    /// stubs/start brings up on 127.0.0.1.
    /// </summary>
    static class StandIns
    {
        public static SettingsClient client(string dmsType)
        {
            var settings = new Settings();
            SettingsClient client = settings.getClient(0);
            client.dmsType = dmsType;
            client.odbcDataSource = dmsType;
            client.odbcUsername = "dms";
            client.odbcPassword = "dms";
            // nothing listens here: service lower bounds fall back
            client.seedsUrl = client.carsUrl = "http://127.0.0.1:9/";
            settings.soapTimeout = 1;
            return client;
        }

        public static string tempDir()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dalnemex-" + Guid.NewGuid())).FullName;
        }

        public static string[] lines(string dir, string file)
        {
            return File.ReadAllLines(Path.Combine(dir, file));
        }
    }

    class Reports
    {
        public readonly List<string> messages = new List<string>();
        public readonly List<string> errors = new List<string>();

        public void report(string message, int percentage)
        {
            (percentage == -1 ? errors : messages).Add(message);
        }
    }
}
