/*
 * Sends exported data files to a SOAP import service and reads back the latest-record dates it
 * holds for this client and location. Each upload compresses a file with an external bzip2.exe,
 * Base64-encodes the .bz2 bytes and passes them with the fixed key to one service operation. The
 * private client property builds the SOAP client on first use from the shared SettingsClient and
 * its parent's proxy, timeout and debug settings, and rebuilds it after a fault. Upload failures
 * become progress messages through the caller's reportingDelegate and a false result rather than
 * exceptions, and the date queries return error text instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using CarsService = DalneMex.Connect.CarsService;
using System.Diagnostics;
using System.Threading;
using DalneMex.Connect;

namespace DalneMex.Connect.Service
{
    public class Cars
    {
        /// <summary>
        /// Source of the endpoint URL and the client and location ids; its parent supplies the
        /// proxy settings, soapTimeout in minutes and the debug flag.
        /// </summary>
        private SettingsClient clientSettings;
        /// <summary>
        /// Cached SOAP client behind the client property; null until the first call reads that
        /// property.
        /// </summary>
        private DalneMex.Connect.CarsService.LantatecCarsPortClient clientObj;
        /// <summary>
        /// Passed as the first argument of every service call in this class.
        /// </summary>
        private const string auth_key = "YOUR_AUTH_KEY";
        /// <summary>
        /// Folder that must contain bzip2\bzip2.exe; fetchFile prefixes the executable path with
        /// it, so callers set it before uploading.
        /// </summary>
        public string path = "";

        /// <summary>
        /// Only stores the settings; no client is built until a method first reads the client
        /// property.
        /// </summary>
        public Cars(SettingsClient client)
        {
            clientSettings = client;
        }

        /// <summary>
        /// Built on first use so settings changed before then are picked up; after that the same
        /// instance is reused for every call.
        /// </summary>
        private DalneMex.Connect.CarsService.LantatecCarsPortClient client
        {
            get
            {
                // A call that failed with a communication error leaves the channel faulted; the
                // next call gets a new client.
                if (clientObj == null || clientObj.State == CommunicationState.Faulted)
                {
                    BasicHttpBinding binding = new BasicHttpBinding();
                    // TimeSpan(0, m, 0) is m minutes, so soapTimeout 5 gives the open, send,
                    // receive and close timeouts 5 minutes each.
                    binding.CloseTimeout = binding.SendTimeout = binding.ReceiveTimeout = binding.OpenTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                    // Only an https URL switches to transport security; any other scheme keeps the
                    // binding's default mode.
                    if (clientSettings.carsUrl.StartsWith("https://"))
                    {
                        binding.Security.Mode = BasicHttpSecurityMode.Transport;
                    }
                    if (clientSettings.parent.proxyStatus)
                    {
                        if (clientSettings.parent.proxyServer.IndexOf("://") == -1)
                        { // missing protocol, constructing Uri will fail...
                            // A bare host name becomes an http URI and takes proxyPort if it is
                            // positive; otherwise the URI keeps the scheme's default port 80.
                            UriBuilder proxyUriBuilder = new UriBuilder("http", clientSettings.parent.proxyServer);
                            if (clientSettings.parent.proxyPort > 0)
                                proxyUriBuilder.Port = clientSettings.parent.proxyPort;
                            binding.ProxyAddress = proxyUriBuilder.Uri;
                        }
                        else
                        {
                            // When the setting already has a scheme it is used as given and
                            // proxyPort is ignored, so any port must be part of the string.
                            binding.ProxyAddress = new Uri(clientSettings.parent.proxyServer);
                        }
                        // Turns off the system proxy so the explicit ProxyAddress is the one used.
                        binding.UseDefaultWebProxy = false;
                        if (clientSettings.parent.proxyUsername.Length > 0)
                        {
                            // Basic proxy authentication; the user name and password are placed on
                            // the client credentials once the client exists.
                            binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic;
                        }
                    }
                    else if (clientSettings.parent.proxyDisableDefault)
                    {
                        // Proxy off and the system default proxy also switched off, so requests go
                        // straight to the endpoint.
                        binding.UseDefaultWebProxy = false;
                    }
                    // Cookies the server sets are kept and sent back on later calls through this
                    // client.
                    binding.AllowCookies = true;
                    EndpointAddress address = new EndpointAddress(clientSettings.carsUrl);
                    clientObj = new DalneMex.Connect.CarsService.LantatecCarsPortClient(binding, address);
                    // Credentials can only be set on the built client, hence this second test of
                    // the same proxy settings.
                    if (clientSettings.parent.proxyStatus && clientSettings.parent.proxyUsername.Length > 0)
                    {
                        clientObj.ClientCredentials.UserName.UserName = clientSettings.parent.proxyUsername;
                        clientObj.ClientCredentials.UserName.Password = clientSettings.parent.proxyPassword;
                    }
                    // Runs for each newly built client; it relaxes HTTP header parsing for the
                    // whole process, and its true/false result is not used here.
                    SetAllowUnsafeHeaderParsing20();
                }
                return clientObj;
            }
        }

        /// <summary>
        /// Runs bzip2 -f on the file, waits for it to exit, then returns the Base64 text of
        /// file.bz2. bzip2 replaces the input with file.bz2 unless told to keep it, and -f lets it
        /// overwrite a .bz2 already there. If no .bz2 is produced, File.Open throws and the
        /// callers' catch turns that into a failed upload. The whole compressed file is held in
        /// memory, and the cast to int limits it to 2 GB.
        /// </summary>
        private string fetchFile(string file)
        {
            // Bzip2
            using (Process proc = Process.Start(path + @"\bzip2\bzip2.exe", @"-f """ + file + @""""))
                proc.WaitForExit();
            // Inhalt in einen String packen
            using (BinaryReader reader = new BinaryReader(File.Open(file + ".bz2", FileMode.Open)))
            {
                byte[] data = reader.ReadBytes((int)reader.BaseStream.Length);
                return Convert.ToBase64String(data);
            }
        }

        /// <summary>
        /// Callers pass 0 to 100 as progress; -1 marks a message that reports an error.
        /// </summary>
        public delegate void reportingDelegate(string message, int percentage);

        /// <summary>
        /// Uploads the numbered parts of file, one ImportBzip call each, and returns true only if
        /// every part's reply contains ok. Parts are named by inserting the counter before the
        /// extension: file C:\out\data.xml with fileCount 2 sends data1.xml, then data2.xml. Any
        /// exception that escapes the per-call retries, such as a missing part, ends the whole run
        /// with false.
        /// </summary>
        public bool uploadFile(string file, reportingDelegate report, int fileCount)
        {
            try
            {
                report("Übertrage Daten an LANTATEC-cars-Server...", 0);
                string data;
                string result;
                string fname;
                // Counts consecutive ip_locked replies for the current part; cleared once a part
                // gets any other reply.
                int retrycnt = 0;
                // Stays true unless some part's reply lacks ok; later parts are still sent after a
                // failed one.
                bool uploaded = true;

                // x advances only at the bottom, so the continue after an ip_locked reply handles
                // the same part again.
                for (int x = 1; x <= fileCount;)
                {
                    fname = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(file), System.IO.Path.GetFileNameWithoutExtension(file) + x.ToString() + System.IO.Path.GetExtension(file));
                    // Integer division: with fileCount 3 the steps are 33, 66 and 99, and the
                    // final report sets 100. With fileCount 0 the loop never runs and the method
                    // returns true.
                    report("Datei " + x.ToString() + " von " + fileCount.ToString() + ":", (100/fileCount) * x);
                    data = fetchFile(fname);
                    // Re-applies soapTimeout minutes to the current client's binding before each
                    // call; reading client here also builds it if needed.
                    client.Endpoint.Binding.CloseTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                    client.Endpoint.Binding.SendTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                    client.Endpoint.Binding.ReceiveTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                    client.Endpoint.Binding.OpenTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                    // Each failure type gets a fixed wait and one more attempt; a busy server gets
                    // two more, after 30 s and then 5 min. A failure of the last attempt goes to
                    // the outer catch. Every retry reads client again, so a faulted channel is
                    // replaced before the resend.
                    try
                    {
                        // The reply string is what the ip_locked and ok checks below inspect.
                        result = client.ImportBzip(auth_key, data);
                    }
                    catch (ServerTooBusyException)
                    {
                        report("Server ausgelastet. Warte 30 Sekunden und versuche es erneut.", 0);
                        Thread.Sleep(TimeSpan.FromSeconds(30));
                        try
                        {
                            result = client.ImportBzip(auth_key, data);
                        }
                        catch (ServerTooBusyException)
                        {
                            report("Server ausgelastet. Warte 5 Minuten und versuche es erneut.", 0);
                            Thread.Sleep(TimeSpan.FromSeconds(300));
                            result = client.ImportBzip(auth_key, data);
                        }
                    }
                    catch (TimeoutException)
                    {
                        report("Verbindungsabbruch (Timeout). Warte 2 Minuten und versuche es erneut.", 0);
                        Thread.Sleep(TimeSpan.FromSeconds(120));
                        result = client.ImportBzip(auth_key, data);
                    }
                    catch (System.ServiceModel.ProtocolException e)
                    {
                        report("Server ausgelastet (" + e.Message + "). Warte 5 Minuten und versuche es erneut.", 0);
                        Thread.Sleep(TimeSpan.FromSeconds(300));
                        result = client.ImportBzip(auth_key, data);
                    }
                    catch (System.ServiceModel.CommunicationException e)
                    {
                        report("Server antwortet nicht (" + e.Message + "). Warte 5 Minuten und versuche es erneut.", 0);
                        Thread.Sleep(TimeSpan.FromSeconds(300));
                        result = client.ImportBzip(auth_key, data);
                    }
                    // Fixed 10 s pause after every reply, whatever it says.
                    Thread.Sleep(TimeSpan.FromSeconds(10));
                    // Up to three resends of a locked part, waiting 30, 45 and 60 minutes (15 +
                    // retrycnt * 15). A fourth ip_locked reply falls through, clears the counter
                    // and, lacking ok, marks the upload failed.
                    if ((result.Contains("ip_locked")) && (retrycnt < 3))
                    {
                        retrycnt += 1;
                        int waittime = 15 + (retrycnt * 15);
                        report("Der Server hat die Anfrage blockiert. Warte " + waittime.ToString() + " Minuten und versuche es erneut.", 0);
                        Thread.Sleep(TimeSpan.FromSeconds(waittime * 60));
                        continue;
                    }
                    else
                    {
                        // Any reply other than ip_locked, or a fourth ip_locked in a row, starts
                        // the next part with a fresh counter.
                        retrycnt = 0;
                    }
                    // Success is a substring test: any reply that contains ok anywhere counts.
                    if (!result.Contains("ok"))
                    {
                        report("LANTATEC-cars-Server: Fehler:" + result, -1);
                        uploaded = false;
                    }
                    else
                        report("An LANTATEC-cars-Server übertragen.", (100 / fileCount) * x);
                    x += 1;
                }
                // Reached even when some parts failed; the return value carries the outcome.
                report("Übertragungen abgeschlossen.", 100);
                return uploaded;
            }
            catch (Exception e)
            {
                // With debug on, the full exception text with stack trace is reported; otherwise
                // only the message, the throwing method and the exception type.
                if (clientSettings.parent.debug)
                    report(e.ToString(), -1);
                else
                    report(e.Message + " (" + e.TargetSite + ", " + e.GetType() + ")", -1);
                // Parts not yet sent when the exception was thrown are never sent.
                return false;
            }
        }

        /// <summary>
        /// Sends one compressed file to FahrzeugabgleichBzip with the same retry policy as
        /// uploadFile. A reply containing ip_locked is reported and returns false, with no wait or
        /// resend. Otherwise true means the reply contains ok.
        /// </summary>
        public bool uploadAllCaroffersFile(string file, reportingDelegate report)
        {
            try
            {
                report("Übertrage Nummern der Bestandsfahrzeuge zum Datenabgleich an LANTATEC-cars-Server...", 0);
                string data = fetchFile(file);
                client.Endpoint.Binding.CloseTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                client.Endpoint.Binding.SendTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                client.Endpoint.Binding.ReceiveTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                client.Endpoint.Binding.OpenTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                string result;
                try
                {
                    // The handlers below resend the same data string, so the file is compressed
                    // only once per call.
                    result = client.FahrzeugabgleichBzip(auth_key, data);
                }
                catch (ServerTooBusyException)
                {
                    report("Server ausgelastet. Warte 30 Sekunden und versuche es erneut.", 0);
                    Thread.Sleep(TimeSpan.FromSeconds(30));
                    try
                    {
                        result = client.FahrzeugabgleichBzip(auth_key, data);
                    }
                    catch (ServerTooBusyException)
                    {
                        report("Server ausgelastet. Warte 5 Minuten und versuche es erneut.", 0);
                        Thread.Sleep(TimeSpan.FromSeconds(300));
                        result = client.FahrzeugabgleichBzip(auth_key, data);
                    }
                }
                catch (TimeoutException)
                {
                    report("Verbindungsabbruch (Timeout). Warte 2 Minuten und versuche es erneut.", 0);
                    Thread.Sleep(TimeSpan.FromSeconds(120));
                    result = client.FahrzeugabgleichBzip(auth_key, data);
                }
                catch (System.ServiceModel.ProtocolException e)
                {
                    report("Server ausgelastet (" + e.Message + "). Warte 5 Minuten und versuche es erneut.", 0);
                    Thread.Sleep(TimeSpan.FromSeconds(300));
                    result = client.FahrzeugabgleichBzip(auth_key, data);
                }
                catch (System.ServiceModel.CommunicationException e)
                {
                    report("Server antwortet nicht (" + e.Message + "). Warte 5 Minuten und versuche es erneut.", 0);
                    Thread.Sleep(TimeSpan.FromSeconds(300));
                    result = client.FahrzeugabgleichBzip(auth_key, data);
                }
                // The same fixed 10 s pause follows every reply.
                Thread.Sleep(TimeSpan.FromSeconds(10));
                // Checked before ok, so an ip_locked reply ends the method here.
                if (result.Contains("ip_locked"))
                {
                    report("Der Server hat die Anfrage blockiert.", -1);
                    return false;
                }
                if (!result.Contains("ok"))
                    report("LANTATEC-cars-Server: Fehler:" + result, -1);
                else
                    report("An LANTATEC-cars-Server übertragen.", 100);
                // Returns the same test that chose the message above.
                return result.Contains("ok");
            }
            catch (Exception e)
            {
                if (clientSettings.parent.debug)
                    report(e.ToString(), -1);
                else
                    report(e.Message + " (" + e.TargetSite + ", " + e.GetType() + ")", -1);
                return false;
            }
        }

        /// <summary>
        /// Same flow as uploadAllCaroffersFile, but the compressed file goes to
        /// Abgleich_Geloeschte_Daten.
        /// </summary>
        public bool uploadAllCustomersFile(string file, reportingDelegate report)
        {
            try
            {
                report("Übertrage Kundennummernliste zum Datenabgleich an LANTATEC-cars-Server...", 0);
                string data = fetchFile(file);
                client.Endpoint.Binding.CloseTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                client.Endpoint.Binding.SendTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                client.Endpoint.Binding.ReceiveTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                client.Endpoint.Binding.OpenTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                string result;
                try
                {
                    result = client.Abgleich_Geloeschte_Daten(auth_key, data);
                }
                catch (ServerTooBusyException)
                {
                    report("Server ausgelastet. Warte 30 Sekunden und versuche es erneut.", 0);
                    Thread.Sleep(TimeSpan.FromSeconds(30));
                    try
                    {
                        result = client.Abgleich_Geloeschte_Daten(auth_key, data);
                    }
                    catch (ServerTooBusyException)
                    {
                        report("Server ausgelastet. Warte 5 Minuten und versuche es erneut.", 0);
                        Thread.Sleep(TimeSpan.FromSeconds(300));
                        result = client.Abgleich_Geloeschte_Daten(auth_key, data);
                    }
                }
                catch (TimeoutException)
                {
                    report("Verbindungsabbruch (Timeout). Warte 2 Minuten und versuche es erneut.", 0);
                    Thread.Sleep(TimeSpan.FromSeconds(120));
                    result = client.Abgleich_Geloeschte_Daten(auth_key, data);
                }
                catch (System.ServiceModel.ProtocolException e)
                {
                    report("Server ausgelastet (" + e.Message + "). Warte 5 Minuten und versuche es erneut.", 0);
                    Thread.Sleep(TimeSpan.FromSeconds(300));
                    result = client.Abgleich_Geloeschte_Daten(auth_key, data);
                }
                catch (System.ServiceModel.CommunicationException e)
                {
                    report("Server antwortet nicht (" + e.Message + "). Warte 5 Minuten und versuche es erneut.", 0);
                    Thread.Sleep(TimeSpan.FromSeconds(300));
                    result = client.Abgleich_Geloeschte_Daten(auth_key, data);
                }
                Thread.Sleep(TimeSpan.FromSeconds(10));
                // No resend here: a locked reply fails the call at once.
                if (result.Contains("ip_locked"))
                {
                    report("Der Server hat die Anfrage blockiert.", -1);
                    return false;
                }
                if (!result.Contains("ok"))
                    report("LANTATEC-cars-Server: Fehler:" + result, -1);
                else
                    report("An LANTATEC-cars-Server übertragen.", 100);
                // True only when the reply contains ok; an ip_locked reply has already returned
                // false.
                return result.Contains("ok");
            }
            catch (Exception e)
            {
                if (clientSettings.parent.debug)
                    report(e.ToString(), -1);
                else
                    report(e.Message + " (" + e.TargetSite + ", " + e.GetType() + ")", -1);
                return false;
            }
        }

        /// <summary>
        /// Asks DatumLetzterKunde for this client and location and returns the value as text. On
        /// any exception it returns the exception type and message instead, so callers get a string
        /// either way and must tell the two apart by its content.
        /// </summary>
        public string fetchCustomerDateLb()
        {
            try
            {
                client.Endpoint.Binding.CloseTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                client.Endpoint.Binding.SendTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                client.Endpoint.Binding.ReceiveTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                client.Endpoint.Binding.OpenTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                return client.DatumLetzterKunde(auth_key, clientSettings.carsClientId, clientSettings.carsLocationId).ToString();
            }
            catch (Exception e)
            {
                return e.GetType() + " (" + e.Message + ")";
            }
        }

        /// <summary>
        /// Same pattern as fetchCustomerDateLb, calling DatumLetztesKundenfahrzeug.
        /// </summary>
        public string fetchCarDateLb()
        {
            try
            {
                client.Endpoint.Binding.CloseTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                client.Endpoint.Binding.SendTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                client.Endpoint.Binding.ReceiveTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                client.Endpoint.Binding.OpenTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                return client.DatumLetztesKundenfahrzeug(auth_key, clientSettings.carsClientId, clientSettings.carsLocationId).ToString();
            }
            catch (Exception e)
            {
                return e.GetType() + " (" + e.Message + ")";
            }
        }

        /// <summary>
        /// Same pattern as fetchCustomerDateLb, calling DatumLetzterWerkstattaufenthalt.
        /// </summary>
        public string fetchJobDateLb()
        {
            try
            {
                client.Endpoint.Binding.CloseTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                client.Endpoint.Binding.SendTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                client.Endpoint.Binding.ReceiveTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                client.Endpoint.Binding.OpenTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                return client.DatumLetzterWerkstattaufenthalt(auth_key, clientSettings.carsClientId, clientSettings.carsLocationId).ToString();
            }
            catch (Exception e)
            {
                return e.GetType() + " (" + e.Message + ")";
            }
        }

        /// <summary>
        /// Uses reflection on System.Net internals to set useUnsafeHeaderParsing on the
        /// process-wide settings instance, as the matching config setting would. Returns true only
        /// when the type, the instance and the field are all found and the field is set; if any
        /// lookup returns null it returns false.
        /// </summary>
        public static bool SetAllowUnsafeHeaderParsing20()
        {
            //Get the assembly that contains the internal class
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(typeof(System.Net.Configuration.SettingsSection));
            if (assembly != null)
            {
                //Use the assembly in order to get the internal type for the internal class
                Type settingsSectionType = assembly.GetType("System.Net.Configuration.SettingsSectionInternal");
                if (settingsSectionType != null)
                {
                    //Use the internal static property to get an instance of the internal settings class.
                    //If the static instance isn't created allready the property will create it for us.
                    object anInstance = settingsSectionType.InvokeMember("Section",
                      System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.NonPublic, null, null, new object[] { });
                    if (anInstance != null)
                    {
                        // An instance field of the static Section object, so the change holds for
                        // HTTP requests made afterwards anywhere in the process.
                        System.Reflection.FieldInfo result = settingsSectionType.GetField("useUnsafeHeaderParsing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        if (result != null)
                        {
                            result.SetValue(anInstance, true);
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
