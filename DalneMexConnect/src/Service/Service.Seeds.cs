/*
 * Uploads the selected SEEDS CSV exports of one client through the version 1 SOAP interface. The
 * set of files depends on the client's transfer switches and DMS type. Each file is read through
 * Seeds2.fetchFile and sent with a name that is stamped with the current time and the program
 * version. Progress and server replies go to the caller's delegate, where -1 marks an error. The
 * SOAP client is built on first use from the parent settings.
 */
using System;
using System.ServiceModel;
using DalneMex.Connect.SeedsService;

namespace DalneMex.Connect.Service
{
    /// <summary>
    /// SEEDS interface version 1: the SOAP file upload of Seeds2, without SFTP and without the
    /// job date lower bound.
    /// </summary>
    public class Seeds
    {
        private SettingsClient clientSettings;
        private SeedsPortTypeClient clientObj;

        public Seeds(SettingsClient client)
        {
            clientSettings = client;
        }

        private SeedsPortTypeClient client
        {
            get
            {
                if (clientObj == null)
                {
                    // Built once per Seeds instance, and all the uploads of a run share it.
                    clientObj = new SeedsPortTypeClient(ServiceBinding.create(clientSettings.parent, clientSettings.seedsUrl), new EndpointAddress(clientSettings.seedsUrl));
                    ServiceBinding.setCredentials(clientObj, clientSettings.parent);
                }
                return clientObj;
            }
        }

        public delegate void reportingDelegate(string message, int percentage);

        public bool uploadFiles(string path, reportingDelegate report, string version)
        {
            try
            {
                report("Übertrage Daten an SEEDS-Server...", 0);
                // Disabled entries stay in the array as empty strings, so the order is fixed and
                // the loop simply skips them. The job positions file is left out for the Cidcar
                // DMS.
                string[] files = {
                    clientSettings.seedsTransferCustomers ? "Kunden" : "",
                    clientSettings.seedsTransferCars ? "Fahrzeuge" : "",
                    clientSettings.seedsTransferJobs ? "Rechnungen" : "",
                    clientSettings.seedsTransferJobs && clientSettings.dmsType != "Cidcar" ? "Rechnungspositionen" : "",
                    clientSettings.seedsTransferVehicleorders ? "Fahrzeugkaeufe" : "",
                };
                // The number of enabled files is the divisor for progress: with customers and jobs
                // enabled on Cidcar, it is 2, so the steps are 50 and 100. When it is 0, the loop
                // skips every entry, so the division never runs.
                int filerange = Array.FindAll(files, name => name.Length > 0).Length;
                int x = 1;
                foreach (string filename in files)
                {
                    if (filename.Length == 0) continue;
                    string data = Seeds2.fetchFile(clientSettings, path, filename + ".csv");
                    // The remote name has the pattern name-yyyyMMdd-HHmm-v<version>.csv, built
                    // from the local time of each upload.
                    string result = client.uploadFile(clientSettings.seedsUsername, clientSettings.seedsPassword, filename + "-" + DateTime.Now.ToString("yyyyMMdd-HHmm") + "-v" + version + ".csv", data);
                    // A reply that starts with "ERROR:" is reported as -1 but does not stop the
                    // remaining uploads or change the return value.
                    report("(" + filename + ".csv) " + result, result.StartsWith("ERROR:") ? -1 : (100 / filerange) * x);
                    x += 1;
                }
                report("", 100);
                return true;
            }
            catch (Exception e)
            {
                // Outside debug mode, the inner exception is added after the message, the method
                // and the type.
                if (clientSettings.parent.debug)
                    report(e.ToString(), -1);
                else
                    report(e.Message + " (" + e.TargetSite + ", " + e.GetType() + ")\r\n" + e.InnerException, -1);
                return false;
            }
        }
    }
}
