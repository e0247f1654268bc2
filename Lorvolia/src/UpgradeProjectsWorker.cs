/*
 * Background job that refreshes each project's .v55 marker and moves projects stored with an empty
 * location out of the default data folder when a project.sdf is found there. SAction and NVal
 * report progress, and BComplete signals the end to the thread that polls it.
 */
using System;
using System.IO;
using System.Collections;

namespace Lorvolia
{
    public class UpgradeProjectsWorker
    {
        protected ArrayList AlPrjs;
        public bool BComplete;
        public int NVal;
        public string SAction = "";

        public UpgradeProjectsWorker(ArrayList alProjs)
        {
            AlPrjs = alProjs;
        }

        public void BeginProcessing()
        {
            var fullDefaultPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                               "Lorvolia 550");
            foreach (Utils.ProjectDetails p in AlPrjs)
            {
                SAction = "Updating project " + p.StrName;
                var pj = new UpgradeProjectFile(p);
                pj.Update();
                NVal++;
                // For an empty location, the expected folder is rebuilt as the default data folder
                // plus the project name, and the move happens only if that folder holds a project.
                if (p.StrLocation == "")
                {
                    // Fix any projects that have data in the wrong place - users were creating new projects in default wrongly
                    var prj = new Utils.ProjectDetails
                    {
                        StrName = p.StrName,
                        StrLocation = Path.Combine(fullDefaultPath, p.StrName)
                    };
                    if (ProjectExists(prj.StrLocation))
                    {
                        // Move the location of the project correctly.
                        DataManager.MoveProject(prj);
                    }
                }
            }
            // Set only after the loop finishes.
            BComplete = true;
        }

        /// <summary>
        /// True only when the folder exists and contains project.sdf.
        /// </summary>
        private bool ProjectExists(string strFolderPath)
        {
            var pExists = Directory.Exists(strFolderPath);
            if (pExists)
                pExists = File.Exists(strFolderPath + "\\project.sdf");
            return pExists;
        }
    }
}
