using System;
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

		public static DateTime UnixTimeStampToDateTime(double unixTimeStamp)
		{
			// Unix timestamp is seconds past epoch
			System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			dtDateTime = dtDateTime.AddSeconds(unixTimeStamp).ToLocalTime();
			return dtDateTime;
		}


		// dms-specific functions
		protected abstract void init();
	}
}
