// Part of the SQL Server Compact stand-in: turns the few SQL Server Compact forms the program sends that SQLite
// will not take into SQLite's. Everything else goes through as written.
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeDialect
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

        // A string literal, or a + outside one.
        private static readonly Regex LiteralOrPlus = new Regex(@"'(?:[^']|'')*'|\+", Options);

        private static readonly (Regex Form, string Replacement)[] Forms =
        {
            // The column probe: SQLite lists a table's columns with pragma_table_info.
            (new Regex(@"INFORMATION_SCHEMA\.COLUMNS\s+WHERE\s+TABLE_NAME\s*=\s*(@\w+)\s+AND\s+COLUMN_NAME\s*=\s*(@\w+)", Options), "pragma_table_info($1) WHERE name = $2 COLLATE NOCASE"),
            (new Regex(@"@@IDENTITY", Options), "last_insert_rowid()"),
            (new Regex(@"\bGETDATE\s*\(\s*\)", Options), "datetime('now', 'localtime')"),
            // An identity key is SQLite's INTEGER PRIMARY KEY; AUTOINCREMENT keeps numbers from being used again.
            (new Regex(@"\bINT\s+IDENTITY(?:\s*\(\s*\d+\s*,\s*\d+\s*\))?([^,]*?)\bPRIMARY\s+KEY\b", Options), "INTEGER$1PRIMARY KEY AUTOINCREMENT"),
            (new Regex(@"^(\s*DELETE)\s+(?!FROM\b)", Options), "$1 FROM "),
        };

        internal static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                return sql;
            }
            // A + next to a string literal joins strings: SQLite's ||.
            sql = LiteralOrPlus.Replace(sql, m => m.Value == "+" && NextToLiteral(m.Result("$`"), m.Result("$'")) ? "||" : m.Value);
            foreach (var (form, replacement) in Forms)
            {
                sql = form.Replace(sql, replacement);
            }
            return sql;
        }

        private static bool NextToLiteral(string before, string after)
        {
            return before.TrimEnd().EndsWith("'") || after.TrimStart().StartsWith("'");
        }
    }
}
