// Stands in for SQL Server Compact's connection and transaction: the .sdf file is an SQLite database, opened
// through Mono.Data.Sqlite (Debian's libsqlite3).
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : DbConnection
    {
        private string _connectionString = "";
        private string _path = "";
        internal SqliteConnection Inner;
        internal int LockTimeout = 2;
        private int _autoshrinkThreshold = 60;

        public SqlCeConnection() { }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Data Source="path" (quoted, with Windows backslashes) names the file; SSCE:Default Lock Timeout (ms, 2000 if
        /// not given) becomes SQLite's wait for a lock, in whole seconds; Autoshrink Threshold (percent free space, 60
        /// if not given) decides when Close shrinks the file. The other keys mean nothing to SQLite.
        /// </summary>
        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value ?? "";
                var b = new DbConnectionStringBuilder { ConnectionString = _connectionString };
                _path = b.TryGetValue("Data Source", out object v) ? Convert.ToString(v) : "";
                if (Path.DirectorySeparatorChar != '\\' && !File.Exists(_path))
                {
                    _path = _path.Replace('\\', Path.DirectorySeparatorChar);
                }
                int ms = b.TryGetValue("SSCE:Default Lock Timeout", out v) ? Convert.ToInt32(v) : 2000;
                LockTimeout = Math.Max(1, (ms + 999) / 1000);
                _autoshrinkThreshold = b.TryGetValue("Autoshrink Threshold", out v) ? Convert.ToInt32(v) : 60;
            }
        }

        public override string Database => "";

        public override string DataSource => _path;

        public override string ServerVersion => Inner?.ServerVersion ?? "";

        public override ConnectionState State => Inner == null ? ConnectionState.Closed : ConnectionState.Open;

        /// <summary>
        /// Like SQL Server Compact, a missing file is an error, and so is a file that is not a sound database: the
        /// schema is read once on opening so that such a file fails here.
        /// </summary>
        public override void Open()
        {
            if (Inner != null)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = _path, FailIfMissing = true, DefaultTimeout = LockTimeout }.ToString());
            try
            {
                c.Open();
                using (var cmd = new SqliteCommand("SELECT count(*) FROM sqlite_master", c))
                {
                    cmd.ExecuteScalar();
                }
            }
            catch (SqliteException e)
            {
                c.Dispose();
                throw SqlCeException.From(e);
            }
            Inner = c;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        /// <summary>
        /// Like SQL Server Compact's auto-shrink, a file whose free pages pass the threshold is shrunk (VACUUM) on
        /// closing; a shrink that can't run now (a transaction or reader still open) waits for a later close.
        /// </summary>
        public override void Close()
        {
            if (Inner == null)
            {
                return;
            }
            try
            {
                using (var cmd = new SqliteCommand("SELECT f.freelist_count * 100 > p.page_count * @t FROM pragma_freelist_count f, pragma_page_count p", Inner))
                {
                    cmd.Parameters.AddWithValue("@t", _autoshrinkThreshold);
                    if (Convert.ToInt64(cmd.ExecuteScalar()) == 1)
                    {
                        cmd.Parameters.Clear();
                        cmd.CommandText = "VACUUM";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SqliteException)
            {
            }
            Inner.Dispose();
            Inner = null;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public new SqlCeTransaction BeginTransaction()
        {
            return (SqlCeTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Inner == null)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
            return new SqlCeTransaction(this, SqlCeException.Run(() => Inner.BeginTransaction()));
        }

        public new SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(null, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// SQLite's transaction belongs to the connection, so every command on it takes part, whether or not its
    /// Transaction is set.
    /// </summary>
    public class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection _connection;
        private readonly SqliteTransaction _inner;

        internal SqlCeTransaction() { }

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner)
        {
            _connection = connection;
            _inner = inner;
        }

        public override IsolationLevel IsolationLevel => IsolationLevel.Serializable;

        protected override DbConnection DbConnection => _connection;

        public override void Commit()
        {
            SqlCeException.Run(() => { _inner.Commit(); return 0; });
        }

        public override void Rollback()
        {
            SqlCeException.Run(() => { _inner.Rollback(); return 0; });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _inner?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
