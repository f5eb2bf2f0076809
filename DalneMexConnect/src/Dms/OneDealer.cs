/*
 * Exports customer, vehicle and vehicle-order data from an ODBC source into semicolon-separated
 * files in a given folder, reporting progress through a callback. fetchLantatecSeedsData opens one
 * connection, then for each data kind enabled in clientSettings runs a count query followed by a
 * data query, both built by getLantatecSeedsSqlQuery, and writes one line per result row via
 * prepareLantatecSeedsDataRow. The count drives the progress percentage from 20 to 100. Connection
 * handling and clientSettings come from the Abstract base class.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Text.RegularExpressions;

namespace DalneMex.Connect.Dms
{
	public class OneDealer : Abstract
	{
		/// <summary>
		/// Runs from the base constructor before any constructor body of this class, so
		/// clientSettings is not yet assigned here.
		/// </summary>
		protected override void init()
		{
			dmsType = "OneDealer";
		}
		protected LantatecCarsDataCarofferExtra extra = null;
		protected LantatecCarsDataCarofferProperty property = null;


		// constructors:
		// ==========================================================================
		public OneDealer()
		{ }
		/// <summary>
		/// The parameterless constructor leaves clientSettings null, so it must be assigned before
		/// calling any method that reads settings.
		/// </summary>
		public OneDealer(SettingsClient client)
		{
			clientSettings = client;
		}


		// =============================================
		//   Static variables or functions:
		// =============================================

		// static function to test the connection only with the supplied input as parameters
		public static bool staticTestConnection(string dsn, string username, string password)
		{
			SettingsClient ownClientSettings = new SettingsClient();
			ownClientSettings.odbcDataSource = dsn;
			ownClientSettings.odbcUsername = username;
			ownClientSettings.odbcPassword = password;
			Care d = new Care(ownClientSettings);
			return d.testConnection();
		}


		// functions
		#region Helper functions
		private string getString(OdbcDataReader reader, int index)
		{
			try
			{
				return reader.GetString(index);
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Unlike getString, a failed read yields "0", so numeric columns fall back to zero text.
		/// </summary>
		private string getValue(OdbcDataReader reader, int index)
		{
			try
			{
				return reader.GetValue(index).ToString();
			}
			catch
			{
				return "0";
			}
		}

		/// <summary>
		/// Dates come out as yyyy-MM-dd; a value of 1901-01-01 and any read failure both give an
		/// empty string.
		/// </summary>
		private string getDate(OdbcDataReader reader, int index)
		{
			try
			{
				string result = reader.GetDate(index).ToString("yyyy-MM-dd");
				if (result == "1901-01-01")
				{
					result = ""; // no data
				}
				return result;
			}
			catch
			{
				return "";
			}
		}
		#endregion

		#region SEEDS file-based functions
		public delegate void reportingDelegate(string message, int percentage); // for reporting back decentral results to UI thread
		/// <summary>
		/// Returns SQL text for "customers" or "cars"; with countOnly the same FROM and WHERE are
		/// kept and only the select list becomes a count, so the count matches the number of rows
		/// the full query returns. Any other type leaves the text empty.
		/// </summary>
		public string getLantatecSeedsSqlQuery(string type, bool countOnly, DateTime? jobDateLb, reportingDelegate report)
		{
			string sqlSelect = "";
			// The company setting is spliced into the SQL as a schema name, so everything except
			// word characters, $ and # is stripped, e.g. "MY-CO.DB" becomes "MYCODB"; a null
			// setting becomes an empty string.
			string db = Regex.Replace(clientSettings.seedsCompany ?? "", @"[^\w$#]", "");
			switch (type)
			{
				case "customers":
					// The two row_number CTEs keep one contact per DMSID_CONTACTBP (lowest ROW
					// first) and one customer per CustomerID (highest PostCode first); the later
					// filters on row_num = 1 apply that choice.
					sqlSelect = @"with
                              contacts as
                                (select *, row_number() over (partition by DMSID_CONTACTBP order by ROW ASC) as row_num from " + db + @".IDMS_CRM_CONTACTVIEW),
                              customers as
                                (select *, row_number() over (partition by ""CustomerID"" order by ""PostCode"" DESC) as row_num from " + db + @".IDMS_CRM_CUSTOMERVIEW)
                              select ";
					if (countOnly)
					{
						sqlSelect += "count(*) ";
					}
					else
					{
						sqlSelect += @"cust.""CustomerID"",
                                    cust.""CustomerType"",
                                    cust.""Gender"",
                                    cust.""Salutation"",
                                    cust.""AcademicTitle"",
                                    cust.""FirstName"",
                                    cust.""LastName"",
                                    cust.""CompanyName1"",
                                    cust.""CompanyName2"",
                                    cust.""AddressType"",
                                    cust.""Street"",
                                    cust.""HouseNo"",
                                    cust.""PostCode"",
                                    cust.""City"",
                                    cust.""Country"",
                                    cust.""Email2"",
                                    cust.""CustomerCompanyID"",
                                    con.DMSID_CONTACTBP,
                                    con.DIM_COMPANY,
                                    con.DIM_BRANCH,
                                    con.DIM_LOCATION,
                                    con.CUSTOMERTYPE as contactCustomerType,
                                    con.GENDER as contactGender,
                                    con.TITLE as contactTitle,
                                    con.ACADEMICTITLE as contactAcademictitle,
                                    con.ACADEMICTITLE2 as contactAcademictitle2,
                                    con.TITLEOFNOBILITY as contactTitleofnobility,
                                    con.FIRSTNAME as contactFirstname,
                                    con.LASTNAME as contactLastname,
                                    con.SALUTATION as contactSalutation,
                                    con.LETTERSALUTATION as contactLettersalutation,
                                    con.LANGUAGE,
                                    con.DATEOFBIRTH,
                                    con.BUSINESSSEGMENT1,
                                    con.ADDRESSTYPE as contactAddressType,
                                    con.STREET as contactStreet,
                                    con.HOUSENO as contactHouseno,
                                    con.POSTACODE as contactPostcode,
                                    con.PROVINCE as contactProvince,
                                    con.ADDRESSCREATTIONDATE,
                                    con.ADDRESSCHANGEDATE,
                                    con.COUNTRY as contactCountry,
                                    con.CONTACTCREATEDATE,
                                    con.PHONE1,
                                    con.PHONE2,
                                    con.PHONE3,
                                    dse.""U_CntctName"" as dseContactName,
                                    dse.""Code"" as dseId,
                                    dse.""CreateDate"" as dseCreateDate,
                                    dse.""UpdateDate"" as dseUpdateDate,
                                    dse.""U_PhoneChannelState"" as dsePhoneChannel,
                                    dse.""U_PostChannelState"" as dsePostChannel,
                                    dse.""U_EmailChannelState"" as dseEmailChannel,
                                    dse.""U_SMSChannelState"" as dseSmsChannel,
                                    dse.""U_EcoSystemState"" as dseEcoSystem,
                                    dse.""U_PostChannelEcoState"" as dseEcoSystemPost,
                                    dse.""U_EcoSystemRevokeState"" as dseEcoSystemRevoke ";
					}
					// Contacts are joined by company ID and the privacy statement by customer
					// code, restricted to its LineId 1; left joins keep customers that have
					// neither.
					sqlSelect += @"from customers cust
                               left join contacts con on con.CUSTOMERCOMPANYID = cust.""CustomerCompanyID"" and con.row_num = 1
                               left join " + db + @".IDMS_DATAPRIV_STMT_VIEW as dse on cust.""CustomerID"" = dse.""Code"" and dse.""LineId"" = 1
                               where cust.row_num = 1";
					break;


				case "cars":
					sqlSelect = "select ";
					if (countOnly)
					{
						sqlSelect += "COUNT(*) ";
					}
					else
					{
						sqlSelect += @"f.VEHCODE,
                                    f.CONTACTCODE,
                                    f.VIN,
                                    f.CLASS,
                                    f.TYPE,
                                    f.BAUMUSTER,
                                    f.POWER,
                                    f.FUEL,
                                    f.FIRSTREGISTRATIONDATE,
                                    f.LASTSERVICEDATE,
                                    f.NEXTEMISSIONSCHECKDATE,
                                    f.VEHICLESTATUS,
                                    f.CREATIONDATE,
                                    f.CHANGEDATE,
                                    f.BODY,
                                    v.""ManufacturerCode"",
                                    v.""ModelCode"",
                                    v.""ModelClass"",
                                    v.""BodyStyle"",
                                    v.""PowerPS"",
                                    v.""PowerKW"",
                                    v.""FuelType"",
                                    v.""Location"",
                                    v.""FirstRegistrationDate"" as FirstRegistrationDate2,
                                    v.""LastOdometer"",
                                    v.""GERListPrice"",
                                    v.""LicenseNumber"",
                                    v.""NextTechnicalInspectionDate"",
                                    v.""KBAKey"",
                                    v.""CreatedOn"",
                                    v.""LastUpdatedOn"" ";
					}
					// Every vehicle row is kept; vehicle details are joined by matching VEHCODE to
					// Code and stay empty when absent.
					sqlSelect += @"from " + db + @".IDMS_CRM_VEHICLEVIEW as f
                              left join " + db + @".IDMS_DADG_VEHICLEVIEW as v on f.VEHCODE = v.""Code""";
					break;


				default:
					// type needs to be supported in this function, error
					break;
			}

			// In debug mode the generated SQL is sent to the caller with progress 0 before it is
			// run.
			if (clientSettings.parent.debug)
			{
				report(sqlSelect, 0);
			}
			return sqlSelect;
		}
		/// <summary>
		/// Turns the current reader row into one output line: byte arrays become unquoted hex
		/// without separators, everything else is trimmed, quoted with inner quotes doubled, and
		/// each field ends with ';'. Example: bytes 0A FF give 0AFF; and text ab"c gives "ab""c";.
		/// </summary>
		private string prepareLantatecSeedsDataRow(string type, OdbcDataReader reader, reportingDelegate report)
		{
			string row = "";
			// GetValues fills at most as many columns as the array holds, so only the first 200
			// columns of a row are written.
			object[] values = new object[200]; ;
			int cols = reader.GetValues(values); // get all column values in an object array at once

			for (int i = 0; i < cols; ++i)
			{
				if (values[i] is byte[])
				{
					row += BitConverter.ToString((byte[])values[i]).Replace("-", "") + ";";
				}
				else
				{
					row += "\"" + values[i].ToString().Replace("\"", "\"\"").Trim() + "\";";
				}
			}
			return row;
		}
		/// <summary>
		/// Get entire Lantatec data to local SEEDS info files
		/// </summary>
		/// <returns>True if there is a list</returns>
		public bool fetchLantatecSeedsData(string tempPath, reportingDelegate report)
		{
			try
			{
				int customerCounter = 0, carCounter = 0, voCounter = 0;

				// Fixed file names; each is overwritten in tempPath, joined with a backslash, on
				// every run.
				string customerFile = "Kunden.csv";
				string carFile = "Fahrzeuge.csv";
				string vehicleorderFile = "Fahrzeugkaeufe.csv";

				// One connection serves all sections and is closed either at the end or in the
				// catch block.
				connect();
				report("Verbindung zu OneDealer über ODBC hergestellt", 0);

				DataTable schemaTable;
				string columnList;

				// ==============================================================
				//  Fetch customers
				// ==============================================================
				if (clientSettings.seedsTransferCustomers)
				{
					report("Exportiere Kundendaten für SEEDS...", 0);
					// The finally block closes the file even if a query fails, after which the
					// exception continues to the outer catch.
					StreamWriter infoFile = new StreamWriter(tempPath + "\\" + customerFile, false);
					try
					{
						// The count query runs first only to scale progress; its single value is
						// read from the first column.
						OdbcCommand command = new OdbcCommand(getLantatecSeedsSqlQuery("customers", true, null, report), odbcConnection);
						OdbcDataReader reader = command.ExecuteReader();
						reader.Read();
						int lcount = reader.GetInt32(0);
						reader.Close();
						double interval;
						// Progress 0–20 is spent before rows are fetched, so each remaining
						// percent equals lcount/80 rows. With 400 rows the interval is 5: row 1
						// reports 21, row 6 reports 22, and row 396 reaches 100.
						interval = lcount / 80.0; // 20 - 100% of progress is left

						report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt", 20);

						command = new OdbcCommand(getLantatecSeedsSqlQuery("customers", false, null, report), odbcConnection);
						reader = command.ExecuteReader();
						// The header line lists the result column names, each followed by ';',
						// without the quoting used for data rows.
						schemaTable = reader.GetSchemaTable();
						columnList = "";
						foreach (DataRow dRow in schemaTable.Rows)
						{
							columnList += "" + dRow.Field<string>("ColumnName") + ";";
						}
						infoFile.WriteLine(columnList);

						string row;
						int steps = 0;
						int counter = 0;
						while (reader.Read())
						{
							counter++;
							row = prepareLantatecSeedsDataRow("customers", reader, report);
							infoFile.WriteLine(row);
							customerCounter++;
							// Advances at most one percent per row, whenever the rows read so far
							// exceed steps times the interval.
							if (steps * interval < counter)
							{
								steps++;
								report("", steps + 20);
							}
						}
						reader.Close();
					}
					finally
					{
						infoFile.Close();
					}

					report("Daten gespeichert: " + customerCounter.ToString() + " in " + customerFile, 100);
				}

				// ==============================================================
				//  Fetch cars
				// ==============================================================
				if (clientSettings.seedsTransferCars)
				{
					report("Exportiere Fahrzeugdaten für SEEDS...", 0);
					StreamWriter infoFile = new StreamWriter(tempPath + "\\" + carFile, false);
					try
					{
						OdbcCommand command = new OdbcCommand(getLantatecSeedsSqlQuery("cars", true, null, report), odbcConnection);
						OdbcDataReader reader = command.ExecuteReader();
						reader.Read();
						int lcount = reader.GetInt32(0);
						reader.Close();
						double interval;
						interval = lcount / 80.0; // 20 - 100% of progress is left

						report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt", 20);

						command = new OdbcCommand(getLantatecSeedsSqlQuery("cars", false, null, report), odbcConnection);
						reader = command.ExecuteReader();
						schemaTable = reader.GetSchemaTable();
						columnList = "";
						foreach (DataRow dRow in schemaTable.Rows)
						{
							columnList += "" + dRow.Field<string>("ColumnName") + ";";
						}
						infoFile.WriteLine(columnList);

						string row;
						int steps = 0;
						int counter = 0;
						while (reader.Read())
						{
							counter++;
							row = prepareLantatecSeedsDataRow("cars", reader, report);
							infoFile.WriteLine(row);
							carCounter++;
							if (steps * interval < counter)
							{
								steps++;
								report("", steps + 20);
							}
						}
						reader.Close();
					}
					finally
					{
						infoFile.Close();
					}

					report("Daten gespeichert: " + carCounter.ToString() + " in " + carFile, 100);
				}

				// ==============================================================
				//  Fetch vehicle orders
				// ==============================================================
				if (clientSettings.seedsTransferVehicleorders)
				{
					report("Exportiere Fahrzeugkäufe für SEEDS...", 0);
					StreamWriter infoFile = new StreamWriter(tempPath + "\\" + vehicleorderFile, false);
					try
					{
						// This section uses the query type "vehicleorders".
						OdbcCommand command = new OdbcCommand(getLantatecSeedsSqlQuery("vehicleorders", true, null, report), odbcConnection);
						OdbcDataReader reader = command.ExecuteReader();
						reader.Read();
						int lcount = reader.GetInt32(0);
						reader.Close();
						double interval;
						interval = lcount / 80.0; // 20 - 100% of progress is left

						report("Daten werden abgerufen und in Verzeichnis \"" + tempPath + "\" abgelegt", 20);

						command = new OdbcCommand(getLantatecSeedsSqlQuery("vehicleorders", false, null, report), odbcConnection);
						reader = command.ExecuteReader();
						schemaTable = reader.GetSchemaTable();
						columnList = "";
						foreach (DataRow dRow in schemaTable.Rows)
						{
							columnList += "" + dRow.Field<string>("ColumnName") + ";";
						}
						infoFile.WriteLine(columnList);

						string row;
						int steps = 0;
						int counter = 0;
						while (reader.Read())
						{
							counter++;
							row = prepareLantatecSeedsDataRow("vehicleorders", reader, report);
							infoFile.WriteLine(row);
							voCounter++;
							if (steps * interval < counter)
							{
								steps++;
								report("", steps + 20);
							}
						}
						reader.Close();
					}
					finally
					{
						infoFile.Close();
					}

					report("Daten gespeichert: " + voCounter.ToString() + " in " + vehicleorderFile, 100);
				}

				disconnect();

				// A section that is disabled contributes zero to this total.
				if ((customerCounter + carCounter + voCounter) > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception e)
			{
				// disconnect is wrapped so a failure while reporting or closing is swallowed and
				// false is still returned.
				try
				{
					// Debug mode reports the full exception text; otherwise only the message,
					// failing method and exception type.
					if (clientSettings.parent.debug)
						report(e.ToString(), -1);
					else
						report(e.Message + " (" + e.TargetSite?.ToString() + ", " + e.GetType().ToString() + ")", -1);
					disconnect();
				}
				catch {}
				return false;
			}
		}
		#endregion
	}
}
