// Stands in for Microsoft.SqlServerCe.Client, the SQL Server Compact types the designer-made table adapters name:
// they are the System.Data.SqlServerCe ones.
namespace Microsoft.SqlServerCe.Client
{
    public class SqlCeConnection : System.Data.SqlServerCe.SqlCeConnection { }

    public class SqlCeCommand : System.Data.SqlServerCe.SqlCeCommand { }

    public class SqlCeDataAdapter : System.Data.SqlServerCe.SqlCeDataAdapter { }

    public class SqlCeTransaction : System.Data.SqlServerCe.SqlCeTransaction { }

    public class SqlCeParameter : System.Data.SqlServerCe.SqlCeParameter { }
}
