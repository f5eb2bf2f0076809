/*
 * Calls the upload clients Seeds2, Seeds, Parts, Cars, LantatecTyreprices and Lantatec directly
 * against the local services. It checks what they report through the Reports callback, and the
 * files those services store under the configured folder. Most tests run a success case first,
 * then repeat it with a wrong password, a wrong host key or an unreachable host. ConnectProxy
 * provides a one-connection HTTP CONNECT tunnel, so the SFTP path can be tested through a proxy.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DalneMex.Connect;
using DalneMex.Connect.Service;
using Xunit;

namespace DalneMex.Tests
{
    /// <summary>
    /// The upload clients against the running stand-ins (stubs/start).
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// Resolves a path under the "folder" value of services.conf, where the local services keep
        /// the files they receive.
        /// </summary>
        static string stored(params string[] parts)
        {
            return Path.Combine(new[] { StandIns.config("folder") }.Concat(parts).ToArray());
        }

        [Fact]
        public void seeds2UploadsFilesAndAnswersTheLastInvoiceDate()
        {
            SettingsClient client = StandIns.servicesClient("Care");
            string dir = StandIns.tempDir();
            foreach (string name in new[] { "Kunden", "Fahrzeuge", "Rechnungen", "Rechnungspositionen" })
                File.WriteAllText(Path.Combine(dir, name + ".csv"), "KDNR;NAME\n1001;Becker\u2603\n");
            var reports = new Reports();
            // The last argument is the version tag, which appears as "-v9.9" in the stored file
            // names.
            Assert.True(new Seeds2(client).uploadFiles(dir, reports.report, "9.9"));
            Assert.Empty(reports.errors);
            Assert.Contains(reports.messages, m => m.StartsWith("(Rechnungspositionen.csv) OK: Rechnungspositionen-") && m.EndsWith("-v9.9.csv gespeichert, 2 Zeilen"));
            // File names sort in time order, so Last() picks this run's customer upload.
            string upload = Directory.GetFiles(stored("seeds2", "seeds"), "Kunden-*-v9.9.csv").OrderBy(f => f).Last();
            // special characters are stripped
            Assert.Equal("KDNR;NAME\n1001;Becker\n", File.ReadAllText(upload));
            // After an upload, the job lower bound comes back as today's date in yyyy-MM-dd form.
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), new Seeds2(client).fetchJobDateLb());

            client.seedsPassword = "falsch";
            reports = new Reports();
            // With a wrong password over HTTP, uploadFiles still returns true. Each of the four
            // files gets its own login error.
            Assert.True(new Seeds2(client).uploadFiles(dir, reports.report, "9.9"));
            Assert.Equal(4, reports.errors.Count(e => e.Contains("ERROR: Benutzername oder Passwort falsch")));
            // fetchJobDateLb reports failure as a string that starts with "ERROR:" rather than by
            // throwing.
            Assert.StartsWith("ERROR:", new Seeds2(client).fetchJobDateLb());

            // SEEDS version 1
            client = StandIns.servicesClient("Cidcar");
            client.seedsUrl = StandIns.config("seeds");
            reports = new Reports();
            Assert.True(new Seeds(client).uploadFiles(dir, reports.report, "9.9"));
            Assert.Empty(reports.errors);
            // The version-1 client reports three OK uploads for the same folder.
            Assert.Equal(3, reports.messages.Count(m => m.Contains(" OK: ")));
        }

        [Fact]
        public void seeds2OverSftpChecksTheHostKey()
        {
            SettingsClient client = StandIns.servicesClient("Cidcar");
            client.seedsSftpEnabled = true;
            client.seedsUrl = "127.0.0.1";
            client.seedsTransferJobs = false;
            // The expected host key is read from the stored sftp-fingerprint file, so a matching
            // server passes the check.
            client.seedsSftpFingerprint = File.ReadAllText(stored("sftp-fingerprint")).Trim();
            string dir = StandIns.tempDir();
            string marker = Guid.NewGuid().ToString();
            File.WriteAllText(Path.Combine(dir, "Kunden.csv"), marker);
            File.WriteAllText(Path.Combine(dir, "Fahrzeuge.csv"), "F");
            var reports = new Reports();
            Assert.True(new Seeds2(client).uploadFiles(dir, reports.report, "9.9"));
            Assert.Empty(reports.errors);
            // Skip(1) passes over the first message. The next two are the per-file transfer lines,
            // in upload order.
            Assert.Equal(new[] { "(Kunden.csv) übertragen.", "(Fahrzeuge.csv) übertragen." }, reports.messages.Skip(1).Take(2));
            // The SFTP server stores uploads in /files. The random marker identifies this test's
            // customer file among earlier ones.
            Assert.Contains(Directory.GetFiles("/files", "Kunden-*-v9.9.csv"), f => File.ReadAllText(f) == marker);

            client.seedsSftpFingerprint = "ssh-ed25519 256 00:11:22:33:44:55:66:77:88:99:aa:bb:cc:dd:ee:ff";
            // A fingerprint that does not match makes uploadFiles return false.
            Assert.False(new Seeds2(client).uploadFiles(dir, new Reports().report, "9.9"));
            client.seedsSftpFingerprint = File.ReadAllText(stored("sftp-fingerprint")).Trim();
            // through an HTTP proxy on its own port; the session ends with the upload
            using (var proxy = new ConnectProxy())
            {
                // Proxy settings live on the parent Settings, so they affect every client that
                // shares it.
                client.parent.proxyStatus = true;
                client.parent.proxyServer = "127.0.0.1";
                client.parent.proxyPort = proxy.port;
                Assert.True(new Seeds2(client).uploadFiles(dir, new Reports().report, "9.9"));
                // Waits up to 5 seconds for the tunnel to close, which shows that the SFTP session
                // ended after the upload.
                Assert.True(proxy.closed.Wait(5000));
                // Reset inside the using block, so later calls connect directly again.
                client.parent.proxyStatus = false;
            }
            client.seedsPassword = "falsch";
            reports = new Reports();
            // Over SFTP a wrong password returns false with a single error, unlike the HTTP path,
            // which reports one error per file.
            Assert.False(new Seeds2(client).uploadFiles(dir, reports.report, "9.9"));
            Assert.Single(reports.errors);
        }

        /// <summary>
        /// An HTTP proxy for one CONNECT tunnel; closed is set when the client ends it.
        /// </summary>
        sealed class ConnectProxy : IDisposable
        {
            /// <summary>
            /// Port 0 lets the OS choose a free port. port reads the chosen one, which is only
            /// valid after Start().
            /// </summary>
            readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly ManualResetEventSlim closed = new ManualResetEventSlim();
            public int port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

            public ConnectProxy()
            {
                listener.Start();
                // Accepts exactly one connection. tunnel runs on the continuation, not on the
                // test's thread.
                listener.AcceptTcpClientAsync().ContinueWith(accepted => tunnel(accepted.Result));
            }

            void tunnel(TcpClient client)
            {
                NetworkStream stream = client.GetStream();
                string request = "";
                // Reads one byte at a time until the blank line that ends the headers, so no
                // tunnelled byte is consumed. It also stops at end of stream.
                for (int b; !request.EndsWith("\r\n\r\n") && (b = stream.ReadByte()) >= 0;)
                    request += (char)b;
                // The request line has the form "CONNECT host:port HTTP/1.x". The second token is
                // split into host and port.
                string[] target = request.Split(' ')[1].Split(':');
                TcpClient server = new TcpClient(target[0], int.Parse(target[1]));
                byte[] established = Encoding.ASCII.GetBytes("HTTP/1.0 200 Connection established\r\n\r\n");
                stream.Write(established, 0, established.Length);
                // The server-to-client copy runs in the background, without waiting. The
                // client-to-server copy blocks until the client closes its side, and the
                // IOException raised when a side drops is ignored.
                server.GetStream().CopyToAsync(stream);
                try { stream.CopyTo(server.GetStream()); } catch (IOException) { }
                server.Close();
                client.Close();
                // Set only after both sockets are closed. This is what the test waits on.
                closed.Set();
            }

            public void Dispose()
            {
                // Stops accepting connections. A tunnel that is already open is not closed by
                // this.
                listener.Stop();
            }
        }

        [Fact]
        public void unreachableServerReturnsFalseWithAnErrorReport()
        {
            // client() points the seeds URL at a local port where nothing listens, and parts is
            // given the same URL.
            SettingsClient client = StandIns.client("Care");
            client.partsUrl = client.seedsUrl;
            string dir = StandIns.tempDir();
            File.WriteAllText(Path.Combine(dir, "Kunden.csv"), "x");
            var reports = new Reports();
            client.seedsTransferCars = client.seedsTransferJobs = false;
            Assert.False(new Seeds2(client).uploadFiles(dir, reports.report, "1"));
            Assert.False(new Parts(client).uploadFiles(dir, reports.report));
            // One error from Seeds2 and one from Parts, and both uploads return false.
            Assert.Equal(2, reports.errors.Count);
        }

        [Fact]
        public void carsUploadsBzip2FilesAndAnswersLowerBoundsFromThem()
        {
            SettingsClient client = StandIns.servicesClient("Care");
            client.carsClientId = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            client.carsLocationId = "1";
            var cars = new Cars(client) { path = Path.Combine(StandIns.repo, "stubs") };
            // Before any upload for this random carsClientId, the service answers with its no-data
            // marker.
            Assert.Equal("keine_daten_vorhanden", cars.fetchJobDateLb());

            string dir = StandIns.tempDir();
            LantatecCarsData.savePath = dir + "\\semagcars.xml";
            // entriesMax = 1 puts the customer and the job in separate files. That is why two
            // transfers and two import files are expected.
            var data = new LantatecCarsData { kundennr = client.carsClientId, standort = "1", entriesMax = 1 };
            data.addCustomer(new LantatecCarsDataCustomer { kd_nr = "1", user_update = "2024-03-15" });
            data.addJob(new LantatecCarsDataJob { auftrag_nr = "A1", auftrag_datum = "2024-05-02" });
            data.save();
            var reports = new Reports();
            Assert.True(cars.uploadFile(dir + "\\semagcars.xml", reports.report, data.fileCount));
            Assert.Empty(reports.errors);
            Assert.Equal(2, reports.messages.Count(m => m == "An LANTATEC-cars-Server übertragen."));
            Assert.Equal(2, Directory.GetFiles(stored("cars", client.carsClientId + "_1"), "import-*.xml").Length);
            // Lower bounds come back as Unix seconds. Comparing their local date with user_update
            // and auftrag_datum shows the bounds come from the uploaded data.
            Assert.Equal(new DateTime(2024, 3, 15), Care_UnixTime(cars.fetchCustomerDateLb()));
            Assert.Equal(new DateTime(2024, 5, 2), Care_UnixTime(cars.fetchJobDateLb()));
            // No car was uploaded, so the car bound is still the no-data marker.
            Assert.Equal("keine_daten_vorhanden", cars.fetchCarDateLb());

            LantatecCarsDataAllCustomers.savePath = dir + "\\semagcars_all.xml";
            var all = new LantatecCarsDataAllCustomers { kundennr = client.carsClientId, standort = "1" };
            all.getCustomer(1);
            all.save();
            Assert.True(cars.uploadAllCustomersFile(dir + "\\semagcars_all.xml", reports.report));
            LantatecCarsDataAllCaroffers.savePath = dir + "\\semagcars_allOffers.xml";
            new LantatecCarsDataAllCaroffers { kundennr = client.carsClientId, standort = "1" }.save();
            Assert.True(cars.uploadAllCaroffersFile(dir + "\\semagcars_allOffers.xml", reports.report));
            Assert.Empty(reports.errors);
            // The all-customers and all-offers uploads each leave one file in the same client
            // folder.
            Assert.Single(Directory.GetFiles(stored("cars", client.carsClientId + "_1"), "allCustomers-*.xml"));
            Assert.Single(Directory.GetFiles(stored("cars", client.carsClientId + "_1"), "allOffers-*.xml"));
        }

        /// <summary>
        /// Treats the string as seconds since the Unix epoch. ToLocalTime reads the
        /// Unspecified-kind DateTime as UTC. For example, "86400" is one day after the epoch in
        /// UTC, and the local date can differ near midnight.
        /// </summary>
        static DateTime Care_UnixTime(string seconds)
        {
            return new DateTime(1970, 1, 1).AddSeconds(double.Parse(seconds)).ToLocalTime().Date;
        }

        [Fact]
        public void tyrepricesLogsInAndImports()
        {
            SettingsClient client = StandIns.servicesClient("AlphaPlus");
            string dir = StandIns.tempDir();
            // One header line and one data row, so the import reports 1.
            File.WriteAllText(Path.Combine(dir, "LANTATEC-Reifenbarometer.csv"), "Artikel;Preis;Menge\n2055516;89.90;4\n");
            var reports = new Reports();
            bool uploaded = new LantatecTyreprices(client).uploadFile(dir, reports.report);
            Assert.Empty(reports.errors);
            Assert.True(uploaded);
            Assert.Contains("Import: 1", reports.messages);

            client.lantatecPassword = "falsch";
            reports = new Reports();
            // With a wrong password the login fails, but the import is still attempted and reports
            // an invalid session. Both lines arrive as messages, not as errors.
            new LantatecTyreprices(client).uploadFile(dir, reports.report);
            Assert.Contains("Login: ERROR: Anmeldung fehlgeschlagen", reports.messages);
            Assert.Contains("Import: ERROR: Sitzung ungültig", reports.messages);
        }

        [Fact]
        public void partsUploadsTheThreeFilesToTheQuanoriaService()
        {
            SettingsClient client = StandIns.servicesClient("Care");
            string dir = StandIns.tempDir();
            foreach (string name in new[] { "akt", "ueber", "schrott" })
                File.WriteAllText(Path.Combine(dir, name + ".csv"), "###001;kopf\n" + name + ";1\n");
            var reports = new Reports();
            Assert.True(new Parts(client).uploadFiles(dir, reports.report));
            Assert.Empty(reports.errors);
            Assert.Contains("(ueber.csv) ueber.csv: 2 Zeilen empfangen", reports.messages);
            // The parts service stores the file content unchanged.
            Assert.Equal("###001;kopf\nschrott;1\n", File.ReadAllText("/tmp/dalnemex-quanoria/1/schrott.csv"));

            client.partsPassword = "falsch";
            Assert.False(new Parts(client).uploadFiles(dir, reports.report));
            // A failed parts login returns false and reports an error, unlike the tyre price
            // client.
            Assert.Contains("LANTATEC-parts-Server: Anmeldung fehlgeschlagen.", reports.errors);
        }

        [Fact]
        public void lantatecPingErrorReportAndVersion()
        {
            Settings settings = StandIns.servicesClient("Care").parent;
            settings.clientId = "C" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var lantatec = new Lantatec(settings);
            lantatec.ping("9.9");
            // The ping line is the clientId, five empty fields and the version, separated by
            // semicolons.
            Assert.Contains(settings.clientId + ";;;;;;9.9", File.ReadAllText(stored("lantatec", "pings.log")));
            lantatec.errorReport("9.9", "[10:00:00] Fehler\n");
            Assert.Contains(Directory.GetFiles(stored("lantatec"), "error-*.txt"), f => File.ReadAllText(f).StartsWith(settings.clientId));
            // getVersion returns the version configured in services.conf.
            Assert.Equal(StandIns.config("version"), lantatec.getVersion());

            settings.lantatecServiceUrl = "http://127.0.0.1:9/";
            // An unreachable ping service throws, rather than reporting the failure.
            Assert.ThrowsAny<Exception>(() => new Lantatec(settings).ping("9.9"));
        }
    }
}
