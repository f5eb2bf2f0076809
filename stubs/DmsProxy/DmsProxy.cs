// Stand-in piece for the dealers' DMS databases (IBM i, SQL Anywhere, SQL Server, SAP HANA):
// a TCP proxy between the MariaDB ODBC driver and MariaDB that rewrites, in each query text,
// only the vendor constructs MariaDB cannot parse, so the readers' SQL runs as written.
// Usage: DmsProxy.exe listenPort mariadbHost:port
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace DalneMex.Stubs
{
    public static class DmsProxy
    {
        const byte comQuery = 0x03, comStmtPrepare = 0x16;

        public static void Main(string[] args)
        {
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            string[] target = args[1].Split(':');
            listener.Start();
            Console.WriteLine("DmsProxy on 127.0.0.1:" + args[0] + " -> " + args[1]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                try
                {
                    Stream fromClient = client.GetStream(), toServer = new TcpClient(target[0], int.Parse(target[1])).GetStream();
                    new Thread(() => copy(toServer, fromClient)) { IsBackground = true }.Start();
                    new Thread(() => forwardCommands(fromClient, toServer)) { IsBackground = true }.Start();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    client.Close();
                }
            }
        }

        static void copy(Stream from, Stream to)
        {
            try { from.CopyTo(to); } catch { }
            try { to.Close(); from.Close(); } catch { }
        }

        static bool readFully(Stream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        /// <summary>
        /// Client packets: 3 bytes length, 1 byte sequence, payload. A command starts with
        /// sequence 0; query and prepare commands carry the SQL text after the command byte.
        /// </summary>
        static void forwardCommands(Stream client, Stream server)
        {
            try
            {
                var header = new byte[4];
                while (readFully(client, header))
                {
                    var payload = new byte[header[0] | header[1] << 8 | header[2] << 16];
                    if (!readFully(client, payload)) break;
                    if (header[3] == 0 && payload.Length > 0 && payload.Length < 0xFFFFFF && (payload[0] == comQuery || payload[0] == comStmtPrepare))
                    {
                        string sql = Encoding.UTF8.GetString(payload, 1, payload.Length - 1);
                        byte[] text = Encoding.UTF8.GetBytes(rewrite(sql));
                        byte command = payload[0];
                        payload = new byte[text.Length + 1];
                        payload[0] = command;
                        Array.Copy(text, 0, payload, 1, text.Length);
                    }
                    header[0] = (byte)payload.Length; header[1] = (byte)(payload.Length >> 8); header[2] = (byte)(payload.Length >> 16);
                    server.Write(header, 0, 4);
                    server.Write(payload, 0, payload.Length);
                }
            }
            catch { }
            try { server.Close(); client.Close(); } catch { }
        }

        /// <summary>
        /// The rewrites, each for a construct found by running the readers' queries.
        /// </summary>
        public static string rewrite(string sql)
        {
            // DB2: infix "a concat b" is MariaDB's a || b (PIPES_AS_CONCAT).
            sql = Regex.Replace(sql, @"\bconcat\b(?!\s*\()", "||", RegexOptions.IgnoreCase);
            // DB2: INT(x) and CHAR(x) on numbers are casts.
            sql = replaceCall(sql, "INT", inner => "CAST(" + inner + " AS SIGNED)");
            sql = replaceCall(sql, "CHAR", inner => "CAST(" + inner + " AS CHAR)");
            // COUNT(*) and COUNT(DISTINCT x) are BIGINT in MariaDB, INTEGER where the readers' GetInt32 expects it.
            sql = Regex.Replace(sql, @"\bCOUNT\((\*|DISTINCT [^()]*)\)", "dalnemex.int32(COUNT($1))", RegexOptions.IgnoreCase);
            // SUM of a REAL column is DOUBLE in MariaDB; the readers' GetFloat expects REAL.
            sql = replaceCall(sql, "sum", inner => "CAST(SUM(" + inner + ") AS FLOAT)");
            // T-SQL: [name] quoting, three-part names database.dbo.table (MariaDB: database.table)
            sql = Regex.Replace(sql, @"\[([^\]\r\n]*)\]", "\"$1\"");
            sql = Regex.Replace(sql, "\"([^\"]+)\"\\.\"dbo\"\\.", "\"$1\".");
            // T-SQL: SELECT TOP n ... is ... LIMIT n at the end of that query
            sql = replaceTop(sql);
            // T-SQL: DATEDIFF(unit, a, b), GETDATE(), DATALENGTH(x)
            sql = Regex.Replace(sql, @"\bDATEDIFF\(\s*(day|hour|minute)\s*,", "TIMESTAMPDIFF($1,", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bGETDATE\(\)", "NOW()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bDATALENGTH\(", "LENGTH(", RegexOptions.IgnoreCase);
            // SAP HANA: a schema named by a number, 1.TABLE
            sql = Regex.Replace(sql, @"(?<![\w.""'])(\d+)\.(?=[A-Za-z_])", "\"$1\".");
            return sql;
        }

        static string replaceTop(string sql)
        {
            Match m;
            while ((m = Regex.Match(sql, @"\bTOP\s+(\d+)\s+", RegexOptions.IgnoreCase)).Success)
            {
                int depth = 0, end = m.Index + m.Length;
                for (; end < sql.Length; end++)
                {
                    if (sql[end] == '(') depth++;
                    else if (sql[end] == ')' && --depth < 0) break;
                }
                sql = sql.Substring(0, m.Index) + sql.Substring(m.Index + m.Length, end - m.Index - m.Length) + " LIMIT " + m.Groups[1].Value + sql.Substring(end);
            }
            return sql;
        }

        /// <summary>
        /// Replaces name(...) with the balanced argument text handed to replacement; a name
        /// that is part of a longer word, or follows "AS " (a cast type), is left alone.
        /// </summary>
        static string replaceCall(string sql, string name, Func<string, string> replacement)
        {
            var result = new StringBuilder();
            int pos = 0;
            foreach (Match m in Regex.Matches(sql, @"(?<![\w.])(?<!\bAS\s+)" + name + @"\s*\(", RegexOptions.IgnoreCase))
            {
                if (m.Index < pos) continue;
                int depth = 1, i = m.Index + m.Length;
                for (; i < sql.Length && depth > 0; i++)
                {
                    if (sql[i] == '(') depth++;
                    else if (sql[i] == ')') depth--;
                }
                if (depth > 0) break;
                string inner = sql.Substring(m.Index + m.Length, i - 1 - (m.Index + m.Length));
                result.Append(sql, pos, m.Index - pos).Append(replacement(replaceCall(inner, name, replacement)));
                pos = i;
            }
            return result.Append(sql, pos, sql.Length - pos).ToString();
        }
    }
}
