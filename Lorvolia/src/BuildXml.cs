/*
 * Exports a project as an XML file, optionally with images and videos, in one pass driven by Work.
 * Work loads the project data sets and runs validation, which may show a dialog. It then builds
 * the XML text through StandardXmlReport, asks the user for a folder, writes the file, copies
 * image frames and video files into subfolders, and opens the result in a viewer. All UI
 * interaction goes through InvokeIfNeeded so that Work can run off the UI thread. Progress text is
 * pushed to the optional IProgress and mirrored in Action, and the outcome is left in Complete,
 * Success and Error for the caller to read after Work returns.
 */
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using USDigital;

namespace Lorvolia
{
    public class BuildXml
    {
        private readonly Utils.ProjectDetails _prj;
        /// <summary>
        /// These flags are captured once. Six of them (stylesheet, schema, videos, images, paths
        /// without space, VVR first) go straight into StandardXmlReport; _useMSCC4 and
        /// _looseValidation choose the generator, and _includeImages, _includeVideos and
        /// _pathsWithoutSpace also drive the media copying.
        /// </summary>
        private readonly bool _includeStylesheet;
        private readonly bool _includeSchema;
        private readonly bool _includeVideos;
        private readonly bool _includeImages;
        private readonly bool _pathsWithoutSpace;
        private readonly bool _vvrAsFirstObservation;
        private readonly bool _useMSCC4;
        private readonly bool _looseValidation;
        /// <summary>
        /// May be null; ReportProgress then only updates Action.
        /// </summary>
        private readonly IProgress<string> _progress;

        /// <summary>
        /// Complete becomes true only when every step finished. A cancel leaves it false with
        /// Success still true, while an exception sets Success to false and puts the message in
        /// Error.
        /// </summary>
        public bool Complete { get; private set; }
        public string Action { get; private set; } = "";
        public string Error { get; private set; } = "";
        public bool Success { get; private set; } = true;

        public BuildXml(
            Utils.ProjectDetails prj,
            bool includeStylesheet,
            bool includeSchema,
            bool includeVideos,
            bool includeImages,
            bool pathsWithoutSpace,
            bool vvrAsFirstObservation,
            bool useMSCC4,
            bool looseValidation,
            IProgress<string> progress)
        {
            this._prj = prj;
            this._includeStylesheet = includeStylesheet;
            this._includeSchema = includeSchema;
            this._includeVideos = includeVideos;
            this._includeImages = includeImages;
            this._pathsWithoutSpace = pathsWithoutSpace;
            this._vvrAsFirstObservation = vvrAsFirstObservation;
            this._useMSCC4 = useMSCC4;
            this._looseValidation = looseValidation;
            this._progress = progress;
        }

        /// <summary>
        /// Runs the whole export synchronously, so the calling thread waits on each dialog. It
        /// returns early without touching Complete when the user aborts validation or cancels the
        /// folder choice. Any exception from any step ends the export and is logged, and the
        /// finally block reports its closing message on success, cancel and failure alike.
        /// </summary>
        public void Work(FrmBusy frmBusy)
        {
            try
            {
                // Step 1: Initialize and get data
                ReportProgress("Initializing XML export");
                var dsProject = new DataSet();
                var dsProj = new DataSet();
                // Both data sets are filled by reference. dsProject supplies the Headers and
                // Observations tables, and dsProj supplies the Site table used only for the file
                // name.
                DataManager.GetProjectData(ref dsProject, _prj);
                DataManager.GetProjectSpecifics(_prj, ref dsProj);

                // Step 2: Validate data
                ReportProgress("Validating data");
                if (!ValidateData(dsProject))
                {
                    // User cancelled during validation
                    return;
                }

                // Step 3: Generate XML
                ReportProgress("Generating XML");
                string xmlResult = GenerateXml(dsProject);

                // Step 4: Get save location
                ReportProgress("Selecting export location");
                string exportPath = SelectExportPath();
                if (string.IsNullOrEmpty(exportPath))
                {
                    // User cancelled export
                    return;
                }

                // Step 5: Export files
                ReportProgress("Exporting XML file");
                string xmlFilePath = ExportXmlFile(xmlResult, exportPath, dsProj, dsProject);

                // Media is copied after the XML file is written, so if a video copy throws, the
                // XML file stays in the folder while Success becomes false.
                if (_includeImages)
                {
                    ReportProgress("Exporting images");
                    ExportImages(dsProject, exportPath);
                }

                if (_includeVideos)
                {
                    ReportProgress("Exporting videos");
                    ExportVideos(exportPath);
                }

                // Step 6: Open viewer
                ReportProgress("Opening XML viewer");
                OpenXmlViewer(xmlFilePath);

                Complete = true;
                Success = true;
            }
            catch (Exception ex)
            {
                Error = $"An error occurred during XML export: {ex.Message}";
                LogError(Error);
                Success = false;
            }
            finally
            {
                ReportProgress("XML export complete");
            }
        }

        private void ReportProgress(string message)
        {
            // Action is set before reporting, so a poller reading Action sees the same step the
            // progress handler receives.
            Action = message;
            _progress?.Report(message);
        }

        /// <summary>
        /// Collects the HeaderIndex of every header with a positive HeaderOrder and a non-null
        /// StartRef, sorted by HeaderOrder, and passes them to the validation form. Returns true
        /// when nothing is flagged. Otherwise the form is shown modally and only an Abort result
        /// cancels the export, so closing it any other way continues.
        /// </summary>
        private bool ValidateData(DataSet dsProject)
        {
            var frmValidation = new FrmValidationResults(true);
            var headerIndexesList = new List<int>();

            foreach (DataRow drHdr in dsProject.Tables["Headers"]
                .Select("HeaderOrder > 0 AND StartRef is not NULL", "HeaderOrder"))
            {
                headerIndexesList.Add((int)drHdr["HeaderIndex"]);
            }

            if (!frmValidation.ValidateData(dsProject, headerIndexesList))
            {
                // Show validation form if there are issues
                frmValidation.StartPosition = FormStartPosition.CenterParent;
                DialogResult result = DialogResult.None;
                // Invoke blocks until the dialog closes, so result already holds the dialog's
                // answer when the next line reads it.
                InvokeIfNeeded(() => result = frmValidation.ShowDialog());
                return result != DialogResult.Abort;
            }

            return true;
        }

        private string GenerateXml(DataSet dsProject)
        {
            var xmlReport = new StandardXmlReport(_prj, dsProject,
                _includeStylesheet, _includeSchema, _includeVideos, _includeImages,
                _pathsWithoutSpace, _vvrAsFirstObservation);

            // The MSCC4 generator receives the loose-validation flag; the standard generator is
            // asked to include the XML header.
            return _useMSCC4
                ? xmlReport.YieldXmlMSCC4(_looseValidation)
                : xmlReport.YieldXml(includeXmlHeader: true);
        }

        /// <summary>
        /// Returns null unless the dialog ends with OK, which Work treats as a cancel. Browsing
        /// starts at the project location.
        /// </summary>
        private string SelectExportPath()
        {
            string selectedPath = null;

            // Need to invoke on UI thread if not already
            InvokeIfNeeded(() =>
            {
                using (var folderDialog = new FolderBrowserDialog
                {
                    ShowNewFolderButton = true,
                    SelectedPath = _prj.StrLocation,
                })
                {
                    if (Utils.FolderBrowserLauncher.ShowFolderBrowser(folderDialog) == DialogResult.OK)
                    {
                        selectedPath = folderDialog.SelectedPath;
                    }
                }
            });

            return selectedPath;
        }

        private string ExportXmlFile(string xmlString, string exportPath, DataSet dsProj, DataSet dsProject)
        {
            // Generate filename
            string fileName = GenerateFileName(dsProj, dsProject);
            string fullPath = Path.Combine(exportPath, fileName);

            // Export XML
            using (StreamWriter sw = File.CreateText(fullPath))
            {
                sw.Write(xmlString);
            }

            return fullPath;
        }

        /// <summary>
        /// Builds Location_City_ followed by the first header's date and ".xml", with spaces turned
        /// into underscores and empty parts skipped; Location "A B" with City "C" gives "A_B_C_"
        /// and then the date digits. A date that cannot be cast to DateTime becomes "unknown", and
        /// a null date adds nothing, so with no location, city or date the name is just ".xml".
        /// Reading Rows[0] requires at least one Site row and one Headers row.
        /// </summary>
        private string GenerateFileName(DataSet dsProj, DataSet dsProject)
        {
            var fileName = new StringBuilder();

            string location = dsProj.Tables["Site"].Rows[0]["Location"] as string ?? "";
            string city = dsProj.Tables["Site"].Rows[0]["City"] as string ?? "";

            if (!string.IsNullOrEmpty(location))
            {
                fileName.Append(location.Replace(" ", "_")).Append("_");
            }

            if (!string.IsNullOrEmpty(city))
            {
                fileName.Append(city.Replace(" ", "_")).Append("_");
            }

            if (dsProject.Tables["Headers"].Rows[0]["Date"] != DBNull.Value)
            {
                try
                {
                    var dtTemp = (DateTime)dsProject.Tables["Headers"].Rows[0]["Date"];
                    // The format gives a two-digit day, the month without a leading zero and a
                    // four-digit year, so day 5 of month 3 starts "053".
                    fileName.Append(dtTemp.ToString("ddMyyyy"));
                }
                catch
                {
                    fileName.Append("unknown");
                }
            }

            fileName.Append(".xml");
            return fileName.ToString();
        }

        /// <summary>
        /// Writes one JPEG for each observation whose Frame is non-null and non-zero, named
        /// HeaderIndex_ObservationIndex.jpg; header 3, observation 12 gives 3_12.jpg. A missing
        /// image or a failure is only logged, so one bad frame never stops the other frames or the
        /// export.
        /// </summary>
        private void ExportImages(DataSet dsProject, string exportPath)
        {
            string imagesPath = Path.Combine(exportPath, "images");
            if (!Directory.Exists(imagesPath))
            {
                Directory.CreateDirectory(imagesPath);
            }

            foreach (DataRow dr in dsProject.Tables["Observations"].Rows)
            {
                if (dr["Frame"] != DBNull.Value && (int)dr["Frame"] != 0)
                {
                    string frameName = $"{dr["HeaderIndex"]}_{dr["ObservationIndex"]}.jpg";
                    string imagePath = Path.Combine(imagesPath, frameName);

                    try
                    {
                        using (var img = DataManager.GetObsImage(_prj, (int)dr["ObservationIndex"], (int)dr["HeaderIndex"]))
                        {
                            if (img != null)
                            {
                                // The image is copied into a new Bitmap, which is saved only when
                                // its pixel format is defined.
                                using (var b = new System.Drawing.Bitmap(img))
                                {
                                    if (b.PixelFormat != System.Drawing.Imaging.PixelFormat.Undefined)
                                    {
                                        b.Save(imagePath, ImageFormat.Jpeg);
                                    }
                                    else
                                    {
                                        LogWarning($"Image format of {frameName} is undefined, skipping save.");
                                    }
                                }
                            }
                            else
                            {
                                LogWarning($"No image found for {frameName}, skipping save.");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWarning($"Failed to export image {frameName}: {ex.Message}");
                    }
                }
            }
        }


        /// <summary>
        /// Copies each video whose source file exists into a "video" subfolder, overwriting any
        /// file with the same name; missing sources are skipped silently. The name is the VideoID
        /// with spaces turned into underscores only when _pathsWithoutSpace is set, plus ".avi" if
        /// it has no extension, so "clip 1" becomes "clip_1.avi". Unlike image errors, a failed
        /// copy is not caught here and fails the export in Work.
        /// </summary>
        private void ExportVideos(string exportPath)
        {
            string videosPath = Path.Combine(exportPath, "video");
            Directory.CreateDirectory(videosPath);

            var dsVideos = new DataSet();
            DataManager.GetVideos(_prj, ref dsVideos);

            foreach (DataRow dr in dsVideos.Tables["Videos"].Rows)
            {
                string sourcePath = DataManager.GetVideo(_prj, (dr["VideoID"]).ToString());

                if (File.Exists(sourcePath))
                {
                    string fileName = dr["VideoID"].ToString().Replace(" ", _pathsWithoutSpace ? "_" : " ");

                    if (!Path.HasExtension(fileName))
                    {
                        fileName += ".avi";
                    }

                    string destPath = Path.Combine(videosPath, fileName);
                    File.Copy(sourcePath, destPath, true);
                }
            }
        }

        private void OpenXmlViewer(string xmlFilePath)
        {
            // The viewer is shown without waiting, so Work returns while the viewer stays open.
            InvokeIfNeeded(() =>
            {
                var frmXmlView = new FrmXmlView();
                frmXmlView.LoadFile(xmlFilePath);
                frmXmlView.Show();
            });
        }

        // Helper methods
        private void LogWarning(string message)
        {
            // Warnings and errors go only to console output.
            Console.WriteLine($"Warning: {message}");
        }

        private void LogError(string message)
        {
            Console.WriteLine($"Error: {message}");
        }

        private void InvokeIfNeeded(Action action)
        {
            // Dispatch to UI thread if we're not requested from there
            // If there is an open form, invoke onto the first one available.
            if (System.Windows.Forms.Application.OpenForms.Count > 0 && System.Windows.Forms.Application.OpenForms[0].InvokeRequired)
            {
                // Invoke runs the action on the first open form's thread and waits for it to
                // finish. With no open forms, or when already on that thread, the action runs
                // directly on the caller.
                System.Windows.Forms.Application.OpenForms[0].Invoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
