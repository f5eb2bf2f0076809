/*
 * Exports customers, vehicles and, optionally, invoices from an ODBC source into
 * semicolon-separated CSV files, one record letter per row. fetchLantatecSeedsData opens the
 * inherited connection and handles each file in turn: a COUNT(*) query sizes the progress steps,
 * then the matching data query is read row by row. getLantatecSeedsSqlQuery builds the SQL and
 * prepareLantatecSeedsDataRow turns each reader row into one line, using the get helpers that turn
 * read errors into empty text or zero. The settings flags seedsCidcarUseViewTerminLetzter and
 * seedsCidcarUseFzgVertrag are read separately by the query builder, the row builder and the
 * vehicle header, so all three must see the same values during one export. The connection is
 * closed at the end, or in the catch when anything throws.
 */
using System;
using System.Data.Odbc;
using System.IO;
using System.Text;

namespace DalneMex.Connect.Dms
{
    /// <summary>
    /// Members used here but not declared in this class, such as connect, disconnect,
    /// testConnection, odbcConnection, clientSettings and serviceObject, come from Abstract. This
    /// class adds only the export queries, the row formatting and the file writing.
    /// </summary>
    public class Cidcar : Abstract
    {
        #region "init"

        /// <summary>
        /// The override sets only dmsType and leaves every other field as the base class sets it.
        /// </summary>
        protected override void init()
        {
            dmsType = "Cidcar";
        }

        /// <summary>
        /// clientSettings is not assigned here, and the query and export methods dereference it, so
        /// settings must be supplied before either is called.
        /// </summary>
        public Cidcar() : base() { }

        /// <summary>
        /// base() runs first, so the settings are assigned only after the base constructor has
        /// finished and that constructor cannot see them.
        /// </summary>
        public Cidcar(SettingsClient client) : base()
        {
            this.clientSettings = client;
        }

        /// <summary>
        /// Builds settings holding only the DSN and credentials, for checking a connection without
        /// a full client configuration.
        /// </summary>
        static public bool staticTestConnection(string dsn, string username, string password)
        {
            // Only the three ODBC fields are filled; every other setting keeps the default of a
            // new SettingsClient.
            SettingsClient szt = new SettingsClient();
            szt.odbcDataSource = dsn;
            szt.odbcUsername = username;
            szt.odbcPassword = password;
            Cidcar cd = new Cidcar(szt);

            // The temporary adapter exists only for this call, and its result is passed straight
            // back.
            return cd.testConnection();
        }
        #endregion

        #region "Datenbank-Interface"

        /// <summary>
        /// Any read error, including DBNull or a wrong column type, yields "" so a single bad field
        /// never stops the export.
        /// </summary>
        private string getString(OdbcDataReader reader, int index)
        {
            try
            {
                return reader.GetString(index);
            }
            catch { return ""; }
        }

        /// <summary>
        /// Errors and DBNull yield 0, so a missing value cannot be told apart from a real zero.
        /// </summary>
        private float getFloat(OdbcDataReader reader, int index)
        {
            try
            {
                // GetFloat needs a column that reads as single precision; any other type throws
                // inside the try and gives 0.
                return reader.GetFloat(index);
            }
            catch { return 0; }
        }

        /// <summary>
        /// Errors and DBNull yield 0; a column that is not a 32-bit integer also gives 0.
        /// </summary>
        private int getInt(OdbcDataReader reader, int index)
        {
            try
            {
                return reader.GetInt32(index);
            }
            catch { return 0; }
        }


        /// <summary>
        /// Dates are written as yyyy-MM-dd; null, unreadable or placeholder dates become "".
        /// </summary>
        private string getDate(OdbcDataReader reader, int index)
        {
            try
            {
                // The format string drops the time, so any time on the placeholder day still
                // compares equal below.
                string ts = reader.GetDate(index).ToString("yyyy-MM-dd");
                // Cidcar stores 1901-01-01 for an empty date, so it is written as an empty field.
                if (ts == "1901-01-01") // Default-Wert von Cidcar, wenn das Datum leer ist
                {
                    ts = "";
                }                    
                return ts;
            }
            catch { return ""; }
        }

        /// <summary>
        /// A null value becomes an empty string through Convert.ToString, so a missing setting
        /// turns into an empty literal ''. For example, O'Neil becomes O''Neil.
        /// </summary>
        private static string escapeSqlValue(object value)
        {
            // Doubling single quotes keeps a value inside a SQL string literal; the result must be
            // placed between quotes.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// countOnly swaps the column list for COUNT(*) with the same FROM and WHERE, so the count
        /// matches the rows of the data query used for progress.
        /// </summary>
        public string getLantatecSeedsSqlQuery(string type, bool countOnly, Nullable<DateTime> jobDateLb, reportingDelegate report)
        {
            // If type matches no case, q stays empty, and the empty string goes to the debug
            // report and back to the caller.
            string q = "";

            // The cases are "customers", "cars", "invoices" and "invoicesPositions". Each builds
            // SELECT, then either COUNT(*) or a column list, then a FROM part that both forms
            // share.
            switch (type)
            {
                case "customers":
                    // The trailing space lets both COUNT(*) and the column list be appended
                    // directly.
                    q = "SELECT ";
                    if (countOnly) { q += "COUNT(*) "; }
                    else
                    {
                    // The order of these 41 columns sets the reader indexes 0 to 40 that
                    // prepareLantatecSeedsDataRow uses. Adding or moving a column shifts every
                    // later index there.
                    q += @"kd.KdStammcode,
                                   kd.KundenNr,
                                   kd.KAnrede,
                                   kd.KTitel,
                                   kd.KVorname,
                                   kd.KundenNachname,
                                   kd.KZusatz,
                                   kd.KStrasse,
                                   kd.Landcode,
                                   kd.KPlz,
                                   kd.KOrt,
                                   kd.KTelPriv,
                                   kd.KTelGes,
                                   kd.KTelMob,
                                   kd.KFax,
                                   kd.KEmail,
                                   kd.KGeburtsdatum,
                                   kd.Kundentyp,
                                   bf.BerufsName,
                                   br.BranchenName,
                                   kd.ChAnlageDatum,
                                   kd.ChAenderungsDatum,
                                   kd.Loeschkz,
                                   ds.DSEAbgabedatum,
                                   ds.DSEMarketingeinverstaendnis,
                                   ds.DSEKontaktBriefJN,
                                   ds.DSEKontaktEmailJN,
                                   ds.DSEKontaktSMSMMSJN,
                                   ds.DSEKontaktTelefonJN,
                                   ds.DSEKontaktFaxJN,
                                   ds.DSENr,
                                   ds.Herstellerbezeichnung,
                                   ds2.DSEAbgabedatum,
                                   ds2.DSEMarketingeinverstaendnis,
                                   ds2.DSEKontaktBriefJN,
                                   ds2.DSEKontaktEmailJN,
                                   ds2.DSEKontaktSMSMMSJN,
                                   ds2.DSEKontaktTelefonJN,
                                   ds2.DSEKontaktFaxJN,
                                   ds2.DSENr,
                                   ds2.Herstellerbezeichnung ";
                    }
                    q += @"FROM dba.Kunde_Fet kd 
                               LEFT JOIN dba.Beruf_Fetch bf ON kd.BerufsNr = bf.BerufsNr
                               LEFT JOIN dba.Branche_Fetch br ON kd.BranchenNr = br.BranchenNr
                               LEFT JOIN dba.DatenschutzerklaerungFetch ds ON kd.KdStammCode = ds.KdStammCode AND kd.KundenNr = ds.KundenNr AND ds.Herstellercode IN (" + this.clientSettings.dmsCidcarDatenschutzHersteller + @")
                               LEFT JOIN dba.DatenschutzerklaerungFetch ds2 ON kd.KdStammCode = ds2.KdStammCode AND kd.KundenNr = ds2.KundenNr AND ds2.DSENr = (SELECT MAX(ds3.DSENr) FROM dba.DatenschutzerklaerungFetch ds3 WHERE kd.KdStammCode = ds3.KdStammCode AND kd.KundenNr = ds3.KundenNr)
                               WHERE kd.LoeschKz <> 'J' AND kd.Kundentyp IN ('I', 'K')
                                   AND kd.Firmencode = '" + escapeSqlValue(this.clientSettings.seedsCompany) + @"'
                                   AND kd.KdStammCode = '" + escapeSqlValue(this.clientSettings.seedsCidcarKdstammcode) + "'";
                    break;
                case "cars":
                    q = "SELECT ";
                    if (countOnly) { q += "COUNT(*) "; }
                    else
                    {
                    // These are columns 0 to 14. Column 14, DtLWstb, is the latest order
                    // acceptance date for the vehicle in the same company.
                    q += @"fz.aktBesKdnr,
                                   fz.aktKz,
                                   fz.FahrgNr,
                                   fz.Fzgnr,
                                   fz.Modellcode,
                                   fz.Modellbezeichnung,
                                   fz.ModellgrpCode,
                                   hs.Herstellerbezeichnung,
                                   fz.Zuldat,
                                   fz.lKMSt,
                                   fz.nHU,
                                   fz.FZGGarantie as nSP,
                                   fz.FZGZusatzGarantie as nTU,
                                   fz.nInsp,
                                   (SELECT MAX(atrgkopfannahmedatum) FROM dba.Auftragskopf_Fetch ak where ak.Firmencode = fz.Firmencode and ak.Fzgnr = fz.Fzgnr) as DtLWstb, ";
                    // The view column and the LEFT JOIN further down are added under the same
                    // flag; changing one without the other breaks the query.
                    if (clientSettings.seedsCidcarUseViewTerminLetzter)
                    {
                        q += "ft.LWSTTermin as DtLWstb2, "; // erfordert Ansicht "Fahrzeug_TerminLetzter"
                    } else
                    {
                        // Keeps column 15 present in both cases so the reader indexes in
                        // prepareLantatecSeedsDataRow stay the same.
                        q += "null as DtLWstb2, ";
                    }
                    // Column 16 takes the location number of the newest order by acceptance date.
                    // Columns 17 to 27 follow in the order the vehicle row reads them.
                    // GWGarantieBis takes the later of the two guarantee dates; if
                    // GarantieZusatzDatum is NULL the comparison is not true, so GarantieGWDatum
                    // is used.
                    q += @"(SELECT TOP 1 SrvStdOrtNr FROM dba.Auftragskopf_Fetch ak where ak.Firmencode = fz.Firmencode and ak.Fzgnr = fz.Fzgnr ORDER BY atrgkopfannahmedatum DESC) as StandortLWstb,
                                   fz.Reifh as Antriebsart,
                                   fd.AnzlVbes,
                                   fg.LeasingEndeDat,
                                   fz.ChAnlageDatum,
                                   fz.ChAenderungsDatum,
                                   fz.Loeschkz,
                                   fz.MotNr,
                                   fg.GarantieAllgemeinDatum as FZGGarantieBis,
                                   CASE WHEN fg.GarantieZusatzDatum > fg.GarantieGWDatum THEN fg.GarantieZusatzDatum ELSE fg.GarantieGWDatum END as GWGarantieBis,
                                   fz.FzgBez3 as Vertragsnummer,
                                   fz.FzgCode3 as SV_GV ";
                    // When enabled, this becomes column 28: the latest end date among the
                    // vehicle's contracts whose kind contains "Garantie".
                    if (clientSettings.seedsCidcarUseFzgVertrag)
                    {
                        q += ", (SELECT MAX(fzgv.FZGV_Vertragsende) FROM FZGV_Vertrag fzgv WHERE fzgv.FirmenCode = fz.Firmencode AND fzgv.Fzgnr = fz.Fzgnr AND fzgv.FZGV_Vertragsart like '%Garantie%') as GarantieVertragBis ";
                    }
                    }
                    // All three joins match on Fzgnr and Firmencode. A vehicle with several detail
                    // or guarantee rows is returned once per combination, in the count as well.
                    q += @"FROM dba.Fzg_Fetch fz
                               LEFT JOIN dba.Hersteller_Fetch hs ON hs.Herstellercode = fz.FzgCode1 AND hs.Firmencode = fz.Firmencode
                               LEFT JOIN dba.FZGDetails_Fetch fd ON fd.Fzgnr = fz.Fzgnr AND fd.Firmencode = fz.Firmencode
                               LEFT JOIN dba.FzgGarantie_Fetch fg ON fg.Fzgnr = fz.Fzgnr AND fg.Firmencode = fz.Firmencode ";
                    if (clientSettings.seedsCidcarUseViewTerminLetzter)
                    {
                        // The view join is also added in count mode, so the count query depends on
                        // the view in the same way the data query does.
                        q += "LEFT JOIN dba.Fahrzeug_TerminLetzter ft ON ft.fzgnr = fz.Fzgnr AND ft.firmencode = fz.Firmencode ";
                    }
                    // Vehicles are filtered only by company and the deletion flag; there is no
                    // master-code filter here, unlike customers.
                    q += "WHERE fz.LoeschKz <> 'J' AND fz.Firmencode = '" + escapeSqlValue(clientSettings.seedsCompany) + "'";                   
                    break;
                case "invoices":
                    q = "SELECT ";
                    if (countOnly) { q += "COUNT(*) "; }
                    else
                    {
                    // Columns 0 to 19 match the invoice row layout. Columns 0, 1, 3, 13, 14 and 18
                    // are read as 32-bit integers there.
                    q += @"rg.RechRef1,
                                   rg.RechRef2,
                                   rg.RechVz,
                                   rg.RechNr,
                                   rg.AtrgDatum,
                                   rg.RechDatum,
                                   rg.RechGegrucktWann,
                                   rg.GesBrutto,
                                   rg.GesMwSt,
                                   rg.ArbBrutto,
                                   rg.TeileBrutto,
                                   rg.SonstBrutto,
                                   rg.KdStammCode,
                                   rg.KundenNr,
                                   rg.RechnungsKdNr,
                                   rg.VorgArtBezeichnung,
                                   rg.FzgFgstNr,
                                   rg.FzgAktKz,
                                   rg.FahrzeugNr,
                                   rg.FzgHerst ";
                    }
                    // jobDateLb.Value is read for both the count and the data query, so this type
                    // needs a non-null date. The date goes in as a yyyy-MM-dd literal with no
                    // time, and RechVz values in the exclusion list, including empty, are left
                    // out.
                    q += @"FROM dba.AuftragsRechnungsKopf_Fetch rg
                               WHERE rg.Firmencode = '" + escapeSqlValue(clientSettings.seedsCompany) + @"' AND rg.RechVz NOT IN ('ZZ', '1K', '2K', '1Z', '2Z', '')
                                  AND rg.RechDatum >= '" + jobDateLb.Value.ToString("yyyy-MM-dd") + "'";
                    break;
                case "invoicesPositions":
                    q = "SELECT ";
                    if (countOnly) { q += "COUNT(*) "; }
                    else
                    {
                    // This type yields "SELECT  FROM " and prepareLantatecSeedsDataRow returns an
                    // empty row for it; fetchLantatecSeedsData never requests it.
                    q += @" ";
                    }
                    q += "FROM ";
                    break;
            }
            // In debug mode the full SQL text goes to the caller with percentage 0.
            if (clientSettings.parent.debug)
            {
                // Each export phase builds two queries, so in debug mode every phase reports two
                // SQL texts.
                report(q, 0);
            }
            return q;
        }

        /// <summary>
        /// Each row starts with its record letter (K, F or R) and its fields follow the header
        /// written in fetchLantatecSeedsData; semicolons are removed from text so fields never
        /// split. "customers2" shares the customer layout.
        /// </summary>
        private string prepareLantatecSeedsDataRow(string type, OdbcDataReader reader)
        {
            // An unknown type leaves s empty, and the caller would write a blank line.
            string s = "";

            switch (type)
            {
                case "customers":
                case "customers2":
                    // Fields 0 to 22 become the first 23 output fields, with dates at 16, 20 and
                    // 21. The last of them keeps its trailing semicolon, so the nine declaration
                    // fields that follow join the line directly.
                    s = "K;" + getString(reader, 0).Replace(";", "").Trim() + ";" +
                                getString(reader, 1).Replace(";", "").Trim() + ";" +
                                getString(reader, 2).Replace(";", "").Trim() + ";" +
                                getString(reader, 3).Replace(";", "").Trim() + ";" +
                                getString(reader, 4).Replace(";", "").Trim() + ";" +
                                getString(reader, 5).Replace(";", "").Trim() + ";" +
                                getString(reader, 6).Replace(";", "").Trim() + ";" +
                                getString(reader, 7).Replace(";", "").Trim() + ";" +
                                getString(reader, 8).Replace(";", "").Trim() + ";" +
                                getString(reader, 9).Replace(";", "").Trim() + ";" +
                                getString(reader, 10).Replace(";", "").Trim() + ";" +
                                getString(reader, 11).Replace(";", "").Trim() + ";" +
                                getString(reader, 12).Replace(";", "").Trim() + ";" +
                                getString(reader, 13).Replace(";", "").Trim() + ";" +
                                getString(reader, 14).Replace(";", "").Trim() + ";" +
                                getString(reader, 15).Replace(";", "").Trim() + ";" +
                                getDate(reader, 16) + ";" +
                                getString(reader, 17).Replace(";", "").Trim() + ";" +
                                getString(reader, 18).Replace(";", "").Trim() + ";" +
                                getString(reader, 19).Replace(";", "").Trim() + ";" +
                                getDate(reader, 20) + ";" +
                                getDate(reader, 21) + ";" +
                                getString(reader, 22).Replace(";", "").Trim() + ";";
                    // Column 24 is ds.DSEMarketingeinverstaendnis from the manufacturer-filtered
                    // join; a non-empty value means that declaration exists, so its columns 23–31
                    // are used, otherwise the latest declaration by DSENr (columns 32–40) fills
                    // the same nine output fields.
                    if (getString(reader, 24).Replace(";", "").Trim().Length > 0)
                    {
                        // DSENr (column 30) is read as an integer, so a non-integer column type
                        // shows up as 0. The last field gets no trailing semicolon.
                        s += getDate(reader, 23) + ";" +
                             getString(reader, 24).Replace(";", "").Trim() + ";" +
                             getString(reader, 25).Replace(";", "").Trim() + ";" +
                             getString(reader, 26).Replace(";", "").Trim() + ";" +
                             getString(reader, 27).Replace(";", "").Trim() + ";" +
                             getString(reader, 28).Replace(";", "").Trim() + ";" +
                             getString(reader, 29).Replace(";", "").Trim() + ";" +
                             getInt(reader, 30).ToString() + ";" +
                             getString(reader, 31).Replace(";", "").Trim();
                    }
                    else
                    {
                        // The same nine output fields, taken from the latest declaration. When no
                        // declaration exists at all, the dates and texts are empty and DSENr is 0.
                        s += getDate(reader, 32) + ";" +
                             getString(reader, 33).Replace(";", "").Trim() + ";" +
                             getString(reader, 34).Replace(";", "").Trim() + ";" +
                             getString(reader, 35).Replace(";", "").Trim() + ";" +
                             getString(reader, 36).Replace(";", "").Trim() + ";" +
                             getString(reader, 37).Replace(";", "").Trim() + ";" +
                             getString(reader, 38).Replace(";", "").Trim() + ";" +
                             getInt(reader, 39).ToString() + ";" +
                             getString(reader, 40).Replace(";", "").Trim();
                    }
                    break;
                case "cars":
                    // The record letter plus columns 0 to 13 give the first 15 fields. Column 9,
                    // the mileage, goes through getInt, and columns 8 and 10 to 13 are written as
                    // dates.
                    s = "F;" + getString(reader, 0).Replace(";", "").Trim() + ";" +
                                getString(reader, 1).Replace(";", "").Trim() + ";" +
                                getString(reader, 2).Replace(";", "").Trim() + ";" +
                                getString(reader, 3).Replace(";", "").Trim() + ";" +
                                getString(reader, 4).Replace(";", "").Trim() + ";" +
                                getString(reader, 5).Replace(";", "").Trim() + ";" +
                                getString(reader, 6).Replace(";", "").Trim() + ";" +
                                getString(reader, 7).Replace(";", "").Trim() + ";" +
                                getDate(reader, 8) + ";" +
                                getInt(reader, 9).ToString() + ";" +
                                getDate(reader, 10) + ";" +
                                getDate(reader, 11) + ";" +
                                getDate(reader, 12) + ";" +
                                getDate(reader, 13) + ";";
                    // The first visit date prefers the order-head maximum (column 14) and falls
                    // back to the view date (column 15), which is null when the view is not used;
                    // both raw values are still written after it.
                    string dt = getDate(reader, 14);
                    if (dt.Length == 0) dt = getDate(reader, 15);
                    // The row has 30 fields, matching the vehicle header: the chosen date, both
                    // raw dates, then columns 16 to 27.
                    s += dt + ";" +
                         getDate(reader, 14) + ";" +
                         getDate(reader, 15) + ";" +
                         getString(reader, 16) + ";" +
                         getString(reader, 17).Replace(";", "").Trim() + ";" +
                         getInt(reader, 18).ToString() + ";" +
                         getDate(reader, 19).Replace(";", "").Trim() + ";" +
                         getDate(reader, 20).Replace(";", "").Trim() + ";" +
                         getDate(reader, 21).Replace(";", "").Trim() + ";" +
                         getString(reader, 22).Replace(";", "").Trim() + ";" +
                         getString(reader, 23).Replace(";", "").Trim() + ";" +
                         getDate(reader, 24) + ";" +
                         getDate(reader, 25) + ";" +
                         getString(reader, 26).Replace(";", "").Trim() + ";" +
                         getString(reader, 27).Replace(";", "").Trim();
                    if (clientSettings.seedsCidcarUseFzgVertrag)
                    {
                        // Column 28 exists only when the contract subquery was added to the
                        // SELECT, so this flag must match the one used in getLantatecSeedsSqlQuery
                        // and the header.
                        s += ";" + getDate(reader, 28);
                    }
                    break;
                // The record letter plus 19 fields match the invoice header, because RechVz and
                // RechNr are merged into one field.
                case "invoices":
                    // Order reference is zero-padded, e.g. RechRef1 42 and RechRef2 3 give
                    // "0000042/03"; the invoice number joins RechVz and RechNr padded to eight
                    // digits with no separator, e.g. "RE" and 1234 give "RE00001234".
                    s = "R;" + getInt(reader, 0).ToString("D7") + "/" + getInt(reader, 1).ToString("D2") + ";" +
                                getString(reader, 2).Replace(";", "").Trim() + getInt(reader, 3).ToString("D8") + ";" +
                                getDate(reader, 4) + ";" +
                                getDate(reader, 5) + ";" +
                                getDate(reader, 6) + ";" +
                                getString(reader, 7).Replace(";", "").Trim() + ";" +
                                getString(reader, 8).Replace(";", "").Trim() + ";" +
                                getString(reader, 9).Replace(";", "").Trim() + ";" +
                                getString(reader, 10).Replace(";", "").Trim() + ";" +
                                getString(reader, 11).Replace(";", "").Trim() + ";" +
                                getString(reader, 12).Replace(";", "").Trim() + ";" +
                                getInt(reader, 13).ToString() + ";" +
                                getInt(reader, 14).ToString() + ";" +
                                getString(reader, 15).Replace(";", "").Trim() + ";" +
                                getString(reader, 16).Replace(";", "").Trim() + ";" +
                                getString(reader, 17).Replace(";", "").Trim() + ";" +
                                getInt(reader, 18).ToString() + ";" +
                                getString(reader, 19).Replace(";", "").Trim();
                    break;
                // Rows of this type are always empty.
                case "invoicesPositions":

                    break;
            }

            return s;
        }

        /// <summary>
        /// Percentage 0 starts a new phase, 100 ends one and -1 reports an error from the catch. An
        /// empty message with a percentage is a progress tick.
        /// </summary>
        public delegate void reportingDelegate(string message, int percentage);

        /// <summary>
        /// Writes Kunden.csv, Fahrzeuge.csv and, when job transfer is enabled, Rechnungen.csv into
        /// tempPath, overwriting existing files; each file gets its own progress run from 0 to 100.
        /// </summary>
        public bool fetchLantatecSeedsData(string tempPath, reportingDelegate report)
        {
            try
            {
                // Each file starts its own progress run at 0, and the value rises to 10 once
                // connected and to 20 once the row count is known.
                report("Exportiere Kundendaten für SEEDS...", 0);
                int customers = 0;
                int cars = 0;
                int invoices = 0;

                string filenameCustomers = "Kunden.csv";
                string filenameCars = "Fahrzeuge.csv";
                string filenameInvoices = "Rechnungen.csv";

                // connect must run before any command is built, because every command uses the
                // inherited odbcConnection.
                this.connect();

                report("Verbindung zu Cidcar über ODBC hergestellt", 10);


                // tempPath is joined with a backslash, so it must not already end in one.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(tempPath + @"\" + filenameCustomers, false))
                {
                    // The header has 33 fields, the same number the customer row builder writes.
                    sw.WriteLine(@"K Kunde;KdStammcode;KdNR;Anrede;Titel;Vorname;Name;Zusatzname;Strasse;Land;PLZ;Ort;Telefonpriv;" +
                                "Telefongesch;Telefonmobil;Fax;Email;Geburtstag;Kundentyp;Beruf;Branche;DatumAnlage;DatumLetzteAenderung;" +
                                "DatensatzStillgelegt;DSEAbgabedatum;DSEMarketingeinverstaendnis;DSEKontaktBriefJN;DSEKontaktEmailJN;DSEKontaktSMSMMSJN;" +
                                "DSEKontaktTelefonJN;DSEKontaktFaxJN;DSENr;DSEHerstellerbezeichnung");
                    // Passing null as the date is valid here, because only the invoice query reads
                    // it.
                    OdbcCommand command = new OdbcCommand(getLantatecSeedsSqlQuery("customers", true, null, report), odbcConnection);
                    OdbcDataReader dataReader = command.ExecuteReader();
                    // A COUNT(*) query always returns exactly one row, so Read is not checked
                    // here.
                    dataReader.Read();
                    int rows = dataReader.GetInt32(0);
                    // The count reader is closed before the data command runs on the same
                    // connection.
                    dataReader.Close();
                    // 8000 rows give 100, so one progress step per 100 rows, 80 steps on top of
                    // the 20 already reported.
                    double total = rows / 80.0; // in Abschritten von 80% ausgeben
                    report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt", 20);
                    // This data query has the same FROM and WHERE as the count, so rows and
                    // counter describe the same result set unless the data changes between the two
                    // queries.
                    command = new OdbcCommand(getLantatecSeedsSqlQuery("customers", false, null, report), odbcConnection);
                    dataReader = command.ExecuteReader();
                    string row = "";
                    int step = 0;
                    int counter = 0;
                    while (dataReader.Read())
                    {
                        counter++;

                        row = prepareLantatecSeedsDataRow("customers", dataReader);

                        sw.WriteLine(row);
                        customers++;

                        // total is rows/80, so progress rises by one per total rows from 20
                        // towards 100 and stops there.
                        if ((step * total) < counter)
                        {
                            // With 160 rows, total is 2 and ticks come at rows 1, 3, 5 and so on
                            // up to 159, reporting 21 to 100. With 40 rows, total is 0.5 and each
                            // row ticks once, so the last report is 60. With 0 rows the loop never
                            // runs.
                            step++;
                            report("", step + 20);
                        }
                    }
                    // Leaving the using block closes the writer, so the file is complete before
                    // the 100 report.
                    dataReader.Close();
                }
                report("Daten gespeichert: " + customers + " in " + filenameCustomers, 100);

                report("Exportiere Fahrzeugdaten für SEEDS...", 0);
                
                // Without the optional column the header has 30 fields, matching the vehicle row.
                string fzgHeader = @"F Fahrzeug;KdNR;FzgKz;FIN;FZGNr;TypCode;Typtext;TypGr;Hersteller;DatumErstzulassung;" +
                              @"KmStand;HU;SP;TU;nInspektion;" +
                              @"DatumLetzterWerkstattbesuch;DatumLetzterWerkstattbesuch1;DatumLetzterWerkstattbesuch2;" +
                              @"StandortLetzterWerkstattbesuch;Antriebsart;" +
                              @"AnzahlVorbesitzer;FinanzierungsEnde;" +
                              @"DatumAnlage;DatumLetzteAenderung;DatensatzStillgelegt;" +
                              @"Motornummer;FZGGarantieBis;GWGarantieBis;Vertragsnummer;SV_GV";
                // The extra header column must follow the same flag that adds the last data
                // column.
                if (clientSettings.seedsCidcarUseFzgVertrag)
                {
                    fzgHeader += ";GarantieVertragBis";
                }

                // The false argument overwrites any earlier vehicle file instead of appending to
                // it.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(tempPath + @"\" + filenameCars, false))
                {
                    sw.WriteLine(fzgHeader);
                    // The vehicle count query carries the same flag-driven view join as the data
                    // query, so it counts the same rows.
                    OdbcCommand command = new OdbcCommand(getLantatecSeedsSqlQuery("cars", true, null, report), odbcConnection);
                    OdbcDataReader dataReader = command.ExecuteReader();
                    dataReader.Read();
                    int rows = dataReader.GetInt32(0);
                    dataReader.Close();
                    double total = rows / 80.0; // in Abschritten von 80% ausgeben
                    report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt", 20);
                    command = new OdbcCommand(getLantatecSeedsSqlQuery("cars", false, null, report), odbcConnection);
                    dataReader = command.ExecuteReader();
                    string row;
                    int step = 0;
                    int counter = 0;
                    while (dataReader.Read())
                    {
                        counter++;
                        row = prepareLantatecSeedsDataRow("cars", dataReader);
                        sw.WriteLine(row);
                        cars++;
                        if ((step * total) < counter)
                        {
                            step++;
                            report("", step + 20);
                        }
                    }
                    dataReader.Close();
                }
                report("Daten gespeichert: " + cars + " in " + filenameCars, 100);

                // When transfer is off, no invoice file is written and invoices stays 0 in the
                // final check.
                if (clientSettings.seedsTransferJobs)
                {
                    report("Ermittle untere Datumsgrenze für Werkstattaufenthalte...", 0);

                    DateTime jobDateLb;
                    // The service object must be a Service.Seeds2 here; any other type makes the
                    // cast null and the call throws, ending the export through the catch below.
                    string jobDateLbString = (this.serviceObject as Service.Seeds2).fetchJobDateLb();
                    // DateTime.TryParse uses the current culture, so the text the service returns
                    // must suit the machine's date format.
                    if (DateTime.TryParse(jobDateLbString, out jobDateLb))
                    {
                        report("Ermitteltes Datum: " + jobDateLbString + " -> " + jobDateLb.ToString("yyyy-MM-dd"), 10);
                    } else
                    {
                        // When the service returns no parseable date, invoices from the last 14
                        // days are exported.
                        jobDateLb = DateTime.Now.AddDays(-14);
                        // The fallback starts from DateTime.Now, but the query keeps only the
                        // date, so the limit is the whole day 14 days back.
                        report("Fehler: Rückgabewert war \"" + jobDateLbString + "\". Verwende selbst errechnete Grenze " + jobDateLb.ToString("yyyy-MM-dd"), 10);
                    }

                    report("Exportiere Rechnungen für SEEDS...", 0);



                    // The invoice file gets its own progress run, the same as the customer and
                    // vehicle files.
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(tempPath + @"\" + filenameInvoices, false))
                    {
                        sw.WriteLine(@"R Rechnung;Auftragsnummer;Rechnungsnummer;Auftragsdatum;Rechnungsdatum;Rechnungsdruckdatum;" +
                                    "Gesamtbetrag;GesamtMwSt;ArbeitSumme;TeileSumme;SonstigesSumme;KdStammcode;KundenNr;RechnungsKdNr;" +
                                    "VorgArtBezeichnung;Identnummer;FzgKennzeichen;FahrzeugNr;FzgHerst");
                        // Both invoice queries get the same jobDateLb, so the count and the data
                        // use the same date limit.
                        OdbcCommand command = new OdbcCommand(getLantatecSeedsSqlQuery("invoices", true, jobDateLb, report), odbcConnection);
                        OdbcDataReader dataReader = command.ExecuteReader();
                        dataReader.Read();
                        int rows = dataReader.GetInt32(0);
                        dataReader.Close();
                        double total = rows / 80.0; // in Abschritten von 80% ausgeben
                        report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt",20);
                        command = new OdbcCommand(getLantatecSeedsSqlQuery("invoices", false, jobDateLb, report), odbcConnection);
                        dataReader = command.ExecuteReader();
                        string row;
                        int step = 0;
                        int counter = 0;
                        while (dataReader.Read())
                        {
                            counter++;

                            row = prepareLantatecSeedsDataRow("invoices", dataReader);
                            sw.WriteLine(row);
                            invoices++;

                            if ((step * total) < counter)
                            {
                                step++;
                                report("", step + 20);
                            }
                        }
                        dataReader.Close();
                    }

                    report("Daten gespeichert: " + invoices + " in " + filenameInvoices, 100);
                }
                    
                // This runs only when all files were written. On any exception, the catch calls
                // disconnect instead.
                this.disconnect();
                                
                // True when at least one row was written in any file; an empty export is reported
                // as failure to the caller.
                if (customers + cars + invoices > 0) return true;
                // Reached when every query returned no rows, even though the files with their
                // headers were written.
                return false;
            }
            catch (Exception ex)
            {
                try
                {

                    // In debug mode the full exception text with its stack trace is sent;
                    // otherwise only the message, the failing method and the exception type. Both
                    // use percentage -1.
                    if (clientSettings.parent.debug)
                        report(ex.ToString(), -1);
                    else
                        report(ex.Message + " (" + ex.TargetSite?.ToString() + ", " + ex.GetType().ToString() + ")", -1);

                    // Disconnect is inside its own try so a failure while reporting or closing
                    // never escapes; the method then returns false.
                    this.disconnect();
                }
                catch { }

                // Any exception ends the whole export, so files written before the failure stay in
                // tempPath and a later file may be partly written.
                return false;
            }
        }
        #endregion
    }
}
