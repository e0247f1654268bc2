using System;
using System.IO;
using Mono.Data.Sqlite;

// Makes blankProj.sdf beside the exe and Update\ (local.sdf, observations.sdf, data.version and the demo projects)
// from the SQL text. The .sdf files are SQLite databases, which the System.Data.SqlServerCe stand-in opens.
static class MakeData
{
    static void Exec(SqliteConnection c, string sql, string file = null)
    {
        using (var cmd = c.CreateCommand())
        {
            cmd.CommandText = sql;
            if (file != null) cmd.Parameters.AddWithValue("@file", file);
            cmd.ExecuteNonQuery();
        }
    }

    static SqliteConnection Create(string db, params string[] sqlFiles)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(db));
        File.Delete(db);
        var c = new SqliteConnection("Data Source=" + db);
        c.Open();
        foreach (string f in sqlFiles)
            Exec(c, File.ReadAllText(f));
        return c;
    }

    static int Main(string[] args)
    {
        string src = args[0], outDir = args[1], update = Path.Combine(outDir, "Update");
        string blank = Path.Combine(src, "blankProj.sql"), obs = Path.Combine(src, "observations.sql");
        Create(Path.Combine(outDir, "blankProj.sdf"), blank).Dispose();
        Create(Path.Combine(update, "local.sdf"), Path.Combine(src, "local.sql")).Dispose();
        Create(Path.Combine(update, "observations.sdf"), obs).Dispose();
        File.Copy(Path.Combine(src, "data.version"), Path.Combine(update, "data.version"), true);

        // Each demo project is a project made from blankProj with its sections, the project's own copy of the
        // observation codes (Refs counting the codes it uses) and its launch file.
        foreach (string demo in Directory.GetFiles(Path.Combine(src, "demo"), "*.sql"))
        {
            string name = Path.GetFileNameWithoutExtension(demo), dir = Path.Combine(update, name);
            Create(Path.Combine(dir, "project.sdf"), blank, demo).Dispose();
            using (var c = Create(Path.Combine(dir, "observations.sdf"), obs))
            {
                Exec(c, "ATTACH DATABASE @file AS prj", Path.Combine(dir, "project.sdf"));
                Exec(c, "UPDATE Codes SET Refs = (SELECT COUNT(*) FROM prj.Observations o WHERE o.Code = Codes.Code)");
                Exec(c, "DETACH DATABASE prj");
            }
            File.WriteAllText(Path.Combine(dir, name + ".v55"), "<project></project>");
        }
        SqliteConnection.ClearAllPools();
        return 0;
    }
}
