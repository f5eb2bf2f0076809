/*
 * Lists the machine's ODBC data source names with their driver descriptions by calling the ODBC
 * driver manager in odbc32.dll directly. GetAllDataSourceNames allocates an environment handle,
 * declares ODBC 3 behaviour on it, walks the user and system DSNs one call at a time, and frees
 * the handle at the end. The result is a SortedList keyed by DSN name.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

namespace DalneMex.Connect.Dmsxml
{
    /// <summary>
    /// The ODBC data sources of this machine (user and system DSNs), through the driver
    /// manager's SQLDataSources.
    /// </summary>
    public class OdbcDataSourceManager
    {
        /// <summary>
        /// Standard ODBC API values for the environment handle type, the version attribute and the
        /// two fetch directions of SQLDataSources.
        /// </summary>
        private const short SQL_HANDLE_ENV = 1;
        private const int SQL_ATTR_ODBC_VERSION = 200;
        private const short SQL_FETCH_NEXT = 1;
        private const short SQL_FETCH_FIRST = 2;

        [DllImport("odbc32.dll")]
        private static extern short SQLAllocHandle(short handleType, IntPtr inputHandle, out IntPtr outputHandle);

        [DllImport("odbc32.dll")]
        private static extern short SQLSetEnvAttr(IntPtr environmentHandle, int attribute, IntPtr value, int stringLength);

        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        private static extern short SQLDataSources(IntPtr environmentHandle, short direction, StringBuilder serverName, short bufferLength1,
            out short nameLength1, StringBuilder description, short bufferLength2, out short nameLength2);

        [DllImport("odbc32.dll")]
        private static extern short SQLFreeHandle(short handleType, IntPtr handle);

        /// <summary>
        /// Keyed by DSN name, the value is the driver's description.
        /// </summary>
        public SortedList GetAllDataSourceNames()
        {
            // When no environment handle is obtained, the caller gets this empty list rather than
            // an exception.
            SortedList names = new SortedList();
            IntPtr environment;
            if (SQLAllocHandle(SQL_HANDLE_ENV, IntPtr.Zero, out environment) > 1)
            {
                return names;
            }
            // Declares ODBC 3 behaviour on the new environment; the version is an integer
            // attribute, so it is passed as the pointer value and the string length is ignored.
            SQLSetEnvAttr(environment, SQL_ATTR_ODBC_VERSION, (IntPtr)3, 0);
            // Both buffers hold 256 characters, and their capacity is passed as the buffer length;
            // the driver manager truncates longer names or descriptions to fit.
            StringBuilder name = new StringBuilder(256);
            StringBuilder description = new StringBuilder(256);
            short nameLength, descriptionLength;
            // The first call starts from the beginning of the list with SQL_FETCH_FIRST; each
            // later call uses SQL_FETCH_NEXT to continue from where the previous call stopped.
            short direction = SQL_FETCH_FIRST;
            // 0 and 1 are success (with info); 100 is no more data
            while (SQLDataSources(environment, direction, name, (short)name.Capacity, out nameLength, description, (short)description.Capacity, out descriptionLength) <= 1)
            {
                // The indexer overwrites rather than throws, so a name that is returned twice
                // keeps only its last description.
                names[name.ToString()] = description.ToString();
                direction = SQL_FETCH_NEXT;
            }
            // The handle is freed only after the loop has stopped, once the driver manager has
            // returned a code other than success.
            SQLFreeHandle(SQL_HANDLE_ENV, environment);
            return names;
        }
    }
}
