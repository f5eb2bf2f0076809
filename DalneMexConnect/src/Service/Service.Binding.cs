/*
 * Builds the WCF settings that the service clients share from the global Settings. create makes a
 * BasicHttpBinding for one URL, with transport security for https, an explicit proxy or the system
 * proxy turned off, cookies, and a single timeout. setSecurityProtocol changes the process-wide
 * ServicePointManager protocols, so it affects every later https connection and not just one
 * client. setCredentials puts the proxy user name and password on a client after it has been
 * built; Lantatec calls all three in that order, and Parts and Seeds call create and then
 * setCredentials.
 */
using System;
using System.ServiceModel;

namespace DalneMex.Connect.Service
{
    /// <summary>
    /// The binding the clients build from the global settings: transport security for https,
    /// the proxy settings and the SOAP timeout.
    /// </summary>
    static class ServiceBinding
    {
        public static BasicHttpBinding create(Settings settings, string url)
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            // Lifts the default limit on received message size so that large replies are not
            // rejected.
            binding.MaxReceivedMessageSize = int.MaxValue;
            // Only https addresses get Transport security; an http address keeps the default mode
            // of no security, because WCF rejects Transport mode on an http address.
            if (url.StartsWith("https://"))
            {
                binding.Security.Mode = BasicHttpSecurityMode.Transport;
            }
            if (settings.proxyStatus)
            {
                if (settings.proxyServer.IndexOf("://") == -1)
                { // missing protocol, constructing Uri will fail...
                    UriBuilder proxyUriBuilder = new UriBuilder("http", settings.proxyServer);
                    if (settings.proxyPort > 0)
                        proxyUriBuilder.Port = settings.proxyPort;
                    binding.ProxyAddress = proxyUriBuilder.Uri;
                }
                else
                {
                    // When the setting already contains a scheme, proxyPort is not used, so any
                    // port must be part of proxyServer itself.
                    binding.ProxyAddress = new Uri(settings.proxyServer);
                }
                // Turned off so that the binding sends traffic through ProxyAddress instead of the
                // system's default proxy.
                binding.UseDefaultWebProxy = false;
                if (settings.proxyUsername.Length > 0)
                {
                    // Asks for Basic proxy authentication; the user name and password themselves
                    // are set on each client by setCredentials.
                    binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic;
                }
            }
            else if (settings.proxyDisableDefault)
            {
                // With no proxy configured, this makes connections go direct instead of through
                // the system's default proxy.
                binding.UseDefaultWebProxy = false;
            }
            binding.AllowCookies = true;
            // soapTimeout is in minutes, so a value of 5 gives 00:05:00 for the open, send,
            // receive and close timeouts alike.
            TimeSpan timeout = new TimeSpan(0, settings.soapTimeout, 0);
            binding.CloseTimeout = binding.SendTimeout = binding.ReceiveTimeout = binding.OpenTimeout = timeout;
            return binding;
        }

        /// <summary>
        /// The protocols for https connections: a setting's value ssl3, tls10, tls11 or tls12 takes that
        /// one alone, none leaves them as they are, any other value takes TLS 1.0 to 1.2.
        /// </summary>
        public static void setSecurityProtocol(string securityProtocol)
        {
            // Leaves whatever protocols the process currently has in place.
            if (securityProtocol == "none")
            {
                // nothing to change
            }
            else if (securityProtocol == "ssl3")
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;
            }
            else if (securityProtocol == "tlsOnly")
            {
                // tlsOnly gives the same combination as the final else branch: TLS 1.0, 1.1 and
                // 1.2 OR-ed together.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;
                System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls11;
                System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
            }
            else if (securityProtocol == "tls10")
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;
            }
            else if (securityProtocol == "tls11")
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls11;
            }
            else if (securityProtocol == "tls12")
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            }
            else
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;
                System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls11;
                System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
            }
        }

        /// <summary>
        /// Proxy credentials, when the proxy needs them.
        /// </summary>
        public static void setCredentials<T>(ClientBase<T> client, Settings settings) where T : class
        {
            // Uses the same condition under which create asks for Basic proxy authentication, so
            // credentials are only attached when the binding expects them.
            if (settings.proxyStatus && settings.proxyUsername.Length > 0)
            {
                client.ClientCredentials.UserName.UserName = settings.proxyUsername;
                client.ClientCredentials.UserName.Password = settings.proxyPassword;
            }
        }
    }
}
