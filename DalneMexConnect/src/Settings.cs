/*
 * Keeps the connector's settings as an object tree that `XmlSerializer` reads from and writes to
 * one XML file: a `Settings` root holds global proxy, contact and schedule values plus a list of
 * `SettingsClient` entries, each with its own DMS, parts, seeds, CarS and lantatec options. The
 * static `savePath` is shared by all load and save calls, so it must be set, directly or through a
 * `load`/`loadStrict` overload that takes a path, before `save` or the parameterless loaders run.
 * Callers change values by key through the `setAttribute` overloads; the indexed ones go through
 * `getClient`, which creates any missing client entries first. `isRunDue` decides from the weekday
 * flags and the schedule time whether a run is due since a given last run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Collections;

namespace DalneMex.Connect
{
    /// <summary>
    /// One client entry as stored under a `client` element. Fields keep their initializer values
    /// whenever the XML element is missing, so the defaults below also apply to older files.
    /// </summary>
    public class SettingsClient
    {
        /// <summary>
        /// Holds the client's position in the parent list as a string; `getClient` assigns it on
        /// creation and `removeClient` renumbers all entries, so it always matches the index after
        /// those calls.
        /// </summary>
        [XmlAttribute("id")]
        public String id;

        [XmlElement("name")]
        public String name = "Default";

        #region Dms settings

        /// <summary>
        /// Stores a key of `dmsTypes`, not the display label; only the key is written to XML.
        /// </summary>
        [XmlElement("dmsType")]
        public String dmsType;

        /// <summary>
        /// Display form of `dmsType`, looked up in `dmsTypes`; not serialized because `dmsType`
        /// already persists the choice.
        /// </summary>
        [XmlIgnore]
        public String dmsTypeLabel
        {
            get {
                // A missing or unknown key yields null rather than throwing, so a file with an
                // unrecognised type still loads and shows no label.
                if(dmsType == null || !dmsTypes.ContainsKey(dmsType)) {
                    return null;
                } else {
                    return dmsTypes[dmsType];
                }
            }
            // Reverse lookup by label; `First()` throws `InvalidOperationException` when no entry
            // has that label, so only labels from `dmsTypes` may be assigned.
            set { dmsType = dmsTypes.Where(type => type.Value == value).First().Key; }
        }

        [XmlElement("dmsAlphaPlusVersion")]
        public String dmsAlphaPlusVersion = "5";

        /// <summary>
        /// Kept as a quoted, comma-separated list text, in the same style as the other tag lists
        /// below.
        /// </summary>
        [XmlElement("dmsCidcarDatenschutzHersteller")]
        public String dmsCidcarDatenschutzHersteller = "'570', '571', '572'";

        [XmlElement("odbcDataSource")]
        public String odbcDataSource;

        [XmlElement("odbcUsername")]
        public String odbcUsername;

        [XmlElement("odbcPassword")]
        public String odbcPassword;

        [XmlElement("careFileAppendix")]
        public String careFileAppendix;

        #endregion

        #region Parts settings

        [XmlElement("partsUrl")]
        public String partsUrl = "https://www.parts-exchange.net/services/services.asmx";

        [XmlElement("partsStatus")]
        public Boolean partsStatus;

        [XmlElement("partsUsername")]
        public String partsUsername;

        [XmlElement("partsPassword")]
        public String partsPassword;

        [XmlElement("partsFeedbackEmail")]
        public String partsFeedbackEmail;

        [XmlElement("partsUploadCode")]
        public String partsUploadCode;

        [XmlElement("partsStorageId")]
        public String partsStorageId = "1";

        [XmlElement("partsAllStorageIds")]
        public Boolean partsAllStorageIds;

        [XmlElement("partsSelectionMask")]
        public String partsSelectionMask = "A*,B*";

        [XmlElement("partsCompany")]
        public String partsCompany = "";

        [XmlElement("partsAllCompanies")]
        public Boolean partsAllCompanies = true;

        [XmlElement("partsSubsidiary")]
        public String partsSubsidiary = "";

        [XmlElement("partsAllSubsidiaries")]
        public Boolean partsAllSubsidiaries = true;

        [XmlElement("partsBrands")]
        public String partsBrands = "";

        /// <summary>
        /// Number of days back from today for one end of the parts date range; `setAttribute` fills
        /// it from the `partsUebFromDate` key.
        /// </summary>
        [XmlElement("partsUpperDateDays")]
        public Int32 partsUpperDateDays = 546;

        /// <summary>
        /// Number of days back from today for the other end of the range, filled from the
        /// `partsUebToDate` key; the defaults put this end further in the past than
        /// `partsUpperDateDays`.
        /// </summary>
        [XmlElement("partsLowerDateDays")]
        public Int32 partsLowerDateDays = 730;

        /// <summary>
        /// Takes "issued" or "received"; `setAttribute(key, Boolean, index)` switches between them
        /// through its two date-basis keys.
        /// </summary>
        [XmlElement("partsSelectionDateBasis")]
        public String partsSelectionDateBasis = "issued";

        #endregion

        #region Seeds settings

        [XmlElement("seedsStatus")]
        public Boolean seedsStatus = false;

        [XmlElement("seedsUrl")]
        public String seedsUrl = "https://autohaus.eeloy.com/soap/InterfaceApi";

        [XmlElement("seedsSecurityProtocol")]
        public String seedsSecurityProtocol = "tls";

        [XmlElement("seedsSetAllowUnsafeHeaderParsing")]
        public Boolean seedsSetAllowUnsafeHeaderParsing = true;

        [XmlElement("seedsUsername")]
        public String seedsUsername = "";

        [XmlElement("seedsPassword")]
        public String seedsPassword = "";

        [XmlElement("seedsCompany")]
        public String seedsCompany = "1";

        [XmlElement("seedsCidcarKdstammcode")]
        public String seedsCidcarKdstammcode = "A";

        [XmlElement("seedsSubsidiary")]
        public String seedsSubsidiary = "";

        [XmlElement("seedsTransferCustomers")]
        public Boolean seedsTransferCustomers = true;

        [XmlElement("seedsTransferCars")]
        public Boolean seedsTransferCars = true;

        [XmlElement("seedsTransferJobs")]
        public Boolean seedsTransferJobs = true;

        [XmlElement("seedsTransferVehicleorders")]
        public Boolean seedsTransferVehicleorders = false;

        [XmlElement("seedsTransferAdditionalContacts")]
        public Boolean seedsTransferAdditionalContacts = false;

        [XmlElement("seedsTransferMaintenanceDate")]
        public Boolean seedsTransferMaintenanceDate = false;

        /// <summary>
        /// Holds a condition written in SQL syntax as plain text, with the `b.` alias prefix kept
        /// as written.
        /// </summary>
        [XmlElement("seedsMaintenanceSelection")]
        public String seedsMaintenanceSelection = "TRIM(b.AWNR) like '0011__' or TRIM(b.AWNR) like '0012__' or TRIM(b.AWNR) like '0013__' or TRIM(b.AWNR) like '0029__'";

        [XmlElement("seedsAlphaPlusJobsCustomerNumberFieldname")]
        public String seedsAlphaPlusJobsCustomerNumberFieldname = "b.KDNUM";

        [XmlElement("seedsCustomerOneContactAndWhere")]
        public String seedsCustomerOneContactAndWhere = "";

        [XmlElement("seedsSftpEnabled")]
        public Boolean seedsSftpEnabled = false;

        [XmlElement("seedsSftpFingerprint")]
        public String seedsSftpFingerprint =
            "ssh-ed25519 256 af:1a:3e:e8:5e:f6:84:3d:30:83:90:4c:28:1d:7b:45";

        [XmlElement("seedsCareDseTable")]
        public String seedsCareDseTable = "RRBUREP, RRBPREP";

        [XmlElement("seedsCareDseTypes")]
        public String seedsCareDseTypes = "";

        [XmlElement("seedsCareHuTags")]
        public String seedsCareHuTags = "'HU1', 'HU2', 'TUV'";

        [XmlElement("seedsCareSpTags")]
        public String seedsCareSpTags = "'SP'";

        [XmlElement("seedsCareTuTags")]
        public String seedsCareTuTags = "'TU'";

        [XmlElement("seedsCareLwdTags")]
        public String seedsCareLwdTags = "'ASA', 'ASB', 'LWD'";

        [XmlElement("seedsCareValidateCustomerType")]
        public String seedsCareValidateCustomerType = "";

        [XmlElement("seedsCidcarUseViewTerminLetzter")]
        public Boolean seedsCidcarUseViewTerminLetzter = true;

        [XmlElement("seedsCidcarUseFzgVertrag")]
        public Boolean seedsCidcarUseFzgVertrag = true;

        [XmlElement("seedsValidateBlockFlag")]
        public String seedsValidateBlockFlag = "";

        [XmlElement("seedsValidateCustomerNumbersMask")]
        public String seedsValidateCustomerNumbersMask = "";

        [XmlElement("seedsIgnoreJobDateLowerBarrier")]
        public Boolean seedsIgnoreJobDateLowerBarrier = false;

        [XmlElement("seedsStripSpecialChars")]
        public Boolean seedsStripSpecialChars = true;

        #endregion

        #region CarS settings

        [XmlElement("carsStatus")]
        public Boolean carsStatus = false;

        [XmlElement("carsUrl")]
        public String carsUrl = "https://kdi01.two-sales.de/WebServices/Kundenfahrzeugdaten/index.php";

        [XmlElement("carsClientId")]
        public String carsClientId = "";

        [XmlElement("carsLocationId")]
        public String carsLocationId = "";

        [XmlElement("carsCompany")]
        public String carsCompany = "1";

        [XmlElement("carsJobsMax")]
        public String carsJobsMax = "0";

        /// <summary>
        /// Stored as an int; the string `setAttribute` parses it with `int.Parse`.
        /// </summary>
        [XmlElement("carsDeltaExport")]
        public int carsDeltaExport = 0;

        [XmlElement("carsDeltaExportFromTimeHours")]
        public int carsDeltaExportFromTimeHours = 7;

        /// <summary>
        /// Exposes the two stored fields as one time value, using a fixed date so that only hour
        /// and minute carry meaning. With the defaults, the getter returns 07:45 on that date. The
        /// setter keeps hour and minute and drops the date and seconds.
        /// </summary>
        [XmlIgnore]
        public DateTime carsDeltaExportFromTime {
            get {
                return new DateTime(2000, 1, 1, carsDeltaExportFromTimeHours, carsDeltaExportFromTimeMinutes, 0);
            }
            set {
                carsDeltaExportFromTimeHours = value.Hour;
                carsDeltaExportFromTimeMinutes = value.Minute;
            }
        }

        /// <summary>
        /// Serialized separately because the `DateTime` property above is ignored by the
        /// serializer.
        /// </summary>
        [XmlElement("carsDeltaExportFromTimeMinutes")]
        public int carsDeltaExportFromTimeMinutes = 45;

        [XmlElement("carsDeltaExportToTimeHours")]
        public int carsDeltaExportToTimeHours = 20;

        /// <summary>
        /// Works like `carsDeltaExportFromTime`; with the defaults the getter returns 20:15 on the
        /// fixed date.
        /// </summary>
        [XmlIgnore]
        public DateTime carsDeltaExportToTime {
            get {
                return new DateTime(2000, 1, 1, carsDeltaExportToTimeHours, carsDeltaExportToTimeMinutes, 0);
            }
            set {
                carsDeltaExportToTimeHours = value.Hour;
                carsDeltaExportToTimeMinutes = value.Minute;
            }
        }

        /// <summary>
        /// The XML element name differs from the field name, so files already on disk use
        /// `carsDeltaExportToFromTimeMinutes`; renaming the element would stop this value from
        /// loading.
        /// </summary>
        [XmlElement("carsDeltaExportToFromTimeMinutes")]
        public int carsDeltaExportToTimeMinutes = 15;

        [XmlElement("carsDeltaExportCheckLogFile")]
        public Boolean carsDeltaExportCheckLogFile = false;

        [XmlElement("carsDataCustomerUseExternalDse")]
        public Boolean carsDataCustomerUseExternalDse = true;

        [XmlElement("carsDataTaxIds")]
        public Boolean carsDataTaxIds = true;

        [XmlElement("carsDataTaxIdsFile")]
        public String carsDataTaxIdsFile = "";

        [XmlElement("carsDataPlz")]
        public Boolean carsDataPlz = true;

        [XmlElement("carsDataFdok")]
        public Boolean carsDataFdok = true;

        [XmlElement("carsDataCarWhere")]
        public String carsDataCarWhere = "";

        [XmlElement("carsDataCarMaxAge")]
        public int carsDataCarMaxAge = 0;

        [XmlElement("carsDataMaxEntries")]
        public int carsDataMaxEntries = 2000;

        [XmlElement("carsIgnoreJobDateLb")]
        public Boolean carsIgnoreJobDateLb = false;

        [XmlElement("carsTransferCaroffers")]
        public Boolean carsTransferCaroffers = false;

        [XmlElement("carsCaroffersAddWhere")]
        public String carsCaroffersAddWhere = "RPDGREP.DGNEST='1'";

        [XmlElement("carsCaroffersAvailablilityStates")]
        public String carsCaroffersAvailablilityStates = "0,3";

        [XmlElement("carsCaroffersCustomerId")]
        public String carsCaroffersCustomerId = "";

        [XmlElement("carsTreatSectorKeysAsCompany")]
        public String carsTreatSectorKeysAsCompany = "";

        [XmlElement("carsOldCaroffersMaxAge")]
        public int carsOldCaroffersMaxAge = 30;

        [XmlElement("carsCarofferJobsWithPosNo")]
        public Boolean carsCarofferJobsWithPosNo = false;

        [XmlElement("carsCarofferEquipmentContainsRentalFlag")]
        public Boolean carsCarofferEquipmentContainsRentalFlag = false;

        [XmlElement("carsCareSendWarranty")]
        public Boolean carsCareSendWarranty = true;

        [XmlElement("carsSendCustomerData")]
        public Boolean carsSendCustomerData = true;

        [XmlElement("carsSendAllCarOffers")]
        public Boolean carsSendAllCarOffers = true;

        #endregion

        #region Lantatec settings

        [XmlElement("lantatecStatus")]
        public Boolean lantatecStatus;

        [XmlElement("lantatecUrl")]
        public String lantatecUrl = "https://www.tyreprices.example/de/soap/tyreprices/ ";

        [XmlElement("lantatecUsername")]
        public String lantatecUsername = "";

        [XmlElement("lantatecPassword")]
        public String lantatecPassword = "";

        [XmlElement("lantatecStorageId")]
        public String lantatecStorageId = "1";

        [XmlElement("lantatecAllStorageIds")]
        public Boolean lantatecAllStorageIds = false;

        [XmlElement("lantatecCompany")]
        public String lantatecCompany = "";

        [XmlElement("lantatecAllCompanies")]
        public Boolean lantatecAllCompanies = true;

        [XmlElement("lantatecSubsidiary")]
        public String lantatecSubsidiary = "";

        [XmlElement("lantatecAllSubsidiaries")]
        public Boolean lantatecAllSubsidiaries = true;

        #endregion

        /// <summary>
        /// Maps each DMS key to its display label for `dmsTypeLabel`. It is filled per instance in
        /// the constructor and is never serialized.
        /// </summary>
        [XmlIgnore]
        public IDictionary<String, String> dmsTypes = new Dictionary<String, String>();

        /// <summary>
        /// The field initializer has already created the dictionary, so these five entries exist on
        /// every instance, including those the deserializer creates.
        /// </summary>
        public SettingsClient()
        {
            dmsTypes.Add("AlphaPlus", "Alpha Plus");
            dmsTypes.Add("Care", "C/A/R/E");
            dmsTypes.Add("Cidcar", "cidcar");
            dmsTypes.Add("CustomerOne", "CustomerOne");
            dmsTypes.Add("OneDealer", "OneDealer");
        }

        /// <summary>
        /// Back reference to the owning `Settings`, set by `Settings.clients` and `getClient`;
        /// ignored by the serializer so the XML has no cycle.
        /// </summary>
        [XmlIgnore]
        public Settings parent;
    }

    /// <summary>
    /// Root of the settings file. It holds global values and owns the client list that all indexed
    /// `setAttribute` calls resolve against.
    /// </summary>
    [XmlRoot("settings")]
    public class Settings
    {
        /// <summary>
        /// Static, so it is shared by every `Settings` instance. The path-taking loaders overwrite
        /// it, and `save` writes to whatever path was set last.
        /// </summary>
        [XmlIgnore]
        public static String savePath;

        #region Connect settings

        [XmlElement("proxyStatus")]
        public Boolean proxyStatus;

        [XmlElement("proxyServer")]
        public String proxyServer;

        [XmlElement("proxyPort")]
        public Int32 proxyPort;

        /// <summary>
        /// Combines `scheduleTimeHours` and `scheduleTimeMinutes` into a time on a fixed date; only
        /// those two fields are persisted. The setter drops the date and seconds, so 05:30:59 is
        /// stored as 05:30.
        /// </summary>
        [XmlIgnore]
        public DateTime scheduleTime {
            get {
                return new DateTime(2000, 1, 1, scheduleTimeHours, scheduleTimeMinutes, 0);
            }
            set {
                scheduleTimeHours = value.Hour;
                scheduleTimeMinutes = value.Minute;
            }
        }

        [XmlElement("debug")]
        public Boolean debug = false;

        [XmlElement("clientId")]
        public String clientId = "";

        [XmlElement("company")]
        public String company = "";

        [XmlElement("contactName")]
        public String contactName = "";

        [XmlElement("contactEmail")]
        public String contactEmail = "";

        [XmlElement("contactPhone")]
        public String contactPhone = "";

        [XmlElement("infoLocation")]
        public String infoLocation = "";

        [XmlElement("lantatecServiceUrl")]
        public String lantatecServiceUrl = "https://www.lantatec.example/interface/service";

        [XmlElement("proxyDisableDefault")]
        public Boolean proxyDisableDefault = false;

        [XmlElement("proxyUsername")]
        public String proxyUsername = "";

        [XmlElement("proxyPassword")]
        public String proxyPassword = "";

        [XmlElement("securityProtocol")]
        public String securityProtocol = "tls";

        [XmlElement("scheduleMonday")]
        public Boolean scheduleMonday = true;

        [XmlElement("scheduleTuesday")]
        public Boolean scheduleTuesday = true;

        [XmlElement("scheduleWednesday")]
        public Boolean scheduleWednesday = true;

        [XmlElement("scheduleThursday")]
        public Boolean scheduleThursday = true;

        [XmlElement("scheduleFriday")]
        public Boolean scheduleFriday = true;

        [XmlElement("scheduleSaturday")]
        public Boolean scheduleSaturday = true;

        [XmlElement("scheduleSunday")]
        public Boolean scheduleSunday = false;

        /// <summary>
        /// Hour and minute of the daily run, read by `isRunDue`; the defaults give 05:30.
        /// </summary>
        [XmlElement("scheduleTimeHours")]
        public Int32 scheduleTimeHours = 5;

        [XmlElement("scheduleTimeMinutes")]
        public Int32 scheduleTimeMinutes = 30;

        [XmlElement("soapTimeout")]
        public Int32 soapTimeout = 20;

        #endregion

        /// <summary>
        /// Backing store for `clients`. The serializer reads and writes it only through that
        /// property.
        /// </summary>
        private ArrayList clientsList;

        public Settings()
        {
            clientsList = new ArrayList();
        }

        /// <summary>
        /// The serializer writes each entry as a repeated `client` element and, when loading, sets
        /// the whole array through the setter.
        /// </summary>
        [XmlElement("client")]
        public SettingsClient[] clients {
            get {
                // Returns a fresh copy on every get, so resizing or replacing the returned array
                // does not change the stored list; the client objects inside are shared, though.
                var arr = new SettingsClient[clientsList.Count];
                clientsList.CopyTo(arr);
                return arr;
            }
            set {
                // A null array is ignored, so the existing list stays as it was.
                if (value == null)
                    return;
                clientsList.Clear();
                foreach (var client in value) {
                    // Re-links each entry to this instance, because `parent` is not restored from
                    // XML.
                    client.parent = this;
                    clientsList.Add(client);
                }
            }
        }

        /// <summary>
        /// Returns the client at `index`, first appending new default clients until the list is
        /// long enough. For example, with 1 stored client and index 3, clients with ids "1", "2"
        /// and "3" are created, and the fourth entry is returned. A negative index creates nothing
        /// and fails on the array access.
        /// </summary>
        public SettingsClient getClient(int index)
        {
            // Re-reads `clients.Length` on every pass, but the start value alone decides the
            // range, since `i` and the list grow together.
            for (int i = clients.Length; i < index + 1; i++) {
                var client = new SettingsClient();
                client.id = i.ToString();
                client.parent = this;
                addClient(client);
            }
            return clients[index];
        }

        /// <summary>
        /// Appends without setting `id` or `parent`, unlike `getClient`; it returns the new entry's
        /// index, as given by `ArrayList.Add`.
        /// </summary>
        public int addClient(SettingsClient client)
        {
            return clientsList.Add(client);
        }

        /// <summary>
        /// Removing shifts later entries down by one, so ids are rewritten to match the new
        /// positions. For example, removing index 1 of three clients leaves ids "0" and "1". An
        /// out-of-range index throws before anything changes.
        /// </summary>
        public void removeClient(int index)
        {
            clientsList.RemoveAt(index);
            for (int i = 0; i < clientsList.Count; i++) {
                ((SettingsClient)clientsList[i]).id = i.ToString();
            }
        }

        /// <summary>
        /// Sets a global text value by key; unknown keys are silently ignored.
        /// </summary>
        public void setAttribute(String key, String value)
        {
            switch (key) {
                case "clientId":
                    this.clientId = value;
                    break;
                case "company":
                    this.company = value;
                    break;
                case "contactName":
                    this.contactName = value;
                    break;
                case "contactEmail":
                    this.contactEmail = value;
                    break;
                case "contactPhone":
                    this.contactPhone = value;
                    break;
                case "infoLocation":
                    this.infoLocation = value;
                    break;
                case "proxyServer":
                    this.proxyServer = value;
                    break;
                case "proxyPort":
                    // A value that does not parse as an int keeps the previous port.
                    int port;
                    if (int.TryParse(value, out port)) {
                        this.proxyPort = port;
                    }
                    break;
                case "proxyUsername":
                    this.proxyUsername = value;
                    break;
                case "proxyPassword":
                    this.proxyPassword = value;
                    break;
                case "soapTimeout":
                    // Non-numeric input leaves the previous timeout unchanged.
                    int timeout;
                    if (int.TryParse(value, out timeout)) {
                        this.soapTimeout = timeout;
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets the global proxy switch or a weekday schedule flag by key; other keys do nothing.
        /// </summary>
        public void setAttribute(String key, Boolean value)
        {
            switch (key) {
                case "proxyStatus":
                    this.proxyStatus = value;
                    break;
                case "scheduleMonday":
                    this.scheduleMonday = value;
                    break;
                case "scheduleTuesday":
                    this.scheduleTuesday = value;
                    break;
                case "scheduleWednesday":
                    this.scheduleWednesday = value;
                    break;
                case "scheduleThursday":
                    this.scheduleThursday = value;
                    break;
                case "scheduleFriday":
                    this.scheduleFriday = value;
                    break;
                case "scheduleSaturday":
                    this.scheduleSaturday = value;
                    break;
                case "scheduleSunday":
                    this.scheduleSunday = value;
                    break;
            }
        }

        /// <summary>
        /// Only `scheduleTime` is accepted here, so any other key leaves the settings untouched.
        /// </summary>
        public void setAttribute(String key, DateTime value)
        {
            switch (key) {
                case "scheduleTime":
                    this.scheduleTime = value;
                    break;
            }
        }

        /// <summary>
        /// Per-client date and time values; `getClient` creates the client at `index` if it does
        /// not exist yet, even when the key is unknown.
        /// </summary>
        public void setAttribute(String key, DateTime value, int index)
        {
            switch (key) {
                case "partsUebFromDate":
                    // Converts a calendar date into whole days before now, truncated. A date 546
                    // days and 5 hours ago stores 546; a future date gives a negative count.
                    getClient(index).partsUpperDateDays = (DateTime.Now - value).Days;
                    break;
                case "partsUebToDate":
                    getClient(index).partsLowerDateDays = (DateTime.Now - value).Days;
                    break;
                case "carsDeltaExportFromTime":
                    getClient(index).carsDeltaExportFromTime = value;
                    break;
                case "carsDeltaExportToTime":
                    getClient(index).carsDeltaExportToTime = value;
                    break;
            }
        }

        /// <summary>
        /// Per-client text values by key; as in the other indexed overloads, the client is created
        /// on demand before the key is checked.
        /// </summary>
        public void setAttribute(String key, String value, int index)
        {
            switch (key) {
                case "dmsTypeLabel":
                    // Throws if the label is not one of the `dmsTypes` values; see the
                    // `dmsTypeLabel` setter.
                    getClient(index).dmsTypeLabel = value;
                    break;
                case "clientName":
                    getClient(index).name = value;
                    break;

                case "odbcDataSource":
                    getClient(index).odbcDataSource = value;
                    break;
                case "odbcUsername":
                    getClient(index).odbcUsername = value;
                    break;
                case "odbcPassword":
                    getClient(index).odbcPassword = value;
                    break;

                case "partsUrl":
                    getClient(index).partsUrl = value;
                    break;
                case "partsUsername":
                    getClient(index).partsUsername = value;
                    break;
                case "partsPassword":
                    getClient(index).partsPassword = value;
                    break;
                case "partsFeedbackEmail":
                    getClient(index).partsFeedbackEmail = value;
                    break;
                case "partsUploadCode":
                    getClient(index).partsUploadCode = value;
                    break;
                case "partsSelectionMask":
                    getClient(index).partsSelectionMask = value;
                    break;
                case "partsStorageId":
                    getClient(index).partsStorageId = value;
                    break;
                case "partsCompany":
                    getClient(index).partsCompany = value;
                    break;
                case "partsSubsidiary":
                    getClient(index).partsSubsidiary = value;
                    break;
                case "partsBrands":
                    getClient(index).partsBrands = value;
                    break;

                case "seedsUrl":
                    getClient(index).seedsUrl = value;
                    break;
                case "seedsUsername":
                    getClient(index).seedsUsername = value;
                    break;
                case "seedsPassword":
                    getClient(index).seedsPassword = value;
                    break;
                case "seedsCompany":
                    getClient(index).seedsCompany = value;
                    break;

                case "carsUrl":
                    getClient(index).carsUrl = value;
                    break;
                case "carsClientId":
                    getClient(index).carsClientId = value;
                    break;
                case "carsLocationId":
                    getClient(index).carsLocationId = value;
                    break;
                case "carsCompany":
                    getClient(index).carsCompany = value;
                    break;
                case "carsDeltaExport":
                    // Unlike the global numeric keys, a non-numeric value here throws
                    // `FormatException` instead of being ignored.
                    getClient(index).carsDeltaExport = int.Parse(value);
                    break;

                case "lantatecUsername":
                    getClient(index).lantatecUsername = value;
                    break;
                case "lantatecPassword":
                    getClient(index).lantatecPassword = value;
                    break;
                case "lantatecStorageId":
                    getClient(index).lantatecStorageId = value;
                    break;
                case "lantatecCompany":
                    getClient(index).lantatecCompany = value;
                    break;
            }
        }

        /// <summary>
        /// Per-client switches by key, grouped by service.
        /// </summary>
        public void setAttribute(String key, Boolean value, int index)
        {
            switch (key) {
                // parts
                case "partsStatus":
                    getClient(index).partsStatus = value;
                    break;
                case "partsAllStorageIds":
                    getClient(index).partsAllStorageIds = value;
                    break;
                case "partsAllCompanies":
                    getClient(index).partsAllCompanies = value;
                    break;
                case "partsAllSubsidiaries":
                    getClient(index).partsAllSubsidiaries = value;
                    break;
                // The two date-basis keys act as a pair: only a true value changes
                // `partsSelectionDateBasis`, and false leaves it as set by the other key.
                case "partsLastReceivedDate":
                    if (value) {
                        getClient(index).partsSelectionDateBasis = "received";
                    }
                    break;
                case "partsLastIssuedDate":
                    if (value) {
                        getClient(index).partsSelectionDateBasis = "issued";
                    }
                    break;

                // seeds
                case "seedsStatus":
                    getClient(index).seedsStatus = value;
                    break;
                case "seedsTransferJobs":
                    getClient(index).seedsTransferJobs = value;
                    break;
                case "seedsSftpEnabled":
                    getClient(index).seedsSftpEnabled = value;
                    break;

                // cars
                case "carsStatus":
                    getClient(index).carsStatus = value;
                    break;
                case "carsTransferCaroffers":
                    getClient(index).carsTransferCaroffers = value;
                    break;

                // lantatec
                case "lantatecStatus":
                    getClient(index).lantatecStatus = value;
                    break;
                case "lantatecAllStorageIds":
                    getClient(index).lantatecAllStorageIds = value;
                    break;
            }
        }

        /// <summary>
        /// Maps a weekday to its schedule flag.
        /// </summary>
        private bool isActiveWeekday(DayOfWeek weekday)
        {
            switch (weekday) {
                case DayOfWeek.Monday:
                    return this.scheduleMonday;
                case DayOfWeek.Tuesday:
                    return this.scheduleTuesday;
                case DayOfWeek.Wednesday:
                    return this.scheduleWednesday;
                case DayOfWeek.Thursday:
                    return this.scheduleThursday;
                case DayOfWeek.Friday:
                    return this.scheduleFriday;
                case DayOfWeek.Saturday:
                    return this.scheduleSaturday;
                case DayOfWeek.Sunday:
                    return this.scheduleSunday;
                default:
                    // Only reached for values outside the seven `DayOfWeek` members.
                    throw new Exception();
            }
        }

        /// <summary>
        /// Works out the first scheduled time strictly after `lastRun` that falls on an active
        /// weekday, and reports whether that time is now or already past, using local time.
        /// </summary>
        public Boolean isRunDue(DateTime lastRun)
        {
            // With every weekday off, no run is ever due; this check also keeps the weekday loop
            // below from running forever.
            if (!this.scheduleMonday && !this.scheduleTuesday && !this.scheduleWednesday &&
                !this.scheduleThursday && !this.scheduleFriday && !this.scheduleSaturday &&
                !this.scheduleSunday) {
                return false;
            }
            // Starts from midnight of the last run's day.
            var scheduleDate = new DateTime(lastRun.Year, lastRun.Month, lastRun.Day);
            // Compares times of day in minutes, ignoring seconds. If the schedule time is at or
            // before the last run's time, today's slot is used up, so the search starts tomorrow.
            // Example: schedule 05:30 is 330; a last run at 10:00 is 600, so the next day is
            // taken. A last run at 04:00 is 240, which keeps the same day. A last run at exactly
            // 05:30 also moves to the next day.
            if ((this.scheduleTimeHours * 60) + this.scheduleTimeMinutes <= (lastRun.Hour * 60) + lastRun.Minute) {
                scheduleDate = scheduleDate.AddDays(1);
            }
            // Skips inactive weekdays. With Sunday off, a Saturday-evening last run yields Monday
            // 05:30.
            while (!this.isActiveWeekday(scheduleDate.DayOfWeek)) {
                scheduleDate = scheduleDate.AddDays(1);
            }
            // Adds the time of day only after the day is fixed, so the result is the candidate day
            // at `scheduleTimeHours:scheduleTimeMinutes`.
            scheduleDate = scheduleDate.AddHours(scheduleTimeHours);
            scheduleDate = scheduleDate.AddMinutes(scheduleTimeMinutes);
            // True once the current time has reached or passed the candidate time.
            return System.DateTime.Compare(scheduleDate, System.DateTime.Now) <= 0;
        }

        /// <summary>
        /// Stores the path for later `save` calls even when loading then falls back to defaults.
        /// </summary>
        public static Settings load(String savePath)
        {
            Settings.savePath = savePath;
            return load();
        }

        /// <summary>
        /// Any failure, such as a missing file, malformed XML or an unset path, yields a new
        /// default `Settings` instead of an exception. The caller cannot tell this case from a file
        /// that was loaded.
        /// </summary>
        public static Settings load()
        {
            try {
                return loadStrict();
            } catch {
                return new Settings();
            }
        }

        public static Settings loadStrict(String savePath)
        {
            Settings.savePath = savePath;
            return loadStrict();
        }

        /// <summary>
        /// Lets reading and XML errors propagate to the caller; use this when a missing or broken
        /// file must not be masked by defaults.
        /// </summary>
        public static Settings loadStrict()
        {
            var serializer = new XmlSerializer(typeof(Settings));
            // The `using` block closes the reader even when deserialization throws.
            using (TextReader textReader = new StreamReader(Settings.savePath)) {
                return (Settings)serializer.Deserialize(textReader);
            }
        }

        /// <summary>
        /// Writes the whole object tree, with all clients, to `savePath`, replacing the file's
        /// previous content.
        /// </summary>
        public void save()
        {
            var serializer = new XmlSerializer(typeof(Settings));
            // `StreamWriter` creates the file or truncates an existing one, so the old content is
            // gone as soon as this line runs.
            TextWriter textWriter = new StreamWriter(Settings.savePath);
            serializer.Serialize(textWriter, this);
            textWriter.Close();
        }
    }
}
