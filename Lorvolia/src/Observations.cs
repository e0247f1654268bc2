/*
 * Static helpers that keep continuous-defect markers in a project's observation DataTable, one
 * header at a time, through DataTable.Select filters. Start rows carry CodeExtension S plus a
 * counter, generated finish rows F plus the same counter, and rows whose Specifics holds a start's
 * ObservationIndex get C plus that counter. ReflowContinuousDefects rebuilds these markers, while
 * GetLastChange and ContinuousDefectsAreClosed only read the table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using static Lorvolia.Utils;

namespace Lorvolia
{
    class Observations
    {
        /// <summary>
        /// Deletes the old and adds new continuous defects 
        /// </summary>
        /// <param name="dtProjectObservations"></param>
        /// <param name="nHeaderIndex"></param>
        public static void ReflowContinuousDefects(DataTable dtProjectObservations, int nHeaderIndex)
        {
            /// 1) We find all of the start & end codes
            /// 2) We then delete those...
            /// 3) Then we add a new start and end
            /// 4) Assign code extensions as required...
            /// 
            /// queries through the data chucnk given for relevant points
            foreach (DataRow dr in dtProjectObservations.Select("HeaderIndex = " + nHeaderIndex + " AND CodeExtension LIKE 'F%' "))
            {
                // Select has already returned an array, so deleting here does not disturb the
                // loop; this removes finish rows from a previous reflow so they are not
                // duplicated.
                dr.Delete();
            }

            foreach (DataRow dr in dtProjectObservations.Select("HeaderIndex = " + nHeaderIndex + " AND CodeExtension LIKE 'S%' "))
            {
                dr["CodeExtension"] = null;
                // Unboxed straight to bool, so isContinous must not be DBNull; rows linked to a
                // start that is no longer continuous lose both marker and link.
                if (!(bool)dr["isContinous"])
                {
                    foreach (DataRow drc in dtProjectObservations.Select("HeaderIndex = " + nHeaderIndex + " AND Specifics = '" + dr["ObservationIndex"] + "'"))
                    {
                        drc["CodeExtension"] = null;
                        drc["Specifics"] = null;
                    }
                }
            }

            int nDefectCounter = 1;
            List<DataRow> lst = new List<DataRow>(); 
            // Ascending Posistion numbers the starts in order: starts at 2.0, 5.5 and 9.0 become
            // S1, S2 and S3. A DefectEnd of 0 makes no finish row; DefectEnd must not be DBNull.
            foreach (DataRow drc in dtProjectObservations.Select("HeaderIndex = " + nHeaderIndex + " AND IsContinous = 1 ", "Posistion ASC"))
            {
                if (Convert.ToDouble(drc["DefectEnd"]) != 0)
                {
                    // This means that the defect group has closed...
                    DataRow ins = dtProjectObservations.NewRow();
                    // The finish row copies its start, then moves to DefectEnd with the negated
                    // ObservationIndex; it waits in lst, outside the table.
                    ins.ItemArray = drc.ItemArray;
                    ins["CodeExtension"] = "F" + nDefectCounter;
                    ins["Posistion"] = drc["DefectEnd"];
                    ins["ObservationIndex"] = -(int)drc["ObservationIndex"];
                    ins["Specifics"] = null;
                    ins["isContinous"] = true;
                    lst.Add(ins);
                }

                drc["CodeExtension"] = "S" + nDefectCounter;
                nDefectCounter++;
            }

            foreach (DataRow drc in dtProjectObservations.Select("HeaderIndex = " + nHeaderIndex + " AND IsContinous = 1 AND CodeExtension LIKE 'S%'"))
            {
                // Start S2 looks up finish F2 in lst and marks its linked rows C2.
                string endExt = drc["CodeExtension"].ToString().Replace("S", "C");
                bool bEndFilled = false;
                string endExtO = endExt.Replace("C", "F");
                IEnumerable<DataRow> dquery = from row in lst
                    where row["CodeExtension"].Equals(endExtO)
                    select row;

                DataRow drEnd = (dquery.Any()) ? dquery.ToArray()[0] : null;

                // Descending Posistion puts the linked row nearest the end first, and only that
                // row's values are copied into the finish row.
                foreach (DataRow instanceDrc in dtProjectObservations.Select("HeaderIndex = " + nHeaderIndex + " AND Specifics = '" + drc["ObservationIndex"] + "'", "Posistion DESC"))
                {
                    instanceDrc["CodeExtension"] = endExt; 
                    if (!bEndFilled && drEnd != null)
                    {
                        drEnd["Code"] = instanceDrc["Code"];
                        drEnd["ClockFromAt"] = instanceDrc["ClockFromAt"];
                        drEnd["ClockFromTo"] = instanceDrc["ClockFromTo"];
                        drEnd["Percentage"] = instanceDrc["Percentage"];
                        drEnd["mm1"] = instanceDrc["mm1"];
                        drEnd["mm2"] = instanceDrc["mm2"];
                        bEndFilled = true;
                    }
                }

                // Select ran before this loop, so finish rows added here are not revisited.
                if (drEnd != null) dtProjectObservations.Rows.Add(drEnd);
            }
        }

        /// <summary>
        /// Gets the last change made for the given code section...
        /// </summary>
        /// <param name="dtProjectObservations"></param>
        /// <param name="headerIndex"></param>
        /// <param name="observationIndex"></param>
        /// <returns></returns>
        public static DataRow GetLastChange(DataTable dtProjectObservations, int headerIndex, int observationIndex)
        {
            // Specifics is compared as text; the highest Posistion wins, and null is returned when
            // nothing matches.
            DataRow[] drs = dtProjectObservations.Select("HeaderIndex = " + headerIndex + " AND Specifics = '" + observationIndex + "'", "Posistion DESC");

            if (drs.Length == 0)
                return null;

            return drs[0];
        }

        /// <summary>
        /// Checks whether every started continuous defect of the header has been closed.
        /// </summary>
        /// <param name="headerIndex"></param>
        /// <param name="dtProjectObservations"></param>
        /// <param name="startObservationIndex"></param>
        /// <returns></returns>
        public static bool ContinuousDefectsAreClosed(int headerIndex, DataTable dtProjectObservations, ref int startObservationIndex)
        {
            bool ret = true;

            // An open start with DefectEnd 0 at Posistion 12.0 matches because 0 < 12; the ref
            // gets the last match's index and is left unchanged when none match.
            foreach (DataRow drx in dtProjectObservations.Select("HeaderIndex = " + headerIndex + " AND IsContinous = 1 AND CodeExtension LIKE 'S%' AND DefectEnd < Posistion "))
            {
                ret = false;
                startObservationIndex = Convert.ToInt32(drx["ObservationIndex"]);
            }

            return ret;
        }
    }
}
