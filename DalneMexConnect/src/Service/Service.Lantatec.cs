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
                        ServiceBinding.setSecurityProtocol(settings.securityProtocol);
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
