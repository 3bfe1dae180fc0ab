/*
 * Wraps one SQL Server Compact connection at a time. Create builds a file with SqlCeEngine,
 * connects to it, runs the caller's table statements and stamps a DatabaseVersion row. Connect
 * opens an existing file and sets IsOlderDatabase from that stamp. Execute, Insert, Scalar, Query,
 * List and Single all go through Command, which needs an open connection and binds values by
 * position. Each of them turns a SqlCeException into a DatabaseException through Translate.
 * Connection and DatabasePath are the shared state: Disconnect clears both but leaves
 * IsOlderDatabase as it was.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using Velviza.Frs.Database.Exceptions;

namespace Velviza.Frs.Database
{
    /// <summary>
    /// One connected database file: creating it with its schema, connecting, running SQL with
    /// parameters, and turning engine errors into the layer's exceptions.
    /// </summary>
    internal sealed class SqlCeStore
    {
        /// <summary>
        /// Schema version written into new files; a file with a lower one is older.
        /// </summary>
        internal const int CurrentVersion = 1;

        /// <summary>
        /// Null while no file is open; IsConnected is just this null check, and Command refuses to
        /// run without a connection.
        /// </summary>
        internal SqlCeConnection Connection { get; private set; }

        internal string DatabasePath { get; private set; }

        internal bool IsConnected
        {
            get { return Connection != null; }
        }

        /// <summary>
        /// Creates the file (and its folder) with the given tables and the version stamp, and leaves it connected.
        /// </summary>
        internal void Create(string path, string[] tables)
        {
            CheckName(path);
            // The existence test comes before the engine runs, so an existing file is reported and
            // never replaced.
            if (File.Exists(path))
            {
                throw new DatabaseFileAlreadyExistsException("The database file already exists: " + path);
            }
            try
            {
                // Backslashes become the platform separator before the folder is taken. A bare
                // file name gives an empty folder, so nothing is created for it.
                string directory = Path.GetDirectoryName(path.Replace('\\', Path.DirectorySeparatorChar));
                if (!string.IsNullOrEmpty(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                using (var engine = new SqlCeEngine("Data Source=" + path))
                {
                    engine.CreateDatabase();
                }
            }
            catch (SqlCeException ex)
            {
                // Engine, IO, access and unsupported-path errors all leave as DatabaseException
                // subtypes, so callers catch one family.
                throw Translate(ex);
            }
            catch (IOException ex)
            {
                throw TranslateIo(ex, path);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new InvalidDatabasePathException(ex.Message, ex);
            }
            catch (NotSupportedException ex)
            {
                throw new InvalidDatabasePathException(ex.Message, ex);
            }
            // After this the store is connected, and the table statements run over that connection
            // in array order; a statement that fails leaves the new file on disk and connected.
            Connect(path);
            foreach (string table in tables)
            {
                Execute(table);
            }
            // The version table follows the caller's tables and gets one row holding
            // CurrentVersion.
            Execute("CREATE TABLE DatabaseVersion (Version INTEGER NOT NULL)");
            Execute("INSERT INTO DatabaseVersion (Version) VALUES (@p0)", CurrentVersion);
            // Set directly because the Connect above ran before the stamp existed, so ReadIsOlder
            // had returned true.
            IsOlderDatabase = false;
        }

        /// <summary>
        /// Opens the file; a missing file raises DatabaseFileNotFoundException.
        /// </summary>
        internal void Connect(string path)
        {
            CheckName(path);
            // Closes any earlier file first, so one store holds at most one open connection.
            Disconnect();
            var connection = new SqlCeConnection("Data Source=" + path);
            try
            {
                connection.Open();
                // Connection must be assigned before ReadIsOlder runs, because Scalar goes through
                // Command, which throws while Connection is null.
                Connection = connection;
                DatabasePath = path;
                // Reads the schema, so a file that is no database fails here.
                IsOlderDatabase = ReadIsOlder;
            }
            catch (SqlCeException ex)
            {
                Disconnect();
                // If Open itself failed, Connection was never assigned and Disconnect cannot reach
                // it, so the new connection is disposed here.
                connection.Dispose();
                throw Translate(ex);
            }
            catch (DatabaseException)
            {
                // Scalar has already translated engine errors from ReadIsOlder into a
                // DatabaseException. The connection is dropped and that exception is rethrown
                // unchanged.
                Disconnect();
                throw;
            }
        }

        internal void Disconnect()
        {
            if (Connection != null)
            {
                Connection.Close();
                Connection = null;
            }
            // Cleared even when nothing was open.
            DatabasePath = null;
        }

        /// <summary>
        /// True when the file connected last carries no version stamp or an older one than this
        /// layer writes; it stays readable after Disconnect.
        /// </summary>
        internal bool IsOlderDatabase { get; private set; }

        private bool ReadIsOlder
        {
            get
            {
                object table = Scalar("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'DatabaseVersion'");
                if (table == null)
                {
                    // A file without the DatabaseVersion table counts as older.
                    return true;
                }
                object version = Scalar("SELECT MAX(Version) FROM DatabaseVersion");
                // MAX over an empty table gives DBNull, which also counts as older. A stored 0 is
                // below CurrentVersion 1 and so is older, while 1 or above is not.
                return version == null || version is DBNull || Convert.ToInt32(version) < CurrentVersion;
            }
        }

        /// <summary>
        /// A command whose parameters @p0, @p1 ... take the values in order.
        /// </summary>
        internal SqlCeCommand Command(string sql, params object[] values)
        {
            if (Connection == null)
            {
                throw new DatabaseException("The database is not connected.");
            }
            var command = new SqlCeCommand(sql, Connection);
            // Values bind by position. For example, Command("... WHERE Id = @p0 AND Name = @p1",
            // 5, "x") binds 5 to @p0 and "x" to @p1, so the SQL must use these names.
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return command;
        }

        internal int Execute(string sql, params object[] values)
        {
            using (SqlCeCommand command = Command(sql, values))
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (SqlCeException ex)
                {
                    throw Translate(ex);
                }
            }
        }

        /// <summary>
        /// Inserts a row and returns its identity.
        /// </summary>
        internal int Insert(string sql, params object[] values)
        {
            Execute(sql, values);
            // Reads the identity on the same connection straight after the insert.
            return Convert.ToInt32(Scalar("SELECT @@IDENTITY"));
        }

        internal object Scalar(string sql, params object[] values)
        {
            using (SqlCeCommand command = Command(sql, values))
            {
                try
                {
                    return command.ExecuteScalar();
                }
                catch (SqlCeException ex)
                {
                    throw Translate(ex);
                }
            }
        }

        internal SqlCeResultSet Query(string sql, params object[] values)
        {
            using (SqlCeCommand command = Command(sql, values))
            {
                try
                {
                    // The scrollable result set is returned open; the caller owns it and must
                    // dispose it, as List and Single do with using.
                    return command.ExecuteResultSet(ResultSetOptions.Scrollable);
                }
                catch (SqlCeException ex)
                {
                    throw Translate(ex);
                }
            }
        }

        /// <summary>
        /// Maps each row of a query to a record.
        /// </summary>
        internal List<T> List<T>(Func<SqlCeResultSet, T> convert, string sql, params object[] values)
        {
            var list = new List<T>();
            using (SqlCeResultSet rs = Query(sql, values))
            {
                while (rs.Read())
                {
                    list.Add(convert(rs));
                }
            }
            return list;
        }

        /// <summary>
        /// Maps the first row of a query to a record; no row raises RecordNotFoundException.
        /// </summary>
        internal T Single<T>(Func<SqlCeResultSet, T> convert, string what, string sql, params object[] values)
        {
            using (SqlCeResultSet rs = Query(sql, values))
            {
                if (!rs.Read())
                {
                    throw new RecordNotFoundException(what + " was not found.");
                }
                // Only the first row is converted; any further rows are ignored.
                return convert(rs);
            }
        }

        /// <summary>
        /// Runs an update or delete; no row touched raises RecordNotFoundException.
        /// </summary>
        internal void ExecuteExisting(string what, string sql, params object[] values)
        {
            // A row count of 0 means the WHERE matched nothing, e.g. an update by an id that is no
            // longer present.
            if (Execute(sql, values) == 0)
            {
                throw new RecordNotFoundException(what + " was not found.");
            }
        }

        private static void CheckName(string path)
        {
            // Rejects only null, empty or invalid path characters; whether the file exists is left
            // to Create and to the engine.
            if (string.IsNullOrEmpty(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                throw new InvalidDatabasePathException("The database path is not valid: " + path);
            }
        }

        private static DatabaseException TranslateIo(IOException ex, string path)
        {
            const int diskFull = 0x70;
            const int handleDiskFull = 0x27;
            // Keeps the low 16 bits of HResult; for example, 0x80070070 gives 0x70, which matches
            // diskFull.
            int code = ex.HResult & 0xFFFF;
            if (code == diskFull || code == handleDiskFull)
            {
                return new DiskFullForDatabaseException(ex.Message, ex);
            }
            // Any other IO error is reported as a path problem, with the path added to the
            // message.
            return new InvalidDatabasePathException(ex.Message + " " + path, ex);
        }

        internal static DatabaseException Translate(SqlCeException ex)
        {
            // Only four native errors get a specific type; any other becomes a plain
            // DatabaseException, and each one keeps the engine error as its inner exception.
            switch (ex.NativeError)
            {
                case SqlCeException.FileNotFound:
                    return new DatabaseFileNotFoundException(ex.Message, ex);
                case SqlCeException.FileAlreadyExists:
                    return new DatabaseFileAlreadyExistsException(ex.Message, ex);
                case SqlCeException.FileSharing:
                    return new DatabaseFileSharingException(ex.Message, ex);
                case SqlCeException.KeyDuplicate:
                    return new DuplicateRecordException(ex.Message, ex);
                default:
                    return new DatabaseException(ex.Message, ex);
            }
        }
    }
}
