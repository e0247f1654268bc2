/*
 * Menu handlers on the main form: one exports the active project into a self-contained folder and
 * zip for a web viewer, one opens the project compression dialog, and one opens the "Albemarle
 * Terrace" sample project, registering it first if it is not listed. The export runs synchronously
 * on the UI thread in a fixed order. It writes ProjectData.xml and mscc5.xml, then the observation
 * images, then the videos as mp4, then data2.js, and finally zips the folder. data2.js refers to
 * images and videos by the same relative names the earlier steps use when writing them, so the
 * naming in those steps must stay in step.
 */
using System;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using FFMpegSharp;
using FFMpegSharp.FFMPEG;
using LorvoliaUtils;



namespace Lorvolia
{
    public partial class FrmMain : System.Windows.Forms.Form
    {
        #region event handlers

        /// <summary>
        /// Builds temp\LorvoliaAir\&lt;project&gt; with project XML, the mscc5 report, images, mp4
        /// videos and data2.js, then zips it beside the folder and opens the folder in Explorer.
        /// </summary>
        private void exportForAirToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The busy form stays up for the whole export; its TaskDescription is updated at each
            // stage and by the transcoding progress callback, and it is closed before Explorer
            // opens.
            FrmBusy frmb = new FrmBusy("Preparing Project For Air ...", "Recording and adding videos in web ready formats such as mp4 will vastly speed up this process as transcoding will not be required.",true,true);
            frmb.Show();
            // DoEvents lets the busy form paint before the long synchronous work below blocks the
            // UI thread's message loop.
            System.Windows.Forms.Application.DoEvents();

            string AirPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LorvoliaAir");
            string path = System.IO.Path.Combine(AirPath, ActiveProject.StrName);
            // An earlier export for the same project name is removed first, so stale files from a
            // previous run cannot end up in the new zip.
            if (System.IO.Directory.Exists(path))
            {
                try
                {
                    FileUtils.DeleteDirectory(path);
                }
                catch (Exception)
                {

                    // A failed delete aborts the export before anything is written; the busy form
                    // is closed here because this path returns early.
                    MessageBox.Show("It was not possible to make file system changes required to export the project.\nPlease ensure that you do not have a temp/LorvoliaAir folder open and try again.");
                    frmb.Close();
                    return;
                }
            }
            System.IO.Directory.CreateDirectory(path);
            try
            {
                //March 2024 read the project data and write in to a loacl Project.xml
                DataSet Dstemp = new DataSet();
                // Dstemp is filled by reference and is the source for both XML files, the image
                // list and the video list below.
                DataManager.GetProjectData(ref Dstemp, ActivePrj);
                frmb.TaskDescription = "Extracting Images";
                using (StreamWriter sw = File.CreateText(System.IO.Path.Combine(path, "ProjectData.xml")))
                {
                    // DataSet.GetXml writes the table data without the schema.
                    sw.Write(Dstemp.GetXml());
                    sw.Close();
                }
                //- - To access and send the full header and Observation data to other modules through StandardXMlReport Report, we created the StandardXmlReport object
                StandardXmlReport report2 = new StandardXmlReport(ActivePrj, Dstemp,true,true,true,true,true,false);               
                string xml = report2.YieldXml(true);
                using (var sw = new StreamWriter(System.IO.Path.Combine(path, "mscc5.xml")))
                {
                    sw.Write(xml.ToString());
                }
                if (!System.IO.Directory.Exists(System.IO.Path.Combine(path, "images")))
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.Combine(path, "images"));
                }
                // Images are extracted only for observations with a nonzero Frame; a null or
                // non-int Frame makes the cast throw, leaving frame at 0, so that row is skipped.
                foreach (System.Data.DataRow r in Dstemp.Tables["Observations"].Rows)
                {
                    int frame = 0;
                    try
                    {
                        frame = (int)r["Frame"];
                    }
                    catch { }
                    if (frame != 0)
                    {
                        // The name is HeaderIndex_ObservationIndex.jpg, e.g. header 2, observation
                        // 7 gives "2_7.jpg"; data2.js rebuilds the same name when it writes the
                        // image key.
                        string file = r["HeaderIndex"].ToString() + "_" + r["ObservationIndex"].ToString() + ".jpg";
                        Bitmap b = null;
                        try
                        {
                            // If retrieval throws, b stays null and the observation gets no image
                            // file, without any message.
                            b = DataManager.GetObsImage(ActiveProject, (int)r["ObservationIndex"], (int)r["HeaderIndex"]);
                        }
                        catch
                        {
                        }
                        if (b != null)
                        {


                            b.Save(System.IO.Path.Combine(System.IO.Path.Combine(path, "images"), file), ImageFormat.Jpeg);
                        }
                    }
                }
                frmb.TaskDescription = "Exporting Video";
                if (!System.IO.Directory.Exists(System.IO.Path.Combine(path, "video")))
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.Combine(path, "video"));
                }
                DataSet dstemp = new DataSet();
                // Every header row is checked here, including those with a blank StartRef that
                // data2.js later leaves out; a header whose video file is not found is skipped.
                foreach (System.Data.DataRow dr in Dstemp.Tables["Headers"].Rows)
                {
                    string videoPath = DataManager.GetVideo(ActiveProject, dr["Video"].ToString());
                    if (System.IO.File.Exists(videoPath))
                    {
                        // The output keeps the source base name but always ends in .mp4, e.g.
                        // "run1.avi" becomes video\run1.mp4; the video key in data2.js builds the
                        // same relative path.
                        string outPath = System.IO.Path.Combine(System.IO.Path.Combine(path, "video"), System.IO.Path.GetFileNameWithoutExtension(dr["Video"].ToString()) + ".mp4");
                        FFMpeg FF = new FFMpeg();
                        try
                        {
                            // The extension test ignores case; files already in mp4 are copied
                            // unchanged, and only other formats go through FFmpeg.
                            if (System.IO.Path.GetExtension(videoPath).ToLower() == ".mp4")
                            {
                                frmb.TaskDescription = "Copying " + dr["Video"].ToString();
                                System.IO.File.Copy(videoPath, outPath);
                            }
                            else
                            {
                                VideoInfo inf = new VideoInfo(videoPath);
                                // The progress callback shows the current file and percentage in
                                // the busy form while ToMp4 runs.
                                FF.OnProgress += new FFMpegSharp.FFMPEG.ConversionHandler(percentage =>
                                {
                                    frmb.TaskDescription = "Transcoding  " + dr["Video"].ToString() + " " + percentage.ToString() + "%";
                                });

                                // Transcodes with the UltraFast preset, keeping the original frame
                                // size and using low audio quality.
                                FF.ToMp4(inf, new System.IO.FileInfo(outPath), FFMpegSharp.FFMPEG.Enums.Speed.UltraFast, FFMpegSharp.FFMPEG.Enums.VideoSize.Original, FFMpegSharp.FFMPEG.Enums.AudioQuality.Low, false);
                            }

                        }
                        catch (Exception transcodeX)
                        {
                            // A failure is reported for this video only, and the loop goes on with
                            // the next header.
                            MessageBox.Show("Transcoding of the video " + dr["Video"].ToString() + " Failed.\nPlease ensure all videos in your project are valid video files.\n" + transcodeX.Message);
                        }
                    }
                }

                // sb gathers the column definitions and the headerData array, and obsData gathers
                // the observationData object; both go into data2.js in that order.
                StringBuilder sb = new StringBuilder();
                StringBuilder obsData = new StringBuilder("export const observationData = {");
                // The name values here must match the keys written for each header and each
                // observation below, e.g. "g12" and "severity".
                string scripttext = @"  export const headerColumns = [    
    {
      label: ""Start Node"",
      name: ""startnode""
    },
    {
      label: ""Direction"",
      name: ""direction""
    },
    {
      label: ""End Node"",
      name: ""endnode""
    },
    {
      label: ""Diameter"",
      name: ""diameter""
    },
    {
      label: ""Length"",
      name: ""length""
    },
    {
      label: ""Road"",
      name: ""road""
    },
    {
      label: ""Grades 1-2"",
      name: ""g12""
    },
    {
      label: ""Grade 3"",
      name: ""g3""
    },
    {
      label: ""Grade 4-5"",
      name: ""g45""
    },
    {
      label: ""DRB"",
      name: ""drb""
    }
   
];  

export const observationColumns = [
  {
    label: ""Position"",
    name: ""position""
  },
  {
    label: ""Ext"",
    name: ""ext""
  },
  {
    label: ""Code"",
    name: ""code""
  },
  {
    label: ""Observation"",
    name: ""observation""
  },
  {
    label: ""Severity"",
    name: ""severity""
  }
];";
                sb.Append(scripttext);
                sb.AppendLine("");
                sb.Append("export const headerData = [");
                // first controls the leading comma both in headerData and in observationData,
                // because both get an entry only for headers with a nonblank StartRef.
                bool first = true;
                // hn is the header's position in headerData and its key in observationData, so the
                // two line up by index; if the first header row is blank, the second row gets
                // index 0.
                int hn = 0;
                foreach (System.Data.DataRow dr in Dstemp.Tables["Headers"].Rows)
                {
                    if (dr["StartRef"].ToString() == "")
                    {
                        //Skip blank headers
                        continue;
                    }
                    else
                    {
                        if (first)
                        {
                            sb.Append("{");
                        }
                        else
                        {
                            sb.Append(",{");
                        }
                        // Grade counts come from DsMain's Observations for this HeaderIndex, with
                        // each code's Grade looked up in DsObs's Codes table.
                        int g12Count = 0;
                        int g3Count = 0;
                        int g45Count = 0;
                        int grade;
                        // Any exception, such as a code with no Codes row or a non-int Grade,
                        // stops counting for this header but keeps the counts reached so far.
                        try
                        {
                            foreach (System.Data.DataRow obs in DsMain.Tables["Observations"].Select("HeaderIndex =" + dr["HeaderIndex"].ToString()))
                            {
                                grade = (int)DsObs.Tables["Codes"].Rows.Find(obs["Code"].ToString())["Grade"];
                                // Grades 1–2 go to g12, 3 to g3, and 4–5 to g45; a grade of 0, a
                                // negative grade or one above 5 is not counted.
                                if (grade > 0 && grade < 3)
                                {
                                    g12Count++;
                                }
                                else if (grade > 2 && grade < 4)
                                {
                                    g3Count++;
                                }
                                else if (grade == 5 || grade == 4)
                                {
                                    g45Count++;
                                }
                            }
                        }
                        catch
                        {

                        }
                        string drb;
                        // A null DrbGrade becomes an empty string.
                        drb = dr["DrbGrade"].ToString();
                        
                        // JavaScriptStringEncode with true escapes the value and wraps it in
                        // double quotes, so text containing quotes or line breaks still forms a
                        // valid string literal.
                        sb.AppendLine("startnode: " + System.Web.HttpUtility.JavaScriptStringEncode(dr["StartRef"].ToString(), true) + ",");
                        sb.AppendLine("direction: " + System.Web.HttpUtility.JavaScriptStringEncode(dr["Flow"].ToString(), true) + ",");
                        sb.AppendLine("endnode: " + System.Web.HttpUtility.JavaScriptStringEncode(dr["EndRef"].ToString(), true) + ",");
                        sb.AppendLine("diameter: " + System.Web.HttpUtility.JavaScriptStringEncode(dr["Diameter"].ToString(), true) + ",");
                        sb.AppendLine("length: " + System.Web.HttpUtility.JavaScriptStringEncode(dr["Length"].ToString(), true) + ",");
                        sb.AppendLine("road: " + System.Web.HttpUtility.JavaScriptStringEncode(dr["Road"].ToString(), true) + ",");
                        sb.AppendLine("g12: " + g12Count.ToString() + ",");
                        sb.AppendLine("g3: " + g3Count.ToString() + ",");
                        sb.AppendLine("g45: " + g45Count.ToString() + ",");
                        sb.AppendLine("drb: " + System.Web.HttpUtility.JavaScriptStringEncode(drb, true));
                        // The video key is added only when the source video file exists, the same
                        // test the video export step uses; the path is relative to the export
                        // folder.
                        if (System.IO.File.Exists(DataManager.GetVideo(ActiveProject, dr["Video"].ToString())))
                        {
                            string outPath = System.IO.Path.Combine("video", System.IO.Path.GetFileNameWithoutExtension(dr["Video"].ToString()) + ".mp4");
                            sb.Append(",");                            
                            sb.AppendLine("video: " + System.Web.HttpUtility.JavaScriptStringEncode(outPath, true) + ",");
                        }

                        sb.Append("}");
                        // firstObservation controls the comma between observation objects within
                        // this header's array.
                        bool firstObservation = true;
                        if (first)
                        {
                            first = false;
                            obsData.AppendLine(hn.ToString() + " : [");
                        }
                        else
                        {
                            obsData.AppendLine("," + hn.ToString() + " : [");
                        }
                        // Observations are sorted by Posistion, then ObservationIndex; a header
                        // with no observations gets an empty array.
                        foreach (System.Data.DataRow r1 in DsMain.Tables["Observations"].Select("HeaderIndex = " + dr["HeaderIndex"].ToString(), "Posistion ASC,ObservationIndex"))
                        {
                            if (firstObservation)
                            {
                                firstObservation = false;
                                obsData.AppendLine("{");
                            }
                            else
                            {
                                obsData.AppendLine(",{");
                            }
                            // The cast needs Posistion to hold a double; the format pads to two
                            // digits on each side of the point, e.g. 3.5 becomes "03.50".
                            obsData.AppendLine("position:" + System.Web.HttpUtility.JavaScriptStringEncode(string.Format("{0:00.00}", (double)r1["Posistion"]), true) + ",");
                            obsData.AppendLine("ext: " + System.Web.HttpUtility.JavaScriptStringEncode(r1["CodeExtension"].ToString(), true) + ",");
                            // FullCode and GenerateObservation both take the observation row
                            // together with its matching Codes row.
                            obsData.AppendLine("code: " + System.Web.HttpUtility.JavaScriptStringEncode(ObservationCode.FullCode(r1, DsObs.Tables["Codes"].Rows.Find(r1["Code"].ToString())), true) + ",");
                            string obstext = ObservationCode.GenerateObservation(r1, DsObs.Tables["Codes"].Rows.Find(r1["Code"].ToString()), true);
                            obstext = System.Web.HttpUtility.JavaScriptStringEncode(obstext, true);
                            obsData.AppendLine("observation: " + obstext + ",");
                            // -3 marks "frame unknown": if the key lookup or the parse fails it
                            // stays at -3, and no image key is written.
                            int frame = -3;
                            object[] okey = null;
                            try
                            {
                                // The key values are given as ObservationIndex then HeaderIndex,
                                // the order Rows.Find needs for the Observations primary key.
                                okey = new object[] { System.Convert.ToInt32(r1["ObservationIndex"].ToString()), System.Convert.ToInt32(dr["HeaderIndex"]) };
                                frame = System.Convert.ToInt32(DsMain.Tables["Observations"].Rows.Find(okey)["Frame"].ToString());
                            }
                            catch
                            {
                            }
                            // A frame of 0 is excluded here, as in the image extraction loop; the
                            // path uses the same HeaderIndex_ObservationIndex.jpg name written
                            // there.
                            if (frame > -3 && frame != 0)
                            {
                                string file = "images/" + dr["HeaderIndex"].ToString() + "_" + r1["ObservationIndex"].ToString() + ".jpg";
                                obsData.AppendLine("image: " + System.Web.HttpUtility.JavaScriptStringEncode(file, true) + ",");
                            }
                            // Severity is the code's grade; if the code has no Codes row, an empty
                            // string is written instead.
                            try
                            {
                                obsData.AppendLine("severity:" + DsObs.Tables["Codes"].Rows.Find(r1["Code"].ToString())["Grade"].ToString() + ",");
                            }
                            catch
                            {
                                obsData.AppendLine("severity: \"\"");
                            }

                            obsData.AppendLine("}");
                        }
                        obsData.AppendLine("]");
                        hn++;
                    }
                }

                sb.Append("];");
                obsData.AppendLine("};");
                using (var sw = new StreamWriter(System.IO.Path.Combine(path, "data2.js")))
                {
                    sw.WriteLine(sb.ToString());
                    sw.WriteLine(obsData.ToString());
                }
                // The zip goes in the LorvoliaAir folder beside the export folder, named after the
                // project.
                string zipPath = System.IO.Path.Combine(AirPath, ActiveProject.StrName + ".zip");
                // ZipFile.CreateFromDirectory throws if the destination already exists, so an
                // earlier zip is deleted first.
                if (System.IO.File.Exists(zipPath))
                {
                    System.IO.File.Delete(zipPath);
                }
                ZipFile.CreateFromDirectory(path, zipPath);
            }
            catch (System.Exception ex)
            {
                // Any other failure is reported once and the remaining steps are skipped; the busy
                // form still closes and Explorer still opens afterwards.
                MessageBox.Show("An error was reported : " + ex.Message);
            }
            // The busy form is closed after both success and failure, and Explorer is then opened
            // on the export folder with doubled backslashes collapsed.
            frmb.Close();
            //Opening the datafolder after the gerenteprojectairscript
            System.Diagnostics.Process.Start(System.Environment.GetEnvironmentVariable("windir") + "\\explorer.exe", path.Replace("\\\\","\\"));
            
        }

        private void compressProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The compression dialog needs a loaded project, so the handler warns the user and
            // returns without one.
            if (!ProjectIsLoaded)
            {
                MessageBox.Show("No active project. Please open a project first.", "No Project", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            // The dialog is modal and is disposed by the using block once it closes.
            using (var compressForm = new FrmCompressProject(ActivePrj))
            {
                compressForm.ShowDialog();
            }
        }
        #endregion


        /// <summary>
        /// Opens the "Albemarle Terrace" sample project; if it is not in the project list, it is
        /// created and registered before being opened.
        /// </summary>
        private async void albemarleTerraceToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // GetProjectCount fills Projects by reference with ProjectDetails entries, which are
            // matched by exact name.
            ArrayList Projects = new ArrayList();
            DataManager.GetProjectCount(ref Projects);
            Utils.ProjectDetails ActiveP = new Utils.ProjectDetails();
            // "[Not Found]" is the sentinel name the code checks after the loop to tell whether a
            // match was found.
            ActiveP.StrName = "[Not Found]";
            foreach (Utils.ProjectDetails prj in Projects)
            {
                if (prj.StrName == "Albemarle Terrace")
                {
                    // A listed sample with no location is pointed at
                    // CommonApplicationData\Lorvolia 550\<name>. The config is moved only when
                    // that folder already holds the project.
                    if (prj.StrLocation == "")
                    {
                        Utils.ProjectDetails ModPrj = new Utils.ProjectDetails();
                        ModPrj.StrName = prj.StrName;
                        string comAppPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvolia 550");
                        ModPrj.StrLocation = System.IO.Path.Combine(comAppPath, prj.StrName);
                        if (ProjectExists(ModPrj.StrLocation))
                        {
                            //The Project exists so we should update the configuration files
                            DataManager.MoveProject(ModPrj);
                        }
                        ActiveP = ModPrj;
                        break;
                    }
                    // A listed project that already has a location is used as it is.
                    ActiveP = prj;
                    break;
                }

            }
            if (ActiveP.StrName != "[Not Found]")
            {
                // Awaiting InitNewProject lets the UI keep handling messages while the project
                // loads.
                await InitNewProject(ActiveP);
            }
            else
            {
                //Create the new/ Default project
                ActiveP.StrName = "Albemarle Terrace";
                // The new project goes under the same CommonApplicationData\Lorvolia 550 folder
                // used for relocated samples, and is registered with AddProject before being
                // opened.
                string comAppPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvolia 550");
                ActiveP.StrLocation = System.IO.Path.Combine(comAppPath, ActiveP.StrName);
                DataManager.AddProject(ActiveP);
                await InitNewProject(ActiveP);
            }
        }
    }
}
