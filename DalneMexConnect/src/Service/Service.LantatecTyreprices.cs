/*
 * Uploads a price CSV to a SOAP service. A client built on first use logs in with the configured
 * user name and password, and the session id it returns is passed to import together with the
 * cleaned file text. Proxy settings come from the SettingsClient parent, and any failure is
 * reported through reportingDelegate with a false result.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using LantatecTyrepricesService = DalneMex.Connect.LantatecTyrepricesService;

namespace DalneMex.Connect.Service
{
    public class LantatecTyreprices
    {
        private SettingsClient clientSettings;
        private DalneMex.Connect.LantatecTyrepricesService.partsPortTypeClient clientObj;
        /// <summary>
        /// Copied from the settings' URL once in the constructor, so later changes to that setting
        /// do not reach this instance.
        /// </summary>
        private string serviceUrl;
        
        public LantatecTyreprices(SettingsClient client)
        {
            clientSettings = client;
            serviceUrl = client.lantatecUrl;
        }

        /// <summary>
        /// Built on first use and kept for the lifetime of this instance; nothing here replaces it.
        /// </summary>
        private DalneMex.Connect.LantatecTyrepricesService.partsPortTypeClient client
        {
            get
            {
                if (clientObj == null)
                {
                    BasicHttpBinding binding = new BasicHttpBinding();
                    if (serviceUrl.StartsWith("https://"))
                    {
                        binding.Security.Mode = BasicHttpSecurityMode.Transport;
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
                    else if (clientSettings.parent.proxyDisableDefault)
                    {
                        binding.UseDefaultWebProxy = false;
                    }
                    binding.AllowCookies = true;
                    EndpointAddress address = new EndpointAddress(serviceUrl);
                    clientObj = new DalneMex.Connect.LantatecTyrepricesService.partsPortTypeClient(binding, address);
                    if (clientSettings.parent.proxyStatus && clientSettings.parent.proxyUsername.Length > 0)
                    {
                        // Proxy credentials go on the channel factory, which applies them to the
                        // channels the client opens.
                        clientObj.ChannelFactory.Credentials.UserName.UserName = clientSettings.parent.proxyUsername;
                        clientObj.ChannelFactory.Credentials.UserName.Password = clientSettings.parent.proxyPassword;
                    }
                }
                return clientObj;
            }
        }

        /// <summary>
        /// Reads the fixed-name CSV from the given folder and deletes every character outside LF,
        /// CR, U+0020–U+007E and U+00A0–U+017F. For example, a tab or € is dropped, while ä and ß
        /// are kept.
        /// </summary>
        private string fetchFile(string path)
        {
            string csvname = "LANTATEC-Reifenbarometer.csv";
            StreamReader sr = new StreamReader(path + @"\" + csvname);
            string data = sr.ReadToEnd();
            data = System.Text.RegularExpressions.Regex.Replace(data, @"[^\u000A\u000D\u0020-\u007E\u00A0-\u017F]", "");
            sr.Close();
            return data;
        }

        public delegate void reportingDelegate(string message, int percentage);

        /// <summary>
        /// Logs in, then imports. True means no exception was thrown; the import reply is only
        /// reported and never checked.
        /// </summary>
        public bool uploadFile(string path, reportingDelegate report)
        {
            try
            {
                report("Übertrage Daten an LANTATEC-Server...", 0);
                string sessionId = client.login(clientSettings.lantatecUsername, clientSettings.lantatecPassword);
                // The session id is shown in the progress text at 10 %.
                report("Login: " + sessionId, 10);
                string data = fetchFile(path);
                string result = client.import(sessionId, data);
                report("Import: " + result, 100);
                return true;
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
    }
}
