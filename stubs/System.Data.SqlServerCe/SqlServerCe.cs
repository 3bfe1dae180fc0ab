// Stand-in for SQL Server Compact 3.5 (System.Data.SqlServerCe): the engine, connection, command,
// parameters, data reader, result set and exception that the Velviza database layer and Velviza.FRS.Base use.
// The work is handed on to SQLite through Mono.Data.Sqlite; a ".sdf" file here is a SQLite file. Each command's
// SQL Server Compact SQL is first brought into SQLite's form where SQLite lacks it (SqlCeCommand.ToSqlite).
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlTypes;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>Result set kinds; every result set of this stand-in is scrollable and read-only.</summary>
    [Flags]
    public enum ResultSetOptions
    {
        Scrollable = 2
    }

    /// <summary>Error raised by the engine; NativeError carries the SQL Server Compact error number.</summary>
    public class SqlCeException : DbException
    {
        /// <summary>The database file was not found.</summary>
        public const int FileNotFound = 25046;
        /// <summary>The database file already exists.</summary>
        public const int FileAlreadyExists = 25114;
        /// <summary>A duplicate value was put into a unique index.</summary>
        public const int KeyDuplicate = 25016;
        /// <summary>The database file is in use by another process.</summary>
        public const int FileSharing = 25035;
        /// <summary>Other engine error.</summary>
        public const int Other = 25000;

        public SqlCeException(string message, int nativeError, Exception inner)
            : base(message, inner)
        {
            NativeError = nativeError;
        }

        public int NativeError { get; private set; }

        internal static SqlCeException From(SqliteException ex)
        {
            int native = Other;
            if (ex.ErrorCode == SQLiteErrorCode.Constraint)
            {
                native = KeyDuplicate;
            }
            else if (ex.ErrorCode == SQLiteErrorCode.Busy || ex.ErrorCode == SQLiteErrorCode.Locked)
            {
                native = FileSharing;
            }
            return new SqlCeException(ex.Message, native, ex);
        }
    }

    /// <summary>Creates database files.</summary>
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string _path;

        public SqlCeEngine(string connectionString)
        {
            _path = SqlCeConnection.PathOf(connectionString);
        }

        /// <summary>Creates an empty database file; fails when the file exists.</summary>
        public void CreateDatabase()
        {
            if (File.Exists(_path))
            {
                throw new SqlCeException("The database file already exists. [ File name = " + _path + " ]",
                    SqlCeException.FileAlreadyExists, null);
            }
            using (var conn = new SqliteConnection("Data Source=" + _path))
            {
                conn.Open();
                using (var cmd = new SqliteCommand("PRAGMA user_version = 0", conn))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>An open database file.</summary>
    public sealed class SqlCeConnection : IDisposable
    {
        private SqliteConnection _connection;

        public SqlCeConnection(string connectionString)
        {
            DataSource = PathOf(connectionString);
        }

        public string DataSource { get; private set; }

        public ConnectionState State
        {
            get { return _connection == null ? ConnectionState.Closed : _connection.State; }
        }

        internal SqliteConnection Inner
        {
            get { return _connection; }
        }

        internal static string PathOf(string connectionString)
        {
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    return part.Substring(eq + 1).Trim().Trim('"', '\'').Replace('\\', Path.DirectorySeparatorChar);
                }
            }
            throw new ArgumentException("No Data Source in the connection string.");
        }

        /// <summary>Opens the file; a missing file raises native error 25046.</summary>
        public void Open()
        {
            if (!File.Exists(DataSource))
            {
                throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = "
                    + DataSource + " ]", SqlCeException.FileNotFound, null);
            }
            try
            {
                _connection = new SqliteConnection("Data Source=" + DataSource);
                _connection.Open();
                using (var cmd = new SqliteCommand("PRAGMA foreign_keys = ON", _connection))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            catch (SqliteException ex)
            {
                throw SqlCeException.From(ex);
            }
        }

        public void Close()
        {
            if (_connection != null)
            {
                _connection.Close();
                _connection.Dispose();
                _connection = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>The parameters of a command.</summary>
    public sealed class SqlCeParameterCollection
    {
        private readonly SqliteParameterCollection _inner;

        internal SqlCeParameterCollection(SqliteParameterCollection inner)
        {
            _inner = inner;
        }

        /// <summary>Adds a named value; null and the Sql null types become DBNull.</summary>
        public void AddWithValue(string name, object value)
        {
            _inner.AddWithValue(name, ToDbValue(value));
        }

        private static object ToDbValue(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            var nullable = value as INullable;
            if (nullable != null)
            {
                if (nullable.IsNull)
                {
                    return DBNull.Value;
                }
                if (value is SqlDateTime) return ((SqlDateTime)value).Value;
                if (value is SqlDouble) return ((SqlDouble)value).Value;
                if (value is SqlInt32) return ((SqlInt32)value).Value;
                if (value is SqlString) return ((SqlString)value).Value;
                if (value is SqlBoolean) return ((SqlBoolean)value).Value;
            }
            if (value is Enum)
            {
                return Convert.ToInt32(value);
            }
            return value;
        }
    }

    /// <summary>A SQL command on a connection.</summary>
    public sealed class SqlCeCommand : IDisposable
    {
        private readonly SqliteCommand _command;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            _command = new SqliteCommand(ToSqlite(commandText), connection.Inner);
            Parameters = new SqlCeParameterCollection(_command.Parameters);
        }

        /// <summary>
        /// Identity columns become SQLite's autoincrement keys, text columns of a new table compare without case
        /// (as SQL Server Compact's do), and the catalog and the last identity are read from SQLite's own.
        /// </summary>
        private static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s*PRIMARY\s+KEY", "PRIMARY KEY AUTOINCREMENT",
                RegexOptions.IgnoreCase);
            if (sql.TrimStart().StartsWith("CREATE TABLE", StringComparison.OrdinalIgnoreCase))
            {
                sql = Regex.Replace(sql, @"\bNVARCHAR\s*\(\s*\d+\s*\)", "$0 COLLATE NOCASE", RegexOptions.IgnoreCase);
            }
            sql = Regex.Replace(sql, @"\bINFORMATION_SCHEMA\.TABLES\b",
                "(SELECT name AS TABLE_NAME FROM sqlite_master WHERE type = 'table')", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, "@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
        }

        public SqlCeParameterCollection Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            try
            {
                return _command.ExecuteNonQuery();
            }
            catch (SqliteException ex)
            {
                throw SqlCeException.From(ex);
            }
        }

        public object ExecuteScalar()
        {
            try
            {
                return _command.ExecuteScalar();
            }
            catch (SqliteException ex)
            {
                throw SqlCeException.From(ex);
            }
        }

        /// <summary>Runs the query and holds all its rows, so the result set can scroll.</summary>
        public SqlCeResultSet ExecuteResultSet(ResultSetOptions options)
        {
            try
            {
                using (SqliteDataReader reader = _command.ExecuteReader())
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    return new SqlCeResultSet(rows);
                }
            }
            catch (SqliteException ex)
            {
                throw SqlCeException.From(ex);
            }
        }

        public void Dispose()
        {
            _command.Dispose();
        }
    }

    /// <summary>Forward reading of the rows of a query.</summary>
    public class SqlCeDataReader : IDisposable
    {
        protected readonly List<object[]> Rows;
        protected int Position = -1;

        internal SqlCeDataReader(List<object[]> rows)
        {
            Rows = rows;
        }

        public bool Read()
        {
            if (Position < Rows.Count)
            {
                Position++;
            }
            return Position < Rows.Count;
        }

        public object GetValue(int ordinal)
        {
            if (Position < 0 || Position >= Rows.Count)
            {
                throw new InvalidOperationException("No current row.");
            }
            return Rows[Position][ordinal];
        }

        public bool IsDBNull(int ordinal)
        {
            object value = GetValue(ordinal);
            return value == null || value is DBNull;
        }

        public int GetInt32(int ordinal)
        {
            return Convert.ToInt32(GetValue(ordinal));
        }

        public double GetDouble(int ordinal)
        {
            return Convert.ToDouble(GetValue(ordinal));
        }

        public bool GetBoolean(int ordinal)
        {
            return Convert.ToBoolean(GetValue(ordinal));
        }

        public string GetString(int ordinal)
        {
            return Convert.ToString(GetValue(ordinal));
        }

        public DateTime GetDateTime(int ordinal)
        {
            return Convert.ToDateTime(GetValue(ordinal));
        }

        public SqlDateTime GetSqlDateTime(int ordinal)
        {
            return IsDBNull(ordinal) ? SqlDateTime.Null : new SqlDateTime(GetDateTime(ordinal));
        }

        public SqlDouble GetSqlDouble(int ordinal)
        {
            return IsDBNull(ordinal) ? SqlDouble.Null : new SqlDouble(GetDouble(ordinal));
        }

        public void Close()
        {
            Position = Rows.Count;
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>A scrollable result set.</summary>
    public class SqlCeResultSet : SqlCeDataReader
    {
        internal SqlCeResultSet(List<object[]> rows)
            : base(rows)
        {
        }

        /// <summary>Moves to the first row; false when there is none.</summary>
        public bool ReadFirst()
        {
            Position = 0;
            return Rows.Count > 0;
        }
    }
}
