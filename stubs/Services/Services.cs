// Stand-in for the online services DalneMex uploads to (SEEDS v1 and v2, LANTATEC cars,
// LANTATEC Reifenbarometer, the LANTATEC installation service): one console host with WCF
// endpoints on 127.0.0.1 implementing the project's own contracts. What arrives is stored under
// the folder of stubs/services.conf, and every reply is computed from what is stored there.
// Usage: Services.exe services.conf
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Xml.Serialization;
using DalneMex.Connect;

namespace DalneMex.Stubs
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class Services : Connect.Seeds2Service.InterfaceApiPortType, Connect.SeedsService.SeedsPortType, Connect.CarsService.LantatecCarsPort,
        Connect.LantatecTyrepricesService.partsPortType, Connect.LantatecService.LantatecPortType
    {
        readonly Dictionary<string, string> config;
        readonly ConcurrentDictionary<string, string> tyrepricesSessions = new ConcurrentDictionary<string, string>();
        string folder { get { return config["folder"]; } }

        public Services(Dictionary<string, string> config)
        {
            this.config = config;
        }

        string store(string subfolder, string name, string content)
        {
            string dir = Directory.CreateDirectory(Path.Combine(folder, subfolder)).FullName;
            File.WriteAllText(Path.Combine(dir, Path.GetFileName(name)), content);
            return Path.Combine(dir, Path.GetFileName(name));
        }

        static int lineCount(string content)
        {
            return content.Split('\n').Count(line => line.Trim().Length > 0);
        }

        // SEEDS v2 and v1: files per user

        bool seedsLogin(string username, string password)
        {
            return username == config["seedsUser"] && password == config["seedsPassword"];
        }

        string seedsUpload(string version, string username, string password, string fileName, string fileContents)
        {
            if (!seedsLogin(username, password)) return "ERROR: Benutzername oder Passwort falsch";
            store(Path.Combine(version, username), fileName, fileContents);
            return "OK: " + fileName + " gespeichert, " + lineCount(fileContents) + " Zeilen";
        }

        public string uploadFile(string username, string password, string fileName, string fileContents)
        {
            return seedsUpload("seeds2", username, password, fileName, fileContents);
        }

        string Connect.SeedsService.SeedsPortType.uploadFile(string username, string password, string fileName, string fileContents)
        {
            return seedsUpload("seeds1", username, password, fileName, fileContents);
        }

        public string getLastInvoiceImport(string username, string password)
        {
            if (!seedsLogin(username, password)) return "ERROR: Benutzername oder Passwort falsch";
            string dir = Path.Combine(folder, "seeds2", username);
            // Rechnungen-yyyyMMdd-HHmm-vX.csv
            DateTime[] dates = Directory.Exists(dir) ? Directory.GetFiles(dir, "Rechnungen-*.csv")
                .Select(f => DateTime.ParseExact(Path.GetFileName(f).Substring(11, 13), "yyyyMMdd-HHmm", CultureInfo.InvariantCulture)).ToArray() : new DateTime[0];
            return dates.Length == 0 ? "ERROR: keine Rechnungen vorhanden" : dates.Max().ToString("yyyy-MM-dd");
        }

        // LANTATEC cars: bzip2 XML per client and location

        static string bunzip2(string base64)
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, Convert.FromBase64String(base64));
            var process = Process.Start(new ProcessStartInfo("bzip2", "-dc \"" + file + "\"") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false });
            string xml = process.StandardOutput.ReadToEnd();
            string error = process.StandardError.ReadToEnd();
            process.WaitForExit();
            File.Delete(file);
            if (process.ExitCode != 0) throw new Exception(error.Trim());
            return xml;
        }

        string carsImport(string auth_key, string data, string kind)
        {
            if (auth_key != config["carsAuthKey"]) return "error: auth_key ungültig";
            try
            {
                string xml = bunzip2(data);
                var header = System.Xml.Linq.XDocument.Parse(xml).Root;
                string client = (string)header.Attribute("kundennr") + "_" + (string)header.Attribute("standort");
                store(Path.Combine("cars", client), kind + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".xml", xml);
                return "ok: " + header.Elements().Count() + " Einträge";
            }
            catch (Exception e)
            {
                return "error: " + e.Message;
            }
        }

        public string ImportBzip(string auth_key, string data) { return carsImport(auth_key, data, "import"); }
        public string FahrzeugabgleichBzip(string auth_key, string data) { return carsImport(auth_key, data, "allOffers"); }
        public string Abgleich_Geloeschte_Daten(string auth_key, string data) { return carsImport(auth_key, data, "allCustomers"); }

        string latest(string auth_key, string kundennr, string standort, Func<LantatecCarsData, IEnumerable<string>> dates)
        {
            if (auth_key != config["carsAuthKey"]) return "error: auth_key ungültig";
            string dir = Path.Combine(folder, "cars", kundennr + "_" + standort);
            var serializer = new XmlSerializer(typeof(LantatecCarsData));
            var found = new List<DateTime>();
            foreach (string file in Directory.Exists(dir) ? Directory.GetFiles(dir, "import-*.xml") : new string[0])
            {
                using (var reader = new StreamReader(file))
                {
                    foreach (string date in dates((LantatecCarsData)serializer.Deserialize(reader)))
                    {
                        DateTime parsed;
                        if (DateTime.TryParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed)) found.Add(parsed);
                    }
                }
            }
            return found.Count == 0 ? "keine_daten_vorhanden" : ((long)(found.Max().ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds).ToString();
        }

        public string DatumLetzterKunde(string auth_key, string kundennr, string standort)
        {
            return latest(auth_key, kundennr, standort, data => data.customers.Select(c => c.user_update));
        }

        public string DatumLetztesKundenfahrzeug(string auth_key, string kundennr, string standort)
        {
            return latest(auth_key, kundennr, standort, data => data.cars.Select(c => c.user_update));
        }

        public string DatumLetzterWerkstattaufenthalt(string auth_key, string kundennr, string standort)
        {
            return latest(auth_key, kundennr, standort, data => data.jobs.Select(j => j.auftrag_datum));
        }

        // LANTATEC Reifenbarometer: session per login, CSV per import

        public string login(string username, string password)
        {
            if (username != config["tyrepricesUser"] || password != config["tyrepricesPassword"]) return "ERROR: Anmeldung fehlgeschlagen";
            string session = Guid.NewGuid().ToString("N");
            tyrepricesSessions[session] = username;
            return session;
        }

        public string import(string sessionId, string data)
        {
            string username;
            if (sessionId == null || !tyrepricesSessions.TryGetValue(sessionId, out username)) return "ERROR: Sitzung ungültig";
            store(Path.Combine("tyreprices", username), "import-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".csv", data);
            return (lineCount(data) - 1).ToString();
        }

        // LANTATEC installation service

        static string identity(string clientId, string company, string contactName, string contactEmail, string contactPhone, string infoLocation, string version)
        {
            return string.Join(";", clientId, company, contactName, contactEmail, contactPhone, infoLocation, version);
        }

        public string ping(string clientId, string company, string contactName, string contactEmail, string contactPhone, string infoLocation, string version)
        {
            string dir = Directory.CreateDirectory(Path.Combine(folder, "lantatec")).FullName;
            File.AppendAllText(Path.Combine(dir, "pings.log"), DateTime.Now.ToString("s") + ";" + identity(clientId, company, contactName, contactEmail, contactPhone, infoLocation, version) + "\n");
            return "ok";
        }

        public string errorReport(string clientId, string company, string contactName, string contactEmail, string contactPhone, string infoLocation, string version, string errorLog)
        {
            store("lantatec", "error-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".txt",
                identity(clientId, company, contactName, contactEmail, contactPhone, infoLocation, version) + "\n" + errorLog);
            return "ok";
        }

        public string getVersion()
        {
            return config["version"];
        }

        public static void Main(string[] args)
        {
            var config = File.ReadAllLines(args[0]).Where(line => line.Contains("=") && !line.StartsWith("#"))
                .ToDictionary(line => line.Substring(0, line.IndexOf('=')).Trim(), line => line.Substring(line.IndexOf('=') + 1).Trim());
            var services = new Services(config);
            var endpoints = new Dictionary<string, Type> {
                { "seeds2", typeof(Connect.Seeds2Service.InterfaceApiPortType) },
                { "seeds", typeof(Connect.SeedsService.SeedsPortType) },
                { "cars", typeof(Connect.CarsService.LantatecCarsPort) },
                { "lantatec", typeof(Connect.LantatecService.LantatecPortType) },
            };
            foreach (var endpoint in endpoints)
            {
                var host = new ServiceHost(services);
                host.AddServiceEndpoint(endpoint.Value, new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new Uri(config[endpoint.Key]));
                host.Open();
                Console.WriteLine(endpoint.Key + " " + config[endpoint.Key]);
            }
            RpcByBodyElement.serve(config["tyreprices"], services);
            Console.WriteLine("tyreprices " + config["tyreprices"]);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>
    /// The Reifenbarometer contract gives login and import the same SOAP action, which WCF's
    /// dispatcher cannot tell apart, so this endpoint reads the RPC envelope itself and calls the
    /// operation named by the body's element.
    /// </summary>
    static class RpcByBodyElement
    {
        static readonly System.Xml.Linq.XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";

        public static void serve(string url, Connect.LantatecTyrepricesService.partsPortType service)
        {
            var listener = new System.Net.HttpListener();
            listener.Prefixes.Add(url.TrimEnd('/') + "/");
            listener.Start();
            new Thread(() => {
                while (true)
                {
                    var context = listener.GetContext();
                    try
                    {
                        var call = System.Xml.Linq.XDocument.Load(context.Request.InputStream).Root.Element(soap + "Body").Elements().First();
                        string[] args = call.Elements().Select(e => e.Value).ToArray();
                        string result = call.Name.LocalName == "login" ? service.login(args[0], args[1]) : service.import(args[0], args[1]);
                        var reply = new System.Xml.Linq.XElement(soap + "Envelope", new System.Xml.Linq.XElement(soap + "Body",
                            new System.Xml.Linq.XElement(call.Name.Namespace + (call.Name.LocalName + "Response"), new System.Xml.Linq.XElement(call.Name.Namespace + "return", result))));
                        byte[] body = System.Text.Encoding.UTF8.GetBytes(reply.ToString(System.Xml.Linq.SaveOptions.DisableFormatting));
                        context.Response.ContentType = "text/xml; charset=utf-8";
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    catch (Exception e)
                    {
                        context.Response.StatusCode = 500;
                        Console.WriteLine(e);
                    }
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }
    }
}
