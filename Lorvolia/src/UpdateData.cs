/*
 * Decides whether the data shipped in the application's Update folder must be brought into the
 * shared per-edition data folder under the common application data directory, and then carries out
 * that copy. UpdateRequired reads each folder's data.version, stores both versions in fields and
 * may already fill in missing files through VerifyFix. PerformUpdate then reads those stored
 * versions to choose between a selective refresh and a full overwrite that keeps the existing
 * local.sdf. CopyFolder does the recursive copying for every path. UpdateRequired must therefore
 * run before PerformUpdate on the same instance.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;

namespace Lorvolia
{
    /// <summary>
    /// Holds data required to update data in line with
    /// current build number
    /// </summary>
    class UpdateData
    {
        /// <summary>
        /// Folder name appended to the common application data directory to form _publishedPath; it
        /// is not read after construction.
        /// </summary>
        private readonly string _edition;
        /// <summary>
        /// Source of the update: the Update subfolder beside the running executable. If it is
        /// missing, UpdateRequired reports that no update is needed.
        /// </summary>
        private readonly string _localPath;

        /// <summary>
        /// Set by UpdateRequired and read by PerformUpdate to choose its branch. It stays 0 when
        /// UpdateRequired returns before reading versions, and it is -1 when the shipped
        /// data.version is missing or unreadable.
        /// </summary>
        private float _localVersion;
        /// <summary>
        /// Destination of every copy and every delete in this class.
        /// </summary>
        private readonly string _publishedPath;
        /// <summary>
        /// Version of the published data. A missing or unreadable version becomes 1.1 in
        /// UpdateRequired. It stays 0 if the published folder did not exist, which sends
        /// PerformUpdate to its full-overwrite branch.
        /// </summary>
        private float _publishedVersion;

        /// <summary>
        /// Create a new UpdateData class
        /// </summary>
        /// <param name="edition"></param>
        public UpdateData(string edition)
        {
            _edition = edition;
            // Both paths are fixed here, so every later check and copy by this instance works on
            // the same pair of folders.
            _publishedPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), _edition);
            // Resolved against the application's base directory rather than the current working
            // directory, so the result does not depend on how the program was started.
            _localPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update");
        }

        /// <summary>
        /// Determine if new data needs to be copied or Updated for new build
        /// </summary>
        /// <returns></returns>
        public bool UpdateRequired()
        {
            // With no shipped Update folder there is nothing to copy from, so no update is
            // reported whatever state the published folder is in.
            if (!Directory.Exists(_localPath))
                return false;
            // A missing published folder needs a full first copy. This return comes before any
            // version is read, so both version fields keep their default of 0.
            if (!Directory.Exists(_publishedPath))
                return true;

            // A local -1 (missing or unparseable data.version) compares lower than any
            // non-negative published version, so it does not trigger an update.
            _localVersion = YieldVersion(_localPath);
            _publishedVersion = YieldVersion(_publishedPath);

            // Comparing with -1 exactly is reliable because YieldVersion returns that literal for
            // both of its failure cases.
            if (_publishedVersion == -1)
            {
                // we have no version for data that exists, 
                // so we fake it as there is one version earlier denoting breaking change
                _publishedVersion = 1.1f;
            }

            // We call this here because it was part of a Breaking change
            // that missed data being setup correctly
            VerifyFix(_publishedVersion);

            // Worked example: local 1.9 over published 1.5 gives true. Local 1.5 over published
            // 1.9 gives false, and so do equal versions, although VerifyFix above may already have
            // copied in missing files.
            if (_localVersion > _publishedVersion)
                return true;
            return false;
        }

        /// <summary>
        /// Fills gaps for published versions 1.1 and 1.2 only. If local.sdf or observations.sdf is
        /// absent from the published folder, the whole Update folder is copied in without
        /// overwriting, so existing files stay as they are, and the method returns true. For any
        /// other version the list stays empty, the check passes and nothing is copied.
        /// </summary>
        public bool VerifyFix(float ver)
        {
            // 1.1 and 1.2 replace local and observations
            var requiredFiles = new List<string>();
            // Exact float equality holds here because the 1.1 substituted in UpdateRequired and a
            // data.version text of "1.2" give the same single-precision values as these literals.
            if (ver == 1.1f || ver == 1.2f)
            {
                requiredFiles.Add(Path.Combine(_publishedPath, @"local.sdf"));
                requiredFiles.Add(Path.Combine(_publishedPath, @"observations.sdf"));
            }
            var allRequiredExist = true;
            // Stops at the first missing file. allRequiredExist is reassigned on every pass, so
            // the break is what stops a false from being replaced by a later true.
            foreach (var file in requiredFiles)
            {
                allRequiredExist = File.Exists(file);
                if (!allRequiredExist)
                    break;
            }

            if (!allRequiredExist)
            {
                // Because overWrite is false, files already in the published folder, data.version
                // included, are left untouched.
                CopyFolder(_localPath, _publishedPath, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Read the version file
        /// </summary>
        /// <param name="versionFilePath"></param>
        /// <returns></returns>
        protected float YieldVersion(string versionFilePath)
        {
            // versionFilePath is a folder, and the version is always read from data.version inside
            // it. Callers get -1 both when that file is missing and when its text is not a number,
            // and cannot tell the two cases apart.
            float val;
            // The text is parsed with the invariant culture's number format. Leading and trailing
            // white space, such as a final newline, is accepted.
            if (!File.Exists(Path.Combine(versionFilePath, @"data.version")))
                return -1;
            // Get version from required file to be updated
            if (float.TryParse(File.ReadAllText(Path.Combine(versionFilePath, @"data.version")),
                               NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out val))
                return val;
            // Unparseable text ends here. Because AllowThousands treats the comma as a group
            // separator under the invariant culture, a file reading "1,9" is not read as 1.9.
            return -1;
        }

        /// <summary>
        /// Perform the update
        /// </summary>
        public void PerformUpdate()
        {
            // Selective refresh when the shipped data is 1.8, 1.9 or 2.0 and the published data is
            // at least 1.4 but below 2.0. For example, local 1.9 over published 1.5 lands here.
            // Local 1.9 over published 1.1 (including the value substituted for a missing version)
            // or over 0 (published folder absent) takes the else branch.
            if ((_localVersion == 1.8f || _localVersion == 1.9f || _localVersion == 2.0f) && _publishedVersion >= 1.4f
                && _publishedVersion < 2.0f)
            {
                // Remove observations
                if (File.Exists(Path.Combine(_publishedPath, @"observations.sdf")))
                    File.Delete(Path.Combine(_publishedPath, @"observations.sdf"));
                // DetailsFilesAreInvalid is true when detail.htm is missing or still holds the
                // stock text. Both detail files are then removed, so the non-overwriting copy
                // below can bring in the shipped versions, while an edited detail.htm and its
                // image are kept.
                if (DetailsFilesAreInvalid())
                {
                    File.Delete(Path.Combine(_publishedPath, @"detail.htm"));
                    File.Delete(Path.Combine(_publishedPath, @"detail.png"));
                }

                // This copy adds the files just deleted and any new ones, but leaves every other
                // existing published file, such as local.sdf, untouched.
                CopyFolder(_localPath, _publishedPath, false);

                // Overwrite the files for new version data
                File.Copy(Path.Combine(_localPath, @"data.version"),
                          Path.Combine(_publishedPath, @"data.version"), true);
                // The copy above skipped any demo project files that already existed, so this
                // subfolder is copied again with overwrite to replace its contents.
                CopyFolder(_localPath + @"\Metric Demo Project", _publishedPath + @"\Metric Demo Project", true);
            }
            else
            {
                // Full-overwrite branch: local.sdf is set aside under a backup name so the
                // overwrite below does not lose it. This File.Copy does not overwrite, so it
                // throws if a file with the backup name is already there.
                if (File.Exists(Path.Combine(_publishedPath, @"local.sdf")))
                    File.Copy(Path.Combine(_publishedPath, @"local.sdf"),
                              Path.Combine(_publishedPath, @"local_back_1-2.sdf"));

                // Every shipped file replaces its published counterpart, local.sdf included, which
                // is put back next. If the published folder did not exist, it is created here.
                CopyFolder(_localPath, _publishedPath, true);

                // Restoring from the backup and then deleting it returns local.sdf to its
                // pre-update content and leaves no backup behind. When no local.sdf existed
                // before, the shipped copy stays.
                if (File.Exists(Path.Combine(_publishedPath, @"local_back_1-2.sdf")))
                {
                    File.Copy(Path.Combine(_publishedPath, @"local_back_1-2.sdf"),
                              Path.Combine(_publishedPath, @"local.sdf"), true);
                    File.Delete(Path.Combine(_publishedPath, @"local_back_1-2.sdf"));
                }
            }
        }

        /// <summary>
        /// All files and subfolders would be copied
        /// </summary>
        /// <param name="sourceFolder"></param>
        /// <param name="destFolder"></param>
        /// <param name="overWrite"></param>
        private void CopyFolder(string sourceFolder, string destFolder, bool overWrite)
        {
            // Copies the files at this level first, then each subfolder through a call to itself,
            // creating any missing destination folder along the way. With overWrite false,
            // existing destination files are skipped, so the copy only adds; with true, every file
            // is replaced.
            if (!Directory.Exists(destFolder))
            {
                Directory.CreateDirectory(destFolder);
            }
            string[] files = Directory.GetFiles(sourceFolder);
            foreach (string file in files)
            {
                string name = Path.GetFileName(file);
                string dest = Path.Combine(destFolder, name);
                // use the .Net file handling here;just copy the file if it does not exist
                if (overWrite || !File.Exists(dest))
                {
                    // The skip check above already keeps existing files when overWrite is false,
                    // so File.Copy only replaces a file when asked to.
                    File.Copy(file, dest, overWrite);
                }
            }

            string[] folders = Directory.GetDirectories(sourceFolder);
            foreach (string folder in folders)
            {
                string name = Path.GetFileName(folder);
                string dest = Path.Combine(destFolder, name);
                // Recursion goes as deep as the source tree. An empty source subfolder is still
                // created at the destination by the first step of the call.
                CopyFolder(folder, dest, overWrite);
            }
        }

        /// <summary>
        /// Returns true when detail.htm is absent or its whole text equals the stock block exactly,
        /// character for character. Any edit, even a changed line ending, makes it false, so the
        /// file is treated as user content and kept.
        /// </summary>
        private bool DetailsFilesAreInvalid()
        {
            // The verbatim string contains this source file's own line breaks, so a match also
            // needs detail.htm to use the same line endings.
            const string str = @"<DIV style=""OVERFLOW: hidden; WORD-WRAP: break-word; HEIGHT: 780px; WIDTH: 585px"">
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial""><FONT size=3>Report interpretation</FONT>. </SPAN></P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial""></SPAN>&nbsp;</P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial""><FONT size=2><STRONG>Overview:</STRONG></FONT></SPAN></P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial"">Each section of the drainage system is allocated a score indicating areas that require attention. These areas are detailed in the Overview section on the following page and also at the bottom right of the first few pages. We use colour coding as an &nbsp;indicator of severity. Additional information concerning rehabilitation options/recomendations&nbsp;is included in the&nbsp;Overview page, which can also be used as an, ""at a glance"" indication of system condition. More in depth information for each section, Including images can be found later in the report. Grade indicators are as follows:</SPAN></P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial""><FONT color=#008000>Grade A: Drain is serviceable no recommendations required</FONT></SPAN></P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial""><FONT color=#ff8040>Grade B: There is an issue that might require remedial works</FONT></SPAN></P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial""><FONT color=#ff0000>Grade&nbsp;C: There is a defect that requires remedial works, the drain is not serviceable</FONT>.</SPAN></P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial""><FONT size=2><STRONG></STRONG></FONT></SPAN>&nbsp;</P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial""><FONT size=2><STRONG>Observations:</STRONG></FONT></SPAN></P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial"">Each section of drainage reported on (manhole to manhole for example), contains&nbsp;detailed &nbsp;information about that drain and any observations made concerning condition are detailed below the header section. The observations are colour coded and given a&nbsp;score, with more significant defects&nbsp;being given a higher score, using a scale from 1 to 5 as&nbsp;detailed below: </SPAN></P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial""><FONT color=#00ffff>Grades 1 to 2: These defects may require remedial monitoring</FONT></SPAN></P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial""><FONT color=#ff8040>Grades 3 to 4: These defects probably require some form of remedial works</FONT></SPAN></P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial""><FONT color=#ff0000>Grade 5: Defects that will require remedial repair or replacement</FONT> </SPAN></P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial""></SPAN><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial""><FONT size=2><STRONG></STRONG></FONT></SPAN>&nbsp;</P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial""><FONT size=2><STRONG>General:</STRONG></FONT></SPAN></P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial"">The information provided is relevant&nbsp;at the time of survey. The coding system&nbsp;in this report is based on the Manual of Sewer Condition Classification, 5th edition (MSCC5) domestic codes (&nbsp;BS EN 13508-1:2003 ). This is the official standard for the water industry.</SPAN></P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial"">The grading system is based on the Drain Repair Book 4th edition&nbsp;recommendations provided by the WRC and&nbsp;the 1 -5 grades represent the severity of individual defects: 5 representing a more serious defect.</SPAN></P>
<P><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial""></SPAN><SPAN style=""FONT-SIZE: 12px; FONT-FAMILY: arial, sans-serif; WHITE-SPACE: normal; WORD-SPACING: 0px; TEXT-TRANSFORM: none; FLOAT: none; FONT-WEIGHT: 400; COLOR: rgb(34,34,34); FONT-STYLE: normal; ORPHANS: 2; WIDOWS: 2; DISPLAY: inline !important; LETTER-SPACING: normal; BACKGROUND-COLOR: rgb(255,255,255); TEXT-INDENT: 0px; font-variant-ligatures: normal; font-variant-caps: normal; -webkit-text-stroke-width: 0px; text-decoration-style: initial; text-decoration-color: initial"">Please feel free to contact us for further explanation or&nbsp;pricing&nbsp;for remedial works required.</SPAN></P></DIV>";
            if (!File.Exists(Path.Combine(_publishedPath, @"detail.htm")))
                return true;
            // ReadAllText keeps the file's line breaks as they are, so the equality below compares
            // the raw text with no trimming or normalising.
            string noteString = File.ReadAllText(Path.Combine(_publishedPath, @"detail.htm"));
            return noteString == str;
        }
    }
}
