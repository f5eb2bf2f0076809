/*
 * Sends selected CSV exports to a remote service, either over SFTP through WinSCP or, when SFTP is
 * off, as text through a SOAP uploadFile call; it can also query the date of the last invoice
 * import. Settings on the shared SettingsClient choose which of five export files go, the
 * transport, proxy use and text cleanup. uploadFiles walks the chosen files in a fixed order and
 * reports progress per file through reportingDelegate. The SOAP client is built on first use and
 * then reused.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using Seeds2Service = DalneMex.Connect.Seeds2Service;
using WinSCP;

namespace DalneMex.Connect.Service
{
    public class Seeds2
    {
        private SettingsClient clientSettings;
        /// <summary>
        /// Null until the client property first builds it; it is not rebuilt afterwards.
        /// </summary>
        private DalneMex.Connect.Seeds2Service.InterfaceApiPortTypeClient clientObj;
 

        public Seeds2(SettingsClient client)
        {
            clientSettings = client;
        }

        private DalneMex.Connect.Seeds2Service.InterfaceApiPortTypeClient client
        {
            get
            {
                if (clientObj == null)
                {
                    BasicHttpBinding binding = new BasicHttpBinding();
                    if (clientSettings.seedsUrl.StartsWith("https://"))
                    {
                        binding.Security.Mode = BasicHttpSecurityMode.Transport;
                        
                        // Called only for https endpoints, before the client is created, with the
                        // configured protocol setting.
                        ServiceBinding.setSecurityProtocol(clientSettings.seedsSecurityProtocol);
                    }
                    if (clientSettings.parent.proxyStatus)
                    {
                        if (clientSettings.parent.proxyServer.IndexOf("://") == -1)
                        { // missing protocol, constructing Uri will fail...
                            UriBuilder proxyUriBuilder = new UriBuilder("http", clientSettings.parent.proxyServer);
                            if (clientSettings.parent.proxyPort > 0)
                                proxyUriBuilder.Port = clientSettings.parent.proxyPort;
                            binding.ProxyAddress = proxyUriBuilder.Uri;
                        }
                        else
                        {
                            binding.ProxyAddress = new Uri(clientSettings.parent.proxyServer);
                        }
                        binding.UseDefaultWebProxy = false;
                        if (clientSettings.parent.proxyUsername.Length > 0)
                        {
                            binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic;
                        }
                    }
                    else if (clientSettings.parent.proxyDisableDefault) // Disable uses of local default proxy setting
                    {
                        binding.UseDefaultWebProxy = false;
                    }
                    else // Default - use local default proxy setting
                    {
                        binding.UseDefaultWebProxy = true;
                    }
                    binding.AllowCookies = true;
                    EndpointAddress address = new EndpointAddress(clientSettings.seedsUrl);
                    clientObj = new DalneMex.Connect.Seeds2Service.InterfaceApiPortTypeClient(binding, address);
                    if (clientSettings.parent.proxyStatus && clientSettings.parent.proxyUsername.Length > 0)
                    {
                        clientObj.ClientCredentials.UserName.UserName = clientSettings.parent.proxyUsername;
                        clientObj.ClientCredentials.UserName.Password = clientSettings.parent.proxyPassword;
                    }
                    // Optional here; the switch is process-wide, so once set it also affects other
                    // HTTP clients in the same process.
                    if (clientSettings.seedsSetAllowUnsafeHeaderParsing)
                    {
                        SetAllowUnsafeHeaderParsing20();
                    }
                }
                return clientObj;
            }
        }

        /// <summary>
        /// Returns the whole file as text. When seedsStripSpecialChars is set, it drops characters
        /// outside LF, CR, U+0020–U+007E and U+00A0–U+017F, so a tab is removed but ü stays.
        /// </summary>
        internal static string fetchFile(SettingsClient clientSettings, string path, string filename)
        {
            StreamReader sr = new StreamReader(path + @"\" + filename);
            string data;
            if (clientSettings.seedsStripSpecialChars)
            {
                data = System.Text.RegularExpressions.Regex.Replace(sr.ReadToEnd(), @"[^\u000A\u000D\u0020-\u007E\u00A0-\u017F]", "");
            }
            else
            {
                data = sr.ReadToEnd();
            }
            sr.Close();
            return data;
        }

        public delegate void reportingDelegate(string message, int percentage);

        /// <summary>
        /// Returns false only when an exception escapes. Per-file errors, whether a failed SFTP
        /// transfer or a reply starting ERROR:, are reported, but the loop goes on and the method
        /// still returns true. version becomes part of every remote file name.
        /// </summary>
        public bool uploadFiles(string path, reportingDelegate report, string version)
        {
            // Created in every case so the finally block can dispose it; it is opened only in SFTP
            // mode and goes unused otherwise.
            WinSCP.Session session = new Session();
            try
            {
                if (clientSettings.seedsSftpEnabled)
                {
                    WinSCP.SessionOptions sessionOptions = new SessionOptions();
                    sessionOptions.Protocol = WinSCP.Protocol.Sftp;
                    // In SFTP mode the same URL setting is passed as the host name.
                    sessionOptions.HostName = clientSettings.seedsUrl;
                    sessionOptions.UserName = clientSettings.seedsUsername;
                    sessionOptions.Password = clientSettings.seedsPassword;
                    // WinSCP checks the server's host key against this fingerprint when the
                    // session opens.
                    sessionOptions.SshHostKeyFingerprint = clientSettings.seedsSftpFingerprint;
                    // Proxy
                    if (clientSettings.parent.proxyStatus)
                    {
                        // HTTP
                        sessionOptions.AddRawSettings("ProxyMethod", "3");
                        // Server
                        sessionOptions.AddRawSettings("ProxyHost", clientSettings.parent.proxyServer);
                        // Port
                        if (clientSettings.parent.proxyPort > 0)
                        {
                            sessionOptions.AddRawSettings("ProxyPort", clientSettings.parent.proxyPort.ToString());
                        }
                        // Username
                        if (clientSettings.parent.proxyUsername.Length > 0)
                        {
                            sessionOptions.AddRawSettings("ProxyUsername", clientSettings.parent.proxyUsername);
                        }
                        // Passwort
                        if (clientSettings.parent.proxyPassword.Length > 0)
                        {
                            sessionOptions.AddRawSettings("ProxyPassword", clientSettings.parent.proxyPassword);
                        }
                    }
                    // Opening connects and authenticates; a failure throws into the catch below
                    // before any file is sent.
                    session.Open(sessionOptions);
                }

                report("Übertrage Daten an SEEDS-Server...", 0);
                // The five fixed slots keep the send order customers, cars, invoices, invoice
                // positions, vehicle purchases. Unselected slots stay empty and are skipped, and
                // filerange counts the chosen ones for the progress steps.
                string[] files = { "", "", "", "", "" };
                int filerange = 0;
                if (clientSettings.seedsTransferCustomers)
                {
                    files[0] = "Kunden";
                    filerange += 1;
                }
                if (clientSettings.seedsTransferCars)
                {
                    files[1] = "Fahrzeuge";
                    filerange += 1;
                }
                if (clientSettings.seedsTransferJobs)
                {
                    files[2] = "Rechnungen";
                    filerange += 1;
                    // Invoice positions are left out when dmsType equals the one value tested
                    // here.
                    if (clientSettings.dmsType != "Cidcar")
                    {
                        files[3] = "Rechnungspositionen";
                        filerange += 1;
                    }
                }
                if (clientSettings.seedsTransferVehicleorders)
                {
                    files[4] = "Fahrzeugkaeufe";
                    filerange += 1;
                }
                string data;
                string result;
                int x = 1;
                // With filerange 3, progress goes 33, 66, 99, and the final report sets 100. With
                // nothing selected the loop sends nothing and the method returns true.
                foreach (string filename in files)
                {
                    if (filename.Length == 0) continue;
                    if (clientSettings.seedsSftpEnabled)
                    {
                        // The local name is path\<name>.csv. The remote name adds a yyyyMMdd-HHmm
                        // timestamp from local time and -v<version>, under /files/. The false
                        // argument keeps the local file.
                        WinSCP.TransferOperationResult tresult = session.PutFiles(path + "\\" + filename + ".csv", "/files/"+ filename +"-" + System.DateTime.Now.ToString("yyyyMMdd-HHmm") + "-v" + version + ".csv", false, null);
                        if (tresult.IsSuccess)
                        {
                            report("(" + filename + ".csv) übertragen.", (100 / filerange) * x);
                        }
                        else
                        {
                            // A failure is reported with the normal progress value, not -1.
                            report("Fehler: " + tresult.ToString(), (100 / filerange) * x);
                        }
                    }
                    else
                    {
                        data = fetchFile(clientSettings, path, filename + ".csv");
                        // Only the send and close timeouts are set from soapTimeout here; open and
                        // receive keep the binding's defaults.
                        client.Endpoint.Binding.CloseTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                        client.Endpoint.Binding.SendTimeout = new TimeSpan(0, clientSettings.parent.soapTimeout, 0);
                        // The file content goes as a string, under the same timestamped name the
                        // SFTP path uses, without the folder.
                        result = client.uploadFile(clientSettings.seedsUsername, clientSettings.seedsPassword, filename + "-" + System.DateTime.Now.ToString("yyyyMMdd-HHmm") + "-v" + version + ".csv", data);
                        // Error detection relies only on the ERROR: prefix; any other reply counts
                        // as success.
                        if (result.StartsWith("ERROR:"))
                            report("(" + filename + ".csv) " + result, -1);
                        else
                            report("(" + filename + ".csv) " + result, (100 / filerange) * x);
                    }
                    x += 1;
                }
                report("", 100);
                return true;
            }
            catch (Exception e)
            {
                if (clientSettings.parent.debug)
                    report(e.ToString(), -1);
                else
                    report(e.Message + " (" + e.TargetSite + ", " + e.GetType() + ")\r\n" + e.InnerException, -1);
                return false;
            }
            finally
            {
                // Disposing also closes the WinSCP session if it was opened.
                session.Dispose();
            }
        }

        /// <summary>
        /// Returns the server's reply or, on any exception, the exception type and message as text.
        /// </summary>
        public string fetchJobDateLb()
        {
            try
            {
                return client.getLastInvoiceImport(clientSettings.seedsUsername, clientSettings.seedsPassword);
            }
            catch (Exception e)
            {
                return e.GetType() + " (" + e.Message + ")";
            }
        }

        /// <summary>
        /// Same reflection switch as in the cars client: sets useUnsafeHeaderParsing on the
        /// process-wide settings instance and returns whether the field was found and set.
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
