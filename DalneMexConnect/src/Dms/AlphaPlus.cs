/*
 * Reads data from an Alpha Plus database over ODBC and writes it as CSV or XML files into a temp
 * directory for parts stock, SEEDS, cars and tyre prices. Each public fetch method builds its SQL
 * with helpers that append the values to a list in the order of the ? markers. It then connects,
 * writes the files, disconnects and reports progress through the delegate as a message and a
 * percentage. Any exception is passed to reportError, which reports with percentage -1 and
 * disconnects, and the method then returns false or 0.
 */
using System;
using System.IO;
using System.Text;
using System.Data.Odbc;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DalneMex.Connect.Dms
{
    /// <summary>
    /// Reader for the Alpha Plus DMS: parts stock, SEEDS, LANTATEC cars and the tyre prices.
    /// Values go into the queries as parameters; only column names come from the settings.
    /// </summary>
    public class AlphaPlus : Abstract
    {
        /// <summary>
        /// Hook of the base class; it only sets the name of the DMS type.
        /// </summary>
        protected override void init()
        {
            dmsType = "Alpha Plus";
        }

        public AlphaPlus() : base()
        {

        }

        /// <summary>
        /// base() runs before clientSettings is assigned, so init cannot see these settings.
        /// </summary>
        public AlphaPlus(SettingsClient client) : base()
        {
            clientSettings = client;
        }

        /// <summary>
        /// Only the three ODBC fields are set; every other setting keeps the default of a new
        /// SettingsClient.
        /// </summary>
        public static bool staticTestConnection(string dsn, string username, string password)
        {
            SettingsClient settingsClient = new SettingsClient();
            settingsClient.odbcDataSource = dsn;
            settingsClient.odbcUsername = username;
            settingsClient.odbcPassword = password;

            AlphaPlus alphaPlus = new AlphaPlus(settingsClient);
            return alphaPlus.testConnection();
        }

        /**
         * a command with its values as parameters, in the order of the ? in the query
         */
        private OdbcCommand createCommand(string query, IEnumerable<object> values)
        {
            // ODBC parameters are positional, so the name "?" has no effect and the order of
            // values must match the order of the markers in the query text.
            OdbcCommand odbcCommand = new OdbcCommand(query, odbcConnection);
            foreach (object value in values)
            {
                odbcCommand.Parameters.AddWithValue("?", value);
            }
            return odbcCommand;
        }

        /**
         * "column in (?, ?)" for a comma-separated setting, its values added to the list
         */
        private static string inCondition(string column, string setting, List<object> values)
        {
            // Example: setting "01, 02" gives "t.FIRMA in (?, ?)" and adds "01" and "02"; an empty
            // setting splits to one empty string and gives "in (?)" with "".
            string[] parts = setting.Split(',');
            values.AddRange(parts.Select(part => part.Trim()));
            return column + " in (" + string.Join(", ", parts.Select(part => "?")) + ")";
        }

        /**
         * the storage, company and subsidiary conditions on TEILE t, each unless "all" is set
         */
        private static string stockConditions(bool allStorageIds, string storageId, bool allCompanies, string company,
            bool allSubsidiaries, string subsidiary, List<object> values)
        {
            // Values are added in the same order as their markers are appended (storage, company,
            // subsidiary), so callers must add any later conditions after calling this.
            string conditions = "";
            if (!allStorageIds)
            {
                conditions += " and t.LAGER = ?";
                values.Add(storageId);
            }
            if (!allCompanies)
            {
                conditions += " and " + inCondition("t.FIRMA", company, values);
            }
            if (!allSubsidiaries)
            {
                conditions += " and " + inCondition("t.FILIALE", subsidiary, values);
            }
            return conditions;
        }

        /**
         * one semicolon-separated line of all columns; dates as yyyy-MM-dd
         */
        private string createCsvRow(OdbcDataReader reader)
        {
            // Semicolons are removed from text values and dates contain none, so splitting the row
            // on ';' gives exactly FieldCount parts; the cars export relies on that for its column
            // indexes.
            string[] columns = new string[reader.FieldCount];
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (reader.IsDBNull(i))
                    columns[i] = "";
                else if (reader.GetValue(i) is DateTime)
                    columns[i] = ((DateTime)reader.GetValue(i)).ToString("yyyy-MM-dd");
                else
                    columns[i] = Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture).Replace(";", "").Trim();
            }
            return string.Join(";", columns);
        }

        /**
         * writes header and rows of a query into tempPath\filename, returns the row count
         */
        private int writeCsv(string tempPath, string filename, string header, string query, List<object> values, reportingDelegate report)
        {
            report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt", 20);
            int count = 0;
            // Any existing file is overwritten; the finally block closes it even when the query
            // fails, so a file with only the header may remain.
            StreamWriter sw = new StreamWriter(tempPath + "\\" + filename, false);
            try
            {
                // The header line is not counted, so the result is the number of data rows only.
                sw.WriteLine(header);
                OdbcDataReader odbcReader = createCommand(query, values).ExecuteReader();
                while (odbcReader.Read())
                {
                    sw.WriteLine(createCsvRow(odbcReader));
                    count++;
                }
                odbcReader.Close();
            }
            finally
            {
                sw.Close();
            }
            report("Daten gespeichert: " + count + " in " + filename, 100);
            return count;
        }

        /// <summary>
        /// The try/catch keeps a failure here, such as a null parent setting or a failing
        /// disconnect, from hiding the original exception, which has already been caught.
        /// </summary>
        private void reportError(Exception e, reportingDelegate report)
        {
            try
            {
                // In debug mode the full exception text with stack trace is reported; otherwise
                // only the message, the failing method and the exception type.
                if (clientSettings.parent.debug)
                    report(e.ToString(), -1);
                else
                    report(e.Message + " (" + e.TargetSite + ", " + e.GetType().ToString() + ")", -1);
                disconnect();
            }
            catch { }
        }

        /**
         * assembles the query for the parts stock, grouped by part number
         */
        private string getInventorySqlQuery(List<object> values)
        {
            // Only parts with stock above 0 and a receipt date are read; rows are grouped by part
            // number, so the stock is summed over all matching rows and the latest receipt and
            // issue dates are shown as dd.mm.yyyy.
            string query = @"select t.TNR, MIN(t.BEZ), CAST(SUM(t.BESTAND) AS FLOAT), DATE_FORMAT(MAX(t.ZUGANG), '%d.%m.%Y'), DATE_FORMAT(MAX(t.ABGANG), '%d.%m.%Y')
                             from TEILE t where t.BESTAND > 0 and t.ZUGANG is not null";
            query += stockConditions(clientSettings.partsAllStorageIds, clientSettings.partsStorageId, clientSettings.partsAllCompanies, clientSettings.partsCompany,
                clientSettings.partsAllSubsidiaries, clientSettings.partsSubsidiary, values);
            // Brands follow the stock conditions, so their values must be appended after those of
            // stockConditions, as happens here.
            if (clientSettings.partsBrands != null && clientSettings.partsBrands.Length > 0)
            {
                query += " and " + inCondition("t.MARKE", clientSettings.partsBrands, values);
            }
            if (clientSettings.partsSelectionMask != null && clientSettings.partsSelectionMask.Length > 0)
            {
                string[] masks = clientSettings.partsSelectionMask.Split(',');
                // Masks use * as a wildcard: "4A*, 8K*" adds the values "4A%" and "8K%" and the
                // text "(t.TNR LIKE ? or t.TNR LIKE ?)".
                values.AddRange(masks.Select(mask => mask.Trim().Replace('*', '%')));
                query += " and (" + string.Join(" or ", masks.Select(mask => "t.TNR LIKE ?")) + ")";
            }
            return query + " group by t.TNR order by t.TNR";
        }

        /**
         * akt.csv, ueber.csv and schrott.csv in the form and by the date rules of C/A/R/E
         */
        public bool fetchInventoryData(string tempPath, reportingDelegate report)
        {
            try
            {
                report("Exportiere Daten für LANTATEC parts...", 0);
                string[] names = { "akt", "ueber", "schrott" };
                int[] counts = new int[3];
                // Encoding.ASCII writes any non-ASCII character, such as an umlaut in a
                // description, as '?'.
                StreamWriter[] writers = names.Select(name => new StreamWriter(tempPath + "\\" + name + ".csv", false, Encoding.ASCII)).ToArray();
                try
                {
                    foreach (StreamWriter sw in writers)
                    {
                        // All three files get the same header line, with the upper date before the
                        // lower date.
                        sw.WriteLine("###001;DalneMex" + version + "-AlphaPlus-" + clientSettings.parent.clientId + ";" +
                            clientSettings.partsStorageId + ";" + upperDate.ToShortDateString() + ";" + lowerDate.ToShortDateString());
                    }
                    connect();
                    report("Verbindung zu Alpha Plus über ODBC hergestellt", 10);
                    List<object> values = new List<object>();
                    string query = getInventorySqlQuery(values);
                    if (clientSettings.parent.debug)
                    {
                        report(query, 10);
                    }
                    OdbcDataReader odbcReader = createCommand(query, values).ExecuteReader();
                    report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt", 20);
                    while (odbcReader.Read())
                    {
                        // The dictionary must hold a bool under each file name and the line under
                        // "row"; one row can go into more than one file.
                        IDictionary result = prepareInventoryDataRow(odbcReader);
                        for (int i = 0; i < names.Length; i++)
                        {
                            if ((bool)result[names[i]])
                            {
                                writers[i].WriteLine((string)result["row"]);
                                counts[i]++;
                            }
                        }
                    }
                    disconnect();
                    report("", 90);
                }
                finally
                {
                    foreach (StreamWriter sw in writers)
                    {
                        sw.Close();
                    }
                }
                report("Daten gespeichert: " + counts[0] + " in akt.csv, " + counts[1] + " in ueber.csv, " + counts[2] + " in schrott.csv", 100);
                // True if any of the three files received a row; the files are written even when
                // all are empty.
                return counts.Sum() > 0;
            }
            catch (Exception e)
            {
                reportError(e, report);
                return false;
            }
        }

        /**
         * Kunden.csv, Fahrzeuge.csv and, with seedsTransferJobs, Rechnungen.csv and
         * Rechnungspositionen.csv
         */
        public bool fetchLantatecSeedsData(string tempPath, reportingDelegate report)
        {
            try
            {
                report("Exportiere Daten für SEEDS...", 0);
                // The customer and vehicle queries share this condition and so also the same
                // values list, since both have the same markers.
                string where = " where k.FIRMA = ?";
                List<object> values = new List<object> { clientSettings.seedsCompany };
                if (clientSettings.seedsSubsidiary.Length > 0)
                {
                    where += " and k.FILIALE = ?";
                    values.Add(clientSettings.seedsSubsidiary);
                }
                connect();
                report("Verbindung zu Alpha Plus über ODBC hergestellt", 10);

                int count = writeCsv(tempPath, "Kunden.csv",
                    "BETRIEBSNR;FILIALNR;KDNR;ANREDE;VORNAME;NAME;STRASSE;PLZ;ORT;LAND;TELEFON;MOBIL;EMAIL;GEBURTSTAG;DsePost;DseTelefon;DseEmail;MODIFIED",
                    @"select k.FIRMA, k.FILIALE, k.KDNUM, k.ANREDE, k.VORNAME, k.NAME, k.STRASSE, k.PLZ, k.ORT, k.LAND, k.TELEFON, k.MOBIL, k.EMAIL, k.GEBDAT,
                             k.DSE_POST, k.DSE_TEL, k.DSE_EMAIL, k.GEAENDERT from KUNDEN k" + where + " order by k.KDNUM", values, report);

                // The optional maintenance column is appended to both the header and the query, so
                // the two keep the same number of columns.
                string header = "BETRIEBSNR;FILIALNR;KDNR;FZGIDENT;KENNZEICHEN;MODELL;TYP;KMSTAND;ERSTZULASSUNG;HU;MODIFIED";
                string query = "select k.FIRMA, k.FILIALE, k.KDNUM, k.FGNR, k.KENNZEICHEN, k.MODELL, k.TYP, k.KM, k.EZ, k.HU, k.GEAENDERT";
                if (clientSettings.seedsTransferMaintenanceDate)
                {
                    // b is the invoice position, as the conditions of seedsMaintenanceSelection name it
                    header += ";letzteWartung";
                    // seedsMaintenanceSelection goes into the SQL as text, so it must be a valid
                    // condition over r and b and must not contain ? markers, because values holds
                    // only those of where.
                    query += @", (select MAX(r.RGDAT) from RECHNUNGEN r inner join RGPOS b on b.FIRMA = r.FIRMA and b.RGNR = r.RGNR
                                  where r.FIRMA = k.FIRMA and r.FGNR = k.FGNR and (" + clientSettings.seedsMaintenanceSelection + "))";
                }
                count += writeCsv(tempPath, "Fahrzeuge.csv", header, query + " from FAHRZEUGE k" + where + " order by k.FGNR", values, report);

                if (clientSettings.seedsTransferJobs)
                {
                    // A copy, so the date value below goes only into the job queries; it starts
                    // with the company and subsidiary values because jobWhere has the same
                    // markers.
                    List<object> jobValues = new List<object>(values);
                    // Turns " where k.FIRMA = ? and k.FILIALE = ?" into the same condition on b,
                    // the alias of RECHNUNGEN in both job queries.
                    string jobWhere = where.Replace("k.", "b.");
                    if (!clientSettings.seedsIgnoreJobDateLowerBarrier)
                    {
                        report("Ermittle untere Datumsgrenze für Werkstattaufenthalte...", 0);
                        DateTime jdlb;
                        Service.Seeds2 seeds2 = serviceObject as Service.Seeds2;
                        // Without a Seeds2 service object the text is empty, TryParse fails, and
                        // the fallback below is used.
                        string jdlbs = seeds2 == null ? "" : seeds2.fetchJobDateLb();
                        if (DateTime.TryParse(jdlbs, out jdlb))
                        {
                            report("Ermitteltes Datum: " + jdlbs + " -> " + jdlb.ToString("yyyy-MM-dd"), 10);
                        }
                        else
                        {
                            jdlb = DateTime.Now.AddDays(-14);
                            report("Fehler: Rückgabewert war \"" + jdlbs + "\". Verwende selbst errechnete Grenze " + jdlb.ToString("yyyy-MM-dd"), 10);
                        }
                        jobWhere += " and b.RGDAT > ?";
                        // Another 14 days are taken off the bound, so with the fallback the
                        // invoices from the last 28 days before today are included.
                        jobValues.Add(jdlb.Date.AddDays(-14));
                    }
                    count += writeCsv(tempPath, "Rechnungen.csv",
                        "AUFTRAGSNR;RECHNUNGSNR;AUFTRAGSDATUM;RECHNUNGSDATUM;GESAMTBETRAG;GesamtNetto;ANNEHMERKUERZEL;KUNDENNUMMER;KdnrRechnung;KENNZEICHEN;IDENTNUMMER;KILOMETERSTAND",
                        "select b.AUFTRNR, b.RGNR, b.AUFTRDAT, b.RGDAT, b.BRUTTO, b.NETTO, b.ANNEHMER, " + clientSettings.seedsAlphaPlusJobsCustomerNumberFieldname +
                        ", b.KDNUM_RG, b.KENNZEICHEN, b.FGNR, b.KM from RECHNUNGEN b" + jobWhere + " order by b.RGNR", jobValues, report);
                    count += writeCsv(tempPath, "Rechnungspositionen.csv",
                        "AUFTRAGSNR;RECHNUNGSNR;POSNR;TYP;ARTNR;ARTTEXT;ANZAHL;EINZELPREIS;GESAMTPREIS",
                        @"select b.AUFTRNR, p.RGNR, p.POSNR, CASE WHEN p.TNR <> '' THEN 'teile' ELSE 'lohn' END, CASE WHEN p.TNR <> '' THEN p.TNR ELSE p.AWNR END,
                                 p.TEXT, p.MENGE, p.EPREIS, p.GESAMT from RGPOS p inner join RECHNUNGEN b on b.FIRMA = p.FIRMA and b.RGNR = p.RGNR" + jobWhere +
                        " order by p.RGNR, p.POSNR", jobValues, report);
                }
                disconnect();
                // Sum of data rows over all files written; true if any file has a row.
                return count > 0;
            }
            catch (Exception e)
            {
                reportError(e, report);
                return false;
            }
        }

        /**
         * a lower bound from the cars service in Unix seconds, null without one
         */
        private DateTime? fetchCarsDateLb(Func<string> fetch, string what, reportingDelegate report)
        {
            // The reply is parsed as a number of seconds; a text reply such as
            // "keine_daten_vorhanden" fails TryParse and gives null, and then no date condition is
            // applied.
            report("Ermittle untere Datumsgrenze für " + what + "...", 8);
            string reply = fetch();
            double seconds;
            if (double.TryParse(reply, out seconds))
            {
                DateTime date = UnixTimeStampToDateTime(seconds);
                report("Ermitteltes Datum: " + reply + " -> " + date.ToString("yyyy-MM-dd"), 12);
                return date;
            }
            report("Keine Untergrenze - Rückgabewert war \"" + reply + "\".", 12);
            return null;
        }

        /**
         * condition on a change date: today in a delta export, else from the lower bound
         */
        private string dateCondition(string column, bool deltaExport, DateTime? dateLb, List<object> values)
        {
            // A delta export takes only rows changed on today's date; otherwise rows from the
            // lower bound's day on; without a bound, no condition and so every row.
            if (deltaExport)
            {
                values.Add(DateTime.Today);
                return " and " + column + " = ?";
            }
            if (dateLb.HasValue)
            {
                values.Add(dateLb.Value.Date);
                return " and " + column + " >= ?";
            }
            return "";
        }

        /**
         * semagcars files with customers, cars and (full export only) jobs, plus
         * semagcars_all.xml in a full export; returns the number of semagcars files or 0
         */
        public int fetchLantatecCarsData(string tempPath, reportingDelegate report, bool deltaExport)
        {
            try
            {
                report("Exportiere Daten für LANTATEC cars...", 0);
                // savePath is static, so this sets the target for every LantatecCarsData saved
                // afterwards.
                LantatecCarsData.savePath = tempPath + "\\semagcars.xml";
                LantatecCarsData carsData = new LantatecCarsData();
                carsData.kundennr = clientSettings.carsClientId;
                carsData.standort = clientSettings.carsLocationId;
                carsData.lantatecCarsVersion = version;
                carsData.entriesMax = clientSettings.carsDataMaxEntries;

                DateTime? lowerDateCustomers = null, lowerDateCars = null, lowerDateJobs = null;
                // Lower bounds are fetched only for a full export not told to ignore them; if
                // serviceObject is not a Service.Cars, the cast or call throws and the handler
                // returns 0.
                if (!deltaExport && !clientSettings.carsIgnoreJobDateLb)
                {
                    Service.Cars cars = (Service.Cars)serviceObject;
                    lowerDateCustomers = fetchCarsDateLb(cars.fetchCustomerDateLb, "Kunden", report);
                    lowerDateCars = fetchCarsDateLb(cars.fetchCarDateLb, "Fahrzeuge", report);
                    lowerDateJobs = fetchCarsDateLb(cars.fetchJobDateLb, "Werkstattaufenthalte", report);
                }

                connect();
                report("Verbindung zu Alpha Plus über ODBC hergestellt", 4);
                int count = 0;

                // Each query gets a new values list, because each has its own markers.
                List<object> values = new List<object> { clientSettings.carsCompany };
                OdbcDataReader odbcReader = createCommand(@"select k.KDNUM, k.ANREDE, k.VORNAME, k.NAME, k.STRASSE, k.PLZ, k.ORT, k.LAND, k.TELEFON, k.MOBIL, k.EMAIL,
                    k.GEBDAT, k.DSE_POST, k.DSE_TEL, k.DSE_EMAIL, k.GEAENDERT from KUNDEN k where k.FIRMA = ?" + dateCondition("k.GEAENDERT", deltaExport, lowerDateCustomers, values), values).ExecuteReader();
                while (odbcReader.Read())
                {
                    LantatecCarsDataCustomer customer = new LantatecCarsDataCustomer();
                    // The indexes follow the order of the select columns; this works because
                    // createCsvRow removes semicolons from the values.
                    string[] row = createCsvRow(odbcReader).Split(';');
                    customer.kd_nr = row[0];
                    customer.anrede = row[1];
                    customer.vorname = row[2];
                    customer.nachname = row[3];
                    customer.strasse = row[4];
                    customer.plz = row[5];
                    customer.ort = row[6];
                    customer.land = row[7];
                    customer.telefon = row[8];
                    customer.mobil = row[9];
                    customer.email = row[10];
                    // A date column arrives as yyyy-MM-dd, since createCsvRow formats DateTime
                    // values that way.
                    customer.geburtstag = row[11];
                    customer.dse_post = row[12];
                    customer.dse_telefon = row[13];
                    customer.dse_email = row[14];
                    customer.user_update = row[15];
                    carsData.addCustomer(customer);
                    count++;
                }
                odbcReader.Close();
                report("Kundendaten gespeichert: " + count, 100);

                values = new List<object> { clientSettings.carsCompany };
                odbcReader = createCommand(@"select k.KDNUM, k.FGNR, k.KENNZEICHEN, k.MODELL, k.TYP, k.KM, k.EZ, k.HU, k.GEAENDERT from FAHRZEUGE k
                    where k.FIRMA = ?" + dateCondition("k.GEAENDERT", deltaExport, lowerDateCars, values), values).ExecuteReader();
                while (odbcReader.Read())
                {
                    LantatecCarsDataCar car = new LantatecCarsDataCar();
                    string[] row = createCsvRow(odbcReader).Split(';');
                    car.kd_nr = row[0];
                    car.fin = row[1];
                    car.kennzeichen = row[2];
                    car.modell = row[3];
                    car.typ = row[4];
                    car.km = row[5];
                    car.erstzulassung = row[6];
                    // as C/A/R/E: the HU names a month only
                    car.hu_au = row[7].Length == 10 ? row[7].Substring(0, 8) + "00" : "";
                    // count keeps growing across customers and cars, so this report shows the sum
                    // of both.
                    car.user_update = row[8];
                    carsData.addCar(car);
                    count++;
                }
                odbcReader.Close();
                report("Fahrzeugdaten gespeichert: " + count, 100);

                if (!deltaExport)
                {
                    values = new List<object> { clientSettings.carsCompany };
                    odbcReader = createCommand(@"select b.AUFTRNR, b.KDNUM, b.FGNR, b.ANNEHMER, b.KM, b.BRUTTO, b.NETTO, b.RGNR, b.RGDAT, b.AUFTRDAT, b.KDNUM_RG, b.KENNZEICHEN
                        from RECHNUNGEN b where b.FIRMA = ?" + dateCondition("b.RGDAT", false, lowerDateJobs, values) + " order by b.AUFTRDAT desc", values).ExecuteReader();
                    int maxJobs, jobCount = 0;
                    // A setting that does not parse leaves maxJobs at 0, which means no limit.
                    int.TryParse(clientSettings.carsJobsMax, out maxJobs);
                    while (odbcReader.Read() && (maxJobs <= 0 || jobCount < maxJobs))
                    {
                        LantatecCarsDataJob job = new LantatecCarsDataJob();
                        string[] row = createCsvRow(odbcReader).Split(';');
                        job.auftrag_nr = row[0];
                        job.kunde_nr = row[1];
                        job.fin = row[2];
                        job.reparaturannehmer = row[3];
                        job.km = row[4];
                        job.rechnung_betrag = row[5];
                        job.rechnung_betrag_netto = row[6];
                        job.rechnung_nr = row[7];
                        job.rechnung_datum = row[8];
                        job.auftrag_datum = row[9];
                        job.kunde_nr_rg = row[10];
                        job.kennzeichen = row[11];
                        carsData.addJob(job);
                        jobCount++;
                        count++;
                    }
                    odbcReader.Close();
                    report("Werkstattbesuche gespeichert: " + jobCount, 100);
                }
                // Written also when nothing was found, so at least semagcars1.xml exists.
                carsData.save();

                if (!deltaExport)
                {
                    report("Alle Kundendaten werden für Aktualitätsprüfung abgerufen...", 10);
                    LantatecCarsDataAllCustomers.savePath = tempPath + "\\semagcars_all.xml";
                    LantatecCarsDataAllCustomers allCustomers = new LantatecCarsDataAllCustomers();
                    allCustomers.kundennr = clientSettings.carsClientId;
                    allCustomers.standort = clientSettings.carsLocationId;
                    allCustomers.lantatecCarsVersion = version;
                    // The query has one column, so createCsvRow gives just the customer number as
                    // text.
                    odbcReader = createCommand("select k.KDNUM from KUNDEN k where k.FIRMA = ?", new object[] { clientSettings.carsCompany }).ExecuteReader();
                    while (odbcReader.Read())
                    {
                        LantatecCarsDataAllCustomersCustomer customer = new LantatecCarsDataAllCustomersCustomer();
                        customer.kd_nr = createCsvRow(odbcReader);
                        allCustomers.addCustomer(customer);
                    }
                    odbcReader.Close();
                    allCustomers.save();
                    report("Datensätze gefunden: " + allCustomers.customers.Length, 100);
                }
                report("Datei \"semagcars.xml\" gespeichert und in Verzeichnis \"" + tempPath + "\" abgelegt.", 100);
                disconnect();
                // The number of semagcars files tells the caller how many numbered files to read;
                // with no rows, 0 is returned although one empty file was written.
                return count > 0 ? carsData.fileCount : 0;
            }
            catch (Exception e)
            {
                reportError(e, report);
                return 0;
            }
        }

        /**
         * LANTATEC-Reifenbarometer.csv: the tyres in stock with price and quantity
         */
        public bool fetchTyrepricesData(string tempPath, reportingDelegate report)
        {
            try
            {
                report("Exportiere Daten für LANTATEC Reifenbarometer...", 0);
                // Only tyre parts marked 'J' with stock above 0 are read; stock conditions follow
                // with their values in order.
                string query = "select t.TNR, t.BEZ, t.MARKE, t.VKPREIS, t.BESTAND from TEILE t where t.REIFEN = 'J' and t.BESTAND > 0";
                List<object> values = new List<object>();
                query += stockConditions(clientSettings.lantatecAllStorageIds, clientSettings.lantatecStorageId, clientSettings.lantatecAllCompanies, clientSettings.lantatecCompany,
                    clientSettings.lantatecAllSubsidiaries, clientSettings.lantatecSubsidiary, values);
                connect();
                report("Verbindung zu Alpha Plus über ODBC hergestellt", 10);
                // Returns the number of data rows; true only if at least one tyre was written.
                int count = writeCsv(tempPath, "LANTATEC-Reifenbarometer.csv", "Artikelnummer;Bezeichnung;Marke;Preis;Bestand", query + " order by t.TNR", values, report);
                disconnect();
                return count > 0;
            }
            catch (Exception e)
            {
                reportError(e, report);
                return false;
            }
        }

        /// <summary>
        /// A percentage of -1 marks an error message, as sent by reportError.
        /// </summary>
        public delegate void reportingDelegate(string message, int percentage);
    }
}
