using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace Lorvolia
{
    /// <summary>
    /// Checks a loaded project against the coding standard (dsObs) and fixes what can be worked
    /// out again from its data.
    /// </summary>
    public class ProjectScanning
    {
        private static readonly object Lock = new object();
        private static List<string> _unsent = new List<string>();
        private readonly DataSet _dsMain;
        private readonly DataSet _dsObs;

        public ProjectScanning(DataSet dsMain, DataSet dsObs)
        {
            _dsMain = dsMain;
            _dsObs = dsObs;
        }

        /// <summary>
        /// The problems the last VerifyCodingAsync of this instance found.
        /// </summary>
        public List<string> CodingProblems { get; private set; } = new List<string>();

        /// <summary>
        /// Finds the observations of the surveyed sections whose code the coding standard does
        /// not hold (observations still "Pending" excepted, as in CodesSafe). The problems are
        /// kept in CodingProblems and wait for SendVerifyDontBlock.
        /// </summary>
        public Task VerifyCodingAsync(Utils.ProjectDetails prj)
        {
            return Task.Run(() =>
            {
                var problems = new List<string>();
                DataTable codes = _dsObs.Tables["Codes"];
                foreach (DataRow header in _dsMain.Tables["Headers"].Select("HeaderIndex > -1 AND StartRef is not NULL"))
                {
                    foreach (DataRow obs in _dsMain.Tables["Observations"].Select("HeaderIndex = " + header["HeaderIndex"]))
                    {
                        if (obs["Specifics"].ToString() != "Pending" && codes.Rows.Find(obs["Code"].ToString()) == null)
                        {
                            problems.Add($"{prj.StrName}: section {header["StartRef"]}-{header["EndRef"]}, observation {obs["ObservationIndex"]} has the unknown code '{obs["Code"]}'");
                        }
                    }
                }
                CodingProblems = problems;
                lock (Lock)
                {
                    _unsent.AddRange(problems);
                }
            });
        }

        /// <summary>
        /// Gives every section without a DRB grade (e.g. an imported one) the grade its
        /// observations earn, or "" while it is still pending, as the header list shows it.
        /// </summary>
        public void FixDrbGrades()
        {
            foreach (DataRow header in _dsMain.Tables["Headers"].Rows)
            {
                if (header.RowState == DataRowState.Deleted || header["DrbGrade"] != DBNull.Value)
                {
                    continue;
                }
                int index = (int)header["HeaderIndex"];
                bool pending = _dsMain.Tables["Observations"].Select($"ObservationIndex = 9999 AND HeaderIndex = {index}")
                    .Any(row => row["Specifics"].ToString() == "Pending");
                header["DrbGrade"] = pending ? "" : Grading.GetDRBGrade(index, _dsMain, _dsObs).ToString();
            }
        }

        /// <summary>
        /// Writes the coding problems found since the last call to the trace log on a pool thread,
        /// so the caller never waits for it.
        /// </summary>
        public static void SendVerifyDontBlock()
        {
            List<string> problems;
            lock (Lock)
            {
                problems = _unsent;
                _unsent = new List<string>();
            }
            if (problems.Count > 0)
            {
                Task.Run(() => problems.ForEach(p => Trace.WriteLine("Coding check: " + p)));
            }
        }
    }
}
