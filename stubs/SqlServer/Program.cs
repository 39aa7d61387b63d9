// Stand-in for SQL Server, which can't run here: it listens on 127.0.0.1, speaks TDS 7.4 to
// SqlClient (no encryption, any SQL login) and hands each statement, turned from T-SQL into
// SQLite's dialect, to a SQLite database file, which it creates from the schema file when the
// file doesn't exist yet. A transaction holds the database for its connection until it ends.
// Usage: dotnet SqlServer.dll PORT DATABASE_FILE SCHEMA_FILE (port 0: a free port, printed at start)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class Program
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        private static SqliteConnection _db;
        private static long _lastTransaction;

        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: SqlServer PORT DATABASE_FILE SCHEMA_FILE");
                return 2;
            }
            bool create = !File.Exists(args[1]);
            _db = new SqliteConnection("Data Source=" + args[1]);
            _db.Open();
            // getdate returns the local time as text in DateFormat, whereas SQL Server returns a
            // datetime value.
            _db.CreateFunction("getdate", () => DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture));
            _db.CreateFunction<string, object, object, int?>("datediff", DateDiff);
            if (create)
            {
                using (SqliteCommand schema = _db.CreateCommand())
                {
                    schema.CommandText = Translate(File.ReadAllText(args[2]));
                    schema.ExecuteNonQuery();
                }
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + ((IPEndPoint)listener.LocalEndpoint).Port + " (database " + args[1] + ")");
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client)
        {
            long transaction = 0;
            using (client)
            {
                TdsConnection tds = new TdsConnection(client.GetStream());
                try
                {
                    byte type;
                    byte[] message;
                    while ((message = tds.ReadMessage(out type)) != null)
                    {
                        switch (type)
                        {
                            case TdsConnection.PreLogin: tds.WritePreLoginResponse(); break;
                            // Any login is accepted here. The user name and password in the LOGIN7
                            // message are never read, whereas SQL Server checks them and rejects a
                            // bad login.
                            case TdsConnection.Login7: tds.WriteLoginAck(); break;
                            // The attention is acknowledged at once and nothing is cancelled. SQL
                            // Server first stops the running request.
                            case TdsConnection.Attention: tds.WriteDone(0xFD, 0x20, 0, -1); break;
                            case TdsConnection.SqlBatch:
                                Execute(tds, TdsConnection.ReadBatch(message), new List<TdsParameter>(), false);
                                break;
                            case TdsConnection.Rpc:
                                List<TdsParameter> parameters;
                                try
                                {
                                    parameters = TdsConnection.ReadRpc(message);
                                }
                                catch (Exception e)
                                {
                                    tds.WriteError(50000, e.Message);
                                    tds.WriteDone(0xFD, 0x02, 0, -1);
                                    break;
                                }
                                // The second parameter, the declaration list, is skipped and not
                                // checked against the values, whereas SQL Server validates it.
                                Execute(tds, (string)parameters[0].Value, parameters.Skip(2).ToList(), true);
                                break;
                            case TdsConnection.TransactionManager:
                                int request = BitConverter.ToUInt16(message, BitConverter.ToInt32(message, 0));
                                // Only begin outside a transaction, and commit or rollback inside
                                // one, are handled. A nested begin, save points and other
                                // transaction requests get error 50000 here, while SQL Server
                                // supports them.
                                if (request == TdsConnection.BeginTransaction && transaction == 0)
                                {
                                    Monitor.Enter(_db);
                                    Run("BEGIN");
                                    transaction = Interlocked.Increment(ref _lastTransaction);
                                    tds.WriteTransaction(request, transaction);
                                }
                                else if ((request == TdsConnection.CommitTransaction || request == TdsConnection.RollbackTransaction) && transaction != 0)
                                {
                                    EndTransaction(request == TdsConnection.CommitTransaction ? "COMMIT" : "ROLLBACK");
                                    tds.WriteTransaction(request, transaction);
                                    transaction = 0;
                                }
                                else
                                {
                                    tds.WriteError(50000, "Transaction request " + request + " is not supported here.");
                                    tds.WriteDone(0xFD, 0x02, 0, -1);
                                }
                                break;
                            default:
                                tds.WriteError(50000, "Message type " + type + " is not supported.");
                                tds.WriteDone(0xFD, 0x02, 0, -1);
                                break;
                        }
                        tds.Flush();
                    }
                }
                catch (IOException)
                {
                }
                finally
                {
                    if (transaction != 0) EndTransaction("ROLLBACK");
                }
            }
        }

        private static void Run(string sql)
        {
            using (SqliteCommand cmd = _db.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Commits or rolls back the open transaction and lets other connections at the database.</summary>
        private static void EndTransaction(string sql)
        {
            try
            {
                Run(sql);
            }
            finally
            {
                Monitor.Exit(_db);
            }
        }

        /// <summary>Runs the statement and writes its results, or the error, as SQL Server would.</summary>
        private static void Execute(TdsConnection tds, string sql, List<TdsParameter> parameters, bool rpc)
        {
            int done = rpc ? 0xFF : 0xFD;
            string verb = Regex.Match(sql, @"^\s*(\w+)").Groups[1].Value.ToUpperInvariant();
            int command = verb == "SELECT" ? 0xC1 : verb == "INSERT" ? 0xC3 : verb == "DELETE" ? 0xC4 : verb == "UPDATE" ? 0xC5 : 0;
            try
            {
                lock (_db)
                {
                    using (SqliteCommand cmd = _db.CreateCommand())
                    {
                        cmd.CommandText = Translate(sql);
                        foreach (Match m in Regex.Matches(cmd.CommandText, @"(?<!@)@\w+"))
                        {
                            if (cmd.Parameters.Contains(m.Value)) continue;
                            TdsParameter p = parameters.FirstOrDefault(x => string.Equals(x.Name, m.Value, StringComparison.OrdinalIgnoreCase));
                            if (p == null) throw new InvalidOperationException("Must declare the scalar variable \"" + m.Value + "\".");
                            object value = p.Value is DateTime ? ((DateTime)p.Value).ToString(DateFormat, CultureInfo.InvariantCulture) : p.Value;
                            cmd.Parameters.AddWithValue(m.Value, value);
                        }
                        using (SqliteDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.FieldCount > 0)
                            {
                                List<object[]> rows = new List<object[]>();
                                List<Column> columns = Enumerable.Range(0, reader.FieldCount)
                                    .Select(i => new Column { Name = reader.GetName(i), Kind = ColumnKind.NVarChar }).ToList();
                                bool[] typed = new bool[columns.Count];
                                while (reader.Read())
                                {
                                    object[] row = new object[reader.FieldCount];
                                    reader.GetValues(row);
                                    for (int i = 0; i < columns.Count; i++)
                                        if (!typed[i] && !(row[i] is DBNull))
                                        {
                                            SetKind(columns[i], reader.GetDataTypeName(i));
                                            typed[i] = true;
                                        }
                                    rows.Add(row);
                                }
                                tds.WriteColumns(columns);
                                foreach (object[] row in rows) tds.WriteRow(columns, row);
                                tds.WriteDone(done, 0, command, rows.Count);
                            }
                            else
                            {
                                tds.WriteDone(done, 0, command, reader.RecordsAffected);
                            }
                        }
                    }
                }
            }
            catch (Exception e) when (e is SqliteException || e is InvalidOperationException || e is FormatException)
            {
                // Every SQLite error is sent as number 102 and every other failure as 137,
                // whatever the cause. SQL Server sends the number of the actual error.
                tds.WriteError(e is SqliteException ? 102 : 137, e.Message);
                tds.WriteDone(done, 0x02, command, -1);
            }
            if (rpc)
            {
                // The return status is always 0 here.
                tds.WriteReturnStatus(0);
                tds.WriteDone(0xFE, 0, 0, -1);
            }
        }

        /// <summary>Types a result column from the declared type of its table column, or else from its value.</summary>
        private static void SetKind(Column column, string declared)
        {
            string type = declared.ToUpperInvariant();
            Match scale = Regex.Match(type, @"_\d+_(\d+)$");
            if (type.Contains("INT")) column.Kind = ColumnKind.Int;
            else if (type.StartsWith("DATE")) column.Kind = ColumnKind.DateTime;
            else if (type.StartsWith("DECIMAL") || type.StartsWith("NUMERIC") || type.Contains("MONEY"))
            {
                column.Kind = ColumnKind.Decimal;
                column.Scale = (byte)(scale.Success ? int.Parse(scale.Groups[1].Value) : type.Contains("MONEY") ? 4 : 0);
            }
        }

        /// <summary>Turns the T-SQL that the program and its schema use into SQLite's dialect.</summary>
        public static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"\bint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\b(nvarchar|nchar|varchar|char)\s*\(\s*(\d+|max)\s*\)", "$1 COLLATE NOCASE", RegexOptions.IgnoreCase);
            // SQLite reports a declared type without its "(p,s)", so the scale is kept in the name.
            sql = Regex.Replace(sql, @"\b(decimal|numeric)\s*\(\s*(\d+)\s*,\s*(\d+)\s*\)", "$1_$2_$3", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bN'", "'");
            sql = Regex.Replace(sql, @"\bdatediff\s*\(\s*(\w+)\s*,", "datediff('$1',", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bOFFSET\s+(@?\w+)\s+ROWS\s+FETCH\s+NEXT\s+(@?\w+)\s+ROWS\s+ONLY", "LIMIT $2 OFFSET $1", RegexOptions.IgnoreCase);
            Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s+\(?(\d+)\)?\s", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = "SELECT " + sql.Substring(top.Length).TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[1].Value;
            return sql;
        }

        /// <summary>T-SQL's datediff: the number of unit boundaries crossed from start to end.</summary>
        private static int? DateDiff(string unit, object start, object end)
        {
            if (start == null || end == null) return null;
            DateTime a = DateTime.Parse(start.ToString(), CultureInfo.InvariantCulture);
            DateTime b = DateTime.Parse(end.ToString(), CultureInfo.InvariantCulture);
            switch (unit.ToLowerInvariant())
            {
                case "yy": case "yyyy": case "year": return b.Year - a.Year;
                case "m": case "mm": case "month": return (b.Year - a.Year) * 12 + b.Month - a.Month;
                case "d": case "dd": case "day": return (b.Date - a.Date).Days;
                // Only the year, month and day units work. SQL Server also takes week, hour,
                // minute, second and others, which throw here.
                default: throw new FormatException("datediff: unit " + unit + " is not supported.");
            }
        }
    }
}
