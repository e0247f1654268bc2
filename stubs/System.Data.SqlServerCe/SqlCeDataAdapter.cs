// Stands in for SQL Server Compact's data adapter and command builder. DbDataAdapter does the filling and
// updating; DbCommandBuilder writes the INSERT, UPDATE and DELETE from the key columns that SQLite reports.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public class SqlCeDataAdapter : DbDataAdapter
    {
        public SqlCeDataAdapter() { }

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection) : this(new SqlCeCommand(selectCommandText, selectConnection)) { }

        public new SqlCeCommand SelectCommand
        {
            get { return (SqlCeCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new SqlCeCommand InsertCommand
        {
            get { return (SqlCeCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new SqlCeCommand UpdateCommand
        {
            get { return (SqlCeCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new SqlCeCommand DeleteCommand
        {
            get { return (SqlCeCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }

        internal event EventHandler<RowUpdatingEventArgs> RowUpdating;

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            RowUpdating?.Invoke(this, value);
        }
    }

    /// <summary>
    /// The WHERE clauses compare the key only (ConflictOption.OverwriteChanges): SQLite keeps dates as text, so a
    /// comparison of every original value could miss a row that has not changed.
    /// </summary>
    public class SqlCeCommandBuilder : DbCommandBuilder
    {
        public SqlCeCommandBuilder(SqlCeDataAdapter adapter)
        {
            ConflictOption = ConflictOption.OverwriteChanges;
            DataAdapter = adapter;
        }

        public new SqlCeCommand GetUpdateCommand()
        {
            return (SqlCeCommand)base.GetUpdateCommand();
        }

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }

        protected override string GetParameterName(int parameterOrdinal) => "@p" + parameterOrdinal;

        protected override string GetParameterName(string parameterName) => "@" + parameterName;

        protected override string GetParameterPlaceholder(int parameterOrdinal) => "@p" + parameterOrdinal;

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            var ceAdapter = (SqlCeDataAdapter)adapter;
            if (adapter == DataAdapter)
            {
                ceAdapter.RowUpdating -= OnRowUpdating;
            }
            else
            {
                ceAdapter.RowUpdating += OnRowUpdating;
            }
        }

        private void OnRowUpdating(object sender, RowUpdatingEventArgs e)
        {
            RowUpdatingHandler(e);
        }
    }
}
