/*
 * Writes a minimal [name].v55 marker file into a project folder and runs that upgrade across all
 * known projects. UpdateProjects shows a busy form and hands the project list to an
 * UpgradeProjectsWorker on a background thread. It then polls the worker every 100 ms, copying its
 * status text to the form, until BComplete is set. Afterwards it reloads data and records the
 * upgrade in the saved settings.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Threading;

namespace Lorvolia
{
    class UpgradeProjectFile
    {
        private readonly Utils.ProjectDetails _prj;

        public UpgradeProjectFile(Utils.ProjectDetails prj)
        {
            _prj = prj;
        }

        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Returns true without writing when StrLocation names an existing file. It returns false
        /// when the location is neither a file nor a folder, an empty location included. Otherwise
        /// it writes the marker, keeping any exception's message in ErrorMessage and returning
        /// false.
        /// </summary>
        public bool Update()
        {
            // it actually exists.
            if (File.Exists(_prj.StrLocation))
            {
                return true;
            }
            if (!Directory.Exists(_prj.StrLocation))
            {
                return false;
            }
            try
            {
                WriteProjectFile(_prj.StrLocation, _prj.StrName);
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                return false;
            }

            return true;
        }

        protected bool WriteProjectFile(string projectPath, string name)
        {
            const string newProject = @"<project></project>";
            // WriteAllText replaces any existing file of that name, so repeated runs leave one
            // fresh marker.
            File.WriteAllText(Path.Combine(projectPath, name + ".v55"), newProject);
            return true;
        }

        /// <summary>
        /// Renames the marker by deleting the old file and writing a new one. When the old marker
        /// is absent, nothing is written and the result is still true.
        /// </summary>
        public bool UpdateProjectFile(string newName)
        {
            if (File.Exists(Path.Combine(_prj.StrLocation, _prj.StrName + ".v55")))
            {
                try
                {
                    File.Delete(Path.Combine(_prj.StrLocation, _prj.StrName + ".v55"));
                    WriteProjectFile(_prj.StrLocation, newName);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        public static void UpdateProjects()
        {
            var bsp = new FrmBusy("Updating Projects - Please Stand By",
                                  "Each project will now have a file in its folder called [name].v55 you can open the project by " +
                                  "clicking this file in Windows.", false, true);
            bsp.Show();
            Application.DoEvents();

            var alProjs = new ArrayList();
            DataManager.GetProjectCount(ref alProjs);

            var upThrd = new UpgradeProjectsWorker(alProjs);
            upThrd.SAction = "Cleaning Projects - Please Stand By";

            var thrd = new Thread(upThrd.BeginProcessing);
            thrd.Start();

            // The loop ends only when the worker sets BComplete. DoEvents keeps the busy form
            // repainting while the UI thread waits.
            while (!upThrd.BComplete)
            {
                bsp.TaskDescription = upThrd.SAction;
                Application.DoEvents();
                Thread.Sleep(100);
            }

            bsp.Close();
            DataManager.ReloadObs();

            // Mark projects as fully updated.
            Properties.Settings.Default.projectVersion = "windows-10";
            Properties.Settings.Default.Save();
        }
    }
}
