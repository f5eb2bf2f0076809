using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace DalneMex.Connect
{
    public class LogEntryMessage
    {
        [XmlAttribute("time")]
        public DateTime time;

        [XmlText]
        public String text;
    }

    /// <summary>
    /// One run: a full run is "running" until success() closes it, a delta run (delta) is never
    /// marked as running. The status becomes "error" with the first error.
    /// </summary>
    public class LogEntry
    {
        [XmlAttribute("time")]
        public DateTime time = DateTime.Now;

        [XmlAttribute("status")]
        public String status = "running";

        [XmlAttribute("delta")]
        public Boolean delta = false;

        [XmlElement("client")]
        public List<String> clients = new List<String>();

        [XmlElement("message")]
        public List<LogEntryMessage> messagesList = new List<LogEntryMessage>();

        [XmlIgnore]
        public LogEntryMessage[] messages {
            get { return messagesList.ToArray(); }
        }

        public void addClient(String name)
        {
            clients.Add(name);
        }
    }

    public class LogDeltaRun
    {
        [XmlAttribute("client")]
        public String client;

        [XmlAttribute("time")]
        public DateTime time;
    }

    /// <summary>
    /// log.xml beside settings.xml: the runs of Run.exe and the time of each client's last cars
    /// delta run.
    /// </summary>
    [XmlRoot("log")]
    public class Log
    {
        [XmlIgnore]
        public static String savePath;

        [XmlElement("entry")]
        public List<LogEntry> entriesList = new List<LogEntry>();

        [XmlIgnore]
        public LogEntry[] entries {
            get { return entriesList.ToArray(); }
        }

        /// <summary>
        /// The entry that messages go to; it stays usable after removeCurrentEntry.
        /// </summary>
        [XmlIgnore]
        public LogEntry current;

        [XmlIgnore]
        public Dictionary<String, DateTime> carsDeltaRuns = new Dictionary<String, DateTime>();

        [XmlElement("carsDeltaRun")]
        public LogDeltaRun[] carsDeltaRunsList {
            get { return carsDeltaRuns.Select(run => new LogDeltaRun { client = run.Key, time = run.Value }).ToArray(); }
            set {
                if (value == null)
                    return;
                carsDeltaRuns = value.ToDictionary(run => run.client, run => run.time);
            }
        }

        /// <summary>
        /// True while a full run's entry has not been closed by success().
        /// </summary>
        [XmlIgnore]
        public Boolean isRunning {
            get { return entriesList.Any(entry => entry.status == "running"); }
        }

        /// <summary>
        /// The last full run, null when there is none.
        /// </summary>
        public LogEntry getLastEntry()
        {
            return entriesList.LastOrDefault(entry => !entry.delta);
        }

        public void addEntry()
        {
            current = new LogEntry();
            entriesList.Add(current);
        }

        public void startDeltaRun(SettingsClient client)
        {
            carsDeltaRuns[client.id] = DateTime.Now;
            current = new LogEntry { status = "success", delta = true };
            current.addClient(client.name);
            entriesList.Add(current);
        }

        public void removeCurrentEntry()
        {
            entriesList.Remove(current);
        }

        public void message(String text)
        {
            current.messagesList.Add(new LogEntryMessage { time = DateTime.Now, text = text });
        }

        public void error(String text)
        {
            message(text);
            current.status = "error";
        }

        public void success()
        {
            if (current.status != "error") {
                current.status = "success";
            }
        }

        /// <summary>
        /// A missing or unreadable file gives an empty log that saves to that path.
        /// </summary>
        public static Log load(String savePath)
        {
            Log.savePath = savePath;
            try {
                using (TextReader textReader = new StreamReader(savePath)) {
                    return (Log)new XmlSerializer(typeof(Log)).Deserialize(textReader);
                }
            } catch {
                return new Log();
            }
        }

        public void save()
        {
            using (TextWriter textWriter = new StreamWriter(Log.savePath)) {
                new XmlSerializer(typeof(Log)).Serialize(textWriter, this);
            }
        }
    }
}
