/*
 * Imports survey XML files in two formats, ScanProbe and MiniCam, into the project's Headers and
 * Observations tables, and rechecks grades after an asset XML dialog. Each importer shows
 * FrmXMLImport, which reports which sections to load and whether unknown codes become REM. For
 * each chosen section that has observations, it adds one header row under the next free
 * HeaderIndex and HeaderOrder. It then adds one observation row per observation, linked by that
 * HeaderIndex, and attaches any video or picture found beside the XML file. After the dialog
 * closes, whether it was accepted, cancelled or failed, the project is refreshed and
 * ProjectScanning.FixDrbGrades runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Management;
using static Lorvolia.ScanprobeWincanXML;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using CodeArtEng.Controls;
using static Lorvolia.WincanMiniCamXML;
using LorvoliaUtils;

namespace Lorvolia
{
    public partial class FrmMain
    {
        /// <summary>
        /// Imports a ScanProbe-format XML file. The last try block, which refreshes the view and
        /// fixes grades, runs whether the import succeeded, was cancelled, or threw.
        /// </summary>
        private void ImportXMLWinScan(string fullFilePath)
        {
            try
            {
                // A throw here or while building the dialog is caught by the outer catch and shown
                // as an XML parse failure. No rows are added, but the refresh block still runs.
                XMLImportWincanLiteScanProbe xmlWincanScanProbe = new XMLImportWincanLiteScanProbe(fullFilePath);
                FrmXMLImport frmXMLImport = new FrmXMLImport(xmlWincanScanProbe);

                // These starting values stay in force only when the lookup below fails. The catch
                // resets them to the same values, so an empty project starts at index 0, order 1.
                Int32 newIndex = 0;
                Int32 newOrder = 1;

                int count = 0;

                // Cancelling skips the whole import but not the refresh block at the end of the
                // method.
                if (frmXMLImport.ShowDialog(this) == DialogResult.OK)
                {
                    bool useREMForUnknown = frmXMLImport.UseREMForUnknown;

                    try
                    {
                        try
                        {
                            // With exactly one header, its own index and order are used, even if
                            // HeaderIndex is 0. Otherwise the highest HeaderIndex and the highest
                            // HeaderOrder among rows with HeaderIndex > 0 are each raised by one.
                            // For example, rows (index 3, order 2) and (index 5, order 4) give
                            // newIndex 6 and newOrder 5.
                            if (DsMain.Tables["Headers"].Rows.Count == 1)
                            {
                                newIndex = (Int32)DsMain.Tables["Headers"].Rows[0]["HeaderIndex"];
                                newIndex++;
                                newOrder = (Int32)DsMain.Tables["Headers"].Rows[0]["HeaderOrder"];
                                newOrder++;
                            }
                            else
                            {
                                // On an empty table, Select returns an empty array, so [0] throws
                                // and the catch falls back to 0 and 1. The same happens if no row
                                // has HeaderIndex > 0.
                                newIndex = (Int32)DsMain.Tables["Headers"].Select("HeaderIndex > 0", "HeaderIndex DESC")[0]["HeaderIndex"];
                                newIndex++;
                                newOrder = (Int32)DsMain.Tables["Headers"].Select("HeaderIndex > 0", "HeaderOrder DESC")[0]["HeaderOrder"];
                                newOrder++;
                            }
                        }
                        catch
                        {
                            newIndex = 0;
                            newOrder = 1;
                        }


                        // count follows every section in the file, skipped or not, so count - 1 is
                        // the section's position in the dialog's list. It must be incremented
                        // before either continue.
                        foreach (var section in xmlWincanScanProbe.SurveyData.section)
                        {
                            count++;

                            if (!frmXMLImport.LoadHeaderAtIndex(count - 1))
                                continue;

                            // Sections without observations are skipped. The start and end node
                            // types below index the first and last observation, which requires at
                            // least one.
                            if (section.sectioninspection.sectionobservation.Count() < 1)
                                continue;

                            // Free-text fields are cut with Truncate to fixed lengths before being
                            // stored: Place and Road 20, StartRef and EndRef 15, node types 6,
                            // Operator 15, Client 25.
                            DataRow rowHeader = DsMain.Tables["Headers"].NewRow();

                            rowHeader["HeaderIndex"] = newIndex;
                            rowHeader["HeaderOrder"] = newOrder;
                            rowHeader["Place"] = section.PCDCityName.Truncate(20);
                            rowHeader["Road"] = section.PCDStartStreetName.Truncate(20);
                            rowHeader["StartRef"] = section.PCDStartNode.Truncate(15);
                            rowHeader["EndRef"] = section.PCDEndNode.Truncate(15);
                            // The node types come from the codes of the section's first and last
                            // observations. With a single observation, both come from the same
                            // code.
                            rowHeader["StartNodeType"] = section.sectioninspection.sectionobservation[0].podcode.Truncate(6);
                            rowHeader["EndNodeType"] = section.sectioninspection.sectionobservation[section.sectioninspection.sectionobservation.Length - 1].podcode.Truncate(6);

                            // Coded values are first cut to their code length and then mapped
                            // through GetDefinitionByReference, using the named category such as
                            // Direction or Weather.
                            rowHeader["Flow"] = DataManager.GetDefinitionByReference(section.sectioninspection.PIDDirection.Truncate(3), "Direction");
                            rowHeader["Weather"] = DataManager.GetDefinitionByReference(section.sectioninspection.PIDWeather.Truncate(1), "Weather");
                            rowHeader["Length"] = (double)section.sectioninspection.PIDLengthEstimated;
                            rowHeader["Shape"] = DataManager.GetDefinitionByReference(section.PCDPipeShape.Truncate(4), "Shape");
                            rowHeader["Diameter"] = section.PCDPipeDimension1;
                            // Start and end depths are multiplied by 100, so 1.25 is stored as
                            // 125.
                            rowHeader["Depth"] = (Convert.ToDouble(section.PCDStartDepth) * 100);
                            rowHeader["DepthAtFinish"] = (Convert.ToDouble(section.PCDEndDepth) * 100);
                            rowHeader["Material"] = DataManager.GetDefinitionByReference(section.PCDPipeMaterial.Truncate(4), "Material");
                            rowHeader["Use"] = DataManager.GetDefinitionByReference(section.PCDUsage.Truncate(2), "Use");
                            rowHeader["Operator"] = section.sectioninspection.PIDOperator.Truncate(15);

                            // The video name comes from the first observation only and is resolved
                            // relative to the folder that holds the XML file.
                            if (!String.IsNullOrEmpty(section.sectioninspection.sectionobservation[0].podmovie))
                            {
                                string fullPathToImportFolder = Path.Combine(Path.GetDirectoryName(fullFilePath), section.sectioninspection.sectionobservation[0].podmovie);
                                // check if we related movie exists, if so - import it
                                if (File.Exists(fullPathToImportFolder))
                                {
                                    // The stored video name is built from StartRef, EndRef and the
                                    // current time. For example, "A/1", "B2" at 14:30:05 gives
                                    // "A/1 - B2 143005". Invalid file-name characters, such as
                                    // '/', and '@' become '-', and then the source file's
                                    // extension is appended.
                                    string newMovieName = rowHeader["StartRef"] + " - " + rowHeader["EndRef"] + " " + DateTime.Now.ToString("HHmmss");

                                    foreach (Char invalidChar in Path.GetInvalidFileNameChars())
                                    {
                                        newMovieName = newMovieName.Replace(invalidChar, '-');
                                    }

                                    // change the '@' on the string
                                    newMovieName = newMovieName.Replace("@", "-");
                                    newMovieName += Path.GetExtension(section.sectioninspection.sectionobservation[0].podmovie);
                                    string linkedMovie = String.Empty;

                                    // AddVideo receives the source path and new name and returns
                                    // through linkedMovie the value that goes into the Video
                                    // column.
                                    DataManager.AddVideo(ActivePrj, fullPathToImportFolder, newMovieName, out linkedMovie);
                                    rowHeader["Video"] = linkedMovie;
                                }
                                else // ... otherwise - just set it as a text file
                                {
                                    // When the movie file is not beside the XML, its name is still
                                    // recorded as plain text.
                                    rowHeader["Video"] = section.sectioninspection.sectionobservation[0].podmovie;
                                }
                            }


                            rowHeader["Date"] = section.sectioninspection.PIDDate;
                            rowHeader["StartTime"] = section.sectioninspection.PIDTime;
                            rowHeader["Purpose"] = DataManager.GetDefinitionByReference(section.sectioninspection.PIDPurpose.Truncate(1), "Purpose");
                            rowHeader["VideoStart"] = 0;
                            rowHeader["VideoEnd"] = 0;
                            rowHeader["Client"] = section.sectioninspection.PIDClient.Truncate(25);

                            rowHeader["DrainType"] = DataManager.GetDefinitionByReference(section.PCDType.Truncate(1), "TypeOfDrain");
                            rowHeader["FlowControl"] = DataManager.GetDefinitionByReference(section.PCDFlowControl.Truncate(2), "FlowControl");

                            // Every imported header is tagged with the same fixed Standard value.
                            rowHeader["Standard"] = "MSCC-ISH";

                            // The header is added before its observations, so each observation
                            // row's HeaderIndex refers to a row already in the table.
                            DsMain.Tables["Headers"].Rows.Add(rowHeader);

                            // countObservation gives each row its ObservationIndex. After the
                            // increment, countObservation - 1 is the zero-based position used when
                            // storing the picture.
                            int countObservation = 0;

                            foreach (var observation in section.sectioninspection.sectionobservation)
                            {
                                DataRow rowObservation = DsMain.Tables["Observations"].NewRow();

                                rowObservation["ObservationIndex"] = countObservation;
                                rowObservation["HeaderIndex"] = newIndex;
                                String remark = observation.PODRemarks;

                                String code = observation.podcode;
                                bool joint = false;
                                String changesTo = String.Empty;

                                // ProcessCode may rewrite the remark, joint flag and changesTo
                                // through ref. An empty result makes the row fall back to the raw
                                // podcode.
                                code = ProcessCode(code, "", ref remark, ref joint, ref changesTo);

                                if (code != String.Empty)
                                {
                                    rowObservation["Code"] = code;
                                    if (changesTo != String.Empty)
                                    {
                                        // The column name ChagesTo is used as it stands in the
                                        // table.
                                        rowObservation["ChagesTo"] = changesTo;
                                    }
                                }
                                else
                                {
                                    rowObservation["Code"] = observation.podcode;
                                }

                                rowObservation["Joint"] = joint;
                                rowObservation["Comments"] = remark;

                                // Only when the REM option is on and ProcessCode returned nothing
                                // is the raw code looked up by key in the Codes table. A code not
                                // found there is stored as REM. The original code, clock
                                // positions, both dimensions and remarks are packed into Comments,
                                // for example "Code:XYZ ClockRefAtFrom:3 ...".
                                if (useREMForUnknown && code == String.Empty)
                                {
                                    var codeRow = DsObs.Tables["Codes"].Rows.Find(rowObservation["Code"].ToString());
                                    if (codeRow == null)
                                    {
                                        rowObservation["Code"] = "REM";
                                        rowObservation["Comments"] = "Code:" + observation.podcode + " ClockRefAtFrom:" + observation.PODFromClock + " ClockRefTo:" + observation.PODToClock + " Dimension1:" + observation.PODQuantification1 + " Dimension2:" + observation.PODQuantification2 + " Remarks: " + observation.PODRemarks;
                                    }
                                }
                                else if (code == String.Empty)
                                {
                                    rowObservation["Code"] = observation.podcode;
                                }

                                // The column name Posistion is used as it stands; the distance is
                                // copied unchanged.
                                rowObservation["Posistion"] = observation.poddistance;

                                // Only the time-of-day part of this DateTime is used. It is
                                // formatted with the invariant culture, so the separators do not
                                // depend on the machine's settings.
                                DateTime frameValue = observation.podmpegposition;

                                string frameRef = frameValue.ToString("HH:mm:ss", CultureInfo.InvariantCulture);

                                // VideoRef keeps only the last seven characters of the position's
                                // 24-hour time string. When that string ends in "00:12:34",
                                // the value is "0:12:34".
                                if (frameRef.Length > 7)
                                {
                                    rowObservation["VideoRef"] = frameRef.Substring(frameRef.Length - 7);
                                }
                                else
                                {
                                    rowObservation["VideoRef"] = frameRef;
                                }

                                // Clock positions go through DefinatleyReturnInt with limits 0 and
                                // 12.
                                rowObservation["ClockFromAt"] = Conversions.DefinatleyReturnInt(observation.PODFromClock, 0, 12);
                                rowObservation["ClockFromTo"] = Conversions.DefinatleyReturnInt(observation.PODToClock, 0, 12);

                                // Percentage is filled from the first quantification only when the
                                // observation text contains '%'; otherwise it is 0. The same
                                // quantification is also copied into mm1.
                                rowObservation["Percentage"] = observation.podtext.Contains("%") ? Conversions.DefinatleyReturnInt(observation.PODQuantification1, 0, 99000) : 0;
                                rowObservation["mm1"] = Conversions.DefinatleyReturnInt(observation.PODQuantification1, 0, 99000);
                                rowObservation["mm2"] = Conversions.DefinatleyReturnInt(observation.PODQuantification2, 0, 99000);
                                rowObservation["Frame"] = 0;

                                countObservation++;

                                // The last observation of a section always gets ObservationIndex
                                // 9999 in place of its position. Four observations are numbered 0,
                                // 1, 2 and 9999.
                                if (countObservation == section.sectioninspection.sectionobservation.Length)
                                {
                                    rowObservation["ObservationIndex"] = 9999;
                                }

                                var picture = observation.PODPicture1;

                                // The row is added before its picture is handled. Setting Frame
                                // afterwards changes the row that is already in the table.
                                DsMain.Tables["Observations"].Rows.Add(rowObservation);

                                UpdateMain(3, 1000);

                                // The picture path is relative to the XML file's folder. The image
                                // is stored under the observation's zero-based position and this
                                // header's index, not under 9999. Frame becomes 1 only when the
                                // file exists and has been stored.
                                if (picture != null)
                                {
                                    if (File.Exists(Path.Combine(Path.GetDirectoryName(fullFilePath), picture)))
                                    {
                                        // The using block disposes the loaded image once
                                        // UpdateObsImage returns, which releases the file.
                                        using (Image image = Image.FromFile(Path.Combine(Path.GetDirectoryName(fullFilePath), picture)))
                                        {
                                            DataManager.UpdateObsImage(ActivePrj, (Bitmap)image, countObservation - 1, newIndex);
                                        }

                                        rowObservation["Frame"] = 1;
                                    }
                                }

                            }

                            // Index and order advance only for sections that were actually
                            // imported, so skipped sections leave no gaps in the numbering.
                            UpdateEndPositions(newIndex, true); newIndex++; newOrder++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any throw stops the remaining sections. Headers and observations already
                        // added before the throw stay in the tables.
                        MessageBox.Show(ex.Message, "Import of data failed on header " + newIndex + "1 Observation 1");
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "It was not possible to parse the XML");
            }

            try
            {
                // The header list is redrawn only when UpdateMain returns true. FixDrbGrades runs
                // either way, and a throw from either step is reported as an invalid project.
                if (UpdateMain(3, 1000))
                {
                    RefreshHeaderList(false);
                }

                ProjectScanning scanningProject = new ProjectScanning(DsMain, DsObs);
                scanningProject.FixDrbGrades();
            }
            catch (Exception)
            {
                MessageBox.Show("The XML was imported but the project is not valid.", "Error refreshing project");
            }
        }

        /// <summary>
        /// Imports a MiniCam-format XML file with the same flow as the ScanProbe import. Here most
        /// fields are wrapped values read through .Value and guarded against null. Missing text
        /// becomes an empty string, and missing numbers or dates become DBNull or fixed defaults.
        /// </summary>
        private void ImportXMLWinMini(string fullFilePath)
        {
            try
            {
                XMLImportWincanLiteMiniCam xmlWincanMini = new XMLImportWincanLiteMiniCam(fullFilePath);
                FrmXMLImport frmXMLImport = new FrmXMLImport(xmlWincanMini);

                Int32 newIndex = 0;
                Int32 newOrder = 1;

                int count = 0;

                if (frmXMLImport.ShowDialog(this) == DialogResult.OK)
                {
                    bool useREMForUnknown = frmXMLImport.UseREMForUnknown;

                    try
                    {
                        // Same next-index lookup as the ScanProbe import: one row is used
                        // directly, several use the highest values among HeaderIndex > 0, and an
                        // empty table falls back to 0 and 1 through the catch.
                        try
                        {
                            if (DsMain.Tables["Headers"].Rows.Count == 1)
                            {
                                newIndex = (Int32)DsMain.Tables["Headers"].Rows[0]["HeaderIndex"];
                                newIndex++;
                                newOrder = (Int32)DsMain.Tables["Headers"].Rows[0]["HeaderOrder"];
                                newOrder++;
                            }
                            else
                            {
                                newIndex = (Int32)DsMain.Tables["Headers"].Select("HeaderIndex > 0", "HeaderIndex DESC")[0]["HeaderIndex"];
                                newIndex++;
                                newOrder = (Int32)DsMain.Tables["Headers"].Select("HeaderIndex > 0", "HeaderOrder DESC")[0]["HeaderOrder"];
                                newOrder++;
                            }
                        }
                        catch
                        {
                            newIndex = 0;
                            newOrder = 1;
                        }

                        // count is incremented before any skip, so LoadHeaderAtIndex sees each
                        // section's position in the file.
                        foreach (var section in xmlWincanMini.SurveyData.section)
                        {
                            count++;

                            if (!frmXMLImport.LoadHeaderAtIndex(count - 1))
                                continue;

                            // A null section, inspection or observation array, or an empty array,
                            // skips the section without raising an error.
                            if (section?.sectioninspection?.sectionobservation == null
                                || section.sectioninspection.sectionobservation.Length < 1) 
                                continue;

                            DataRow rowHeader = DsMain.Tables["Headers"].NewRow();
                            rowHeader["HeaderIndex"] = newIndex;
                            rowHeader["HeaderOrder"] = newOrder;
                            rowHeader["Place"] = section.PCDCityName?.Truncate(20) ?? string.Empty;
                            // Street, node, and most coded fields are element objects whose text
                            // sits in Value. Either level may be null, and a null leaves an empty
                            // string.
                            rowHeader["Road"] = section.PCDStartStreetName?.Value?.Truncate(20) ?? string.Empty;
                            rowHeader["StartRef"] = section.PCDStartNode?.Value?.Truncate(15) ?? string.Empty;
                            rowHeader["EndRef"] = section.PCDEndNode?.Value?.Truncate(15) ?? string.Empty;
                            var firstObs = section.sectioninspection.sectionobservation[0];
                            var lastObs = section.sectioninspection.sectionobservation[section.sectioninspection.sectionobservation.Length - 1];
                            // The first or last observation may itself be null, in which case its
                            // node type is stored as an empty string.
                            rowHeader["StartNodeType"] = firstObs?.podcode?.Truncate(6) ?? string.Empty;
                            rowHeader["EndNodeType"] = lastObs?.podcode?.Truncate(6) ?? string.Empty;

                            rowHeader["Flow"] = DataManager.GetDefinitionByReference(
                                section.sectioninspection?.PIDDirection?.Value?.Truncate(3), "Direction");

                            rowHeader["Weather"] = DataManager.GetDefinitionByReference(
                                section.sectioninspection?.PIDWeather?.Value?.Truncate(1), "Weather");

                            // When DefinitelyReturnDouble yields null, the stored Length is 1.0.
                            rowHeader["Length"] = Conversions.DefinitelyReturnDouble(section?.sectioninspection?.PIDLength, 0.0d, null, true, 1.0d) ?? 1.0d;
                            rowHeader["Shape"] = DataManager.GetDefinitionByReference(
                                section.PCDPipeShape?.Value?.Truncate(4), "Shape");

                            // Diameter is stored as DBNull when no number can be read, not as 0.
                            rowHeader["Diameter"] =
                                (object)Conversions.DefinitelyReturnDouble(section?.PCDPipeDimension1?.Value, 0.0d, null, true, null) ?? (object)DBNull.Value;
                            // The depth conversion runs twice, once to test HasValue and once to
                            // take the value. 1.5 is stored as 150, and an unreadable depth as
                            // DBNull.
                            rowHeader["Depth"] = Conversions.DefinitelyReturnDouble(section?.PCDStartDepth, 0.0d, null, true, null)
                                .HasValue ? (object)(Conversions.DefinitelyReturnDouble(section?.PCDStartDepth, 0.0d, null, true, null).Value * 100)
                                : DBNull.Value;
                            rowHeader["DepthAtFinish"] = Conversions.DefinitelyReturnDouble(section?.PCDEndDepth, 0.0d, null, true, null)
                                .HasValue ? (object)(Conversions.DefinitelyReturnDouble(section?.PCDEndDepth, 0.0d, null, true, null).Value * 100)
                                : DBNull.Value;
                            rowHeader["Material"] = DataManager.GetDefinitionByReference(
                                section.PCDPipeMaterial?.Value?.Truncate(4), "Material");

                            rowHeader["Use"] = DataManager.GetDefinitionByReference(
                                section.PCDUsage?.Value?.Truncate(2), "Use");

                            // A movie name that is only whitespace is treated as absent, and no
                            // Video value is set.
                            string movie = firstObs?.podmovie?.Value;
                            if (!string.IsNullOrWhiteSpace(movie))
                            {
                                string fullPathToImportFolder = Path.Combine(Path.GetDirectoryName(fullFilePath), movie);
                                if (File.Exists(fullPathToImportFolder))
                                {
                                    // Same naming as the ScanProbe import, built with string
                                    // interpolation: StartRef, EndRef and HHmmss, with invalid
                                    // characters and '@' replaced by '-', then the source
                                    // extension.
                                    string newMovieName = $"{rowHeader["StartRef"]} - {rowHeader["EndRef"]} {DateTime.Now:HHmmss}";
                                    foreach (Char invalidChar in Path.GetInvalidFileNameChars())
                                        newMovieName = newMovieName.Replace(invalidChar, '-');
                                    newMovieName = newMovieName.Replace("@", "-") + Path.GetExtension(movie);

                                    DataManager.AddVideo(ActivePrj, fullPathToImportFolder, newMovieName, out string linkedMovie);
                                    rowHeader["Video"] = linkedMovie;
                                }
                                else
                                {
                                    // When the file is missing, the name is kept as text, cut to
                                    // 200 characters.
                                    rowHeader["Video"] = movie.Truncate(200);
                                }
                            }

                            // Date and StartTime are stored as DBNull when
                            // DefinitelyReturnDateTime yields no value. The conversion is called
                            // twice, like the depths.
                            rowHeader["Date"] = Conversions.DefinitelyReturnDateTime(section?.sectioninspection?.PIDDate)
                                .HasValue ? (object)Conversions.DefinitelyReturnDateTime(section?.sectioninspection?.PIDDate)
                                    .GetValueOrDefault() : DBNull.Value;

                            rowHeader["StartTime"] = Conversions.DefinitelyReturnDateTime(section?.sectioninspection?.PIDTime)
                                .HasValue ? (object)Conversions.DefinitelyReturnDateTime(section?.sectioninspection?.PIDTime)
                                    .GetValueOrDefault() : DBNull.Value;

                            rowHeader["Purpose"] = DataManager.GetDefinitionByReference(
                                section.sectioninspection?.PIDPurpose?.Value?.Truncate(1), "Purpose");

                            rowHeader["VideoStart"] = 0;
                            rowHeader["VideoEnd"] = 0;

                            rowHeader["DrainType"] = DataManager.GetDefinitionByReference(
                                section.PCDType?.Value?.Truncate(1), "TypeOfDrain");

                            rowHeader["FlowControl"] = DataManager.GetDefinitionByReference(
                                section.PCDFlowControl?.Value?.Truncate(2), "FlowControl");

                            // Unlike the ScanProbe import, this variant sets neither Operator nor
                            // Client on the header.
                            rowHeader["Standard"] = "MSCC-ISH";
                            DsMain.Tables["Headers"].Rows.Add(rowHeader);

                            int countObservation = 0;

                            foreach (var observation in section.sectioninspection.sectionobservation)
                            {
                                DataRow rowObservation = DsMain.Tables["Observations"].NewRow();

                                rowObservation["ObservationIndex"] = countObservation;
                                rowObservation["HeaderIndex"] = newIndex;
                                // A null observation still produces a row, with empty code and
                                // remark.
                                String remark = observation?.PODRemarks ?? string.Empty;

                                String code = observation?.podcode ?? string.Empty;
                                bool joint = false;
                                String changesTo = String.Empty;

                                // An empty code from ProcessCode falls back to the raw podcode cut
                                // to 6 characters. changesTo is cut to 10 and comments to 400.
                                code = ProcessCode(code, String.Empty, ref remark, ref joint, ref changesTo);

                                if (!string.IsNullOrEmpty(code))
                                {
                                    rowObservation["Code"] = code.Truncate(6);
                                    if (!string.IsNullOrEmpty(changesTo))
                                    {
                                        rowObservation["ChagesTo"] = changesTo.Truncate(10);
                                    }
                                }
                                else
                                {
                                    rowObservation["Code"] = observation?.podcode?.Truncate(6) ?? string.Empty;
                                }

                                rowObservation["Joint"] = joint;
                                rowObservation["Comments"] = (remark ?? string.Empty).Truncate(400);

                                // When the REM option is on, an unrecognised code missing from the
                                // Codes table becomes REM. Its details, without the second
                                // dimension, are packed into Comments and cut to 400 characters.
                                if (useREMForUnknown && string.IsNullOrEmpty(code))
                                {
                                    var codeRow = DsObs.Tables["Codes"].Rows.Find(rowObservation["Code"].ToString());
                                    if (codeRow == null)
                                    {
                                        rowObservation["Code"] = "REM";
                                        rowObservation["Comments"] = ("Code:" + observation?.podcode + " ClockRefAtFrom:" + observation?.PODFromClock + " ClockRefTo:" + observation?.PODToClock + " Dimension1:" + observation?.PODQuantification1?.Value + " Remarks:" + observation?.PODRemarks).Truncate(400);
                                    }
                                }
                                else if (string.IsNullOrEmpty(code))
                                {
                                    rowObservation["Code"] = observation?.podcode?.Truncate(6) ?? string.Empty;
                                }
                                // A distance that cannot be read is stored as 0.0.
                                rowObservation["Posistion"] = Conversions.DefinitelyReturnDouble(observation?.poddistance, 0.0d, null, true, null) ?? 0.0d;

                                // Here the media position is text. Only its last seven characters
                                // are kept, so "00:01:23" becomes "0:01:23", and a null position
                                // is stored as an empty string.
                                string frameRef = (observation?.podmpegposition ?? string.Empty).ToString();
                                rowObservation["VideoRef"] = frameRef.Length > 7 ? frameRef.Substring(frameRef.Length - 7) : frameRef;

                                // GetValueOrDefault turns a null conversion result into 0 for both
                                // clock positions.
                                rowObservation["ClockFromAt"] = Conversions.DefinatleyReturnInt(observation?.PODFromClock, 0, 12).GetValueOrDefault();
                                rowObservation["ClockFromTo"] = Conversions.DefinatleyReturnInt(observation?.PODToClock, 0, 12).GetValueOrDefault();

                                string observationText = observation?.podtext ?? string.Empty;
                                // In this variant the percentage uses an upper limit of 100, where
                                // mm1 keeps 99000.
                                rowObservation["Percentage"] = observationText.Contains("%")
                                    ? Conversions.DefinatleyReturnInt(observation?.PODQuantification1?.Value, 0, 100).GetValueOrDefault() : 0;

                                rowObservation["mm1"] = Conversions.DefinatleyReturnInt(observation?.PODQuantification1?.Value, 0, 99000).GetValueOrDefault();
                                // mm2 is always 0 here, because only the first quantification is
                                // read.
                                rowObservation["mm2"] = 0;
                                rowObservation["Frame"] = 0;

                                countObservation++;

                                if (countObservation == section.sectioninspection.sectionobservation.Length)
                                {
                                    // The last row of the section again gets ObservationIndex
                                    // 9999, while its picture uses countObservation - 1.
                                    rowObservation["ObservationIndex"] = 9999;
                                }

                                var picture = observation?.PODPicture1;

                                DsMain.Tables["Observations"].Rows.Add(rowObservation);

                                UpdateMain(3, 1000);

                                // A blank or whitespace picture name skips the image. Frame stays
                                // 0 unless the file exists beside the XML and is stored.
                                if (!string.IsNullOrWhiteSpace(picture))
                                {
                                    string jpegPath = Path.Combine(Path.GetDirectoryName(fullFilePath), picture);
                                    if (File.Exists(jpegPath))
                                    {
                                        using (Image image = Image.FromFile(jpegPath))
                                        {
                                            DataManager.UpdateObsImage(ActivePrj, (Bitmap)image, countObservation - 1, newIndex);
                                        }
                                        rowObservation["Frame"] = 1;
                                    }
                                }
                            }

                            // The counters advance only after a section is fully imported, so the
                            // next imported section gets the next consecutive index and order.
                            UpdateEndPositions(newIndex, true);
                            newIndex++;
                            newOrder++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A throw ends the remaining sections, and rows added so far remain in the
                        // tables.
                        MessageBox.Show(ex.Message, "Import of data failed on header " + newIndex + "1 Observation 1");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "It was not possible to parse the XML");
            }

            try
            {
                // Same closing step as the ScanProbe import: a conditional list refresh, then
                // grade fixing, with failures reported as an invalid project.
                if (UpdateMain(3, 1000))
                {
                    RefreshHeaderList(false);
                }

                ProjectScanning scanningProject = new ProjectScanning(DsMain, DsObs);
                scanningProject.FixDrbGrades();
            }
            catch (Exception)
            {
                MessageBox.Show("The XML was imported but the project is not valid.", "Error refreshing project");
            }
        }


        /// <summary>
        /// Shows the asset XML dialog modally. FixDrbGrades then runs on the current data sets
        /// whatever the dialog's result.
        /// </summary>
        private void otherToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmCreateProjectFromAssetXML frmCreateProjectFromAssetXML = new FrmCreateProjectFromAssetXML();
            frmCreateProjectFromAssetXML.ShowDialog(this);
            ProjectScanning scanningProject = new ProjectScanning(DsMain, DsObs);
            scanningProject.FixDrbGrades();
        }

    }
}
