/*
 * Main-form startup and the creation of new observations. At startup the form reads settings and
 * an optional registry key, opens the system databases, loads the observation specifics into
 * DsObs, attaches a distance reader and may open a project named on the command line. ProcessCode
 * maps a raw observation code to a key of the DsObs "Codes" table, so it only works after
 * frmMain_Load has filled DsObs. NewObEx shows the observation form, optionally seeded with OCR
 * and prediction results. ProcessObservation then saves the project, reloads DsMain and refreshes
 * the lists built by Setup1024Header. Defining TRACE keeps the Trace calls in this file compiled
 * in.
 */
#define TRACE    // Define a global compiler constant

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CodeArtEng.Controls;
using Microsoft.Win32;
using Telerik.WinControls;
using LorvoliaUtils;

namespace Lorvolia
{
    public partial class FrmMain : Form
    {
        private int _overlayFontSize = -1;

        /// <summary>
        /// Turns a raw code into a key of the "Codes" table in several passes: fixed rewrites,
        /// trimming a trailing J, suffix expansions, then special handling for L and MC codes and
        /// for the band. Notes are added to comment, atJoint and changesTo through ref. The return
        /// value is the matched code, or "" when nothing matched. For example, "C N J" becomes
        /// "CNJ"; if that key is missing, the J is trimmed, atJoint becomes true and "CN" is
        /// returned if it exists.
        /// </summary>
        private string ProcessCode(string code, string band, ref string comment, ref bool atJoint, ref string changesTo)
        {
            // A null or empty code is treated as REM, so it still goes through the lookup below
            // rather than failing on Replace.
            if (String.IsNullOrEmpty(code))
            {
                code = "REM";
            }

            // Codes like G P should be GP
            code = code.Replace(" ", "");

            // Conversions for special cases
            if (code == "GP")
            {
                // These first rewrites run before any table lookup, so they apply even when the
                // raw code is itself a key. Each one appends its note to the end of comment.
                code = "REM";
                comment += " General Photo";
            }
            if (code == "RT")
            {
                code = "R";
                comment += " Band: T";
            }
            if (code == "RM")
            {
                code = "R";
                comment += " Band: M";
            }
            if (code == "RF")
            {
                code = "R";
                comment += " Band: F";
            }
            if (code == "DV")
            {
                code = "D";
                comment += " Vertical";
            }
            if (code == "DH")
            {
                code = "D";
                comment += " Horizontal";
            }
            if (code == "JN") // cut into a view
            {
                // The leading space makes the lookup below match only a " JN" row. Without such a
                // row, nothing later rewrites " JN", and it falls through to "" unless " JN" plus
                // the band is found.
                code = " JN"; // avoid the user someday using JN as a proper code
            }

            // DataRowCollection.Find needs a primary key on the Codes table and returns null when
            // no row has this key.
            DataRow drw = DsObs.Tables["Codes"].Rows.Find(code);

            if (drw == null)
            {
                // A lone "J" is left alone. Only one trailing J is removed. atJoint is set to true
                // even if the trimmed code is also missing, and it is never set back to false
                // here, so the caller's value stands otherwise.
                if (code != "J" && code.EndsWith("J"))
                {
                    // Does this leave codes that are the concat of 2 codes?
                    // Does not unscramble NCJ
                    // but does unscramble NDJ to ND, then NDJ -> ND D/HJDs
                    // likely unfixed cases will become a create code situation where only 
                    // comment is saved
                    if (code != "OJ" && code != "PJ")
                    {
                        // OJ and PJ are skipped above, so OJ reaches the second pass and becomes
                        // OJL rather than being trimmed to O.
                        atJoint = true;
                        code = code.Remove(code.Length - 1);
                        drw = DsObs.Tables["Codes"].Rows.Find(code);
                    }

                }
            }

            // Runs only when no row has matched yet. Most branches reduce a detailed code to its
            // base code and put a description in front of comment. The Z variants (SZ, DEZ, OBZ,
            // CXZ, JXZ, LXZ, VRZ, CUZ) map to the base code with no note.
            if (drw == null)
            {
                // less sure about using these - NB false positives on code names
                // also a bit of protection here from sorting out DMH codes in midcode working here twice
                if (code == "FS")
                {
                    code = "F";
                    comment = "Spiral. " + comment;
                }
                if (code == "CS")
                {
                    code = "C";
                    comment = "Spiral. " + comment;
                }
                if (code == "DV")
                {
                    code = "D";
                    comment = "Vertical. " + comment;
                }
                if (code == "DH")
                {
                    code = "D";
                    comment = "Horizontal. " + comment;
                }
                if (code == "JD")
                {
                    // JD and OJ are expanded to longer codes rather than shortened, so they can
                    // match after the J-trim above has left them unchanged.
                    code = "JDL";
                }
                if (code == "OJ")
                {
                    code = "OJL";
                }
                if (code == "SW")
                {
                    code = "S";
                    comment = "Increased Roughness. " + comment;
                }
                if (code == "SS")
                {
                    code = "S";
                    comment = "Spalling. " + comment;
                }
                if (code == "SB")
                {
                    code = "S";
                    comment = "Increased blister or bulge. " + comment;
                }
                if (code == "SAV")
                {
                    code = "S";
                    comment = "Aggregate visible. " + comment;
                }
                if (code == "SAP")
                {
                    code = "S";
                    comment = "Aggregate projecting from surface. " + comment;
                }
                if (code == "SRV")
                {
                    code = "S";
                    comment = "Reinforcement Visible. " + comment;
                }
                if (code == "SRP")
                {
                    code = "S";
                    comment = "Reinforcement projecting from surface. " + comment;
                }
                if (code == "SRC")
                {
                    code = "S";
                    comment = "Reinforcement corroded. " + comment;
                }
                if (code == "SCP")
                {
                    code = "S";
                    comment = "Corrosion products. " + comment;
                }
                if (code == "SZ")
                {
                    code = "S";
                }
                if (code == "RF")
                {
                    code = "R";
                    comment = "Fine. " + comment;
                }
                if (code == "RT")
                {
                    // assume tap
                    code = "R";
                    comment = "Tap. " + comment;
                }
                if (code == "RM")
                {
                    code = "R";
                    comment = "Mass. " + comment;
                }

                if (code == "IS")
                {
                    code = "I";
                    comment = "Seeping. " + comment;
                }
                if (code == "ID")
                {
                    code = "I";
                    comment = "Dripping. " + comment;
                }
                if (code == "IR")
                {
                    code = "I";
                    comment = "Running. " + comment;
                }
                if (code == "IG")
                {
                    code = "I";
                    comment = "Gushing. " + comment;
                }
                if (code == "DEF")
                {
                    code = "DE";
                    comment = "Fouling. " + comment;
                }
                if (code == "DEC")
                {
                    code = "DE";
                    comment = "Hard or compacted. " + comment;
                }
                if (code == "DEZ")
                {
                    code = "DE";
                }

                if (code == "OBB")
                {
                    code = "OB";
                    // Unlike the other branches, the OB variants overwrite comment completely, so
                    // any text already in it, such as a band note, is dropped.
                    comment = "Brick or masonry invert. ";
                }
                if (code == "OBM")
                {
                    code = "OB";
                    comment = "Pipe material in invert. ";
                }
                if (code == "OBX")
                {
                    code = "OB";
                    comment = "Other object in invert. ";
                }
                if (code == "OBI")
                {
                    code = "OB";
                    comment = "Obstacle protruding through wall. ";
                }
                if (code == "OBC")
                {
                    code = "OB";
                    comment = "Obstacle through connection/junction. ";
                }
                if (code == "OBP")
                {
                    code = "OB";
                    comment = "External pipe or cable. ";
                }
                if (code == "OBS")
                {
                    code = "OB";
                    comment = "Obstacle built into structure. ";
                }
                if (code == "OBZ")
                {
                    code = "OB";
                }
                if (code == "WLC")
                {
                    code = "WL";
                    comment = "Clear water. " + comment;
                }
                if (code == "WLT")
                {
                    code = "WL";
                    comment = "Turbid water. " + comment;
                }
                if (code == "JNC")
                {
                    code = "JN";
                    comment = "Closed. " + comment;
                }
                if (code == "CNC")
                {
                    code = "CN";
                    comment = "Closed. " + comment;
                }
                if (code == "CXP" || code == "CXPI" || code == "CXP(I)")
                {
                    code = "CX";
                    comment = "Position incorrect. " + comment;
                }
                if (code == "CXD" || code == "CXDI" || code == "CXD(I)")
                {
                    code = "CX";
                    comment = "Connecting pipe damaged. " + comment;
                }
                if (code == "CXB" || code == "CXBI" || code == "CXB(I)")
                {
                    code = "CX";
                    comment = "Connecting pipe blocked. " + comment;
                }
                if (code == "CXZ")
                {
                    code = "CX";
                }
                if (code == "JXP")
                {
                    code = "JX";
                    comment = "Position incorrect. " + comment;
                }
                if (code == "JXD")
                {
                    code = "JX";
                    comment = "Connecting pipe damaged. " + comment;
                }
                if (code == "JXB")
                {
                    code = "JX";
                    comment = "Connecting pipe blocked. " + comment;
                }
                if (code == "JXZ")
                {
                    code = "JX";
                }

                if (code == "SRB")
                {
                    code = "SR";
                    comment = "Intruding and broken. " + comment;
                }

                if (code == "LXD")
                {
                    code = "LX";
                    comment = "Lining detached. " + comment;
                }
                if (code == "LXC")
                {
                    code = "LX";
                    comment = "Discoloured. " + comment;
                }
                if (code == "LXE")
                {
                    code = "LX";
                    comment = "Defective end. " + comment;
                }
                if (code == "LXWL")
                {
                    code = "LX";
                    comment = "Longitudinal end. " + comment;
                }
                if (code == "LXWC")
                {
                    code = "LX";
                    comment = "Circumferential wrinkling. " + comment;
                }
                if (code == "LXWH")
                {
                    code = "LX";
                    comment = "Spiral wrinkling. " + comment;
                }
                if (code == "LXWM")
                {
                    code = "LX";
                    comment = "Complex (Multiple) wrinkling. " + comment;
                }
                if (code == "LXB")
                {
                    code = "LX";
                    comment = "Blister or internal bulge. " + comment;
                }
                if (code == "LXZ")
                {
                    code = "LX";
                }
                if (code == "LXCX")
                {
                    code = "LX";
                    comment = "Lining defect at connection. " + comment;
                }
                if (code == "LXEB")
                {
                    code = "LX";
                    comment = "External bulge. " + comment;
                }
                if (code == "LXES")
                {
                    code = "LX";
                    comment = "End not sealed. " + comment;
                }
                if (code == "LXF")
                {
                    code = "LX";
                    comment = "Separated film. " + comment;
                }
                if (code == "LXH")
                {
                    code = "LX";
                    comment = "Hole in lining. " + comment;
                }
                if (code == "LXR")
                {
                    code = "LX";
                    comment = "Resin missing. " + comment;
                }
                if (code == "LXS")
                {
                    code = "LX";
                    comment = "Crack or split in lining or weld failure. " + comment;
                }
                if (code == "LXSC")
                {
                    code = "LX";
                    comment = "Circumferential crack or split in lining or weld failure. " + comment;
                }
                if (code == "LXSH")
                {
                    code = "LX";
                    comment = "Spiral crack or split in lining or weld failure. " + comment;
                }
                if (code == "LXSL")
                {
                    code = "LX";
                    comment = "Longitudinal crack or split in lining or weld failure. " + comment;
                }
                if (code == "LXSM")
                {
                    code = "LX";
                    comment = "Complex crack or split in lining or weld failure. " + comment;
                }
                if (code == "LXSF")
                {
                    code = "LX";
                    comment = "Soft lining. " + comment;
                }
                if (code == "LXSS")
                {
                    code = "LX";
                    comment = "Separated film cover. " + comment;
                }
                if (code == "VRC")
                {
                    code = "VR";
                    comment = "At connection. " + comment;
                }
                if (code == "VRJ")
                {
                    code = "VR";
                    comment = "At joint. " + comment;
                }
                if (code == "VRZ")
                {
                    code = "VR";
                }

                if (code == "CUD")
                {
                    code = "CU";
                    comment = "Silt. " + comment;
                }
                if (code == "CUS")
                {
                    code = "CU";
                    comment = "Steam. " + comment;
                }
                if (code == "CUZ")
                {
                    code = "CU";
                }

            }
            // Looked up again so that drw reflects the code after the second pass.
            drw = DsObs.Tables["Codes"].Rows.Find(code);

            string[] aLHR = { "LD", "LU", "LR", "LL" };
            // These four codes get an H appended and return at once, with no check that the result
            // is in the table and with the band ignored. For example, "LD" is returned as "LDH".
            if (drw == null && aLHR.Contains(code))
            {
                code += "H";
                return code;
            }

            if (drw == null && code.StartsWith("MC"))
            {
                // Replace removes every "MC" in the code. The rest goes through Truncate(4) and is
                // looked up as a "Material" reference, and the result is stored in changesTo. "MC"
                // is returned whether or not the table has an MC row.
                changesTo = DataManager.GetDefinitionByReference(code.Replace("MC", "").Truncate(4), "Material");
                code = "MC";
                return code;
            }

            // With a band, a code that was already found keeps its value and the band is only
            // noted in comment. An unmatched code is retried with the band appended: if "X" is
            // missing but "XT" exists with band "T", the result is "XT".
            if (!String.IsNullOrEmpty(band))
            {
                // Used to append band code but shouldnt because there are specified band code codes in XMO and this
                // code needed dealing with in an if above
                bool found = drw != null;
                if (!found)
                {
                    drw = DsObs.Tables["Codes"].Rows.Find(code + band);
                }

                if (drw != null && !found)
                {
                    code += band;
                }
                else if (found)
                {
                    comment += " Band: " + band;
                }
            }

            if (drw == null)
            {
                // An empty string tells the caller the code is unknown. comment and atJoint may
                // still have been changed on the way here.
                return "";
            }            

            return code;
        }

        /// <summary>
        /// Parses loosely formatted numbers, returning null for blank or unparsable input. First
        /// every comma becomes a dot and every character other than a digit, dot or minus is
        /// removed. So " 1,5 m" gives 1.5, "abc" cleans to "" and gives null, and "1,234.5" becomes
        /// "1.234.5", which fails and gives null.
        /// </summary>
        private static double? TryParseDouble(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                return null;
            }

            // Keep only the characters of a number, accepting a comma as decimal separator
            string cleaned = new string(s.Trim().Replace(",", ".").Where(ch => char.IsDigit(ch) || ch == '.' || ch == '-').ToArray());
            // With the invariant culture, the dot is always read as the decimal separator,
            // whatever the machine's regional settings.
            if (double.TryParse(cleaned, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double value))
            {
                return value;
            }

            return null;
        }

        /// <summary>
        /// Holds the time the form was constructed until something updates it.
        /// </summary>
        private DateTime _dPanelScrolled = DateTime.Now;

        private string _dragCode = "";
        /// <summary>
        /// Filled by DataManager.GetObservationSpecifics during load. Its "Codes" table is what
        /// ProcessCode searches, and NewObEx passes it to ProjectScanning.
        /// </summary>
        public DataSet DsObs = new DataSet();

        /// <summary>
        /// Holds the stored flag as it was at this start, read before the constructor overwrites
        /// the setting with false.
        /// </summary>
        private bool _IsCleanShutdown = true;

        /// <summary>
        /// The order matters here: the registry check reads Handle before InitializeComponent,
        /// controls are only touched after it, and _instance is assigned last.
        /// </summary>
        public FrmMain()
        {
            Trace.AutoFlush = true;
            Console.WriteLine("Deps outut starts here");
            // Print out any dependency version conflicts in a easily readable format.
            foreach (var group in AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .GroupBy(a => a.GetName().Name))
            {
                // Loaded assemblies are grouped by simple name, and only names loaded from more
                // than one distinct path are printed, one path per line.
                var locations = group.Select(a => a.Location).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                if (locations.Count > 1)
                    Console.WriteLine(group.Key + " ->\n  " + string.Join("\n  ", locations));
            }

            Trace.TraceInformation("{0}: Lorvolia Main Form Init", "Lorvolia Starting");

            RegistryKey oKey;

            // The key is opened writable because SetValue is called on it. When the key is absent,
            // IsRausch keeps its default and nothing is written.
            oKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\RauschTab\\InspectionSoftware", true);
            if (oKey != null)
            {
                IsRausch = true;
                // Reading Form.Handle creates the window handle at this point, so the stored value
                // is the handle of this form.
                oKey.SetValue("ActiveWindowHandle", Handle);
                oKey.Close();
            }

            InitializeComponent();

            if (IsRausch)
            {
                // This is set after InitializeComponent because the video control does not exist
                // before it.
                _uCtrlVideo1.IsRausch = true;
            }

            _IsCleanShutdown = Properties.Settings.Default.IsCleanShutDown;
            // The stored flag is set to false and saved at once, so the next start reads false
            // unless the setting is written back as true before then.
            Properties.Settings.Default.IsCleanShutDown = false;
            Properties.Settings.Default.Save();

            Setup1024Header();

            // Starts with an empty project and dataset; they are replaced when a project is
            // opened.
            ActivePrj = new Utils.ProjectDetails();
            DsMain = new DataSet();

            UpdateHeaderGradeImages();

            this._mnuNewProject.Enabled = true;

            // Later code uses videoInterface rather than _uCtrlVideo1 directly.
            videoInterface = _uCtrlVideo1;

            _instance = this;
        }

        public bool IsRausch
        {
            get { return _isRausch; }
            set { _isRausch = value; }
        }

        public bool IsCleanShutdown { get => _IsCleanShutdown; set => _IsCleanShutdown = value; }
        /// <summary>
        /// Stays -1 until ProcessObservation records the index of a saved observation.
        /// </summary>
        public int LastNewObserationIndex { get => _lastNewObserationIndex; set => _lastNewObserationIndex = value; }

        // New method for the bringing the form to the top
        public void BringToTop()
        {
            // Calls from other threads are marshalled to the UI thread with Invoke and then
            // return, so the work below always runs on the form's own thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(BringToTop));
                return;
            }

            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            // Force the form to the front
            bool top = this.TopMost;
            // Setting TopMost to true raises the window above others; restoring the previous value
            // stops it staying topmost.
            this.TopMost = true;
            this.TopMost = top;
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }


        // Called as the form is loaded -- the application has just been started
        private async void frmMain_Load(object sender, EventArgs e)
        {
            IsTouchUI = false;

            try
            {
                // The update check and first-run setup run before the data path is set or any
                // database is opened.
                var update = new UpdateData("Lorvolia 550");
                if (update.UpdateRequired())
                {
                    update.PerformUpdate();
                }
                if (Lorvolia.Properties.Settings.Default.hasRun == false)
                {
                    TrialVerfiy trial = new TrialVerfiy(30, "paintx", "pallete");
                    trial.Setup();
                }

                // All system data is kept under the common application-data folder, shared by all
                // users of the machine.
                _dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvolia 550");

                // Because of &&, InitObs runs only if Init succeeds. Either one failing leads to
                // the exception below.
                if (DataManager.Init(DataPath) && DataManager.InitObs(DataPath))
                {
                    // The contract manager opens only when there is no default contractor and the
                    // contractor count is zero.
                    if (DataManager.DefaultContractor() == "" && DataManager.GetContractorCount() == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("You must setup at least one Contractor before starting a project.");
                        FrmContractManager frmCont = new FrmContractManager();
                        frmCont.ShowDialog(this);
                    }

                    // DsObs must be loaded here before ProcessCode or NewObEx use its tables.
                    DataManager.GetObservationSpecifics(ref DsObs);

                    if (!Properties.Settings.Default.hasRun)
                    {
                        // hasRun is set only after both databases load, so a failed first start
                        // repeats the first-run setup next time.
                        Properties.Settings.Default.hasRun = true;
                        Properties.Settings.Default.Save();
                    }
                }
                else
                {
                    throw new Exception("A system database is missing!");
                }
            }
            catch (Exception newException)
            {
                // Any failure in the block, including update, trial setup or database load, shows
                // this message and asks the application to exit.
                System.Windows.Forms.MessageBox.Show($"A fatal exception has occured, if the problem continues please reinstall the application : {newException.Message}");
                System.Windows.Forms.Application.Exit();
            }

            // The date is built with no zero padding, so the fifth day of the third month shows as
            // 5/3/ followed by the year.
            _lbDate.Text = (DateTime.Today.Day) + "/" + (DateTime.Today.Month) + "/" + (DateTime.Today.Year);

            if (Properties.Settings.Default.projectVersion == "legacy")
            {
                // Projects are upgraded only while the projectVersion setting is still "legacy".
                UpgradeProjectFile.UpdateProjects();
            }
            RefreshGradeColours();
            videoInterface.ActiveTab = 0;
            Enable();
            try
            {
                // The saved history is one string separated by ';'. Any exception in this block,
                // including one from the distance-reader setup, clears that history.
                _toolStripMruList1.RecentFileList = Properties.Settings.Default.projectHistory.Split(';');
                if (IsRausch)
                {
                    // For this reader, the connect and update handlers are attached before Setup,
                    // and the menu item that opens another reader is disabled while the reconnect
                    // item is shown.
                    _distance = new RauschDistanceReader();
                    _distance.DstRead_OnDeviceConnection += distance_OnDeviceConnection;
                    _distance.DstRead_OnValueUpdate += _distance_OnValueUpdate;
                    _distance.Setup(100, 400);
                    distanceReaderToolStripMenuItem.Enabled = false;
                    reconnectDistanceReaderToolStripMenuItem.Visible = true;
                    RTVCR_Open();
                }
                else
                {
                    _distance = new DistanceReader();
                    _distance.DstRead_OnDeviceConnection += distance_OnDeviceConnection;
                    _distance.DstRead_OnValueUpdate += _distance_OnValueUpdate;
                    // If the plain reader is already connected, the handler is called once by hand
                    // so the UI shows the connected state.
                    if (((DistanceReader)_distance).IsConnected) distance_OnDeviceConnection(true);
                }

                PopulateCounterProfiles();
            }
            catch (Exception)
            {

                Properties.Settings.Default.projectHistory = string.Empty;
                Properties.Settings.Default.Save();
            }

            // The first command-line element is the program itself, so a length above one means at
            // least one real argument.
            if (Environment.GetCommandLineArgs().Length > 1)
            {
                string path = "";
                if (Environment.GetCommandLineArgs().Any(arg => arg.StartsWith("force:")))
                {
                    foreach (String s in Environment.GetCommandLineArgs())
                    {
                        if (s.StartsWith("force:"))
                        {
                            // Substring(6) drops the "force:" prefix. If several force: arguments
                            // are given, the last one wins, and hideNews is set.
                            path = s.Substring(6);
                            hideNews = true;
                        }
                    }
                }
                else if (File.Exists(Environment.GetCommandLineArgs()[Environment.GetCommandLineArgs().Length - 1]))
                {
                    //Added for Windows 7 users who open a resource by clicking to open it in a high security environment
                    path = Environment.GetCommandLineArgs()[Environment.GetCommandLineArgs().Length - 1];
                }

                // The file name without its extension becomes the project name, and its folder
                // becomes the project location.
                if (path != "")
                {
                    string folder = Path.GetDirectoryName(path);
                    string projectName = Path.GetFileNameWithoutExtension(path);

                    Utils.ProjectDetails prj = new Utils.ProjectDetails();
                    prj.StrName = projectName;
                    prj.StrLocation = folder;

                    await InitNewProject(prj);
                }
            }

            // The video save path is set only after any command-line project has been opened.
            videoInterface.VideoSavePath = SaveLocation.SaveFolder("video");

            ProjectScanning.SendVerifyDontBlock();

            InstallLav();

            SetupPipeServer();
        }

        private int _lastNewObserationIndex = -1;

        /// <summary>
        /// Creates one observation at pos for the selected header, and does nothing unless a header
        /// is selected and not empty. The loop shows the observation form again each time the
        /// default form closes with Retry. ProjectScanning verification runs at the end of every
        /// call, even when no form was shown or an error occurred.
        /// </summary>
        public async Task NewObEx(string obsCode, decimal pos, bool useTouchForm = false, int posLeft = -1, int posTop = -1)
        {
            try
            {
                if (_lvxHeaders.SelectedItems.Count > 0)
                {
                    if (!ActiveHeaderIsEmpty)
                    {
                        // Video is paused before the progress and observation forms appear.
                        videoInterface.Pause(false);
                        bool bRepeat;
                        do
                        {
                            using (ProgressForm progressForm = new ProgressForm())
                            {
                                progressForm.Show();

                                string sOcr = string.Empty;
                                List<string> sortedResults = new List<string>();
                                List<string> predictions = new List<string>();
                                bool isOcrChecked = false;

                                try
                                {
                                    // The checkbox is read through Invoke when this runs off the
                                    // UI thread.
                                    if (_cBoxOcr.InvokeRequired)
                                    {
                                        isOcrChecked = (bool)_cBoxOcr.Invoke(new Func<bool>(() => _cBoxOcr.Checked));
                                    }
                                    else
                                    {
                                        isOcrChecked = _cBoxOcr.Checked;
                                    }

                                    if (isOcrChecked)
                                    {
                                        progressForm.UpdateMessage("Fetching OCR and prediction data...");
                                        // The lookup runs on the thread pool with the progress
                                        // form's token, so cancelling the progress form can stop
                                        // it.
                                        Task<(string, List<string>, List<string>)> apiTask = Task.Run(async () => await GetOcrAndPredictions(isOcrChecked, progressForm.Token));

                                        // Give up waiting for the results after five seconds
                                        if (await Task.WhenAny(apiTask, Task.Delay(5000, progressForm.Token)) == apiTask)
                                        {
                                            // If five seconds pass or the token is cancelled
                                            // first, WhenAny returns the delay task. The OCR,
                                            // detections and predictions then stay empty, and the
                                            // lookup is no longer awaited here.
                                            if (!progressForm.Token.IsCancellationRequested)
                                            {
                                                var apiResult = await apiTask;
                                                sOcr = apiResult.Item1;
                                                sortedResults = apiResult.Item2;
                                                predictions = apiResult.Item3;
                                            }
                                        }
                                    }
                                }
                                catch (OperationCanceledException)
                                {
                                    LogInfo("API call was canceled by the user.");
                                }
                                catch (Exception apiEx)
                                {
                                    LogError($"An error occurred during API call: {apiEx.Message}");
                                }
                                finally
                                {
                                    // The progress form is closed whether the lookup succeeded,
                                    // timed out, was cancelled or threw.
                                    if (progressForm.InvokeRequired)
                                    {
                                        progressForm.BeginInvoke(new Action(() => progressForm.Close()));
                                    }
                                    else
                                    {
                                        progressForm.Close();
                                    }
                                }

                                IFrmObservation frmOb;
                                // Whatever OCR text and result lists were gathered, possibly
                                // empty, are passed to the form factory.
                                frmOb = InitializeOrResetForm(obsCode, pos, useTouchForm, posLeft, posTop, sOcr, predictions, sortedResults); // Use the helper method

                                bool bSavedOnClose = false;
                                //this is a custom form and not the default one;
                                if (frmOb is FrmObservationEx frmOb2)
                                {
                                    // Each request for the next observation runs a new OCR and
                                    // prediction lookup and pushes its detections and predictions
                                    // into the open form.
                                    frmOb2.NextObservationRequested += async (sender, e) =>
                                    {
                                        var nextResult = await GetOcrAndPredictions(isOcrChecked, progressForm.Token);
                                        frmOb2.SetDetections(nextResult.Item2);
                                        frmOb2.SetPredictions(nextResult.Item3);
                                    };
                                    // When the custom form closes with OK, it saves from inside
                                    // this handler. bSavedOnClose is set before the first await so
                                    // the check below sees it.
                                    frmOb2.ObservationFormClosing += async (sender, e) =>
                                    {
                                        if (frmOb2.DialogResult == DialogResult.OK)
                                        {
                                            bSavedOnClose = true;
                                            await ProcessObservation(frmOb2);
                                        }
                                    };
                                    frmOb.ShowDialog(this);
                                    // The custom form never repeats the loop.
                                    bRepeat = false;
                                }
                                else
                                {
                                    frmOb.ShowDialog(this);
                                    // With the default form, Retry both saves the observation
                                    // below and opens the form again.
                                    bRepeat = frmOb.DialogResult == DialogResult.Retry;
                                }

                                // The observation is saved here unless the closing handler has
                                // already saved it, so an OK from the custom form is not saved
                                // twice.
                                if ((frmOb.DialogResult == DialogResult.OK && !bSavedOnClose) ||
                                    frmOb.DialogResult == DialogResult.Retry)
                                {
                                    await ProcessObservation(frmOb);
                                }
                            }
                        } while (bRepeat);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown but not rethrown, so the verification below still runs.
                System.Windows.Forms.MessageBox.Show($"An error occurred: {ex.Message}");
            }

            ProjectScanning scanning = new ProjectScanning(DsMain, DsObs);
            await scanning.VerifyCodingAsync(ActivePrj);
            ProjectScanning.SendVerifyDontBlock();
        }
        /// <summary>
        /// Saves one observation that the observation form wrote into DsMain, then refreshes the
        /// section's list, end position and grades. Errors are logged and shown, not rethrown.
        /// </summary>
        private async Task ProcessObservation(IFrmObservation frmOb)
        {
            // The index is remembered so the new row can be selected after the lists are rebuilt.
            int nObs = frmOb.ObservationIndex;
            LastNewObserationIndex = nObs;

            // The header index is read before the await, so end positions are updated for the
            // header that was active when saving began.
            int nHeaderIndex = ActiveHeaderIndex;

            FrmBusy frmBusy = new FrmBusy("Saving", "Please wait", true, true);
            try
            {

                // The form has written the observation into DsMain: it is saved to the project, and the
                // section is reloaded and regraded, as EditObservation does after OK.
                await frmBusy.ShowModal(async () =>
                {
                    // UpdateMain returning false raises an exception, which reaches the catch
                    // below and is shown to the user.
                    if (!UpdateMain(3, 1000))
                    {
                        throw new Exception("The project database does not exist!");
                    }
                    // DsMain is replaced with a fresh dataset and reloaded, so rows held from the
                    // old dataset no longer belong to it.
                    DsMain = new DataSet();
                    DataManager.GetProjectData(ref DsMain, ActivePrj);
                });

                // The list and grade refresh runs through Invoke so the controls are updated on
                // the UI thread.
                this.Invoke((Action)(() =>
                {
                    UpdateEndPositions(nHeaderIndex, noUIUpdate: false, noForceSave: false);
                    RefreshObservationList();
                    UpdateActiveHeaderGrade();

                    foreach (ListViewItem item in _lvObservations.Items)
                    {
                        // Rows are matched on their first-column text equal to the observation
                        // index. Only the first match is selected and scrolled into view.
                        if (item.Text == nObs.ToString())
                        {
                            item.Selected = true;
                            _lvObservations.EnsureVisible(item.Index);
                            break;
                        }
                    }
                    _pipeLineControl1.SelectedObservationIndex(nObs.ToString());

                    // A frame captured for this new observation (New Observation) becomes its image.
                    if (_pbObservation2.Image != null)
                    {
                        // A copy of the displayed frame is saved, then the preview image is
                        // cleared so the next observation does not reuse it.
                        SaveImageToObservation(new System.Drawing.Bitmap(_pbObservation2.Image), _lastCaptureFrame, "", nObs);
                        DisposeOldImageAndOrSetNew(null);
                    }
                }));
            }
            catch (Exception ex)
            {
                // The busy form is hidden before the message box so the message is not covered.
                // The finally block hides it again in every case.
                frmBusy.Hide();
                // Handle the error & log
                LogError($"An error occurred while saving project specifics: {ex.Message}");
                System.Windows.Forms.MessageBox.Show($"The following error was thrown whilst trying to save project specifics: {ex.Message}");
            }
            finally
            {
                LogInfo("Closing the busy form.");
                frmBusy.Hide(); // Ensure the busy form always closes
            }
        }

        /// <summary>
        /// Builds the header list in code with twelve fixed-width columns and adds it directly to
        /// the form. NewObEx reads its selection to decide whether to open the observation form.
        /// </summary>
        public void Setup1024Header()
        {
            // _lvxHeaders will show the Headers list and be used by lvxHeaders_selectedIndexChanged to set the map point and video start point
            _lvxHeaders = new System.Windows.Forms.ListView();
            // The list has a fixed position and size, and the anchor set at the end of this method
            // keeps it pinned to the top-left when the form is resized.
            this._lvxHeaders.Dock = DockStyle.None;
            this._lvxHeaders.Parent = this;
            this._lvxHeaders.View = System.Windows.Forms.View.Details;

            this._lvxHeaders.GridLines = true;
            this._lvxHeaders.FullRowSelect = true;
            this._lvxHeaders.MultiSelect = false;
            this._lvxHeaders.Top = 45;
            this._lvxHeaders.Left = 8;
            this._lvxHeaders.Height = 260;
            this._lvxHeaders.Width = 632;
            this._lvxHeaders.BringToFront();
            ColumnHeader columnHeader0 = new System.Windows.Forms.ColumnHeader();
            columnHeader0.Text = "No";
            columnHeader0.Width = 30;
            ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader1.Text = "Start";
            columnHeader1.Width = 55;
            ColumnHeader columnHeader2 = new System.Windows.Forms.ColumnHeader();
            columnHeader2.Text = "Direction";
            columnHeader2.Width = 55;
            ColumnHeader columnHeader3 = new System.Windows.Forms.ColumnHeader();
            columnHeader3.Text = "End";
            columnHeader3.Width = 55;
            ColumnHeader columnHeader4 = new System.Windows.Forms.ColumnHeader();
            columnHeader4.Text = "Diameter";
            columnHeader4.Width = 55;
            columnHeader4.TextAlign = HorizontalAlignment.Right;
            ColumnHeader columnHeader5 = new System.Windows.Forms.ColumnHeader();
            columnHeader5.Text = "Length";
            columnHeader5.Width = 55;
            columnHeader5.TextAlign = HorizontalAlignment.Right;
            ColumnHeader columnHeader6 = new System.Windows.Forms.ColumnHeader();
            columnHeader6.Text = "Road";
            columnHeader6.Width = 100;
            ColumnHeader columnHeader7 = new ColumnHeader();
            columnHeader7.Text = "1-2";
            columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            columnHeader7.Width = 55;
            // Image indices 0 to 2 show an image on the three grade columns, taken from the list
            // view's image list.
            columnHeader7.ImageIndex = 0;
            ColumnHeader columnHeader8 = new System.Windows.Forms.ColumnHeader();
            columnHeader8.Text = "3";
            columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            columnHeader8.Width = 47;
            columnHeader8.ImageIndex = 1;
            ColumnHeader columnHeader9 = new System.Windows.Forms.ColumnHeader();
            columnHeader9.Text = "4-5";
            columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            columnHeader9.Width = 55;
            columnHeader9.ImageIndex = 2;
            ColumnHeader columnHeader10 = new System.Windows.Forms.ColumnHeader();
            columnHeader10.Text = "DRB";
            columnHeader10.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            columnHeader10.Width = 36;
            ColumnHeader columnHeader11 = new System.Windows.Forms.ColumnHeader();
            columnHeader11.Text = "Vid";
            columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            columnHeader11.Width = 28;
            this._lvxHeaders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader0,columnHeader1,
            columnHeader2,columnHeader3,
            columnHeader4,columnHeader5,
            columnHeader6,columnHeader7,
            columnHeader8,columnHeader9,columnHeader10, columnHeader11});
            // The list starts disabled and allows a single selection. HideSelection false keeps
            // the selected header highlighted after focus moves away.
            this._lvxHeaders.Enabled = false;
            this._lvxHeaders.HideSelection = false;

            this._lvxHeaders.ContextMenu = this._contextMenuHeader;
            this._lvxHeaders.CheckBoxes = false;
            // Selection, double-click and mouse-down events are wired here because the list is not
            // created by the designer.
            this._lvxHeaders.SelectedIndexChanged += new System.EventHandler(this.lvxHeaders_SelectedIndexChanged);
            this._lvxHeaders.DoubleClick += new System.EventHandler(this.lvxHeaders_DoubleClick);
            this._lvxHeaders.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvxHeaders_MouseDown);
            _lvxHeaders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));

        }

    }
}
