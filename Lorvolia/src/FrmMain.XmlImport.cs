/*
 * Adds survey sections to the Headers and Observations tables of DsMain, either from values passed
 * in by the caller or from an XML survey file. ImportXML reads the file text to pick a route.
 * MSCC4 files go to ImportMSCC4XML, two marked formats go to their own importers, and the rest are
 * parsed with XMLImport. Both XML routes show FrmXMLImport so the user can choose surveys. Each
 * chosen survey that has observations becomes a header row at the next free HeaderIndex and
 * HeaderOrder, plus one observation row per XML observation, with referenced videos and
 * photographs copied in through ResolveImportFile, DataManager and ActivePrj. The last observation
 * of a section always gets ObservationIndex 9999, and every route ends with UpdateMain, and the
 * XML routes also refresh the header list and run ProjectScanning.FixDrbGrades.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CodeArtEng.Controls;
using LorvoliaUtils;





namespace Lorvolia
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Creates one header row from caller-supplied values, plus its start, end and water level
        /// observations, then saves. Length and Diameter start at 0, and the flow text is stored as
        /// its Direction definition. The start and end node types fill the header and also become
        /// the codes of the first and last observations. Any exception, including one rethrown from
        /// the save, ends in a single "Import failed" message, and rows already added before the
        /// failure stay in the tables.
        /// </summary>
        public void ImportAssetInfoSection(string client, string siteAddress, string town, string postcode,string surveyor, string startType, string endType,
                                           string startRef, string endRef, string flow)
        {
            // 0 and 1 are the values kept when the project has no usable header to count on from.
            int index = 0;
            int order = 1;

            //Get sonode indexes for the new section
            try
            {
                // With exactly one header, that row's index and order are used even if its
                // HeaderIndex is 0. For example, a lone header at index 0, order 1 gives the new
                // section index 1, order 2.
                if (DsMain.Tables["Headers"].Rows.Count == 1)
                {
                    index = (int)DsMain.Tables["Headers"].Rows[0]["HeaderIndex"];
                    index++;

                    order = (int)DsMain.Tables["Headers"].Rows[0]["HeaderOrder"];
                    order++;
                }
                else
                {
                    // With several headers, the highest HeaderIndex among rows with HeaderIndex >
                    // 0 is taken, so indexes 0, 1 and 4 give 5. With no header rows at all, Select
                    // returns an empty array, [0] throws, and the catch below supplies the
                    // defaults.
                    index = (int)DsMain.Tables["Headers"].Select("HeaderIndex > 0", "HeaderIndex DESC")[0]["HeaderIndex"];
                    index++;

                    // Order is the largest HeaderOrder among the same HeaderIndex > 0 rows. It is
                    // chosen separately from the index, so it need not come from the row with the
                    // highest index.
                    order = (int)DsMain.Tables["Headers"].Select("HeaderIndex > 0", "HeaderOrder DESC")[0]["HeaderOrder"];
                    order++;
                }
            }
            catch
            {
                //Must be 0
                index = 0;
                // Reached for an empty table, for several rows that all have HeaderIndex <= 0, or
                // when a value is not a boxed int (e.g. DBNull), because the casts then throw.
                order = 1;
            }

            //Add the data to a new row
            try
            {
                DataRow drH;

                // Column names must match the Headers schema. A missing column throws here and
                // ends in the "Import failed" message.
                drH = DsMain.Tables["Headers"].NewRow();
                drH["HeaderIndex"] = index;
                drH["HeaderOrder"] = order;
                drH["Place"] = town;
                drH["Road"] = siteAddress;
                drH["StartRef"] = startRef;
                drH["EndRef"] = endRef;
                drH["StartNodeType"] = startType;
                drH["EndNodeType"] = endType;
                // The caller's flow text is used as a reference into the Direction definitions,
                // and the returned definition is stored, not the raw text.
                drH["Flow"] = DataManager.GetDefinitionByReference(flow, "Direction");
                drH["Operator"] = surveyor;
                // Client is the only caller value passed through Truncate here, with 25, the same
                // length the XML importers use for Client.
                drH["Client"] = client.Truncate(25);
                drH["Length"] = (double)0;
                drH["Diameter"] = (double)0;

                //Add it to the table
                DsMain.Tables["Headers"].Rows.Add(drH);

                //Create the observations for the new node
                DataManager.UpdateObservationRef(startType, true);
                // UpdateObservationRef is called with each code before an observation row with
                // that code is built: start type, end type and later WL.
                DataManager.UpdateObservationRef(endType, true);

                // NewRow only builds detached rows with the table's columns. They serve as value
                // holders whose ItemArray is copied in by LoadDataRow below.
                DataRow drStart = DsMain.Tables["Observations"].NewRow();
                DataRow drEnd = DsMain.Tables["Observations"].NewRow();

                // ObservationIndex 0 marks the beginning of the survey and 9999 marks the end
                // node. The XML importers also give their last observation 9999, so the end stays
                // after any index inserted between.
                drStart["ObservationIndex"] = 0;
                drStart["HeaderIndex"] = index;
                drStart["Code"] = startType;
                drStart["Posistion"] = 0;
                drStart["Specifics"] = "Beginning of Survey";

                // The end observation's text is "Pending" at position 0.
                drEnd["ObservationIndex"] = 9999;
                drEnd["HeaderIndex"] = index;
                drEnd["Code"] = endType;
                drEnd["Posistion"] = 0;
                drEnd["Specifics"] = "Pending";

                // The water level observation goes at index 1, between start (0) and end (9999),
                // at position 0 and 0 percent, with video time 0:00:00.
                DataManager.UpdateObservationRef("WL", true);

                DataRow drWL = DsMain.Tables["Observations"].NewRow();
                drWL["ObservationIndex"] = 1;
                drWL["HeaderIndex"] = index;
                drWL["Code"] = "WL";
                drWL["Posistion"] = 0;
                drWL["Specifics"] = "Start Water Level";
                drWL["Percentage"] = 0;
                drWL["VideoRef"] = "0:00:00";

                //Save to the observations area
                DsMain.Tables["Observations"].LoadDataRow(drStart.ItemArray, false);
                DsMain.Tables["Observations"].LoadDataRow(drEnd.ItemArray, false);
                DsMain.Tables["Observations"].LoadDataRow(drWL.ItemArray, false);

                //Save project
                try
                {
                    // The header list is refreshed only when UpdateMain returns true. An exception
                    // from it is rethrown to the outer catch and shown as "Import failed".
                    if (UpdateMain(3, 1000) == true)
                    {
                        RefreshHeaderList(false);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Import failed");
            }
        }
        /// <summary>
        /// Turns a file name found in an XML file into a full path relative to the XML's folder, or
        /// returns null when that path falls outside the folder. For example, survey.xml in
        /// C:\jobs\a with video\s1.mp4 gives C:\jobs\a\video\s1.mp4, while ..\b\s1.mp4 resolves to
        /// C:\jobs\b\s1.mp4 and gives null. Path.Combine returns a rooted fileName unchanged, so an
        /// absolute reference is kept only if it lies within the same folder.
        /// </summary>
        private static string ResolveImportFile(string xmlFilePath, string fileName)
        {
            string baseDir = Path.GetFullPath(Path.GetDirectoryName(xmlFilePath));
            string candidate = Path.GetFullPath(Path.Combine(baseDir, fileName));
            // The trailing separator keeps sibling folders that share the name prefix from
            // matching. With base C:\jobs\a, the path C:\jobs\ab\v.mp4 fails because it does not
            // start with C:\jobs\a\.
            string prefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseDir : baseDir + Path.DirectorySeparatorChar;

            // Case is ignored, so C:\Jobs\A\v.mp4 still matches a base of C:\jobs\a.
            return candidate.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? candidate : null;
        }

        /// <summary>
        /// Parses an MSCC4 file, lets the user choose surveys in FrmXMLImport, and appends a header
        /// with its observations for each chosen survey. Each observation row is added and
        /// UpdateMain called right away, before its photograph is stored. The save, refresh and
        /// FixDrbGrades scan at the end run whatever happened earlier, including a cancelled dialog
        /// or a parse failure.
        /// </summary>
        private void ImportMSCC4XML(string fullFilePath)
        {
            // create xml table with the data
            try
            {
                // Parsing happens in the constructor, so a file that cannot be read as MSCC4
                // throws here and is reported by the outer "It was not possible to parse the XML"
                // catch.
                XMLImportMSCC4 importData = new XMLImportMSCC4(fullFilePath);
                FrmXMLImport frmImp = new FrmXMLImport(importData);
                // index and order are the HeaderIndex and HeaderOrder of the next section. itemNo
                // counts every survey in the file. obsNo counts observations within the current
                // survey and is also shown in the failure message.
                int index = 0;
                int order = 1;
                int itemNo = 0;
                int obsNo = 0;

                //Are we going to import the section
                if (frmImp.ShowDialog(this) == DialogResult.OK)
                {
                    // Read once after the dialog closes. When true, untranslated codes that have
                    // no row in the Codes table are stored as REM.
                    bool useRem = frmImp.UseREMForUnknown;

                    //Import all the surveys
                    try
                    {
                        //Try and work out the highest indexes
                        try
                        {
                            // Uses the same next-free index and order rule as
                            // ImportAssetInfoSection. It is worked out once here, then raised by
                            // one for each survey that is actually imported.
                            if (DsMain.Tables["Headers"].Rows.Count == 1)
                            {
                                index = (int)DsMain.Tables["Headers"].Rows[0]["HeaderIndex"];
                                index++;

                                order = (int)DsMain.Tables["Headers"].Rows[0]["HeaderOrder"];
                                order++;
                            }
                            else
                            {
                                index = (int)DsMain.Tables["Headers"].Select("HeaderIndex > 0", "HeaderIndex DESC")[0]["HeaderIndex"];
                                index++;

                                order = (int)DsMain.Tables["Headers"].Select("HeaderIndex > 0", "HeaderOrder DESC")[0]["HeaderOrder"];
                                order++;
                            }
                        }
                        catch
                        {
                            //Must be 0
                            index = 0;
                            order = 1;
                        }


                        //Work out the headers
                        foreach (var survey in importData.SurveyData.Survey)
                        {
                            // itemNo counts skipped surveys too, so itemNo - 1 stays the
                            // zero-based position the dialog uses in LoadHeaderAtIndex.
                            itemNo++;

                            // A survey is imported only if the dialog reports it selected and it
                            // has at least one observation. The first and last observations are
                            // read below for the node types.
                            if (frmImp.LoadHeaderAtIndex(itemNo - 1) == true && survey.Observations.Count() >= 1)
                            {
                                DataRow drH;

                                //Loop though for the number of headers
                                drH = DsMain.Tables["Headers"].NewRow();

                                //Header levels
                                drH["HeaderIndex"] = index;
                                // Every text field below goes through Truncate with a fixed length
                                // per column before it is stored or looked up.
                                drH["HeaderOrder"] = order;

                                //Start Header
                                drH["Place"] = survey.Header.LocationTown.Truncate(20);
                                drH["Road"] = survey.Header.LocationStreet.Truncate(20);
                                drH["StartRef"] = survey.Header.StartNodeRef.Truncate(15);
                                drH["EndRef"] = survey.Header.FinishNodeRef.Truncate(15);
                                // Node types come from the codes of the first and last
                                // observations, not from the header. With a single observation
                                // both are that one code.
                                drH["StartNodeType"] = survey.Observations[0].Code.Truncate(6);
                                drH["EndNodeType"] = survey.Observations[survey.Observations.Length - 1].Code.Truncate(6);
                                // Coded header fields are cut to a short reference and looked up
                                // in the named definition group. The returned definition is
                                // stored, e.g. Direction, Weather and Shape.
                                drH["Flow"] = DataManager.GetDefinitionByReference(survey.Header.Direction.Truncate(3), "Direction");
                                drH["Weather"] = DataManager.GetDefinitionByReference(survey.Header.Weather.Truncate(1), "Weather");
                                drH["Length"] = (double)survey.Header.ExpectedLength;
                                drH["Shape"] = DataManager.GetDefinitionByReference(survey.Header.Shape.Truncate(4), "Shape");
                                drH["Diameter"] = survey.Header.HeightDiameter;
                                // Both depths are multiplied by 100 as they are stored, e.g. a
                                // DepthAtStartNode of 1.25 becomes 125.
                                drH["Depth"] = (Convert.ToDouble(survey.Header.DepthAtStartNode)) * 100;
                                drH["DepthAtFinish"] = (Convert.ToDouble(survey.Header.DepthAtFinishNode)) * 100;
                                drH["YearLaid"] = survey.Header.YearConstructed.Truncate(4);
                                drH["Material"] = DataManager.GetDefinitionByReference(survey.Header.Material.Truncate(4), "Material");
                                drH["Use"] = DataManager.GetDefinitionByReference(survey.Header.UseOfDrainSewer.Truncate(2), "Use");
                                drH["Operator"] = survey.Header.NameOfSurveyor.Truncate(15);
                                drH["JobNumber"] = survey.Header.ContractorsJobRef.Truncate(10);
                                drH["ClientJobRef"] = survey.Header.ClientsJobRef.Truncate(10);

                                //Video if one referenced
                                if (string.IsNullOrEmpty(survey.Header.VideoFileName) == false)
                                {
                                    //Construct path of referenced video
                                    string scSource = ResolveImportFile(fullFilePath, survey.Header.VideoFileName);

                                    // The video is copied into the project only when its reference
                                    // resolves inside the XML's folder and the file exists.
                                    if (scSource != null && File.Exists(scSource) == true)
                                    {
                                        //Build a safe name based on header
                                        string scDest = drH["StartRef"]?.ToString() + " - " + drH["EndRef"]?.ToString() + " " + DateTime.Now.ToString("HHmmss");

                                        // Every character not allowed in a file name, and also @,
                                        // becomes '-'. The source video's extension, e.g. .mp4, is
                                        // then appended.
                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                        {
                                            scDest = scDest.Replace(c, '-');
                                        }
                                        scDest = scDest.Replace("@", "-");
                                        scDest += Path.GetExtension(survey.Header.VideoFileName);

                                        //Relative video path back
                                        string scRt = string.Empty;

                                        //Add to project 
                                        DataManager.AddVideo(ActivePrj, scSource, scDest, out scRt);

                                        //New path for database
                                        drH["Video"] = scRt;
                                    }
                                    else
                                    {
                                        // An unresolved or missing video is stored by the name
                                        // written in the XML, so the header still records which
                                        // file was referred to.
                                        drH["Video"] = survey.Header.VideoFileName;
                                    }
                                }

                                //Records data
                                drH["Date"] = survey.Header.Date;
                                // Date and Time are copied as they are. ImportXML instead sets
                                // StartTime only when the time is not empty.
                                drH["StartTime"] = survey.Header.Time;
                                drH["Purpose"] = DataManager.GetDefinitionByReference(survey.Header.PurposeOfInspection.Truncate(1), "Purpose");
                                drH["Comment"] = survey.Header.GeneralRemarks.Truncate(50);
                                // VideoStart and VideoEnd start at 0 for every imported header.
                                drH["VideoStart"] = 0;
                                drH["VideoEnd"] = 0;
                                drH["Client"] = survey.Header.Client.Truncate(25);
                                drH["Location"] = DataManager.GetDefinitionByReference(survey.Header.LocationTypeCode.Truncate(3), "Location");
                                drH["Cleansed"] = DataManager.GetDefinitionByReference(survey.Header.Precleaned.Truncate(1), "PreCleaned");
                                drH["DrainType"] = DataManager.GetDefinitionByReference(survey.Header.TypeOfDrainSewer.Truncate(1), "TypeOfDrain");
                                drH["Lining"] = DataManager.GetDefinitionByReference(survey.Header.LiningMaterial.Truncate(4), "Material");
                                drH["LiningType"] = DataManager.GetDefinitionByReference(survey.Header.LiningType.Truncate(3), "Lining");
                                drH["FlowControl"] = DataManager.GetDefinitionByReference(survey.Header.FlowControlMeasures.Truncate(2), "FlowControl");
                                drH["Standard"] = DataManager.GetDefinitionByReference(survey.Header.Standard.Truncate(18), "Standard");

                                //Add it to the table
                                DsMain.Tables["Headers"].Rows.Add(drH);

                                //Work through the observations
                                obsNo = 0;
                                // Each XML observation becomes one row in file order, with
                                // ObservationIndex set to its zero-based position. The last one is
                                // changed to 9999 below.
                                foreach (var obsv in survey.Observations)
                                {
                                    //Create new row
                                    DataRow drO = DsMain.Tables["Observations"].NewRow();

                                    //Do the basic field copy
                                    drO["ObservationIndex"] = obsNo;
                                    drO["HeaderIndex"] = index;

                                    //Translate code reference if possible
                                    string remarks = obsv.Remarks;
                                    string code = obsv.Code;
                                    // Joint is true whenever a Joint element is present, whatever
                                    // its content.
                                    bool joint = obsv.Joint != null;
                                    // ProcessCode receives the code and band and can rewrite
                                    // remarks, joint and changesTo through ref. An empty return
                                    // means the code was not translated, and the branches below
                                    // fall back to the code as written in the XML.
                                    string changesTo = string.Empty;

                                    //Process standard definition
                                    code = ProcessCode(code, obsv.Band, ref remarks, ref joint, ref changesTo);

                                    //Now do the save
                                    if (code != string.Empty)
                                    {
                                        drO["Code"] = code;

                                        // The changes-to value is stored only when the code was translated.
                                        if (changesTo != string.Empty)
                                        {
                                            drO["ChagesTo"] = changesTo;
                                        }
                                    }
                                    else
                                    {
                                        drO["Code"] = obsv.Code;
                                    }

                                    //Observations
                                    drO["Joint"] = joint;
                                    drO["Comments"] = remarks;

                                    // The REM fallback applies only to untranslated codes whose
                                    // raw code is absent from the DsObs Codes table. The clock,
                                    // percentage, dimension and remark values are then folded into
                                    // Comments as text, e.g. "ClockRefAtFrom:3 ClockRefTo:9
                                    // Percentage:20 ...".
                                    if (useRem == true && code == string.Empty)
                                    {
                                        // Rows.Find searches the Codes table by its primary key.
                                        if (DsObs.Tables["Codes"].Rows.Find(drO["Code"].ToString()) == null)
                                        {
                                            drO["Code"] = "REM";
                                            drO["Comments"] = "ClockRefAtFrom:" + obsv.ClockRefAtFrom +
                                                              " ClockRefTo:" + obsv.ClockRefTo +
                                                              " Percentage:" + obsv.Percentage.ToString() +
                                                              " Dimension1:" + obsv.Dimension1 +
                                                              " Dimension2:" + obsv.Dimension2 +
                                                              " Remarks: " + obsv.Remarks;
                                        }
                                    }
                                    else if (code == string.Empty)
                                    {
                                        // With useRem false, an untranslated code is stored as
                                        // written in the file.
                                        drO["Code"] = obsv.Code;
                                    }

                                    drO["Posistion"] = obsv.Distance;
                                    drO["VideoRef"] = obsv.VideoRef;
                                    // Each numeric field goes through DefinatleyReturnInt with its
                                    // own bounds: 0–12 for clock references, 0–100 for percentage
                                    // and 0–99000 for both dimensions.
                                    drO["ClockFromAt"] = Conversions.DefinatleyReturnInt(obsv.ClockRefAtFrom, 0, 12, true, 0);
                                    drO["ClockFromTo"] = Conversions.DefinatleyReturnInt(obsv.ClockRefTo, 0, 12, true, 0);
                                    drO["Percentage"] = Conversions.DefinatleyReturnInt(obsv.Percentage, 0, 100, true, 0);
                                    drO["mm1"] = Conversions.DefinatleyReturnInt(obsv.Dimension1, 0, 99000, true, 0);
                                    drO["mm2"] = Conversions.DefinatleyReturnInt(obsv.Dimension2, 0, 99000, true, 0);
                                    // Frame starts at 0 and becomes 1 only when a photograph is
                                    // stored for this row.
                                    drO["Frame"] = 0;

                                    // obsNo is raised before the check. With five observations,
                                    // the fifth row (obsNo 4) makes obsNo 5, equal to Length, and
                                    // so gets ObservationIndex 9999.
                                    obsNo++;

                                    if (obsNo == survey.Observations.Length)
                                    {
                                        drO["ObservationIndex"] = 9999;
                                    }

                                    MSCC4XML.SurveyGroupSurveyObservationPhotographRefs foundImage = obsv.PhotographRefs;

                                    //Save to the observations area
                                    DsMain.Tables["Observations"].Rows.Add(drO);

                                    // UpdateMain runs after every observation row, and its result
                                    // is not checked here.
                                    UpdateMain(3, 1000);

                                    if (foundImage != null)
                                    {
                                        // The photograph path follows the same folder rule as the
                                        // video. A reference outside the folder or a missing file
                                        // is skipped without a message and leaves Frame at 0.
                                        string scImgPath = ResolveImportFile(fullFilePath, foundImage.PhotographRef);

                                        if (scImgPath != null && File.Exists(scImgPath) == true)
                                        {
                                            using (Image imageF = Image.FromFile(scImgPath))
                                            {
                                                // obsNo - 1 is this observation's zero-based
                                                // position, so the last observation's image is
                                                // stored under that position (e.g. 4), not under
                                                // 9999. The using block disposes the Image as soon
                                                // as UpdateObsImage returns.
                                                DataManager.UpdateObsImage(ActivePrj, (Bitmap)imageF, obsNo - 1, index);
                                            }
                                            // The row is already in the Observations table, so
                                            // this edits the table's own row after the UpdateMain
                                            // call above.
                                            drO["Frame"] = 1;
                                        }
                                    }
                                }

                                //Recalulate end positions
                                UpdateEndPositions(index, true, false);

                                //Move on to next header
                                index++;
                                // index and order advance only for imported surveys, so surveys
                                // that were skipped leave no gap in the numbering.
                                order++;
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // The caption shows the index of the header being imported and the obsNo
                        // count reached. Surveys and rows added before the error stay in the
                        // tables, and no later survey is imported.
                        MessageBox.Show(err.Message, "Import of data failed on header " + index.ToString() + " Observation " + obsNo.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers failures in parsing and in the dialog. Execution then still falls through
                // to the save block below.
                MessageBox.Show(ex.Message, "It was not possible to parse the XML");
            }

            //Save project
            try
            {
                // Runs whether or not any survey was imported, and refreshes the header list only
                // when UpdateMain returns true.
                if (UpdateMain(3, 1000) == true)
                {
                    RefreshHeaderList(false);
                }

                //Re scan there are problems
                ProjectScanning scanning = new ProjectScanning(DsMain, DsObs);
                // FixDrbGrades scans DsMain against DsObs after the save.
                scanning.FixDrbGrades();
            }
            catch (Exception)
            {
                // An exception from UpdateMain, the refresh or the scan gives this same message.
                MessageBox.Show("The XML was imported but the project is not valid.", "Error refreshing project");
            }
        }

        /// <summary>
        /// Chooses an importer by searching the lowercased file text. "mscc4" is checked first,
        /// then the maxprobe and minicam cnameprefix markers, and each of those returns early, so
        /// the save block at the end of this method does not run for them. Any other file is parsed
        /// with XMLImport, whose observation fields are read through GetValueFor with
        /// ItemsChoiceType keys. The survey loop matches ImportMSCC4XML apart from the extra fields
        /// noted below.
        /// </summary>
        private void ImportXML(string fullFilePath)
        {
            // create xml table with the data
            try
            {
                // The whole file is read into memory and lowercased for each check, so the markers
                // match in any letter case.
                string scXml = File.ReadAllText(fullFilePath);

                // This check comes first, so a file that contains both "mscc4" and one of the
                // cnameprefix markers goes to the MSCC4 importer.
                if (scXml.ToLower().Contains("mscc4") == true)
                {
                    ImportMSCC4XML(fullFilePath);
                    // Returning here skips this method's own save, refresh and scan block, which
                    // ImportMSCC4XML performs itself.
                    return;
                }

                if (scXml.ToLower().Contains("cnameprefix=\"maxprobe\"") == true)
                {
                    //New import method for MXP
                    ImportXMLWinScan(fullFilePath);
                    // The marker is matched with its quotes, as cnameprefix="maxprobe" in
                    // lowercase text.
                    return;
                }
                
                if (scXml.ToLower().Contains("cnameprefix=\"minicam\"") == true)
                {
                    //New import method for MINI
                    ImportXMLWinMini(fullFilePath);
                    return;
                }

                // Reached only when none of the markers above is found.
                XMLImport importData = new XMLImport(fullFilePath);
                FrmXMLImport frmImp = new FrmXMLImport(importData);

                int index = 0;
                int order = 1;
                int itemNo = 0;
                int obsNo = 0;

                //Are we going to import the section
                if (frmImp.ShowDialog(this) == DialogResult.OK)
                {
                    // When true, untranslated codes missing from the Codes table become REM, as in
                    // ImportMSCC4XML.
                    bool useRem = frmImp.UseREMForUnknown;

                    //Import all the surveys
                    try
                    {
                        //Try and work out the highest indexes
                        try
                        {
                            if (DsMain.Tables["Headers"].Rows.Count == 1)
                            {
                                index = (int)DsMain.Tables["Headers"].Rows[0]["HeaderIndex"];
                                index++;

                                order = (int)DsMain.Tables["Headers"].Rows[0]["HeaderOrder"];
                                order++;
                            }
                            else
                            {
                                index = (int)DsMain.Tables["Headers"].Select("HeaderIndex > 0", "HeaderIndex DESC")[0]["HeaderIndex"];
                                index++;

                                //HeaderOrder
                                order = (int)DsMain.Tables["Headers"].Select("HeaderIndex > 0", "HeaderOrder DESC")[0]["HeaderOrder"];
                                order++;
                            }
                        }
                        catch
                        {
                            //Must be 0
                            index = 0;
                            order = 1;
                        }


                        //Work through the headers
                        foreach (var survey in importData.SurveyData.Survey)
                        {
                            itemNo++;

                            // Selection and the one-observation minimum apply exactly as in the
                            // MSCC4 route.
                            if (frmImp.LoadHeaderAtIndex(itemNo - 1) == true && survey.Observations.Count() >= 1)
                            {
                                DataRow drH;

                                //Loop though for the number of headers
                                drH = DsMain.Tables["Headers"].NewRow();

                                //Header levels
                                drH["HeaderIndex"] = index;
                                drH["HeaderOrder"] = order;

                                //Start Header
                                drH["Place"] = survey.Header.LocationTown.Truncate(20);
                                drH["Road"] = survey.Header.LocationStreet.Truncate(20);
                                drH["StartRef"] = survey.Header.StartNodeRef.Truncate(15);
                                drH["EndRef"] = survey.Header.FinishNodeRef.Truncate(15);
                                // When GetValueFor returns null for the first or last code,
                                // ToString throws, and the catch below stops the import at this
                                // survey.
                                drH["StartNodeType"] = survey.Observations[0].GetValueFor(ItemsChoiceType.Code).ToString().Truncate(6);
                                drH["EndNodeType"] = survey.Observations[survey.Observations.Length - 1].GetValueFor(ItemsChoiceType.Code).ToString().Truncate(6);
                                drH["Flow"] = DataManager.GetDefinitionByReference(survey.Header.Direction.Truncate(3), "Direction");
                                drH["Weather"] = DataManager.GetDefinitionByReference(survey.Header.Weather.Truncate(1), "Weather");
                                drH["Length"] = (double)survey.Header.ExpectedLength;
                                drH["Shape"] = DataManager.GetDefinitionByReference(survey.Header.Shape.Truncate(4), "Shape");
                                drH["Diameter"] = survey.Header.HeightDiameter;
                                drH["Depth"] = (Convert.ToDouble(survey.Header.DepthAtStartNode)) * 100;
                                drH["DepthAtFinish"] = (Convert.ToDouble(survey.Header.DepthAtFinishNode)) * 100;
                                drH["YearLaid"] = survey.Header.YearConstructed.Truncate(4);
                                drH["Material"] = DataManager.GetDefinitionByReference(survey.Header.Material.Truncate(4), "Material");
                                drH["Use"] = DataManager.GetDefinitionByReference(survey.Header.UseOfDrainSewer.Truncate(2), "Use");
                                drH["Operator"] = survey.Header.NameOfSurveyor.Truncate(15);
                                drH["JobNumber"] = survey.Header.ContractorsJobRef.Truncate(10);
                                drH["ClientJobRef"] = survey.Header.ClientsJobRef.Truncate(10);

                                //Video if one referenced
                                if (string.IsNullOrEmpty(survey.Header.VideoImageFilename) == false)
                                {
                                    //Construct path of referenced video
                                    string scSource = ResolveImportFile(fullFilePath, survey.Header.VideoImageFilename);

                                    if (scSource != null && File.Exists(scSource) == true)
                                    {
                                        //Build a safe name based on header
                                        string scDest = drH["StartRef"]?.ToString() + " - " + drH["EndRef"]?.ToString() + " " + DateTime.Now.ToString("HHmmss");

                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                        {
                                            scDest = scDest.Replace(c, '-');
                                        }
                                        scDest = scDest.Replace("@", "-");
                                        scDest += Path.GetExtension(survey.Header.VideoImageFilename);

                                        //Relative video path back
                                        string scRt = string.Empty;

                                        //Add to project 
                                        DataManager.AddVideo(ActivePrj, scSource, scDest, out scRt);

                                        //New path for database
                                        drH["Video"] = scRt;
                                    }
                                    else
                                    {
                                        drH["Video"] = survey.Header.VideoImageFilename;
                                    }
                                }

                                //Records data
                                drH["Date"] = survey.Header.Date;

                                // With an empty time, StartTime keeps whatever value the new row
                                // already had.
                                if (string.IsNullOrEmpty(survey.Header.Time) == false)
                                {
                                    drH["StartTime"] = survey.Header.Time;
                                }

                                drH["Purpose"] = DataManager.GetDefinitionByReference(survey.Header.PurposeOfInspection.Truncate(1), "Purpose");
                                drH["Comment"] = survey.Header.GeneralRemarks.Truncate(50);
                                drH["VideoStart"] = 0;
                                drH["VideoEnd"] = 0;
                                drH["Client"] = survey.Header.Client.Truncate(25);
                                drH["Location"] = DataManager.GetDefinitionByReference(survey.Header.LocationTypeCode.Truncate(3), "Location");
                                drH["Cleansed"] = DataManager.GetDefinitionByReference(survey.Header.Precleaned.Truncate(1), "PreCleaned");
                                drH["DrainType"] = DataManager.GetDefinitionByReference(survey.Header.TypeOfDrainSewer.Truncate(1), "TypeOfDrain");
                                drH["Lining"] = DataManager.GetDefinitionByReference(survey.Header.LiningMaterial.Truncate(4), "Material");
                                drH["LiningType"] = DataManager.GetDefinitionByReference(survey.Header.LiningType.Truncate(3), "Lining");
                                drH["FlowControl"] = DataManager.GetDefinitionByReference(survey.Header.FlowControlMeasures.Truncate(2), "FlowControl");
                                drH["Standard"] = DataManager.GetDefinitionByReference(survey.Header.Standard.Truncate(18), "Standard");

                                // Grid references are stored only when present, joined as "X,Y",
                                // e.g. 4123 and 2876 give "4123,2876". The finish coordinate comes
                                // from Node3GridRef.
                                if (survey.Header.StartNodeGridRef != null)
                                {
                                    drH["StartNodeCoord"] = (survey.Header.StartNodeGridRef.StartNodeGridRefX + "," + survey.Header.StartNodeGridRef.StartNodeGridRefY).Truncate(12);
                                }
                                if (survey.Header.Node3GridRef != null)
                                {
                                    drH["FinishNodeCoord"] = (survey.Header.Node3GridRef.Node3GridRefX + "," + survey.Header.Node3GridRef.Node3GridRefY).Truncate(12);
                                }
                                // Land ownership and inspection method are filled only on this
                                // route, looked up like the other coded fields.
                                drH["LandOwnership"] = DataManager.GetDefinitionByReference(survey.Header.LandOwner.Truncate(2), "LandOwnership");
                                drH["InspectionMethod"] = DataManager.GetDefinitionByReference(survey.Header.MethodOfInspection.Truncate(2), "InspectionMethod");

                                //Add it to the table
                                DsMain.Tables["Headers"].Rows.Add(drH);

                                //Work through the observations
                                obsNo = 0;
                                foreach (var obsv in survey.Observations)
                                {
                                    //Create new row
                                    DataRow drO = DsMain.Tables["Observations"].NewRow();

                                    //Do the basic field copy
                                    drO["ObservationIndex"] = obsNo;
                                    drO["HeaderIndex"] = index;

                                    //Translate code reference if possible
                                    string remarks = (string)(obsv.GetValueFor(ItemsChoiceType.Remarks));
                                    string code = (string)(obsv.GetValueFor(ItemsChoiceType.Code));
                                    // Joint is true when any Joint value is present.
                                    bool joint = (obsv.GetValueFor(ItemsChoiceType.Joint) != null);
                                    string changesTo = string.Empty;

                                    //Process standard definition
                                    code = ProcessCode(code, (string)(obsv.GetValueFor(ItemsChoiceType.Band)), ref remarks, ref joint, ref changesTo);

                                    //Now do the save
                                    if (code != string.Empty)
                                    {
                                        drO["Code"] = code;

                                        if (changesTo != string.Empty)
                                        {
                                            drO["ChagesTo"] = changesTo;
                                        }
                                    }
                                    else
                                    {
                                        // The raw value is written here and may be replaced by the
                                        // REM or truncated branches below.
                                        drO["Code"] = obsv.GetValueFor(ItemsChoiceType.Code);
                                    }

                                    //Observations
                                    drO["Joint"] = joint;
                                    drO["Comments"] = remarks;

                                    if (useRem == true && code == string.Empty)
                                    {
                                        if (DsObs.Tables["Codes"].Rows.Find(drO["Code"].ToString()) == null)
                                        {
                                            drO["Code"] = "REM";
                                            // ?.ToString() turns missing values into empty text
                                            // inside the composed comment.
                                            drO["Comments"] = "ClockRefAtFrom:" + obsv.GetValueFor(ItemsChoiceType.ClockRefAtFrom)?.ToString() +
                                                              " ClockRefTo:" + obsv.GetValueFor(ItemsChoiceType.ClockRefTo)?.ToString() +
                                                              " Percentage:" + obsv.GetValueFor(ItemsChoiceType.Percentage)?.ToString() +
                                                              " Dimension1:" + obsv.GetValueFor(ItemsChoiceType.Dimension1)?.ToString() +
                                                              " Dimension2:" + obsv.GetValueFor(ItemsChoiceType.Dimension2)?.ToString() +
                                                              " Remarks: " + obsv.GetValueFor(ItemsChoiceType.Remarks)?.ToString();
                                        }
                                    }
                                    else if (code == string.Empty)
                                    {
                                        // On this route an untranslated code is cut to six
                                        // characters when useRem is false. With useRem true, a
                                        // code found in the Codes table keeps the untruncated
                                        // value written above.
                                        drO["Code"] = obsv.GetValueFor(ItemsChoiceType.Code).ToString().Truncate(6);
                                    }

                                    // A Material value sets ChagesTo to its Material definition,
                                    // replacing any changesTo set by ProcessCode.
                                    if (obsv.GetValueFor(ItemsChoiceType.Material) != null)
                                    {
                                        drO["ChagesTo"] = DataManager.GetDefinitionByReference(obsv.GetValueFor(ItemsChoiceType.Material).ToString(), "Material");
                                    }

                                    drO["Posistion"] = obsv.GetValueFor(ItemsChoiceType.Distance);
                                    drO["VideoRef"] = obsv.GetValueFor(ItemsChoiceType.VideoRef);
                                    // Uses the same bounds as the MSCC4 route: 0–12, 0–100 and
                                    // 0–99000.
                                    drO["ClockFromAt"] = Conversions.DefinatleyReturnInt(obsv.GetValueFor(ItemsChoiceType.ClockRefAtFrom), 0, 12, true, 0);
                                    drO["ClockFromTo"] = Conversions.DefinatleyReturnInt(obsv.GetValueFor(ItemsChoiceType.ClockRefTo), 0, 12, true, 0);
                                    drO["Percentage"] = Conversions.DefinatleyReturnInt(obsv.GetValueFor(ItemsChoiceType.Percentage), 0, 100, true, 0);
                                    drO["mm1"] = Conversions.DefinatleyReturnInt(obsv.GetValueFor(ItemsChoiceType.Dimension1), 0, 99000, true, 0);
                                    drO["mm2"] = Conversions.DefinatleyReturnInt(obsv.GetValueFor(ItemsChoiceType.Dimension2), 0, 99000, true, 0);
                                    drO["Frame"] = 0;

                                    obsNo++;

                                    if (obsNo == survey.Observations.Length)
                                    {
                                        drO["ObservationIndex"] = 9999;
                                    }

                                    // The photograph reference is held as object and cast to
                                    // SurveyGroupSurveyObservationPhotographRefs when it is used.
                                    object foundImage = obsv.GetValueFor(ItemsChoiceType.PhotographRefs);

                                    //Save to the observations area
                                    DsMain.Tables["Observations"].Rows.Add(drO);

                                    // Runs after each observation row, before its photograph is
                                    // stored, as in ImportMSCC4XML.
                                    UpdateMain(3, 1000);

                                    if (foundImage != null)
                                    {
                                        string scImgPath = ResolveImportFile(fullFilePath, ((SurveyGroupSurveyObservationPhotographRefs)foundImage).PhotographRef);

                                        if (scImgPath != null && File.Exists(scImgPath) == true)
                                        {
                                            using (Image imageF = Image.FromFile(scImgPath))
                                            {
                                                // obsNo - 1 is the zero-based position, so the last
                                                // image is not stored under 9999.
                                                DataManager.UpdateObsImage(ActivePrj, (Bitmap)imageF, obsNo - 1, index);
                                            }
                                            drO["Frame"] = 1;
                                        }
                                    }
                                }

                                //Recalulate end positions
                                UpdateEndPositions(index, true, false);

                                //Move on to next header
                                index++;
                                // Advances only for imported surveys.
                                order++;
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // Earlier surveys stay imported, and the loop does not continue past the
                        // failing one.
                        MessageBox.Show(err.Message, "Import of data failed on header " + index.ToString() + " Observation " + obsNo.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers failures while reading the file, parsing or running the chosen importer,
                // after which the save block still runs.
                MessageBox.Show(ex.Message, "It was not possible to parse the XML");
            }

            //Save project
            try
            {
                // Reached for the XMLImport route, and also when an exception ends the method
                // before any route returns.
                if (UpdateMain(3, 1000) == true)
                {
                    RefreshHeaderList(false);
                }

                //Re scan there are problems
                ProjectScanning scanning = new ProjectScanning(DsMain, DsObs);
                // Runs after every save attempt that reaches this point, whether or not UpdateMain
                // returned true.
                scanning.FixDrbGrades();
            }
            catch (Exception)
            {

                // An exception from UpdateMain, the refresh or the scan gives this same message.
                MessageBox.Show("The XML was imported but the project is not valid.", "Error refreshing project");
            }
        }
    }
}
