/*
 * Static data-access layer for three SQL Server Compact files. The first is the application's
 * local.sdf, which holds contractors, the project list, distance reader profiles and licence and
 * evaluation data. The second is an observations.sdf of codes, groups and profiles. The third is
 * each project's project.sdf of headers, observations, pictures and videos. Init, InitObs,
 * InitProject and the observation loaders record paths and ready flags in shared static fields.
 * Many local and observation methods throw DataManagerNotReadyException until the matching flag is
 * set. Every call opens its own short-lived connection through ExecuteWithConnection. Pictures are
 * stored as a flag byte 1 followed by JPEG bytes, and the readers also accept plain or serialized
 * layouts.
 */
using System;
using System.IO;
using System.Collections;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading.Tasks;
using Lorvolia.Properties;

namespace Lorvolia
{
    /// <summary>
    /// Every member is static, so the paths and ready flags are shared across the process. Opening
    /// another project or observation file replaces the current one for all callers.
    /// </summary>
    public class DataManager
    {

        /// <summary>
        /// Thrown by methods that need the local or observation database when Init or an
        /// observation loader has not set the matching ready flag.
        /// </summary>
        public class DataManagerNotReadyException : Exception
        {
            public DataManagerNotReadyException(string message) : base(message) { }
        }

        /// <summary>
        /// Carries only the message of the exception it replaces. Sources are a lock timeout caught
        /// by ExecuteWithConnection, or any failure in the version probes, schema steps and
        /// transactional saves.
        /// </summary>
        public class DataAccessException : Exception
        {
            public DataAccessException(string message) : base(message) { }
        }


        /// <summary>
        /// Full path of local.sdf, built by Init from the application folder and used by every
        /// local-database method.
        /// </summary>
        private static string _strLocalDbPath;
        /// <summary>
        /// Path of the project.sdf that InitProject last accepted. The empty string means no
        /// project is current, and InitProject returns at once when asked for the same path again.
        /// </summary>
        private static string _strPrjPath = "";
        /// <summary>
        /// Path of the observation file in use: the shared file chosen by InitObs, or a project's
        /// own copy chosen by LoadProjectObservationsDatabase.
        /// </summary>
        private static string _strObsDbPath;
        /// <summary>
        /// Set by Init once local.sdf opens; checked by the local-database methods before they
        /// query.
        /// </summary>
        private static bool _bReady;
        /// <summary>
        /// Set when an observation file is chosen and checked by the observation methods.
        /// LoadProjectObservationsDatabase clears it again when its open test fails.
        /// </summary>
        private static bool _bObsReady;
        private static SqlCeConnection _dbLocal;
        private static SqlCeConnection _dbProject;
        private static SqlCeConnection _dbObs;
        private static readonly object _lockObject = new object();


        /// <summary>
        /// Path of the observation file last loaded, readable by other code. InitObs, ReloadObs and
        /// LoadProjectObservationsDatabase set it together with _strObsDbPath.
        /// </summary>
        public static string LoadedObsPath { get; private set; } = null;


        /// <summary>
        /// Builds the SQL Server Compact connection string with the path wrapped in double quotes,
        /// which is why RepairDatabase trims quotes from a path. lockTimeout is the engine's
        /// default lock wait in milliseconds. Callers take the 15000 default except UpdateV1ToV2,
        /// which passes 30000.
        /// </summary>
        private static string GetConnectionString(string dbPath, int lockTimeout = 15000)
        {
            return $"Data Source=\"{dbPath}\";Max Database Size=4000; Max Buffer Size=4096; Persist Security Info=False;SSCE:Default Lock Timeout={lockTimeout}";
        }


        private static SqlCeConnection CreateConnection(string connectionString)
        {
            return new SqlCeConnection(connectionString);
        }

        /// <summary>
        /// Opens a fresh connection, runs action on it and returns the action's result. The
        /// connection is closed in finally and disposed by using, so an action must not keep it.
        /// Methods that pass only connection =&gt; true use this as an open test: the call throws
        /// when the file cannot be opened.
        /// </summary>
        private static T ExecuteWithConnection<T>(string connectionString, Func<SqlCeConnection, T> action)
        {
            using (SqlCeConnection connection = new SqlCeConnection(connectionString))
            {
                try
                {
                    connection.Open();
                    return action(connection);
                }
                catch (SqlCeException ex) when (ex.NativeError == 1205)
                {
                    // Only native error 1205 is translated. Other SqlCe errors keep their type, so
                    // Init and InitProject can still test them against the corruption codes.
                    throw new DataAccessException("Database lock timeout. Please try again.");
                }
                finally
                {
                    if (connection.State == ConnectionState.Open)
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Async counterpart that opens with OpenAsync and awaits the action. It does not translate
        /// lock timeouts the way the synchronous helper does.
        /// </summary>
        private static async Task<T> ExecuteWithConnectionAsync<T>(string connectionString, Func<SqlCeConnection, Task<T>> action)
        {
            using (SqlCeConnection connection = CreateConnection(connectionString))
            {
                await connection.OpenAsync();
                return await action(connection);
            }
        }

        /// <summary>
        /// Each log helper writes the same prefixed line to the console and to the Trace listeners;
        /// the helpers differ only in the prefix.
        /// </summary>
        private static void LogError(string message)
        {
            Console.WriteLine("Error: " + message);
            System.Diagnostics.Trace.WriteLine("Error: " + message);
        }

        private static void LogWarning(string message)
        {
            Console.WriteLine("Warning: " + message);
            System.Diagnostics.Trace.WriteLine("Warning: " + message);
        }

        private static void LogDebug(string message)
        {
            Console.WriteLine("Debug: " + message);
            System.Diagnostics.Trace.WriteLine("Debug: " + message);
        }

        private static void LogInfo(string message)
        {
            Console.WriteLine("Info: " + message);
            System.Diagnostics.Trace.WriteLine("Info: " + message);
        }

        /// <summary>
        /// Keeps a name inside square brackets by doubling each closing bracket, e.g. "a]b" becomes
        /// "a]]b"; null becomes the empty string. Callers add the surrounding brackets themselves.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return (name ?? "").Replace("]", "]]");
        }



        /// <summary>
        /// Opens local.sdf in the given folder and brings its schema up to date. Returns false when
        /// the file is missing, when the user declines a repair or a repair fails, or on any other
        /// SqlCeException after showing it. The three schema steps run in order, each only when its
        /// probe finds its column or table missing, so a current file is left unchanged.
        /// DataAccessException from the probes is not caught here and reaches the caller.
        /// </summary>
        public static bool Init(string sApplicationPath)
        {
            // Plain string concatenation, e.g. "C:\App" gives "C:\App\local.sdf".
            _strLocalDbPath = sApplicationPath + "\\local.sdf";

            if (!File.Exists(_strLocalDbPath))
            {
                return false;
            }

            try
            {
                // Open test: throws if the file cannot be opened, before the ready flag is set.
                ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>  true);

                // Set before the schema steps run; the catch below does not reset it.
                _bReady = true;

                if (!LocalIs184())
                {
                    Update550To184();
                }

                if (!LocalIs184b())
                {
                    Update184To184b();
                }

                if (!LocalIs186())
                {
                    Update184BTo186();
                }
            }
            catch (SqlCeException ex)
            {
                // Only the native codes listed in IsCorruptionError lead to a repair offer; any
                // other database error is shown and ends initialisation.
                if (IsCorruptionError(ex))
                {
                    var result = MessageBox.Show("The database appears to be corrupt. Would you like to attempt a repair? This may result in data loss.",
                        "Database Corruption Detected",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning);

                    if (result == DialogResult.Yes)
                    {
                        // A successful repair marks the database ready. Init then returns true
                        // without repeating the schema steps in this call.
                        if (!RepairDatabase(_strLocalDbPath))
                        {
                            MessageBox.Show("Failed to repair the database.", "Repair Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                        _bReady = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show($"An error occurred: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Points the observation state at observations.sdf in the given folder after an open test.
        /// Any exception is logged and gives false, leaving _bObsReady as it was. _strObsDbPath is
        /// set even on failure, so a later ReloadObs uses this path.
        /// </summary>
        public static bool InitObs(string sObsPath)
        {
            _strObsDbPath = sObsPath + "\\observations.sdf";

            if (!File.Exists(_strObsDbPath))
            {
                return false;
            }

            try
            {
                ExecuteWithConnection(GetConnectionString(_strObsDbPath), connection => true);

                _bObsReady = true;
                LoadedObsPath = _strObsDbPath;
                return true;
            }
            catch (Exception ex)
            {
                LogError($"Error initializing observation database: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Makes prj the current project: it records the project.sdf path, chooses the observation
        /// file and, unless dontCheckVersion is set, upgrades the schema. It returns true at once
        /// when the same path is already current, which lets UpdateV1ToV2 and GetProjectData call
        /// back into it during an upgrade without looping. Failures reset _strPrjPath to empty so
        /// the next call tries again.
        /// </summary>
        public static bool InitProject(Utils.ProjectDetails prj, bool dontCheckVersion = false)
        {
            // Path.Combine adds the separator. This exact string is what the next comparison
            // tests, so the same folder spelled differently counts as a new project.
            string projectDbPath = Path.Combine(prj.StrLocation, "project.sdf");

            // Check if the project is already initialized
            if (projectDbPath == _strPrjPath)
            {
                return true; // Already initialized
            }

            if (!File.Exists(projectDbPath))
            {
                MessageBox.Show("Project database file not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false; // Failed to initialize
            }

            // Recorded before the open test and the upgrades, so that re-entrant calls from the
            // upgrade steps take the early return above.
            _strPrjPath = projectDbPath;

            try
            {
                ExecuteWithConnection(GetConnectionString(projectDbPath), connection => true);

                bool bLoaded = false;

                // A project folder with its own observations.sdf uses that copy. Otherwise, or
                // when that copy fails its open test, the previously chosen shared file is
                // reloaded.
                if (ProjectHasObsDataBase(prj))
                {
                    bLoaded = LoadProjectObservationsDatabase(prj);
                }

                if (!bLoaded)
                {
                    // ReloadObs returns false without changing anything when no observation path
                    // has been set yet, because File.Exists is false for null.
                    ReloadObs();
                }

                if (!dontCheckVersion)
                {
                    // Sync, the grade and score columns and Joint are added before the V2 step.
                    // UpdateV1ToV2 reads Observations through GetProjectData's fixed column list,
                    // and that list names them. Each step is guarded by a column probe, so a file
                    // that is already current skips them all.
                    if (!Projectis187(prj))
                    {
                        Update20017To186(prj);
                    }

                    if (!ProjectIsIndustryObs(prj))
                    {
                        UpdateObservationsToIndustry(prj);
                    }

                    if (!ProjectIs550(prj))
                    {
                        UpdateV2To550(prj);
                    }

                    if (!ProjectIsV2(prj))
                    {
                        // UpdateV1ToV2 calls InitProject and GetProjectData again while
                        // _strPrjPath already names this file, so both return through the early
                        // check.
                        UpdateV1ToV2(prj);
                    }

                    if (!ProjectIs20017(prj))
                    {
                        Update550To2017(prj);
                    }
                }
            }
            catch (SqlCeException ex)
            {
                if (IsCorruptionError(ex))
                {
                    var result = MessageBox.Show("The database appears to be corrupt. Would you like to attempt a repair? This may result in data loss.",
                        "Database Corruption Detected",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning);

                    if (result == DialogResult.Yes)
                    {
                        // After a successful repair the path stays recorded and the method falls
                        // through to return true; the upgrade steps are not retried in this call.
                        if (!RepairDatabase(_strPrjPath))
                        {
                            MessageBox.Show("Failed to repair the database.", "Repair Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            _strPrjPath = "";
                            return false;
                        }
                    }
                    else
                    {
                        _strPrjPath = "";
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show($"An error occurred: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _strPrjPath = "";
                    return false;
                }
            }
            catch (Exception)
            {
                // Anything other than SqlCeException, including DataAccessException from the
                // probes and upgrades, clears the current path and is rethrown unchanged.
                _strPrjPath = "";
                throw;
            }

            return true; // Successfully initialized
        }



        /// <summary>
        /// Reads every contractor from local.sdf into a new list, hands it back through
        /// alContractors and returns how many were read. Rows with a NULL Id are skipped. The list
        /// is assigned only after the query succeeds, so on an exception the caller's list is left
        /// as it was.
        /// </summary>
        public static int GetContractorCount(ref ArrayList alContractors)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            ArrayList alContractorsLocal = new ArrayList();

            int nCount = ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                const string commandText = @"
            SELECT Id, ContractorName, Contact, Location, Town, State, Zip, Tel, 
                   Mobile, Email, Fax, Logo, Web, Surveyor, Certificate, CertificateImage 
            FROM [Contractors]";

                using (SqlCeCommand command = new SqlCeCommand(commandText, connection))
                using (SqlCeDataReader reader = command.ExecuteReader())
                {
                    int count = 0;
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(0))
                        {
                            // Id is stored as text and parsed to long, matching SetContractor,
                            // which writes tick counts as strings. A non-numeric Id makes Convert
                            // throw.
                            Utils.Contractor contractor = new Utils.Contractor(
                                reader.GetString(1),
                                Convert.ToInt64(reader.GetString(0))
                            );


                            // Reads columns 2 to 15 by position, so the column order of the SELECT
                            // above must stay in step with PopulateContractorDetails.
                            PopulateContractorDetails(contractor, reader);

                            alContractorsLocal.Add(contractor);
                            count++;
                        }
                    }
                    return count;
                }
            });

            alContractors = alContractorsLocal;
            return nCount;
        }

        /// <summary>
        /// Inserts a contractor with only a name and returns its new Id, or -1 when no row was
        /// inserted. The Id is DateTime.Now.Ticks, a count of 100-nanosecond intervals, stored as
        /// text. The other columns stay NULL until UpdateContractor fills them.
        /// </summary>
        public static long SetContractor(string strName)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            return ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                long idCode = DateTime.Now.Ticks;

                const string commandText = @"INSERT INTO [Contractors] (ContractorName,Id) VALUES (@name, @id)";

                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                command.Parameters.AddWithValue("@name", strName);
                command.Parameters.AddWithValue("@id", idCode.ToString());

                int result = command.ExecuteNonQuery();

                return result > 0 ? idCode : -1;
            });
        }

        /// <summary>
        /// Saves or removes one of the project's two plan pictures in its image folder. source true
        /// writes plan.bmp and safeplan.jpg; false writes updatedplan.bmp and safeupdatedplan.jpg.
        /// The .bmp file holds CompressImage output (flag byte and JPEG) when compression succeeds.
        /// The .jpg is a full-quality JPEG of the copy made by ImageResize.FixedSize at 1000 by
        /// 1000. A null bmp deletes both files. Any exception is logged and gives false.
        /// </summary>
        public static bool UpdateProjectPlan(Utils.ProjectDetails prj, Bitmap bmp, bool source)
        {
            // A project without a name is rejected before any file is touched.
            if (string.IsNullOrEmpty(prj.StrName))
            {
                LogError("Project details are null");
                return false;
            }

            try
            {
                string imageDirectory = Path.Combine(prj.StrLocation, "image");
                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(imageDirectory);
                string planType = source ? "plan" : "updatedplan";
                string path = Path.Combine(imageDirectory, planType + ".bmp");
                string compressedPath = Path.Combine(imageDirectory, "safe" + planType + ".jpg");

                if (bmp != null)
                {
                    SaveCompressedImage(bmp, path, ImageFormat.Bmp);

                    using (Image resizedBmp = ImageResize.FixedSize(bmp, 1000, 1000))
                    {
                        SaveCompressedImage(resizedBmp, compressedPath, ImageFormat.Jpeg);
                    }
                }
                else
                {
                    // File.Delete does not throw for a missing file, so clearing a plan that was
                    // never saved still returns true.
                    File.Delete(path);
                    File.Delete(compressedPath);
                }

                return true;
            }
            catch (Exception ex)
            {
                LogError($"Error updating project plan: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Encodes image in memory and writes the bytes to path in one call. JPEG is saved at
        /// quality 100 through the JPEG codec. Any other format goes through CompressImage, so the
        /// file gets the flag-plus-JPEG layout. Only when that returns null is the image saved in
        /// the requested format, which DecompressImage can also read.
        /// </summary>
        private static void SaveCompressedImage(Image image, string path, ImageFormat format)
        {
            using (var ms = new MemoryStream())
            {
                if (format == ImageFormat.Jpeg)
                {
                    ImageCodecInfo encoder = GetEncoder(format);
                    EncoderParameters encoderParameters = new EncoderParameters(1);
                    encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L); // Max quality for safeplan
                    image.Save(ms, encoder, encoderParameters);
                }
                else
                {
                    byte[] compressedBmp = CompressImage(new Bitmap(image)); // Create a copy to avoid locking
                    if (compressedBmp != null)
                    {
                        ms.Write(compressedBmp, 0, compressedBmp.Length);
                    }
                    else
                    {
                        image.Save(ms, format); // Save without compression
                    }
                }

                byte[] imageBytes = ms.ToArray();
                File.WriteAllBytes(path, imageBytes);
            }
        }

        /// <summary>
        /// Forgets the current project, so the next InitProject call for any path, this one
        /// included, reopens the file and runs the version checks again. The observation state is
        /// left as it is.
        /// </summary>
        public static void CloseProject()
        {
            _dbProject = null;
            _strPrjPath = "";
        }

        /// <summary>
        /// Loads the reduced JPEG plan written by UpdateProjectPlan, preferring the updated plan
        /// and falling back to the source plan. The bitmap is detached from the file, so the file
        /// is closed when the method returns. Returns null, after logging, when the name is empty,
        /// neither file exists or loading fails.
        /// </summary>
        public static Bitmap GetSafePlan(Utils.ProjectDetails prj)
        {
            if (string.IsNullOrEmpty(prj.StrName))
            {
                LogError("Project details are null");
                return null;
            }

            string safeUpdatedPlanPath = Path.Combine(prj.StrLocation, "image", "safeupdatedplan.jpg");
            string safePlanPath = Path.Combine(prj.StrLocation, "image", "safeplan.jpg");

            try
            {
                string filePath = File.Exists(safeUpdatedPlanPath) ? safeUpdatedPlanPath : safePlanPath;

                if (!File.Exists(filePath))
                {
                    LogError("Safe plan image not found at path: " + filePath);
                    return null;
                }

                using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    return DetachedBitmap(stream);
                }
            }
            catch (Exception ex)
            {
                LogError($"Error loading safe plan image: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Loads the full-size plan.bmp or updatedplan.bmp and decodes it through DecompressImage,
        /// which accepts both the flagged JPEG layout and a plain bitmap. A missing file logs a
        /// warning and returns null; other failures log an error and return null.
        /// </summary>
        public static Bitmap GetProjectPlan(Utils.ProjectDetails prj, bool source)
        {
            if (string.IsNullOrEmpty(prj.StrName))
            {
                LogError("Project details are null");
                return null;
            }

            try
            {
                string planType = source ? "plan.bmp" : "updatedplan.bmp";
                string path = Path.Combine(prj.StrLocation, "image", planType);

                if (!File.Exists(path))
                {
                    LogWarning($"Project plan file not found: {path}");
                    return null;
                }

                return DecompressImage(File.ReadAllBytes(path));
            }
            catch (Exception ex)
            {
                LogError($"Error retrieving project plan: {ex.Message}");
                return null;
            }
        }


        /// <summary>
        /// Lists the projects registered in local.sdf, returning their count and a new list through
        /// alProjects. Columns are read by position: column 0 is the name and column 1 the folder,
        /// with a NULL folder becoming the empty string. Rows with a NULL name are skipped, and the
        /// caller's list is replaced only when the query succeeds.
        /// </summary>
        public static int GetProjectCount(ref ArrayList alProjects)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            ArrayList alProjectsLocal = new ArrayList();

            int nCount = ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                int count = 0;
                using (SqlCeCommand command = new SqlCeCommand("SELECT * FROM [Projects]", connection))
                using (SqlCeDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(0))
                        {
                            Utils.ProjectDetails project =
                                new Utils.ProjectDetails
                                {
                                    StrName = reader.GetString(0),
                                    StrLocation = reader.IsDBNull(1) ? "" : reader.GetString(1)
                                };

                            alProjectsLocal.Add(project);
                            count++;
                        }
                    }
                }
                return count; // Return the number of projects retrieved
            });

            alProjects = alProjectsLocal; // Update the passed list
            return nCount; // Return the count of projects
        }

        /// <summary>
        /// Registers a project's name and folder in local.sdf and returns true only when exactly
        /// one row was inserted. A database error propagates to the caller.
        /// </summary>
        public static bool AddProject(Utils.ProjectDetails prj)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            return ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                const string commandText = @"INSERT INTO [Projects] (ProjectName, ProjectLocation) VALUES (@name, @location)";

                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                command.Parameters.AddWithValue("@name", prj.StrName);
                command.Parameters.AddWithValue("@location", prj.StrLocation);

                int result = command.ExecuteNonQuery();
                return result == 1;
            });
        }


        /// <summary>
        /// Reads the Project, Client and Site tables of the project's project.sdf into one DataSet,
        /// one DataTable per table under the same name. The file is opened straight from
        /// prj.StrLocation, without InitProject or a ready check. Each table is filled into its own
        /// DataSet and then merged, so the result has no relations between the tables.
        /// </summary>
        public static bool GetProjectSpecifics(Utils.ProjectDetails prj, ref DataSet dsProj)
        {
            DataSet dsProjLocal = new DataSet();

            bool success = ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                SqlCeCommand cmdProject = new SqlCeCommand("SELECT * FROM [Project]", connection);
                SqlCeCommand cmdClient = new SqlCeCommand("SELECT * FROM [Client]", connection);
                SqlCeCommand cmdSite = new SqlCeCommand("SELECT * FROM [Site]", connection);

                SqlCeDataAdapter adProject = new SqlCeDataAdapter(cmdProject);
                SqlCeDataAdapter adClient = new SqlCeDataAdapter(cmdClient);
                SqlCeDataAdapter adSite = new SqlCeDataAdapter(cmdSite);

                DataSet tempProj = new DataSet();
                DataSet tempClient = new DataSet();
                DataSet tempSite = new DataSet();

                adProject.Fill(tempProj, "Project");
                adClient.Fill(tempClient, "Client");
                adSite.Fill(tempSite, "Site");

                dsProjLocal.Merge(tempProj);
                dsProjLocal.Merge(tempClient);
                dsProjLocal.Merge(tempSite);

                return true;
            });

            dsProj = dsProjLocal;
            return success;
        }

        /// <summary>
        /// Writes changes in the three tables back to project.sdf inside one transaction, so all
        /// three are committed together. A failure rolls back and is rethrown as
        /// DataAccessException carrying the caught message. The DataSet must hold tables named
        /// Project, Client and Site, such as the one GetProjectSpecifics returns.
        /// </summary>
        public static bool UpdateProjectSpecifics(Utils.ProjectDetails prj, DataSet dsProj)
        {
            return ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                using (SqlCeTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        UpdateTable(connection, transaction, dsProj.Tables["Project"], "Project");
                        UpdateTable(connection, transaction, dsProj.Tables["Client"], "Client");
                        UpdateTable(connection, transaction, dsProj.Tables["Site"], "Site");

                        transaction.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        throw new DataAccessException(ex.Message);
                    }
                }
            });
        }

        /// <summary>
        /// Saves the changed rows of dataTable to tableName. The command builder derives its
        /// statements from the schema of SELECT * on the table, so the table needs a primary key
        /// for an UPDATE to be generated. The UPDATE is bound to the caller's transaction before
        /// Update runs.
        /// </summary>
        private static void UpdateTable(SqlCeConnection connection, SqlCeTransaction transaction, DataTable dataTable, string tableName)
        {
            SqlCeDataAdapter ad = new SqlCeDataAdapter($"SELECT * FROM [{tableName}]", connection);
            SqlCeCommandBuilder cb = new SqlCeCommandBuilder(ad) { QuotePrefix = "[", QuoteSuffix = "]" };
            ad.UpdateCommand = cb.GetUpdateCommand();
            ad.UpdateCommand.Transaction = transaction;
            ad.Update(dataTable);
        }


        /// <summary>
        /// Loads the five observation tables of the current observation file into a new DataSet and
        /// adds keys and relations, with Codes ordered by Code. Throws DataManagerNotReadyException
        /// before any observation file is loaded. The caller's DataSet is replaced only on success.
        /// </summary>
        public static void GetObservationSpecifics(ref DataSet dsObs)
        {
            if (!_bObsReady)
            {
                throw new DataManagerNotReadyException("The observation database is not ready");
            }

            DataSet dsObsLocal = new DataSet();

            ExecuteWithConnection(GetConnectionString(_strObsDbPath), connection =>
            {
                var tables = new (string tableName, string query)[]
                {
            ("Codes", "SELECT * FROM [Codes] ORDER By Code"),
            ("GroupMembership", "SELECT * FROM [GroupMembership]"),
            ("Groups", "SELECT * FROM [Groups]"),
            ("ProfileMembership", "SELECT * FROM [ProfileMembership]"),
            ("Profiles", "SELECT * FROM [Profiles]")
                };

                foreach (var (tableName, query) in tables)
                {
                    SqlCeDataAdapter adapter = new SqlCeDataAdapter(query, connection);
                    adapter.Fill(dsObsLocal, tableName);
                }

                AddConstraints(dsObsLocal);

                return true;
            });

            dsObs = dsObsLocal;
        }

        private static void AddConstraints(DataSet dsObs)
        {
            // Makes Name the primary key of Profiles and Groups, and Code that of Codes, then
            // relates the membership tables to them. Each DataRelation also creates a foreign key
            // on the membership column. With EnforceConstraints on, a duplicate name or a
            // membership row naming a missing profile, group or code makes loading throw. The
            // relation names are fixed, so running this twice on one DataSet throws.
            dsObs.Tables["Profiles"].Constraints.Add(new UniqueConstraint(dsObs.Tables["Profiles"].Columns["Name"], true));
            dsObs.Tables["Groups"].Constraints.Add(new UniqueConstraint(dsObs.Tables["Groups"].Columns["Name"], true));
            dsObs.Tables["Codes"].Constraints.Add(new UniqueConstraint(dsObs.Tables["Codes"].Columns["Code"], true));

            dsObs.Relations.Add(new DataRelation("ProfileMembership_Profile", dsObs.Tables["Profiles"].Columns["Name"], dsObs.Tables["ProfileMembership"].Columns["ProfileName"]));
            dsObs.Relations.Add(new DataRelation("ProfileMembership_Group", dsObs.Tables["Groups"].Columns["Name"], dsObs.Tables["ProfileMembership"].Columns["GroupName"]));
            dsObs.Relations.Add(new DataRelation("GroupMembership_Group", dsObs.Tables["Groups"].Columns["Name"], dsObs.Tables["GroupMembership"].Columns["GroupName"]));
            dsObs.Relations.Add(new DataRelation("GroupMembership_Code", dsObs.Tables["Codes"].Columns["Code"], dsObs.Tables["GroupMembership"].Columns["CodeName"]));

            dsObs.EnforceConstraints = true;
        }


        /// <summary>
        /// Builds the path of a video file from the project folder and the given id or file name;
        /// the file's existence is not checked.
        /// </summary>
        public static string GetVideo(Utils.ProjectDetails prj, string nVidId)
        {
            return Path.Combine(prj.StrLocation, nVidId);
        }

        /// <summary>
        /// Lists every Videos row as a three-string array, read by position from SELECT *. The
        /// entries are column 0, column 1 as an integer in text (empty when NULL) and column 2. The
        /// caller's list is replaced only when the query succeeds.
        /// </summary>
        public static bool GetVideos(Utils.ProjectDetails prj, ref ArrayList alList)
        {
            ArrayList alListLocal = new ArrayList();

            bool success = ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                const string commandText = @"SELECT * FROM [Videos]";
                SqlCeCommand command = new SqlCeCommand(commandText, connection);

                using (SqlCeDataReader aReader = command.ExecuteReader())
                {
                    while (aReader.Read())
                    {
                        string[] strVid = new string[3];

                        strVid[0] = aReader.GetString(0);
                        strVid[1] = !aReader.IsDBNull(1) ? aReader.GetInt32(1).ToString() : "";
                        strVid[2] = aReader.GetString(2);

                        alListLocal.Add(strVid);
                    }
                }
                return true;
            });

            alList = alListLocal;
            return success;
        }

        /// <summary>
        /// Forwards unchanged to UpdateProjectDataEx.
        /// </summary>
        public static bool UpdateProjectData(ref DataSet dsObs, Utils.ProjectDetails prj, bool onlyHeaders = false)
        {
            return UpdateProjectDataEx(ref dsObs, prj, onlyHeaders);
        }

        /// <summary>
        /// Saves header changes, and unless onlyHeaders is set observation changes, from a DataSet
        /// loaded by GetProjectData back to project.sdf. The two tables use separate transactions
        /// and headers are committed first. A later observation failure therefore leaves the header
        /// changes saved while the method returns false. Save errors are logged rather than thrown.
        /// </summary>
        public static bool UpdateProjectDataEx(ref DataSet dsObs, Utils.ProjectDetails prj, bool onlyHeaders = false)
        {
            DataSet dsObsLocal = dsObs;

            bool success = ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                // Update Headers table
                using (SqlCeTransaction transactionHeaders = connection.BeginTransaction())
                {
                    try
                    {
                        UpdateTable(connection, transactionHeaders, dsObsLocal.Tables["Headers"], "Headers");
                        transactionHeaders.Commit();
                        LogInfo("Headers updated successfully.");
                    }
                    catch (Exception ex)
                    {
                        transactionHeaders.Rollback();
                        LogError($"Failed to update headers: {ex.Message}");
                        return false; // Early exit if headers update fails
                    }
                }

                // Update Observations table if onlyHeaders is false
                if (!onlyHeaders)
                {
                    using (SqlCeTransaction transactionObservations = connection.BeginTransaction())
                    {
                        try
                        {
                            // This column list must match the one in GetProjectData so the
                            // builder's UPDATE covers the columns the DataSet holds. Image is left
                            // out, so saving observations does not rewrite stored pictures.
                            const string obsCommandText = @"SELECT ObservationIndex, HeaderIndex, Frame, Code, Posistion, Specifics, Comments, ClockFromAt, ClockFromTo, Percentage, mm1, mm2, ChagesTo, IsContinous, DefectEnd, Joint, CodeExtension, VideoRef, Sync, ComputedGrade, Score, OPComputedGrade, OPScore, STRComputedGrade, STRScore FROM [Observations]";
                            SqlCeDataAdapter adObs = new SqlCeDataAdapter(obsCommandText, connection);
                            SqlCeCommandBuilder cb = new SqlCeCommandBuilder(adObs) { QuotePrefix = "[", QuoteSuffix = "]" };
                            adObs.UpdateCommand = cb.GetUpdateCommand();
                            adObs.UpdateCommand.Transaction = transactionObservations;
                            adObs.Update(dsObsLocal.Tables["Observations"]);

                            transactionObservations.Commit();
                            LogInfo("Observations updated successfully.");
                        }
                        catch (Exception ex)
                        {
                            transactionObservations.Rollback();
                            LogError($"Failed to update observations: {ex.Message}");
                            return false; // Early exit if observations update fails
                        }
                    }
                }

                return true; // Successfully updated
            });

            dsObs = dsObsLocal;
            return success;
        }


        /// <summary>
        /// Loads Headers and Observations of a project into a new DataSet with keys and a
        /// header-to-observation relation. InitProject runs first, so this call may choose the
        /// observation file, upgrade the schema or show dialogs. When InitProject fails the method
        /// returns false and leaves dsObs untouched. Headers are read with all columns,
        /// Observations with the fixed list that leaves out Image.
        /// </summary>
        public static bool GetProjectData(ref DataSet dsObs, Utils.ProjectDetails prj)
        {
            if (!InitProject(prj))
            {
                return false;
            }

            DataSet dataSetLocal = new DataSet();

            bool success = ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                // Query for headers
                SqlCeCommand commandHeaders = new SqlCeCommand("SELECT * FROM [Headers]", connection);
                SqlCeCommand commandObservations = new SqlCeCommand(
                    "SELECT ObservationIndex, HeaderIndex, Frame, Code, Posistion, Specifics, Comments, ClockFromAt, ClockFromTo, Percentage, mm1, mm2, ChagesTo, IsContinous, DefectEnd, Joint, CodeExtension, VideoRef, Sync, ComputedGrade, Score, OPComputedGrade, OPScore, STRComputedGrade, STRScore FROM [Observations]",
                    connection);

                SqlCeDataAdapter adapterHeaders = new SqlCeDataAdapter(commandHeaders);
                SqlCeDataAdapter adapterObservations = new SqlCeDataAdapter(commandObservations);

                DataSet dataSetHeaders = new DataSet();
                DataSet dataSetObservations = new DataSet();

                adapterHeaders.Fill(dataSetHeaders, "Headers");
                adapterObservations.Fill(dataSetObservations, "Observations");

                // Merge the data into the main dataset
                dataSetLocal.Merge(dataSetHeaders);
                dataSetLocal.Merge(dataSetObservations);

                // Add constraints and relations
                AddConstraintsAndRelations(dataSetLocal);

                return true;
            });

            dsObs = dataSetLocal;
            return success;
        }

        private static void AddConstraintsAndRelations(DataSet dsObs)
        {
            // Adds HeaderIndex as the Headers primary key, ObservationIndex with HeaderIndex as
            // the Observations key, a cascading foreign key and a relation named headertoobs. Each
            // step checks by name first, so running this again on the same DataSet adds nothing.
            // With EnforceConstraints on, an observation whose HeaderIndex has no header makes the
            // call throw.
            if (!dsObs.Tables["Headers"].Constraints.Contains("HeadersPrimaryKey"))
            {
                dsObs.Tables["Headers"].Constraints.Add(new UniqueConstraint("HeadersPrimaryKey", dsObs.Tables["Headers"].Columns["HeaderIndex"], true));
            }

            if (!dsObs.Tables["Observations"].Constraints.Contains("ObservationsKey"))
            {
                DataColumn[] columns = new DataColumn[]
                {
            dsObs.Tables["Observations"].Columns["ObservationIndex"],
            dsObs.Tables["Observations"].Columns["HeaderIndex"]
                };
                dsObs.Tables["Observations"].Constraints.Add("ObservationsKey", columns, true);
            }

            if (!dsObs.Tables["Observations"].Constraints.Contains("FK_Headers_Observations"))
            {
                // Cascade rules: deleting header 4 removes its observations with HeaderIndex 4,
                // and changing that header's index from 4 to 7 rewrites theirs to 7.
                ForeignKeyConstraint foreignKeyConstraint = new ForeignKeyConstraint(
                    "FK_Headers_Observations",
                    dsObs.Tables["Headers"].Columns["HeaderIndex"],
                    dsObs.Tables["Observations"].Columns["HeaderIndex"])
                {
                    DeleteRule = Rule.Cascade,
                    UpdateRule = Rule.Cascade
                };
                dsObs.Tables["Observations"].Constraints.Add(foreignKeyConstraint);
            }

            if (!dsObs.Relations.Contains("headertoobs"))
            {
                // Nested makes WriteXml place each header's observations inside the header's
                // element.
                DataRelation dataRelation = new DataRelation("headertoobs",
                    dsObs.Tables["Headers"].Columns["HeaderIndex"],
                    dsObs.Tables["Observations"].Columns["HeaderIndex"])
                {
                    Nested = true
                };
                dsObs.Relations.Add(dataRelation);
            }

            dsObs.EnforceConstraints = true;
        }


        /// <summary>
        /// Stores a picture for the observation keyed by obsid and headid, or clears it when bmp is
        /// null. The picture is compressed to the flagged JPEG layout. If that fails it is stored
        /// as PNG bytes, whose first byte is not the flag, so DecompressImage reads them through
        /// its plain-image path. Returns true when a row matched both keys.
        /// </summary>
        public static bool UpdateObsImage(Utils.ProjectDetails prj, Bitmap bmp, int obsid, int headid)
        {
            return ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                byte[] imageBytes = null;

                if (bmp != null)
                {
                    using (Bitmap bmpCopy = new Bitmap(bmp)) // Create a copy to avoid locking
                    {
                        imageBytes = CompressImage(bmpCopy);

                        if (imageBytes == null) // Fallback if compression fails
                        {
                            LogError("Failed to compress image. Falling back to uncompressed storage.");
                            using (MemoryStream ms = new MemoryStream())
                            {
                                bmpCopy.Save(ms, ImageFormat.Png);
                                imageBytes = ms.ToArray();
                            }
                        }
                    }
                }

                const string commandText = @"UPDATE [Observations] 
                     SET [Image] = @Image 
                     WHERE [ObservationIndex] = @ObsId AND [HeaderIndex] = @HeaderId";

                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                command.Parameters.AddWithValue("@Image", imageBytes ?? (object)DBNull.Value);
                command.Parameters.AddWithValue("@ObsId", obsid);
                command.Parameters.AddWithValue("@HeaderId", headid);

                int result = command.ExecuteNonQuery();

                return result > 0;
            });
        }

        /// <summary>
        /// Reads and decodes the picture of one observation; null when the row is missing, its
        /// Image is NULL or decoding fails.
        /// </summary>
        public static Bitmap GetObsImage(Utils.ProjectDetails prj, int obsid, int headid)
        {
            return ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                const string commandText = @"SELECT [Image] 
                     FROM [Observations] 
                     WHERE [ObservationIndex] = @ObsId AND [HeaderIndex] = @HeaderId";

                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                command.Parameters.AddWithValue("@ObsId", obsid);
                command.Parameters.AddWithValue("@HeaderId", headid);

                object result = command.ExecuteScalar();

                if (result != null && result != DBNull.Value)
                {
                    return DecompressImage((byte[])result);
                }
                else
                {
                    LogWarning("No image found for the specified observation");
                    return null;
                }
            });
        }

        /// <summary>
        /// Copies a video into the project folder and registers it. While a file of that name
        /// exists an underscore is prefixed, e.g. clip.avi, then _clip.avi, then __clip.avi.
        /// VideoId stores the name as given, and Video stores the full path actually written.
        /// addedVideoName gets the given name only when the row was inserted, else the empty
        /// string.
        /// </summary>
        public static bool AddVideo(Utils.ProjectDetails prj, string sSource, string name, out string addedVideoName)
        {
            string localAddedVideoName = string.Empty;

            bool result = ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                string destinationPath = Path.Combine(prj.StrLocation, name);
                while (File.Exists(destinationPath))
                {
                    destinationPath = Path.Combine(prj.StrLocation, "_" + Path.GetFileName(destinationPath));
                }

                // Copy the video to the destination
                File.Copy(sSource, destinationPath, true);

                // Insert video details into the database
                const string commandText = @"INSERT INTO Videos (VideoId,Video) VALUES (@VideoId,@Video)";
                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                command.Parameters.AddWithValue("@VideoId", name);
                command.Parameters.AddWithValue("@Video", destinationPath);

                int rowsAffected = command.ExecuteNonQuery();
                if (rowsAffected > 0)
                {
                    localAddedVideoName = name;
                    return true;
                }

                return false;
            });

            addedVideoName = localAddedVideoName;
            return result;
        }

        /// <summary>
        /// Deletes a video's file and its Videos row. The file is found by the file name of the
        /// stored path joined to the current project folder, so a project that was moved still
        /// finds its videos. Without a stored path the id itself is used as the file name. A failed
        /// file delete is logged and the row is still removed; the result is true when a row was
        /// deleted.
        /// </summary>
        public static bool DeleteVideo(Utils.ProjectDetails prj, string nVidId)
        {
            return ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                SqlCeCommand pathCommand = new SqlCeCommand("SELECT Video FROM Videos WHERE VideoId = @VideoId", connection);
                pathCommand.Parameters.AddWithValue("@VideoId", nVidId);
                object storedPath = pathCommand.ExecuteScalar();
                string sPath = storedPath != null && storedPath != DBNull.Value
                    ? Path.Combine(prj.StrLocation, Path.GetFileName(storedPath.ToString()))
                    : GetVideo(prj, nVidId);

                if (sPath != null)
                {
                    try
                    {
                        // Ensure the file exists before attempting to delete it
                        if (File.Exists(sPath))
                        {
                            File.Delete(sPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogError($"Failed to delete video file: {ex.Message}");
                    }

                    const string commandText = @"DELETE FROM Videos WHERE VideoId = @VideoId";

                    SqlCeCommand command = new SqlCeCommand(commandText, connection);
                    command.Parameters.AddWithValue("@VideoId", nVidId);

                    int result = command.ExecuteNonQuery();
                    return result > 0;
                }
                return false;
            });
        }

        /// <summary>
        /// Adds or removes one reference to a video in Videos.Refs; decrementing stops at zero,
        /// e.g. 3 becomes 2 and 0 stays 0. The current count is read through GetVideoRef on a
        /// second connection before the update runs on this one. Returns true when a row was
        /// updated, so an unknown id gives false.
        /// </summary>
        public static bool UpdateVideoRef(string nVidId, bool bPositive, Utils.ProjectDetails prj)
        {
            return ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                // Get the current reference count
                int currentRef = GetVideoRef(nVidId, prj);
                if (currentRef == -1)
                {
                    return false;
                }

                // Update the reference count
                currentRef = bPositive ? currentRef + 1 : Math.Max(0, currentRef - 1);

                // Prepare SQL command to update the reference count
                const string commandText = @"UPDATE [Videos] SET [Refs] = @Refs WHERE [VideoId] = @VideoId";

                using (SqlCeCommand command = new SqlCeCommand(commandText, connection))
                {
                    command.Parameters.AddWithValue("@Refs", currentRef);
                    command.Parameters.AddWithValue("@VideoId", nVidId);

                    int result = command.ExecuteNonQuery();
                    return result > 0;
                }
            });
        }

        /// <summary>
        /// Returns the Refs value of a video, or 0 when no row has that id.
        /// </summary>
        public static int GetVideoRef(string nVidId, Utils.ProjectDetails prj)
        {
            return ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                const string commandText = @"SELECT Refs FROM Videos WHERE VideoId = @VideoId";
                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                command.Parameters.AddWithValue("@VideoId", nVidId);

                object result = command.ExecuteScalar();
                return result == null ? 0 : Convert.ToInt32(result);
            });
        }

        /// <summary>
        /// Overwrites every field except the name of the contractor row whose Id is cnt.NIndex in
        /// text form. Null strings are stored as NULL. A missing logo or certificate image is
        /// stored as SerializeDefaultByteArray bytes. Returns true when a row matched.
        /// </summary>
        public static bool UpdateContractor(Utils.Contractor cnt)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            return ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                const string commandText = @"
                    UPDATE [Contractors] SET 
                    [Contact] = @Contact, [Location] = @Location, [Town] = @Town,
                    [State] = @State, [Zip] = @Zip, [Tel] = @Tel, [Mobile] = @Mobile,
                    [Email] = @Email, [Fax] = @Fax, [Logo] = @Logo, [Web] = @Web,
                    [Surveyor] = @Surveyor, [Certificate] = @Certificate, [CertificateImage] = @CertificateImage
                    WHERE [Id] = @Id";

                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                AddContractorParameters(command, cnt);

                int result = command.ExecuteNonQuery();
                return result > 0;
            });
        }

        /// <summary>
        /// Deletes the contractor row whose Id matches cnt.NIndex; true when a row was removed.
        /// </summary>
        public static bool KillContractor(Utils.Contractor cnt)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            return ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                const string commandText = @"DELETE FROM [Contractors] WHERE [Id] = @Id";
                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                command.Parameters.AddWithValue("@Id", cnt.NIndex);

                int result = command.ExecuteNonQuery();
                return result > 0;
            });
        }

        /// <summary>
        /// Returns General.ActiveContractor as text, or the empty string when it is NULL. It also
        /// refreshes alContractors with every contractor through GetContractorCount.
        /// </summary>
        public static string DefaultContractor(ref ArrayList alContractors)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            string defaultContractor = ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                const string commandText = @"SELECT [ActiveContractor] FROM [General]";
                SqlCeCommand command = new SqlCeCommand(commandText, connection);

                object result = command.ExecuteScalar();
                return result != DBNull.Value ? result.ToString() : "";
            });

            GetContractorCount(ref alContractors);

            return defaultContractor;
        }

        /// <summary>
        /// Convenience overloads that pass a throwaway list and return only the result.
        /// </summary>
        public static string DefaultContractor()
        {
            ArrayList alContractors = new ArrayList();
            return DefaultContractor(ref alContractors);
        }

        public static int GetContractorCount()
        {
            ArrayList alContractors = new ArrayList();
            return GetContractorCount(ref alContractors);
        }



        /// <summary>
        /// Finds the contractor named by the Contractor column of the project's first Project row,
        /// matched against NIndex, or null when none has that index. If the row, the column or the
        /// number is missing or invalid, the catch returns the first contractor in local.sdf
        /// instead, or null when there are none.
        /// </summary>
        public static Utils.Contractor GetProjectContractor(Utils.ProjectDetails prj)
        {
            DataSet dsProj = new DataSet();

            GetProjectSpecifics(prj, ref dsProj);

            ArrayList alContractors = new ArrayList();
            GetContractorCount(ref alContractors);

            try
            {
                long contractorIndex = Convert.ToInt64(dsProj.Tables["Project"].Rows[0]["Contractor"].ToString());

                return alContractors.Cast<Utils.Contractor>().FirstOrDefault(cnt => cnt.NIndex == contractorIndex);
            }
            catch
            {
                return alContractors.Count > 0 ? (Utils.Contractor)alContractors[0] : null;
            }
        }


        /// <summary>
        /// Encodes a bitmap as JPEG and prefixes the flag byte 1 that DecompressImage,
        /// IsImageCompressed and TryDeserializeCompressedImage test for. Size is judged by the PNG
        /// encoding from GetImageSize. Up to 102400 bytes (100 KiB) the default JPEG settings are
        /// used, and larger images get quality 75. For example, a 300000-byte PNG gets quality 75,
        /// and a 40000-byte JPEG becomes a 40001-byte array. Returns null, after logging, on null
        /// input or any encoding error.
        /// </summary>
        private static byte[] CompressImage(Bitmap originalImage)
        {
            if (originalImage == null)
            {
                LogError("CompressImage: Received a null image.");
                return null;
            }

            using (Bitmap imageCopy = new Bitmap(originalImage))
            {
                try
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // GetImageSize returns 0 when it fails, which falls into the small-image
                        // branch.
                        long initialSize = GetImageSize(imageCopy);
                        LogDebug($"CompressImage: Original image size is {initialSize} bytes.");

                        if (initialSize <= 102400)
                        {
                            // Image is small enough, save without quality setting
                            imageCopy.Save(ms, ImageFormat.Jpeg);
                        }
                        else
                        {
                            ImageCodecInfo jpegCodecInfo = GetEncoder(ImageFormat.Jpeg);
                            if (jpegCodecInfo == null)
                            {
                                LogWarning("CompressImage: JPEG encoder not found. Saving image without compression.");
                                imageCopy.Save(ms, ImageFormat.Jpeg);
                            }
                            else
                            {
                                LogDebug("CompressImage: JPEG encoder found, compressing image.");
                                EncoderParameters encoderParameters = new EncoderParameters(1);
                                encoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 75L);
                                imageCopy.Save(ms, jpegCodecInfo, encoderParameters);
                            }
                        }

                        byte[] compressedData = ms.ToArray();
                        // One extra byte holds the flag, and the JPEG bytes follow from index 1.
                        byte[] resultData = new byte[compressedData.Length + 1];
                        resultData[0] = 1; // Flag to indicate compressed image
                        Array.Copy(compressedData, 0, resultData, 1, compressedData.Length);

                        LogDebug($"CompressImage: Compressed image size is {compressedData.Length} bytes.");
                        return resultData;
                    }
                }
                catch (ArgumentNullException ex)
                {
                    LogError($"CompressImage: ArgumentNullException - {ex.Message}");
                    return null;
                }
                catch (Exception ex)
                {
                    LogError($"CompressImage: Error compressing image: {ex.Message}");
                    return null;
                }
            }
        }

        /// <summary>
        /// A copy of the picture in the stream that no longer needs the stream, so it can still be
        /// drawn or saved after the stream is closed.
        /// </summary>
        private static Bitmap DetachedBitmap(Stream stream)
        {
            using (var loaded = new Bitmap(stream))
            {
                return new Bitmap(loaded);
            }
        }

        /// <summary>
        /// Turns stored bytes back into a Bitmap. A first byte of 1 means the flagged JPEG layout,
        /// and the remaining bytes are decoded. Otherwise the bytes are tried as a serialized
        /// Bitmap and then as a plain image file. Each result is detached from its stream. Returns
        /// null for null or empty input or when decoding fails.
        /// </summary>
        private static Bitmap DecompressImage(byte[] imageData)
        {
            if (imageData == null || imageData.Length == 0)
            {
                LogError("Image data is null or empty");
                return null;
            }

            try
            {
                if (imageData[0] == 1)
                {
                    // Compressed image data
                    byte[] actualData = new byte[imageData.Length - 1];
                    Array.Copy(imageData, 1, actualData, 0, imageData.Length - 1);

                    using (MemoryStream ms = new MemoryStream(actualData))
                    {
                        return DetachedBitmap(ms);
                    }
                }
                else
                {
                    // Uncompressed image data
                    Bitmap serialized = ReadSerializedBitmap(imageData);
                    if (serialized != null)
                    {
                        return serialized;
                    }

                    using (MemoryStream ms = new MemoryStream(imageData))
                    {
                        return DetachedBitmap(ms);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError($"Error decompressing image: {ex.Message}");
                return null;
            }
        }

        // Reads the image bytes of a Bitmap stored in the binary serialization format:
        // the byte array record holding the image is the last record before the end marker.
        private static Bitmap ReadSerializedBitmap(byte[] data)
        {
            // Rejects data too short for a 10-byte record head plus the final byte, and data whose
            // last byte is not 0x0B.
            if (data == null || data.Length < 11 || data[data.Length - 1] != 0x0B)
            {
                return null;
            }

            // Looks for a byte 0x0F with 0x02 nine bytes later. The four bytes at i+5 are read
            // with BitConverter as the length, which is accepted only when the image bytes from
            // i+10 run exactly up to the last byte. For a 100-byte array matching at i=20, the
            // image starts at 30 and the length must be 100-1-30 = 69.
            for (int i = 0; i + 10 <= data.Length - 1; i++)
            {
                if (data[i] != 0x0F || data[i + 9] != 0x02) continue;

                int length = BitConverter.ToInt32(data, i + 5);
                if (length > 0 && length == data.Length - 1 - (i + 10))
                {
                    using (MemoryStream ms = new MemoryStream(data, i + 10, length))
                    {
                        return DetachedBitmap(ms);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Codec list filled on the first GetEncoder call and then shared by every caller.
        /// </summary>
        private static ImageCodecInfo[] _encoders = null;


        /// <summary>
        /// Returns the codec whose FormatID equals the format's Guid, or null when none matches.
        /// </summary>
        private static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            if (_encoders == null)
            {
                _encoders = ImageCodecInfo.GetImageDecoders();
            }

            return _encoders.FirstOrDefault(codec => codec.FormatID == format.Guid);
        }

        /// <summary>
        /// Measures an image as the length of its PNG encoding in memory; CompressImage uses it to
        /// choose the JPEG quality. Returns 0, after logging, if encoding fails.
        /// </summary>
        private static long GetImageSize(Bitmap image)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    image.Save(stream, ImageFormat.Png); // Save as PNG to get uncompressed size
                    return stream.Length;
                }
            }
            catch (Exception ex)
            {
                LogError($"GetImageSize: Error while getting image size: {ex.Message}");
                return 0;
            }
        }


        /// <summary>
        /// Adds or removes one reference to an observation code in Codes.Refs, keeping the count at
        /// zero or above. GetObservationRef reads the current value over its own connection before
        /// this connection writes it. Returns true when a Codes row has that code.
        /// </summary>
        public static bool UpdateObservationRef(string strOb, bool bPositive)
        {
            if (!_bObsReady)
            {
                throw new DataManagerNotReadyException("The observation database is not ready");
            }

            return ExecuteWithConnection(GetConnectionString(_strObsDbPath), connection =>
            {
                // Get the current reference count
                int currentRef = GetObservationRef(strOb);
                currentRef = bPositive ? currentRef + 1 : Math.Max(0, currentRef - 1);

                // Prepare SQL command to update the reference count
                const string commandText = @"UPDATE [Codes] SET [Refs] = @Refs WHERE [Code] = @Code";

                using (SqlCeCommand command = new SqlCeCommand(commandText, connection))
                {
                    command.Parameters.AddWithValue("@Refs", currentRef);
                    command.Parameters.AddWithValue("@Code", strOb);

                    int result = command.ExecuteNonQuery();
                    return result > 0;
                }
            });
        }
        /// <summary>
        /// Sets Refs to 0 on every code. Returns true when any rows were updated, so an empty Codes
        /// table gives false.
        /// </summary>
        public static bool ClearAllObservationRefs()
        {
            if (!_bObsReady)
            {
                throw new DataManagerNotReadyException("The observation database is not ready");
            }

            return ExecuteWithConnection(GetConnectionString(_strObsDbPath), connection =>
            {
                const string commandText = @"UPDATE [Codes] SET [Refs] = 0";
                SqlCeCommand command = new SqlCeCommand(commandText, connection);

                int result = command.ExecuteNonQuery();
                return result > 0;
            });
        }

        /// <summary>
        /// Returns Codes.Refs for a code, or 0 when the code is not found.
        /// </summary>
        public static int GetObservationRef(string strCode)
        {
            if (!_bObsReady)
            {
                throw new DataManagerNotReadyException("The observation database is not ready");
            }

            return ExecuteWithConnection(GetConnectionString(_strObsDbPath), connection =>
            {
                const string commandText = @"SELECT [Refs] FROM [Codes] WHERE [Code] = @Code";
                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                command.Parameters.AddWithValue("@Code", strCode);

                object refCountObj = command.ExecuteScalar();
                return refCountObj == null ? 0 : Convert.ToInt32(refCountObj);
            });
        }


        /// <summary>
        /// Stores the colour of grades 1 to 5 in the settings grade1 to grade5 and saves the
        /// settings; any other grade returns false and changes nothing. Color.FromArgb reads nRgb
        /// as a 32-bit ARGB value, so the top byte is alpha. For example, 0xFFFF0000 is opaque red,
        /// while 0x00FF0000 is red with alpha 0.
        /// </summary>
        public static bool SetGradeColour(int nGrade, int nRgb)
        {
            if (nGrade < 1 || nGrade > 5)
            {
                return false;
            }

            Color newColor = Color.FromArgb(nRgb);
            string settingName = $"grade{nGrade}";

            // Save the updated color to application settings
            Properties.Settings.Default[settingName] = newColor;
            Properties.Settings.Default.Save();

            return true;
        }

        /// <summary>
        /// Reads the colour saved by SetGradeColour; grades outside 1 to 5 give black. The stored
        /// setting is cast to Color.
        /// </summary>
        public static Color GetGradeColour(int nCol)
        {
            if (nCol < 1 || nCol > 5)
            {
                return Color.Black; // Default color
            }

            string settingName = $"grade{nCol}";
            return (Color)Properties.Settings.Default[settingName];
        }

        /// <summary>
        /// Built-in grade colours: 1 turquoise, 2 deep sky blue, 3 orange RGB 255,153,0, 4 and 5
        /// both red, and black for any other value.
        /// </summary>
        public static Color GetDefaultGradeColour(int nGrade)
        {
            switch (nGrade)
            {
                case 1:
                    return Color.Turquoise;
                case 2:
                    return Color.DeepSkyBlue;
                case 3:
                    return Color.FromArgb(255, 153, 000);
                case 4:
                    return Color.Red;
                case 5:
                    return Color.Red;
                default:
                    return Color.Black;
            }
        }


        /// <summary>
        /// Saves the five observation tables back to the observation file in one transaction. A
        /// failure rolls every table back and is rethrown as DataAccessException. Codes, Groups and
        /// Profiles are written before the membership tables that refer to them.
        /// </summary>
        public static void UpdateObservationSpecifics(DataSet dsObs)
        {
            if (!_bObsReady)
            {
                throw new DataManagerNotReadyException("The observation database is not ready");
            }

            ExecuteWithConnection(GetConnectionString(_strObsDbPath), connection =>
            {
                using (SqlCeTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        UpdateObservationTable(connection, transaction, dsObs.Tables["Codes"], "Codes");
                        UpdateObservationTable(connection, transaction, dsObs.Tables["Groups"], "Groups");
                        UpdateObservationTable(connection, transaction, dsObs.Tables["Profiles"], "Profiles");
                        UpdateObservationTable(connection, transaction, dsObs.Tables["GroupMembership"], "GroupMembership");
                        UpdateObservationTable(connection, transaction, dsObs.Tables["ProfileMembership"], "ProfileMembership");

                        transaction.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        throw new DataAccessException(ex.Message);
                    }
                }
            });
        }

        /// <summary>
        /// Same steps as UpdateTable, used for the observation tables.
        /// </summary>
        private static void UpdateObservationTable(SqlCeConnection connection, SqlCeTransaction transaction, DataTable dataTable, string tableName)
        {
            SqlCeDataAdapter ad = new SqlCeDataAdapter($"SELECT * FROM [{tableName}]", connection);
            SqlCeCommandBuilder cb = new SqlCeCommandBuilder(ad) { QuotePrefix = "[", QuoteSuffix = "]" };
            ad.UpdateCommand = cb.GetUpdateCommand();
            ad.UpdateCommand.Transaction = transaction;
            ad.Update(dataTable);
        }


        /// <summary>
        /// Loads the five observation tables from any observation file path for importing. It does
        /// not touch the loaded observation state or its ready flag. Unlike
        /// GetObservationSpecifics, Codes are not sorted and the relations are named
        /// FK_parent_child, e.g. FK_Groups_GroupMembership.
        /// </summary>
        public static void GetImportObservationSpecifics(ref DataSet dsObs, string sPath)
        {
            string connectionString = GetConnectionString(sPath);

            DataSet dsObsLocal = new DataSet();

            ExecuteWithConnection(connectionString, connection =>
            {
                var tables = new (string tableName, string query)[]
                {
            ("Codes", "SELECT * FROM [Codes]"),
            ("GroupMembership", "SELECT * FROM [GroupMembership]"),
            ("Groups", "SELECT * FROM [Groups]"),
            ("ProfileMembership", "SELECT * FROM [ProfileMembership]"),
            ("Profiles", "SELECT * FROM [Profiles]")
                };

                foreach (var (tableName, query) in tables)
                {
                    SqlCeDataAdapter adapter = new SqlCeDataAdapter(query, connection);
                    adapter.Fill(dsObsLocal, tableName);
                }

                AddObservationConstraints(dsObsLocal);

                return true;
            });

            dsObs = dsObsLocal;
        }

        /// <summary>
        /// Adds the same keys and relations as AddConstraints, named through
        /// AddObservationRelation. Duplicate names or membership rows naming a missing profile,
        /// group or code make it throw.
        /// </summary>
        private static void AddObservationConstraints(DataSet dsObs)
        {
            dsObs.Tables["Profiles"].Constraints.Add(new UniqueConstraint(dsObs.Tables["Profiles"].Columns["Name"], true));
            dsObs.Tables["Groups"].Constraints.Add(new UniqueConstraint(dsObs.Tables["Groups"].Columns["Name"], true));
            dsObs.Tables["Codes"].Constraints.Add(new UniqueConstraint(dsObs.Tables["Codes"].Columns["Code"], true));

            AddObservationRelation(dsObs, "Profiles", "Name", "ProfileMembership", "ProfileName");
            AddObservationRelation(dsObs, "Groups", "Name", "ProfileMembership", "GroupName");
            AddObservationRelation(dsObs, "Groups", "Name", "GroupMembership", "GroupName");
            AddObservationRelation(dsObs, "Codes", "Code", "GroupMembership", "CodeName");

            dsObs.EnforceConstraints = true;
        }

        /// <summary>
        /// Adds a relation named after its two tables, e.g. Codes and GroupMembership give
        /// FK_Codes_GroupMembership. The relation also creates the matching foreign key on the
        /// child column.
        /// </summary>
        private static void AddObservationRelation(DataSet dsObs, string parentTable, string parentColumn, string childTable, string childColumn)
        {
            dsObs.Relations.Add(new DataRelation($"FK_{parentTable}_{childTable}",
                dsObs.Tables[parentTable].Columns[parentColumn],
                dsObs.Tables[childTable].Columns[childColumn]));
        }


        /// <summary>
        /// Looks up a reference in the table named by context and returns it as
        /// "[REFERENCE]:DEFINITION", e.g. reference X1 with definition Text gives "[X1]:Text". A
        /// null or blank reference is returned as given without a query. An unknown reference
        /// returns the reference itself. The table name is bracket-quoted and the value is passed
        /// as a parameter.
        /// </summary>
        public static string GetDefinitionByReference(string reference, string context)
        {
            if (!_bObsReady)
            {
                throw new DataManagerNotReadyException("The observation database is not ready");
            }

            if (reference == null || reference.Trim() == "")
            {
                return reference;
            }

            return ExecuteWithConnection(GetConnectionString(_strObsDbPath), connection =>
            {
                const string queryTemplate = "SELECT '[' + REFERENCE + ']:' + DEFINITION FROM [{0}] WHERE Reference = @reference";
                SqlCeCommand command = new SqlCeCommand(string.Format(queryTemplate, QuoteIdentifier(context)), connection);
                command.Parameters.AddWithValue("@reference", reference);

                object result = command.ExecuteScalar();
                return result == null ? reference : result.ToString();
            });
        }

        /// <summary>
        /// Fills a combo box from the observation file. StartNode and EndNode list the first column
        /// of flagged Codes rows ordered by System. Any other context names a table whose entries
        /// appear as "[REFERENCE]:DEFINITION" in reference order. NULL entries are skipped, and for
        /// Standard the item "[MSCC4]:MSCC4" is left out. The box is refilled only after the query
        /// finishes; EndNode selects MHF when present, other contexts the first item.
        /// </summary>
        public static void GetListData(ref System.Windows.Forms.ComboBox comBox, string sContext)
        {
            if (!_bObsReady)
            {
                throw new DataManagerNotReadyException("The observation database is not ready");
            }

            List<string> localItems = new List<string>();

            ExecuteWithConnection(GetConnectionString(_strObsDbPath), connection =>
            {
                string query = GetListDataQuery(sContext);

                using (SqlCeCommand command = new SqlCeCommand(query, connection))
                using (SqlCeDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(0))
                        {
                            string item = reader.GetString(0);
                            if (sContext == "Standard" && item == "[MSCC4]:MSCC4") continue;
                            localItems.Add(item);
                        }
                    }
                }

                return true;
            });

            comBox.Items.Clear();
            comBox.Items.AddRange(localItems.ToArray());

            if (comBox.Items.Count > 0)
            {
                if (sContext == "EndNode")
                {
                    int mhfIndex = comBox.FindStringExact("MHF");
                    comBox.SelectedIndex = mhfIndex != -1 ? mhfIndex : 0;
                }
                else
                {
                    comBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Chooses the query for GetListData. Any context other than the two node names is used as
        /// a table name, bracket-quoted by QuoteIdentifier.
        /// </summary>
        private static string GetListDataQuery(string sContext)
        {
            switch (sContext)
            {
                case "StartNode":
                    return "SELECT * FROM [Codes] WHERE StartNode = 1 ORDER BY System";
                case "EndNode":
                    return "SELECT * FROM [Codes] WHERE EndNode = 1 ORDER BY System";
                default:
                    return $"SELECT '[' + REFERENCE + ']:' + DEFINITION FROM [{QuoteIdentifier(sContext)}] ORDER BY REFERENCE ASC";
            }
        }

        /// <summary>
        /// Re-selects the observation file at _strObsDbPath and marks it ready without opening it.
        /// Returns false when the file is missing or no path has been set. LoadedObsPath follows
        /// the same path.
        /// </summary>
        public static bool ReloadObs()
        {
            if (!File.Exists(_strObsDbPath))
            {
                return false;
            }

            _dbObs = new SqlCeConnection(GetConnectionString(_strObsDbPath));
            _bObsReady = true;

            LoadedObsPath = _strObsDbPath;

            return true;
        }

        /// <summary>
        /// True when the project folder holds its own observations.sdf.
        /// </summary>
        public static bool ProjectHasObsDataBase(Utils.ProjectDetails prj)
        {
            string filePath = Path.Combine(prj.StrLocation, "observations.sdf");
            return File.Exists(filePath);
        }

        /// <summary>
        /// Switches the observation state to the project's own observations.sdf. The path and ready
        /// flag are set before an open test. If the test fails only the flag is cleared, so
        /// _strObsDbPath and LoadedObsPath keep naming the project file. Returns false when the
        /// file is missing or cannot be opened.
        /// </summary>
        public static bool LoadProjectObservationsDatabase(Utils.ProjectDetails prj)
        {
            string strDbPath = Path.Combine(prj.StrLocation, "observations.sdf");

            if (!File.Exists(strDbPath))
            {
                return false;
            }

            _strObsDbPath = strDbPath;
            _bObsReady = true;
            LoadedObsPath = strDbPath;

            // Test connection
            try
            {
                ExecuteWithConnection(GetConnectionString(strDbPath), connection => true);
            }
            catch
            {
                _bObsReady = false;
                return false;
            }

            return true;
        }


        /// <summary>
        /// Gives a project its own copy of the observation file in use, switches to that copy and
        /// resets every code's Refs in it to zero. Throws when the project already has
        /// observations.sdf. LoadProjectObservationsDatabase has already moved _strObsDbPath to the
        /// copy, so ClearAllObservationRefs and ReloadObs act on the copy, not the shared file.
        /// </summary>
        public static bool MergeObservationsWithProject(Utils.ProjectDetails prj)
        {
            try
            {
                string strTarget = Path.Combine(prj.StrLocation, "observations.sdf");

                if (File.Exists(strTarget))
                {
                    throw new Exception("A project observation database already exists in the selected destination. Project folders must be unique.");
                }

                File.Copy(_strObsDbPath, strTarget);

                LoadProjectObservationsDatabase(prj);

                ClearAllObservationRefs();
                ReloadObs();

                return true;
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Recompresses a project's observation pictures in place, reporting progress to worker and
        /// returning a text summary through sbResults. project.sdf is first copied to project.back,
        /// replacing any earlier backup. Failures are reported at 0 percent and added to the
        /// summary instead of being thrown. worker must have WorkerReportsProgress set, because
        /// ReportProgress throws otherwise.
        /// </summary>
        public static void CompressProjectObsImages(Utils.ProjectDetails prj, ref StringBuilder sbResults, BackgroundWorker worker)
        {
            string connectionString = GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf"));
            string dbPath = Path.Combine(prj.StrLocation, "project.sdf");
            string backupPath = Path.Combine(prj.StrLocation, "project.back");
            StringBuilder localSbResults = new StringBuilder();

            try
            {
                // Create a backup of the database before making changes
                File.Copy(dbPath, backupPath, true);
                string backupMessage = $"Backup created: {backupPath}";
                worker.ReportProgress(0, backupMessage);

                long initialSize = new FileInfo(dbPath).Length;

                ExecuteWithConnection(connectionString, connection =>
                {
                    int totalImages = GetTotalImagesCount(connection);
                    int compressedCount = CompressImages(connection, totalImages, worker, localSbResults);

                    // Closed before the file size is measured. The finally in
                    // ExecuteWithConnection then finds the connection already closed and does
                    // nothing more.
                    connection.Close(); // Ensure database is properly closed

                    long finalSize = new FileInfo(dbPath).Length;
                    ReportCompressionResults(dbPath, compressedCount, totalImages, initialSize, finalSize, localSbResults);

                    worker.ReportProgress(100, localSbResults.ToString());
                    return true;
                });
            }
            catch (Exception ex)
            {
                string errorMessage = "Failed to compress project images: " + ex.Message;
                worker.ReportProgress(0, errorMessage);
                localSbResults.AppendLine(errorMessage);
            }

            sbResults = localSbResults;
        }

        /// <summary>
        /// Counts observations that have a picture; SQL Server Compact returns COUNT(*) as an int.
        /// </summary>
        private static int GetTotalImagesCount(SqlCeConnection connection)
        {
            SqlCeCommand totalImagesCmd = new SqlCeCommand("SELECT COUNT(*) FROM [Observations] WHERE Image IS NOT NULL", connection);
            return (int)totalImagesCmd.ExecuteScalar();
        }

        /// <summary>
        /// Walks every observation with a picture. Pictures that already carry the flag byte are
        /// left alone. The others are decoded, recompressed and written back only when the new
        /// bytes are smaller, so a recompression that grows the data changes nothing. The update
        /// runs on the same connection while the reader is open. Returns how many rows were
        /// rewritten.
        /// </summary>
        private static int CompressImages(SqlCeConnection connection, int totalImages, BackgroundWorker worker, StringBuilder sbResults)
        {
            int compressedCount = 0;
            SqlCeCommand cmd = new SqlCeCommand("SELECT ObservationIndex, HeaderIndex, Image FROM [Observations] WHERE Image IS NOT NULL", connection);
            SqlCeCommand updateCmd = new SqlCeCommand("UPDATE [Observations] SET [Image] = @Image WHERE [ObservationIndex] = @ObsId AND [HeaderIndex] = @HeaderId", connection);

            using (SqlCeDataReader reader = cmd.ExecuteReader())
            {
                int processedImages = 0;

                while (reader.Read())
                {
                    processedImages++;
                    int obsIndex = reader.GetInt32(0);
                    int headerIndex = reader.GetInt32(1);
                    byte[] currentImage = (byte[])reader.GetValue(2);

                    if (!IsImageCompressed(currentImage))
                    {
                        using (Bitmap bmp = DecompressImage(currentImage))
                        {
                            if (bmp != null)
                            {
                                byte[] compressedImage = CompressImage(bmp);

                                if (compressedImage != null && compressedImage.Length < currentImage.Length)
                                {
                                    updateCmd.Parameters.Clear();
                                    updateCmd.Parameters.AddWithValue("@Image", compressedImage);
                                    updateCmd.Parameters.AddWithValue("@ObsId", obsIndex);
                                    updateCmd.Parameters.AddWithValue("@HeaderId", headerIndex);
                                    updateCmd.ExecuteNonQuery();
                                    compressedCount++;
                                }
                            }
                        }
                    }

                    // Percent of rows seen so far, truncated, e.g. 3 of 8 gives 37.
                    int progress = (int)((double)processedImages / totalImages * 100);
                    worker.ReportProgress(progress, $"Processed image {processedImages} of {totalImages}");
                }
            }
            return compressedCount;
        }

        /// <summary>
        /// Appends the summary lines. Space saved is (1 - final/initial) * 100, e.g. 2000000 to
        /// 1500000 bytes gives 25.00%. Sizes are shown in KB as bytes divided by 1024.
        /// </summary>
        private static void ReportCompressionResults(string dbPath, int compressedImages, int totalImages, long initialSize, long finalSize, StringBuilder sbResults)
        {
            double savedPercentage = (1 - (double)finalSize / initialSize) * 100;

            sbResults.AppendLine("Compression complete.");
            sbResults.AppendLine($"Total images processed: {totalImages}");
            sbResults.AppendLine($"Images compressed: {compressedImages}");
            sbResults.AppendLine($"Initial database size: {initialSize / 1024.0:F2} KB");
            sbResults.AppendLine($"Final database size: {finalSize / 1024.0:F2} KB");
            sbResults.AppendLine($"Space saved: {savedPercentage:F2}%");
        }

        /// <summary>
        /// True when the data starts with the flag byte 1 written by CompressImage and
        /// TryCompressImage; empty data counts as not compressed.
        /// </summary>
        private static bool IsImageCompressed(byte[] imageData)
        {
            return imageData.Length > 0 && imageData[0] == 1;
        }


        /// <summary>
        /// Reverse of GetDefinitionByReference: returns the REFERENCE whose DEFINITION matches
        /// exactly in the table named by context, or the empty string when none matches.
        /// </summary>
        public static string ReferenceByDefinition(string context, string definition)
        {
            if (!_bObsReady)
            {
                throw new DataManagerNotReadyException("The observation database is not ready");
            }

            return ExecuteWithConnection(GetConnectionString(_strObsDbPath), connection =>
            {
                const string queryTemplate = "SELECT [REFERENCE] FROM [{0}] WHERE DEFINITION = @def";
                SqlCeCommand command = new SqlCeCommand(string.Format(queryTemplate, QuoteIdentifier(context)), connection);
                command.Parameters.AddWithValue("@def", definition);

                object result = command.ExecuteScalar();
                return result == null ? "" : result.ToString();
            });
        }
        /// <summary>
        /// ListBox version of GetListData. Items are gathered in a temporary ListBox and then
        /// copied across together with its selection. For table contexts it lists only DEFINITION,
        /// unsorted, and it has no Standard exclusion. For EndNode without an MHF item the index is
        /// -1, so no selection is copied.
        /// </summary>
        public static void GetListData(ref ListBox listBox, string sContext)
        {
            if (!_bObsReady)
            {
                throw new DataManagerNotReadyException("The observation database is not ready");
            }

            ListBox localListBox = new ListBox();

            ExecuteWithConnection(GetConnectionString(_strObsDbPath), connection =>
            {
                string query = GetListBoxDataQuery(sContext);

                using (SqlCeCommand command = new SqlCeCommand(query, connection))
                using (SqlCeDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(0))
                        {
                            localListBox.Items.Add(reader.GetString(0));
                        }
                    }
                }

                if (localListBox.Items.Count > 0)
                {
                    localListBox.SelectedIndex = sContext == "EndNode" ? localListBox.Items.IndexOf("MHF") : 0;
                }

                return true;
            });

            listBox.Items.Clear();
            listBox.Items.AddRange(localListBox.Items);
            if (localListBox.SelectedIndex >= 0)
            {
                listBox.SelectedIndex = localListBox.SelectedIndex;
            }
        }

        /// <summary>
        /// Chooses the query for the ListBox variant; table contexts return bare definitions
        /// without ordering.
        /// </summary>
        private static string GetListBoxDataQuery(string sContext)
        {
            switch (sContext)
            {
                case "StartNode":
                    return "SELECT * FROM [Codes] WHERE [StartNode] = 1 ORDER BY [System]";
                case "EndNode":
                    return "SELECT * FROM [Codes] WHERE [EndNode] = 1 ORDER BY [System]";
                default:
                    return $"SELECT [DEFINITION] FROM [{QuoteIdentifier(sContext)}]";
            }
        }




        /// <summary>
        /// Schema probe: true when local.sdf has the column that marks this level. Any failure is
        /// rethrown as DataAccessException with the caught message.
        /// </summary>
        public static bool LocalIs184()
        {
            try
            {
                return CheckFieldInLocal("Contractors", "Surveyor");
            }
            catch (Exception ex)
            {
                throw new DataAccessException(ex.Message);
            }
        }

        /// <summary>
        /// Adds Surveyor and Certificate to Contractors in one transaction, committed only after
        /// both statements run. Errors are rethrown as DataAccessException.
        /// </summary>
        public static bool Update550To184()
        {
            return ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                using (SqlCeTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        ExecuteNonQuery(connection, transaction, "ALTER TABLE [Contractors] ADD COLUMN [Surveyor] NVARCHAR(75)");
                        ExecuteNonQuery(connection, transaction, "ALTER TABLE [Contractors] ADD COLUMN [Certificate] NVARCHAR(40)");

                        transaction.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        throw new DataAccessException(ex.Message);
                    }
                }
            });
        }

        /// <summary>
        /// Schema probe for the CertificateImage column read and written by the contractor methods.
        /// </summary>
        public static bool LocalIs184b()
        {
            try
            {
                return CheckFieldInLocal("Contractors", "CertificateImage");
            }
            catch (Exception ex)
            {
                throw new DataAccessException(ex.Message);
            }
        }

        /// <summary>
        /// Adds the CertificateImage column that GetContractorCount and UpdateContractor read and
        /// write.
        /// </summary>
        public static bool Update184To184b()
        {
            return ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
                ExecuteNonQuery(connection, "ALTER TABLE [Contractors] ADD COLUMN [CertificateImage] Image") > 0
            );
        }


        /// <summary>
        /// Schema probe for the DistanceReaderProfile table, detected through its ProfileName
        /// column.
        /// </summary>
        public static bool LocalIs186()
        {
            try
            {
                return CheckFieldInLocal("DistanceReaderProfile", "ProfileName");
            }
            catch (Exception ex)
            {
                throw new DataAccessException(ex.Message);
            }
        }

        /// <summary>
        /// Creates the DistanceReaderProfile table used by the profile methods. It holds an
        /// identity ID key, name and driver text, and Circumference as NUMERIC(10,5), allowing five
        /// digits before and five after the point. The last column is Cpr.
        /// </summary>
        public static bool Update184BTo186()
        {
            return ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                string tableGen = @"CREATE TABLE DistanceReaderProfile (
                    ID INT IDENTITY NOT NULL PRIMARY KEY, 
                    ProfileName NVARCHAR(75) NOT NULL, 
                    ProfileDriver NVARCHAR(20) NOT NULL, 
                    Circumference NUMERIC(10,5), 
                    Cpr INT NOT NULL
                )";

                return ExecuteNonQuery(connection, tableGen) > 0;
            });
        }


        /// <summary>
        /// Removes a project from the list in local.sdf by name; its folder and files are not
        /// touched. True when a row was deleted.
        /// </summary>
        public static bool KillProject(Utils.ProjectDetails prj)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            return ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                const string commandText = @"DELETE FROM [Projects] WHERE [ProjectName] = @ProjectName";
                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                command.Parameters.AddWithValue("@ProjectName", prj.StrName);

                int result = command.ExecuteNonQuery();
                return result > 0;
            });
        }


        /// <summary>
        /// Records a new folder for the project with this name; the files themselves are not moved
        /// here.
        /// </summary>
        public static bool MoveProject(Utils.ProjectDetails prj)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            return ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                const string commandText = @"UPDATE [Projects] SET [ProjectLocation] = @location WHERE [ProjectName] = @pname";

                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                command.Parameters.AddWithValue("@location", prj.StrLocation);
                command.Parameters.AddWithValue("@pname", prj.StrName);

                int rowsAffected = command.ExecuteNonQuery();
                return rowsAffected > 0;
            });
        }

        /// <summary>
        /// Renames a project in local.sdf, matching on its current name. On success it passes the
        /// new name to UpgradeProjectFile.UpdateProjectFile. Returns false when no project has the
        /// old name.
        /// </summary>
        public static bool RenameProject(Utils.ProjectDetails prj, string newName)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            return ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                const string commandText = @"UPDATE [Projects] SET [ProjectName] = @newName WHERE [ProjectName] = @oldName";

                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                command.Parameters.AddWithValue("@newName", newName);
                command.Parameters.AddWithValue("@oldName", prj.StrName);

                int rowsAffected = command.ExecuteNonQuery();

                if (rowsAffected > 0)
                {
                    UpgradeProjectFile upProj = new UpgradeProjectFile(prj);
                    upProj.UpdateProjectFile(newName);
                    return true;
                }

                return false;
            });
        }

        /// <summary>
        /// Sets Date on every Project row of the project file to the current database time.
        /// </summary>
        public static bool SetProjectDate(Utils.ProjectDetails prj)
        {
            return ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                const string commandText = @"UPDATE [Project] SET [Date] = GETDATE()";
                SqlCeCommand command = new SqlCeCommand(commandText, connection);

                int result = command.ExecuteNonQuery();
                return result > 0;
            });
        }

        /// <summary>
        /// Returns the Name of the first Client row and the first Site row; a missing row or a NULL
        /// name gives the empty string. The ref values are written only when the query succeeds.
        /// </summary>
        public static bool GetClientandSiteNames(Utils.ProjectDetails prj, ref string strClient, ref string strSite)
        {
            string strClientLocal = string.Empty;
            string strSiteLocal = string.Empty;

            bool success = ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                SqlCeCommand cmdClient = new SqlCeCommand("SELECT [Name] FROM [Client]", connection);
                SqlCeCommand cmdSite = new SqlCeCommand("SELECT [Name] FROM [Site]", connection);

                strClientLocal = cmdClient.ExecuteScalar()?.ToString() ?? string.Empty;
                strSiteLocal = cmdSite.ExecuteScalar()?.ToString() ?? string.Empty;
                return true;
            });

            strClient = strClientLocal;
            strSite = strSiteLocal;

            return success;
        }


        /// <summary>
        /// Reads every distance reader profile by column position: ID, ProfileName, ProfileDriver,
        /// Circumference read as decimal and converted to double, and Cpr.
        /// </summary>
        public static List<DistanceReaderProfile> GetDistanceReaderProfiles()
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            return ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                List<DistanceReaderProfile> profiles = new List<DistanceReaderProfile>();
                const string commandText = @"SELECT * FROM [DistanceReaderProfile]";
                SqlCeCommand command = new SqlCeCommand(commandText, connection);

                using (SqlCeDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        profiles.Add(new DistanceReaderProfile
                        {
                            id = reader.GetInt32(0),
                            profileName = reader.GetString(1),
                            deviceName = reader.GetString(2),
                            circumference = (double)reader.GetDecimal(3),
                            cpr = reader.GetInt32(4)
                        });
                    }
                }

                return profiles;
            });
        }

        public static void AddDistanceReaderProfile(DistanceReaderProfile drp)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                const string commandText = @"INSERT INTO [DistanceReaderProfile] (ProfileName, ProfileDriver, Circumference, Cpr) VALUES (@name, @device, @circumference, @cpr)";

                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                command.Parameters.AddWithValue("@name", drp.profileName);
                command.Parameters.AddWithValue("@device", drp.deviceName);
                command.Parameters.AddWithValue("@circumference", drp.circumference);
                command.Parameters.AddWithValue("@cpr", drp.cpr);

                if (command.ExecuteNonQuery() > 0)
                {
                    command.CommandText = "SELECT @@IDENTITY";
                    drp.id = Convert.ToInt32(command.ExecuteScalar());
                }

                return true;
            });
        }

        /// <summary>
        /// Overwrites every field of the profile row whose id matches drp.id; a missing row is not
        /// reported.
        /// </summary>
        public static void UpdateDistanceReaderProfile(DistanceReaderProfile drp)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                const string commandText = @"UPDATE [DistanceReaderProfile] SET ProfileName = @name, ProfileDriver = @device, Circumference = @circumference, Cpr = @cpr WHERE id = @id";

                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                command.Parameters.AddWithValue("@name", drp.profileName);
                command.Parameters.AddWithValue("@device", drp.deviceName);
                command.Parameters.AddWithValue("@circumference", drp.circumference);
                command.Parameters.AddWithValue("@cpr", drp.cpr);
                command.Parameters.AddWithValue("@id", drp.id);

                command.ExecuteNonQuery();

                return true;
            });
        }

        /// <summary>
        /// Deletes the profile row with drp.id; a missing row is not reported.
        /// </summary>
        public static void DeleteDistanceReaderProfile(DistanceReaderProfile drp)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                const string commandText = @"DELETE [DistanceReaderProfile] WHERE [id] = @id";

                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                command.Parameters.AddWithValue("@id", drp.id);

                command.ExecuteNonQuery();

                return true;
            });
        }


        /// <summary>
        /// Runs a statement on the connection outside any transaction and returns the affected row
        /// count.
        /// </summary>
        private static int ExecuteNonQuery(SqlCeConnection connection, string commandText)
        {
            using (SqlCeCommand command = new SqlCeCommand(commandText, connection))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs a statement inside the given transaction and returns the affected row count.
        /// </summary>
        private static int ExecuteNonQuery(SqlCeConnection connection, SqlCeTransaction transaction, string commandText)
        {
            using (SqlCeCommand command = new SqlCeCommand(commandText, connection, transaction))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// True when INFORMATION_SCHEMA lists the column for that table of local.sdf; ExecuteScalar
        /// gives null when no row matches.
        /// </summary>
        private static bool CheckFieldInLocal(string tableName, string columnName)
        {
            return ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                string checkQuery = @"SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tableName AND COLUMN_NAME = @columnName";

                SqlCeCommand command = new SqlCeCommand(checkQuery, connection);
                command.Parameters.AddWithValue("@tableName", tableName);
                command.Parameters.AddWithValue("@columnName", columnName);

                return command.ExecuteScalar() != null;
            });
        }

        /// <summary>
        /// True when the error's native code is in the fixed set treated as corruption; Init and
        /// InitProject offer a repair only for these codes.
        /// </summary>
        private static bool IsCorruptionError(SqlCeException ex)
        {
            // SQL CE corruption-related error numbers
            HashSet<int> corruptionErrors = new HashSet<int>
            {
                25016,
                25017,
                25018,
                25019,
                25020
            };

            return corruptionErrors.Contains(ex.NativeError);
        }

        /// <summary>
        /// Repairs a database file in place, recovering what rows it can. It then copies the
        /// repaired file to path.backup, overwriting any earlier copy, and checks that the file
        /// opens. Returns false, after logging, if any step throws. Quotes are trimmed because
        /// GetConnectionString adds its own.
        /// </summary>
        private static bool RepairDatabase(string dbPath)
        {
            try
            {
                string sanitizedPath = dbPath.Trim('"');
                string connectionString = GetConnectionString(sanitizedPath);

                SqlCeEngine engine = new SqlCeEngine(connectionString);
                engine.Repair(null, RepairOption.RecoverCorruptedRows);

                string backupPath = $"{sanitizedPath}.backup";
                File.Copy(sanitizedPath, backupPath, true);

                // Verify repair success
                using (SqlCeConnection connection = new SqlCeConnection(connectionString))
                {
                    connection.Open();
                    connection.Close();
                }

                return true;
            }
            catch (Exception ex)
            {
                LogError($"Error during database repair: {ex.Message}");
                return false;
            }
        }


        /// <summary>
        /// Schema probe for project.sdf: each probe tests for the column its level adds. Failures
        /// are rethrown as DataAccessException.
        /// </summary>
        public static bool ProjectIsV2(Utils.ProjectDetails prj)
        {
            try
            {
                return CheckFieldInProject(prj, "Headers", "HeaderOrder");
            }
            catch (Exception ex)
            {
                throw new DataAccessException(ex.Message);
            }
        }

        public static bool ProjectIs550(Utils.ProjectDetails prj)
        {
            try
            {
                return CheckFieldInProject(prj, "Observations", "Joint");
            }
            catch (Exception ex)
            {
                throw new DataAccessException(ex.Message);
            }
        }

        /// <summary>
        /// Needs both Overview and DrbGrade; a file with only one of them counts as not current.
        /// </summary>
        public static bool ProjectIs20017(Utils.ProjectDetails prj)
        {
            try
            {
                return CheckFieldInProject(prj, "Headers", "Overview") && CheckFieldInProject(prj, "Headers", "DrbGrade");
            }
            catch (Exception ex)
            {
                throw new DataAccessException(ex.Message);
            }
        }

        public static bool Projectis187(Utils.ProjectDetails prj)
        {
            try
            {
                return CheckFieldInProject(prj, "Observations", "Sync");
            }
            catch (Exception ex)
            {
                throw new DataAccessException(ex.Message);
            }
        }

        public static bool ProjectIsIndustryObs(Utils.ProjectDetails prj)
        {
            try
            {
                return CheckFieldInProject(prj, "Observations", "ComputedGrade");
            }
            catch (Exception ex)
            {
                throw new DataAccessException(ex.Message);
            }
        }

        /// <summary>
        /// Adds HeaderOrder to Headers and numbers the existing headers, allowing a 30000 ms lock
        /// wait for the ALTER. Headers with HeaderIndex above -2 are numbered from 1 in HeaderIndex
        /// order, e.g. indexes -1, 0 and 5 get 1, 2 and 3. The others keep the default 0. Only the
        /// Headers table is saved back. Failures are rethrown as DataAccessException.
        /// </summary>
        public static bool UpdateV1ToV2(Utils.ProjectDetails prj)
        {
            // When called from InitProject the path is already current, so this returns true at
            // once without running the version checks again.
            if (!InitProject(prj, dontCheckVersion: true))
            {
                return false;
            }

            try
            {
                ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf"),30000), connection =>
                {
                    SqlCeCommand comm = new SqlCeCommand("ALTER TABLE [Headers] ADD COLUMN [HeaderOrder] INT NOT NULL DEFAULT 0", connection);
                    comm.ExecuteNonQuery();
                    return true;
                });

                DataSet dsObs = new DataSet();
                // GetProjectData also calls InitProject, which returns early for the same reason.
                GetProjectData(ref dsObs, prj);

                int nOrder = 1;

                foreach (DataRow headerRow in dsObs.Tables["Headers"].Select("HeaderIndex > -2", "HeaderIndex"))
                {
                    headerRow["HeaderOrder"] = nOrder++;
                }

                UpdateProjectData(ref dsObs, prj, true);

                return true;
            }
            catch (Exception ex)
            {
                throw new DataAccessException(ex.Message);
            }
        }

        /// <summary>
        /// Action form of the connection helper for calls that need no result. It closes the
        /// connection the same way but does not translate lock timeouts.
        /// </summary>
        private static void ExecuteWithConnection(string connectionString, Action<SqlCeConnection> action)
        {
            using (SqlCeConnection connection = new SqlCeConnection(connectionString))
            {
                try
                {
                    connection.Open();
                    action(connection);
                }
                finally
                {
                    if (connection.State == ConnectionState.Open)
                        connection.Close();
                }
            }
        }

        /// <summary>
        /// Adds Joint as a non-null bit defaulting to 0, so existing observations read false.
        /// </summary>
        public static bool UpdateV2To550(Utils.ProjectDetails prj)
        {
            return ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
                ExecuteNonQuery(connection, "ALTER TABLE [Observations] ADD COLUMN [Joint] BIT NOT NULL DEFAULT 0") > 0
            );
        }

        /// <summary>
        /// Adds whichever of Overview and DrbGrade is missing, so a file that already has one of
        /// them can still be completed. The probes use their own connections, and the ALTERs share
        /// one transaction.
        /// </summary>
        public static bool Update550To2017(Utils.ProjectDetails prj)
        {
            return ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                using (SqlCeTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        bool overviewFieldMissing = !CheckFieldInProject(prj, "Headers", "Overview");
                        bool drbGradeFieldMissing = !CheckFieldInProject(prj, "Headers", "DrbGrade");

                        if (overviewFieldMissing)
                        {
                            ExecuteNonQuery(connection, transaction, "ALTER TABLE [Headers] ADD COLUMN [Overview] NVARCHAR(1000)");
                        }

                        if (drbGradeFieldMissing)
                        {
                            ExecuteNonQuery(connection, transaction, "ALTER TABLE [Headers] ADD COLUMN [DrbGrade] NCHAR(1)");
                        }

                        transaction.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        throw new DataAccessException(ex.Message);
                    }
                }
            });
        }

        /// <summary>
        /// Adds the Sync column unless the probe finds it. The probe short-circuits the ALTER, so a
        /// file that already has Sync returns true unchanged.
        /// </summary>
        public static bool Update20017To186(Utils.ProjectDetails prj)
        {
            return ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                return CheckFieldInProject(prj, "Observations", "Sync") ||
                       ExecuteNonQuery(connection, "ALTER TABLE [Observations] ADD COLUMN [Sync] INT") > 0;
            });
        }

        /// <summary>
        /// Adds six integer grade and score columns in one transaction. Each ALTER expects its
        /// column to be absent, and InitProject calls this only after the ComputedGrade probe
        /// fails. An ALTER that throws rolls back and is rethrown as DataAccessException.
        /// </summary>
        public static bool UpdateObservationsToIndustry(Utils.ProjectDetails prj)
        {
            return ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                using (SqlCeTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        string[] fields = { "ComputedGrade INT", "Score INT", "OPComputedGrade INT", "OPScore INT", "STRComputedGrade INT", "STRScore INT" };

                        foreach (var field in fields)
                        {
                            ExecuteNonQuery(connection, transaction, $"ALTER TABLE Observations ADD COLUMN {field}");
                        }

                        transaction.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        throw new DataAccessException(ex.Message);
                    }
                }
            });
        }

        /// <summary>
        /// Same column probe as CheckFieldInLocal, run against project.sdf opened straight from
        /// prj.StrLocation.
        /// </summary>
        public static bool CheckFieldInProject(Utils.ProjectDetails prj, string tableName, string columnName)
        {
            return ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                const string checkQuery = @"SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @tableName AND COLUMN_NAME = @columnName";
                SqlCeCommand command = new SqlCeCommand(checkQuery, connection);
                command.Parameters.AddWithValue("@tableName", tableName);
                command.Parameters.AddWithValue("@columnName", columnName);

                return command.ExecuteScalar() != null;
            });
        }


        /// <summary>
        /// Fills the Videos table into dsVids, creating a DataSet when it is null, and makes
        /// VideoID its primary key once. Because the key stays, a later fill into the same DataSet
        /// refreshes rows by key instead of adding copies.
        /// </summary>
        public static bool GetVideos(Utils.ProjectDetails prj, ref DataSet dsVids)
        {
            DataSet dsVidsLocal = dsVids ?? new DataSet();

            bool success = ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                SqlCeCommand command = new SqlCeCommand("SELECT * FROM [Videos]", connection);
                SqlCeDataAdapter adapter = new SqlCeDataAdapter(command);
                adapter.Fill(dsVidsLocal, "Videos");

                if (dsVidsLocal.Tables["Videos"].Constraints["PK_Videos"] == null)
                {
                    dsVidsLocal.Tables["Videos"].Constraints.Add(new UniqueConstraint("PK_Videos", dsVidsLocal.Tables["Videos"].Columns["VideoID"], true));
                }

                return true;
            });

            dsVids = dsVidsLocal;
            return success;
        }

        /// <summary>
        /// Writes the changed rows of the Videos table back through a command builder attached to
        /// the adapter. The builder supplies the INSERT, UPDATE and DELETE statements, with bracket
        /// quoting, when Update runs.
        /// </summary>
        public static bool SetVideos(Utils.ProjectDetails prj, ref DataSet dsVids)
        {
            DataSet dsVidsLocal = dsVids;

            bool result = ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                SqlCeDataAdapter ad = new SqlCeDataAdapter("SELECT * FROM [Videos]", connection);

                System.Data.Common.DbCommandBuilder cb = new SqlCeCommandBuilder(ad);
                cb.QuotePrefix = "[";
                cb.QuoteSuffix = "]";

                ad.Update(dsVidsLocal.Tables["Videos"]);
                return true;
            });

            dsVids = dsVidsLocal;
            return result;
        }

        /// <summary>
        /// Copies sSource over the file named by the numeric id in the project folder. It then
        /// points the Videos row whose id matches, compared as text, at that path. Returns true
        /// when a row matched.
        /// </summary>
        public static bool UpdateVideo(Utils.ProjectDetails prj, long nVidId, string sSource)
        {
            return ExecuteWithConnection(GetConnectionString(Path.Combine(prj.StrLocation, "project.sdf")), connection =>
            {
                const string commandText = @"UPDATE Videos SET Video = @Video WHERE VideoId = @VideoId";
                File.Copy(sSource, Path.Combine(prj.StrLocation, nVidId.ToString()), true);

                SqlCeCommand command = new SqlCeCommand(commandText, connection);
                command.Parameters.AddWithValue("@VideoId", nVidId.ToString());
                command.Parameters.AddWithValue("@Video", Path.Combine(prj.StrLocation, nVidId.ToString()));

                int nCount = command.ExecuteNonQuery();

                return nCount > 0;
            });
        }

        // Helper method for populating contractor details
        private static void PopulateContractorDetails(Utils.Contractor cnt, SqlCeDataReader aReader)
        {
            // Columns are read by position as laid out in GetContractorCount's SELECT: 2 to 10
            // text, 11 logo, 12 to 14 text, 15 certificate picture. NULL text becomes null.
            cnt.StrContact = aReader.IsDBNull(2) ? null : aReader.GetString(2);
            cnt.StrLocation = aReader.IsDBNull(3) ? null : aReader.GetString(3);
            cnt.StrTown = aReader.IsDBNull(4) ? null : aReader.GetString(4);
            cnt.StrState = aReader.IsDBNull(5) ? null : aReader.GetString(5);
            cnt.StrZip = aReader.IsDBNull(6) ? null : aReader.GetString(6);
            cnt.StrTel = aReader.IsDBNull(7) ? null : aReader.GetString(7);
            cnt.StrMobile = aReader.IsDBNull(8) ? null : aReader.GetString(8);
            cnt.StrEmail = aReader.IsDBNull(9) ? null : aReader.GetString(9);
            cnt.StrFax = aReader.IsDBNull(10) ? null : aReader.GetString(10);

            if (!aReader.IsDBNull(11))
            {
                // The stored bytes are kept next to the decoded bitmap.
                byte[] logoData = (byte[])aReader.GetValue(11);
                cnt.BmpLogo = DeserializeImage(logoData);
                cnt.BmpStream = logoData;
            }

            cnt.Web = aReader.IsDBNull(12) ? null : aReader.GetString(12);
            cnt.Surveyor = aReader.IsDBNull(13) ? null : aReader.GetString(13);
            cnt.Cert = aReader.IsDBNull(14) ? null : aReader.GetString(14);

            if (!aReader.IsDBNull(15))
            {
                byte[] certData = (byte[])aReader.GetValue(15);
                cnt.BmpCertificate = DeserializeImage(certData);
                cnt.BmpCertificateStream = certData;
            }
        }

        // Helper method for adding contractor parameters
        private static void AddContractorParameters(SqlCeCommand aCommand, Utils.Contractor cnt)
        {
            // Values mirror PopulateContractorDetails: null strings become NULL, pictures are
            // encoded, and the Id is passed as text to match its stored form.
            aCommand.Parameters.AddWithValue("@Contact", cnt.StrContact ?? (object)DBNull.Value);
            aCommand.Parameters.AddWithValue("@Location", cnt.StrLocation ?? (object)DBNull.Value);
            aCommand.Parameters.AddWithValue("@Town", cnt.StrTown ?? (object)DBNull.Value);
            aCommand.Parameters.AddWithValue("@State", cnt.StrState ?? (object)DBNull.Value);
            aCommand.Parameters.AddWithValue("@Zip", cnt.StrZip ?? (object)DBNull.Value);
            aCommand.Parameters.AddWithValue("@Tel", cnt.StrTel ?? (object)DBNull.Value);
            aCommand.Parameters.AddWithValue("@Mobile", cnt.StrMobile ?? (object)DBNull.Value);
            aCommand.Parameters.AddWithValue("@Email", cnt.StrEmail ?? (object)DBNull.Value);
            aCommand.Parameters.AddWithValue("@Fax", cnt.StrFax ?? (object)DBNull.Value);
            // A missing logo is written as SerializeDefaultByteArray bytes rather than NULL, and
            // the certificate picture below is handled the same way.
            if (cnt.BmpLogo != null)
                aCommand.Parameters.AddWithValue("@Logo", SerializeImage((Bitmap)cnt.BmpLogo));
            else
                aCommand.Parameters.AddWithValue("@Logo", SerializeDefaultByteArray());
            aCommand.Parameters.AddWithValue("@Web", cnt.Web ?? (object)DBNull.Value);
            aCommand.Parameters.AddWithValue("@Surveyor", cnt.Surveyor ?? (object)DBNull.Value);
            aCommand.Parameters.AddWithValue("@Certificate", cnt.Cert ?? (object)DBNull.Value);
            if (cnt.BmpCertificate != null)
                aCommand.Parameters.AddWithValue("@CertificateImage", SerializeImage((Bitmap)cnt.BmpCertificate));
            else
                aCommand.Parameters.AddWithValue("@CertificateImage", SerializeDefaultByteArray());
            aCommand.Parameters.AddWithValue("@Id", cnt.NIndex.ToString());
        }

        /// <summary>
        /// BinaryFormatter serialization of the integer 0, stored when a contractor has no logo or
        /// certificate picture.
        /// </summary>
        private static byte[] SerializeDefaultByteArray()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, 0);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Encodes to the flagged JPEG layout with default JPEG settings through TryCompressImage,
        /// falling back to CompressImage. Returns null for a null image.
        /// </summary>
        private static byte[] SerializeImage(Bitmap image)
        {
            if (image == null) return null;

            using (MemoryStream ms = new MemoryStream())
            {
                if (TryCompressImage(image, out byte[] compressedData))
                {
                    return compressedData;
                }
                else
                {
                    return CompressImage(image);
                }
            }
        }

        /// <summary>
        /// Decodes a stored contractor picture. Data shorter than 54 bytes is rejected, and a
        /// leading flag byte 1 is read as JPEG. Anything else is tried as a serialized Bitmap.
        /// Returns null, with a log line, when nothing matches.
        /// </summary>
        private static Bitmap DeserializeImage(byte[] imageData)
        {
            if (imageData == null || imageData.Length < 54)
            {
                LogError("Invalid or empty image data provided.");
                return null;
            }

            if (TryDeserializeCompressedImage(imageData, out Bitmap result))
            {
                return result;
            }

            // Attempt to deserialize uncompressed image data
            try
            {
                Bitmap bmp = ReadSerializedBitmap(imageData);
                if (bmp != null)
                {
                    return bmp;
                }
                else
                {
                    LogWarning("Deserialized object is not a Bitmap.");
                    return null;
                }
            }
            catch (Exception ex)
            {
                LogError($"Failed to deserialize image: {ex.Message}");
                return null;
            }
        }


        /// <summary>
        /// Decodes the flagged JPEG layout by reading past the first byte; false when the flag is
        /// missing or the bytes do not decode.
        /// </summary>
        private static bool TryDeserializeCompressedImage(byte[] imageData, out Bitmap result)
        {
            result = null;

            if (imageData == null || imageData.Length == 0) return false;

            // Compressed images start with a marker byte of 1
            if (imageData[0] != 1) return false;

            try
            {
                using (MemoryStream ms = new MemoryStream(imageData, 1, imageData.Length - 1))
                {
                    result = new Bitmap(ms);
                    return true;
                }
            }
            catch
            {
                // Could not deserialize as a compressed image
                return false;
            }
        }

        /// <summary>
        /// Saves as JPEG with the codec's default settings and prefixes the flag byte 1; false on
        /// any encoding error.
        /// </summary>
        private static bool TryCompressImage(Bitmap image, out byte[] result)
        {
            result = null;

            if (image == null) return false;

            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    image.Save(ms, ImageFormat.Jpeg);
                    byte[] rawData = ms.ToArray();
                    result = new byte[rawData.Length + 1];
                    result[0] = 1; // Marker byte for compressed image
                    Array.Copy(rawData, 0, result, 1, rawData.Length);
                    return true;
                }
            }
            catch
            {
                // Could not compress to JPEG format
                return false;
            }
        }


        /// <summary>
        /// The licence key of the local database (General.License); false when none is stored.
        /// </summary>
        public static bool IsLicensed()
        {
            string license = "";
            return IsLicensed(ref license);
        }

        /// <summary>
        /// Reads General.License into license, with NULL or no row giving the empty string. Returns
        /// true when a non-empty key is stored.
        /// </summary>
        public static bool IsLicensed(ref string license)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            object result = ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
                new SqlCeCommand(@"SELECT [License] FROM [General]", connection).ExecuteScalar());
            license = result == null || result == DBNull.Value ? "" : result.ToString();
            return license != "";
        }

        /// <summary>
        /// Writes the licence key to every General row; true when at least one row exists.
        /// </summary>
        public static bool SetLicense(string license)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            return ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                SqlCeCommand command = new SqlCeCommand(@"UPDATE [General] SET [License] = @License", connection);
                command.Parameters.AddWithValue("@License", license);
                return command.ExecuteNonQuery() > 0;
            });
        }

        /// <summary>
        /// The evaluation days used (General.EvaluationDays). A database that holds none throws,
        /// which the licence form takes as tampering.
        /// </summary>
        public static int GetEvaluationDays()
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            return ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
                Convert.ToInt32(new SqlCeCommand(@"SELECT [EvaluationDays] FROM [General]", connection).ExecuteScalar()));
        }

        /// <summary>
        /// Records the evaluation days used and returns the days now recorded. The count never goes
        /// back: a lower number keeps the one stored, so a new evaluation cannot start over.
        /// </summary>
        public static int SetEvaluationDays(int days)
        {
            if (!_bReady)
            {
                throw new DataManagerNotReadyException("The local database is not ready");
            }

            return ExecuteWithConnection(GetConnectionString(_strLocalDbPath), connection =>
            {
                object stored = new SqlCeCommand(@"SELECT [EvaluationDays] FROM [General]", connection).ExecuteScalar();
                // For example, stored 20 with days 5 writes and returns 20, while stored 3 with
                // days 7 writes 7. NULL or no row keeps the given value.
                if (stored != null && stored != DBNull.Value && Convert.ToInt32(stored) > days)
                {
                    days = Convert.ToInt32(stored);
                }

                SqlCeCommand command = new SqlCeCommand(@"UPDATE [General] SET [EvaluationDays] = @Days", connection);
                command.Parameters.AddWithValue("@Days", days);
                command.ExecuteNonQuery();
                return days;
            });
        }
    }
}
