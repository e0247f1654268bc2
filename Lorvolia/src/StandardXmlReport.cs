/*
 * Turns one inspection's headers and observations into sewer-survey XML, either in MSCC4 form
 * through YieldXmlMSCC4 or in MSCC5 form through YieldXml. The constructor passes the headers
 * through GetCodedHeaders, which keeps only rows with a start reference, cuts "[code]:label" text
 * down to the code and maps Cleansed to Y, N or Z. It then merges headers and observations into
 * typed tables. Each yield method flattens the observations with GetStandardCodingData and builds
 * one survey per header, with that header's observations sorted by distance. It then serializes
 * the group, removes empty elements and deletes blank lines. Header values that fail to parse
 * either stop the report or go to GetValueFor, whose dialog can switch off all later prompts for
 * the lifetime of the object.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;
using System.Xml.Linq;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Lorvolia
{
    /// <summary>
    /// Class to programatically generate an MSCC4 compliant XML report from a Lorvolia Inspection
    /// </summary>
    class StandardXmlReport
    {
        /// <summary>
        /// Passed by ref to DataManager.GetObservationSpecifics in the constructor, so that call
        /// may fill this instance or replace it with another one.
        /// </summary>
        private DataSet _dsObservations;
        /// <summary>
        /// Typed header table. Its Cleansed column is retyped to string before any merge, so the
        /// Y/N/Z text made by GetCodedHeaders fits the column.
        /// </summary>
        private ProjectDS.HeadersDataTable _projectHeaders = new ProjectDS.HeadersDataTable();
        /// <summary>
        /// Typed copy of the inspection's observation rows. Both yield methods flatten it again on
        /// every call through GetStandardCodingData.
        /// </summary>
        private ProjectDS.ObservationsDataTable _projectObservations = new ProjectDS.ObservationsDataTable();
        /// <summary>
        /// These flags are fixed at construction. The stylesheet flag adds an xml-stylesheet
        /// processing instruction, and clearing the schema flag strips the schemaLocation attribute
        /// text from the output.
        /// </summary>
        private bool _includeStyleSheet;
        private bool _includeSchema;
        /// <summary>
        /// When set, video names get a "video" folder prefix and photo references get an "images"
        /// folder prefix, built with Path.Combine.
        /// </summary>
        private bool _includeVideoPaths;
        private bool _includeImagePaths;
        /// <summary>
        /// When set, spaces in the header's video file name become underscores, for example "run
        /// 1.avi" becomes "run_1.avi".
        /// </summary>
        private bool _replaceSpaceInPaths;
        /// <summary>
        /// When set, each header that has a video file name, at least one observation and no VVR
        /// observation of its own gets a made-up VVR observation placed first in its list.
        /// </summary>
        private bool _addVVRTag;
        /// <summary>
        /// Passed to DataManager.GetVideo to find a header's video file when no file name is stored
        /// on the header.
        /// </summary>
        private Utils.ProjectDetails _prj;
        /// <summary>
        /// Starts false and only becomes true when the user answers Yes in a conversion dialog.
        /// From then on both GetValueFor overloads return the raw value without prompting, for this
        /// call and for any later calls on the same object.
        /// </summary>
        private bool _allowAnyMSCC4Values;

        /// <summary>
        /// Constructs a report
        /// </summary>
        /// <param name="prj">The project the inspection belongs to</param>
        /// <param name="inspectionDataSet">The inspection data to generate a report from</param>
        public StandardXmlReport(Utils.ProjectDetails prj, DataSet inspectionDataSet, bool includeStyleSheet = false, bool includeSchema = false, bool includeVideoPaths = false, bool includeImagePaths = false, bool replaceSpaceInPaths = false, bool addVVRTagAsFirstObservation = false)
        {
            // The column type has to change while the typed table is still empty, because ADO.NET
            // does not allow DataType to be changed once a table holds data.
            _projectHeaders.Columns["Cleansed"].DataType = typeof(string);
            // Only the filtered, decoded copy of the headers is merged, so headers without a
            // StartRef never reach either report.
            _projectHeaders.Merge(GetCodedHeaders(inspectionDataSet.Tables["Headers"]));
            // Observations are merged without changes. Band splitting and other recoding happen
            // later, in GetStandardCodingData.
            _projectObservations.Merge(inspectionDataSet.Tables["Observations"]);

            // A fresh DataSet is created here and handed to DataManager by reference.
            _dsObservations = new DataSet();
            DataManager.GetObservationSpecifics(ref _dsObservations);

            // The option flags are only read by the yield methods. Changing them after
            // construction is not possible because the fields are private and no setters exist.
            _includeStyleSheet = includeStyleSheet;
            _includeSchema = includeSchema;
            _includeImagePaths = includeImagePaths;
            _includeVideoPaths = includeVideoPaths;
            _replaceSpaceInPaths = replaceSpaceInPaths;
            _addVVRTag = addVVRTagAsFirstObservation;
            _prj = prj;
        }

        /// <summary>
        /// Flattens each observation into a StandardObservations row whose fields are all strings,
        /// with empty text for any absent value. Band suffixes and joint markers are split off the
        /// code on the way. For example, an observation with code "JDM", position 3.456, clock 3
        /// and frame 12, under header 2 with index 7, becomes code "JD", band "M", distance
        /// "03.46", clock "3" and photo reference "2_7". The caller filters the result by
        /// HeaderIndex.
        /// </summary>
        private ProjectDS.StandardObservationsDataTable GetStandardCodingData(ProjectDS.ObservationsDataTable inspectionObservations)
        {
            ProjectDS.StandardObservationsDataTable dtStandardObs = new ProjectDS.StandardObservationsDataTable();
            ProjectDS.StandardObservationsRow standardRow;
            // Rows with a negative ObservationIndex are skipped, and the rest are read in
            // Posistion order. Select returns DataRow[], and the cast to ObservationsRow works
            // because the rows come from a typed table.
            foreach (ProjectDS.ObservationsRow row in inspectionObservations.Select("ObservationIndex > -1", "Posistion"))
            {

                standardRow = dtStandardObs.NewStandardObservationsRow();

                // strCode starts as the raw code and may be replaced by the band rules below.
                // Every rule tests the original row code, not strCode, so one rule's rewrite never
                // triggers another rule.
                string strCode = row["Code"].ToString();
                string strMaterial = "";
                // Material is filled only for the material-change and lining-change codes. It is
                // derived from the ChagesTo item text, and every other code gets an empty
                // material.
                if (row["Code"].ToString() == "MC" || row["Code"].ToString() == "LC")
                {
                    strMaterial = ObservationCode.GetCodeFromItem(row["ChagesTo"].ToString());
                }
                // The four OJ and JD variants, each written with or without brackets, collapse to
                // the two-letter code plus a band letter. For example, "OJ(L)" and "OJL" both
                // become code "OJ" with band "L".
                if (row["Code"].ToString() == "OJ(M)" || row["Code"].ToString() == "OJM")
                {
                    strCode = "OJ";
                    standardRow.Band = "M";  //Medium
                }
                if (row["Code"].ToString() == "OJ(L)" || row["Code"].ToString() == "OJL")
                {
                    strCode = "OJ";
                    standardRow.Band = "L";  //Large
                }
                if (row["Code"].ToString() == "JD(M)" || row["Code"].ToString() == "JDM")
                {
                    strCode = "JD";
                    standardRow.Band = "M"; //Medium
                }
                if (row["Code"].ToString() == "JD(L)" || row["Code"].ToString() == "JDL")
                {
                    strCode = "JD";
                    standardRow.Band = "L"; //Large
                }
                // The three MM suffixes S, M and T move into the band field, so "MMT" becomes code
                // "MM" with band "T".
                if (row["Code"].ToString() == "MMS")
                {
                    strCode = "MM";
                    standardRow.Band = "S";
                }
                if (row["Code"].ToString() == "MMM")
                {
                    strCode = "MM";
                    standardRow.Band = "M";
                }
                if (row["Code"].ToString() == "MMT")
                {
                    strCode = "MM";
                    standardRow.Band = "T";
                }
                // The length test guards the index [2] below. Any code of three or more characters
                // that starts LD, LU, LL or LR keeps its first two letters as the code and its
                // third character as the band. For example, "LUA" becomes "LU" with band "A", and
                // "LDXY" becomes "LD" with band "X".
                if (row["code"].ToString().Length > 2)
                {
                    if (row["Code"].ToString().StartsWith("LD") || row["Code"].ToString().StartsWith("LU") || row["Code"].ToString().StartsWith("LL") || row["Code"].ToString().StartsWith("LR"))
                    {
                        strCode = row["Code"].ToString().Substring(0, 2);
                        standardRow.Band = row["Code"].ToString()[2].ToString() ?? "";
                    }
                }

                // A band that no rule set is still DBNull in the typed row, so it is given empty
                // text. The yield methods then compare Band with "" and never read a null value.
                if (standardRow.IsBandNull()) standardRow.Band = "";
                // The header and observation indexes are copied so that the yield methods can
                // select each header's rows and sort ties by ObservationIndex.
                standardRow.ObservationIndex = (int)row["ObservationIndex"];
                standardRow.HeaderIndex = (int)row["HeaderIndex"];
                standardRow.Material = strMaterial;
                // A DBNull or false Joint gives empty text and true gives "J". The code suffix
                // rule below can still set "J".
                standardRow.Joint = (System.DBNull.Value == row["Joint"]) ? "" : ((((bool)row["Joint"])) ? "J" : "");
                // A trailing J on any other code is a joint marker. For example, "CLJ" becomes
                // code "CL" with Joint "J". OJ and PJ are exempt because their J is part of the
                // code. TrimEnd removes every trailing J, not only one.
                if (strCode.EndsWith("J") && strCode != "OJ" && strCode != "PJ")
                {
                    strCode = strCode.TrimEnd('J');
                    standardRow.Joint = "J";
                }
                // The WL code always shows a two-digit percentage, so 0 becomes "00". For other
                // codes only values above zero are kept, so 5 becomes "05" and 0 becomes "".
                // Values of 100 or more keep all their digits.
                if (System.DBNull.Value == row["Percentage"])
                {
                    standardRow.Percent = "";
                }
                else
                    standardRow.Percent = (row["Code"].ToString() == "WL") ? string.Format("{0:00}", row["Percentage"]) 
                                                                           : ((int)row["Percentage"] > 0 ? string.Format("{0:00}", row["Percentage"]) : "");
                // Distance is padded to at least two whole digits and exactly two decimals. For
                // example, 3.456 becomes "03.46" and 123.4 becomes "123.40". The padding keeps
                // text order the same as numeric order below 100 when the yield methods sort by
                // Distance. It is formatted in the current culture, and the yield methods parse it
                // back in that same culture.
                standardRow.Distance = string.Format("{0:00.00}", Convert.ToDouble(row["Posistion"]));
                // CodeExtension is copied as text, for example "S1". The yield methods later pad
                // two-character values such as this one.
                standardRow.Continuous = (System.DBNull.Value == row["CodeExtension"]) ? "" : row["CodeExtension"].ToString();
                // A clock reference of 0 or DBNull is treated as absent and becomes "". A value of
                // 1 to 12 stays as plain digits, and the yield methods pad single digits to two.
                if (System.DBNull.Value == row["ClockFromTo"])
                {
                    standardRow.ClockTo = "";
                }
                else
                {
                    standardRow.ClockTo = ((int)row["ClockFromTo"] > 0) ? row["ClockFromTo"].ToString() : "";
                }
                if (System.DBNull.Value == row["ClockFromAt"])
                {
                    standardRow.ClockAtFrom = "";
                }
                else
                {
                    standardRow.ClockAtFrom = ((int)row["ClockFromAt"] > 0) ? row["ClockFromAt"].ToString() : "";
                }
                // The code is stored only after every band and joint rewrite above has run.
                standardRow.Code = strCode;
                // The PVR and VVR dimensions are always padded to three digits, even when zero: 5
                // becomes "005" and 0 becomes "000". For every other code the raw number is kept
                // only when it is above zero.
                if (System.DBNull.Value == row["mm1"])
                {
                    standardRow.Dimension1 = "";
                }
                else
                {
                    if (strCode == "PVR" || strCode == "VVR")
                        standardRow.Dimension1 = string.Format("{0:000}", row["mm1"]);
                    else
                        standardRow.Dimension1 = (int)row["mm1"] > 0 ? row["mm1"].ToString() : "";
                }
                // Dimension2 follows the plain rule: only positive values are kept, and zero or
                // DBNull becomes "".
                if (System.DBNull.Value == row["mm2"])
                {
                    standardRow.Dimension2 = "";
                }
                else
                {
                    standardRow.Dimension2 = (int)row["mm2"] > 0 ? row["mm2"].ToString() : "";
                }
                // A row with no frame, or frame 0, gets no photo reference. Any other frame gives
                // "HeaderIndex_ObservationIndex", for example "4_12", to which the yield methods
                // add ".jpg".
                int frameNum = (System.DBNull.Value == row["Frame"]) ? 0 : (int)row["Frame"];
                if (frameNum != 0)
                {
                    standardRow.PhotoRef = string.Format("{0}_{1}", row["HeaderIndex"], row["ObservationIndex"]);
                }
                else
                    standardRow.PhotoRef = "";
                standardRow.VideoRef = (System.DBNull.Value == row["VideoRef"]) ? "" : row["VideoRef"].ToString();
                // DBNull.ToString returns an empty string, so a missing comment becomes empty
                // remarks.
                standardRow.Remarks = row["Comments"].ToString();
                // Rows are added in Posistion order. The yield methods re-sort by Distance and
                // ObservationIndex anyway.
                dtStandardObs.Rows.Add(standardRow);
            }
            return dtStandardObs;
        }

        /// <summary>
        /// Builds a filtered, decoded copy of the header table. The schema is cloned, only rows
        /// with a StartRef are imported, and every string value of the form "[code]:label" is cut
        /// down to the code. DBNull strings become "", and Cleansed is rebuilt as Y, N or Z from
        /// the original row.
        /// </summary>
        private DataTable GetCodedHeaders(DataTable dtHeaders)
        {
            DataTable dtHeadersTemp = dtHeaders.Clone();
            // The clone has no rows yet, so its Cleansed column can still be retyped. The retype
            // is done before ImportRow, so that Y/N/Z strings can be written into the column
            // later.
            var col = dtHeadersTemp.Columns["Cleansed"];
            if (col != null && col.DataType != typeof(string))
                col.DataType = typeof(string); // force our Mscc4 values on to a string/numeric enum

            // ImportRow copies each row's values into the cloned schema. A header whose StartRef
            // is DBNull is left out of both reports.
            foreach (DataRow drReal in dtHeaders.Rows)
            {
                if (drReal["StartRef"] != System.DBNull.Value)
                {
                    dtHeadersTemp.ImportRow(drReal);
                }
            }
            foreach (DataRow dr in dtHeadersTemp.Rows)
            {
                foreach (DataColumn dc in dtHeadersTemp.Columns)
                {
                    // Only string-typed columns are decoded. Cleansed is a string column in the
                    // clone, so it passes through here before being overwritten by the block
                    // below.
                    if (dc.DataType == typeof(string))
                    {
                        if (dr[dc.ColumnName] != DBNull.Value)
                        {
                            string colValue = (string)dr[dc.ColumnName];
                            // The value has to both start with "[" and contain "]:". For
                            // "[AB]:Some text", j is 3, so Substring(1, 2) keeps "AB". Values
                            // without this pattern are left unchanged, and the label part after
                            // the colon is dropped.
                            int j = colValue.IndexOf("]:");
                            if (j > -1 && colValue.StartsWith("["))
                            {
                                dr[dc.ColumnName] = colValue.Substring(1, j - 1);
                            }
                        }
                        else
                        {
                            // Blank string columns are stored as "". This lets the yield methods
                            // test values such as Comment, LiningType or VideoImageFilename
                            // against string.Empty.
                            dr[dc.ColumnName] = "";
                        }
                    }
                    // Cleansed is read again from the source table by key, so that ToYNZ sees the
                    // original value, for example a real bool, instead of the text ImportRow wrote
                    // into the string column. Rows.Find needs dtHeaders to have a primary key on
                    // HeaderIndex.
                    if (dc.ColumnName == "Cleansed")
                    {
                        var source = dtHeaders.Rows.Find(dr["HeaderIndex"]);
                        var val = source["Cleansed"];
                        dr[dc.ColumnName] = ToYNZ(val);
                    }
                }
            }
            return dtHeadersTemp;
        }

        /// <summary>
        /// Maps a cleansing flag to MSCC Y/N/Z text. Null, DBNull and blank text give "Z", and a
        /// bool gives "Y" or "N". Text is trimmed and matched without regard to case, so " yes "
        /// and "1" give "Y", "False" gives "N", and anything else, such as "maybe", gives "Z".
        /// </summary>
        private static string ToYNZ(object v)
        {
            if (v == null || v == DBNull.Value) return "Z";
            if (v is bool) return ((bool)v) ? "Y" : "N";

            var s = v.ToString();
            if (string.IsNullOrWhiteSpace(s)) return "Z";
            // Upper-casing with the invariant culture keeps the match from depending on the user's
            // locale.
            s = s.Trim().ToUpperInvariant();

            // Map to Mscc4 - Y/N/Z.
            if (s == "Y" || s == "YES" || s == "TRUE" || s == "1") return "Y";
            if (s == "N" || s == "NO" || s == "FALSE" || s == "0") return "N";
            return "Z";
        }

        /// <summary>
        /// Yields an XML MSCC 4 compliant string of the report
        /// </summary>
        /// <returns>XML of the inspection path</returns>
        public string YieldXmlMSCC4(bool loose = false)
        {
            // Builds the MSCC4 report. Every header field with a fixed set of values is parsed
            // against the MSCC4 enum, and its member name is written back as text. With loose
            // false, a value that fails to parse stops the report. With loose true, GetValueFor
            // asks the user for a replacement. Every failure inside the loop ends in a message box
            // and an empty return, so callers must treat "" as "not produced".
            Lorvolia.MSCC4.Loose.SurveyGroup standardXmlSurveyGroup = new Lorvolia.MSCC4.Loose.SurveyGroup();
            // Observations are flattened once and then filtered per header inside the loop, rather
            // than being flattened again for each header.
            ProjectDS.StandardObservationsDataTable dtStandardObs = GetStandardCodingData(_projectObservations);
            string xml;
            XDocument xdoc;

            // This try covers the whole header loop, so strict-mode exceptions, a cancelled
            // conversion dialog and any other error all end in the message box below.
            try
            {

                // Each header becomes one survey, in the order the rows appear in the typed header
                // table.
                foreach (ProjectDS.HeadersRow drHeader in _projectHeaders)
                {
                    Lorvolia.MSCC4.Loose.SurveyGroupSurvey standardXmlSurvey = new Lorvolia.MSCC4.Loose.SurveyGroupSurvey();
                    // Plain text fields are copied directly. GetCodedHeaders has already reduced
                    // them to codes and replaced DBNull with "".
                    standardXmlSurvey.Header.Client = drHeader.Client;
                    standardXmlSurvey.Header.ClientDefined1 = drHeader.ClientDefined1;
                    standardXmlSurvey.Header.ClientDefined2 = drHeader.ClientDefined2;
                    standardXmlSurvey.Header.ClientDefined3 = drHeader.ClientDefined3;
                    standardXmlSurvey.Header.ClientsJobRef = drHeader.ClientJobRef;
                    standardXmlSurvey.Header.ContractorsJobRef = drHeader.JobNumber;
                    standardXmlSurvey.Header.CriticalDrainSewer = drHeader.CriticalDrain;
                    standardXmlSurvey.Header.Date = drHeader.Date;
                    standardXmlSurvey.Header.StartNodeRef = drHeader.StartRef;
                    standardXmlSurvey.Header.FinishNodeRef = drHeader.EndRef;
                    // Depths are divided by 100 before output, so a stored 150 is written as 1.5.
                    // A null depth leaves the property unset, and the pruning step after
                    // serialization can then remove its element.
                    if (!drHeader.IsDepthAtFinishNull())
                        standardXmlSurvey.Header.DepthAtFinishNode = Convert.ToDecimal(drHeader.DepthAtFinish / 100f);
                    if (!drHeader.IsDepthNull())
                        standardXmlSurvey.Header.DepthAtStartNode = Convert.ToDecimal(drHeader.Depth / 100f);
                    // Parsing and then calling ToString gives the enum's own member name.
                    // Enum.Parse is case-sensitive here, so text that differs only in case fails.
                    // A purely numeric string is accepted, and its ToString is the member name or,
                    // for an undefined value, the number itself.
                    try
                    {
                        standardXmlSurvey.Header.Direction = ((Lorvolia.MSCC4.Loose.SurveyGroupSurveyHeaderDirection)Enum.Parse(typeof(Lorvolia.MSCC4.Loose.SurveyGroupSurveyHeaderDirection), drHeader.Flow)).ToString();
                    }
                    catch (Exception ex)
                    {
                        // In loose mode the dialog offers both the MSCC4 and the MSCC5 value
                        // names. The field label "<start> to <finish> Direction" tells the user
                        // which header and field need a value.
                        if (loose)
                        {
                            standardXmlSurvey.Header.Direction = GetValueFor(typeof(Lorvolia.MSCC4.Loose.SurveyGroupSurveyHeaderDirection), typeof(Lorvolia.MSCC5.Export.SurveyGroupSurveyHeaderDirection), drHeader.Flow, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Direction");
                        }
                        else
                        {
                            throw new Exception(
                                standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " -- Direction (" + drHeader.Flow + ") does not conform to MSCC4.");
                        }
                    }
                    standardXmlSurvey.Header.DivisionDistrict = drHeader.Division;
                    standardXmlSurvey.Header.DrainageArea = drHeader.DrainageArea;
                    // Length is converted to decimal without a null check, unlike the depths
                    // above.
                    standardXmlSurvey.Header.ExpectedLength = Convert.ToDecimal(drHeader.Length);
                    try
                    {
                        standardXmlSurvey.Header.FlowControlMeasures = ((Lorvolia.MSCC4.Loose.FlowControlType)Enum.Parse(typeof(Lorvolia.MSCC4.Loose.FlowControlType), drHeader.FlowControl)).ToString();
                    }
                    catch (Exception ex)
                    {
                        if (loose)
                        {
                            standardXmlSurvey.Header.FlowControlMeasures = GetValueFor(typeof(Lorvolia.MSCC4.Loose.FlowControlType), typeof(Lorvolia.MSCC5.Export.FlowControlType), drHeader.FlowControl, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Flow Control");
                        }
                        else
                        {
                            throw new Exception(
                                standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " -- FlowControl (" + drHeader.FlowControl + ") does not conform to MSCC4.");
                        }
                    }
                    // Otherwise the the MSCC4 validation will error out if the string returned is empty
                    standardXmlSurvey.Header.GeneralRemarks = drHeader.Comment == string.Empty ? "Inspection Conducted" : drHeader.Comment;
                    // Diameter is written as its default ToString text.
                    standardXmlSurvey.Header.HeightDiameter = drHeader.Diameter.ToString();
                    try
                    {
                        // An empty lining type is not parsed. It is marked as not specified, so a
                        // header without lining neither fails strict mode nor opens a dialog.
                        if ( drHeader.LiningType == string.Empty )
                        {
                            standardXmlSurvey.Header.LiningTypeSpecified = false;
                        }
                        else
                        {
                            standardXmlSurvey.Header.LiningType = ((Lorvolia.MSCC4.Loose.LiningType) Enum.Parse(typeof(Lorvolia.MSCC4.Loose.LiningType), drHeader.LiningType)).ToString();
                        }
                    }
                    catch ( Exception ex )
                    {
                        if ( loose )
                        {
                            standardXmlSurvey.Header.LiningType = GetValueFor(typeof ( Lorvolia.MSCC4.Loose.LiningType ), typeof ( Lorvolia.MSCC5.Export.LiningType ), drHeader.LiningType, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Lining Type");
                        }
                        else
                        {
                            throw new Exception(
                              standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " -- Lining (" + drHeader.LiningType + ") does not conform to MSCC4");
                        }
                    }
                    try
                    {
                        // Lining material follows the same rule as lining type: empty means not
                        // specified, and only non-empty text is parsed against the MSCC4 material
                        // enum.
                        if ( drHeader.Lining == string.Empty )
                        {
                            standardXmlSurvey.Header.LiningMaterialSpecified = false;
                        }
                        else
                        {
                            standardXmlSurvey.Header.LiningMaterial = ((Lorvolia.MSCC4.Loose.MaterialType) Enum.Parse(typeof ( Lorvolia.MSCC4.Loose.MaterialType ), drHeader.Lining)).ToString();
                        }
                    }
                    catch ( Exception ex )
                    {
                        if ( loose )
                        {
                            standardXmlSurvey.Header.LiningMaterial = GetValueFor(typeof ( Lorvolia.MSCC4.Loose.MaterialType ), typeof ( Lorvolia.MSCC5.Export.MaterialType ), drHeader.Lining, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Lining Material");
                        }
                        else
                        {
                            throw new Exception(
                              standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " -- LiningMaterial (" + drHeader.Lining + ") does not conform to MSCC4");
                        }
                    }
                    // Street and town are copied as text, with no enum check.
                    standardXmlSurvey.Header.LocationStreet = drHeader.Road;
                    standardXmlSurvey.Header.LocationTown = drHeader.Place;
                    try
                    {
                        // The location code and every parsed field below follow the same pattern
                        // as Direction: parse in strict mode, or fall back to the dialog when
                        // loose is set.
                        standardXmlSurvey.Header.LocationTypeCode = ((Lorvolia.MSCC4.Loose.LocationType)Enum.Parse(typeof(Lorvolia.MSCC4.Loose.LocationType), drHeader.Location)).ToString();
                    }
                    catch (Exception ex)
                    {
                        if (loose)
                        {
                            standardXmlSurvey.Header.LocationTypeCode = GetValueFor(typeof(Lorvolia.MSCC4.Loose.LocationType), typeof(Lorvolia.MSCC5.Export.LocationType), drHeader.Location, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Location");
                        }
                        else
                        {
                            throw new Exception(
                                standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " -- Location (" + drHeader.Location + ") does not conform to MSCC4");
                        }
                    }
                    try
                    {
                        standardXmlSurvey.Header.Material = ((Lorvolia.MSCC4.Loose.MaterialType)Enum.Parse(typeof(Lorvolia.MSCC4.Loose.MaterialType), drHeader.Material)).ToString();
                    }
                    catch (Exception ex)
                    {
                        if (loose)
                        {
                            standardXmlSurvey.Header.Material = GetValueFor(typeof(Lorvolia.MSCC4.Loose.MaterialType), typeof(Lorvolia.MSCC5.Export.MaterialType), drHeader.Material, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Material");
                        }
                        else
                        {
                            throw new Exception(
                                standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " -- Material (" + drHeader.Material + ") does not conform to MSCC4");
                        }
                    }
                    try
                    {
                        // The inspection method is parsed against MSCC4's
                        // MethodOfConstructionType. The loose dialog shows that list alongside the
                        // MSCC5 inspection-method names.
                        standardXmlSurvey.Header.MethodOfInspection = ((Lorvolia.MSCC4.Loose.MethodOfConstructionType)Enum.Parse(typeof(Lorvolia.MSCC4.Loose.MethodOfConstructionType), drHeader.InspectionMethod)).ToString();
                    }
                    catch (Exception ex)
                    {
                        if (loose)
                        {
                            standardXmlSurvey.Header.MethodOfInspection = GetValueFor(typeof(Lorvolia.MSCC4.Loose.MethodOfConstructionType), typeof(Lorvolia.MSCC5.Export.MethodOfInspectionType), drHeader.InspectionMethod, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Inspection Method");
                        }
                        else
                        {
                            throw new Exception(
                                standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " -- Method of Construction (" + drHeader.InspectionMethod + ") does not conform to MSCC4");
                        }
                    }
                    standardXmlSurvey.Header.NameOfSurveyor = drHeader.Operator;
                    standardXmlSurvey.Header.PhotographicVolume = drHeader.PhotographicVolume;
                    // PipeUnitLength is set only when it is present. Otherwise the property keeps
                    // its default.
                    if (!drHeader.IsPipeUnitLengthNull())
                    {
                        standardXmlSurvey.Header.PipeUnitLength = Convert.ToDecimal(drHeader.PipeUnitLength);
                    }
                    standardXmlSurvey.Header.PipelineLengthRef = drHeader.PipeLengthReference;
                    try
                    {
                        // Cleansed already holds "Y", "N" or "Z" from GetCodedHeaders, so
                        // MapYesNoZ normally passes it straight through. Writing the enum name
                        // back keeps this field in the same text form as the other parsed fields.
                        var mapped = MapYesNoZ(drHeader, "Cleansed");
                        standardXmlSurvey.Header.Precleaned = mapped.ToString();
                    }
                    catch (Exception ex)
                    {
                        if (loose)
                        {
                            // The dialog receives Cleansed as text. Convert.ToString turns DBNull
                            // into "".
                            standardXmlSurvey.Header.Precleaned = GetValueFor(typeof(Lorvolia.MSCC4.Loose.YesNoZType), typeof(Lorvolia.MSCC5.Export.YesNoZType), Convert.ToString(drHeader["Cleansed"]), standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " PreCleaned");
                        }
                        else
                        {
                            throw new Exception($"{standardXmlSurvey.Header.StartNodeRef} to {standardXmlSurvey.Header.FinishNodeRef} -- Cleansed ({drHeader["Cleansed"]}) does not conform to MSCC4");
                        }
                    }
                    try
                    {
                        standardXmlSurvey.Header.PurposeOfInspection = ((Lorvolia.MSCC4.Loose.InspectionPurposeType)Enum.Parse(typeof(Lorvolia.MSCC4.Loose.InspectionPurposeType), drHeader.Purpose)).ToString();
                    }
                    catch (Exception ex)
                    {
                        if (loose)
                        {
                            standardXmlSurvey.Header.PurposeOfInspection = GetValueFor(typeof(Lorvolia.MSCC4.Loose.InspectionPurposeType), typeof(Lorvolia.MSCC5.Export.InspectionPurposeType), drHeader.Purpose, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Inspection Purpose");
                        }
                        else
                        {
                            throw new Exception(
                              standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " -- Inspection Purpose (" + drHeader.Purpose + ") does not conform to MSCC4");
                        }
                    }
                    try
                    {
                        standardXmlSurvey.Header.Shape = ((Lorvolia.MSCC4.Loose.ShapeType)Enum.Parse(typeof(Lorvolia.MSCC4.Loose.ShapeType), drHeader.Shape)).ToString();
                    }
                    catch (Exception ex)
                    {
                        if (loose)
                        {
                            standardXmlSurvey.Header.Shape = GetValueFor(typeof(Lorvolia.MSCC4.Loose.ShapeType), typeof(Lorvolia.MSCC5.Export.ShapeType), drHeader.Shape, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Shape");
                        }
                        else
                        {
                            throw new Exception(
                              standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " -- Shape (" + drHeader.Shape + ") does not conform to MSCC4");
                        }
                    }
                    standardXmlSurvey.Header.Standard = drHeader.Standard;
                    try
                    {
                        // An empty temperature is marked as not specified and skipped, in the same
                        // way as the lining fields.
                        if ( drHeader.Temperature == string.Empty )
                        {
                            standardXmlSurvey.Header.TemperatureSpecified = false;
                        }
                        else
                        {
                            standardXmlSurvey.Header.Temperature = ((Lorvolia.MSCC4.Loose.TemperatureType) Enum.Parse(typeof(Lorvolia.MSCC4.Loose.TemperatureType), drHeader.Temperature)).ToString();
                        }
                    }
                    catch ( Exception ex )
                    {
                        if ( loose )
                        {
                            standardXmlSurvey.Header.Temperature = GetValueFor(typeof ( Lorvolia.MSCC4.Loose.TemperatureType ), typeof ( Lorvolia.MSCC5.Export.TemperatureType ), drHeader.Temperature, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Temperature");
                        }
                        else
                        {
                            throw new Exception(
                              standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " -- Temperature (" + drHeader.Temperature + ") does not conform to MSCC4");
                        }
                    }
                    try
                    {
                        // "HH:mm" uses the 24-hour clock, so 2:05 pm becomes "14:05". When reading
                        // StartTime throws, for example because the column is null, the time falls
                        // back to "00:00".
                        standardXmlSurvey.Header.Time = drHeader.StartTime.ToString("HH:mm"); // xs:time is restrictive on the HH part
                    }
                    catch (Exception ex)
                    {
                        standardXmlSurvey.Header.Time = "00:00";
                    }
                    try
                    {
                        standardXmlSurvey.Header.TypeOfDrainSewer = ((Lorvolia.MSCC4.Loose.SurveyGroupSurveyHeaderTypeOfDrainSewer)Enum.Parse(typeof(Lorvolia.MSCC4.Loose.SurveyGroupSurveyHeaderTypeOfDrainSewer), drHeader.DrainType)).ToString();
                    }
                    catch (Exception ex)
                    {
                        if (loose)
                        {
                            standardXmlSurvey.Header.TypeOfDrainSewer = GetValueFor(typeof(Lorvolia.MSCC4.Loose.SurveyGroupSurveyHeaderTypeOfDrainSewer), typeof(Lorvolia.MSCC5.Export.SurveyGroupSurveyHeaderTypeOfDrainSewer), drHeader.DrainType, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Type of Drain / Sewer");
                        }
                        else
                        {
                            throw new Exception(
                              standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " -- TypeOfDrainSewer (" + drHeader.DrainType + ") does not conform to MSCC4");
                        }
                    }
                    try
                    {
                        standardXmlSurvey.Header.UseOfDrainSewer = ((Lorvolia.MSCC4.Loose.DrainSewerUseType)Enum.Parse(typeof(Lorvolia.MSCC4.Loose.DrainSewerUseType), drHeader.Use)).ToString();
                    }
                    catch (Exception ex)
                    {
                        if (loose)
                        {
                            standardXmlSurvey.Header.UseOfDrainSewer = GetValueFor(typeof(Lorvolia.MSCC4.Loose.DrainSewerUseType), typeof(Lorvolia.MSCC5.Export.DrainSewerUseType), drHeader.Use, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Use of Drain / Sewer");
                        }
                        else
                        {
                            throw new Exception(
                              standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " -- UseOfDrainSewer (" + drHeader.Use + ") does not conform to MSCC4");
                        }
                    }
                    standardXmlSurvey.Header.VideoFileName = drHeader.VideoImageFilename;
                    // When the header stores no video name, DataManager.GetVideo is asked for one,
                    // and the call may export the video first. A file that does not exist leaves
                    // the name empty. A file with no extension is given ".avi", and only the bare
                    // file name is kept, without folders.
                    if (standardXmlSurvey.Header.VideoFileName == string.Empty)
                    {
                        string filename = DataManager.GetVideo(_prj, drHeader.Video); // export the video (if needed)
                        if (System.IO.File.Exists(filename))
                        {
                            if (!System.IO.Path.HasExtension(filename))
                            {
                                filename = filename + ".avi";
                            }
                            filename = System.IO.Path.GetFileName(filename);
                            standardXmlSurvey.Header.VideoFileName = filename;
                        }
                    }
                    // Spaces are replaced before the "video" folder is added here. The MSCC5
                    // method does this after adding the folder, which gives the same result
                    // because the folder name has no spaces.
                    if (_replaceSpaceInPaths)
                        standardXmlSurvey.Header.VideoFileName =
                            standardXmlSurvey.Header.VideoFileName.Replace(" ", "_");
                    standardXmlSurvey.Header.VideoImageVolume = drHeader.VideoImageVolume;
                    // Path.Combine uses the platform separator, so on Windows "run_1.avi" becomes
                    // "video\run_1.avi". A blank video volume takes the same relative path.
                    if (standardXmlSurvey.Header.VideoFileName != string.Empty && _includeVideoPaths)
                    {
                        standardXmlSurvey.Header.VideoFileName =
                            System.IO.Path.Combine("video", standardXmlSurvey.Header.VideoFileName);
                        if (standardXmlSurvey.Header.VideoImageVolume == string.Empty)
                        {
                            standardXmlSurvey.Header.VideoImageVolume = standardXmlSurvey.Header.VideoFileName;
                        }
                    }
                    try
                    {
                        standardXmlSurvey.Header.VideoImageLocationSystem = ((Lorvolia.MSCC4.Loose.ABXCodeType)Enum.Parse(typeof(Lorvolia.MSCC4.Loose.ABXCodeType), drHeader.VideoImageLocationSystem)).ToString();
                    }
                    catch (Exception ex)
                    {
                        if (loose)
                        {
                            standardXmlSurvey.Header.VideoImageLocationSystem = GetValueFor(typeof(Lorvolia.MSCC4.Loose.ABXCodeType), typeof(Lorvolia.MSCC5.Export.ABXCodeType), drHeader.VideoImageLocationSystem, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Video Image Location System");
                        }
                        else
                        {
                            throw new Exception(
                                standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " -- VideoImageLocationSystem (" + drHeader.VideoImageLocationSystem + ") does not conform to MSCC4");
                        }
                    }
                    try
                    {
                        standardXmlSurvey.Header.VideoImageStorage = ((Lorvolia.MSCC4.Loose.VideoImageStorageType)Enum.Parse(typeof(Lorvolia.MSCC4.Loose.VideoImageStorageType), drHeader.VideoImageStorage)).ToString();
                    }
                    catch (Exception ex)
                    {
                        if (loose)
                        {
                            standardXmlSurvey.Header.VideoImageStorage = GetValueFor(typeof(Lorvolia.MSCC4.Loose.VideoImageStorageType), typeof(Lorvolia.MSCC5.Export.VideoImageStorageType), drHeader.VideoImageStorage, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Video Image Storage");
                        }
                        else
                        {
                            throw new Exception(
                                standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " -- VideoImageStorage (" + drHeader.VideoImageStorage + ") does not conform to MSCC4");
                        }
                    }
                    try
                    {
                        standardXmlSurvey.Header.Weather = ((Lorvolia.MSCC4.Loose.WeatherType)Enum.Parse(typeof(Lorvolia.MSCC4.Loose.WeatherType), drHeader.Weather)).ToString();
                    }
                    catch (Exception ex)
                    {
                        if (loose)
                        {
                            standardXmlSurvey.Header.Weather = GetValueFor(typeof(Lorvolia.MSCC4.Loose.WeatherType), typeof(Lorvolia.MSCC5.Export.WeatherType), drHeader.Weather, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Weather");
                        }
                        else
                        {
                            throw new Exception(
                                standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " -- Weather (" + drHeader.Weather + ") does not conform to MSCC4");
                        }
                    }
                    // A null width is written as an empty string, so the pruning step removes the
                    // element.
                    if (!drHeader.IsWidthNull())
                    {
                        standardXmlSurvey.Header.Width = drHeader.Width.ToString();
                    }
                    else
                    {
                        standardXmlSurvey.Header.Width = "";
                    }
                    standardXmlSurvey.Header.YearConstructed = drHeader.YearLaid;
                    // VVR is checked on the flattened codes. A header that already has a VVR
                    // observation never gets the extra one.
                    var vvrExists = dtStandardObs.Select("ObservationIndex > -1 AND HeaderIndex = " + drHeader.HeaderIndex.ToString() + " AND Code = 'VVR'").Length != 0;
                    // obsIdx counts this header's observations. The extra VVR can only be inserted
                    // before the first one, so a header with a video but no observations gets no
                    // VVR.
                    var obsIdx = 0;
                    // The sort is by Distance text and then ObservationIndex. The zero padding in
                    // GetStandardCodingData keeps the text order numeric for distances below 100.
                    foreach (ProjectDS.StandardObservationsRow drObservation in dtStandardObs.Select("ObservationIndex > -1 AND HeaderIndex = " + drHeader.HeaderIndex.ToString(), "Distance, ObservationIndex"))
                    {
                        ++obsIdx;
                        // Add the video observation tag
                        if (!vvrExists && obsIdx == 1 && standardXmlSurvey.Header.VideoFileName != string.Empty && _addVVRTag) // Only do this once
                        {
                            // If it doesn't exist and we are supposed to add it...
                            Lorvolia.MSCC4.Loose.SurveyGroupSurveyObservation standardXmlSurveyObs1 = new Lorvolia.MSCC4.Loose.SurveyGroupSurveyObservation();
                            // The extra observation sits at distance 0 with video time 00:00:00.
                            // Its remarks hold the final video file name, including any folder
                            // prefix and underscore replacement.
                            standardXmlSurveyObs1.Code = "VVR";
                            standardXmlSurveyObs1.VideoRef = "00:00:00";
                            standardXmlSurveyObs1.BandSpecified = false;
                            standardXmlSurveyObs1.Distance = 0.00M; // Don't need too much detail here. It's just a flag.
                            standardXmlSurveyObs1.Remarks = standardXmlSurvey.Header.VideoFileName; 
                            standardXmlSurvey.Observations.Add(standardXmlSurveyObs1);
                        }

                        // NOTE!!! The VVR tag, if it exists, IS still added below.
                        Lorvolia.MSCC4.Loose.SurveyGroupSurveyObservation standardXmlSurveyObs =
                            new Lorvolia.MSCC4.Loose.SurveyGroupSurveyObservation();
                        // MSCC4 wants Code columns for structural cases, so as we don't write a code column, we put this code here to find it
                        standardXmlSurveyObs.Code = drObservation.Code;
                        // A band is set only when GetStandardCodingData produced one. When the
                        // band text does not parse as an MSCC4 band, the error is swallowed and
                        // the observation is still added.
                        if (drObservation.Band != "")
                        {
                            try
                            {
                                standardXmlSurveyObs.Band = (Lorvolia.MSCC4.Loose.BandType)Enum.Parse(typeof(Lorvolia.MSCC4.Loose.BandType), drObservation.Band);
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                        else
                        {
                            standardXmlSurveyObs.BandSpecified = false;
                        }
                        standardXmlSurveyObs.ClockRefAtFrom = drObservation.ClockAtFrom;
                        // Single-digit clock references are padded, so "3" becomes "03". "12"
                        // stays as it is, and "" stays empty, so the pruning step later drops the
                        // element.
                        if (standardXmlSurveyObs.ClockRefAtFrom.Length == 1) // Clockref has to be a numeric (2 digits)
                        {
                            standardXmlSurveyObs.ClockRefAtFrom = "0" + standardXmlSurveyObs.ClockRefAtFrom[0].ToString();
                        }
                        standardXmlSurveyObs.ClockRefTo = drObservation.ClockTo;
                        if (standardXmlSurveyObs.ClockRefTo.Length == 1) // Clockref has to be a numeric (2 digits)
                        {
                            standardXmlSurveyObs.ClockRefTo = "0" + standardXmlSurveyObs.ClockRefTo[0].ToString();
                        }
                        standardXmlSurveyObs.ContinuousDefect = drObservation.Continuous;
                        // A two-character continuous-defect code such as "S1" becomes "S01". Other
                        // lengths, including empty text, pass through unchanged.
                        if (standardXmlSurveyObs.ContinuousDefect.Length == 2) // Requires trailing zero
                        {
                            standardXmlSurveyObs.ContinuousDefect = standardXmlSurveyObs.ContinuousDefect[0].ToString() + "0" + standardXmlSurveyObs.ContinuousDefect[1].ToString();
                        }
                        standardXmlSurveyObs.Dimension1 = drObservation.Dimension1;
                        standardXmlSurveyObs.Dimension2 = drObservation.Dimension2;
                        // The distance text goes back to a decimal, so "03.46" becomes 3.46. It is
                        // parsed in the same culture it was formatted in.
                        standardXmlSurveyObs.Distance = Convert.ToDecimal(drObservation.Distance);
                        standardXmlSurveyObs.Joint = drObservation.Joint;
                        standardXmlSurveyObs.Material = drObservation.Material;
                        // MSCC4 takes the percentage as plain text such as "05". An empty value is
                        // never assigned.
                        if (drObservation.Percent != "")
                        {
                            standardXmlSurveyObs.Percentage = drObservation.Percent;
                        }
                        // A photo reference becomes a JPEG file name, for example "4_12.jpg", or
                        // "images\4_12.jpg" when image paths are included.
                        if (drObservation.PhotoRef != string.Empty)
                        {
                            if (_includeImagePaths)
                            {
                                standardXmlSurveyObs.PhotographRefs.Add(System.IO.Path.Combine("images", drObservation.PhotoRef + ".jpg"));
                            }
                            else
                            {
                                standardXmlSurveyObs.PhotographRefs.Add(drObservation.PhotoRef + ".jpg");
                            }
                        }
                        standardXmlSurveyObs.Remarks = drObservation.Remarks;
                        standardXmlSurveyObs.VideoRef = drObservation.VideoRef;
                        standardXmlSurvey.Observations.Add(standardXmlSurveyObs);
                    }
                    standardXmlSurveyGroup.Survey.Add(standardXmlSurvey);
                }
            }
            catch (Exception ex)
            {
                // The message box blocks until the user closes it. The exception message names the
                // header and field that could not be converted.
                MessageBox.Show("This project could not be automatically converted to MSCC4, there are restricted field values that contain incompatible data. Please fix the indicated issues or generate MSCC5 XML\n\n" + ex.Message, "We could not generate to MSCC4");
                return "";
            }


            // The replacements are plain text over the whole document. Every empty NodeSurvey tag
            // is dropped, and every occurrence of "SurveyGroupSurvey" is renamed, including longer
            // names that contain it.
            xml = standardXmlSurveyGroup.Serialize().Replace("<NodeSurvey />", "").Replace("SurveyGroupSurvey", "Survey"); 

            // The serialized text is parsed again so that elements can be pruned as a tree.
            xdoc = XDocument.Parse(xml);
            // Every element with no content, or with only whitespace text, is removed. An
            // element's Value joins all of its descendants' text, so a parent whose children are
            // all blank goes too, even if it has attributes.
            xdoc.Descendants().Where(e => e.IsEmpty || string.IsNullOrWhiteSpace(e.Value)).Remove();
            // AddFirst on the document places the stylesheet instruction before the root element.
            if (_includeStyleSheet)
            {
                xdoc.AddFirst(new XProcessingInstruction("xml-stylesheet", @"type=""text/xsl"" href=""http://www.wrcplc.co.uk/srm/schemas/mscc4_cctv.xsl"""));
            }
            // XDocument.ToString leaves out the XML declaration, so it is added back in front by
            // hand.
            xml = xdoc.Declaration.ToString() + "\n" + xdoc.ToString();
            // The schemaLocation attribute is removed by exact text match on the serialized
            // string, so the spacing in the pattern has to match the output exactly.
            if (!_includeSchema)
            {
                xml = xml.Replace(@"xsd:schemaLocation = ""http://www.wrcplc.co.uk/srm/schemas/mscc4_cctv.xsd""", "");
            }
            // Double newlines are collapsed first. Then, in multiline mode, every line that holds
            // only whitespace is deleted together with the line breaks after it, so no blank lines
            // remain.
            return Regex.Replace(xml.Replace("\n\n", "\n"), @"^\s+$[\r\n]*", string.Empty, RegexOptions.Multiline);
        }

        /// <summary>
        /// Maps a header column to the MSCC4 Y/N/Z enum and accepts more forms than ToYNZ does.
        /// Nulls give Z and bools map directly. Strings also accept T, F, "UNKNOWN", "-" and "U",
        /// and any other integer text counts as yes unless it is zero, so "2" gives Y. For other
        /// types, such as an int, a non-zero value gives Y, and a value that cannot be converted
        /// gives Z.
        /// </summary>
        private static MSCC4.Loose.YesNoZType MapYesNoZ(DataRow row, string columnName)
        {
            object raw = row[columnName];

            // nulls -> unknown
            if (raw == null || raw == DBNull.Value)
                return MSCC4.Loose.YesNoZType.Z;

            // native bool fast-path
            if (raw is bool b)
                return b ? MSCC4.Loose.YesNoZType.Y : MSCC4.Loose.YesNoZType.N;

            // strings / other types -> use invariant string normalization
            if (raw is string s)
            {
                // Only surrounding whitespace is trimmed, so " y " counts as "Y", and an all-blank
                // string is unknown.
                s = s.Trim();
                if (s.Length == 0) return MSCC4.Loose.YesNoZType.Z;

                // compare case-insensitively
                switch (s.ToUpperInvariant())
                {
                    // These checks use the upper-cased text, so "yes", "True" and "t" all match
                    // here.
                    case "YES":
                    case "TRUE":
                    case "1":
                    case "T":
                    case "Y":
                        return MSCC4.Loose.YesNoZType.Y;

                    case "NO":
                    case "FALSE":
                    case "0":
                    case "F":
                    case "N":
                        return MSCC4.Loose.YesNoZType.N;

                    // Explicit unknown markers map to Z before the more tolerant parsing below
                    // gets a chance to run.
                    case "UNKNOWN":
                    case "-":
                    case "U":
                    case "Z":
                        return MSCC4.Loose.YesNoZType.Z;

                    // The bool parse is tried before the integer parse. Any integer other than
                    // zero, including negative ones such as "-3", gives Y.
                    default:
                        // try parse boolean/int tolerantly
                        if (bool.TryParse(s, out var bb))
                            return bb ? MSCC4.Loose.YesNoZType.Y : MSCC4.Loose.YesNoZType.N;

                        if (int.TryParse(s, out var intVal))
                            return intVal == 0 ? MSCC4.Loose.YesNoZType.N : MSCC4.Loose.YesNoZType.Y;

                        // anything else is unknown
                        return MSCC4.Loose.YesNoZType.Z;
                }
            }

            // fallback: try to convert to int and map
            try
            {
                // A number that is not a string, such as 5, is converted and gives Y. A value that
                // cannot be converted throws inside this method and gives Z.
                int iv = Convert.ToInt32(raw);
                return iv == 0 ? MSCC4.Loose.YesNoZType.N : MSCC4.Loose.YesNoZType.Y;
            }
            catch { return MSCC4.Loose.YesNoZType.Z; }
        }

        /// <summary>
        /// Asks the user to pick a valid value for one header field and returns the chosen text,
        /// without checking it against either enum. When prompting has already been switched off,
        /// the original value is returned unchanged. Cancel throws, which YieldXmlMSCC4 turns into
        /// its message box and empty result. A Yes answer returns the chosen value and also stops
        /// every later prompt on this object.
        /// </summary>
        private string GetValueFor(Type MSCC4Values, Type MSCC5Values, string value, string fieldName)
        {
            if (_allowAnyMSCC4Values) return value;
            frmXMLConversion frmConversion = new frmXMLConversion(fieldName, value, Enum.GetNames(MSCC4Values).ToList(), Enum.GetNames(MSCC5Values).ToList(), true);


            // The dialog is modal, so report building pauses on this header until the user
            // answers.
            var result = frmConversion.ShowDialog();
            if (result == DialogResult.Cancel)
            {
                throw new Exception("User Cancelled Conversion. Selecting 'Loose' will prevent validation and conversion warnings unless fatal.");
            }
            else if (result == DialogResult.Yes) 
            {
                // This flag is shared by both overloads, so a Yes answer in an MSCC4 dialog also
                // stops later MSCC5 prompts.
                _allowAnyMSCC4Values = true;
            }
            return frmConversion.FinalValue;
        }

        /// <summary>
        /// The MSCC5-only form of the dialog. It passes an empty MSCC4 list and lets the caller
        /// decide whether the original value may be kept. YieldXml uses it only for the inspection
        /// method.
        /// </summary>
        private string GetValueFor(Type MSCC5Values, string value, string fieldName, bool allowOriginalValue = false)
        {
            if (_allowAnyMSCC4Values) return value;
            frmXMLConversion frmConversion = new frmXMLConversion(fieldName, value, new List<string>(), Enum.GetNames(MSCC5Values).ToList(), allowOriginalValue);
            var result = frmConversion.ShowDialog();
            if (result == DialogResult.Cancel)
            {
                throw new Exception("User Cancelled Conversion. Selecting 'Loose' will prevent validation and conversion warnings unless fatal.");
            }
            else if (result == DialogResult.Yes)
            {
                _allowAnyMSCC4Values = true;
            }
            return frmConversion.FinalValue;
        }

        /// <summary>
        /// Yields an XML MSCC5 compliant string of the report
        /// </summary>
        /// <returns>XML of the inspection path</returns>
        public string YieldXml(bool includeXmlHeader = true)
        {
            // Builds the MSCC5 report. Most fields with a fixed set of values are parsed against
            // the MSCC5 enums, and a value that fails to parse clears the field's Specified flag
            // instead of stopping the report. Direction, the inspection method, a non-numeric
            // lateral position and a percentage that does not parse throw straight to the caller,
            // because this method has no catch around the loop.
            Lorvolia.MSCC5.Export.SurveyGroup standardXmlSurveyGroup = new Lorvolia.MSCC5.Export.SurveyGroup();
            ProjectDS.StandardObservationsDataTable dtStandardObs = GetStandardCodingData(_projectObservations);
            string xml;
            XDocument xdoc;

            foreach (ProjectDS.HeadersRow drHeader in _projectHeaders)
            {
                Lorvolia.MSCC5.Export.SurveyGroupSurvey standardXmlSurvey = new Lorvolia.MSCC5.Export.SurveyGroupSurvey();
                // The MSCC5 header carries extra lateral, client-defined, grid-reference and
                // format fields that the MSCC4 report does not write.
                standardXmlSurvey.Header.CircLocStartLat = drHeader.CircumferentialStartOfLateral;
                standardXmlSurvey.Header.Client = drHeader.Client;
                standardXmlSurvey.Header.ClientDefined1 = drHeader.ClientDefined1;
                standardXmlSurvey.Header.ClientDefined2 = drHeader.ClientDefined2;
                standardXmlSurvey.Header.ClientDefined3 = drHeader.ClientDefined3;
                standardXmlSurvey.Header.ClientDefined4 = drHeader.ClientDefined4;
                standardXmlSurvey.Header.ClientDefined5 = drHeader.ClientDefined5;
                standardXmlSurvey.Header.ClientsJobRef = drHeader.ClientJobRef;
                standardXmlSurvey.Header.ContractorsJobRef = drHeader.JobNumber;
                standardXmlSurvey.Header.CriticalDrainSewer = drHeader.CriticalDrain;
                standardXmlSurvey.Header.Date = drHeader.Date;
                // Value-type fields are written by XmlSerializer only when their matching
                // Specified flag is true, so each depth sets its flag in both branches. The value
                // is divided by 100, so a stored 150 is written as 1.5.
                if (!drHeader.IsDepthAtFinishNull())
                {
                    standardXmlSurvey.Header.DepthAtFinishNode = Convert.ToDecimal(drHeader.DepthAtFinish / 100f);
                    standardXmlSurvey.Header.DepthAtFinishNodeSpecified = true;
                }
                else
                {
                    standardXmlSurvey.Header.DepthAtFinishNodeSpecified = false;
                }
                if (!drHeader.IsDepthNull())
                {
                    standardXmlSurvey.Header.DepthAtStartNode = Convert.ToDecimal(drHeader.Depth / 100f);
                    standardXmlSurvey.Header.DepthAtStartNodeSpecified = true;
                }
                else
                {
                    standardXmlSurvey.Header.DepthAtStartNodeSpecified = false;
                }
                try
                {
                    // Direction is required here, so any value that fails to parse ends the whole
                    // report with this exception.
                    standardXmlSurvey.Header.Direction = (Lorvolia.MSCC5.Export.SurveyGroupSurveyHeaderDirection)Enum.Parse(typeof(Lorvolia.MSCC5.Export.SurveyGroupSurveyHeaderDirection), drHeader.Flow);
                }
                catch (Exception ex)
                {
                    throw new Exception("Direction is not recognised");
                }
                standardXmlSurvey.Header.DivisionDistrict = drHeader.Division;
                standardXmlSurvey.Header.DrainageArea = drHeader.DrainageArea;
                standardXmlSurvey.Header.ExpectedLength = Convert.ToDecimal(drHeader.Length);
                standardXmlSurvey.Header.FinishNodeRef = drHeader.EndRef;
                try
                {
                    // An unparsed flow control is simply omitted. The same pattern applies to
                    // inspection stage, land ownership, lateral start and the lining fields.
                    standardXmlSurvey.Header.FlowControlMeasures = (Lorvolia.MSCC5.Export.FlowControlType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.FlowControlType), drHeader.FlowControl);
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.FlowControlMeasuresSpecified = false;
                }
                standardXmlSurvey.Header.GeneralRemarks = drHeader.Comment;
                standardXmlSurvey.Header.HeightDiameter = drHeader.Diameter.ToString();
                try
                {
                    standardXmlSurvey.Header.InspectionStage = (Lorvolia.MSCC5.Export.InspectionStageType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.InspectionStageType), drHeader.InspectionStage);
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.InspectionStageSpecified = false;
                }
                try
                {
                    standardXmlSurvey.Header.LandOwner = (Lorvolia.MSCC5.Export.LandOwnershipType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.LandOwnershipType), drHeader.LandOwnership);

                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.LandOwnerSpecified = false;
                }
                try
                {
                    standardXmlSurvey.Header.LateralInspStart = (Lorvolia.MSCC5.Export.SurveyGroupSurveyHeaderLateralInspStart)Enum.Parse(typeof(Lorvolia.MSCC5.Export.SurveyGroupSurveyHeaderLateralInspStart), drHeader.LateralInspectionStartPoint);

                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.LateralInspStartSpecified = false;
                }

                try
                {
                    standardXmlSurvey.Header.LiningMaterial = (Lorvolia.MSCC5.Export.MaterialType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.MaterialType), drHeader.Lining);
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.LiningMaterialSpecified = false;
                }
                try
                {
                    standardXmlSurvey.Header.LiningType = (Lorvolia.MSCC5.Export.LiningType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.LiningType), drHeader.LiningType);
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.LiningTypeSpecified = false;
                }
                standardXmlSurvey.Header.LocationStreet = drHeader.Road;
                standardXmlSurvey.Header.LocationTown = drHeader.Place;
                try
                {
                    standardXmlSurvey.Header.LocationTypeCode = (Lorvolia.MSCC5.Export.LocationType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.LocationType), drHeader.Location);
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.LocationTypeCodeSpecified = false;
                }
                // The lateral position is converted only when it is non-empty. Text that is not a
                // number makes Convert.ToDecimal throw, and the exception leaves YieldXml.
                if (drHeader.LongitudinalStartOfLateral != "")
                    standardXmlSurvey.Header.LongLocStartLat = Convert.ToDecimal(drHeader.LongitudinalStartOfLateral);
                try
                {
                    standardXmlSurvey.Header.Material = (Lorvolia.MSCC5.Export.MaterialType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.MaterialType), drHeader.Material);
                    standardXmlSurvey.Header.MaterialSpecified = true;
                }
                catch(Exception ex)
                {
                    standardXmlSurvey.Header.MaterialSpecified = false;
                }
                try
                {
                    // The inspection method is required. When it fails to parse, the MSCC5-only
                    // dialog is shown with keeping the original value disallowed, and its answer
                    // is parsed again. A cancel, an answer that still does not parse, or any other
                    // failure ends in the exception below.
                    standardXmlSurvey.Header.MethodOfInspection = (Lorvolia.MSCC5.Export.MethodOfInspectionType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.MethodOfInspectionType), drHeader.InspectionMethod);
                }
                catch (Exception ex)
                {
                    try
                    {
                        standardXmlSurvey.Header.MethodOfInspection = (Lorvolia.MSCC5.Export.MethodOfInspectionType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.MethodOfInspectionType), GetValueFor(typeof(Lorvolia.MSCC5.Export.MethodOfInspectionType), drHeader.InspectionMethod, standardXmlSurvey.Header.StartNodeRef + " to " + standardXmlSurvey.Header.FinishNodeRef + " Inspection Method", false));
                    }
                    catch (Exception ex1) 
                    {
                        throw new Exception("Method of Inspection was not recognised.  Please check your project headers to provide missing but required data to generate the Standards Compliant XML Report.");
                    }
                }
                standardXmlSurvey.Header.NameOfSurveyor = drHeader.Operator;
                // Coordinates are stored as "X,Y". For "123.4,567.8", X is "123.4" and Y is
                // "567.8". Text without a comma is skipped. Y is taken from the first comma onward
                // with all commas removed, so "1,2,3" gives X "1" and Y "23".
                if( drHeader.Node1Coord != "" && drHeader.Node1Coord.Contains(","))// Added check for comma to prevent substring error
                {
                    standardXmlSurvey.Header.Node1GridRef = new SurveyGroupSurveyHeaderNode1GridRef();
                    standardXmlSurvey.Header.Node1GridRef.Node1GridRefX = drHeader.Node1Coord.Substring(0, drHeader.Node1Coord.IndexOf(','));
                    standardXmlSurvey.Header.Node1GridRef.Node1GridRefY = drHeader.Node1Coord.Substring(drHeader.Node1Coord.IndexOf(',')).Replace(",", "");
                }
                standardXmlSurvey.Header.Node1Ref = drHeader.Node1Ref;
                // Node 2 reads its grid reference from FinishNodeCoord and the start node from
                // StartNodeCoord, and both use the same split rule as node 1.
                if (drHeader.FinishNodeCoord != "" && drHeader.FinishNodeCoord.Contains(","))
                {
                    standardXmlSurvey.Header.Node2GridRef = new SurveyGroupSurveyHeaderNode2GridRef();
                    standardXmlSurvey.Header.Node2GridRef.Node2GridRefX = drHeader.FinishNodeCoord.Substring(0, drHeader.FinishNodeCoord.IndexOf(','));
                    standardXmlSurvey.Header.Node2GridRef.Node2GridRefY = drHeader.FinishNodeCoord.Substring(drHeader.FinishNodeCoord.IndexOf(',')).Replace(",", "");
                }
                if (drHeader.Node3Coord != "" && drHeader.Node3Coord.Contains(","))
                {
                    standardXmlSurvey.Header.Node3GridRef = new SurveyGroupSurveyHeaderNode3GridRef();
                    standardXmlSurvey.Header.Node3GridRef.Node3GridRefX = drHeader.Node3Coord.Substring(0, drHeader.Node3Coord.IndexOf(','));
                    standardXmlSurvey.Header.Node3GridRef.Node3GridRefY = drHeader.Node3Coord.Substring(drHeader.Node3Coord.IndexOf(',')).Replace(",", "");
                }
                if (drHeader.StartNodeCoord != "" && drHeader.StartNodeCoord.Contains(","))
                {
                    standardXmlSurvey.Header.StartNodeGridRef = new SurveyGroupSurveyHeaderStartNodeGridRef();
                    standardXmlSurvey.Header.StartNodeGridRef.StartNodeGridRefX = drHeader.StartNodeCoord.Substring(0, drHeader.StartNodeCoord.IndexOf(','));
                    standardXmlSurvey.Header.StartNodeGridRef.StartNodeGridRefY = drHeader.StartNodeCoord.Substring(drHeader.StartNodeCoord.IndexOf(',')).Replace(",", "");
                }
                standardXmlSurvey.Header.Node3Ref = drHeader.Node3Ref;
                try
                {
                    standardXmlSurvey.Header.PhotographicStorageFormat = (Lorvolia.MSCC5.Export.PhotographicStorageFormatType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.PhotographicStorageFormatType), drHeader.PhotographicStorage);
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.PhotographicStorageFormatSpecified = false; // nullable
                }
                standardXmlSurvey.Header.PhotographicVolume = drHeader.PhotographicVolume;
                if (!drHeader.IsPipeUnitLengthNull())
                {
                    standardXmlSurvey.Header.PipeUnitLength = Convert.ToDecimal(drHeader.PipeUnitLength);
                    standardXmlSurvey.Header.PipeUnitLengthSpecified = true;
                }
                else
                {
                    standardXmlSurvey.Header.PipeUnitLengthSpecified = false;
                }
                standardXmlSurvey.Header.PipelineLengthRef = drHeader.PipeLengthReference;
                try
                {
                    // Cleansed normally holds "Y", "N" or "Z" after GetCodedHeaders. Concatenating
                    // it with "" turns null into empty text, and anything that does not parse
                    // falls back to Z.
                    standardXmlSurvey.Header.Precleaned = (Lorvolia.MSCC5.Export.YesNoZType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.YesNoZType), "" + drHeader.Cleansed);
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.Precleaned = Lorvolia.MSCC5.Export.YesNoZType.Z;
                }
                try
                {
                    standardXmlSurvey.Header.PurposeOfInspection = (Lorvolia.MSCC5.Export.InspectionPurposeType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.InspectionPurposeType), drHeader.Purpose);
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.PurposeOfInspectionSpecified = false; // nullable
                }
                try
                {
                    standardXmlSurvey.Header.Shape = (Lorvolia.MSCC5.Export.ShapeType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.ShapeType), drHeader.Shape);
                    standardXmlSurvey.Header.ShapeSpecified = true;
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.ShapeSpecified = false;
                }
                standardXmlSurvey.Header.Standard = drHeader.Standard;
                standardXmlSurvey.Header.StartNodeRef = drHeader.StartRef;
                try
                {
                    standardXmlSurvey.Header.Temperature = (Lorvolia.MSCC5.Export.TemperatureType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.TemperatureType), drHeader.Temperature);
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.TemperatureSpecified = false;
                }
                try
                {
                    // The time uses the same 24-hour "HH:mm" text and the same "00:00" fallback as
                    // the MSCC4 report.
                    standardXmlSurvey.Header.Time = drHeader.StartTime.ToString("HH:mm"); // xs:time is restrictive on the HH part
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.Time = "00:00";
                }
                try
                {
                    standardXmlSurvey.Header.TypeOfDrainSewer = (Lorvolia.MSCC5.Export.SurveyGroupSurveyHeaderTypeOfDrainSewer)Enum.Parse(typeof(Lorvolia.MSCC5.Export.SurveyGroupSurveyHeaderTypeOfDrainSewer), drHeader.DrainType);
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.TypeOfDrainSewerSpecified = false; // nullable
                }
                try
                {
                    standardXmlSurvey.Header.UseOfDrainSewer = (Lorvolia.MSCC5.Export.DrainSewerUseType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.DrainSewerUseType), drHeader.Use);
                    standardXmlSurvey.Header.UseOfDrainSewerSpecified = true;
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.UseOfDrainSewerSpecified = false; // nullable
                }
                // The video name is looked up the same way as in the MSCC4 report. Here the folder
                // prefix comes before the space replacement, and no video volume is filled in from
                // the path.
                standardXmlSurvey.Header.VideoImageFilename = drHeader.VideoImageFilename;
                if (standardXmlSurvey.Header.VideoImageFilename == string.Empty)
                {
                    string filename = DataManager.GetVideo(_prj, drHeader.Video); 
                    if (System.IO.File.Exists(filename))
                    {
                        if (!System.IO.Path.HasExtension(filename))
                        {
                            filename = filename + ".avi";
                        }
                        filename = System.IO.Path.GetFileName(filename);
                        standardXmlSurvey.Header.VideoImageFilename = filename;
                    }
                }
                if (standardXmlSurvey.Header.VideoImageFilename != string.Empty && _includeVideoPaths)
                {
                    standardXmlSurvey.Header.VideoImageFilename = System.IO.Path.Combine("video", standardXmlSurvey.Header.VideoImageFilename);
                }
                if (_replaceSpaceInPaths)
                    standardXmlSurvey.Header.VideoImageFilename =
                        standardXmlSurvey.Header.VideoImageFilename.Replace(" ", "_");
                try
                {
                    standardXmlSurvey.Header.VideoImageFormat = (Lorvolia.MSCC5.Export.VideoImageFormatType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.VideoImageFormatType), drHeader.VideoImageFormat);
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.VideoImageFormatSpecified = false; // nullable
                }
                try
                {
                    standardXmlSurvey.Header.VideoImageLocationSystem = (Lorvolia.MSCC5.Export.ABXCodeType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.ABXCodeType), drHeader.VideoImageLocationSystem);
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.VideoImageLocationSystemSpecified = false; // nullable
                }
                try
                {
                    standardXmlSurvey.Header.VideoImageStorage = (Lorvolia.MSCC5.Export.VideoImageStorageType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.VideoImageStorageType), drHeader.VideoImageStorage);
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.VideoImageStorageSpecified = false;
                }
                // The video volume is copied as it is, and it may be empty.
                standardXmlSurvey.Header.VideoVolumeRef = drHeader.VideoImageVolume;//Standards want the volume ref but, this isn't generally recorded
                try
                {
                    standardXmlSurvey.Header.Weather = (Lorvolia.MSCC5.Export.WeatherType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.WeatherType), drHeader.Weather);
                }
                catch (Exception ex)
                {
                    standardXmlSurvey.Header.WeatherSpecified = false;
                }
                if (!drHeader.IsWidthNull())
                {
                    standardXmlSurvey.Header.Width = drHeader.Width.ToString();
                }
                else
                {
                    standardXmlSurvey.Header.Width = "";
                }
                standardXmlSurvey.Header.YearConstructed = drHeader.YearLaid;
                // The VVR rules are the same as in the MSCC4 report: VVR is added only when the
                // header has none, has a video name, has at least one observation and the option
                // is on.
                var vvrExists = dtStandardObs.Select("ObservationIndex > -1 AND HeaderIndex = " + drHeader.HeaderIndex.ToString() + " AND Code = 'VVR'").Length != 0;
                var obsIdx = 0;
                foreach (ProjectDS.StandardObservationsRow drObservation in dtStandardObs.Select("ObservationIndex > -1 AND HeaderIndex = " + drHeader.HeaderIndex.ToString(), "Distance, ObservationIndex"))
                {
                    ++obsIdx;
                    // Add the video observation tag
                    if (!vvrExists && obsIdx == 1 && standardXmlSurvey.Header.VideoImageFilename != string.Empty && _addVVRTag) // Only do this once
                    {
                        // If it doesn't exist and we are supposed to add it...
                        Lorvolia.MSCC5.Export.SurveyGroupSurveyObservation standardXmlSurveyObs1 = new Lorvolia.MSCC5.Export.SurveyGroupSurveyObservation();
                        // The extra VVR has no band. BandSpecified is cleared so that the
                        // serializer leaves the element out.
                        standardXmlSurveyObs1.Code = "VVR";
                        standardXmlSurveyObs1.VideoRef = "00:00:00";
                        standardXmlSurveyObs1.BandSpecified = false;
                        standardXmlSurveyObs1.Distance = 0.00M; // Don't need too much detail here. It's just a flag.
                        standardXmlSurveyObs1.Remarks = standardXmlSurvey.Header.VideoImageFilename;
                        standardXmlSurvey.Observations.Add(standardXmlSurveyObs1);
                    }

                    // NOTE!!! The VVR tag, if it exists, IS still added below.

                    Lorvolia.MSCC5.Export.SurveyGroupSurveyObservation standardXmlSurveyObs =
                        new Lorvolia.MSCC5.Export.SurveyGroupSurveyObservation();
                    // MSCC4 wants Code columns for structural cases, so as we don't write a code column, we put this code here to find it
                    standardXmlSurveyObs.Code = drObservation.Code;
                    // Unlike the MSCC4 report, a band that does not parse here clears
                    // BandSpecified, so no default band is written.
                    if (drObservation.Band != "")
                    {
                        try
                        {
                            standardXmlSurveyObs.Band = (Lorvolia.MSCC5.Export.BandType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.BandType), drObservation.Band);
                            standardXmlSurveyObs.BandSpecified = true;
                        }
                        catch (Exception ex)
                        {
                            standardXmlSurveyObs.BandSpecified = false; 
                        }
                    }
                    else
                    {
                        standardXmlSurveyObs.BandSpecified = false; 
                    }
                    // The clock-reference and continuous-defect padding below match the MSCC4
                    // report: "3" becomes "03" and "S1" becomes "S01".
                    standardXmlSurveyObs.ClockRefAtFrom = drObservation.ClockAtFrom;
                    if (standardXmlSurveyObs.ClockRefAtFrom.Length == 1) // Clockref has to be a numeric (2 digits)
                    {
                        standardXmlSurveyObs.ClockRefAtFrom = "0" + standardXmlSurveyObs.ClockRefAtFrom[0].ToString();
                    }
                    standardXmlSurveyObs.ClockRefTo = drObservation.ClockTo;
                    if (standardXmlSurveyObs.ClockRefTo.Length == 1) // Clockref has to be a numeric (2 digits)
                    {
                        standardXmlSurveyObs.ClockRefTo = "0" + standardXmlSurveyObs.ClockRefTo[0].ToString();
                    }
                    standardXmlSurveyObs.ContinuousDefect = drObservation.Continuous;
                    if (standardXmlSurveyObs.ContinuousDefect.Length == 2) // Requires trailing zero
                    {
                        standardXmlSurveyObs.ContinuousDefect = standardXmlSurveyObs.ContinuousDefect[0].ToString() + "0" + standardXmlSurveyObs.ContinuousDefect[1].ToString();
                    }
                    standardXmlSurveyObs.Dimension1 = drObservation.Dimension1;
                    standardXmlSurveyObs.Dimension2 = drObservation.Dimension2;
                    standardXmlSurveyObs.Distance = Convert.ToDecimal(drObservation.Distance);
                    standardXmlSurveyObs.Joint = drObservation.Joint;
                    standardXmlSurveyObs.Material = drObservation.Material;
                    // For example, Percent "05" is looked up as "Item05". When no member has that
                    // name, Enum.Parse throws and the exception leaves YieldXml.
                    if (drObservation.Percent != "")
                    {
                        //Percentage is an enum and has "Item" prefix due to starting with a number
                        standardXmlSurveyObs.Percentage = (Lorvolia.MSCC5.Export.PercentIncrementType)Enum.Parse(typeof(Lorvolia.MSCC5.Export.PercentIncrementType), "Item" + drObservation.Percent);//Microsoft xml serialiser won't serialise enumeration values beginning with numbers so need to prefix with "Item"
                        standardXmlSurveyObs.PercentageSpecified = true;
                    }
                    else
                    {
                        standardXmlSurveyObs.PercentageSpecified = false;
                    }
                    // Photo names are built exactly as in the MSCC4 report, with an optional
                    // "images" folder in front.
                    if (drObservation.PhotoRef != string.Empty)
                    {
                        if (_includeImagePaths)
                        {
                            standardXmlSurveyObs.PhotographRefs.Add(System.IO.Path.Combine("images", drObservation.PhotoRef + ".jpg"));
                        }
                        else
                        {
                            standardXmlSurveyObs.PhotographRefs.Add(drObservation.PhotoRef + ".jpg");
                        }
                    }
                    standardXmlSurveyObs.Remarks = drObservation.Remarks;
                    standardXmlSurveyObs.VideoRef = drObservation.VideoRef;
                    standardXmlSurvey.Observations.Add(standardXmlSurveyObs);
                }
                standardXmlSurveyGroup.Survey.Add(standardXmlSurvey);
            }
            // The plain-text renames affect every occurrence in the document, including element
            // names that only contain "SurveyGroupSurvey".
            xml = standardXmlSurveyGroup.Serialize().Replace("<NodeSurvey />", "").Replace("SurveyGroupSurvey", "Survey"); // for some reason MSCC5 wants the root element 
            // for MSCC5 (I guess as the schema names are no longer unique) to be renamed...
            // Also, MSCC5 wants it to not be serialized in the first place
            xdoc = XDocument.Parse(xml);
            // Empty elements are removed in the same way as in the MSCC4 report, including parents
            // whose children are all blank.
            xdoc.Descendants().Where(e => e.IsEmpty || string.IsNullOrWhiteSpace(e.Value)).Remove();
            if (_includeStyleSheet)
            {
                // The MSCC5 report references its own stylesheet, placed before the root element.
                xdoc.AddFirst(new XProcessingInstruction("xml-stylesheet", @"type=""text/xsl"" href=""http://www.wrcplc.co.uk/srm/schemas/mscc5_cctv_stylesheet_final_draft.xsl"""));
            }
            // The declaration is put back by hand because XDocument.ToString leaves it out.
            xml = xdoc.Declaration.ToString() + "\n" + xdoc.ToString();
            if (!_includeSchema)
            {
                // The MSCC5 schemaLocation text is matched without spaces around "=", and it must
                // match the serialized attribute exactly to be removed.
                xml = xml.Replace(@"xsd:schemaLocation=""http://www.wrcplc.co.uk/srm/schemas/mscc5_cctv_final_draft.xsd""", "");
            }

            // The same blank-line cleanup as in the MSCC4 report runs here. Unlike that method,
            // this one never returns "" on failure, because its errors leave as exceptions.
            xml = Regex.Replace(xml.Replace("\n\n", "\n"), @"^\s+$[\r\n]*", string.Empty, RegexOptions.Multiline);
            return xml;
        }
    }
}
