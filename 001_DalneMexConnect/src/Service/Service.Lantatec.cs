using System;
using System.ServiceModel;
using DalneMex.Connect.LantatecService;

namespace DalneMex.Connect.Service
{
    /// <summary>
    /// The installation's own LANTATEC service: ping after each run start, error reports and the
    /// version check of the updates page. Sends the installation's identity from the settings.
    /// </summary>
    public class Lantatec
    {
        private Settings settings;
        private LantatecPortTypeClient clientObj;

        public Lantatec(Settings settings)
        {
            this.settings = settings;
        }

        private LantatecPortTypeClient client
        {
            get
            {
                if (clientObj == null)
                {
                    if (settings.lantatecServiceUrl.StartsWith("https://"))
                    {
                        switch (settings.securityProtocol)
                        {
                            case "none":
                                break;
                            case "ssl3":
                                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;
                                break;
                            case "tls10":
                                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;
                                break;
                            case "tls11":
                                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls11;
                                break;
                            case "tls12":
                                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                                break;
                            default:
                                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                                break;
                        }
                    }
                    clientObj = new LantatecPortTypeClient(ServiceBinding.create(settings, settings.lantatecServiceUrl), new EndpointAddress(settings.lantatecServiceUrl));
                    ServiceBinding.setCredentials(clientObj, settings);
                }
                return clientObj;
            }
        }

        private static string checkReply(string reply)
        {
            if (reply == null || reply.StartsWith("ERROR:"))
            {
                throw new Exception("LANTATEC-Server: " + reply);
            }
            return reply;
        }

        /// <summary>
        /// Throws when the server cannot be reached or refuses the ping.
        /// </summary>
        public void ping(string version)
        {
            checkReply(client.ping(settings.clientId, settings.company, settings.contactName, settings.contactEmail, settings.contactPhone, settings.infoLocation, version));
        }

        public void errorReport(string version, string errorLog)
        {
            checkReply(client.errorReport(settings.clientId, settings.company, settings.contactName, settings.contactEmail, settings.contactPhone, settings.infoLocation, version, errorLog));
        }

        public string getVersion()
        {
            return checkReply(client.getVersion());
        }
    }
}
