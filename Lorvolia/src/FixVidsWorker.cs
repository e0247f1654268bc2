/*
 * Recounts, for each video in each project, how many Headers rows point to it, and stores the
 * total in that video's Refs column. Projects are processed one at a time: load data and videos,
 * count, then save both back. SAction and NVal report progress, and NVal counts projects rather
 * than videos.
 */
using System;
using System.Data;

namespace Lorvolia
{
	/// <summary>
	/// Recounts the references to each video across all projects.
	/// </summary>
	public class FixVidsWorker
	{
		#region Public Properties

        /// <summary>
        /// Set to true when complete.
        /// </summary>
        public bool					BComplete = false;
		public string SAction = "";
		public int NVal;

		#endregion

		#region Public Methods


        /// <summary>
        /// Fix video refs
        /// </summary>
        public void BeginProcessing()
		{
			// Open projects.
			System.Collections.ArrayList alProj = new System.Collections.ArrayList();
			DataManager.GetProjectCount(ref alProj);

			// Get codes.
			System.Data.DataSet dsCode = new System.Data.DataSet();
			DataManager.GetObservationSpecifics(ref dsCode);

			SAction = "Reconciling Video References";
			// NVal restarts at zero on each run and rises once per project.
			NVal = 0;

			foreach(Utils.ProjectDetails pd in alProj)
			{
				DataSet data = new DataSet();
				DataSet ds = new DataSet();		
		
				try
				{						
                    DataManager.GetProjectData(ref data, pd);
                    DataManager.GetVideos(pd, ref ds);

                    foreach (DataRow dr in ds.Tables["Videos"].Rows)
                    {
                        SAction = string.Format("{0}({1})", "Reconciling Video References", pd.StrName);
                        int refs = 0;
                        // The VideoId is quote-escaped for the filter, so id a'b matches Video =
                        // 'a''b'.
                        refs += data.Tables["Headers"].Select(string.Format("Video = '{0}'", dr["VideoId"].ToString().Replace("'", "''"))).Length;
                        try
                        {
                            // Rows are found by the string form of VideoId; a missed Find is
                            // caught and that video's Refs stay unchanged.
                            ds.Tables["Videos"].Rows.Find(dr["VideoId"].ToString())["Refs"] = refs;
                        }
                        catch { }
                    }

                    // Any earlier exception skips both saves for this project, leaving its stored
                    // counts as they were.
                    DataManager.SetVideos(pd, ref ds);
					DataManager.UpdateProjectData(ref data, pd, false);
					ds.AcceptChanges();
					data.AcceptChanges();
				}
				catch{}
				// Counted whether or not the project succeeded, so NVal always ends equal to the
				// project count.
				NVal++;
			}

			BComplete = true;
		}

		#endregion
	}
}
