/*
 * Shared base for data sources reached over ODBC: it holds the client settings, builds the
 * connection string, opens and closes the connection and tracks a connection status for display.
 * The constructor calls the abstract init so each subclass can set its own fields. It also offers
 * tolerant reader helpers, date parsing from several text formats and preparation of inventory
 * rows with flags derived from a date window taken from the settings.
 */
using System;
using System.Collections;
using System.Data.Odbc;

namespace DalneMex.Connect.Dms
{
	public abstract class Abstract
	{
		public string version = "1.4.2.3";
		public SettingsClient clientSettings;
		public string dmsType = "";
		public enum connectionStatusType
		{
			connecting,
			success,
			failure,
		}
		public connectionStatusType connectionStatus = connectionStatusType.connecting;
		public string connectionStatusErrorMessage = "";
		/// <summary>
		/// Status text for the UI; a failure appends the stored error message, and the trailing
		/// return only covers values outside the enum.
		/// </summary>
		public string connectionStatusString
		{
			get
			{
				switch (connectionStatus)
				{
					case connectionStatusType.connecting:
						return "bitte warten";
					case connectionStatusType.success:
						return "hergestellt";
					case connectionStatusType.failure:
						return "Fehler: " + connectionStatusErrorMessage;
				}
				return "bitte warten";
			}
		}
		public object serviceObject;
		protected OdbcConnection odbcConnection;
		/// <summary>
		/// Return correct ODBC connection string
		/// </summary>
		protected string odbcConnectionString
		{
			get
			{
				OdbcConnectionStringBuilder cs = new OdbcConnectionStringBuilder();
				if (clientSettings.odbcDataSource == null)
				{
					return null;
				}
				cs.Dsn = clientSettings.odbcDataSource;
				if (clientSettings.odbcUsername != null)
				{
					cs.Add("Uid", clientSettings.odbcUsername);
				}
				if (clientSettings.odbcPassword != null)
				{
					cs.Add("Pwd", clientSettings.odbcPassword);
				}

				return cs.ToString();
			}
		}


		// constructor
		// ==========================================================================
		public Abstract()
		{
			init();
		}


		// =============================================
		//   Helper functions:
		// =============================================

		/// <summary>
		/// connect to ODBC DMS
		/// </summary>
		public void connect()
		{
			odbcConnection = new OdbcConnection();
			odbcConnection.ConnectionString = odbcConnectionString;
			odbcConnection.Open();
		}

		/// <summary>
		/// disconnect from ODBC
		/// </summary>
		public void disconnect()
		{
			odbcConnection.Close();
		}

		/// <summary>
		/// Open connection and check for valid settings
		/// </summary>
		/// <returns></returns>
		public bool testConnection()
		{
			try
			{
				connect();
				disconnect();
				connectionStatus = connectionStatusType.success;
				return true;
			}
			catch (Exception e)
			{
				connectionStatusErrorMessage = e.Message;
				connectionStatus = connectionStatusType.failure;
				return false;
			}
		}

		/// <summary>
		/// Both window bounds are recomputed from the current time on each read: with
		/// partsLowerDateDays 365 and partsUpperDateDays 30 the window runs from a year ago to 30
		/// days ago.
		/// </summary>
		protected DateTime lowerDate
		{
			get
			{
				return DateTime.Now.AddDays(- clientSettings.partsLowerDateDays);
			}
		}

		protected DateTime upperDate
		{
			get
			{
				return DateTime.Now.AddDays(- clientSettings.partsUpperDateDays);
			}
		}

		/**
		 * create nullable DateTime from a string in the yyMMdd format
		 */
		protected DateTime? createDate(string date)
		{
			if(date.Length < 6)
			{
				return null;
			}

			try
			{
				if(date.Length == 10) // assume yyyy-mm-dd or dd-mm-yyyy
				{
					int year = 0;
					int month = 0;
					int day = 0;
					int.TryParse(date.Substring(6, 4), out year);
					int.TryParse(date.Substring(3, 2), out month);
					int.TryParse(date.Substring(0, 2), out day);
					return new DateTime(year, month, day);
				}
				
				if(int.Parse(date) < 1000000) // 6 digit -> yeardate 19xx till 20xx
				{
					return new DateTime(int.Parse(date.Substring(0, 2)) + 1900, int.Parse(date.Substring(2, 2)),
						int.Parse(date.Substring(4, 2)));
				}
				return new DateTime(int.Parse(date.Substring(1, 2)) + 2000, int.Parse(date.Substring(3, 2)),
					int.Parse(date.Substring(5, 2)));
			}
			catch
			{
				return null;
			}
		}

		/**
		 * safely extract a string value from an OdbcDataReader object
		 */
		protected string getString(OdbcDataReader reader, int index)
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


		/**
		 * safely extract a float value from an OdbcDataReader object
		 */
		protected float getFloat(OdbcDataReader reader, int index)
		{
			try
			{
				return reader.GetFloat(index);
			}
			catch
			{
				return 0.0f;
			}
		}

		/**
		 * double single quotes of a value used inside an sql string literal
		 */
		protected static string escapeSql(string value)
		{
			// Doubles apostrophes, e.g. O'Brien becomes O''Brien; null passes through.
			return value == null ? null : value.Replace("'", "''");
		}

		/**
		 * apply some preparations to a result row of the database
		 * for sending this data to lantatec parts 
		 */
		protected IDictionary prepareInventoryDataRow(OdbcDataReader reader)
		{
			DateTime? inDate = null;
			DateTime? outDate = null;
			IDictionary param = new Hashtable();

			param.Add("akt", false);
			param.Add("ueber", false);
			param.Add("schrott", false);

			string row = (getString(reader, 0)).Replace(";", "").Trim() + ";" + (getString(reader, 1)).Replace(";", "").Trim() + ";" + getFloat(reader, 2) + ";";

			string inDateStr = getString(reader, 3);
			inDate = createDate(inDateStr);
			if(inDate != null)
			{
				row += inDate.Value.Day + "." + inDate.Value.Month + "." + inDate.Value.Year;
			}
			row += ";";

			string outDateStr = getString(reader, 4);
			outDate = createDate(outDateStr);
			if(outDate != null)
			{
				row += outDate.Value.Day + "." + outDate.Value.Month + "." + outDate.Value.Year;
			}

			if ((inDate == null || inDate.Value.CompareTo(lowerDate) < 0) && (outDate == null || outDate.Value.CompareTo(lowerDate) < 0))
			{
				param["schrott"] = true;
			}
			else
			{
				param["schrott"] = false;
			}

			if ((inDate != null && inDate.Value.CompareTo(upperDate) > 0) || (outDate != null && outDate.Value.CompareTo(upperDate) > 0))
			{
				param["akt"] = true;
			}
			else
			{
				param["akt"] = false;
			}

			if (clientSettings.partsSelectionDateBasis == "issued")
			{
				// For "issued", ueber needs both dates with outDate inside the window and inDate
				// not after upperDate, or no outDate and inDate inside the window; any other basis
				// value leaves ueber false.
				if (!(outDate == null || inDate == null || outDate.Value.CompareTo(lowerDate) < 0 || outDate.Value.CompareTo(upperDate) > 0
					|| inDate.Value.CompareTo(upperDate) > 0) || (outDate == null && inDate != null && inDate.Value.CompareTo(lowerDate) >= 0 &&
					inDate.Value.CompareTo(upperDate) <= 0))
				{
					param["ueber"] = true;
				}
				else
				{
					param["ueber"] = false;
				}
			}
			else if (clientSettings.partsSelectionDateBasis == "received")
			{
				if (inDate != null && inDate.Value.CompareTo(lowerDate) >= 0 && inDate.Value.CompareTo(upperDate) <= 0)
				{
					param["ueber"] = true;
				}
				else
				{
					param["ueber"] = false;
				}
			}



			param.Add("row", row);
			return param;
		}

		public static DateTime UnixTimeStampToDateTime(double unixTimeStamp)
		{
			// Unix timestamp is seconds past epoch
			System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			// The epoch value has unspecified kind, which ToLocalTime treats as UTC, so 86400
			// gives midnight of 2 January 1970 UTC expressed in local time.
			dtDateTime = dtDateTime.AddSeconds(unixTimeStamp).ToLocalTime();
			return dtDateTime;
		}


		// dms-specific functions
		protected abstract void init();
	}
}
