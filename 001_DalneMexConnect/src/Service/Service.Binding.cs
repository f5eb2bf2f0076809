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
            binding.MaxReceivedMessageSize = int.MaxValue;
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
                    binding.ProxyAddress = new Uri(settings.proxyServer);
                }
                binding.UseDefaultWebProxy = false;
                if (settings.proxyUsername.Length > 0)
                {
                    binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Basic;
                }
            }
            else if (settings.proxyDisableDefault)
            {
                binding.UseDefaultWebProxy = false;
            }
            binding.AllowCookies = true;
            TimeSpan timeout = new TimeSpan(0, settings.soapTimeout, 0);
            binding.CloseTimeout = binding.SendTimeout = binding.ReceiveTimeout = binding.OpenTimeout = timeout;
            return binding;
        }

        /// <summary>
        /// Proxy credentials, when the proxy needs them.
        /// </summary>
        public static void setCredentials<T>(ClientBase<T> client, Settings settings) where T : class
        {
            if (settings.proxyStatus && settings.proxyUsername.Length > 0)
            {
                client.ClientCredentials.UserName.UserName = settings.proxyUsername;
                client.ClientCredentials.UserName.Password = settings.proxyPassword;
            }
        }
    }
}
