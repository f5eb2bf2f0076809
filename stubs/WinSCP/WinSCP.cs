// Stand-in for the WinSCP .NET assembly (WinSCPnet.dll), which NuGet does not serve here.
// Only the members that DalneMex calls; SFTP is done for real through SSH.NET, and a server
// whose host key does not match SshHostKeyFingerprint ("ssh-ed25519 256 aa:bb:…", MD5) is refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Renci.SshNet;

namespace WinSCP
{
    public enum Protocol
    {
        Sftp,
    }

    public sealed class SessionOptions
    {
        public Protocol Protocol { get; set; }
        public string HostName { get; set; }
        /// <summary>
        /// Defaults to 22 here, whereas in WinSCP the default 0 means the protocol's default port.
        /// Protocol is not read anywhere in this stub.
        /// </summary>
        public int PortNumber { get; set; } = 22;
        public string UserName { get; set; }
        public string Password { get; set; }
        public string SshHostKeyFingerprint { get; set; }
        internal readonly Dictionary<string, string> rawSettings = new Dictionary<string, string>();

        public void AddRawSettings(string setting, string value)
        {
            rawSettings[setting] = value;
        }
    }

    public sealed class TransferOptions
    {
    }

    public sealed class TransferOperationResult
    {
        public bool IsSuccess { get { return error == null; } }
        internal string fileName;
        internal string error;

        public override string ToString()
        {
            return IsSuccess ? fileName + " übertragen" : fileName + ": " + error;
        }
    }

    public sealed class Session : IDisposable
    {
        private SftpClient client;

        public void Open(SessionOptions sessionOptions)
        {
            string proxyHost;
            ConnectionInfo connectionInfo;
            var password = new PasswordAuthenticationMethod(sessionOptions.UserName, sessionOptions.Password ?? "");
            // ProxyMethod 3 is an HTTP proxy.
            if (sessionOptions.rawSettings.TryGetValue("ProxyHost", out proxyHost) && sessionOptions.rawSettings.TryGetValue("ProxyMethod", out string method) && method == "3")
            {
                string[] hostAndPort = proxyHost.Split(':');
                sessionOptions.rawSettings.TryGetValue("ProxyUsername", out string proxyUser);
                sessionOptions.rawSettings.TryGetValue("ProxyPassword", out string proxyPassword);
                int proxyPort = sessionOptions.rawSettings.TryGetValue("ProxyPort", out string port) ? int.Parse(port) : hostAndPort.Length > 1 ? int.Parse(hostAndPort[1]) : 80;
                connectionInfo = new ConnectionInfo(sessionOptions.HostName, sessionOptions.PortNumber, sessionOptions.UserName, ProxyTypes.Http,
                    hostAndPort[0], proxyPort, proxyUser, proxyPassword, password);
            }
            else
            {
                connectionInfo = new ConnectionInfo(sessionOptions.HostName, sessionOptions.PortNumber, sessionOptions.UserName, password);
            }
            client = new SftpClient(connectionInfo);
            string[] expected = (sessionOptions.SshHostKeyFingerprint ?? "").Split(' ');
            client.HostKeyReceived += (sender, e) =>
            {
                string fingerprint = string.Join(":", e.FingerPrint.Select(b => b.ToString("x2")));
                e.CanTrust = expected.Length == 3 && expected[0] == e.HostKeyName && string.Equals(expected[2], fingerprint, StringComparison.OrdinalIgnoreCase);
            };
            client.Connect();
        }

        /// <summary>
        /// Unlike WinSCP, localPath is opened as one file with no wildcards, remotePath is used as
        /// the full target file name, and options is ignored. A failure sets error on the single
        /// result instead of filling a Failures collection.
        /// </summary>
        public TransferOperationResult PutFiles(string localPath, string remotePath, bool remove, TransferOptions options)
        {
            var result = new TransferOperationResult { fileName = localPath };
            try
            {
                using (var stream = File.OpenRead(localPath))
                {
                    client.UploadFile(stream, remotePath, true);
                }
                if (remove)
                {
                    File.Delete(localPath);
                }
            }
            catch (Exception e)
            {
                result.error = e.Message;
            }
            return result;
        }

        public void Dispose()
        {
            if (client != null)
            {
                client.Dispose();
            }
        }
    }
}
