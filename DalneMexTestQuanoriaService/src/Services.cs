/*
 * Implements the test Quanoria contract in memory and on disk: login turns a username and password
 * into a dealer id, which getDealerGroup and uploadFile then check against the same dealers array.
 * uploadFile accepts only names whose stem is one of the listed file types, writes the bytes into
 * that dealer's folder and replies with a count of the non-blank lines received. Because of the
 * ServiceBehavior settings, one instance serves all calls concurrently. The fields that calls
 * share are all readonly.
 */
namespace DalneMex.Test.QuanoriaService
{
    using System;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.ServiceModel;
    using System.Text;

    /// <summary>
    /// The project's test Quanoria service: dealers are the "username:password" pairs given at
    /// the start (dealer id = position, from 1); uploads are stored in storagePath/dealer id/.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class Services : ServicesSoap
    {
        private readonly string storagePath;
        private readonly string[] dealers;
        private static readonly string[] fileTypes = { "akt", "ueber", "schrott" };

        public Services(string storagePath, string[] dealers)
        {
            this.storagePath = storagePath;
            this.dealers = dealers;
        }

        public int login(string username, string password)
        {
            // IndexOf gives -1 when no pair matches, so an unknown login returns 0. For example,
            // with dealers {"a:x", "b:y"}, the login b/y finds index 1 and returns id 2.
            return Array.IndexOf(dealers, username + ":" + password) + 1;
        }

        public string encrypt(string stringToEncrypt)
        {
            using (var sha = SHA1.Create())
            {
                // Hex SHA-1 of the UTF-8 bytes with the dashes that BitConverter inserts removed,
                // giving 40 uppercase characters; null is hashed as the empty string.
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(stringToEncrypt ?? ""))).Replace("-", "");
            }
        }

        public string getVersionNumber()
        {
            // Reports the version of the assembly containing this test service.
            return typeof(Services).Assembly.GetName().Version.ToString();
        }

        public DataSet getDealerGroup(int dealerID)
        {
            var table = new DataTable("DealerGroup");
            table.Columns.Add("dealerID", typeof(int));
            table.Columns.Add("username", typeof(string));
            // An id outside 1..dealers.Length still yields the data set, with an empty DealerGroup
            // table rather than an error.
            if (dealerID >= 1 && dealerID <= dealers.Length)
            {
                // Only the part before the first colon is returned, so the password half of the
                // pair is not included.
                table.Rows.Add(dealerID, dealers[dealerID - 1].Split(':')[0]);
            }
            var result = new DataSet("DealerGroups");
            result.Tables.Add(table);
            return result;
        }

        public filetype[] getFileTypes(string languageCode)
        {
            // Ids are positions from 1: akt=1, ueber=2, schrott=3. languageCode is not used.
            return fileTypes.Select((name, index) => new filetype { id = index + 1, name = name }).ToArray();
        }

        public WebServiceResponse uploadFile(ref FileObject fileObject, string uploadcode, short dealerID, string feedbackEmailAddress)
        {
            if (dealerID < 1 || dealerID > dealers.Length)
            {
                return new WebServiceResponse { success = false, message = "Unbekannter Händler " + dealerID };
            }
            if (string.IsNullOrEmpty(uploadcode))
            {
                return new WebServiceResponse { success = false, message = "Kein Upload-Code" };
            }
            // The type is the name without extension, so "ueber.csv" is accepted as type ueber and
            // "data.csv" is rejected.
            string type = Path.GetFileNameWithoutExtension(fileObject.fileName);
            if (!fileTypes.Contains(type))
            {
                return new WebServiceResponse { success = false, message = "Unbekannter Dateityp " + fileObject.fileName };
            }
            string folder = Path.Combine(storagePath, dealerID.ToString());
            Directory.CreateDirectory(folder);
            // GetFileName drops any directory part in the sent name, so the file lands directly in
            // the dealer folder, overwriting one of the same name. Null content writes an empty
            // file.
            File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(fileObject.fileName)), fileObject.fileContent ?? new byte[0]);
            // Counts non-blank lines: "a\nb\n\n" splits into "a", "b", "", "" and gives 2.
            int lines = Encoding.UTF8.GetString(fileObject.fileContent ?? new byte[0]).Split('\n').Count(line => line.Trim().Length > 0);
            return new WebServiceResponse { success = true, message = fileObject.fileName + ": " + lines + " Zeilen empfangen" };
        }
    }
}
