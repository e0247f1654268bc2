/*
 * Counts, for every observation code, how many observation rows across all projects use it, and
 * writes each total into that code's Refs column. Project data is loaded once into one DataSet per
 * project. Each code row is then counted against every loaded DataSet. The updated code table is
 * saved and observations reloaded. SAction and NVal report progress while this runs, and BComplete
 * is set only at the very end.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Lorvolia
{
    /// <summary>
    /// Recounts the references to each observation code across all projects.
    /// </summary>
    public class FixRefsWorker
    {
        #region Public Properties

        /// <summary>
        /// Set to true when complete.
        /// </summary>
        public bool					BComplete = false;
		/// <summary>
		/// SAction names the code being counted; NVal counts code rows handled and is never reset
		/// here.
		/// </summary>
		public string SAction = "";
		public int NVal;

		#endregion

		#region Public Methods


        /// <summary>
        /// Fix Refs
        /// </summary>
        public void BeginProcessing()
		{
            // Open projects.
            ArrayList alProj = new System.Collections.ArrayList();
            // Fills alProj with project entries, which the loop below casts to
            // Utils.ProjectDetails.
            DataManager.GetProjectCount(ref alProj);

            // Get codes.
            System.Data.DataSet dsCode = new System.Data.DataSet();
            DataManager.GetObservationSpecifics(ref dsCode);

            if (alProj.Count > 0)
            {
                // Slot i holds the data for the i-th project in alProj; projects that are not
                // loaded keep an empty DataSet.
                DataSet[] observations = new DataSet[alProj.Count];
                int i = 0;
                foreach (Utils.ProjectDetails proj in alProj)
                {
                    observations[i] = new System.Data.DataSet();
                    try
                    {
                        // Only projects for which ProjectHasObsDataBase returns false are read,
                        // each opened and closed in turn around the read.
                        if (DataManager.ProjectHasObsDataBase(proj) == false)
                        {
                            DataManager.InitProject(proj, false);
                            DataManager.GetProjectData(ref observations[i], proj);
                            DataManager.CloseProject();
                        }
                    }
                    catch { }
                    // i advances even after a caught failure, so later projects still land in
                    // their own slots.
                    i++;
                }

                string action = "Reconciling Code References";

                // Main loop, search all projects for a specific code for number of refs.
                foreach (DataRow rCode in dsCode.Tables["Codes"].Rows)
                {
                    int nRefs = 0;
                    SAction = string.Format("{0} ({1})", action, rCode["Code"]);
                    foreach (DataSet dsO in observations)
                    {
                        try
                        {
                            if (dsO != null)
                            {
                                // Quotes are doubled for the filter, so code O'Brien becomes
                                // 'O''Brien'; an empty DataSet has no Observations table, which
                                // throws, and the catch adds nothing.
                                nRefs += dsO.Tables["Observations"].Select(string.Format("Code = '{0}'", rCode["Code"].ToString().Replace("'", "''"))).Length;
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Store refs in global code store.
                    try
                    {
                        // Find needs a primary key on Codes; if there is no key or no match, the
                        // catch leaves Refs unchanged.
                        dsCode.Tables["Codes"].Rows.Find(rCode["Code"])["Refs"] = nRefs;
                    }
                    catch
                    {
                    }
                    NVal++;
                }
            }
            else
            {
                // No projects, so every code has no refs.
                foreach (DataRow rCode in dsCode.Tables["Codes"].Rows)
                {
                    try
                    {
                        // With no projects, every code is reset to zero so no earlier count
                        // survives.
                        dsCode.Tables["Codes"].Rows.Find(rCode["Code"])["Refs"] = 0;
                    }
                    catch
                    {
                    }
                    NVal++;
                }
            }

            // Store the updated codes.
            DataManager.UpdateObservationSpecifics(dsCode);
            // Saving comes before reloading so the reload sees the new counts, and BComplete
            // follows both.
            DataManager.ReloadObs();			
			BComplete = true;
		}

		#endregion
	}
}
