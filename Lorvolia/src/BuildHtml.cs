/*
 * Exports a project as a folder of static HTML pages built from template files, with the project's
 * videos and observation images copied alongside. Work runs the steps in a fixed order: Init fixes
 * the output folder, copies static template files and loads the page templates into fields;
 * GatherData fills DataSets through DataManager; movies and images are then written to disk, and
 * the front, observation-detail, observation and header pages are built by replacing placeholder
 * comments in the templates. Later steps test for files that earlier steps wrote, such as images
 * and siteMap.jpg, so the order matters. Progress goes out through the Action setter, and any
 * failure ends in Success, Error and Complete.
 */
using System;
using System.IO;
using System.Windows.Forms;

using System.Data;
using System.Drawing;
using System.Text;
using LorvoliaUtils;

namespace Lorvolia
{
    class BuildHtml
    {
        /// <summary>
        /// Optional progress sink; it may be null, which is why the Action setter uses a
        /// null-conditional call.
        /// </summary>
        private readonly IProgress<string> _progress;
        /// <summary>
        /// The {0} placeholder receives the contractor's web address in GenerateWebLink, and the
        /// result replaces the menu-items marker in the navigation template.
        /// </summary>
        private const string WebLinkHtmlTemplate = @"<img src='images/menudivider.jpg' width='150' height='6' border='0' alt=''><BR>&nbsp; <a href='{0}' target='_blank'>Web</a><BR>";
        
        private string _action;
        /// <summary>
        /// Chooses the folder naming scheme in EnsureDestinationDirectoryExists and whether the
        /// autorun files are copied.
        /// </summary>
        private readonly bool _bForDisk;
        private readonly Utils.ProjectDetails _prj;
        /// <summary>
        /// Raw template texts filled by LoadTemplates. Each page build copies the reference into a
        /// local and calls Replace on that local, so the field keeps its placeholders for the next
        /// page.
        /// </summary>
        private string _tFront;
        private string _tHead;
        private string _tNavigation;
        private string _tObs;
        private string _tObsDetails;

        /// <summary>
        /// Setting this also pushes the text to the progress sink, so every step label reaches the
        /// caller as it is assigned.
        /// </summary>
        public string Action
        {
            get => _action;
            set
            {
                _action = value;
                _progress?.Report(_action);
            }
        }

        /// <summary>
        /// Holds the parent folder passed to the constructor until Init runs, then the project's
        /// "html" subfolder that every later file path is combined with.
        /// </summary>
        public string Destination { get; private set; }

        /// <summary>
        /// Set to true when Work returns, whether or not it succeeded, so callers must also read
        /// Success.
        /// </summary>
        public bool Complete { get; private set; } = false;

        /// <summary>
        /// Coarse step number: 1 while loading templates, 2 while gathering data, 3 for movies and
        /// 4 for images. The later page-building steps leave it at 4.
        /// </summary>
        public int Val { get; private set; }

        /// <summary>
        /// Written only by HandleError, together with Success.
        /// </summary>
        public string Error { get; private set; } = "";

        public bool Success { get; private set; } = true;

        /// <summary>
        /// Only stores its arguments; no disk or data access happens until Work is called.
        /// </summary>
        public BuildHtml(string destination, Utils.ProjectDetails prj, bool bForDisk, IProgress<string> progress)
        {
            Destination = destination;
            _prj = prj;
            _bForDisk = bForDisk;
            _progress = progress;
        }
        
        /// <summary>
        /// Any exception thrown by a step skips all the steps after it and is recorded by
        /// HandleError. Errors that WriteTextFile catches also set Success to false, but building
        /// continues.
        /// </summary>
        public void Work()
        {
            try
            {
                // Must run first, because it rewrites Destination and loads the templates that
                // every page builder reads.
                InitializeWork();
                
                var (dsObs, dsMain, dsVids, _, dsProj, alContractors) = GatherData();
                
                // Files are extracted before any page is built, because the detail and observation
                // pages decide their image tags and "Provided" cells by checking whether the image
                // file exists on disk.
                ExtractMovies(dsVids);
                ExtractImages(dsMain);
                
                // The front page must come before the header page, because it writes siteMap.jpg
                // and the header page links to it only if that file exists.
                BuildFrontPage(alContractors);
                BuildObsDetailsPages(dsMain, dsObs);
                BuildObservationPages(dsMain, dsObs);
                BuildHeaderPage(dsMain, dsObs);
            }
            catch (Exception e)
            {
                // The message becomes "Process Failed: ..." followed by the inner message; for an
                // Init failure this reads "Process Failed: Init failed : ...".
                HandleError("Process Failed", e);
            }
            
            Complete = true;
        }

        /// <summary>
        /// Sets Val and Action around Init, so progress shows "Loading Templates" while the folders
        /// and templates are prepared.
        /// </summary>
        private void InitializeWork()
        {
            Val = 1;
            Action = "Loading Templates";
            Init();
            Val = 2;
            Action = "Gathering Data";
        }

        /// <summary>
        /// Each DataManager call fills the DataSet or list passed to it by ref. The tuple returns
        /// them in the declared order, and GetProjectData fills two separate DataSets.
        /// </summary>
        private (DataSet, DataSet, DataSet, DataSet, DataSet, System.Collections.ArrayList) GatherData()
        {
            DataSet dsObs = new DataSet();
            DataSet dsMain = new DataSet();
            DataSet dsVids = new DataSet();
            DataSet dsText = new DataSet();
            DataSet dsProj = new DataSet();
            System.Collections.ArrayList alContractors = new System.Collections.ArrayList();
            
            DataManager.GetObservationSpecifics(ref dsObs);
            DataManager.GetProjectData(ref dsText, _prj);
            DataManager.GetVideos(_prj, ref dsVids);
            DataManager.GetProjectData(ref dsMain, _prj);
            DataManager.GetProjectSpecifics(_prj, ref dsProj);
            DataManager.GetContractorCount(ref alContractors);
            
            return (dsObs, dsMain, dsVids, dsText, dsProj, alContractors);
        }

        /// <summary>
        /// Copies only videos whose Refs value is a boxed int greater than zero. For DBNull or any
        /// other type, "as int?" gives null and the comparison is false, so the row is skipped.
        /// </summary>
        private void ExtractMovies(DataSet dsVids)
        {
            Val = 3;
            Action = "Extracting Movies";
            
            foreach (DataRow drow in dsVids.Tables["Videos"].Rows)
            {
                if (drow["Refs"] as int? > 0)
                {
                    string vid = drow["VideoID"].ToString();
                    Action = "Extracting Movies : " + vid;
                    
                    string tmpVid = DataManager.GetVideo(_prj, vid);
                    // The file is named "<VideoID>.avi" in the html folder, which matches the
                    // links built in AppendHeaderTableCells. Copy overwrites an existing file.
                    string vidFilename = Path.Combine(Destination, vid + ".avi");
                    
                    if (File.Exists(tmpVid))
                    {
                        File.Copy(tmpVid, vidFilename, true);
                    }
                    else
                    {
                        LogWarning($"Video file not found for {vid}");
                    }
                }
            }
        }

        /// <summary>
        /// Handles rows whose Frame parses as a non-zero integer; for example, header 3 and
        /// observation 7 become images/3_7.jpg. A failure on one row is logged and the loop moves
        /// on, without changing Success.
        /// </summary>
        private void ExtractImages(DataSet dsMain)
        {
            Val = 4;
            Action = "Extracting Images";
            
            foreach (DataRow drow in dsMain.Tables["Observations"].Rows)
            {
                if (int.TryParse(drow["Frame"].ToString(), out int frame) && frame != 0)
                {
                    string image = $"{drow["HeaderIndex"]}_{drow["ObservationIndex"]}.jpg";
                    Action = "Extracting Images : " + image;
                    
                    try
                    {
                        int observationIndex = Convert.ToInt32(drow["ObservationIndex"]);
                        int headerIndex = Convert.ToInt32(drow["HeaderIndex"]);
                        
                        // The using block disposes the returned bitmap after it is saved, and a
                        // null result is allowed by the using statement.
                        using (var img = DataManager.GetObsImage(_prj, observationIndex, headerIndex))
                        {
                            if (img != null)
                            {
                                string fullPath = Path.Combine(Destination, "images", image);
                                SaveImageSafely(img, fullPath);
                            }
                            else
                            {
                                LogWarning($"No image found for Observation {observationIndex}, Header {headerIndex}");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogError("Error processing image for frame " + image + ": " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// If no active contractor is found, it throws, and the catch in Work skips every remaining
        /// page. top.htm is always written. left.htm is rewritten only when the contractor has a
        /// web address; otherwise the copy from CopyStaticFiles stays.
        /// </summary>
        private void BuildFrontPage(System.Collections.ArrayList alContractors)
        {
            Action = "Generating Front Page";
            string tFront = _tFront;
            
            var cont = ReportUtil.GetActiveContractor(_prj);
            if (cont == null)
            {
                throw new Exception("The contractor associated with this project could not be loaded, please check your contractor settings!");
            }
            
            string contImgString = GenerateContractorImage(cont);
            string imgString = GenerateSiteImage();
            
            tFront = tFront.Replace("<!--&&Contractor&&-->", contImgString)
                          .Replace("<!--&&Map&&-->", imgString);
                          
            WriteTextFile(tFront, Path.Combine(Destination, "top.htm"));
            
            if (!string.IsNullOrEmpty(cont.Web))
            {
                GenerateWebLink(cont.Web);
            }
        }

        /// <summary>
        /// Returns the HTML for the contractor marker: an img tag when contractor.png exists after
        /// the save attempt, otherwise the contractor's name. Because existence is what is tested,
        /// a contractor.png already at that path also yields the tag. A save error falls back to
        /// the name.
        /// </summary>
        private string GenerateContractorImage(Utils.Contractor cont)
        {
            try
            {
                string outputPath = Path.Combine(Destination, "contractor.png");
                
                // Ensure destination directory exists
                if (!Directory.Exists(Destination))
                {
                    Directory.CreateDirectory(Destination);
                }
                
                if (cont.BmpLogo != null)
                {
                    // The logo is saved from a new Bitmap built from it, inside a using block, so
                    // the contractor's own BmpLogo is left undisposed.
                    using (System.Drawing.Bitmap bm = new Bitmap(cont.BmpLogo))
                    {
                        bm.Save(outputPath, System.Drawing.Imaging.ImageFormat.Png);
                    }
                }
                
                return File.Exists(outputPath)
                    ? "<img src=\"contractor.png\" align=\"middle\" style=\"max-height:120px; max-width:500px;\">"
                    : cont.StrName;
            }
            catch (Exception ex)
            {
                LogError($"GenerateContractorImage: Error saving contractor image - {ex.Message}");
                return cont.StrName;
            }
        }

        /// <summary>
        /// Prefers image/updatedplan.bmp in the project folder, which loads the plan with false,
        /// and falls back to image/plan.bmp with true. If neither exists it returns an empty
        /// string, so the map marker is simply removed.
        /// </summary>
        private string GenerateSiteImage()
        {
            string imagePath = Path.Combine(Destination, "siteMap.jpg");
            Bitmap img = null;
            
            string sitePlan = Path.Combine(_prj.StrLocation, "image", "updatedplan.bmp");
            string oldSitePlan = Path.Combine(_prj.StrLocation, "image", "plan.bmp");
            
            if (File.Exists(sitePlan))
            {
                img = DataManager.GetProjectPlan(_prj, false);
            }
            else if (File.Exists(oldSitePlan))
            {
                img = DataManager.GetProjectPlan(_prj, true);
            }
            
            if (img != null)
            {
                // Saved as siteMap.jpg, which BuildHeaderPage later looks for to decide whether to
                // show its site-map link.
                img.Save(imagePath, System.Drawing.Imaging.ImageFormat.Jpeg);
                img.Dispose();
                return "<img src=\"siteMap.jpg\" width=\"800\" height=\"600\" align=\"middle\">";
            }
            
            return string.Empty;
        }

        private void GenerateWebLink(string webUrl)
        {
            string tNavigation = _tNavigation;
            
            if (!webUrl.Contains("http"))
            {
                webUrl = "http://" + webUrl;
            }
            
            string webHtml = string.Format(WebLinkHtmlTemplate, webUrl);
            tNavigation = tNavigation.Replace("<!--&&MenuItems&&-->", webHtml);
            WriteTextFile(tNavigation, Path.Combine(Destination, "left.htm"));
        }

        /// <summary>
        /// Writes one "&lt;HeaderIndex&gt;_&lt;ObservationIndex&gt;.htm" page for every observation
        /// row, with no index filter, so each row link in GenerateObservationTable has a target.
        /// Rows.Find needs a primary key on the Codes table.
        /// </summary>
        private void BuildObsDetailsPages(DataSet dsMain, DataSet dsObs)
        {
            Action = "Compiling Detail Pages";
            foreach (DataRow drow in dsMain.Tables["Observations"].Rows)
            {
                string image_name = $"{drow["HeaderIndex"]}_{drow["ObservationIndex"]}";
                Action = "Compiling Detail Pages : " + image_name;
                
                string tObsDetails = _tObsDetails;
                string observation = ObservationCode.GenerateObservation(drow, dsObs.Tables["Codes"].Rows.Find(drow["Code"]), true);
                string specifics = drow["Specifics"].ToString();
                string comments = drow["Comments"].ToString();
                
                // Takes the image only if ExtractImages actually wrote it. Otherwise the image
                // marker is replaced with nothing.
                string imgHtml = File.Exists(Path.Combine(Destination, "images", image_name + ".jpg"))
                    ? $"<img height=\"240\" src=\"images/{image_name}.jpg\">"
                    : string.Empty;
                
                tObsDetails = tObsDetails.Replace("<!--&&Comments&&-->", comments)
                                        .Replace("<!--&&specifics&&-->", specifics)
                                        .Replace("<!--&&imgTag&&-->", imgHtml)
                                        .Replace("<!--&&observation&&-->", observation);
                                        
                WriteTextFile(tObsDetails, Path.Combine(Destination, image_name + ".htm"));
            }
        }

        /// <summary>
        /// Builds one "&lt;HeaderIndex&gt;_obs.htm" page per header with HeaderIndex above -2 and a
        /// StartRef; for example, header 4 gives 4_obs.htm. The header table selects HeaderIndex
        /// above -1, so a header with index -1 gets a page but no row linking to it.
        /// </summary>
        private void BuildObservationPages(DataSet dsMain, DataSet dsObs)
        {
            Action = "Compiling Observation Pages";
            foreach (DataRow drchild in dsMain.Tables["Headers"].Select("HeaderIndex > -2 AND StartRef IS NOT NULL", "HeaderOrder, HeaderIndex"))
            {
                string html_name = $"{drchild["HeaderIndex"]}_obs";
                Action = "Compiling Observation Pages : " + html_name;
                
                string tObs = _tObs;
                string headerDescriptor = $"{drchild["StartRef"]} - {drchild["EndRef"]} : {drchild["Road"]}";
                string obsItems = GenerateObservationTable(dsMain, dsObs, drchild);
                
                tObs = tObs.Replace("<!--&&HeaderDesc&&-->", headerDescriptor)
                          .Replace("<!--&&ObsTableItems&&-->", obsItems);
                          
                WriteTextFile(tObs, Path.Combine(Destination, html_name + ".htm"));
            }
        }

        /// <summary>
        /// Builds the table rows for one header from observations with ObservationIndex above -1,
        /// sorted by the "posistion" column and then by index. The header index is put straight
        /// into the Select filter text. Clicking a row calls the page script ClickFire with that
        /// observation's detail page.
        /// </summary>
        private string GenerateObservationTable(DataSet dsMain, DataSet dsObs, DataRow headerRow)
        {
            StringBuilder obsTableBuilder = new StringBuilder();
            
            DataRow[] drArray = dsMain.Tables["Observations"]
                .Select($"ObservationIndex > -1 AND HeaderIndex = {headerRow["HeaderIndex"]}", "posistion,ObservationIndex");
                
            foreach (DataRow drow in drArray)
            {
                // Filter out certain codes
                if (ShouldSkipObservation(drow))
                    continue;
                
                string obsLink = $"{drow["HeaderIndex"]}_{drow["ObservationIndex"]}.htm";
                string image = $"{drow["HeaderIndex"]}_{drow["ObservationIndex"]}";
                
                obsTableBuilder.Append($"<tr id=\"{drow["ObservationIndex"]}\" ")
                             .Append("onmouseover=\"this.bgColor='#F0F0FF';\" onmouseout=\"this.bgColor='#FFFFFF';\" bgcolor=\"#ffffff\" ")
                             .Append("onClick=\"ClickFire('" + obsLink + "',this);\">");
                
                AppendTableCells(obsTableBuilder, drow, dsObs, image);
                
                obsTableBuilder.Append("</tr>");
            }
            
            return obsTableBuilder.ToString();
        }
        
        /// <summary>
        /// Hides an observation when CodeExtension starts with 'C'. DBNull and empty extensions are
        /// kept.
        /// </summary>
        private bool ShouldSkipObservation(DataRow drow)
        {
            if (drow["CodeExtension"] != DBNull.Value)
            {
                string extension = (string)drow["CodeExtension"];
                return extension.Length > 0 && extension[0] == 'C';
            }
            return false;
        }
        
        /// <summary>
        /// Appends six cells in order: index, position, code, ReportAs, grade and image status. If
        /// a code has no row in Codes, Find returns null and the indexer throws, which ends Work
        /// through its catch.
        /// </summary>
        private void AppendTableCells(StringBuilder tableBuilder, DataRow drow, DataSet dsObs, string imagename)
        {
            // Observation index
            tableBuilder.Append($"<td>{drow["ObservationIndex"]}</td>");
            
            // Position with end position if continuous
            tableBuilder.Append($"<td>{drow["Posistion"]}m ");
            // A DBNull flag counts as not continuous, so only the start position is shown; a
            // continuous row reads, for example, "12m - 15m".
            if (drow["IsContinous"] != DBNull.Value && Convert.ToBoolean(drow["IsContinous"]) == true)
            {
                tableBuilder.Append($" - {drow["DefectEnd"]}m ");
            }
            tableBuilder.Append("</td>");
            
            // Code and reporting information
            tableBuilder.Append($"<td>{drow["Code"]}</td>");
            var codeRow = dsObs.Tables["Codes"].Rows.Find(drow["Code"].ToString());
            tableBuilder.Append($"<td>{codeRow["ReportAs"]}</td>");
            tableBuilder.Append($"<td>{codeRow["Grade"]}</td>");
            
            // Image status with error handling
            string imagePath = Path.Combine(Destination, "images", imagename + ".jpg");
            // Reads the disk rather than the data, so the result reflects what ExtractImages
            // managed to write. Each miss is logged as a warning.
            string imgStatus = File.Exists(imagePath) ? "Provided" : "None";
            
            if (imgStatus == "None")
            {
                LogWarning($"Image not found: {imagePath}");
            }
            
            tableBuilder.Append($"<td>{imgStatus}</td>");
        }

        /// <summary>
        /// Fills head.htm with the localised current date, the header summary table and a site-map
        /// link shown only when siteMap.jpg was written.
        /// </summary>
        private void BuildHeaderPage(DataSet dsMain, DataSet dsObs)
        {
            Action = "Compiling Header Page";
            string tHead = _tHead;
            string dateString = Localise.LocaliseDate(DateTime.Now);
            
            string headTableItems = GenerateHeaderTable(dsMain, dsObs);
            string siteImageTag = File.Exists(Path.Combine(Destination, "siteMap.jpg"))
                ? "<a href=\"siteMap.jpg\" target=\"_blank\">Site Map</a>"
                : string.Empty;
            
            tHead = tHead.Replace("<!--&&ReportDate&&-->", dateString)
                         .Replace("<!--&&table&&-->", headTableItems)
                         .Replace("<!--&&SiteImage&&-->", siteImageTag);
                         
            WriteTextFile(tHead, Path.Combine(Destination, "head.htm"));
        }

        /// <summary>
        /// One clickable row per header with HeaderIndex above -1 and a StartRef, in the same order
        /// as the observation pages. Each row opens "&lt;HeaderIndex&gt;_obs.htm".
        /// </summary>
        private string GenerateHeaderTable(DataSet dsMain, DataSet dsObs)
        {
            StringBuilder headTableBuilder = new StringBuilder();
            DataRow[] drHeads = dsMain.Tables["Headers"]
                .Select("HeaderIndex > -1 AND StartRef is not NULL", "HeaderOrder, HeaderIndex");
                
            foreach (DataRow drow in drHeads)
            {
                // Count observations by grade
                int[] gradeCounts = CountGrades(dsMain, dsObs, drow);
                
                headTableBuilder.Append("<tr onmouseover=\"this.bgColor='#F0F0FF';\" onmouseout=\"this.bgColor='#FFFFFF';\" bgcolor=\"#ffffff\" ")
                               .Append($"onClick=\"ClickFire('{drow["HeaderIndex"]}_obs.htm',this);\">");
                
                AppendHeaderTableCells(headTableBuilder, drow, gradeCounts);
                
                headTableBuilder.Append("</tr>");
            }
            
            return headTableBuilder.ToString();
        }
        
        /// <summary>
        /// Counts all of the header's observations, including those hidden from its table, by
        /// grade. For example, grades 1, 2, 4, 5 and 0 give [2, 1, 1], because grades of 0 or below
        /// and above 5 fall in no bucket. The (int) cast needs Grade stored as an int.
        /// </summary>
        private int[] CountGrades(DataSet dsMain, DataSet dsObs, DataRow headerRow)
        {
            int[] gradeCounts = new int[3]; // [0] = grade 1-2, [1] = grade 3-4, [2] = grade 5
            
            DataRow[] drObs = dsMain.Tables["Observations"]
                .Select($"HeaderIndex = {headerRow["HeaderIndex"]}");
                
            foreach (DataRow drItem in drObs)
            {
                int nGrade = (int)dsObs.Tables["Codes"].Rows.Find(drItem["Code"].ToString())["Grade"];
                
                if (nGrade > 0 && nGrade < 3)
                {
                    gradeCounts[0]++;
                }
                else if (nGrade > 2 && nGrade < 5)
                {
                    gradeCounts[1]++;
                }
                else if (nGrade == 5)
                {
                    gradeCounts[2]++;
                }
            }
            
            return gradeCounts;
        }
        
        /// <summary>
        /// The film link points to "&lt;Video&gt;.avi" whenever Video is non-empty, whether or not
        /// ExtractMovies copied that file.
        /// </summary>
        private void AppendHeaderTableCells(StringBuilder tableBuilder, DataRow dr, int[] gradeCounts)
        {
            // Video/film icon
            tableBuilder.Append("<th scope=\"row\">");
            if (!string.IsNullOrEmpty(dr["Video"].ToString()))
            {
                tableBuilder.Append($"<a href=\"{dr["Video"]}.avi\"><img src=\"images/film.gif\"></a>");
            }
            tableBuilder.Append("</th>");
            
            // Start/End reference
            tableBuilder.Append($"<td>{dr["StartRef"]} - {dr["EndRef"]}</td>");
            
            // Road name
            tableBuilder.Append($"<td>{dr["Road"]}</td>");
            
            // Diameter
            tableBuilder.Append($"<td>{dr["Diameter"]}</td>");
            
            // Length
            tableBuilder.Append($"<td>{dr["Length"]}</td>");
            
            // Grade counts
            tableBuilder.Append($"<td>{gradeCounts[0]}</td>");
            tableBuilder.Append($"<td>{gradeCounts[1]}</td>");
            tableBuilder.Append($"<td>{gradeCounts[2]}</td>");
        }

        /// <summary>
        /// Order is required: the folder must exist, and Destination must be final, before the
        /// copies. Any failure is rethrown as a new exception that carries only the message, not
        /// the original exception or its stack.
        /// </summary>
        private void Init()
        {
            try
            {
                EnsureDestinationDirectoryExists();
                CopyStaticFiles();
                LoadTemplates();
            }
            catch (Exception e)
            {
                throw new Exception($"Init failed : {e.Message}");
            }
        }
        
        /// <summary>
        /// With _bForDisk, project "North Road" under folder "out" gives out/North Road HTML/html,
        /// and the autorun files go into "North Road HTML" because Destination is set before "html"
        /// is appended. Otherwise the name is lower-cased with spaces removed:
        /// out/northroad-html/html.
        /// </summary>
        private void EnsureDestinationDirectoryExists()
        {
            if (_bForDisk)
            {
                // CreateDirectory also creates any missing parent folders, so one call builds the
                // whole path down to "html".
                Directory.CreateDirectory(Path.Combine(Destination, _prj.StrName + " HTML", "html"));
                Destination = Path.Combine(Destination, _prj.StrName + " HTML");
                CopyAutorunFiles();
            }
            else
            {
                Directory.CreateDirectory(Path.Combine(Destination, _prj.StrName.ToLower().Replace(" ", "") + "-html", "html"));
                Destination = Path.Combine(Destination, _prj.StrName.ToLower().Replace(" ", "") + "-html");
            }
            
            Destination = Path.Combine(Destination, "html");
            
            if (!Directory.Exists(Destination))
            {
                throw new Exception("Directory creation failed");
            }
        }
        
        /// <summary>
        /// Copies from the "html template" folder beside the executable and overwrites existing
        /// files. A missing source file throws, which fails Init.
        /// </summary>
        private void CopyAutorunFiles()
        {
            string[] autorunFiles = { "launch.hta", "launch.htm", "ReportViewer.exe", "autorun.inf" };
            
            foreach (string file in autorunFiles)
            {
                File.Copy(
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html template", file),
                    Path.Combine(Destination, file),
                    true);
            }
        }
        
        /// <summary>
        /// Copies the template images tree and six fixed pages into the html folder. top.htm and
        /// head.htm are not copied because they are always generated. left.htm is both copied and
        /// loaded, so a default menu exists when no web link is written.
        /// </summary>
        private void CopyStaticFiles()
        {
            CopyDirectory(
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html template", "images"),
                Path.Combine(Destination, "images"));
                
            string[] htmlFiles = { "main.htm", "obs.htm", "obsdetails.htm", "left.htm", "index.htm", "site.htm" };
            
            foreach (string file in htmlFiles)
            {
                File.Copy(
                    Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html template", file),
                    Path.Combine(Destination, file),
                    true);
            }
        }
        
        /// <summary>
        /// Loads the five templates that the page builders fill. Any read failure propagates to
        /// Init.
        /// </summary>
        private void LoadTemplates()
        {
            _tHead = ReadTextFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html template", "head.htm"));
            _tFront = ReadTextFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html template", "top.htm"));
            _tObs = ReadTextFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html template", "obs.htm"));
            _tObsDetails = ReadTextFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html template", "obsdetails.htm"));
            _tNavigation = ReadTextFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "html template", "left.htm"));
        }

        private string ReadTextFile(string filePath)
        {
            return File.ReadAllText(filePath);
        }
        
        /// <summary>
        /// Overwrites any existing file. It returns false rather than throwing, so one failed page
        /// does not stop the pages after it.
        /// </summary>
        private bool WriteTextFile(string content, string path)
        {
            try
            {
                File.WriteAllText(path, content);
                return true;
            }
            catch (Exception e)
            {
                // A failed write marks the export as failed; the remaining pages are still written.
                HandleError($"Error writing file {path}", e);
                return false;
            }
        }
        
        /// <summary>
        /// Copies the whole tree recursively, overwriting existing files. CreateDirectory does
        /// nothing if the folder already exists.
        /// </summary>
        private void CopyDirectory(string sourceDir, string destinationDir)
        {
            // Create the destination directory
            Directory.CreateDirectory(destinationDir);

            // Get the files in the source directory and copy to the destination directory
            foreach (string file in Directory.GetFiles(sourceDir))
            {
                string destFile = Path.Combine(destinationDir, Path.GetFileName(file));
                File.Copy(file, destFile, true);
            }

            // Recursively copy subdirectories
            foreach (string subDir in Directory.GetDirectories(sourceDir))
            {
                string destSubDir = Path.Combine(destinationDir, Path.GetFileName(subDir));
                CopyDirectory(subDir, destSubDir);
            }
        }

        /// <summary>
        /// Safely saves an image to disk with proper resource handling
        /// </summary>
        /// <param name="bmp">The bitmap to save</param>
        /// <param name="path">Full file path to save to</param>
        private void SaveImageSafely(Bitmap bmp, string path)
        {
            // Retries only IOException: it waits 100 ms after the first failure and 200 ms after
            // the second, and on the third failure it logs and rethrows. Any other exception is
            // logged and rethrown at once. Either way ExtractImages catches it and moves on to the
            // next row.
            const int maxAttempts = 3;
            
            for (int attempt = 1; attempt <= maxAttempts; attempt++)
            {
                try
                {
                    // Make sure the directory exists
                    string directory = Path.GetDirectoryName(path);
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }
                    
                    // Create a copy of the bitmap to avoid GDI+ issues
                    using (Bitmap tempBmp = new Bitmap(bmp))
                    {
                        // Use memory stream to minimize file locking issues
                        using (MemoryStream memStream = new MemoryStream())
                        {
                            // Save to memory first
                            tempBmp.Save(memStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                            byte[] imageBytes = memStream.ToArray();
                            
                            // Write to file with explicit FileStream
                            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                            {
                                fs.Write(imageBytes, 0, imageBytes.Length);
                            }
                        }
                    }
                    
                    // If we get here, saving succeeded
                    break;
                }
                catch (IOException ex)
                {
                    if (attempt == maxAttempts)
                    {
                        LogError($"Error saving image to {path} after {maxAttempts} attempts: {ex.Message}");
                        throw;
                    }
                    
                    // Wait before retry (increasing delay)
                    System.Threading.Thread.Sleep(100 * attempt);
                }
                catch (Exception ex)
                {
                    LogError($"Unexpected error saving image to {path}: {ex.Message}");
                    throw;
                }
            }
        }
        
        /// <summary>
        /// Writes to the console only. Warnings and errors logged here leave Success and Error
        /// unchanged.
        /// </summary>
        private void LogWarning(string message)
        {
            Console.WriteLine($"Warning: {message}");
        }
        
        private void LogError(string message)
        {
            Console.WriteLine($"Error: {message}");
        }

        /// <summary>
        /// Handles exceptions consistently across the class
        /// </summary>
        /// <param name="context">The context where the exception occurred</param>
        /// <param name="ex">The exception that was thrown</param>
        private void HandleError(string context, Exception ex)
        {
            // Each call overwrites Error, so only the latest message is kept, and Success never
            // becomes true again within this instance.
            Success = false;
            Error = $"{context}: {ex.Message}";
            LogError(Error);
        }
    }
}
