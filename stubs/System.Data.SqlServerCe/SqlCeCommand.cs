// Stands in for SQL Server Compact's command, parameters and data reader: each execution hands the SQL, turned
// into SQLite's dialect where it must be (SqlCeDialect), and the parameters on to Mono.Data.Sqlite.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeCommand : DbCommand
    {
        private SqlCeConnection _connection;
        private SqlCeTransaction _transaction;

        public SqlCeCommand() { }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            _connection = connection;
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection, SqlCeTransaction transaction) : this(commandText, connection)
        {
            _transaction = transaction;
        }

        public override string CommandText { get; set; }

        public override int CommandTimeout { get; set; }

        /// <summary>
        /// CommandType is never read in this stub, so the text always runs as SQL. SQL Server
        /// Compact also takes TableDirect, where the text names a table to be read whole.
        /// </summary>
        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

        public new SqlCeConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set { _connection = (SqlCeConnection)value; }
        }

        public new SqlCeTransaction Transaction
        {
            get { return _transaction; }
            set { _transaction = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            set { _transaction = (SqlCeTransaction)value; }
        }

        public new SqlCeParameterCollection Parameters { get; } = new SqlCeParameterCollection();

        protected override DbParameterCollection DbParameterCollection => Parameters;

        protected override DbParameter CreateDbParameter()
        {
            return new SqlCeParameter();
        }

        public override void Cancel() { }

        public override void Prepare() { }

        private SqliteCommand ToSqlite()
        {
            if (_connection?.Inner == null)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
            var c = new SqliteCommand(SqlCeDialect.Rewrite(CommandText), _connection.Inner) { CommandTimeout = _connection.LockTimeout };
            foreach (SqlCeParameter p in Parameters)
            {
                c.Parameters.Add(p.ToSqlite());
            }
            return c;
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand c = ToSqlite())
            {
                return SqlCeException.Run(c.ExecuteNonQuery);
            }
        }

        /// <summary>
        /// Null when there is no row, DBNull for a NULL value. SQLite gives whole numbers without a declared type
        /// (COUNT(*), last_insert_rowid()) as Int64; SQL Server Compact's COUNT(*) is an int, so these come back as
        /// Int32 when they fit.
        /// </summary>
        public override object ExecuteScalar()
        {
            using (SqliteCommand c = ToSqlite())
            {
                object value = SqlCeException.Run(c.ExecuteScalar);
                // A whole number from a BIGINT column that fits in 32 bits also comes back as
                // Int32 here, where SQL Server Compact returns Int64.
                return value is long n && n >= int.MinValue && n <= int.MaxValue ? (int)n : value;
            }
        }

        public new SqlCeDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new SqlCeDataReader ExecuteReader(CommandBehavior behavior)
        {
            SqliteCommand c = ToSqlite();
            try
            {
                // CloseConnection is dropped here, so closing the reader never closes the
                // connection. In ADO.NET that flag closes the connection along with the reader.
                return new SqlCeDataReader(c, SqlCeException.Run(() => c.ExecuteReader(behavior & ~CommandBehavior.CloseConnection)));
            }
            catch
            {
                c.Dispose();
                throw;
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }
    }

    public class SqlCeParameter : DbParameter
    {
        private DbType? _dbType;

        public SqlCeParameter() { }

        public SqlCeParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        /// <summary>
        /// Left unset, SQLite binds the value by its own type.
        /// </summary>
        public override DbType DbType
        {
            get { return _dbType ?? DbType.Object; }
            set { _dbType = value; }
        }

        public override void ResetDbType()
        {
            _dbType = null;
        }

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; } = "";

        public override int Size { get; set; }

        public override string SourceColumn { get; set; } = "";

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

        public override object Value { get; set; }

        internal SqliteParameter ToSqlite()
        {
            var p = new SqliteParameter(ParameterName, Value ?? DBNull.Value);
            if (_dbType != null)
            {
                p.DbType = _dbType.Value;
            }
            return p;
        }
    }

    public class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> _items = new List<SqlCeParameter>();

        public SqlCeParameter Add(SqlCeParameter value)
        {
            _items.Add(value);
            return value;
        }

        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            return Add(new SqlCeParameter(parameterName, value));
        }

        public new SqlCeParameter this[int index]
        {
            get { return _items[index]; }
            set { _items[index] = value; }
        }

        public override int Count => _items.Count;

        public override object SyncRoot => ((ICollection)_items).SyncRoot;

        public override int Add(object value)
        {
            _items.Add((SqlCeParameter)value);
            return _items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                Add(value);
            }
        }

        public override void Clear() => _items.Clear();

        public override bool Contains(object value) => _items.Contains(value as SqlCeParameter);

        public override bool Contains(string value) => IndexOf(value) >= 0;

        public override void CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);

        public override IEnumerator GetEnumerator() => _items.GetEnumerator();

        public override int IndexOf(object value) => _items.IndexOf(value as SqlCeParameter);

        public override int IndexOf(string parameterName) => _items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));

        public override void Insert(int index, object value) => _items.Insert(index, (SqlCeParameter)value);

        public override void Remove(object value) => _items.Remove((SqlCeParameter)value);

        public override void RemoveAt(int index) => _items.RemoveAt(index);

        public override void RemoveAt(string parameterName) => _items.RemoveAt(IndexOf(parameterName));

        protected override DbParameter GetParameter(int index) => _items[index];

        protected override DbParameter GetParameter(string parameterName) => _items[IndexOf(parameterName)];

        protected override void SetParameter(int index, DbParameter value) => _items[index] = (SqlCeParameter)value;

        protected override void SetParameter(string parameterName, DbParameter value) => _items[IndexOf(parameterName)] = (SqlCeParameter)value;
    }

    /// <summary>
    /// The values keep the types Mono.Data.Sqlite gives from each column's declared type (INT: Int32, NUMERIC:
    /// Decimal, BIT: Boolean, FLOAT: Double, DATETIME: DateTime, NVARCHAR/NTEXT: String, IMAGE: byte[]).
    /// </summary>
    public class SqlCeDataReader : DbDataReader
    {
        private readonly SqliteCommand _command;
        private readonly SqliteDataReader _reader;

        internal SqlCeDataReader(SqliteCommand command, SqliteDataReader reader)
        {
            _command = command;
            _reader = reader;
        }

        public override bool Read() => SqlCeException.Run(_reader.Read);

        public override bool NextResult() => SqlCeException.Run(_reader.NextResult);

        public override void Close()
        {
            _reader.Close();
            _command.Dispose();
        }

        public override bool IsClosed => _reader.IsClosed;

        public override int RecordsAffected => _reader.RecordsAffected;

        public override int Depth => _reader.Depth;

        public override int FieldCount => _reader.FieldCount;

        public override bool HasRows => _reader.HasRows;

        public override object this[int ordinal] => GetValue(ordinal);

        public override object this[string name] => GetValue(GetOrdinal(name));

        public override string GetName(int ordinal) => _reader.GetName(ordinal);

        public override int GetOrdinal(string name) => _reader.GetOrdinal(name);

        public override Type GetFieldType(int ordinal) => _reader.GetFieldType(ordinal);

        public override string GetDataTypeName(int ordinal) => _reader.GetDataTypeName(ordinal);

        public override DataTable GetSchemaTable() => _reader.GetSchemaTable();

        public override object GetValue(int ordinal) => _reader.GetValue(ordinal);

        public override int GetValues(object[] values) => _reader.GetValues(values);

        public override bool IsDBNull(int ordinal) => _reader.IsDBNull(ordinal);

        public override bool GetBoolean(int ordinal) => _reader.GetBoolean(ordinal);

        public override byte GetByte(int ordinal) => _reader.GetByte(ordinal);

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => _reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);

        public override char GetChar(int ordinal) => _reader.GetChar(ordinal);

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => _reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);

        public override DateTime GetDateTime(int ordinal) => _reader.GetDateTime(ordinal);

        public override decimal GetDecimal(int ordinal) => _reader.GetDecimal(ordinal);

        public override double GetDouble(int ordinal) => _reader.GetDouble(ordinal);

        public override float GetFloat(int ordinal) => _reader.GetFloat(ordinal);

        public override Guid GetGuid(int ordinal) => _reader.GetGuid(ordinal);

        public override short GetInt16(int ordinal) => _reader.GetInt16(ordinal);

        public override int GetInt32(int ordinal) => _reader.GetInt32(ordinal);

        public override long GetInt64(int ordinal) => _reader.GetInt64(ordinal);

        public override string GetString(int ordinal) => _reader.GetString(ordinal);

        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
    }
}
