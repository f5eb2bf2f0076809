/*
 * Exports data from a dealer database reached over ODBC in two forms: semicolon-separated CSV
 * files of customers, vehicles and vehicle orders, and one XML file of vehicle offers built
 * through LantatecCarsData. Both fetch methods call connect(), run a COUNT query to size the
 * progress reports, then run the matching data query and stream each row through a row converter
 * before calling disconnect(). The three get helpers turn reader columns into strings and absorb
 * read exceptions, so a null or unreadable column does not abort an export. Progress and errors
 * reach the caller only through the reportingDelegate passed in, with -1 marking an error message.
 */
using System;
using System.Linq;
using System.IO;
using System.Data.Odbc;
using System.Text.RegularExpressions;
using WinSCP;
using System.Data;

namespace DalneMex.Connect.Dms
{
	/// <summary>
	/// All query builders and fetch methods read their company names, filters and flags from
	/// clientSettings, so a settings object has to be in place before any of them is called.
	/// </summary>
	public class CustomerOne : Abstract
	{
		/// <summary>
		/// Progress callback taking a message and a percentage; the code sends 0 to 100 as
		/// progress, an empty message when only the percentage moves, and -1 together with an error
		/// text from the catch blocks.
		/// </summary>
		public delegate void reportingDelegate(string message, int percentage);

		protected override void init()
		{
			dmsType = "CustomerOne";
		}

		/// <summary>
		/// Scratch objects for prepareLantatecCarsDataRow: a new instance is created for each
		/// equipment group or property before it is handed to the car, so between calls these
		/// fields only hold the last one created.
		/// </summary>
		protected LantatecCarsDataCarofferExtra extra = null;
		protected LantatecCarsDataCarofferProperty property = null;

		public CustomerOne() : base() {}
		/// <summary>
		/// Only stores the settings; the base constructor still runs implicitly before the
		/// assignment.
		/// </summary>
		public CustomerOne(SettingsClient client)
		{
			clientSettings = client;
		}

		/// <summary>
		/// Checks ODBC credentials without a configured client: the three values go into a
		/// throwaway SettingsClient, the check is delegated to a Care instance's testConnection,
		/// and its result is returned as is. Being static, it needs no CustomerOne instance.
		/// </summary>
		public static bool staticTestConnection(string dsn, string username, string password)
		{
			var dummyClientSettings = new SettingsClient();
			dummyClientSettings.odbcDataSource = dsn;
			dummyClientSettings.odbcUsername = username;
			dummyClientSettings.odbcPassword = password;
			Care dummyConnection = new Care(dummyClientSettings);
			return dummyConnection.testConnection();
		}

		/// <summary>
		/// Any exception from GetString, for example on a NULL column, turns into "", so callers
		/// can call Trim on the result without a null check.
		/// </summary>
		private string getString(OdbcDataReader reader, int index)
		{
			try
			{ 
				return reader.GetString(index);
			}
			catch(Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// Converts any column type through ToString, so numbers, decimals and booleans become text
		/// (a true bit column gives "True"). A NULL column comes back as DBNull, whose ToString is
		/// empty, so the result is then ""; "0" is returned only when GetValue itself throws, for
		/// instance for an index past the last column.
		/// </summary>
		private string getValue(OdbcDataReader reader, int index)
		{
			try
			{
				return (reader.GetValue(index).ToString());
			}
			catch (Exception)
			{
				return "0";
			}
		}

		/// <summary>
		/// Formats the date as yyyy-MM-dd; GetDate throws on NULL or a non-date column, and that
		/// case returns "".
		/// </summary>
		private string getDate(OdbcDataReader reader, int index)
		{
			try
			{
				string date = reader.GetDate(index).ToString("yyyy-MM-dd");
				// A stored 1901-01-01 is also returned as "", so that value never reaches the
				// output as a real date.
				if (date == "1901-01-01") { date = ""; }
				return (date);
			}
			catch (Exception)
			{
				return "";
			}
		}

		/*******************************/
		/*** SEEDS ***/
		public string getLantatecSeedsSqlQuery(string type, bool countOnly, DateTime? jobDateLb, reportingDelegate report)
		{
			// Each type builds one select with a fixed FROM and join clause and no WHERE;
			// countOnly swaps only the column list for COUNT(*), so the count query counts the
			// same row set the data query returns, which the fetch loop uses to pace its progress.
			// Any other type yields an empty string.
			string sql = "";
			// Doubling "]" keeps the company name valid inside the bracketed identifiers repeated
			// in every FROM and join: a name a]b becomes [a]]b]. A null seedsCompany gives an
			// empty name.
			string company = (clientSettings.seedsCompany ?? "").Replace("]", "]]");

			// Customers: comp is the row named by GWCOMPANYGUID, and ansp is the earliest inserted
			// row whose GWCOMPANYGUID points back at the current row.
			// seedsCustomerOneContactAndWhere is pasted raw between that subquery's WHERE
			// condition and its ORDER BY, so it has to be empty or a continuation such as an AND
			// clause. Vehicles reach their owner and driver through relation rows named
			// FZGADRHALTER and FZGADRFAHRER; orders reach their customer through ITDVORADR.
			sql = type switch
			{
				"customers" => "select " + (countOnly ? "COUNT(*) " :
					@"a.[GGUID],
                                    a.[GWISCONTACT],
                                    a.[GWISCOMPANY],
                                    a.[INSERTTIMESTAMP],
                                    a.[UPDATETIMESTAMP],
                                    a.[GWDEACTIVATED],
                                    a.[APLUS_CUSTOMERID],
                                    a.[CATEGORY],
                                    a.[GWCOMPANYGUID] as Firma_GGUID,
                                    comp.[APLUS_CUSTOMERID] as Firma_APLUS_CUSTOMERID,
                                    ansp.[GGUID] as Ansp_GGUID,
                                    ansp.[NAME] as Ansp_NAME,
                                    ansp.[CHRISTIANNAME] as Ansp_CHRISTIANNAME,
                                    ansp.[ADDRESSTERM] as Ansp_ADDRESSTERM,
                                    ansp.[TITLE] as Ansp_TITLE,
                                    ansp.[ADDRESSLETTER] as Ansp_ADDRESSLETTER,
                                    ansp.[CASFUNCTION] as Ansp_CASFUNCTION,
                                    ansp.[MAILFIELDSTR1] as Ansp_MAILFIELDSTR1,
                                    ansp.[PHONEFIELDSTR1] as Ansp_PHONEFIELDSTR1,
                                    ansp.[PHONEFIELDSTR2] as Ansp_PHONEFIELDSTR2,
                                    ansp.[PHONEFIELDSTR3] as Ansp_PHONEFIELDSTR3,
                                    ansp.[CATEGORY] as Ansp_CATEGORY,
                                    a.[ADDRESSTERM],
                                    a.[TITLE],
                                    a.[ADDRESSLETTER],
                                    a.[NAME],
                                    a.[CHRISTIANNAME],
                                    a.[DEPARTMENT],
                                    a.[CASFUNCTION],
                                    a.[BIRTHDAY],
                                    a.[COMPNAME],
                                    a.[COMPNAME2],
                                    a.[STREET1],
                                    a.[COUNTRY1],
                                    a.[ZIP1],
                                    a.[POBOXZIP1],
                                    a.[POBOX1],
                                    a.[TOWN1],
                                    a.[SUBURB1],
                                    a.[PHONEFIELDSTR1],
                                    a.[PHONEFIELDSTR2],
                                    a.[PHONEFIELDSTR3],
                                    a.[PHONEFIELDSTR4],
                                    a.[PHONEFIELDSTR5],
                                    a.[PHONEFIELDSTR6],
                                    a.[PHONEFIELDSTR7],
                                    a.[PHONEFIELDSTR8],
                                    a.[PHONEFIELDSTR9],
                                    a.[PHONEFIELDSTR10],
                                    a.[MAILFIELDSTR1],
                                    a.[MAILFIELDSTR2],
                                    a.[MAILFIELDSTR3],
                                    a.[MAILFIELDSTR4],
                                    a.[MAILFIELDSTR5],
                                    a.[WWWFIELDSTR1],
                                    a.[WWWFIELDSTR2],
                                    a.[WWWFIELDSTR3],
                                    a.[WWWFIELDSTR4],
                                    a.[WWWFIELDSTR5],
                                    a.[GWSALESACTIVITYTYPEALLOWED],
                                    a.[APLUS_VFNRCOMPANY],
                                    a.[TSL_DMS],
                                    a.[TSL_CHANNEL_PHONE],
                                    a.[TSL_CHANNEL_FAX],
                                    a.[TSL_CHANNEL_EMAIL],
                                    a.[TSL_CHANNEL_SMS],
                                    a.[TSL_CHANNEL_NO_MAIL],
                                    a.[TSL_CHANNEL_RESERVE1],
                                    a.[TSL_CHANNEL_RESERVE2],
                                    a.[TSL_CHANNEL_RESERVE3],
                                    a.[TSL_DIALOG_PROHIB],
                                    a.[TSL_NO_SERVICE_QUESTIONING],
                                    a.[TSL_OPT_IN],
                                    a.[TSL_DECLARATIONDATE],
                                    a.[TSL_EXPIRYDATE],
                                    a.[TSL_VOUCHERNUMBER],
                                    a.[TSL_ORIGIN],
                                    a.[TSL_CUSTOMERHASDAGCAR],
                                    a.[TSL_ACQUIREUSER],
                                    a.[TSL_ACQUISITIONFLAG],
                                    a.[TSL_NO_DAIMLER_DSE],
                                    a.[TSL_DSE_LAST_CCS_REPLICATION],
                                    a.[TSL_DSE_CCS_RECOMMANDED_ACT],
                                    a.[TSL_DSE_CCS_VERSION],
                                    a.[TSL_DSE_CCS_RETAILERBLOCKING],
                                    a.[TSL_DSE_CCS_ADDITIONAL_INFO],
                                    a.[TSL_DSE_CCS_DESC_DIALOG_PROH],
                                    a.[TSL_DSE_CCS_SYMBOL_CODE],
                                    a.[TSL_DSE_CCS_PRINT_BLANK],
                                    a.[TSL_DSE_CCS_STATUS] ") +
					$@"from [{company }].[dbo].[TSL_VIEW_ADDRESS0] as a
                              left join [{company}].[dbo].[TSL_VIEW_ADDRESS0] as comp on a.[GWCOMPANYGUID]=comp.[GGUID]
                              left join [{company}].[dbo].[TSL_VIEW_ADDRESS0] as ansp
                                  on ansp.[GGUID] = (select top 1 [GGUID] from [{company}].[dbo].[TSL_VIEW_ADDRESS0] where [GWCOMPANYGUID]=a.[GGUID] {clientSettings.seedsCustomerOneContactAndWhere} order by [INSERTTIMESTAMP])",
				"cars" => "select " + (countOnly ? "COUNT(*) " :
					@"f.[GGUID],
                                    f.[UPDATETIMESTAMP],
                                    f.[INSERTTIMESTAMP],
                                    f.[WARRANTYNUMBER],
                                    f.[WHC],
                                    f.[VIN],
                                    a.[GGUID] as HalterGGUID,
                                    a.[APLUS_CUSTOMERID] as Halter_APLUS_CUSTOMERID,
                                    a2.[GGUID] as Fahrer_GGUID,
                                    a2.[APLUS_CUSTOMERID] as Fahrer_APLUS_CUSTOMERID,
                                    a2.[NAME] as Fahrer_NAME,
                                    a2.[CHRISTIANNAME] as Fahrer_CHRISTIANNAME,
                                    a2.[ADDRESSTERM] as Fahrer_ADDRESSTERM,
                                    a2.[TITLE] as Fahrer_TITLE,
                                    a2.[ADDRESSLETTER] as Fahrer_ADDRESSLETTER,
                                    a2.[CASFUNCTION] as Fahrer_CASFUNCTION,
                                    f.[ALPHAPLUSTYPEGROUPCODE],
                                    f.[LASTREGISTRATIONDATE],
                                    f.[LASTSERVICEDATE],
                                    f.[TSL_LEASINGCONTRACTENDDATE],
                                    f.[TSL_METHODOFFINANCINGCODE],
                                    f.[NEXTSAFETYINSPECTION],
                                    f.[MODELYEAR],
                                    f.[NOTES2],
                                    f.[ALPHAPLUSPREDIGIT],
                                    f.[ALPHAPLUSSERVICECUSTOMERID],
                                    f.[ALPHAPLUSVEHICLETYPECODE],
                                    f.[SUPPORTINGGARAGE],
                                    f.[MANUFACTURERDIVISION],
                                    f.[KBAKEY1],
                                    f.[ALPHAPLUSOBJECTNUMBER],
                                    f.[ENGINEIDENTIFICATIONNUMBER],
                                    f.[GROSSVEHICLEWEIGHT],
                                    f.[PAYLOAD],
                                    f.[WARRANTYEND],
                                    f.[ALPHAPLUSMODELCODE],
                                    f.[ENGINETYPE],
                                    f.[NEXTBRAKEFLUIDCHANGE],
                                    f.[NEXTCOOLINGLIQUIDCHANGE],
                                    f.[ALPHAPLUSERASEFLAG],
                                    f.[GEARBOX],
                                    f.[SALESSUBSIDIARY],
                                    f.[NEXTSPEEDOMETERINSPECTION],
                                    f.[ALPHAPLUSLEASINGCONTRACTNUMBER],
                                    f.[TSL_DMS],
                                    f.[SRPGROSS],
                                    f.[DOORCOUNT],
                                    f.[ENGINEREPLACEMENTUNIT],
                                    f.[MANUFACTURERBRAND],
                                    f.[MILEAGEESTIMATESHIGHWAYUNIT],
                                    f.[WARRANTYSTART],
                                    f.[ALPHAPLUSMANUFACTURERBRANDCODE],
                                    f.[ALPHAPLUSDEACTIVATIONFLAG],
                                    f.[ALPHAPLUSVFNRCOMPANY],
                                    f.[CYLINDERCAPACITY],
                                    f.[NUMBEROFPREVIOUSOWNERS],
                                    f.[WARRANTYDURATIONMONTHS],
                                    f.[ALPHAPLUSCHECKDIGIT],
                                    f.[ALPHAPLUSLEASINGCUSTOMERID],
                                    f.[TSL_DMS_MANDANT],
                                    f.[ALPHAPLUSACTUALMILEAGE],
                                    f.[ALPHAPLUSGEARBOXTYPE],
                                    f.[LASTGARAGEVISITMILEAGE],
                                    f.[MILEAGE],
                                    f.[NEXTSERVICEDATE],
                                    f.[ALPHAPLUSTYPEGROUP],
                                    f.[ALPHAPLUSIDENT],
                                    f.[LASTGARAGEVISITMILEAGEUNIT],
                                    f.[ALPHAPLUSENGINETYPECODE],
                                    f.[ALPHAPLUSFLAGEV],
                                    f.[ENGINEPOWERKW],
                                    f.[TSL_DMS_COMPANY],
                                    f.[VEHICLECATEGORY],
                                    f.[DRIVERSCAB],
                                    f.[ALPHAPLUSCUSTOMERID],
                                    f.[REGISTRATIONDATE],
                                    f.[ALPHAPLUSASSYSTFLAG],
                                    f.[ALPHAPLUSACQUISITIONLOCK],
                                    f.[TSL_CARLOCATION],
                                    f.[TSL_GAMIS_NO],
                                    f.[MANUFACTURER],
                                    f.[REGISTRATIONNUMBER],
                                    f.[BODYSTYLE],
                                    f.[LASTGARAGEVISITDATE],
                                    f.[TSL_SERVICECONTRACTENDDATE],
                                    f.[TSL_SERVICECONTRACTBEGINDATE],
                                    f.[SERVICECONTRACTID],
                                    f.[TSL_SERVICECONTRACTNUMBER],
                                    f.[VEHICLETYPE],
                                    f.[WHEELBASE],
                                    f.[MODEL],
                                    f.[NEXTEMISSIONSINSPECTION],
                                    f.[NEXTGENERALINSPECTION],
                                    f.[ALPHAPLUS_SERVICEADVISOR],
                                    f.[ALPHAPLUS_INVOICEPRINTDATE],
                                    f.[ALPHAPLUS_LASTSERVICEMILEAGE],
                                    f.[TYPEVARIANT],
                                    f.[TSL_CURRENTOWNER],
                                    f.[CUSTOMERSHORTINFO],
                                    f.[Division],
                                    f.[DivisionCode] ") +
					$@"from [{company }].[dbo].[TSL_VIEW_FAHRZEUG0] as f
                              left join [{company}].[dbo].[TSL_VIEW_TABLERELATION] as r on f.[GGUID] = r.[GUID2] and r.[RELATIONNAME] = 'FZGADRHALTER'
                              left join [{company}].[dbo].[TSL_VIEW_ADDRESS0] as a on a.[GGUID] = r.[GUID1]
                              left join [{company}].[dbo].[TSL_VIEW_TABLERELATION] as r2 on f.[GGUID] = r2.[GUID2] and r2.[RELATIONNAME] = 'FZGADRFAHRER'
                              left join [{company}].[dbo].[TSL_VIEW_ADDRESS0] as a2 on a2.[GGUID] = r2.[GUID1]",
				"vehicleorders" => "select " + (countOnly ? "COUNT(*) " :
					@"v.[GGUID],
                                   v.[TSL_COMPANY],
                                   v.[TSL_COMPANYALIAS],
                                   v.[TSL_DMS],
                                   v.[TSL_DMS_MANDANT],
                                   v.[TSL_DMS_COMPANY],
                                   v.[CustomerShortInfo],
                                   v.[CarShortInfo],
                                   a.[GGUID] as Customer_GGUID,
                                   a.[APLUS_CUSTOMERID] as Customer_APLUS_CUSTOMERID,
                                   v.[GWSType],
                                   v.[GWSStatus],
                                   v.[Keyword],
                                   v.[OpportunityNumber],
                                   v.[PercentDeviationTotal],
                                   v.[PrintedFormName],
                                   v.[DeviationTotal],
                                   v.[AccidentText],
                                   v.[WarrantyText],
                                   v.[OtherAgreements],
                                   v.[Category],
                                   v.[VehicleOrderDate],
                                   v.[VehicleOrderNumber],
                                   v.[OrderPriceGross],
                                   v.[OrderPriceNet],
                                   v.[SumOrderPriceGross],
                                   v.[SumOrderPriceNet],
                                   v.[DeliveryDate],
                                   v.[CalculationType],
                                   v.[TaxType],
                                   v.[OrderSigned],
                                   v.[OrderCancelled],
                                   v.[BlankOrder],
                                   v.[INSERTTIMESTAMP],
                                   v.[UPDATETIMESTAMP],
                                   v.[OWNERNAME],
                                   v.[OWNERGUID] ") +
					$@"from [{company}].[dbo].[TSL_VIEW_VEHICLEORDER0] as v
                               left join[{company}].[dbo].[TSL_VIEW_TABLERELATION] as r on v.[GGUID] = r.[GUID2] and r.[RELATIONNAME] = 'ITDVORADR'
                               left join[{company}].[dbo].[TSL_VIEW_ADDRESS0] as a on a.[GGUID] = r.[GUID1]",
				_ => "",
			};

			// In debug mode the whole SQL text goes to the callback at 0 percent before it runs,
			// for the count query and the data query alike.
			if (clientSettings.parent.debug) report(sql, 0);
			return (sql);
		}

		/// <summary>
		/// Turns the reader's current row into one CSV line in reader order, matching the header
		/// written from the schema. Byte arrays become uppercase hex without separators and stay
		/// unquoted, so bytes 0A FF give 0AFF;. Everything else is wrapped in double quotes with
		/// inner quotes doubled and outer spaces trimmed, so He said "hi" becomes "He said
		/// ""hi""";. Every field, the last one included, ends with a semicolon, as the header does,
		/// and NULL columns come out as "".
		/// </summary>
		private string prepareLantatecSeedsDataRow(string type, OdbcDataReader reader, reportingDelegate report)
		{
			// GetValues fills at most the array length and returns how many slots it filled, so a
			// row wider than 200 columns is cut to its first 200 fields while the header still
			// lists every column.
			object[] row = new object[200];
			string csv = "";
			int cols = reader.GetValues(row);

			for (int col = 0; col < cols; col++)
			{
				if (row[col] is byte[]) {
					csv += BitConverter.ToString((byte[])row[col]).Replace("-","")+";";
				}
				else { 
					csv += "\"" + row[col].ToString().Replace("\"", "\"\"").Trim() + "\";";
				}
			} // for

			return (csv);
		}

		/// <summary>
		/// Runs up to three exports over one connection, each switched on by its settings flag and
		/// written to its own file under tempPath: customers, then vehicles, then vehicle orders.
		/// Every export follows the same order: count query, message at 20 percent, data query,
		/// header from the reader's schema, one line per row, then close. Returns true if at least
		/// one row was written in total, false if nothing was written or any step threw; an
		/// exception skips all remaining exports.
		/// </summary>
		public bool fetchLantatecSeedsData(string tempPath, reportingDelegate report)
		{
			try
			{
				int countCustomers = 0;
				int countCars = 0;
				int countVehicleOrders = 0;

				// The names are joined to tempPath with a backslash, and each StreamWriter below
				// is opened with append set to false, so a rerun replaces the previous file
				// instead of adding to it.
				string fileNameCustomers = "Kunden.csv";
				string fileNameCars = "Fahrzeuge.csv";
				string fileNameVehicleOrders = "Fahrzeugkaeufe.csv";

				// Every command below runs on odbcConnection opened here; it is closed by
				// disconnect() at the end of the try block or in the catch.
				connect();
				report("Verbindung zu CustomerOne über ODBC hergestellt", 0);

				/*** Export Customers */
				if (clientSettings.seedsTransferCustomers)
				{
					string csv;
					DataTable schemaTable;

					report("Exportiere Kundendaten für SEEDS...", 0);

					// create outfile and output stream writer
					StreamWriter output = new StreamWriter(tempPath + "\\" + fileNameCustomers, false);


					// The finally only makes sure the file gets closed; an exception still reaches
					// the outer catch and leaves a partly written file in tempPath.
					try
					{
						// load number of customers
						OdbcCommand command = new OdbcCommand(getLantatecSeedsSqlQuery("customers", true, null, report), odbcConnection);
						OdbcDataReader reader = command.ExecuteReader();

						// The COUNT query returns one row with one column: Read moves onto it and
						// GetInt32 takes the value, and the reader is closed before the data
						// command is executed on the same connection.
						reader.Read();
						int max = reader.GetInt32(0);
						reader.Close();
						// Progress granularity: the row count is split into 80 steps, mapped onto
						// percentages 21 to 100. For 8000 rows the step is 100, and reports fire
						// at rows 1, 101, 201 and so on, up to 100 percent at row 8000. With fewer
						// than 80 rows the step is below 1, so every row triggers a report.
						double rowStep = max / 80.0;

						// 20 is the base percentage; the row loop adds 1 for each progress step,
						// so the loop reports from 21 upward.
						report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt", 20);

						// create data reader
						command = new OdbcCommand(getLantatecSeedsSqlQuery("customers", false, null, report), odbcConnection);
						reader = command.ExecuteReader();

						// write schema
						schemaTable = reader.GetSchemaTable();
						csv = "";
						// The header line uses the column names in reader order, matching the
						// field order that prepareLantatecSeedsDataRow writes.
						foreach (DataRow col in schemaTable.Rows)
						{
							csv += col.Field<String>("ColumnName") + ";";
						}
						// The header is written unquoted, one column name followed by a semicolon
						// each.
						output.WriteLine(csv);


						// progress counts the step reports already sent and i counts rows read; a
						// report fires as soon as the rows read exceed progress times rowStep.
						int progress = 0;
						int i = 0;
						while (reader.Read())
						{
							i++;
							csv = prepareLantatecSeedsDataRow("customers", reader, report);
							output.WriteLine(csv);
							countCustomers++;
							// For 160 rows rowStep is 2: the first report (21) fires at row 1,
							// then one at rows 3, 5, 7 and so on, so the 80th report, 100 percent,
							// fires at row 159.
							if (progress * rowStep < i)
							{
								progress++;
								report("", progress + 20);
							}
						} // while
						reader.Close();

					}
					finally
					{
						// Closing flushes the writer, so the file holds everything written so far
						// even when the export failed midway.
						output.Close();
					}

					// Reports the row count at 100 percent; the next export starts its own
					// messages at 0 again.
					report("Daten gespeichert: " + countCustomers.ToString() + " in " + fileNameCustomers, 100);


				} // transferCustomers

				/*** Export Cars */
				if (clientSettings.seedsTransferCars)
				{
					string csv;
					DataTable schemaTable;

					// Same steps as the customer export, written to Fahrzeuge.csv; owner and
					// driver columns are empty when a vehicle has no matching relation row,
					// because both joins are left joins.
					report("Exportiere Fahrzeugdaten für SEEDS...", 0);

					// create outfile and output stream writer
					StreamWriter output = new StreamWriter(tempPath + "\\" + fileNameCars, false);
					try
					{
						// load number of cars
						OdbcCommand command = new OdbcCommand(getLantatecSeedsSqlQuery("cars", true, null, report), odbcConnection);
						OdbcDataReader reader = command.ExecuteReader();

						reader.Read();
						int max = reader.GetInt32(0);
						reader.Close();
						// Same 80-step pacing as for customers, counted against the vehicle
						// query's own row total.
						double rowStep = max / 80.0;

						report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt", 20);

						// create data reader
						command = new OdbcCommand(getLantatecSeedsSqlQuery("cars", false, null, report), odbcConnection);
						reader = command.ExecuteReader();

						// write schema
						schemaTable = reader.GetSchemaTable();
						csv = "";
						foreach (DataRow col in schemaTable.Rows)
						{
							csv += col.Field<String>("ColumnName") + ";";
						}
						// The header carries the select aliases, such as HalterGGUID or
						// Fahrer_NAME, rather than the plain column names.
						output.WriteLine(csv);

						int progress = 0;
						int i = 0;
						while (reader.Read())
						{
							i++;
							csv = prepareLantatecSeedsDataRow("cars", reader, report);
							output.WriteLine(csv);
							countCars++;
							if (progress * rowStep < i)
							{
								progress++;
								report("", progress + 20);
							}
						} // while
						reader.Close();

					}
					finally
					{
						// Closes the vehicle file whether or not the loop finished.
						output.Close();
					}

					report("Daten gespeichert: " + countCars.ToString() + " in " + fileNameCars, 100);

				} // transferCars

				/*** Export Vehicle Orders */
				if (clientSettings.seedsTransferVehicleorders)
				{
					string csv;
					DataTable schemaTable;

					// Same steps again for vehicle orders, written to Fahrzeugkaeufe.csv.
					report("Exportiere Fahrzeugkäufe für SEEDS...", 0);

					// create outfile and output stream writer
					StreamWriter output = new StreamWriter(tempPath + "\\" + fileNameVehicleOrders, false);
					try
					{
						// load number of vehicle orders
						OdbcCommand command = new OdbcCommand(getLantatecSeedsSqlQuery("vehicleorders", true, null, report), odbcConnection);
						OdbcDataReader reader = command.ExecuteReader();

						reader.Read();
						int max = reader.GetInt32(0);
						reader.Close();
						double rowStep = max / 80.0;

						report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt", 20);

						// create data reader
						command = new OdbcCommand(getLantatecSeedsSqlQuery("vehicleorders", false, null, report), odbcConnection);
						reader = command.ExecuteReader();

						// write schema
						schemaTable = reader.GetSchemaTable();
						csv = "";
						foreach (DataRow col in schemaTable.Rows)
						{
							csv += col.Field<String>("ColumnName") + ";";
						}
						// Header for the order file, one column name per field followed by a
						// semicolon.
						output.WriteLine(csv);

						int progress = 0;
						int i = 0;
						while (reader.Read())
						{
							i++;
							csv = prepareLantatecSeedsDataRow("vehicleorders", reader, report);
							output.WriteLine(csv);
							countVehicleOrders++;
							if (progress * rowStep < i)
							{
								progress++;
								report("", progress + 20);
							}
						} // while
						reader.Close();

					}
					finally
					{
						output.Close();
					}

					// Last report of the order export, with its own row count.
					report("Daten gespeichert: " + countVehicleOrders.ToString() + " in " + fileNameVehicleOrders, 100);

				} // transferVehicleorders


				// Reached only when all enabled exports finished; the catch below disconnects in
				// the failure case.
				disconnect();

				// The three counters are summed, so customers disabled, 0 vehicles and 5 orders
				// still return true. With all three flags off nothing is queried and false is
				// returned even though the connection worked.
				if ((countCustomers + countCars + countVehicleOrders) > 0) {
					return (true);
				}
				return (false);


			}
			catch (Exception ex)
			{
				try
				{
					// In debug mode the full exception text including the stack trace is reported;
					// otherwise the message, the throwing method and the exception type, always at
					// -1.
					if (clientSettings.parent.debug) report(ex.ToString(), -1);
					else report(ex.Message + " (" + ex.TargetSite?.ToString() + ", " + ex.GetType().ToString() + ")", -1);
					// Disconnect sits inside its own try, and anything it or the report call
					// throws is swallowed so the method still returns false.
					disconnect();
				}
				catch { }
				return (false);
			}

		}
		/*****************************/

		/*****************************/
		/*** LANTATEC CARS ***/
		public string getLantatecCarsSqlQuery(string type, bool countOnly, bool deltaExport, DateTime? dateLb)
		{
			string sql = "";
			
			string company = clientSettings.carsCompany;

			// Only the two offer types build a query; any other type returns an empty string.
			switch (type)
			{
				// Both labels produce the same query. A row needs a non-empty TSL_GAMIS_NO, since
				// DATALENGTH is 0 for an empty value and NULL for a NULL one. States bestand and
				// reservierung always pass; verkauf passes only if SALEDATE is fewer than
				// carsOldCaroffersMaxAge days ago, or if SALEDATE is NULL and UPDATETIMESTAMP is
				// that recent. With a maximum age of 30, a car sold 29 days ago is included and
				// one sold 30 days ago is not.
				case "allCarOffers":
				// The count branch is a bare COUNT(*) with no WHERE, so it counts every row of the
				// view. The delta filter is appended only to the data query, after the closing
				// parentheses, so it is ANDed with the whole condition; with carsDeltaExport set
				// to 60 only rows updated fewer than 60 minutes ago remain. The count can
				// therefore exceed the number of rows fetched.
				case "carOffers":

					// Every selected column gets an alias ending in its ordinal position. The
					// empty leer_0 column takes position 0, so each suffix equals the reader index
					// used in prepareLantatecCarsDataRow. Inserting or removing a column shifts
					// every index after it.
					sql = "" + (countOnly ? "SELECT COUNT(*) FROM [TSL_VIEW_FAHRZEUG0] " :
						@"SELECT 
                                '' as leer_0,
                                [TSL_GAMIS_NO] as vehicleNumber_1,
                                [GFZSTATE] as vehicleState_2,
                                [WHC] as whc_3,
                                [VIN] as vin_4,
                                [PRODUCTIONDATE] as modelyear_5,
                                [EQUIPMENT] as equipment_6,
                                [KBAKEY1] as hsn_7,
                                [KBAKEY2] as tsn_8,
                                [CO2EMISSIONSCOMBINED] as co2_9,
                                [GROSSVEHICLEWEIGHT] as grossVehicleWeight_10,
                                [PAYLOAD] as payload_11,
                                [ENGINETYPE] as engineType_12,
                                [GEARBOX] as gearbox_13,
                                [DOORCOUNT] as doorcount_14,
                                [OFFERPRICEGROSS] as offerpriceGross_15,
                                [ActualVatRate] as vatRate_16,
                                [MANUFACTURERBRAND] as brand_17,
                                [MODEL] as model_18,
                                [CYLINDERCAPACITY] as displacement_19,
                                [IntakeKind] as intakeKind_20,
                                [TSL_DEMONSTRATIONCAR] as demonstrationvehicle_21,
                                [NUMBEROFPREVIOUSOWNERS] as previousOwners_22,
                                [WARRANTYDURATIONMONTHS] as warrantyDuration_23,
                                [MILEAGE] as mileage_24,
                                [ENGINEPOWERKW] as kw_25,
                                [ENGINEPOWERPS] as ps_26,
                                [DRIVERSCAB] as driversCab_27,
                                [REGISTRATIONDATE] as firstRegistration_28,                                
                                [VEHICLECATEGORY] as vehicleCategory_29,
                                [TSL_CARLOCATION] as location_30,
                                [BODYSTYLE] as bodyStyle_31,
                                [VEHICLETYPE] as vehicleType_32,
                                [WHEELBASE] as wheelbase_33,
                                [NEXTGENERALINSPECTION] as generalInspection_34,
                                [TYPEVARIANT] as typeVariant_35,
                                [DIVISION] as division_36,
                                [BODYWORKNFZ] as body_37,
                                [BODYWORKNFZCODE] as bodyCode_38,
                                [CARPAINT] as carpaint_39,
                                [CARPAINTCODE] as carpaintCode_40,
                                [POLLUTANTCLASS] as pollutionClass_41,
                                [ENVIRONMENTALBADGE] as environmentBadge_42,
                                [CARGOBAYVOLUME] as storageCapacity_43,
                                [CARGOBAYLENGTH] as storageLength_44,
                                [CARGOBAYWIDTH] as storageWidth_45,
                                [CARGOBAYHEIGHT] as storageHeight_46,
                                [WARRANTY] as warranty_47,
                                [CONDITION] as condition_48,
                                [READYFORSALE] as readyForSale_49,
                                [NUMOFCYLINDER] as cylinder_50,
                                [METALLICVARNISH] as metallic_51,
                                [INTERIORDECORATIONCOLOR] as interiorColor_52,
                                [INTERIORDECORATIONTYPE] as interiorType_53,
                                [CUSHION] as interiorType_54,
                                [CUSHIONCODE] as cushionCode_55,
                                [DEADWEIGHT] as deadWeight_56,
                                [COUNTRYVERSIONMOBILEDE] as countryVersion_57,

                                [FUNDINGRATE] as fundingRate_58,
                                [FUNDINGDURATION] as fundingDuration_59,
                                [FUNDINGDEPOSIT] as fundingDeposit_60,
                                [FUNDINGINTERESTRATE] as fundingInterestRate_61,
                                [FUNDINGTOTAL] as fundingTotal_62,
                                [FUNDINGBANK] as fundingBank_63,
                                [FUNDINGCREDITTOTAL] as fundingCreditTotal_64,

                                [HEADLINEMOBILEEXCHANGE] as headlineMobile_65,
                                [SALEDATE] as saledate_66,
                                [EXRENTALCAR] as exRentalCar_67,
                                [EXTERIORPAINT] as exteriorPaint_68,
                                [ENERGYEFFICIENCYCATEGORY] as energyEfficiencyClass_69,
                                [BODYWORKGFGCODE] as gfgBodyCode_70,
                                [CUSTOMERTYPEBUYERGFGCODE] as customerGfgCode_71,
                                [FIELDINGTYPEGFGCODE] as fieldingTypeGfgCode_72,
                                [EXCHANGECATEGORY] as exchangeCategory_73,
                                [EXCHANGETYPE] as exchangeCategory_74, 
                                [PREEXISTINGDAMAGES] as preexistingDamage_75,
                                [UVSPoolflag] as VseVehicleCategory_76,
                                [VehicleLenghtInMM] as vehicleLength_77,
                                [VehicleWidthInMM] as vehicleWidth_78,
                                [VehicleHeightInMM] as vehicleHeight_79,
                                [CURRENTTYRES] as currentTyres_80,
                                [NUMBEROFTYRES] as numberOfTyres_81,
                                [DAT_ECODE] as datECode_82,
                                [DAT_ECODE_CONTAINER] as datECodeContainer_83,
                                [SELLINGMANUFACTWARRANTY] as sellingManufacturerWarranty_84,
                                [NUMBEROFFORWARDGEARS] as numberOfForwardGears_85,
                                [TOPSPEED] as topSpeed_86,
                                [CLICKPROPERTIES] as clickProperties_87,
                                [AIRCONDITION] as aircondition_88,
                                [TRAILERCOUPLING] as trailerCoupling_89,
                                [TEMPOMAT] as tempomat_90,
                                [DAYLIGHTTIMELIGHTS] as dayLightTimeLight_91,
                                [CURVELIGHTS] as curveLights_92,
                                [AIRCONDITIONINGZONES] as airConditionZones_93,
                                [RADIO] as radio_94,
                                [AUTONOMOUSDRIVING] as autonomousDriving_95,
                                [SLIDEDOORPOSITION] as slideDoor_96,
                                [BREAKDOWNSERVICE] as breakDownService_97,
                                [PERMISSIBLETRAILERLOAD] as permissibletrailerloadbraked_98,
                                [COUPLINGDEVICETYPE] as couplingDeviceType_99,
                                [BACKDOOR] as backdoor_100,
                                [HIGHROOFTYPE] as highrooftype_101,
                                [CABINTYPE] as cabinType_102,
                                [HYDRAULIC] as hydraulic_103,
                                [SALESTAXESVERIFABLE] as salesTax_104,

                                [BFINANCINGRATE] as ballonFinancingRate_105,
                                [BFINANCINGDURATION] as ballonFinancingDuration_106,
                                [BFINANCINGDEPOSIT] as ballonFinancingDeposit_107,
                                [BFINANCINGINTERESTRATE] as ballonFinancingInterestRate_108,
                                [BFINANCINGTARGETINTERESTRATE] as ballonFinancingTargetInterestRate_109,
                                [BFINANCINGTOTAL] as ballonFinancingTotal_110,
                                [BFINANCINGBANK] as ballonFinancingBank_111,
                                [BFINANCINGNETCREDITAMOUNT] as ballonFinancingTotalCreditAmount_112,
                                [BFINANCINGBALLONRATE] as ballonFinancingBalloonRate_113,
                                [BFINANCINGMILEAGE] as ballonFinancingMileage_114,

                                [ACCIDENT] as accident_115,
                                [ACCIDENTDESCRIPTION] as accidentDescription_116,
                                [INCLUSIONDATE] as inclusionDate_117,
                                [PERMISSIBLETRAILERLOADUNBRAKED] as permissibletrailerloadunbraked_118,
                                [EXCHANGETRANSFER] as exchangeTransfer_119,
                                [GFGTRANSFER] as vseTransfer_120,
                                [MILEAGEESTIMATESCOMBINED] as fuelConsumptionCombined_121,
                                [MILEAGEESTIMATESHIGHWAY] as fuelConsumptionHighway_122,
                                [MILEAGEESTIMATESCITY] as fuelConsumptionCity_123,
                                [ElectricCombined] as powerConsumption_124,
                                [TSL_DELIVERYDATE] as deliveryDate_125,
                                [DEALERSELLINGPRICENET] as dealerSellingPriceNet_126,
                                [DEALERSELLINGPRICEGROSS] as dealerSellingPriceGross_127,
                                [APPLICATION] as application_128,
                                [NUMBEROFSEATS] as numberOfSeats_129,
                                [PLANNEDVEHICLE] as plannedVehicle_130

                                FROM [TSL_VIEW_FAHRZEUG0]
                                WHERE DATALENGTH([TSL_GAMIS_NO]) > 0
                                AND (
                                        (
                                            [GFZSTATE] = 'bestand'
                                            OR [GFZSTATE] = 'reservierung'
                                            OR ([GFZSTATE] = 'verkauf' AND DATEDIFF(day, [SALEDATE], GETDATE()) < " + clientSettings.carsOldCaroffersMaxAge.ToString() + @") OR ([GFZSTATE] = 'verkauf' AND [SALEDATE] IS NULL AND DATEDIFF(day, [UPDATETIMESTAMP], GETDATE()) < " + clientSettings.carsOldCaroffersMaxAge.ToString() + @" ) )) ") +
						(!countOnly && deltaExport ? " AND DATEDIFF(minute, [UPDATETIMESTAMP], GETDATE()) < " + clientSettings.carsDeltaExport.ToString() : "");

					break;

			}
			
			// An empty string comes back for unknown types; executing it fails and the caller's
			// catch reports the error.
			return (sql);
		}

		/// <summary>
		/// Maps one offer row to a LantatecCarsDataCaroffer by fixed column index. An unknown type
		/// returns null.
		/// </summary>
		private object prepareLantatecCarsDataRow(string type, OdbcDataReader reader, reportingDelegate report)
		{
			// Stays null for any type other than carOffers, including allCarOffers, which the
			// query builder does accept.
			LantatecCarsDataCaroffer car = null;
			string vehicleNr = "";

			switch (type)
			{
				case "carOffers":

					car = new LantatecCarsDataCaroffer();

					// Column 0 is the empty placeholder and is never read; mapping starts at index
					// 1.
					vehicleNr = getString(reader, 1).Trim();
					car.KommissionsNr = vehicleNr;

					car.StatusIntern = getString(reader, 2).Trim();
					// The two parts are trimmed and joined without a separator, so WDB and 1234567
					// give WDB1234567.
					car.FahrgestellNr = getString(reader, 3).Trim() + getString(reader, 4).Trim();
					// Baujahr receives the full production date as yyyy-MM-dd, not only a year.
					car.Baujahr = getDate(reader, 5).Trim();
					car.HSN = getString(reader, 7).Trim();
					car.TSN = getString(reader, 8).Trim();
					car.Co2Emission = getString(reader, 9).Trim();
					car.ZulGesamtgewicht = getString(reader, 10).Trim();
					car.Nutzlast = getString(reader, 11).Trim();
					car.Motorart = getString(reader, 12).Trim();
					car.Getriebeart = getString(reader, 13).Trim();
					car.AnzahlTueren = getString(reader, 14).Trim();
					car.Angebotspreis = getString(reader, 15).Trim();
					car.VkBasisSteuersatz = getString(reader, 16).Trim();
					car.Marke = getString(reader, 17).Trim();
					car.Modell = getString(reader, 18).Trim();
					car.Hubraum = getString(reader, 19).Trim();
					// Fahrzeugart starts from column 20 and is then overwritten by the checks
					// below in order, so the last match wins: column 21 VORFUEHRWAGEN and column
					// 29 JAHRESWAGEN give Jahreswagen. The checks compare the untrimmed text with
					// exact case.
					car.Fahrzeugart = getString(reader, 20).Trim();
					if (getString(reader, 21) == "VORFUEHRWAGEN") car.Fahrzeugart = "Vorführwagen";
					if (getString(reader, 21) == "Neufahrzeug") car.Fahrzeugart = "Neufahrzeug";
					if (getString(reader, 29) == "VORFUEHRWAGEN") car.Fahrzeugart = "Vorführwagen";
					if (getString(reader, 29) == "JAHRESWAGEN") car.Fahrzeugart = "Jahreswagen";
					// Column 29 only sets Siegel for the value Junge Sterne; a non-empty column 84
					// replaces whatever was set before.
					if (getString(reader, 29) == "Junge Sterne") car.Siegel = "Junge Sterne";
					string siegel = getString(reader, 84).Trim();
					if (siegel.Length > 0)
					{
						car.Siegel = siegel;
					}
					// Through getValue a NULL column becomes "" and a failed read becomes "0".
					car.AnzahlVorbesitzer = getValue(reader, 22).Trim();
					car.Garantiedauer = getValue(reader, 23).Trim();
					// Kilometerstand, KW and PS are not trimmed and keep the text exactly as
					// ToString produces it.
					car.Kilometerstand = getValue(reader, 24);
					car.KW = getValue(reader, 25);
					car.PS = getValue(reader, 26);
					car.Fahrerkabine = getString(reader, 27).Trim();
					car.Erstzulassung = getDate(reader, 28).Trim();
					car.Standort = getString(reader, 30).Trim();
					car.Karosserietyp = getString(reader, 31).Trim();
					car.Fahrzeugunterart = getString(reader, 32).Trim();
					car.Radstand = getValue(reader, 33).Trim();
					car.HU = getDate(reader, 34).Trim();
					car.FahrzeugTyp = getString(reader, 35).Trim();
					car.Bereich = getString(reader, 36).Trim();
					car.AufbauAllgemein = getString(reader, 37).Trim();
					car.AufbauAllgemeinCode = getString(reader, 38).Trim();
					car.Farbbezeichnung = getString(reader, 39).Trim();
					car.Farbcode = getString(reader, 40).Trim();
					// Farbe comes from column 68; the order of these assignments does not matter,
					// only the index each one reads.
					car.Farbe = getString(reader, 68).Trim();
					car.Schadstoffklasse = getString(reader, 41).Trim();
					car.Umweltplakette = getString(reader, 42).Trim();
					car.Laderaumvolumen = getValue(reader, 43).Trim();
					car.Laderaumlaenge = getValue(reader, 44).Trim();
					car.Laderaumbreite = getValue(reader, 45).Trim();
					car.Laderaumhoehe = getValue(reader, 46).Trim();
					car.GarantieKnz = getValue(reader, 47).Trim();
					car.GfgBewertung = getString(reader, 48).Trim();
					car.Verkaufsbereit = getDate(reader, 49).Trim();
					car.Zylinder = getValue(reader, 50).Trim();
					car.Metallic = getValue(reader, 51).Trim();
					car.Interieurfarbe = getString(reader, 52).Trim();
					car.Polsterart = getString(reader, 53).Trim();
					car.Polster = getString(reader, 54).Trim();
					car.Polstercode = getString(reader, 55).Trim();
					car.Leergewicht = getValue(reader, 56).Trim();
					car.Landesversion = getValue(reader, 57).Trim();
					car.FinanzierungMonatsrate = getValue(reader, 58).Trim();
					car.FinanzierungLaufzeit = getValue(reader, 59).Trim();
					car.FinanzierungAnzahlung = getValue(reader, 60).Trim();
					car.FinanzierungEffJahreszins = getValue(reader, 61).Trim();
					car.FinanzierungGesamtbetrag = getValue(reader, 62).Trim();
					car.FinanzierungBank = getValue(reader, 63).Trim();
					car.FinanzierungGesamtkreditbetrag = getValue(reader, 64).Trim();
					car.BallonfinanzierungMonatsrate = getValue(reader, 105).Trim();
					car.BallonfinanzierungLaufzeit = getValue(reader, 106).Trim();
					car.BallonfinanzierungAnzahlung = getValue(reader, 107).Trim();
					car.BallonfinanzierungEffJahreszins = getValue(reader, 108).Trim();
					car.BallonfinanzierungSollzins = getValue(reader, 109).Trim();
					car.BallonfinanzierungGesamtbetrag = getValue(reader, 110).Trim();
					car.BallonfinanzierungBank = getValue(reader, 111).Trim();
					car.BallonfinanzierungGesamtkreditbetrag = getValue(reader, 112).Trim();
					car.BallonfinanzierungSchlussrate = getValue(reader, 113).Trim();
					car.BallonFinanzierungLaufleistung = getValue(reader, 114).Trim();
					car.Headline = getString(reader, 65).Trim();
					car.Verkaufsdatum = getDate(reader, 66).Trim();
					car.Exmietwagen = getValue(reader, 67).Trim();
					car.Energieeffizienzklasse = getString(reader, 69).Trim();
					car.GfgAufbau = getString(reader, 70).Trim();
					car.GfgKunde = getString(reader, 71).Trim();
					car.GfgEinsatzart = getString(reader, 72).Trim();
					car.MobileKategorie = getString(reader, 73).Trim();
					car.MobileBereich = getString(reader, 74).Trim();
					car.Vorschaeden = getValue(reader, 75).Trim();
					car.VseFahrzeugKategorie = getString(reader, 76).Trim();
					car.Fahrzeuglaenge = getValue(reader, 77).Trim();
					car.Fahrzeugbreite = getValue(reader, 78).Trim();
					car.Fahrzeughoehe = getValue(reader, 79).Trim();
					car.Reifen = getString(reader, 80).Trim();
					car.ReifenAnzahl = getString(reader, 81).Trim();
					car.DatECode = getString(reader, 82).Trim();
					car.DatECodeContainer = getString(reader, 83).Trim();
					car.AnzahlGaenge = getValue(reader, 85).Trim();
					car.Hoechstgeschwindigkeit = getValue(reader, 86).Trim();
					car.Klima = getString(reader, 88).Trim();
					car.Anhaengekupplung = getString(reader, 89).Trim();
					car.Tempomat = getString(reader, 90).Trim();
					car.Tagfahrlicht = getString(reader, 91).Trim();
					car.Kurvenlicht = getString(reader, 92).Trim();
					car.Klimazonen = getString(reader, 93).Trim();
					car.Radio = getString(reader, 94).Trim();
					car.AutonomesFahren = getString(reader, 95).Trim();
					car.Schiebetuer = getString(reader, 96).Trim();
					car.Pannendienst = getString(reader, 97).Trim();
					car.AnhaengegewichtGebremst = getString(reader, 98).Trim();
					car.AnhaengegewichtUngebremst = getString(reader, 118).Trim();
					car.AnhaengerkupplungTyp = getString(reader, 99).Trim();
					car.Hintertuer = getString(reader, 100).Trim();
					car.Hochdach = getString(reader, 101).Trim();
					car.Schlafkabine = getString(reader, 102).Trim();
					car.Hydraulik = getString(reader, 103).Trim();
					// getValue renders a true bit as "True", which gives "N"; everything else,
					// including "", "False" or "0" from a failed read, gives "1".
					string diffBesteuerung = getValue(reader, 104).Trim();
					if (diffBesteuerung == "True") { car.KzDiffBesteuerung = "N"; } else { car.KzDiffBesteuerung = "1"; }
					car.KzUnfallfahrzeug = getValue(reader, 115).Trim();
					car.Unfallbeschreibung = getString(reader, 116).Trim();
					car.Hereinnahmedatum = getDate(reader, 117).Trim();
					car.Boersenexport = getValue(reader, 119).Trim();
					car.VSEExport = getValue(reader, 120).Trim();
					car.VerbrauchKombiniert = getValue(reader, 121).Trim();
					car.VerbrauchAusserorts = getValue(reader, 122).Trim();
					car.VerbrauchInnerorts = getValue(reader, 123).Trim();
					car.Stromverbrauch = getValue(reader, 124).Trim();
					car.Lieferdatum = getDate(reader, 125).Trim();
					car.HaendlerpreisNetto = getString(reader, 126).Trim();
					car.HaendlerpreisBrutto = getString(reader, 127).Trim();
					car.Nutzung = getString(reader, 128).Trim();
					car.AnzahlSitze = getString(reader, 129).Trim();
					car.Vorlauf = getValue(reader, 130).Trim();

					// Equipment is parsed only when the column starts with #v2; any other content
					// leaves the car without extras.
					string equipmentData = getString(reader, 6);
					if (equipmentData.StartsWith("#v2"))
					{
						// Dropping the three-character prefix and trimming spaces and double
						// quotes at both ends leaves values separated by ",". For #v2
						// "A1","x","Seat heating","S","y","z","B2","x","Radio" the split gives
						// nine values: A1, x, Seat heating, S, y, z, B2, x, Radio.
						equipmentData = equipmentData.Substring(3);
						equipmentData = equipmentData.Trim(' ', '"');
						string[] values = Regex.Split(equipmentData, "\",\"");

						// j is the 1-based position in the value list and k numbers the extras;
						// values come in groups of six, and the sixth value of each group (j % 6
						// == 0) is ignored.
						int j = 1;
						int k = 1;
						bool hasExtra = false;
						bool lastExtraAdded = false;
						foreach (string value in values)
						{
							// The first value of a group opens a new extra, so later groups never
							// overwrite earlier ones. In the example, j = 1 creates extra 1 with
							// code A1, j = 3 sets its text, j = 4 its kind, j = 5 adds it.
							if (j % 6 == 1)
							{
								extra = new LantatecCarsDataCarofferExtra();
								extra.PosNr = (k++).ToString();
								extra.AusstattungsCode = value;
								hasExtra = true;
								lastExtraAdded = false;
							}
							if (j % 6 == 2)
							{
								// position 2 is skipped
							}
							if (j % 6 == 3)
							{
								extra.Ausstattungstext = value;
							}
							if (j % 6 == 4)
							{
								extra.AusstattungsArt = value;
							}
							// An extra is added only once its group reaches the fifth value; a
							// group cut off earlier is still pending when the loop ends.
							if (j % 6 == 5)
							{
								car.addExtra(extra);
								lastExtraAdded = true;
							}
							j++;
						} // foreach

						// if the last extra has not been added yet
						if (hasExtra && (!lastExtraAdded))
						{
							// In the example, the B2 group stops at j = 9 with text Radio and no
							// kind, so this check adds it as extra 2. A bare #v2 splits into one
							// empty value and yields one extra with an empty code.
							car.addExtra(extra);
						}
						


					}

					// Column 87 is a comma list split on every comma, each piece trimmed and
					// numbered from 1: ABS, ESP gives properties 1 ABS and 2 ESP. An empty or NULL
					// column splits into one empty string, so every car receives at least one
					// property, possibly with empty text.
					string data = getString(reader, 87);
					string[] fields = Regex.Split(data, @",");
					int i = 1;

					foreach (string value in fields)
					{
						property = new LantatecCarsDataCarofferProperty();
						property.PosNr = (i++).ToString();
						property.Text = value.Trim();
						car.addProperty(property);
					}

					break;

			}

			// Returned as object, so the caller has to cast to LantatecCarsDataCaroffer.
			return (car);
		} // prepareLantatecCarsDataRow

		/// <summary>
		/// Builds one XML file of vehicle offers: it sets the save path and header fields,
		/// connects, counts, then reads every offer row, maps it through
		/// prepareLantatecCarsDataRow, adds it to the document and saves it. deltaExport limits the
		/// rows to recently updated offers. Returns xml.fileCount when at least one offer was read
		/// and 0 when none was read or any step threw.
		/// </summary>
		public int fetchLantatecCarsData(string tempPath, reportingDelegate report, bool deltaExport, bool disableTransfer)
		{
			try
			{
				report("Exportiere Daten für LANTATEC cars...", 0);

				OdbcCommand command;
				OdbcDataReader reader;
				int max;
				double stepSize;
				int progress = 0;

				// savePath is assigned through the type, so it applies to every LantatecCarsData
				// instance and has to be set before save() is called.
				LantatecCarsData.savePath = tempPath + "\\semagcars.xml";

				// The header values come from clientSettings, the fixed source name and the
				// version field this class inherits.
				LantatecCarsData xml = new LantatecCarsData();
				xml.kundennr = clientSettings.carsClientId;
				xml.standort = clientSettings.carsLocationId;
				xml.vorsystem = "CustomerOne";
				xml.lantatecCarsVersion = version;
				xml.entriesMax = clientSettings.carsDataMaxEntries;

				connect();
				// 4 percent once connected, 10 when the data query starts, then 21 upward per row
				// step.
				report("Verbindung zu CustomerOne über ODBC hergestellt", 4);

				DateTime lastBookingDate = DateTime.Now;
				DateTime lastUpdateDate = DateTime.Now;
				DateTime lastInsertTime = DateTime.Now;

				//** Load and process Caroffers **/

				// count rows
				command = new OdbcCommand(getLantatecCarsSqlQuery("carOffers", true, deltaExport, null), odbcConnection);
				// This count ignores the delta filter and the WHERE clause of the data query, so
				// max is the size of the whole view.
				reader = command.ExecuteReader();
				reader.Read();
				max = reader.GetInt32(0);
				reader.Close();
				// With 160 rows in the view and 40 offers fetched, stepSize is 2 and reports fire
				// at rows 1, 3, ..., 39: twenty reports, the last at 40 percent, before the final
				// 100.
				stepSize = max / 80.0;

				report("Bestandsfahrzeuge werden abgerufen...", 10);

				// fetch data
				command = new OdbcCommand(getLantatecCarsSqlQuery("carOffers", false, deltaExport, null), odbcConnection);
				// In debug mode the data query's SQL text is reported before it runs.
				if (clientSettings.parent.debug) report(command.CommandText, 10);
				reader = command.ExecuteReader();

				int countCarOffers = 0;
				int countRow = 0;

				while (reader.Read())
				{
					countRow++;
					LantatecCarsDataCaroffer _caroffer = (LantatecCarsDataCaroffer)prepareLantatecCarsDataRow("carOffers", reader, report);
					// Only types other than carOffers yield null, so with this call every row is
					// added.
					if (_caroffer != null)
					{
						xml.addCaroffer(_caroffer);
					}
					// Counts every row read, so it equals countRow here.
					countCarOffers++;
					if (progress * stepSize < countRow)
					{
						progress++;
						report("", progress + 20);
					}
				}
				reader.Close();

				report("Bestandsfahrzeuge gespeichert: " + countCarOffers.ToString(), 100);

				//** Save semagcars.xml **/
				xml.save();
				// save() runs even when no offers were read.
				report("Datei \"semagcars.xml\" gespeichert und in Verzeichnis \"" + tempPath + "\" abgelegt.", 100);

				disconnect();

				// With no offers read the method returns 0 regardless of what save() produced.
				if (countCarOffers > 0)
				{
					return (xml.fileCount);
				}
				return (0);

			}
			catch (Exception ex)
			{
				try
				{
					// Same error reporting as in the CSV export: the full text in debug mode,
					// otherwise message, method and type, always at -1.
					if (clientSettings.parent.debug) report(ex.ToString(), -1);
					else report(ex.Message + " (" + ex.TargetSite?.ToString() + ", " + ex.GetType().ToString() + ")", -1);
					disconnect();
				}
				catch { }
				// 0 signals failure exactly as it signals an empty result, so callers cannot tell
				// the two apart from the return value.
				return (0);
			}

		}

		/*****************************/
	}
}
