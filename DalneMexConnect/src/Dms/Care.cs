/*
 * Reads a database over ODBC and turns its customers, vehicles, parts stock, invoices and vehicle
 * offers into export files: three parts stock CSV files, semicolon-separated marketing files, and
 * XML files for a vehicle platform. Each export follows the same path. A query builder returns a
 * COUNT(*) variant that sizes the progress steps and a data variant over the same filters. Each
 * reader row then goes through the matching row mapping, and the fetch method writes or collects
 * the result while sending messages and percentages through reportingDelegate. A select list, its
 * row mapping and any file header rely on the same column positions, so they must change together.
 * The vehicle offer mapping keeps state in fields between calls, so its rows must arrive sorted by
 * commission number and the list containers must exist before their mapping types run.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.Odbc;
using System.Collections;
using System.Collections.Generic;

namespace DalneMex.Connect.Dms
{
    /// <summary>
    /// Export driver built on Abstract. An instance holds the client settings that every query
    /// builder reads. During a vehicle platform export it also holds the offer currently being
    /// assembled and the two list containers used for the freshness checks.
    /// </summary>
    public class Care : Abstract
    {
        /// <summary>
        /// Gives this driver its dmsType label. The base class owns the field.
        /// </summary>
        protected override void init()
        {
            dmsType = "C/A/R/E";
        }
        
        /// <summary>
        /// The offer being assembled by the carOffer mapping. Later rows with the same commission
        /// number add their equipment lines to this object instead of creating a new offer. It
        /// lives on the instance, so it survives between mapping calls and between runs until it is
        /// set to null again.
        /// </summary>
        protected LantatecCarsDataCaroffer lastCaroffer = null;
        /// <summary>
        /// Collects every customer number for the freshness check. fetchLantatecCarsData creates it
        /// before any allCustomers row is mapped. Mapping that type earlier would call addCustomer
        /// on null.
        /// </summary>
        protected LantatecCarsDataAllCustomers carsDataAllCustomers = null;
        /// <summary>
        /// Collects every offer commission number for the freshness check. Like the customer list,
        /// it is created in fetchLantatecCarsData and must exist before allCarOffers rows are
        /// mapped.
        /// </summary>
        protected LantatecCarsDataAllCaroffers carsDataAllCaroffers = null;

        /// <summary>
        /// Leaves clientSettings unset. Every query builder and fetch method reads it, so it must
        /// be assigned before any of them is called.
        /// </summary>
        public Care() : base()
        {

        }

        /// <summary>
        /// Stores the given settings after the base constructor has run, so settings assigned by
        /// the base class are replaced by this object.
        /// </summary>
        public Care(SettingsClient client) : base()
        {
            clientSettings = client;
        }

        /// <summary>
        /// Builds settings with only the connection data, enough for a connection test.
        /// </summary>
        public static bool staticTestConnection(string dsn, string username, string password)
        {
            // A fresh SettingsClient is used, so every setting except the three ODBC values keeps
            // its default.
            SettingsClient settingsClient = new SettingsClient();
            settingsClient.odbcDataSource = dsn;
            settingsClient.odbcUsername = username;
            settingsClient.odbcPassword = password;

            // The instance is used only for this one call. Its result is returned unchanged.
            Care care = new Care(settingsClient);
            return care.testConnection();
        }
        /**
         * create nullable DateTime from a string in the yyyyMM format
         */
        private DateTime? createHuDate(string date)
        {
            // Only six-digit yyyyMM values are accepted. "202405" gives 1 May 2024. The range
            // check allows years 1000 to 2999, and the day is always 1.
            if(date.Length != 6)
            {
                // Any other length, including the empty string, returns null before any parsing
                // takes place.
                return null;
            }

            // Both the int.Parse calls and the DateTime constructor sit inside the try, so every
            // parsing or range failure ends in the catch below.
            try {
                // The whole value is parsed first. Only after the range check is it split into
                // year (characters 0-3) and month (characters 4-5).
                if(int.Parse(date) > 100000 && int.Parse(date) < 300000) {
                    // The month is not checked before this call. "202413" passes the range check,
                    // DateTime throws for month 13, and the catch turns that into null.
                    return new DateTime( int.Parse(date.Substring(0, 4)), int.Parse(date.Substring(4, 2)), 1);
                }
                // A six-digit number outside the range, such as "050000" (parsed as 50000), ends
                // here with null.
                return null;
            }catch {
                // Non-numeric input such as "2024AB" makes int.Parse throw and lands here.
                return null;
            }
        }

        /**
         * assembles the necessary sql query to fetch the inventory
         */
        public string getInventorySqlQuery(bool countOnly)
        {
            // The query is built as one string: the select list, then the fixed join, then every
            // condition joined with "and". The data variant is also grouped.
            string query = "select ";
            // countOnly selects COUNT(*) so the caller can size the progress steps. The filters
            // below are the same for both variants.
            if (countOnly)
            {
                query += "COUNT(*) ";
            }
            else
            {
                // Rows are grouped by part number. Quantities are summed across companies and
                // brands, and the latest received and issued dates are taken.
                query += "TBTNR, min(C7TPBZ), sum(TBAWVA), max(TBLEZU), max(TBLEAB) ";
            }
            // The left join adds the C7TPBZ text, matched on part number, company and brand. Parts
            // without a match still appear, and min(C7TPBZ) then gives NULL.
            query += "from RPBFREP left join RPC7REP on (TBTNR = C7TNR and TBFACD=C7FACD and TBFBCD=C7FBCD) where ";
            
            // Conditions are collected in order and joined with "and" at the end. The stock
            // condition is always added, so the where clause never ends up empty.
            ArrayList conditions = new ArrayList();
            // When partsAllCompanies is set, no TBFACD filter is added and every company is read.
            if (!clientSettings.partsAllCompanies)
            {
                // Comma-separated entries are quoted as they are. Spaces around commas are kept
                // and become part of the compared value.
                string[] parts = clientSettings.partsCompany.Split(',');
                
                for(int i = 0; i < parts.Length; i++)
                {
                    // Each entry is passed through escapeSql and wrapped in single quotes. For
                    // example, "01,02" becomes '01', '02'.
                    parts[i] = "'" + escapeSql(parts[i]) + "'";
                }

                // The quoted entries form an IN list. With one entry this is TBFACD in ('01').
                conditions.Add("TBFACD in (" + string.Join(", ", parts) + ")");
            }

            // Subsidiaries are handled like companies, on TBFICD. An empty partsSubsidiary still
            // gives one entry, because Split on "" returns a single empty string, so the list
            // becomes ('').
            if (!clientSettings.partsAllSubsidiaries)
            {
                // Split keeps empty entries, so a trailing comma adds an empty quoted value to the
                // list.
                string[] parts = clientSettings.partsSubsidiary.Split(',');
                
                for(int i = 0; i < parts.Length; i++)
                {
                    // Each subsidiary code is quoted the same way as the company codes above.
                    parts[i] = "'" + escapeSql(parts[i]) + "'";
                }

                conditions.Add("TBFICD in (" + string.Join(", ", parts) + ")");
            }

            // Only parts with positive stock and a received date are exported.
            conditions.Add("TBAWVA > 0 and TBLEZU > 0");

            // A null or empty partsBrands adds no brand filter, so every brand is read. Unlike the
            // company and subsidiary filters, there is no separate "all" flag.
            if(clientSettings.partsBrands != null && clientSettings.partsBrands.Length > 0)
            {
                // The brand list has the same comma-separated form that discoverBrands returns.
                string[] parts = clientSettings.partsBrands.Split(',');

                for (int i = 0; i < parts.Length; i++)
                {
                    parts[i] = "'" + escapeSql(parts[i]) + "'";
                }

                // The brand filter compares TBFBCD, the same column discoverBrands reads.
                conditions.Add("TBFBCD in (" + string.Join(", ", parts) + ")");
            }
            // The mask filter is likewise skipped when the setting is null or empty.
            if(clientSettings.partsSelectionMask != null && clientSettings.partsSelectionMask.Length > 0)
            {
                string[] parts = clientSettings.partsSelectionMask.Split(',');

                for (int i = 0; i < parts.Length; i++)
                {
                    // A '*' in the mask becomes the SQL wildcard '%': "12*" matches every part
                    // number starting with 12. Several masks are joined with OR.
                    parts[i] = "TBTNR LIKE '" + escapeSql(parts[i].Replace('*', '%')) + "'";
                }

                // The parentheses keep the OR list from binding with the surrounding "and"
                // conditions. For example, "12*,34*" gives (TBTNR LIKE '12%' or TBTNR LIKE '34%').
                conditions.Add("(" + string.Join(" or ", parts) + ")");
            }

            // The ArrayList is copied into a string array so that string.Join can join it.
            string[] ccon = new string[conditions.Count];
            conditions.CopyTo(ccon);

            // "and" joins the conditions in the order they were added: companies, subsidiaries,
            // stock, brands, masks.
            query += string.Join(" and ", ccon);

            if (!countOnly)
            {
                // The count query is not grouped, so it counts joined rows rather than part
                // numbers. It only sets the progress scale.
                query += " group by TBTNR";
            }

            // With company 01, all subsidiaries and no brands or masks, the data query ends in:
            // where TBFACD in ('01') and TBAWVA > 0 and TBLEZU > 0 group by TBTNR.
            return query;
        }

        /**
         * wrapper for the necessary actions to prepare and upload inventory data for parts
         */
        public bool fetchInventoryData(string tempPath, reportingDelegate report)
        {
            // Any exception from file creation, the queries or the row mapping is caught at the
            // end and turns into a report at -1 and the result false.
            try
            {
                // Progress runs from 0 to 100, and the catch uses -1 for errors. Messages with an
                // empty text only move the percentage.
                report("Exportiere Daten für LANTATEC parts...", 0);
                // Each file has its own counter. The counters feed both the final report and the
                // return value.
                int aktCount = 0;
                // ASCII encoding replaces every character outside ASCII in the parts files. The
                // other exports use the StreamWriter default.
                StreamWriter aktSw = new StreamWriter(tempPath + "\\akt.csv", false, Encoding.ASCII);
                // The header line has the form ###001;program id;storage id;upper limit;lower
                // limit, with the dates in the current culture short format.
                aktSw.WriteLine("###001;DalneMex" + version + "-Care-" + clientSettings.parent.clientId + ";" + 
                    clientSettings.partsStorageId + ";" + upperDate.ToShortDateString() + ";" + lowerDate.ToShortDateString());

                // ueber.csv gets the same header. Which files a row goes into is decided per row
                // by the flags that prepareInventoryDataRow returns.
                int ueberCount = 0;
                StreamWriter ueberSw = new StreamWriter(tempPath + "\\ueber.csv", false, Encoding.ASCII);
                ueberSw.WriteLine("###001;DalneMex" + version + "-Care-" + clientSettings.parent.clientId +  ";" + 
                    clientSettings.partsStorageId + ";" + upperDate.ToShortDateString() + ";" + lowerDate.ToShortDateString());
                
                int schrottCount = 0;
                // schrott.csv is the third file, with the same encoding and header form.
                StreamWriter schrottSw = new StreamWriter(tempPath + "\\schrott.csv", false, Encoding.ASCII);
                schrottSw.WriteLine("###001;DalneMex" + version + "-Care-" + clientSettings.parent.clientId + ";" +  
                    clientSettings.partsStorageId + ";" + upperDate.ToShortDateString() + ";" + lowerDate.ToShortDateString());
                // The writers are closed even when a query fails, so the files are released. Rows
                // written so far remain in them.
                try
                {
                    // connect must run before any command uses odbcConnection. The same connection
                    // serves both the count query and the data query.
                    connect();
                    report("Verbindung zu C/A/R/E über ODBC hergestellt", 10);
                    // The count query runs first and only sizes the progress steps. It uses the
                    // same filters but no grouping.
                    OdbcCommand odbcCommand = new OdbcCommand(getInventorySqlQuery(true), odbcConnection);
                    OdbcDataReader odbcReader = odbcCommand.ExecuteReader();
                    // COUNT(*) without grouping returns exactly one row, so a single Read is
                    // enough before GetInt32.
                    odbcReader.Read();
                    int rowCount = odbcReader.GetInt32(0);
                    // The count reader is closed before the data query opens a new reader on the
                    // same connection.
                    odbcReader.Close();

                    
                    // rowStep is the number of rows per progress point, for at most 70 points
                    // between 20 and 90. With fewer than 70 rows, rowStep is below 1 and each row
                    // advances one point. For example, 7000 rows give rowStep 100.
                    double rowStep = rowCount / 70.0;
                    // Reading starts at 20 percent. The loop then adds up to 70 points, one per
                    // report.
                    report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt", 20);
                    // The data variant returns one row per part number, in the column order that
                    // prepareInventoryDataRow reads.
                    odbcCommand = new OdbcCommand(getInventorySqlQuery(false), odbcConnection);
                    odbcReader = odbcCommand.ExecuteReader();
                    IDictionary result;
                    int progress = 0;
                    int progressCount = 0;
                    while (odbcReader.Read())
                    {
                        progressCount++;
                        // The result dictionary carries the CSV line under "row" and three boolean
                        // flags. The three checks below are independent, so one part can be
                        // written to more than one file or to none.
                        result = prepareInventoryDataRow(odbcReader);

                        if ((bool)result["akt"])
                        {
                            // The line is written unchanged. Any separators inside it come from
                            // prepareInventoryDataRow.
                            aktSw.WriteLine((string)result["row"]);
                            aktCount++;
                        }
                        if ((bool)result["ueber"])
                        {
                            ueberSw.WriteLine((string)result["row"]);
                            ueberCount++;
                        }
                        if ((bool)result["schrott"])
                        {
                            schrottSw.WriteLine((string)result["row"]);
                            schrottCount++;
                        }

                        // progress counts the points already reported. A new point is sent each
                        // time more than progress * rowStep rows have been read.
                        if (progress * rowStep < progressCount)
                        {
                            // At most one point is sent per row. With 7000 rows and rowStep 100,
                            // point 1 is sent at row 1, point 2 at row 101, and point 70 at row
                            // 6901, which reports 90.
                            progress++;
                            report("", progress + 20);
                        }
                    }
                    // On success disconnect runs here. If an exception occurs before this point,
                    // the outer catch disconnects.
                    disconnect();
                    // 90 is sent even when fewer points were reached, because the count covers
                    // joined rows and the loop reads grouped rows.
                    report("", 90);
                }
                finally
                {
                    // Close flushes each writer, so the files on disk are complete only after this
                    // block.
                    aktSw.Close();
                    ueberSw.Close();
                    schrottSw.Close();

                }

                // The final report at 100 gives the three counts. It is sent before the return
                // value is decided, so it also appears for an empty export.
                report("Daten gespeichert: " + aktCount + " in akt.csv, " + ueberCount + " in ueber.csv, " + schrottCount + " in schrott.csv", 100);
                // True only if at least one row landed in a file, since an empty export has
                // nothing to send.
                if(aktCount + schrottCount + ueberCount > 0)
                {
                    return true;
                }
                // Also reached when all three counters are zero, after the files have been written
                // with only their headers.
                return false;
            }
            catch (Exception e)
            {
                
                // The error is reported with percentage -1. Failures while reporting or
                // disconnecting are swallowed so that false is still returned.
                try
                {
                    report(e.Message + " (" + e.TargetSite + ", " + e.Source + ")", -1); 
                    disconnect();
                }
                catch { }
                // false is the same result as for an empty export. Callers see the difference only
                // through the report at -1.
                return false;

            }
        }

        /// <summary>
        /// Builds the SQL for the marketing export. Company and filter values are quoted; tag and
        /// type lists are inserted as they stand.
        /// </summary>
        public string getLantatecSeedsSqlQuery(string type, bool countOnly, DateTime? jobDateLb, reportingDelegate report)
        {
            // An unknown type matches no case and leaves the query empty. The empty string is
            // returned after the optional debug report.
            string query = "";
            // The company code is escaped once and reused in each type's where clause and in the
            // maintenance subquery.
            string fachaCode = escapeSql(clientSettings.seedsCompany);
            switch (type)
            {
                case "customers":
                    query = "select ";
                    // The count variant has the same joins and filters but no ORDER BY.
                    if (countOnly)
                    {
                        query += "COUNT(*) ";
                    }
                    else
                    {
                        // This block fills columns 0 to 18. The consent block adds 19 to 25, and
                        // the closing block adds 26 to 31, for the 32 fields that the customers
                        // row mapping reads.
                        query += @"TRIM(c.KDFACD) AS Betriebsnr,
                                   TRIM(c.KDFICD) AS Filialnr,
                                   TRIM(c.KDKDCD) AS KdNR,
                                   TRIM(c.KDVONM) AS Vorname,
                                   TRIM(c.KDNANM) AS Name,
                                   TRIM(c.KDBRCH) AS Branchenbezeichnung,
                                   TRIM(c.KDSTRS) AS Strasse,
                                   TRIM(c.KDRFCD) AS Postfach,
                                   TRIM(c.KDLAKZ) AS Land,
                                   TRIM(c.KDPLZ) AS PLZ,
                                   TRIM(c.KDORT) AS Ort,
                                   TRIM(c.KDTELP) AS Telefon,
                                   TRIM(c.KDMAIL) AS eMail,
                                   TRIM(c.KDBDDT) AS modified,
                                   TRIM(c.KDEODT) AS created,
                                   TRIM(c.KDANCD) AS Anredeschluessel,
                                   TRIM(c.KDQPST) AS Datenschutz,
                                   TRIM(a.KNANRD) AS Anrede,
                                   TRIM(a.KNQDTX) AS Briefanrede, ";
                        // The three supported settings are "RRBPREP", "RRBUREP, RRBPREP" and
                        // anything else, which uses RRBUREP. The select list and the joins below
                        // must use the same branch.
                        if (clientSettings.seedsCareDseTable == "RRBPREP")
                        {
                            // The aliases used here (d1) must match the joins that the same
                            // setting selects below.
                            query += @"TRIM(d1.BPGESV) AS DseBrief,
                                   TRIM(d1.BPGGSV) AS DseTelefon,
                                   TRIM(d1.BPGISV) AS DseEmail,
                                   TRIM(d1.BPGKSV) AS DseSms,
                                   TRIM(d1.BPGMSV) AS DseFax,
                                   d1.BPBVDZ AS DseDatum,
                                   TRIM(d1.BPG1SV) AS DseWeitergabeDritte, ";
                        }
                        else if (clientSettings.seedsCareDseTable == "RRBUREP, RRBPREP")
                        {
                            // In the combined mode the consent source with the newer date wins. If
                            // one side is missing, the comparison with NULL is not true and the
                            // RRBPREP values are used.
                            query += @"CASE WHEN d.BUBJDZ > d1.BPBJDZ THEN TRIM(d.BUGDSV) ELSE TRIM(d1.BPGESV) END AS DseBrief,
                                   CASE WHEN d.BUBJDZ > d1.BPBJDZ THEN TRIM(d.BUGFSV) ELSE TRIM(d1.BPGGSV)END AS DseTelefon,
                                   CASE WHEN d.BUBJDZ > d1.BPBJDZ THEN TRIM(d.BUGHSV) ELSE TRIM(d1.BPGISV) END AS DseEmail,
                                   CASE WHEN d.BUBJDZ > d1.BPBJDZ THEN TRIM(d.BUGJSV) ELSE TRIM(d1.BPGKSV) END AS DseSms,
                                   CASE WHEN d.BUBJDZ > d1.BPBJDZ THEN TRIM(d.BUGLSV) ELSE TRIM(d1.BPGMSV) END AS DseFax,
                                   CASE WHEN d.BUBJDZ > d1.BPBJDZ THEN d.BUBJDZ ELSE d1.BPBVDZ END AS DseDatum,
                                   CASE WHEN d.BUBJDZ > d1.BPBJDZ THEN TRIM(d.BUG1SV) ELSE TRIM(d1.BPG1SV) END AS DseWeitergabeDritte, ";
                        }
                        else
                        {
                            // Used for any value other than the two exact strings. Matching is
                            // exact and case-sensitive, so "rrbprep" falls here.
                            query += @"TRIM(d.BUGDSV) AS DseBrief,
                                   TRIM(d.BUGFSV) AS DseTelefon,
                                   TRIM(d.BUGHSV) AS DseEmail,
                                   TRIM(d.BUGJSV) AS DseSms,
                                   TRIM(d.BUGLSV) AS DseFax,
                                   d.BUBJDZ AS DseDatum,
                                   TRIM(d.BUG1SV) AS DseWeitergabeDritte, ";
                        }


                        // These six columns are indices 26 to 31. GebDatum comes from the RQF6CPP
                        // join and is not trimmed.
                        query += @"TRIM(c.KDQITX) KdMerkmal,
                               b.F6CVDT GebDatum,
                               TRIM(c.KDG8TX),
                               TRIM(c.KDKGCD) KdGruppe,
                               TRIM(c.KDTELG) AS TelefonGesch,
                               TRIM(c.KDBTX) AS Mobiltelefon ";
                    }

                    // The customer table is RPAIREP. The salutation and birthday joins are left
                    // joins, so customers without them still appear with NULL values.
                    query += @"from RPAIREP c
                               left join RPCJREP a ON (a.KNANCD = c.KDANCD AND c.KDFACD = a.KNFACD)
                               left join RQF6CPP b ON (c.KDKDCD = b.F6KDCD and c.KDFACD = b.F6FACD) ";
                    // The joined tables here and the aliases used in the select list above depend
                    // on the same setting.
                    if (clientSettings.seedsCareDseTable == "RRBPREP")
                        query += @"left join RRBPREP d1 ON (d1.BPFACD = c.KDFACD AND c.KDKDCD = d1.BPKDCD) ";
                    else if (clientSettings.seedsCareDseTable == "RRBUREP, RRBPREP")
                        query += @"left join RRBUREP d ON (d.BUFACD = c.KDFACD AND c.KDKDCD = d.BUKDCD) 
                                   left join RRBPREP d1 ON (d1.BPFACD = c.KDFACD AND c.KDKDCD = d1.BPKDCD) ";
                    else
                        query += @"left join RRBUREP d ON (d.BUFACD = c.KDFACD AND c.KDKDCD = d.BUKDCD) ";

                    // The company filter compares the trimmed KDFACD against the escaped
                    // seedsCompany value.
                    query += "where TRIM(c.KDFACD) = '" + fachaCode + "' ";
                    // This is true for every setting except exactly "RRBPREP", so the RRBUREP
                    // filter runs whenever the RRBUREP table is joined.
                    if (clientSettings.seedsCareDseTable != "RRBPREP" || clientSettings.seedsCareDseTable == "RRBUREP, RRBPREP")
                        query += @"and (d.BUFACD is null or d.BUFACD concat d.BUKDCD concat d.BUICCF = 
                                         (SELECT d2.BUFACD concat d2.BUKDCD concat d2.BUICCF from RRBUREP d2 where d2.BUFACD = d.BUFACD and d2.BUKDCD = d.BUKDCD order by d2.BUBJDZ DESC fetch first 1 row only)) ";
                    // The RRBPREP filter applies in the "RRBPREP" mode and in the combined mode,
                    // the two modes that join d1.
                    if (clientSettings.seedsCareDseTable == "RRBPREP" || clientSettings.seedsCareDseTable == "RRBUREP, RRBPREP")
                    {
                        // This keeps only the newest RRBPREP row per customer, optionally limited
                        // to the configured BPFBCD types. seedsCareDseTypes is inserted as it
                        // stands, so it must already be a valid SQL list.
                        query += @"and (d1.BPFACD is null or d1.BPFACD concat d1.BPKDCD concat d1.BPFBCD = 
                                         (SELECT d3.BPFACD concat d3.BPKDCD concat d3.BPFBCD from RRBPREP d3 where d3.BPFACD = d1.BPFACD and d3.BPKDCD = d1.BPKDCD ";
                        // An empty seedsCareDseTypes adds no type limit, so the newest RRBPREP row
                        // of any BPFBCD is kept.
                        if (clientSettings.seedsCareDseTypes.Length > 0)
                            query += "and d3.BPFBCD IN (" + clientSettings.seedsCareDseTypes + ")";
                        query += " order by d3.BPBJDZ DESC fetch first 1 row only)) ";
                    }



                    // Each of the four optional filters is added only when its setting is
                    // non-empty. Subsidiary, customer type and block flag are exact matches.
                    if (clientSettings.seedsSubsidiary.Length > 0)
                    {
                        query += " AND c.KDFICD='" + escapeSql(clientSettings.seedsSubsidiary) + "'";
                    }
                    if (clientSettings.seedsCareValidateCustomerType.Length > 0)
                    {
                        query += " AND c.KDB8ST='" + escapeSql(clientSettings.seedsCareValidateCustomerType) + "'";
                    }
                    if (clientSettings.seedsValidateBlockFlag.Length > 0)
                    {
                        query += " AND c.KDCAST='" + escapeSql(clientSettings.seedsValidateBlockFlag) + "'";
                    }
                    if (clientSettings.seedsValidateCustomerNumbersMask.Length > 0)
                    {
                        // The mask works in reverse: customer numbers that match the LIKE pattern
                        // are excluded. SQL wildcards in the setting act as wildcards.
                        query += " AND c.KDKDCD NOT LIKE '" + escapeSql(clientSettings.seedsValidateCustomerNumbersMask) + "'";
                    }
                    // The ORDER BY is left out of the count variant, which returns only one
                    // number.
                    if (!countOnly)
                    {
                        query += " ORDER BY c.KDFACD, c.KDKDCD";
                    }
                    break;
                // The vehicle variant reads RPAKREP and collapses the joined rows with MIN and
                // MAX.
                case "cars":
                    query = "select ";
                    if (countOnly)
                    {
                        query += "COUNT(*) ";
                    }
                    else
                    {
                        // HU and SP turn a 1yyMMdd date into yyyyMM: 1240315 gives (2000 + 24) *
                        // 100 + 3 = 202403. NWD compares against 1 + the last two digits of
                        // (current year - 2) + 0000, so in 2025 the limit is 1230000.
                        query += @"TRIM(MIN(a.FZFACD)) AS Betriebsnr,
                           TRIM(MIN(a.FZFICD)) AS Filialnr,
                           TRIM(MIN(a.FZKDCD)) AS KdNr,
                           TRIM(MIN(a.FZKENZ)) AS Kennzeichen,
                           TRIM(MIN(a.FZMDCD)) AS Baureihe,
                           TRIM(MIN(a.FZWGCD)) AS FzgGruppe,
                           TRIM(MIN(a.FZFZTP)) AS KfzTyp,
                           TRIM(a.FZFGNR) AS FzgIdent,
                           TRIM(MAX(a.FZKMST)) AS KmStand,
                           TRIM(MIN(a.FZZUDT)) AS Erstzulassung,
                           TRIM(MAX(a.FZBEDT)) AS Werkstattdatum,
                           TRIM(MAX(a.FZBJHR)) AS Baujahr,
                           TRIM(MAX(a.FZENNB)) AS BaujahrMonat,
                           TRIM(MAX(a.FZFAKW)) AS KW,
                           TRIM(MAX(a.FZFACC)) AS CCM,
                           TRIM(MAX(a.FZFAVO)) AS AnzahlVorbesitzer,
                           TRIM(MAX(a.FZGABL)) AS GarantieAblaufDatum,
                           TRIM(MAX(a.FZLABL)) AS LeasingAblaufDatum,
                           TRIM(MIN(a.FZMITX)) AS FahrzeugSuchbegriff,
                           TRIM(MIN(a.FZFARB)) AS Farbe,
                           MAX((2000 + INT(SUBSTR(CHAR(b.CQA9DT), 2, 2))) * 100 + INT(SUBSTR(CHAR(b.CQA9DT), 4, 2))) AS HU,
                           TRIM(MAX(a.FZBDDT)) AS modified,
                           TRIM(MIN(a.FZEODT)) AS created,
                           MAX((2000 + INT(SUBSTR(CHAR(c.CQA9DT), 2, 2))) * 100 + INT(SUBSTR(CHAR(c.CQA9DT), 4, 2))) AS SP,
                           MAX(a.FZF4DT),
                           MAX(a.FZGAKM),
                           MAX(a.FZQNTX),
                           MAX(a.FZF5DT),
                           MAX(a.FZQTST),
                           MAX(a.FZQQTX),
                           MAX(a.FZD9DT),
                           MAX(a.FZEADT),
                           MAX(a.FZM1NB),
                           MAX(r.CRFFTX),
                           MAX(a.FZMONR),
                           MAX(d.CQA9DT) AS TU,
                           MAX(e.CQA8DT) AS LWD,
                           MAX(CASE WHEN e.CQA8DT = 0 OR e.CQA8DT > 1" + (DateTime.Today.Year - 2).ToString().Substring(2, 2) + "0000" + @" THEN e.CQA9DT ELSE '' END) AS NWD,
                           MAX(ka.KNANRD) AS FahrerAnrede,
                           MAX(ka.KNQDTX) AS FahrerBriefanrede,
                           MAX(kt.F7VONM) AS FahrerVorname,
                           MAX(kt.F7NANM) AS FahrerNachname,
                           MAX(kt.F7MAIL) AS FahrerEmail ";

                        // The optional maintenance date is one extra column at index 43. The row
                        // mapping and the file header add it under the same setting.
                        if (clientSettings.seedsTransferMaintenanceDate)
                        {
                            // The subquery takes the latest EEB2DT from the invoice tables for
                            // this vehicle identifier, filtered by seedsMaintenanceSelection
                            // inserted as it stands. It refers to MIN(a.FZFGNR) because the outer
                            // query is grouped.
                            query += ", (select MAX(rk.EEB2DT) from RPEECPP rk inner join RPEFCPP rp ON rk.EEFACD = rp.EFFACD and rk.EEJ7CD = rp.EFJ7CD where rk.EEFACD = '" + fachaCode + "' and rk.EEHGCD = TRIM(MIN(a.FZFGNR)) and (" + clientSettings.seedsMaintenanceSelection + ")) as letzteWartung ";
                        }
                    }
                    // The four RPCQREP joins select entries by tag lists from the settings,
                    // inserted as they stand. b, c and d need CQA9DT above 1000000; e accepts
                    // either date being set.
                    query += @"FROM RPAKREP a
                       LEFT JOIN RPCQREP b ON (a.FZFGNR = b.CQFGNR AND a.FZFACD = b.CQFACD AND b.CQWACD IN (" + clientSettings.seedsCareHuTags + @") AND b.CQA9DT > 1000000)
                       LEFT JOIN RPCQREP c ON (a.FZFGNR = c.CQFGNR AND a.FZFACD = c.CQFACD AND c.CQWACD IN (" + clientSettings.seedsCareSpTags + @") AND c.CQA9DT > 1000000)
                       LEFT JOIN RPCQREP d ON (a.FZFGNR = d.CQFGNR AND a.FZFACD = d.CQFACD AND d.CQWACD IN (" + clientSettings.seedsCareTuTags + @") AND d.CQA9DT > 1000000)
                       LEFT JOIN RPCQREP e ON (a.FZFGNR = e.CQFGNR AND a.FZFACD = e.CQFACD AND e.CQWACD IN (" + clientSettings.seedsCareLwdTags + @") AND (e.CQA8DT > 0 OR e.CQA9DT > 0))
                       LEFT JOIN RPCRREP r ON (a.FZFGNR = r.CRFGNR AND a.FZFACD = r.CRFACD AND CRFFZF like 'FAHRER%')
                       LEFT JOIN KKVKPF kr ON (a.FZFGNR = kr.FZFGNR AND a.FZKDCD = kr.F7KDCD AND a.FZFACD = kr.F7FACD)
                       LEFT JOIN RQF7CPP kt ON (kr.F7FACD = kt.F7FACD AND kr.F7KDCD = kt.F7KDCD AND kr.F7HLNB = kt.F7HLNB)
                       LEFT JOIN RPCJREP ka ON (ka.KNANCD = kt.F7ANCD AND kt.F7FACD = ka.KNFACD)
                       WHERE TRIM(a.FZFACD) = '" + fachaCode + "'";
                    // The optional subsidiary filter on FZFICD is an exact match, as in the
                    // customers query.
                    if (clientSettings.seedsSubsidiary.Length > 0)
                    {
                        query += " AND a.FZFICD='" + escapeSql(clientSettings.seedsSubsidiary) + "'";
                    }
                    if (!countOnly)
                    {
                        // Grouping by vehicle number with MIN/MAX collapses the multiple rows from
                        // the joins into one row per vehicle. The count query has no grouping and
                        // counts joined rows, which is used only for progress.
                        query += " GROUP BY a.FZFGNR";
                    }
                    break;
                // Invoices are filtered by opening date and by company. There is no subsidiary
                // filter.
                case "invoices":
                    query = "select ";
                    if (countOnly)
                    {
                        query += "COUNT(*) ";
                    }
                    else
                    {
                        // 17 columns for Rechnungen.csv. KundennummerRg and KundennummerRg2 both
                        // read EEJ0CD, so two header fields get the same value.
                        query += @"a.EEJ7CD AS auftragsnummer,
                           a.EEBZCD AS rechnungsnummer,
                           a.EEEODT AS eroeffnungsdatum,
                           a.EEB2DT AS rechnungsdatum,
                           a.EEBSDT AS buchungsdatum,
                           a.EEEBBR AS endbetragBrutto,
                           a.EEQWCE AS benutzerKennEroeff,
                           a.EEJZCD AS kundennummer,
                           a.EEGATX AS Kennzeichen,
                           a.EEHGCD AS Ident,
                           a.EEFANB AS Kilometerstand,
                           a.EEJ0CD AS KundennummerRg,
                           a.EEJ0CD AS KundennummerRg2,
                           a.EEEBNT AS endbetragNetto,
                           a.EECPVA AS BetragArbeit,
                           a.EECSVA AS BetragTeile,
                           a.EEJ9CD AS AuftragsArt ";
                    }
                    // jobDateLb must not be null for this type, since .Value would throw. With a
                    // bound of 20 March 2024 the condition is a.EEEODT > 1240306, 14 days earlier.
                    query += "from RPEECPP a WHERE TRIM(a.EEFACD) = '" + fachaCode + "' " +
                            "and a.EEEODT > 1" + jobDateLb.Value.AddDays(-14).ToString("yyMMdd");

                    break;
                // Positions use the same company filter and the same 14-day margin, applied to
                // EFB2DT.
                case "invoicesPositions":
                    query = "select ";
                    if (countOnly)
                    {
                        query += "COUNT(*) ";
                    }
                    else
                    {
                        // typ is 'teile' when the part number EFKBCD is set and 'lohn' otherwise.
                        // artnr takes the matching code from EFKBCD or EFKPCD.
                        query += @"a.EFJ7CD as auftragsnummer,
                            a.EFBZCD as rechnungsnummer,
                            a.EFDENB as posnr,
                            CASE WHEN a.EFKBCD <> '' THEN 'teile' ELSE 'lohn' END as typ,
                            CASE WHEN a.EFKBCD <> '' THEN a.EFKBCD ELSE a.EFKPCD END as artnr,
                            a.EFATTY as arttext,
                            a.EFGLFM as anzahl,
                            a.EFA7VA as einzelpreis,
                            a.EFDGVA as nettogesamt,
                            a.EFRABI as rabatt,
                            a.EFNETI as gesamtpreis ";
                    }
                    query += "from RPEFCPP a WHERE TRIM(a.EFFACD) = '" + fachaCode + "' " +
                            "and a.EFB2DT > 1" + jobDateLb.Value.AddDays(-14).ToString("yyMMdd");
                    break;
            }

            // In debug mode every built query, both count and data, is reported at 0 percent
            // before it is returned.
            if (clientSettings.parent.debug)
            {
                report(query, 0);
            }
            return query;
        }

        /// <summary>
        /// Joins the columns into one semicolon-separated line. The column counts are 32, 43 (plus
        /// 1), 17 and 11, one per header.
        /// </summary>
        private string prepareLantatecSeedsDataRow(string type, OdbcDataReader reader)
        {
            // An unknown type leaves the row as the empty string.
            string row = "";
            switch (type)
            {
                case "customers":
                    // Each field goes through getString, loses every semicolon and is trimmed, so
                    // no value can add a column: " A;B " becomes "AB". Columns 0 to 31 match the
                    // 32-column header.
                    row = (getString(reader, 0)).Replace(";", "").Trim() + ";" + (getString(reader, 1)).Replace(";", "").Trim() + ";" + (getString(reader, 2)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 3)).Replace(";", "").Trim() + ";" + (getString(reader, 4)).Replace(";", "").Trim() + ";" + (getString(reader, 5)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 6)).Replace(";", "").Trim() + ";" + (getString(reader, 7)).Replace(";", "").Trim() + ";" + (getString(reader, 8)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 9)).Replace(";", "").Trim() + ";" + (getString(reader, 10)).Replace(";", "").Trim() + ";" + (getString(reader, 11)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 12)).Replace(";", "").Trim() + ";" + (getString(reader, 13)).Replace(";", "").Trim() + ";" + (getString(reader, 14)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 15)).Replace(";", "").Trim() + ";" + (getString(reader, 16)).Replace(";", "").Trim() + ";" + (getString(reader, 17)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 18)).Replace(";", "").Trim() + ";" + (getString(reader, 19)).Replace(";", "").Trim() + ";" + (getString(reader, 20)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 21)).Replace(";", "").Trim() + ";" + (getString(reader, 22)).Replace(";", "").Trim() + ";" + (getString(reader, 23)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 24)).Replace(";", "").Trim() + ";" + (getString(reader, 25)).Replace(";", "").Trim() + ";" + (getString(reader, 26)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 27)).Replace(";", "").Trim() + ";" + (getString(reader, 28)).Replace(";", "").Trim() + ";" + (getString(reader, 29)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 30)).Replace(";", "").Trim() + ";" + (getString(reader, 31)).Replace(";", "").Trim();
                    break;
                case "cars":
                    // Columns 0 to 42 match the 43 header fields that are always present.
                    row = (getString(reader, 0)).Replace(";", "").Trim() + ";" + (getString(reader, 1)).Replace(";", "").Trim() + ";" + (getString(reader, 2)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 3)).Replace(";", "").Trim() + ";" + (getString(reader, 4)).Replace(";", "").Trim() + ";" + (getString(reader, 5)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 6)).Replace(";", "").Trim() + ";" + (getString(reader, 7)).Replace(";", "").Trim() + ";" + (getString(reader, 8)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 9)).Replace(";", "").Trim() + ";" + (getString(reader, 10)).Replace(";", "").Trim() + ";" + (getString(reader, 11)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 12)).Replace(";", "").Trim() + ";" + (getString(reader, 13)).Replace(";", "").Trim() + ";" + (getString(reader, 14)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 15)).Replace(";", "").Trim() + ";" + (getString(reader, 16)).Replace(";", "").Trim() + ";" + (getString(reader, 17)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 18)).Replace(";", "").Trim() + ";" + (getString(reader, 19)).Replace(";", "").Trim() + ";" + (getString(reader, 20)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 21)).Replace(";", "").Trim() + ";" + (getString(reader, 22)).Replace(";", "").Trim() + ";" + (getString(reader, 23)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 24)).Replace(";", "").Trim() + ";" + (getString(reader, 25)).Replace(";", "").Trim() + ";" + (getString(reader, 26)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 27)).Replace(";", "").Trim() + ";" + (getString(reader, 28)).Replace(";", "").Trim() + ";" + (getString(reader, 29)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 30)).Replace(";", "").Trim() + ";" + (getString(reader, 31)).Replace(";", "").Trim() + ";" + (getString(reader, 32)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 33)).Replace(";", "").Trim() + ";" + (getString(reader, 34)).Replace(";", "").Trim() + ";" + (getString(reader, 35)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 36)).Replace(";", "").Trim() + ";" + (getString(reader, 37)).Replace(";", "").Trim() + ";" + (getString(reader, 38)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 39)).Replace(";", "").Trim() + ";" + (getString(reader, 40)).Replace(";", "").Trim() + ";" + (getString(reader, 41)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 42)).Replace(";", "").Trim();
                    // Column 43 is read only when the query added the letzteWartung subquery, so
                    // both checks must use the same setting.
                    if (clientSettings.seedsTransferMaintenanceDate)
                    {
                        row += ";" + (getString(reader, 43)).Replace(";", "").Trim();
                    }
                    break;
                case "invoices":
                    // Columns 0 to 16 match the 17 fields of the invoice header.
                    row = (getString(reader, 0)).Replace(";", "").Trim() + ";" + (getString(reader, 1)).Replace(";", "").Trim() + ";" + (getString(reader, 2)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 3)).Replace(";", "").Trim() + ";" + (getString(reader, 4)).Replace(";", "").Trim() + ";" + (getString(reader, 5)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 6)).Replace(";", "").Trim() + ";" + (getString(reader, 7)).Replace(";", "").Trim() + ";" + (getString(reader, 8)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 9)).Replace(";", "").Trim() + ";" + (getString(reader, 10)).Replace(";", "").Trim() + ";" + (getString(reader, 11)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 12)).Replace(";", "").Trim() + ";" + (getString(reader, 13)).Replace(";", "").Trim() + ";" + (getString(reader, 14)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 15)).Replace(";", "").Trim() + ";" + (getString(reader, 16)).Replace(";", "").Trim();
                    break;
                case "invoicesPositions":
                    // Columns 0 to 10 match the 11 fields of the positions header.
                    row = (getString(reader, 0)).Replace(";", "").Trim() + ";" + (getString(reader, 1)).Replace(";", "").Trim() + ";" + (getString(reader, 2)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 3)).Replace(";", "").Trim() + ";" + (getString(reader, 4)).Replace(";", "").Trim() + ";" + (getString(reader, 5)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 6)).Replace(";", "").Trim() + ";" + (getString(reader, 7)).Replace(";", "").Trim() + ";" + (getString(reader, 8)).Replace(";", "").Trim() + ";" +
                        (getString(reader, 9)).Replace(";", "").Trim() + ";" + (getString(reader, 10)).Replace(";", "").Trim();
                    break;
            }
            return row;
        }

        /// <summary>
        /// Writes customers, vehicles and, if enabled, invoices and invoice positions as CSV files,
        /// and returns true if any rows were written.
        /// </summary>
        public bool fetchLantatecSeedsData(string tempPath, reportingDelegate report)
        {
            try
            {
                // Each section sends its own progress from 0 to 100. The percentage restarts at 0
                // for every file.
                report("Exportiere Kundendaten für SEEDS...", 0);

                OdbcCommand odbcCommand;
                OdbcDataReader odbcReader;
                // These locals are reused by all four sections and reset at the start of each.
                int rowCount, progress, progressCount;
                double rowStep;
                string row;

                int customersCount = 0;
                string customersFilename = "Kunden.csv";
                // append is false, so an existing Kunden.csv from an earlier run is overwritten.
                StreamWriter customersSw = new StreamWriter(tempPath + "\\" + customersFilename, false);
                // The header has 32 columns, matching the 32 fields that the "customers" row
                // mapping writes. Both must change together.
                customersSw.WriteLine("BETRIEBSNR;FILIALNR;KDNR;VORNAME;NAME;BRANCHENBEZEICHNUNG;STRASSE;POSTFACH;LAND;PLZ;ORT;TELEFON;EMAIL;" +
                    "MODIFIED;CREATED;ANREDESCHLUESSEL;DATENSCHUTZ;ANREDE;BRIEFANREDE;DseBrief;DseTelefon;DseEmail;DseSms;DseFax;DseDatum;DseWeitergabeDritte;Kundenmerkmal;" +
                    "Geburtstag;Hinweis;Kundengruppe;TelGesch;Mobil");
                // Each section opens and closes its own connection, and its file is closed before
                // the next section starts.
                try
                {
                    // Each section connects and disconnects on its own, so a failure while reading
                    // cars leaves the finished customer file in place.
                    connect();
                    report("Verbindung zu C/A/R/E über ODBC hergestellt", 10);
                    // The customers and cars queries get a null date, which neither type reads.
                    odbcCommand = new OdbcCommand(getLantatecSeedsSqlQuery("customers", true, null, report), odbcConnection);
                    odbcReader = odbcCommand.ExecuteReader();
                    odbcReader.Read();
                    // The count includes every row the data query would return, so rowStep matches
                    // the loop below.
                    rowCount = odbcReader.GetInt32(0);
                    odbcReader.Close();
                    // The same scheme with 80 points between 20 and 100. With 8000 rows, rowStep
                    // is 100. With fewer than 80 rows, each row advances by one.
                    rowStep = rowCount / 80.0;
                    // The reading step starts at 20. 80 points then reach 100.
                    report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt", 20);
                    odbcCommand = new OdbcCommand(getLantatecSeedsSqlQuery("customers", false, null, report), odbcConnection);
                    odbcReader = odbcCommand.ExecuteReader();
                    progress = 0;
                    progressCount = 0;
                    while (odbcReader.Read())
                    {
                        progressCount++;
                        // prepareLantatecSeedsDataRow returns one complete line per row. It never
                        // returns null here, so every row is written.
                        row = prepareLantatecSeedsDataRow("customers", odbcReader);

                        customersSw.WriteLine(row);

                        customersCount++;
                        if (progress * rowStep < progressCount)
                        {
                            progress++;
                            report("", progress + 20);
                        }
                    }

                    // disconnect is skipped when the loop throws. The outer catch then disconnects
                    // after the finally has closed the file.
                    disconnect();
                }
                finally
                {
                    customersSw.Close();
                }
                // Sent after the file is closed, so the count matches the rows on disk.
                report("Daten gespeichert: " + customersCount + " in " + customersFilename, 100);

                report("Exportiere Fahrzeugdaten für SEEDS...", 0);

                int carsCount = 0;
                string carsFilename = "Fahrzeuge.csv";
                // The header has 43 columns, plus letzteWartung under the same setting that adds
                // column 43 to the query and the row mapping.
                string header = "BETRIEBSNR;FILIALNR;KDNR;KENNZEICHEN;BAUREIHE;FZGGRUPPE;KFZTYP;FZGIDENT;KMSTAND;ERSTZULASSUNG;WERKSTATTDATUM;BAUJAHR;BAUJAHRMONAT;KW;" +
                    "CCM;ANZAHLVORBESITZER;GARANTIEABLAUFDATUM;LEASINGABLAUFDATUM;FAHRZEUGSUCHBEGRIFF;FARBE;HU;MODIFIED;CREATED;SP;GarantieBeginn;GarantieAblaufKm;" +
                    "GarVerlVert;GarantieVerlAblauf;GARZusatzvertrag;GARZusVertragsNr;GARZusBeginnDatum;GARZusAblaufDatum;GARZusAblaufKm;Fahrer;Motornr;TU;LWD;NWD;" +
                    "FahrerAnrede;FahrerBriefanrede;FahrerVorname;FahrerNachname;FahrerEmail";
                // The extra header field follows the same setting as the query column and the row
                // mapping.
                if(clientSettings.seedsTransferMaintenanceDate)
                {
                    header += ";letzteWartung";
                }

                // append is false, so Fahrzeuge.csv is overwritten on each run.
                StreamWriter carsSw = new StreamWriter(tempPath + "\\" + carsFilename, false);
                carsSw.WriteLine(header);
                try
                {
                    connect();
                    report("Verbindung zu C/A/R/E über ODBC hergestellt", 10);
                    // The count for vehicles has no GROUP BY, so it counts joined rows and may
                    // exceed the number of lines written.
                    odbcCommand = new OdbcCommand(getLantatecSeedsSqlQuery("cars", true, null, report), odbcConnection);
                    odbcReader = odbcCommand.ExecuteReader();
                    odbcReader.Read();
                    rowCount = odbcReader.GetInt32(0);
                    odbcReader.Close();
                    rowStep = rowCount / 80.0;
                    report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt", 20);
                    odbcCommand = new OdbcCommand(getLantatecSeedsSqlQuery("cars", false, null, report), odbcConnection);
                    odbcReader = odbcCommand.ExecuteReader();
                    progress = 0;
                    progressCount = 0;
                    while (odbcReader.Read())
                    {
                        progressCount++;
                        // Each grouped row becomes one line. The letzteWartung field is added only
                        // under the setting.
                        row = prepareLantatecSeedsDataRow("cars", odbcReader);

                        carsSw.WriteLine(row);
                        carsCount++;
                        if (progress * rowStep < progressCount)
                        {
                            progress++;
                            report("", progress + 20);
                        }
                    }

                    disconnect();
                }
                finally
                {
                    carsSw.Close();


                }
                // Reported after the vehicle file is closed. This is the last section when
                // seedsTransferJobs is off.
                report("Daten gespeichert: " + carsCount + " in " + carsFilename, 100);

                int invoicesCount = 0;
                // Invoices and positions are exported only when seedsTransferJobs is set.
                // Otherwise invoicesCount stays 0.
                if (clientSettings.seedsTransferJobs)
                {
                    report("Ermittle untere Datumsgrenze für Werkstattaufenthalte...", 0);
                    DateTime jdlb;
                    // serviceObject is cast to Service.Seeds2. With any other service type the
                    // cast throws, and the outer catch reports it.
                    string jdlbs = ((Service.Seeds2)serviceObject).fetchJobDateLb();
                    // DateTime.TryParse uses the current culture, so the accepted formats of the
                    // service reply depend on the machine settings.
                    if (DateTime.TryParse(jdlbs, out jdlb))
                    {
                        // The raw reply and the parsed date are both reported, so a wrong culture
                        // format can be seen in the log.
                        report("Ermitteltes Datum: " + jdlbs + " -> " + jdlb.ToString("yyyy-MM-dd"), 10);
                    }
                    else
                    {
                        // If the service reply does not parse, the fallback is 14 days back. The
                        // invoice queries subtract another 14, so 28 days of orders are exported.
                        jdlb = DateTime.Now.AddDays(-14);
                        report("Fehler: Rückgabewert war \"" + jdlbs + "\". Verwende selbst errechnete Grenze " + jdlb.ToString("yyyy-MM-dd"), 10);
                    }

                    report("Exportiere Rechnungen für SEEDS...", 0);

                    string invoicesFilename = "Rechnungen.csv";
                    // Rechnungen.csv uses the default encoding, like the other marketing files.
                    StreamWriter invoicesSw = new StreamWriter(tempPath + "\\" + invoicesFilename, false);
                    invoicesSw.WriteLine(@"AUFTRAGSNR;RECHNUNGSNR;AUFTRAGSDATUM;RECHNUNGSDATUM;RECHNUNGSDRUCKDATUM;GESAMTBETRAG;ANNEHMERKUERZEL;KUNDENNUMMERFAHRZEUG;KENNZEICHEN;IDENTNUMMER;KILOMETERSTAND;RECHNUNGSADRESSE;KdnrRechnung;GesamtNetto;SummeArbeit;SummeTeile;AuftragsArt");
                    try
                    {
                        connect();
                        report("Verbindung zu C/A/R/E über ODBC hergestellt", 10);
                        // jdlb is always assigned by this point, either parsed or the fallback, so
                        // the .Value inside the query builder has a value.
                        odbcCommand = new OdbcCommand(getLantatecSeedsSqlQuery("invoices", true, jdlb, report), odbcConnection);
                        odbcReader = odbcCommand.ExecuteReader();
                        odbcReader.Read();
                        rowCount = odbcReader.GetInt32(0);
                        odbcReader.Close();
                        rowStep = rowCount / 80.0;
                        report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt", 20);
                        // The data query is built again from the same jdlb, so the count and the
                        // rows cover the same date window.
                        odbcCommand = new OdbcCommand(getLantatecSeedsSqlQuery("invoices", false, jdlb, report), odbcConnection);
                        odbcReader = odbcCommand.ExecuteReader();
                        progress = 0;
                        progressCount = 0;
                        while (odbcReader.Read())
                        {
                            progressCount++;
                            row = prepareLantatecSeedsDataRow("invoices", odbcReader);

                            // The invoice line has the 17 fields of the header above.
                            invoicesSw.WriteLine(row);
                            invoicesCount++;
                            if (progress * rowStep < progressCount)
                            {
                                progress++;
                                report("", progress + 20);
                            }
                        }

                        disconnect();
                    }
                    finally
                    {
                        invoicesSw.Close();
                    }
                    report("Daten gespeichert: " + invoicesCount + " in " + invoicesFilename, 100);

                    report("Exportiere Rechnungspositionen für SEEDS...", 0);

                    invoicesFilename = "Rechnungspositionen.csv";
                    // The same variable now writes the positions file. The invoice file was
                    // already closed in the finally above.
                    invoicesSw = new StreamWriter(tempPath + "\\" + invoicesFilename, false);
                    invoicesSw.WriteLine(@"AUFTRAGSNR;RECHNUNGSNR;POSNR;TYP;ARTNR;ARTTEXT;ANZAHL;EINZELPREIS;NETTOGESAMTPREIS;RABATT;GESAMTPREIS");
                    try
                    {
                        connect();
                        report("Verbindung zu C/A/R/E über ODBC hergestellt", 10);
                        // Positions use the same jdlb, filtered on EFB2DT, so they cover the same
                        // 14-day margin as the invoices.
                        odbcCommand = new OdbcCommand(getLantatecSeedsSqlQuery("invoicesPositions", true, jdlb, report), odbcConnection);
                        odbcReader = odbcCommand.ExecuteReader();
                        odbcReader.Read();
                        rowCount = odbcReader.GetInt32(0);
                        odbcReader.Close();
                        rowStep = rowCount / 80.0;
                        report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt", 20);
                        odbcCommand = new OdbcCommand(getLantatecSeedsSqlQuery("invoicesPositions", false, jdlb, report), odbcConnection);
                        odbcReader = odbcCommand.ExecuteReader();
                        progress = 0;
                        progressCount = 0;
                        while (odbcReader.Read())
                        {
                            progressCount++;
                            row = prepareLantatecSeedsDataRow("invoicesPositions", odbcReader);

                            invoicesSw.WriteLine(row);
                            // invoicesCount also counts position rows, so the final check includes
                            // both invoice files.
                            invoicesCount++;
                            if (progress * rowStep < progressCount)
                            {
                                progress++;
                                report("", progress + 20);
                            }
                        }

                        disconnect();
                    }
                    finally
                    {
                        invoicesSw.Close();
                    }
                    // invoicesCount here is the sum of invoices and positions, so the message
                    // overstates the positions count.
                    report("Daten gespeichert: " + invoicesCount + " in " + invoicesFilename, 100);
                }

                // True when any of the files got rows.
                if(customersCount + carsCount + invoicesCount > 0)
                {
                    // Also true when only customers were written, since all three counters are
                    // summed.
                    return true;
                }
                return false;
            }
            catch(Exception e)
            {
                try {
                    // Errors are reported at -1. Debug mode sends the full exception text with its
                    // stack trace.
                    if (clientSettings.parent.debug)
                        report(e.ToString(), -1);
                    else
                        report(e.Message + " (" + e.TargetSite + ", " + e.GetType().ToString() + ")", -1);
                    // Any failure while reporting or disconnecting is swallowed, so false is still
                    // returned.
                    disconnect();
                } catch { }
                return false;

            }
        }

        /// <summary>
        /// Builds the SQL for the vehicle platform export. countOnly gives COUNT(*) over the same
        /// filters. A null dateLb means no lower date.
        /// </summary>
        public string getLantatecCarsSqlQuery(string type, bool countOnly, bool deltaExport, DateTime? dateLb)
        {
            // An unmatched type leaves the query empty. Unlike the marketing builder, this one
            // does not report the SQL itself; the caller does in debug mode.
            string query = "";
            // All types filter on the escaped carsCompany value.
            string careCode = escapeSql(clientSettings.carsCompany);
            switch (type)
            {
                case "customers":
                // customers and allCustomers share the joins and filters. allCustomers selects
                // only the trimmed customer number at index 0.
                case "allCustomers":
                    query = "select ";
                    if (countOnly)
                    {
                        query += "COUNT(*) ";
                    }
                    else
                    {
                        if (type == "allCustomers")
                        {
                            query += "TRIM(c.KDKDCD) ";
                        }
                        else
                        {
                            // Columns 0 to 28 in this order are what the customer mapping reads.
                            // Index 13 (created) is selected but not mapped.
                            query += @"TRIM(c.KDFACD) AS Betriebsnr,
                                   TRIM(c.KDKDCD) AS KdNR,
                                   TRIM(c.KDVONM) AS Vorname,
                                   TRIM(c.KDNANM) AS Name,
                                   TRIM(c.KDBRCH) AS Branchenbezeichnung,
                                   TRIM(c.KDSTRS) AS Strasse,
                                   TRIM(c.KDRFCD) AS Postfach,
                                   TRIM(c.KDLAKZ) AS Land,
                                   TRIM(c.KDPLZ) AS PLZ,
                                   TRIM(c.KDORT) AS Ort,
                                   TRIM(c.KDTELP) AS Telefon,
                                   TRIM(c.KDMAIL) AS eMail,
                                   TRIM(c.KDBDDT) AS modified,
                                   TRIM(c.KDEODT) AS created,
                                   TRIM(c.KDANCD) AS Anredeschluessel,
                                   TRIM(c.KDQPST) AS Datenschutz,
                                   TRIM(a.KNANRD) AS Anrede,
                                   TRIM(a.KNQDTX) AS Briefanrede,
                                   TRIM(c.KDKDKN) Suchbegriff,
                                   b.F6CVDT GebDatum,
                                   c.KDTELG AS TelefonGesch,
                                   c.KDBTX AS Mobiltelefon,
                                   c.KDTEFX AS Fax,
                                   TRIM(d.BUGDSV) AS DseBrief,
                                   TRIM(d.BUGFSV) AS DseTelefon,
                                   TRIM(d.BUGHSV) AS DseEmail,
                                   TRIM(d.BUGJSV) AS DseSms,
                                   TRIM(d.BUGLSV) AS DseFax,
                                   TRIM(c.KDQ8CD) AS UstId ";
                            // The external consent columns are indices 29 to 36. Index 34 is the
                            // comment that the mapping checks.
                            if (clientSettings.carsDataCustomerUseExternalDse)
                            {
                                query += @", TRIM(e.BPGESV) AS DseExtBrief,
                                   TRIM(e.BPGGSV) AS DseExtTelefon,
                                   TRIM(e.BPGISV) AS DseExtEmail,
                                   TRIM(e.BPGKSV) AS DseExtSms,
                                   TRIM(e.BPGMSV) AS DseExtFax,
                                   TRIM(e.BPLGTT) AS DseExtKommentar,
                                   TRIM(d.BUGCSV) AS Datennutzung,
                                   d.BUBJDZ AS GueltigAb ";
                            }
                        }
                    }

                    query += @"from RPAIREP c 
                               left join RPCJREP a ON (a.KNANCD = c.KDANCD AND c.KDFACD = a.KNFACD)
                               left join RQF6CPP b ON (c.KDKDCD = b.F6KDCD and c.KDFACD = b.F6FACD)
                               left join RRBUREP d ON (d.BUFACD = c.KDFACD AND c.KDKDCD = d.BUKDCD) ";
                    // The external consent join is added under the same setting that adds its
                    // columns above, so the aliases stay in step.
                    if (clientSettings.carsDataCustomerUseExternalDse)
                    {
                        query += "left join RRBPREP e ON (e.BPKDCD = c.KDKDCD AND e.BPFACD = c.KDFACD) ";
                    }

                    // The subquery compares the concatenated key with that of the newest RRBUREP
                    // row by BUBJDZ. This keeps one consent row per customer, or the customer
                    // alone when none exists.
                    query += "where TRIM(KDFACD) = '" + careCode + @"' and
                                     (d.BUFACD is null or d.BUFACD concat d.BUKDCD concat d.BUICCF = 
                                         (SELECT d2.BUFACD concat d2.BUKDCD concat d2.BUICCF from RRBUREP d2 where d2.BUFACD = d.BUFACD and d2.BUKDCD = d.BUKDCD order by d2.BUBJDZ DESC fetch first 1 row only))";

                    // For example, on 5 March 2024 the delta condition is c.KDBDDT='1240305',
                    // which covers only records changed that day.
                    if (deltaExport)
                    {
                        // A delta export takes only records whose modification date equals today
                        // as 1yyMMdd. This overrides any lower date.
                        query += " and c.KDBDDT='1" + DateTime.Now.ToString("yyMMdd") + "'";
                    }
                    else if (dateLb.HasValue && type == "customers")
                    {
                        // The lower bound applies to the "customers" type only. allCustomers
                        // always lists every customer for the currency check.
                        query += " and c.KDBDDT >= '1" + dateLb.Value.ToString("yyMMdd") + "'";
                    }
                    // allCustomers never gets a date filter, so the full list is always read for
                    // the freshness check.
                    break;
                case "cars":
                    query = "select ";
                    if (countOnly)
                    {
                        // The vehicle count has no GROUP BY and counts joined rows. It only scales
                        // progress.
                        query += "COUNT(*) ";
                    }
                    else
                    {
                        // Columns 0 to 21 feed the car mapping. HU at index 19 is a yyyyMM number:
                        // year 2025 and month 6 give 202506, which createHuDate turns into 1 June
                        // 2025 and the mapping writes as "2025-06-00".
                        query += @"TRIM(MIN(a.FZFACD)) AS Betriebsnr,
                                   TRIM(MIN(a.FZKDCD)) AS KdNr,
                                   TRIM(MIN(a.FZKENZ)) AS Kennzeichen,
                                   TRIM(MIN(a.FZMDCD)) AS Baureihe,
                                   TRIM(MIN(a.FZWGCD)) AS FzgGruppe,
                                   TRIM(MIN(a.FZFZTP)) AS KfzTyp,
                                   TRIM(a.FZFGNR) AS FzgIdent,
                                   TRIM(MIN(a.FZKMST)) AS KmStand,
                                   TRIM(MIN(a.FZZUDT)) AS Erstzulassung,
                                   TRIM(MIN(a.FZBEDT)) AS Werkstattdatum,
                                   TRIM(MIN(a.FZBJHR)) AS Baujahr,
                                   TRIM(MIN(a.FZENNB)) AS BaujahrMonat,
                                   TRIM(MIN(a.FZFAKW)) AS KW,
                                   TRIM(MIN(a.FZFACC)) AS CCM,
                                   TRIM(MIN(a.FZFAVO)) AS AnzahlVorbesitzer,
                                   TRIM(MIN(a.FZGABL)) AS GarantieAblaufDatum,
                                   TRIM(MIN(a.FZLABL)) AS LeasingAblaufDatum,
                                   TRIM(MIN(a.FZMITX)) AS FahrzeugSuchbegriff,
                                   TRIM(MIN(a.FZFARB)) AS Farbe,
                                   MIN(b.CQS5NB * 100 + b.CQS6NB) AS HU,
                                   TRIM(MIN(a.FZBDDT)) AS modified,
                                   TRIM(MIN(a.FZEODT)) AS created ";
                    }
                    // The current month as yyyyMM: March 2024 gives 202403. The join keeps only HU
                    // entries in this month or later, so MIN(HU) is the nearest upcoming one.
                    int careCurrentTime = (DateTime.Today.Year * 100) + DateTime.Today.Month;
                    // Only HU entries with both CQS5NB and CQS6NB above zero are joined. The
                    // expression CQS5NB * 100 + CQS6NB is compared in the same yyyyMM form as
                    // careCurrentTime.
                    query += "FROM RPAKREP a LEFT JOIN RPCQREP b ON (a.FZFGNR = b.CQFGNR AND a.FZFACD = b.CQFACD AND b.CQWACD IN ('HU1', 'HU2') AND b.CQS5NB > 0 AND b.CQS6NB > 0 AND (b.CQS5NB * 100 + b.CQS6NB) >= " + careCurrentTime.ToString() + ") WHERE TRIM(a.FZFACD) = '" + careCode + "'";

                    // The delta variant filters on today's FZBDDT and ignores dateLb.
                    if (deltaExport)
                    {
                        query += " and a.FZBDDT='1" + DateTime.Now.ToString("yyMMdd") + "'";
                    }
                    else if (dateLb.HasValue)
                    {
                        // The lower bound compares FZBDDT as text in 1yyMMdd form. 1 March 2024
                        // gives >= '1240301'.
                        query += " and a.FZBDDT >= '1" + dateLb.Value.ToString("yyMMdd") + "'";
                    }
                    if (!countOnly)
                    {
                        // Grouping by vehicle identifier gives one row per vehicle. The MIN
                        // aggregates choose one value for each column.
                        query += " GROUP BY a.FZFGNR";
                    }
                    break;
                // The jobs type does not read deltaExport. Only dateLb and carsJobsMax change the
                // result.
                case "jobs":
                    query = "select ";
                    if (countOnly)
                    {
                        query += "COUNT(*) ";
                    }
                    else
                    {
                        // 13 columns, indices 0 to 12. Column 12, EEDPST, is returned untrimmed;
                        // the mapping trims it and compares it with "190".
                        query += @"TRIM(RPEECPP.EEJ7CD) AS auftragsnummer,
                                   TRIM(RPEECPP.EEJZCD) AS kundennummer,
                                   TRIM(RPEECPP.EEHGCD) AS fin,
                                   TRIM(RPEECPP.EEMNCD) AS personalnummer,
                                   TRIM(RPEECPP.EEFANB) AS kilometerstand,
                                   TRIM(RPEECPP.EEEBBR) AS auftragsbetrag,
                                   TRIM(RPEECPP.EEEBNT) AS auftragsbetrag_netto,
                                   TRIM(RPEECPP.EEBZCD) AS rechnungsnummer,
                                   TRIM(RPEECPP.EEB2DT) AS rechnungsdatum,
                                   TRIM(RPEECPP.EEEODT) AS created,
                                   TRIM(RPEECPP.EEEKST),
                                   TRIM(RPEECPP.EEJ0CD) AS kundennummer_rg,
                                   RPEECPP.EEDPST ";
                    }

                    // The left join with RQHSREP removes invoices whose counterpart has HSDPST 105
                    // or 500. Jobs with no counterpart stay, because HSDPST is then NULL.
                    query += @"from RPEECPP 
                               left join RQHSREP on RPEECPP.EEHFCD = RQHSREP.HSKMCD and RPEECPP.EEFACD = RQHSREP.HSFACD and RPEECPP.EEBZCD = RQHSREP.HSBZCD
                               where RPEECPP.EEFACD = '" + careCode + @"' and (RQHSREP.HSDPST is null or RQHSREP.HSDPST not in (105, 500)) ";


                    // The date is compared as a number, without quotes. 1 March 2024 gives EEB2DT
                    // >= 1240301.
                    if (dateLb.HasValue)
                    {
                        query += "AND RPEECPP.EEB2DT >= 1" + dateLb.Value.ToString("yyMMdd") + " ";
                    }
                    int maxJobs = 0;
                    // When carsJobsMax is a positive number, only the newest jobs by opening date
                    // are returned. A non-numeric or zero setting means no limit.
                    if (!countOnly && int.TryParse(clientSettings.carsJobsMax, out maxJobs) && maxJobs > 0)
                    {
                        // Without a positive limit no ORDER BY is added, so the row order is left
                        // to the database.
                        query += "order by RPEECPP.EEEODT DESC fetch first " + maxJobs.ToString() + " rows only";
                    }

                    break;
                case "carOffers":
                // carOffers and allCarOffers share the joins and filters. allCarOffers selects
                // only the commission number.
                case "allCarOffers":
                    query = "select ";
                    if (countOnly)
                    {
                        // allCarOffers counts vehicles, as its data query returns one row each.
                        query += type == "allCarOffers" ? "COUNT(DISTINCT RPDGREP.DGKMCD) " : "COUNT(*) ";
                    }
                    else
                    {
                        if (type == "allCarOffers")
                        {
                            // The single column is index 0, which the allCarOffers mapping reads.
                            query += "RPDGREP.DGKMCD ";
                        }
                        else
                        {
                            // The suffixes name the indices that the carOffer mapping reads. Index
                            // 35 is the equipment type DLDRST, 36 the equipment text DLDLTX, and
                            // 37 the invoice date DGBBDT.
                            query += @"RPDGREP.DGKMCD as KomissionsNr0,
                                       RPDGREP.DGHGCD as Fahrgestellnr1,
                                       RPDGREP.DGCQST as Kommissionsart2,
                                       RPDGREP.DGGKST as Kommissionstyp3,
                                       RPDGREP.DGFHCD as FahrzeugTyp4,
                                       RPDGREP.DGBJHR as Baujahr5,
                                       RPDGREP.DGENNB as BaujahrMonat6,
                                       RPDGREP.DGNBST as KzDiffBesteuerung7,
                                       RPAKREP.FZL6SU as KzUnfallfahrzeug8,
                                       RPDGREP.DGN8VA as VkBasisNetto9,
                                       RPDGREP.DGOBVA as VkBasisNetto10,
                                       RPDGREP.DGEBNT as EndbetragNetto11,
                                       RPDGREP.DGEBBR as EndbetragBrutto12,
                                       RPDGREP.DGDRVA as EinkaufspreisGesamt13,
                                       RPAKREP.FZKMST as Kilometerstand14,
                                       RPAKREP.FZE9CD as Farbcode15,
                                       RPAKREP.FZFARB as Farbe16,
                                       RPAKREP.FZBNSU as Farbart17,
                                       RPAKREP.FZFCCD as Polstercode18,
                                       RPAKREP.FZFSTX as Polster19,
                                       RPAKREP.FZASCE as Polsterart20,
                                       RPAKREP.FZCANB as AnzahlTueren21,
                                       RPAKREP.FZFAPS as PS22,
                                       RPAKREP.FZFAKW as KW23,
                                       RPAKREP.FZFACC as CCM24,
                                       RPAKREP.FZZUDT as Zulassungsdatum25,
                                       RPAKREP.FZQSST as KatFahrzeug26,
                                       RPAKREP.FZQVST as Treibstoffart27,
                                       RPAKREP.FZFAVO as AnzahlVorbesitzer28,
                                       RPAKREP.FZWGCD as Fahrzeuggruppe29,
                                       RPAKREP.FZQXST as Getriebeart30,
                                       RPAKREP.FZFBRF as Briefnr31,
                                       RPDGREP.DGFICD as Filiale32,
                                       RPAKREP.FZC3SU as ErsatzMietFz33,
                                       RPAKREP.FZM3NB as Karosserietyp34,
                                       RPDLREP.DLDRST,
                                       RPDLREP.DLDLTX,
                                       RPDGREP.DGBBDT, ";
                            // Index 38 is either the warranty flag or the placeholder. Which one
                            // depends on the same setting that adds the warranty join below.
                            if (clientSettings.carsCareSendWarranty)
                            {
                                query += " RDCGFGBASE.WARRFLAG AS GarantieKnz38, ";
                            }
                            else
                            {
                                // The placeholder keeps column 38 present when warranty is off, so
                                // every later column index in the row mapping stays the same.
                                query += " '' as empty38, ";
                            }
                            // Indices 39 to 64 follow. The unnamed columns are 40 DGFJCD (the
                            // division code), 41 DLASCD (the equipment code), 42 the position
                            // number, 43 DLLTNB, 44 DGG7TX (the pre-run text) and 56 DGGODT (the
                            // available-from date).
                            query += @" RPDGREP.DGCPST as Verkaufsstatus39,
                                       RPDGREP.DGFJCD,
                                       RPDLREP.DLASCD,
                                       CONCAT(RPDLREP.DLC8NB, ''),
                                       RPDLREP.DLLTNB,
                                       RPDGREP.DGG7TX,
                                       RPDGREP.DGE4CD as Verkaeufer45,
                                       RPDGREP.DGAUCD as KaeuferKdNr46,
                                       RPDGREP.DGXICD as RechnungsEmpfKdNr47,
                                       RPDGREP.DGBBDT as Rechnungsdatum48,
                                       RPDGREP.DGDECD as Rechnungsnummer49,
                                       RQHSREP.HSDFVA as RechnungssummeBrutto50,
                                       RQHSREP.HSDFVA - RQHSREP.HSSTBE as RechnungsSummeNetto51,
                                       RPDGREP.DGISVA as Angebotspreis52,
                                       RPDGREP.DGMNCD as Einkaeufer53,
                                       RQHSREP.HSSTCD as KaeuferKdArt54,
                                       (SELECT RRJGREP.JGD4CF from RRJGREP where RRJGREP.JGFACD=RPDGREP.DGFACD and RRJGREP.JGKMCD=RPDGREP.DGKMCD order by RRJGREP.JGA0DZ desc, RRJGREP.JGABTZ desc fetch first 1 rows only) as StatusIntern55,
                                       RPDGREP.DGGODT,
                                       RPAKREP.FZKENZ AS Kennzeichen57,
                                       RPDGREP.DGCOST AS Einkaufsstatus58,
                                       RPDGREP.DGOBVA as Verkaufspreis59,
                                       RPDGREP.DGISVA as Angebotspreis60,
                                       RPDGREP.DGCKPC as VkBasisSteuersatz61,
                                       RPDLREP.DLLTNB as Verkaufsposition62,
                                       RPDGREP.DGGBVA as EinkaufspreisGesamtBrutto63,
                                       RPDGREP.DGMDCD as Baumuster64 ";
                        }
                    }

                    // The inner join keeps only vehicles that have an RPDGREP offer row. Equipment
                    // lines are left-joined, giving one result row per line, or one row with NULLs
                    // when there is none.
                    query += @"from RPAKREP
                               inner join RPDGREP on RPAKREP.FZFGNR = RPDGREP.DGHGCD AND RPAKREP.FZFACD = RPDGREP.DGFACD 
                               left join RPDLREP on RPDGREP.DGKMCD = RPDLREP.DLKMCD AND RPAKREP.FZFACD = RPDLREP.DLFACD ";

                    if (clientSettings.carsCareSendWarranty)
                    {
                        // The warranty table lives in a library whose name ends with
                        // careFileAppendix. The join exists only when the setting is on, matching
                        // the column chosen above.
                        query += " left join RDCDBF" + clientSettings.careFileAppendix + ".RDCGFGBASE as RDCGFGBASE on RDCGFGBASE.VIN = RPDGREP.DGHGCD ";
                    }

                    // RQHSREP supplies the invoice totals only when the offer's invoice number is
                    // above zero. Otherwise those columns are NULL.
                    query += @" left join RQHSREP on RPDGREP.DGKMCD = RQHSREP.HSKMCD and RPDGREP.DGDECD = RQHSREP.HSBZCD and RQHSREP.HSBZCD > 0
                                where RPAKREP.FZFACD = '" + careCode + "' ";
                    // allCarOffers has no availability filter, so the freshness list contains
                    // every offer row for the company.
                    if (type == "carOffers")
                    {
                        // Current offers either have an availability state from the configured
                        // list or were invoiced within the last carsOldCaroffersMaxAge days. With
                        // 30, that is an invoice date after today minus 30, written as 1yyMMdd.
                        query += "and (RPDGREP.DGCPST IN (" + clientSettings.carsCaroffersAvailablilityStates + ") or RPDGREP.DGBBDT > '1" + DateTime.Now.AddDays(clientSettings.carsOldCaroffersMaxAge * -1).ToString("yyMMdd") + "')";
                    }
                    // carsCaroffersAddWhere is appended as raw SQL after "and", so it must be a
                    // complete condition. It applies to both offer types here and to offersJobs.
                    if (clientSettings.carsCaroffersAddWhere.Length > 0)
                    {
                        query += " and " + clientSettings.carsCaroffersAddWhere;
                    }
                    // For a delta run, only offers whose DGBDDT is today are read.
                    if (deltaExport)
                    {
                        query += " and RPDGREP.DGBDDT='1" + DateTime.Now.ToString("yyMMdd") + "' ";
                    }

                    // allCarOffers groups by commission number, so each vehicle comes back as one
                    // row. Full offers keep one row per equipment line in commission order for the
                    // grouping in the row mapping.
                    if (type == "allCarOffers" && !countOnly)
                    {
                        // The grouped variant has a single output column, so one row per
                        // commission number comes back.
                        query += "group by RPDGREP.DGKMCD ";
                    }
                    else if (!countOnly)
                    {
                        // This order is what the carOffer mapping relies on to find the rows of
                        // one vehicle next to each other.
                        query += "order by RPDGREP.DGKMCD ASC, RPDLREP.DLC8NB ASC, RPDLREP.DLLTNB ASC";
                    }
                    break;

                case "offersJobs":
                    // offersJobs reads the invoice rows of offer vehicles. It ignores deltaExport
                    // and dateLb.
                    query = "select ";
                    if (countOnly)
                    {
                        query += "COUNT(*) ";
                    }
                    else
                    {
                        // 14 columns, indices 0 to 13. Columns 10 and 11 are the gross and net
                        // HSORVA amounts, which the mapping can swap in as negative values.
                        query += @"RQHSREP.HSKMCD AS kommissionsnummer,
                                   RQHSREP.HSC7NB as positionsnr,
                                   RPDGREP.DGHGCD AS fin,
                                   RQHSREP.HSMNCD AS personalnummer,
                                   (RQHSREP.HSDEVA + RQHSREP.HSSTBE) AS auftragsbetrag,
                                   RQHSREP.HSDEVA AS auftragsbetrag_netto,
                                   RQHSREP.HSXWCD AS rechnungsnummer,
                                   RQHSREP.HSBSDT AS rechnungsdatum,
                                   RQHSREP.HSEODT AS created,
                                   RQHSREP.HSEKST,
                                   (RQHSREP.HSORVA + RQHSREP.HSSTBE) AS auftragsbetrag2,
                                   RQHSREP.HSORVA AS auftragsbetrag_netto2,
                                   RQHSREP.HSDPST as positionsart,
                                   RQHSREP.HSDLTX as beschreibung ";
                    }

                    // Only RQHSREP rows with HSBZCD = 0 are taken. HSDPST 105 and 500 are left
                    // out, as in the jobs query.
                    query += @"from RQHSREP inner join RPDGREP on RPDGREP.DGKMCD = RQHSREP.HSKMCD where RQHSREP.HSFACD = '" + careCode + "' and RQHSREP.HSBZCD = 0 and RQHSREP.HSDPST not in (105, 500) ";
                    // An invoice row is kept when its vehicle is still listed, or was invoiced
                    // within carsOldCaroffersMaxAge days, or the row itself changed in the last 30
                    // days.
                    query += @"and (RPDGREP.DGCPST IN (" + clientSettings.carsCaroffersAvailablilityStates + ") or RPDGREP.DGBBDT > '1" + DateTime.Now.AddDays(clientSettings.carsOldCaroffersMaxAge * -1).ToString("yyMMdd") + "' or RQHSREP.HSBDDT > '1" + DateTime.Now.AddDays(-30).ToString("yyMMdd") + "') ";
                    // The same raw additional condition as for the offers, so offer invoices
                    // follow the same restriction.
                    if (clientSettings.carsCaroffersAddWhere.Length > 0)
                    {
                        query += " and " + clientSettings.carsCaroffersAddWhere;
                    }
                    break;
            }

            // The caller reports the SQL text in debug mode.
            return query;
        }

        /// <summary>
        /// Maps one reader row to the object for its type. For "allCustomers" and "allCarOffers"
        /// the entry is added to the shared lists and null is returned. Column indices follow the
        /// select lists in getLantatecCarsSqlQuery.
        /// </summary>
        private dynamic prepareLantatecCarsDataRow(string type, OdbcDataReader reader, reportingDelegate report)
        {
            // row stays null for the two list types and for carOffer rows that only extend an
            // existing offer.
            dynamic row = null;
            string lastKomNr;
            string careDate;
            DateTime? date;

            // The type names here are singular ("customer", "car", "job", "carOffer"), unlike the
            // query type names. Any other name returns null.
            switch (type)
            {
                case "customer":
                    row = new LantatecCarsDataCustomer();
                    // Index 0 (the company) is not mapped. The customer number comes from index 1.
                    row.kd_nr = getString(reader, 1);
                    row.vorname = (getString(reader, 2));
                    row.nachname = (getString(reader, 3));
                    row.branche = (getString(reader, 4));
                    row.strasse = (getString(reader, 5));
                    row.postfach = (getString(reader, 6));
                    row.land = (getString(reader, 7));
                    row.plz = (getString(reader, 8));
                    row.ort = (getString(reader, 9));
                    row.telefon = (getString(reader, 10));
                    row.email = (getString(reader, 11));

                    // Index 12 is the modification date. A null from createDate leaves user_update
                    // unset.
                    careDate = (getString(reader, 12));
                    date = createDate(careDate);
                    if (date != null)
                    {
                        row.user_update = date.Value.ToString("yyyy-MM-dd");
                    }
                    // Index 13, the creation date, is skipped. Mapping continues at the salutation
                    // key.
                    row.anredecode = getString(reader, 14);
                    row.aquisekz = getString(reader, 15);
                    row.anrede = getString(reader, 16);
                    row.briefanrede = getString(reader, 17);
                    row.suchbegriff = getString(reader, 18);
                    row.geburtstag = getString(reader, 19);
                    row.telefon2 = getString(reader, 20);
                    row.mobil = getString(reader, 21);
                    row.fax = getString(reader, 22);
                    row.dse_post = getString(reader, 23);
                    row.dse_telefon = getString(reader, 24);
                    row.dse_email = getString(reader, 25);
                    row.dse_sms = getString(reader, 26);
                    row.dse_fax = getString(reader, 27);
                    row.ust_id = getString(reader, 28);

                    // The external consent values replace the internal ones only when the external
                    // comment (column 34) holds one of these two phrases. Columns 29-36 exist only
                    // when the external consent join is on; without the setting, the check
                    // short-circuits before reading them.
                    if (clientSettings.carsDataCustomerUseExternalDse && (getString(reader, 34).Contains("Kunde hat aktuelle DSE") || getString(reader, 34).Contains("Kunde hat Dialogverbot")))
                    {
                        row.dse_post = getString(reader, 29);
                        row.dse_telefon = getString(reader, 30);
                        row.dse_email = getString(reader, 31);
                        row.dse_sms = getString(reader, 32);
                        row.dse_fax = getString(reader, 33);
                        row.datennutzung = getString(reader, 35);
                        row.datennutzung_gueltig_ab = getString(reader, 36);

                    }
                    break;
                case "allCustomers":
                    LantatecCarsDataAllCustomersCustomer customer = new LantatecCarsDataAllCustomersCustomer();
                    customer.kd_nr = getString(reader, 0);
                    // Nothing is returned for this type; the customer is only added to the shared
                    // list. A null carsDataAllCustomers here throws into the caller's catch.
                    carsDataAllCustomers.addCustomer(customer);
                    break;
                case "car":
                    row = new LantatecCarsDataCar();
                    // Car columns start at index 1. Index 0, the company, is not used.
                    row.kd_nr = getString(reader, 1);
                    row.kennzeichen = (getString(reader, 2));
                    row.modell_variante = (getString(reader, 3));
                    row.typ = (getString(reader, 4));
                    row.modell = (getString(reader, 5));
                    row.fin = (getString(reader, 6));
                    row.km = (getString(reader, 7));
                    // Index 8 is the first registration and index 9 the workshop date, which is
                    // stored as letzter_kd.
                    careDate = getString(reader, 8);
                    date = createDate(careDate);
                    if (date != null && date != null)
                    {
                        row.erstzulassung = date.Value.ToString("yyyy-MM-dd");
                    }
                    careDate = getString(reader, 9);
                    date = createDate(careDate);
                    if (date != null && date != null)
                    {
                        row.letzter_kd = date.Value.ToString("yyyy-MM-dd");
                    }
                    // Index 14 is the number of previous owners. Indices 10 to 13 and 15 to 18 are
                    // selected but not mapped.
                    row.vorbesitzer = getString(reader, 14);
                    string huDate = getString(reader, 19);

                    // createHuDate accepts only the six-digit yyyyMM form that the query builds.
                    // Any other value leaves hu_au unset.
                    DateTime? huDateP = createHuDate(huDate);
                    if (huDateP != null && huDateP != null)
                    {
                        // The day is written as the literal "00", so the value names a month only:
                        // May 2024 becomes "2024-05-00".
                        row.hu_au = huDateP.Value.ToString("yyyy-MM-00");
                    }
                    // Index 20 is the modification date, written like the customer one.
                    careDate = getString(reader, 20);
                    date = createDate(careDate);
                    if (date != null && date != null)
                    {
                        row.user_update = date.Value.ToString("yyyy-MM-dd");
                    }

                    break;
                case "job":
                    // Every job field is trimmed. Columns follow the 13-column jobs select list.
                    row = new LantatecCarsDataJob();
                    row.auftrag_nr = getString(reader, 0).Trim();
                    row.kunde_nr = getString(reader, 1).Trim();
                    row.fin = getString(reader, 2).Trim();
                    row.reparaturannehmer = getString(reader, 3).Trim();
                    row.km = getString(reader, 4).Trim();
                    row.rechnung_betrag = getString(reader, 5).Trim();
                    row.rechnung_betrag_netto = getString(reader, 6).Trim();
                    row.rechnung_nr = getString(reader, 7).Trim();
                    // Index 8 is the invoice date and index 9 the opening date, stored as
                    // auftrag_datum.
                    careDate = getString(reader, 8);
                    date = createDate(careDate);
                    if (date != null)
                    {
                        row.rechnung_datum = date.Value.ToString("yyyy-MM-dd");
                    }
                    careDate = getString(reader, 9);
                    date = createDate(careDate);
                    if (date != null)
                    {
                        row.auftrag_datum = date.Value.ToString("yyyy-MM-dd");
                    }
                    row.auftrag_typ = getString(reader, 10).Trim();
                    row.kunde_nr_rg = getString(reader, 11).Trim();
                    // Only the value "190" in EEDPST marks the job as counted as revenue; anything
                    // else, including "", gives "0".
                    if (getString(reader, 12).Trim() == "190")
                    {
                        // Only the exact trimmed value "190" sets the flag to "1".
                        row.als_einnahme_einrechnen = "1";
                    } else
                    {
                        row.als_einnahme_einrechnen = "0";
                    }
                    break;
                case "carOffer":
                    // Index 0 is the commission number. It decides whether this row starts a new
                    // offer.
                    lastKomNr = getString(reader, 0).Trim();
                    // Rows arrive ordered by commission number, then DLC8NB, then DLLTNB, so all
                    // rows of one vehicle are adjacent. Only the first row of a commission builds
                    // and returns a new offer. Every later row returns null and only adds its
                    // equipment line to lastCaroffer. Changing the query order would split one
                    // vehicle into several offers. lastCaroffer is a field, so this state carries
                    // over between calls on the same instance.
                    if (lastCaroffer == null || lastCaroffer.KommissionsNr != lastKomNr)
                    {
                        // A new offer object is created only for the first row of a commission.
                        // The rest of this block reads the vehicle columns from that row alone.
                        row = new LantatecCarsDataCaroffer();
                        row.KommissionsNr = lastKomNr;
                        // The origin is the character after the slash: "24/D1234" gives "D", and
                        // "24/71234" gives "7". Numbers of another shape leave FahrzeugHerkunft
                        // unset.
                        Match p = Regex.Match(lastKomNr, "^\\d{2}/([0-9DRdr])\\d{3,4}$");
                        // The pattern allows two digits, a slash, one origin character and three
                        // or four digits. "24/D12345" has five digits and does not match.
                        if(p.Success)
                        {
                            row.FahrzeugHerkunft = p.Groups[1].Value; 
                        }
                        row.FahrgestellNr = getString(reader, 1).Trim();
                        row.Kommissionsart = getString(reader, 2).Trim();
                        row.Kommissionstyp = getString(reader, 3).Trim();
                        row.FahrzeugTyp = getString(reader, 4).Trim();
                        row.Baujahr = getString(reader, 5).Trim();
                        row.BaujahrMonat = getString(reader, 6).Trim();
                        // An empty differential taxation flag is sent as "N".
                        if (getString(reader, 7).Trim() == "")
                        {
                            // The replacement for an empty flag uses the same field as the
                            // non-empty case.
                            row.KzDiffBesteuerung = "N";
                        }
                        else
                        {
                            row.KzDiffBesteuerung = getString(reader, 7).Trim();
                        }
                        row.KzUnfallfahrzeug = getString(reader, 8).Trim();
                        // VkBasisNetto is index 9 (DGN8VA).
                        row.VkBasisNetto = getString(reader, 9).Trim();
                        row.VkBasisBrutto = getString(reader, 10).Trim();
                        // Verkaufspreis and VkBasisBrutto both come from column 10 (DGOBVA).
                        row.Verkaufspreis = getString(reader, 10).Trim();
                        row.EndbetragNetto = getString(reader, 11).Trim();
                        row.EndbetragBrutto = getString(reader, 12).Trim();
                        row.EinkaufspreisGesamt = getString(reader, 13).Trim();
                        row.Kilometerstand = getString(reader, 14).Trim();
                        row.Farbcode = getString(reader, 15).Trim();
                        row.Farbe = getString(reader, 16).Trim();
                        row.Farbart = getString(reader, 17).Trim();
                        row.Polstercode = getString(reader, 18).Trim();
                        row.Polster = getString(reader, 19).Trim();
                        row.Polsterart = getString(reader, 20).Trim();
                        row.AnzahlTueren = getString(reader, 21).Trim();
                        row.PS = getString(reader, 22).Trim();
                        row.KW = getString(reader, 23).Trim();
                        row.CCM = getString(reader, 24).Trim();

                        // Index 25 is the registration date. A null from createDate leaves
                        // Zulassungsdatum unset.
                        careDate = getString(reader, 25).Trim();
                        date = createDate(careDate);
                        if (date != null)
                        {
                            row.Zulassungsdatum = date.Value.ToString("yyyy-MM-dd");
                        }
                        row.KatFahrzeug = getString(reader, 26).Trim();
                        row.TreibstoffartFzg = getString(reader, 27).Trim();
                        row.AnzahlVorbesitzer = getString(reader, 28).Trim();
                        row.Fahrzeuggruppe = getString(reader, 29).Trim();
                        row.Getriebeart = getString(reader, 30).Trim();
                        row.Briefnr = getString(reader, 31).Trim();
                        row.Filiale = getString(reader, 32).Trim();
                        row.ErsatzMietFz = getString(reader, 33).Trim();
                        row.Karosserietyp = getString(reader, 34).Trim();
                        // Index 37 is DGBBDT, the same invoice date that the carOffers filter
                        // compares with carsOldCaroffersMaxAge.
                        careDate = getString(reader, 37).Trim();
                        date = createDate(careDate);
                        if (date != null)
                        {
                            row.Verkaufsdatum = date.Value.ToString("yyyy-MM-dd");
                        }
                        // With warranty sending off, index 38 is the empty placeholder, so
                        // GarantieKnz becomes "".
                        row.GarantieKnz = getString(reader, 38).Trim();
                        // The pre-run flag is set when the DGG7TX text contains "vorlauf" (case
                        // ignored), or below when the availability date lies in the future.
                        if (getString(reader, 44).ToLower().Contains("vorlauf")) {
                            // The text check on index 44 comes first. The date check below can
                            // only turn "0" into "1", never back.
                            row.Vorlauf = "1";
                        } else
                        {
                            row.Vorlauf = "0";
                        }
                        careDate = getString(reader, 56).Trim();
                        date = createDate(careDate);
                        if (date != null)
                        {
                            // A future available-from date marks the offer as pre-run even when
                            // the text did not.
                            row.VerfuegbarAb = date.Value.ToString("yyyy-MM-dd");
                            if (date.Value.CompareTo(DateTime.Now) > 0)
                            {
                                row.Vorlauf = "1";
                            }
                        }
                        // Index 39 is the sales status, the same column that the availability
                        // filter compares.
                        row.Verkaufsstatus = getString(reader, 39).Trim();
                        row.Verkaeufer = getString(reader, 45).Trim();
                        row.KaeuferKdnr = getString(reader, 46).Trim();
                        row.RechnungsEmpfKdNr = getString(reader, 47).Trim();
                        careDate = getString(reader, 48).Trim();
                        date = createDate(careDate);
                        if (date != null)
                        {
                            row.RechnungsDatum = date.Value.ToString("yyyy-MM-dd");
                        }
                        row.RechnungsNummer = getString(reader, 49).Trim();
                        row.RechnungsSummeBrutto = getString(reader, 50).Trim();
                        row.RechnungsSummeNetto = getString(reader, 51).Trim();
                        row.Einkaeufer = getString(reader, 53).Trim();
                        row.KaeuferKdArt = getString(reader, 54).Trim();
                        // GfgBewertung is fixed at "1" for every offer.
                        row.GfgBewertung = "1";
                        row.StatusIntern = getString(reader, 55).Trim();
                        row.Kennzeichen = getString(reader, 57).Trim();
                        row.Einkaufsstatus = getString(reader, 58).Trim();
                        row.Angebotspreis = getString(reader, 60).Trim();
                        row.VkBasisSteuersatz = getString(reader, 61).Trim();
                        row.EinkaufspreisGesamtBrutto = getString(reader, 63).Trim();
                        row.Baumuster = getString(reader, 64).Trim();
                        // The division mapping is rebuilt for each new offer and has a single
                        // entry.
                        Dictionary<string, string> gfgSparteMapping = new Dictionary<string, string>();
                        gfgSparteMapping.Add("01", "PKW");

                        // Only division "01" is renamed; other codes are passed through unchanged.
                        if (gfgSparteMapping.ContainsKey(getString(reader, 40).Trim()))
                        {
                            // Division "01" is sent as "PKW".
                            row.GfgSparte = gfgSparteMapping[getString(reader, 40).Trim()];
                        }
                        else
                        {
                            row.GfgSparte = getString(reader, 40).Trim();
                        }

                        // GfgEinsatzart is fixed at "7" for every offer.
                        row.GfgEinsatzart = "7";

                        // lastCaroffer now refers to the object that is returned. Equipment added
                        // by later rows therefore appears in the offer the caller has already
                        // stored.
                        lastCaroffer = row;
                    }

                    // This part runs for every row of an offer, including the first, so the first
                    // row's equipment line is handled too. The mapping table is rebuilt on each
                    // call.
                    Dictionary<string, string> gfgAufbauMapping = new Dictionary<string, string>();
                    // The equipment codes are mapped to body-style codes. This applies only when
                    // the equipment type in column 35 is 131; unmapped codes fall through to the
                    // other checks.
                    gfgAufbauMapping.Add("100", "5");
                    // Codes 100 to 105 map to body styles 5, 1, 3, 4, 0 and 2.
                    gfgAufbauMapping.Add("101", "1");
                    gfgAufbauMapping.Add("102", "3");
                    gfgAufbauMapping.Add("103", "4");
                    gfgAufbauMapping.Add("104", "0");
                    gfgAufbauMapping.Add("105", "2");

                    // Each joined row holds one equipment line, and it goes into exactly one
                    // branch. Type 131 with a mapped code sets the body style. The code UNF/J
                    // marks an accident vehicle and stores its text as prior damage. MIET sets the
                    // rental flag only when the setting allows it. A text with "neupreis" or
                    // "lieferdatum" fills those fields. Anything else becomes an extra.
                    if (getString(reader, 35).Trim() == "131" && gfgAufbauMapping.ContainsKey(getString(reader, 41).Trim()))
                    {
                        // For example, type 131 with code 102 sets GfgAufbau to "3". A later such
                        // row of the same offer overwrites it.
                        lastCaroffer.GfgAufbau = gfgAufbauMapping[getString(reader, 41).Trim()];
                    }
                    else if (getString(reader, 41).Trim().ToUpper() == "UNF/J")
                    {
                        // The accident text from index 36 is stored as prior damage. "2" replaces
                        // the accident flag read from FZL6SU.
                        lastCaroffer.Vorschaeden = getString(reader, 36).Trim();
                        lastCaroffer.KzUnfallfahrzeug = "2";
                    }
                    else if (getString(reader, 41).Trim().ToUpper() == "MIET" && clientSettings.carsCarofferEquipmentContainsRentalFlag)
                    {
                        // Without carsCarofferEquipmentContainsRentalFlag, a MIET line is checked
                        // against the text rules and may become an extra.
                        lastCaroffer.ErsatzMietFz = "2";
                    }
                    else if (getString(reader, 36).Trim().ToLower().Contains("neupreis"))
                    {
                        // The dots are thousands separators and are removed: "neupreis: eur
                        // 12.345" gives "12345". If the pattern does not match, the group is empty
                        // and the value becomes "".
                        Match v = Regex.Match(getString(reader, 36).Trim().ToLower(), "neupreis: eur ([0-9.]+)");
                        // The match is done on the lowercased text, so "Neupreis: EUR 1.234" also
                        // gives "1234".
                        lastCaroffer.Neupreis = v.Groups[1].Value.Replace(".", "");
                    }
                    else if (getString(reader, 36).Trim().ToLower().Contains("lieferdatum"))
                    {
                        // The date is reordered from dd.MM.yyyy to yyyy-MM-dd: "lieferdatum:
                        // 05.03.2024" gives "2024-03-05". If there is no match, the three empty
                        // groups give "--".
                        Match v = Regex.Match(getString(reader, 36).Trim().ToLower(), "lieferdatum: ([0-9]{2})\\.([0-9]{2})\\.([0-9]{4})");
                        // A later lieferdatum line of the same offer overwrites the earlier value.
                        lastCaroffer.Lieferdatum = v.Groups[3].Value + "-" + v.Groups[2].Value + "-" + v.Groups[1].Value;
                    }
                    else
                    {
                        // Each extra keeps the position number (42), code (41), type (35) and text
                        // (36). Reihenfolge is index 62 and is not trimmed.
                        LantatecCarsDataCarofferExtra extra = new LantatecCarsDataCarofferExtra();
                        extra.PosNr = getString(reader, 42).Trim();
                        extra.AusstattungsCode = getString(reader, 41).Trim();
                        extra.AusstattungsArt = getString(reader, 35).Trim();
                        extra.Ausstattungstext = getString(reader, 36).Trim();
                        extra.Reihenfolge = getString(reader, 62);
                        lastCaroffer.addExtra(extra);
                    }

                    break;
                case "allCarOffers":
                    // allCarOffers only reads index 0 and never sets lastCaroffer.
                    lastKomNr = getString(reader, 0).Trim();
                    // The caller sets lastCaroffer to null before this pass, and this branch never
                    // assigns it, so each row adds one car. The grouped query returns each
                    // commission number once.
                    if (lastCaroffer == null || lastCaroffer.KommissionsNr != lastKomNr)
                    {
                        LantatecCarsDataAllCaroffersCar car = new LantatecCarsDataAllCaroffersCar();
                        car.KommissionsNr = lastKomNr;
                        // Cars go to the shared offer list. Nothing is returned, so the caller
                        // ignores the result.
                        carsDataAllCaroffers.addCar(car);
                    }
                    break;
                case "offersJobs":
                    row = new LantatecCarsDataJob();
                    // Index 0 is the commission number from RQHSREP.HSKMCD. It fills both
                    // kommission_nr and the order number.
                    row.kommission_nr = getString(reader, 0).Trim();
                    // With the setting on, the order number becomes commission-position, for
                    // example "24/D1234-3", so several positions of one vehicle stay distinct.
                    if (clientSettings.carsCarofferJobsWithPosNo)
                    {
                        // Index 1 is the position number HSC7NB.
                        row.auftrag_nr = getString(reader, 0).Trim() + "-" + getString(reader, 1).Trim();
                    }
                    else
                    {
                        row.auftrag_nr = getString(reader, 0).Trim();
                    }
                    // The offer's chassis number from RPDGREP becomes the job's fin.
                    row.fin = getString(reader, 2).Trim();
                    row.reparaturannehmer = getString(reader, 3).Trim();
                    row.rechnung_betrag = getString(reader, 4).Trim();
                    row.rechnung_betrag_netto = getString(reader, 5).Trim();
                    row.rechnung_nr = getString(reader, 6).Trim();
                    // Index 7 is HSBSDT, written as rechnung_datum. Index 8, HSEODT, becomes
                    // auftrag_datum.
                    careDate = getString(reader, 7);
                    date = createDate(careDate);
                    if (date != null)
                    {
                        row.rechnung_datum = date.Value.ToString("yyyy-MM-dd");
                    }
                    careDate = getString(reader, 8);
                    date = createDate(careDate);
                    if (date != null)
                    {
                        row.auftrag_datum = date.Value.ToString("yyyy-MM-dd");
                    }
                    // Index 9 is HSEKST.
                    row.auftrag_typ = getString(reader, 9).Trim();
                    // When column 11 (HSORVA) is not "0" and column 10 is not empty, the amounts
                    // are replaced by the second pair with a minus sign: "250" becomes "-250".
                    if (getString(reader, 11).Trim() != "0" && getString(reader, 10).Trim() != "")
                    {
                        // The gross amount at index 10 is HSORVA plus HSSTBE. The minus sign is
                        // added to the text, so a value that already starts with "-" would get
                        // two.
                        row.rechnung_betrag = "-" + getString(reader, 10).Trim();
                        row.rechnung_betrag_netto = "-" + getString(reader, 11).Trim();
                    }
                    // Index 12 is the position type HSDPST and index 13 its description.
                    row.satzart = getString(reader, 12).Trim();
                    row.beschreibung = getString(reader, 13).Trim();
                    // A configured customer number overrides both customer fields on every vehicle
                    // invoice. If it is empty, the two fields stay unset.
                    if (clientSettings.carsCaroffersCustomerId.Length > 0)
                    {
                        // The same configured number fills both the customer and the invoice
                        // customer field.
                        row.kunde_nr = clientSettings.carsCaroffersCustomerId;
                        row.kunde_nr_rg = clientSettings.carsCaroffersCustomerId;
                    }
                    // Every offer invoice gets wagenbuch "1". The jobs mapping never sets this
                    // field.
                    row.wagenbuch = "1";
                    break;
            }

            return row;
        }

        /// <summary>
        /// Builds the XML files for the vehicle platform over one connection. disableTransfer is
        /// not read here.
        /// </summary>
        public int fetchLantatecCarsData(string tempPath, reportingDelegate report, bool deltaExport, bool disableTransfer)
        {
            try
            {
                // Progress restarts at 0 for each message group. Each section ends with a report
                // at 100.
                report("Exportiere Daten für LANTATEC cars...", 0);
                // The four counters in the final check are customers, cars, jobs and offer rows.
                // The all-offers and offer invoice counters only feed reports.
                int customerCount = 0;
                int carsCount = 0;
                int jobsCount = 0;
                int carOffersCount = 0;
                int carOffersAllCount = 0;
                int carOffersJobsCount = 0;
                // The save paths are static and set before each object is created.
                LantatecCarsData.savePath = tempPath + "\\semagcars.xml";
                // carsData collects customers, cars, jobs, offers and offer invoices, and is saved
                // once after all of them.
                LantatecCarsData carsData = new LantatecCarsData();
                carsData.kundennr = clientSettings.carsClientId;
                carsData.standort = clientSettings.carsLocationId;
                carsData.vorsystem = "CARE";
                carsData.lantatecCarsVersion = version;
                carsData.entriesMax = clientSettings.carsDataMaxEntries;

                LantatecCarsDataAllCustomers.savePath = tempPath + "\\semagcars_all.xml";
                // The list containers are fields so that the mapping method can add to them. Each
                // run replaces them with new objects.
                carsDataAllCustomers = new LantatecCarsDataAllCustomers();
                carsDataAllCustomers.kundennr = clientSettings.carsClientId;
                carsDataAllCustomers.standort = clientSettings.carsLocationId;
                carsDataAllCustomers.vorsystem = "CARE";
                carsDataAllCustomers.lantatecCarsVersion = version;

                LantatecCarsDataAllCaroffers.savePath = tempPath + "\\semagcars_allOffers.xml";
                // The offer list is created even in a delta run, where it is never filled or
                // saved.
                carsDataAllCaroffers = new LantatecCarsDataAllCaroffers();
                carsDataAllCaroffers.kundennr = clientSettings.carsClientId;
                carsDataAllCaroffers.standort = clientSettings.carsLocationId;
                carsDataAllCaroffers.vorsystem = "CARE";
                carsDataAllCaroffers.lantatecCarsVersion = version;
                
                // One connection serves every query in this method. disconnect runs at the end or
                // in the catch.
                connect();
                report("Verbindung zu CARE über ODBC hergestellt", 4);

                OdbcCommand odbcCommand;
                OdbcDataReader odbcReader;
                int rowCount, progress, progressCount;
                double rowStep;

                // The three flags decide whether each section's queries get a lower date. They
                // stay false in a delta run and when carsIgnoreJobDateLb is set.
                bool doCustomerSort = false;
                bool doCarSort = false;
                bool doJobSort = false;

                // The DateTime.Now start values are used only when the matching flag is set, and
                // each flag is set only after its date has been assigned.
                DateTime lowerDateCustomers = DateTime.Now;
                DateTime lowerDateCars = DateTime.Now;
                DateTime lowerDateJobs = DateTime.Now;

                // The service lower bounds are asked for only in a full export. A delta export
                // filters on today's modification date instead.
                if (!deltaExport)
                {
                    // With carsIgnoreJobDateLb set, no service calls are made and all three
                    // sections run without a lower date.
                    if (clientSettings.carsIgnoreJobDateLb)
                    {
                        report("Datumsgrenze für Kunden- und Fahrzeugdaten sowie Werkstattaufenthalte inaktiv.", 16);
                    }
                    else
                    {
                        report("Ermittle untere Datumsgrenze für Kunden...", 4);
                        // serviceObject is cast to Service.Cars for all three lookups. Another
                        // service type makes the cast throw into the catch.
                        string ldcs = ((Service.Cars)serviceObject).fetchCustomerDateLb();
                        double ldc;
                        if (double.TryParse(ldcs, out ldc))
                        {
                            // The service returns seconds since the Unix epoch. Only a numeric
                            // reply enables the date filter for customers; otherwise the full
                            // customer table is read.
                            lowerDateCustomers = UnixTimeStampToDateTime(ldc);
                            // double.TryParse uses the current culture. A reply such as
                            // "1700000000" parses either way.
                            report("Ermitteltes Datum: " + ldcs + " -> " + lowerDateCustomers.ToString("yyyy-MM-dd"), 8);
                            doCustomerSort = true;
                        }
                        else
                        {
                            report("Keine Untergrenze - Rückgabewert war \"" + ldcs + "\".", 8);
                        }

                        report("Ermittle untere Datumsgrenze für Fahrzeuge...", 8);
                        // A vehicle bound is applied only when the reply parses. Any other reply
                        // reads every vehicle.
                        string ldfs = ((Service.Cars)serviceObject).fetchCarDateLb();
                        double ldf;
                        if (double.TryParse(ldfs, out ldf))
                        {
                            lowerDateCars = UnixTimeStampToDateTime(ldf);
                            report("Ermitteltes Datum: " + ldfs + " -> " + lowerDateCars.ToString("yyyy-MM-dd"), 12);
                            doCarSort = true;
                        }
                        else
                        {
                            report("Keine Untergrenze - Rückgabewert war \"" + ldfs + "\".", 12);
                        }

                        report("Ermittle untere Datumsgrenze für Werkstattaufenthalte...", 12);
                        // The job bound has three outcomes: the marker (no bound), a number, or a
                        // 7-day fallback.
                        string ldjs = ((Service.Cars)serviceObject).fetchJobDateLb();
                        // This exact reply marks a client with no earlier data: no lower bound is
                        // applied and the full job history is queried.
                        if (ldjs == "keine_daten_vorhanden")
                        {
                            report("Neuer Mandant, verwende keine Untergrenze.", 16);
                        } else
                        {
                            double ldj;
                            if (double.TryParse(ldjs, out ldj))
                            {
                                lowerDateJobs = UnixTimeStampToDateTime(ldj);
                                report("Ermitteltes Datum: " + ldjs + " -> " + lowerDateJobs.ToString("yyyy-MM-dd"), 16);
                                doJobSort = true;
                            }
                            else
                            {
                                // When the reply is neither the marker nor a number, the last 7
                                // days are used. doJobSort stays true so that this bound is
                                // applied.
                                lowerDateJobs = DateTime.Now.AddDays(-7);
                                report("Fehler: Rückgabewert war \"" + ldjs + "\". Verwende selbst errechnete Grenze " + lowerDateJobs.ToString("yyyy-MM-dd"), 16);
                                doJobSort = true;
                            }
                        }
                    }
                }

                // Without a bound from the service, customers are read without a date filter.
                if (doCustomerSort)
                {
                    // The count and data queries get the same arguments, so the progress scale
                    // matches the rows that are read.
                    odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("customers", true, deltaExport, lowerDateCustomers), odbcConnection);
                }
                else
                {
                    odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("customers", true, deltaExport, null), odbcConnection);
                }
                // In debug mode only the customer count SQL is reported here. The data query text
                // is not.
                if(clientSettings.parent.debug)
                {
                    report(odbcCommand.CommandText, 20);
                }
                odbcReader = odbcCommand.ExecuteReader();
                odbcReader.Read();
                rowCount = odbcReader.GetInt32(0);
                odbcReader.Close();
                // 80 steps from 20 to 100, the same scheme as in the marketing export.
                rowStep = rowCount / 80.0;
                report("Kundendaten werden abgerufen...", 20);

                if (doCustomerSort)
                {
                    odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("customers", false, deltaExport, lowerDateCustomers), odbcConnection);
                }
                else
                {
                    odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("customers", false, deltaExport, null), odbcConnection);
                }
                odbcReader = odbcCommand.ExecuteReader();
                progress = 0;
                progressCount = 0;
                while (odbcReader.Read())
                {
                    progressCount++;
             
                    // The cast is needed because the mapping returns dynamic. The "customer" type
                    // always returns a new object.
                    carsData.addCustomer((LantatecCarsDataCustomer)prepareLantatecCarsDataRow("customer", odbcReader, report));
                    customerCount++;
                    if (progress * rowStep < progressCount)
                    {
                        progress++;
                        report("", progress + 20);
                    }
                }
                // Each reader is closed before the next command runs on the same connection.
                odbcReader.Close();
                report("Kundendaten gespeichert: " + customerCount, 100);

                if (doCarSort)
                {
                    // In a delta run, the cars query filters on today and ignores lowerDateCars.
                    odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("cars", true, deltaExport, lowerDateCars), odbcConnection);
                }
                else
                {
                    odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("cars", true, deltaExport, null), odbcConnection);
                }
                odbcReader = odbcCommand.ExecuteReader();
                odbcReader.Read();
                rowCount = odbcReader.GetInt32(0);
                odbcReader.Close();
                rowStep = rowCount / 80.0;
                // The reading report says 10, but the loop then counts from 21, as in the other
                // sections.
                report("Fahrzeugdaten werden abgerufen...", 10);
                if (doCarSort)
                {
                    odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("cars", false, deltaExport, lowerDateCars), odbcConnection);
                }
                else
                {
                    odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("cars", false, deltaExport, null), odbcConnection);
                }
                odbcReader = odbcCommand.ExecuteReader();
                progress = 0;
                progressCount = 0;
                while (odbcReader.Read())
                {
                    progressCount++;
                    // Each grouped row gives one car object.
                    carsData.addCar((LantatecCarsDataCar)prepareLantatecCarsDataRow("car", odbcReader, report));
                    carsCount++;
                    if (progress * rowStep < progressCount)
                    {
                        progress++;
                        report("", progress + 20);
                    }

                }
                odbcReader.Close();
                report("Fahrzeugdaten gespeichert: " + carsCount, 100);

                // Jobs are exported only in a full run.
                if (!deltaExport)
                {
                    // The jobs queries always pass false for deltaExport, which the jobs type does
                    // not read.
                    if (doJobSort)
                    {
                        // doJobSort is also true after the 7-day fallback, so a failed service
                        // reply still limits the jobs.
                        odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("jobs", true, false, lowerDateJobs), odbcConnection);
                    }
                    else
                    {
                        odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("jobs", true, false, null), odbcConnection);
                    }
                    odbcReader = odbcCommand.ExecuteReader();
                    odbcReader.Read();
                    rowCount = odbcReader.GetInt32(0);
                    odbcReader.Close();
                    rowStep = rowCount / 80.0;
                    report("Werkstattbesuche werden abgerufen...", 20);
                    if (doJobSort)
                    {
                        odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("jobs", false, false, lowerDateJobs), odbcConnection);
                    }
                    else
                    {
                        odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("jobs", false, false, null), odbcConnection);
                    }
                    odbcReader = odbcCommand.ExecuteReader();
                    // The debug report comes after ExecuteReader, so it is sent only if the query
                    // ran.
                    if(clientSettings.parent.debug)
                    {
                        report(odbcCommand.CommandText, 20);
                    }
                    progress = 0;
                    progressCount = 0;
                    while (odbcReader.Read())
                    {
                        progressCount++;
                 
                        // The job mapping always returns a new object, which is added to carsData.
                        carsData.addJob((LantatecCarsDataJob)prepareLantatecCarsDataRow("job", odbcReader, report));
                        jobsCount++;
                        if (progress * rowStep < progressCount)
                        {
                            progress++;
                            report("", progress + 20);
                        }
                    }
                    odbcReader.Close();
                    report("Werkstattbesuche gespeichert: " + jobsCount, 100);
                }

                // Offers, the offer list and offer invoices run only when carsTransferCaroffers is
                // set.
                if (clientSettings.carsTransferCaroffers)
                {
                    // Offer queries always pass a null date. The carOffers filter uses the
                    // availability states and carsOldCaroffersMaxAge instead.
                    odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("carOffers", true, deltaExport, null), odbcConnection);
                    odbcReader = odbcCommand.ExecuteReader();
                    odbcReader.Read();
                    rowCount = odbcReader.GetInt32(0);
                    odbcReader.Close();
                    rowStep = rowCount / 80.0;
                    report("Bestandsfahrzeuge werden abgerufen...", 10);
                    odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("carOffers", false, deltaExport, null), odbcConnection);
                    if (clientSettings.parent.debug)
                    {
                        report(odbcCommand.CommandText, 10);
                    }
                    odbcReader = odbcCommand.ExecuteReader();
                    progress = 0;
                    progressCount = 0;
                    while (odbcReader.Read())
                    {
                        progressCount++;
                        // lastCaroffer may still hold an offer from an earlier run on this
                        // instance. If the first commission number matches it, the first row adds
                        // equipment to that old object.
                        LantatecCarsDataCaroffer row = (LantatecCarsDataCaroffer)prepareLantatecCarsDataRow("carOffer", odbcReader, report);
                        // Null means the row only added equipment to the previous offer.
                        if (row != null)
                        {
                            // The null check keeps equipment-only rows out of carsData.
                            carsData.addCaroffer(row);
                        }
                        // This counts joined rows, including equipment lines, not vehicles.
                        carOffersCount++;
                        if (progress * rowStep < progressCount)
                        {
                            progress++;
                            report("", progress + 20);
                        }
                    }
                    odbcReader.Close();
                    report("Bestandsfahrzeuge gespeichert: " + carOffersCount, 100);

                    // Aktualitätsprüfung
                    if (!deltaExport)
                    {
                        // Runs only in a full export. It lists every offer commission number and
                        // saves them straight to semagcars_allOffers.xml.
                        odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("allCarOffers", true, deltaExport, null), odbcConnection);
                        odbcReader = odbcCommand.ExecuteReader();
                        odbcReader.Read();
                        rowCount = odbcReader.GetInt32(0);
                        odbcReader.Close();
                        rowStep = rowCount / 80.0;
                        report("Alle Bestandsfahrzeuge werden für Aktualitätsprüfung abgerufen...", 10);
                        odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("allCarOffers", false, deltaExport, null), odbcConnection);
                        if (clientSettings.parent.debug)
                        {
                            report(odbcCommand.CommandText, 10);
                        }
                        odbcReader = odbcCommand.ExecuteReader();
                        progress = 0;
                        progressCount = 0;
                        // The list compares with lastCaroffer; the last offer above must not drop out of it.
                        lastCaroffer = null;
                        // The reset just above makes each grouped row add one car to the list.
                        while (odbcReader.Read())
                        {
                            progressCount++;
                            prepareLantatecCarsDataRow("allCarOffers", odbcReader, report);
                            carOffersAllCount++;
                            if (progress * rowStep < progressCount)
                            {
                                progress++;
                                report("", progress + 20);
                            }
                        }
                        odbcReader.Close();
                        report("Datensätze gefunden: " + carOffersAllCount, 100);
                        // The offer list is saved here, before the main file, and independently of
                        // it.
                        carsDataAllCaroffers.save();

                        // offersJobs passes false for deltaExport, which that type does not read.
                        // The section runs only in full exports.
                        odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("offersJobs", true, false, null), odbcConnection);
                        odbcReader = odbcCommand.ExecuteReader();
                        odbcReader.Read();
                        rowCount = odbcReader.GetInt32(0);
                        odbcReader.Close();
                        rowStep = rowCount / 80.0;
                        report("Manuelle Rechnungen für Bestandsfahrzeuge werden abgerufen...", 20);
                        odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("offersJobs", false, false, null), odbcConnection);
                        odbcReader = odbcCommand.ExecuteReader();
                        if (clientSettings.parent.debug)
                        {
                            report(odbcCommand.CommandText, 20);
                        }
                        progress = 0;
                        progressCount = 0;
                        while (odbcReader.Read())
                        {
                            progressCount++;
                            // The offersJobs mapping returns a job object with wagenbuch set,
                            // added through addOfferJob.
                            carsData.addOfferJob((LantatecCarsDataJob)prepareLantatecCarsDataRow("offersJobs", odbcReader, report));
                            carOffersJobsCount++;
                            if (progress * rowStep < progressCount)
                            {
                                progress++;
                                report("", progress + 20);
                            }
                        }
                        odbcReader.Close();
                        report("Manuelle Rechnungen gespeichert: " + carOffersJobsCount, 100);
                    }
                }

                // The main file is saved after all sections that add to it, and before the
                // customer list, which goes to its own file.
                carsData.save();

                // The customer list runs without a count query, so no progress points are sent
                // while it is read.
                if (!deltaExport)
                {
                    report("Alle Kundendaten werden für Aktualitätsprüfung abgerufen...", 10);
                    // allCustomers gets no date in any case, so every customer of the company is
                    // listed.
                    odbcCommand = new OdbcCommand(getLantatecCarsSqlQuery("allCustomers", false, deltaExport, null), odbcConnection);
                    if(clientSettings.parent.debug)
                    {
                        report(odbcCommand.CommandText, 10);
                    }
                    odbcReader = odbcCommand.ExecuteReader();
                    progressCount = 0;
                    while (odbcReader.Read())
                    {
                        progressCount++;
                        // The mapping adds the customer to carsDataAllCustomers. Its return value
                        // is null and is ignored.
                        prepareLantatecCarsDataRow("allCustomers", odbcReader, report);
                    }
                    odbcReader.Close();
                    report("Datensätze gefunden: " + progressCount, 100);
                    // Saved after the main file, to semagcars_all.xml.
                    carsDataAllCustomers.save();
                }
                report("Datei \"semagcars.xml\" gespeichert und in Verzeichnis \"" + tempPath + "\" abgelegt.", 100);

                // Reached only when every section succeeded. Any exception skips it and goes to
                // the catch.
                disconnect();
                // Returns the number of files written only when something was found. Empty runs
                // and errors return 0.
                if (customerCount + carsCount + jobsCount + carOffersCount > 0)
                {
                    // Offer invoices are not part of this check, so a run with only offer invoices
                    // returns 0.
                    return carsData.fileCount;
                }
                return 0;
            }
            catch (Exception e)
            {
                try
                {
                    // In debug mode the full exception text is reported, otherwise only message,
                    // method and type.
                    if (clientSettings.parent.debug)
                        report(e.ToString(), -1);
                    else
                        report(e.Message + " (" + e.TargetSite + ", " + e.GetType().ToString() + ")", -1);
                    disconnect();
                }
                catch { }
                // 0 is the same result as an empty run. Only the report at -1 tells the two apart.
                return 0;
            }
        }

        public static string staticDiscoverBrands(SettingsClient settingsClient)
        {
            // A temporary instance with the given settings runs the private query.
            Care c = new Care(settingsClient);
            return c.discoverBrands();
        }

        /**
         * retrieve all brands from the database
         */
        private string discoverBrands()
        {
            try
            {
                // The connection is closed in finally, also on error, when "" is returned.
                connect();

                // Brand codes come from TBFBCD in RPBFREP, the column and table that the parts
                // brand filter uses.
                OdbcCommand odbcCommand = new OdbcCommand("select distinct TBFBCD from RPBFREP", odbcConnection);
                OdbcDataReader odbcReader = odbcCommand.ExecuteReader();
                ArrayList brands = new ArrayList();

                while (odbcReader.Read())
                {
                    // A NULL brand code makes GetString throw, and the whole result then becomes
                    // "".
                    brands.Add(odbcReader.GetString(0));
                }

                string[] cbrands = new string[brands.Count];
                brands.CopyTo(cbrands);

                // Distinct brands as a comma-separated list, the same form the parts brand filter
                // splits.
                return string.Join(",", cbrands);
            }
            catch
            {
                // Any failure, from connect to reading, gives the empty string. Callers cannot
                // tell it from a table with no brands.
                return "";
            }
            finally
            {
                disconnect();
            }
        }

        /// <summary>
        /// Progress callback used by every export: a message, often empty when only the percentage
        /// moves, and a percentage from 0 to 100, with -1 for errors.
        /// </summary>
        public delegate void reportingDelegate(string message, int percentage);
    }
}
