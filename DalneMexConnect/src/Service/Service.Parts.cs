/*
 * Uploads the three parts CSV files from one folder to the parts web service for one client. The
 * SOAP client is built on first use from the client's parent settings. uploadFiles logs in to get
 * a dealer id and then uploads each file in a fixed order. Progress goes to the caller's delegate,
 * where -1 marks an error. The method returns false on a refused login, on any failed upload, or
 * on an exception.
 */
using System;
using System.IO;
using System.ServiceModel;
using DalneMex.Connect.QuanoriaService;

namespace DalneMex.Connect.Service
{
    /// <summary>
    /// LANTATEC parts: uploads akt.csv, ueber.csv and schrott.csv to the Quanoria parts exchange
    /// at partsUrl, logged in with the parts credentials.
    /// </summary>
    public class Parts
    {
        private SettingsClient clientSettings;
        private ServicesSoapClient clientObj;
        /// <summary>
        /// The fixed upload order; progress steps are counted against the length of this array.
        /// </summary>
        private static readonly string[] files = { "akt.csv", "ueber.csv", "schrott.csv" };

        public Parts(SettingsClient client)
        {
            clientSettings = client;
        }

        private ServicesSoapClient client
        {
            get
            {
                // Built once per Parts instance and reused for the login and every upload.
                if (clientObj == null)
                {
                    clientObj = new ServicesSoapClient(ServiceBinding.create(clientSettings.parent, clientSettings.partsUrl), new EndpointAddress(clientSettings.partsUrl));
                    ServiceBinding.setCredentials(clientObj, clientSettings.parent);
                }
                return clientObj;
            }
        }

        public delegate void reportingDelegate(string message, int percentage);

        public bool uploadFiles(string path, reportingDelegate report)
        {
            try
            {
                report("Übertrage Daten an LANTATEC-parts-Server...", 0);
                // The service returns the dealer id, which is later passed with each upload; 0 or
                // a negative value means the login was refused.
                int dealerId = client.login(clientSettings.partsUsername, clientSettings.partsPassword);
                if (dealerId <= 0)
                {
                    report("LANTATEC-parts-Server: Anmeldung fehlgeschlagen.", -1);
                    return false;
                }
                bool success = true;
                int x = 1;
                foreach (string filename in files)
                {
                    FileObject fileObject = new FileObject();
                    fileObject.fileName = filename;
                    // A missing file throws here and goes to the catch block, so any files after
                    // it are not uploaded.
                    fileObject.fileContent = File.ReadAllBytes(path + "\\" + filename);
                    WebServiceResponse response = client.uploadFile(ref fileObject, clientSettings.partsUploadCode, (short)dealerId, clientSettings.partsFeedbackEmail);
                    // Progress uses integer division, 100 / 3 = 33, so the three successes report
                    // 33, 66 and 99 before the final 100; a failed file reports -1, but the loop
                    // still goes on to the next one.
                    report("(" + filename + ") " + response.message, response.success ? (100 / files.Length) * x : -1);
                    // Once any upload fails, success stays false.
                    success &= response.success;
                    x += 1;
                }
                report("", 100);
                return success;
            }
            catch (Exception e)
            {
                // In debug mode the full exception text with its stack trace is reported;
                // otherwise only the message, the failing method and the exception type.
                if (clientSettings.parent.debug)
                    report(e.ToString(), -1);
                else
                    report(e.Message + " (" + e.TargetSite + ", " + e.GetType() + ")", -1);
                return false;
            }
        }
    }
}
