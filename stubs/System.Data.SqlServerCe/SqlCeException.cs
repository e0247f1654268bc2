// Part of the SQL Server Compact stand-in: its exceptions and engine, over SQLite's errors and VACUUM.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// NativeError is SQL Server Compact's number where the program looks for one: 1205 for a lock wait that timed
    /// out (SQLite busy or locked), 25017 for a damaged file or one that is not a database. Otherwise it is
    /// SQLite's result code.
    /// </summary>
    public class SqlCeException : DbException
    {
        internal SqlCeException(string message, int nativeError, Exception inner) : base(message, inner)
        {
            NativeError = nativeError;
        }

        public int NativeError { get; }

        internal static SqlCeException From(SqliteException e)
        {
            int code = (int)e.ErrorCode & 0xff;
            switch ((SQLiteErrorCode)code)
            {
                case SQLiteErrorCode.Busy:
                case SQLiteErrorCode.Locked:
                    return new SqlCeLockTimeoutException(e.Message, e);
                case SQLiteErrorCode.Corrupt:
                case SQLiteErrorCode.NotADatabase:
                    return new SqlCeException(e.Message, 25017, e);
                default:
                    return new SqlCeException(e.Message, code, e);
            }
        }

        internal static T Run<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (SqliteException e)
            {
                throw From(e);
            }
        }
    }

    public class SqlCeLockTimeoutException : SqlCeException
    {
        internal SqlCeLockTimeoutException(string message, Exception inner) : base(message, 1205, inner) { }
    }

    public enum RepairOption
    {
        RecoverCorruptedRows = 1
    }

    public class SqlCeEngine
    {
        private readonly string _connectionString;

        public SqlCeEngine(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// SQLite's VACUUM rebuilds the file from the rows it can still read, with fresh indexes; a file that is not
        /// a database fails with SqlCeException.
        /// </summary>
        public void Repair(string connectionString, RepairOption options)
        {
            using (var connection = new SqlCeConnection(connectionString ?? _connectionString))
            {
                connection.Open();
                using (var command = new SqlCeCommand("VACUUM", connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
