/*
 * Builds settings, clients and temp folders for tests that run against the local services started
 * by stubs/start. client() takes the client at index 0 of a new Settings, so each client has its
 * own parent, and proxy or timeout changes stay within one test. servicesClient overwrites the
 * URLs and credentials with values from stubs/services.conf. Reports collects what the upload
 * clients send to their callback.
 */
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
            // getClient(0) on a new Settings gives a client whose parent is that Settings, which
            // later tests change through client.parent.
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

        /// <summary>
        /// The checkout's root, from tests/bin/Debug/net48.
        /// </summary>
        public static readonly string repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));

        /// <summary>
        /// A value of stubs/services.conf, the online services stand-in's settings.
        /// </summary>
        public static string config(string key)
        {
            // The first line starting with the key and "=" wins. Its value is the rest of that
            // line, untrimmed. Because "=" is part of the match, the key "seeds" does not match a
            // "seeds2=" line.
            foreach (string line in File.ReadAllLines(Path.Combine(repo, "stubs", "services.conf")))
                if (line.StartsWith(key + "="))
                    return line.Substring(key.Length + 1);
            throw new KeyNotFoundException(key);
        }

        /// <summary>
        /// A client whose services point at the online services stand-in.
        /// </summary>
        public static SettingsClient servicesClient(string dmsType)
        {
            SettingsClient client = StandIns.client(dmsType);
            client.seedsUrl = config("seeds2");
            client.seedsUsername = config("seedsUser");
            client.seedsPassword = config("seedsPassword");
            client.carsUrl = config("cars");
            client.lantatecUrl = config("tyreprices");
            client.lantatecUsername = config("tyrepricesUser");
            client.lantatecPassword = config("tyrepricesPassword");
            // Parts uses a fixed port here, not a value from services.conf.
            client.partsUrl = "http://127.0.0.1:8086/services.asmx";
            client.partsUsername = client.partsPassword = "parts";
            client.partsUploadCode = "UP1";
            // Raises the timeout from 1 to 2 for clients that talk to running services.
            client.parent.soapTimeout = 2;
            client.parent.lantatecServiceUrl = config("lantatec");
            return client;
        }

        public static string tempDir()
        {
            // A new folder named with a GUID, so tests never share files.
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

        /// <summary>
        /// A percentage of -1 marks an error. Any other value, including progress numbers, counts
        /// as a message.
        /// </summary>
        public void report(string message, int percentage)
        {
            (percentage == -1 ? errors : messages).Add(message);
        }
    }
}
