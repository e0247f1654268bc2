/*
 * Builds a Word report for one project from a template. Work opens Word and the template, fills
 * four DataSets through DataManager, drops observations whose code grade is outside the chosen
 * range, optionally saves observation images to a temp folder, and then fills named places in the
 * document with contractor, client, site and per-section observation text. The steps share state
 * through fields: the Word application, document and selection set during Init, and the image
 * folder whose HeaderIndex_ObservationIndex file names both extraction and insertion rebuild.
 * Progress goes out through Action and Val. A failure sets Success to false and fills Error, and
 * the Word references are then released and Complete set in every case.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Word;

namespace Lorvolia
{
  partial class BuildDoc
  {
    /// <summary>
    /// Created in InitializeWordApplication and released and cleared in CleanupWordObjects at the
    /// end of every Work run.
    /// </summary>
    private Application _wrdApp;
    private _Document _wrdDoc;

    private ArrayList _alContractors = new ArrayList();

    /// <summary>
    /// Passed for every optional argument of the COM Documents.Open and SaveAs calls.
    /// </summary>
    object _oMissing = Missing.Value;
    object _oFalse = false;

    private string _action;

    private readonly bool _bAddress;
    private readonly bool _bLogo;

    /// <summary>
    /// Temp folder where images are saved as HeaderIndex_ObservationIndex.jpg;
    /// InsertObservationImage looks them up later under the same name.
    /// </summary>
    private readonly string _destination;
    /// <summary>
    /// Zero-based position among sections ordered by HeaderIndex, not a HeaderIndex value;
    /// positions after it are excluded (see GetExcludedHeaders).
    /// </summary>
    private readonly int _endHeader;
    private readonly string _headSort;
    private readonly IProgress<string> _progress;
    private readonly bool _includeObsImages;
    private readonly int _maxGrade;
    private readonly int _minGrade;
    private readonly string _obsSort;
    private readonly Utils.ProjectDetails _prj;
    /// <summary>
    /// Zero-based position among sections ordered by HeaderIndex; positions before it are excluded.
    /// </summary>
    private readonly int _startHeader;
    private Selection _wrdSelection;

    public BuildDoc(Utils.ProjectDetails prj, int startHeader, int endHeader, string headSort, string obsSort, int minGrade, int maxGrade, bool bLogo, bool bAddress, bool includeObsImages, IProgress<string> progress)
    {
      _prj = prj;
      _startHeader = startHeader;
      _endHeader = endHeader;
      _headSort = headSort;
      // "position" in any letter case becomes "Posistion", the column GetObservationPosition
      // reads. This value is pasted into the Select sort expression in ProcessHeaderObservations,
      // so any other value must already be a column name.
      _obsSort = obsSort.ToLower() == "position" ? "Posistion" : obsSort;
      _minGrade = minGrade;
      _maxGrade = maxGrade;
      _bLogo = bLogo;
      _bAddress = bAddress;
      _includeObsImages = includeObsImages;
      _destination = Path.Combine(Path.GetTempPath(), "lorvolia_images");
      _progress = progress;
    }

    /// <summary>
    /// Each set also forwards the text to the progress reporter, if one was given.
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
    /// Set to true in Work's finally block, so it turns true on failure as well; read Success and
    /// Error to tell the two apart.
    /// </summary>
    public bool Complete { get; private set; }
    public string Error { get; private set; } = "";

    public bool Success { get; private set; } = true;

    /// <summary>
    /// Coarse step counter: 1 while Word is started, 2 while data is gathered, 3 from contractor
    /// parsing onward.
    /// </summary>
    public int Val { get; private set; }

    /// <summary>
    /// The four steps run in order, each using the results of the one before. An exception from any
    /// step is not rethrown: HandleError records it, and the finally block always releases Word and
    /// sets Complete.
    /// </summary>
    public void Work()
    {
      try
      {
        InitializeWork();
        var (dsObs, dsMain, dsProj, dsVids) = GatherData();
        ProcessData(dsObs, dsMain, dsProj, dsVids);
        GenerateDocument(dsObs, dsMain, dsProj);
      }
      catch (Exception ex)
      {
        HandleError("Process Failed", ex);
      }
      finally
      {
        CleanupWordObjects();
        Complete = true;
      }
    }

    private void InitializeWork()
    {
      Val = 1;
      Action = "Capturing Word";
      // If Init fails, no data is read at all, because the exception leaves Work before
      // GatherData.
      Init();
      Val = 2;
      Action = "Gathering Data";
    }

    private (DataSet dsObs, DataSet dsMain, DataSet dsProj, DataSet dsVids) GatherData()
    {
      DataSet dsObs = new DataSet();
      DataSet dsMain = new DataSet();
      DataSet dsProj = new DataSet();
      DataSet dsVids = new DataSet();

      DataManager.GetObservationSpecifics(ref dsObs);
      DataManager.GetProjectData(ref dsMain, _prj);
      DataManager.GetVideos(_prj, ref dsVids);
      DataManager.GetProjectSpecifics(_prj, ref dsProj);
      DataManager.GetContractorCount(ref _alContractors);

      return (dsObs, dsMain, dsProj, dsVids);
    }
    private void ProcessData(DataSet dsObs, DataSet dsMain, DataSet dsProj, DataSet dsVids)
    {
      Val = 3;
      Action = "Parsing Contractor Data";

      // Filtering comes before image extraction, so deleted observations get no image file.
      RemoveOutOfRangeObservations(dsMain, dsObs);
      ProcessContractorData(dsMain);

      if (_includeObsImages)
      {
        ExtractObservationImages(dsMain);
      }
    }

    private void RemoveOutOfRangeObservations(DataSet dsMain, DataSet dsObs)
    {
      foreach (DataRow dr in dsMain.Tables["Observations"].Rows)
      {
        // Rows.Find needs a primary key on the Codes table. The lookup comes before the start and
        // end node check, so an unknown code on any row, node rows included, stops the whole
        // build.
        DataRow obsRow = dsObs.Tables["Codes"].Rows.Find(dr["Code"].ToString());

        if (obsRow == null)
        {
          throw new Exception($"Your report contains observation codes that do not exist in my database. Please ensure that you add the code {dr["Code"]}");
        }

        // The cast throws if Grade is DBNull or not a boxed int.
        var grade = (int)obsRow["Grade"];
        // Apart from the start and end node rows, only grades from _minGrade to _maxGrade inclusive
        // are kept. For example, min 2 and max 4
        // keep 2, 3 and 4. Deleted rows stay in Rows but are left out of later Select calls.
        if (((grade <= (_minGrade - 1)) || (grade >= (_maxGrade + 1))) &&
            (int)dr["ObservationIndex"] > 0 && (int)dr["ObservationIndex"] < 9999)
        {
          dr.Delete();
        }
      }
    }

    private void ProcessContractorData(DataSet dsMain)
    {
      var excludeHdr = new Hashtable();

      // Mark headers to be excluded based on start and end header
      var secs = dsMain.Tables["Headers"].Select("HeaderIndex > -1 AND StartRef is not NULL", "HeaderIndex");
      // Same position rule as GetExcludedHeaders. A position past the end of secs throws here,
      // before the logo is placed.
      for (var i = 0; i < _startHeader; i++)
      {
        excludeHdr.Add(secs[i]["HeaderIndex"].ToString(), true);
      }
      for (var i = _endHeader + 1; i < secs.Length; i++)
      {
        excludeHdr.Add(secs[i]["HeaderIndex"].ToString(), true);
      }

      var cont = ReportUtil.GetActiveContractor(_prj);
      ProcessContractorLogo(cont);
    }

    private void ProcessContractorLogo(Utils.Contractor cont)
    {
      // The logo is placed only when the contractor has one and the caller asked for it. Otherwise
      // the Logo place gets a single right-aligned space.
      if (cont.BmpLogo != null && _bLogo)
      {
        var resized = ImageResize.FixedSize(cont.BmpLogo, 200, 200);
        InsertImageAtBookmark(resized, "Logo");
      }
      else
      {
        ReplaceText(_wrdDoc, "Logo", " ", WdParagraphAlignment.wdAlignParagraphRight);
      }
    }


    private void ExtractObservationImages(DataSet dsMain)
    {
      // Wipes and recreates _destination, which Init already did. A failure here is only logged,
      // and extraction goes on into whatever folder is left.
      ClearOutputFolder();

      foreach (DataRow dr in dsMain.Tables["Observations"].Rows)
      {
        // Skips rows deleted by RemoveOutOfRangeObservations, because reading a field of a deleted
        // DataRow throws.
        if (dr.RowState == DataRowState.Deleted)
          continue;

        int frame;
        // Only a Frame that parses as a non-zero integer gets an image; blank, non-numeric and 0
        // are skipped.
        if (int.TryParse(dr["Frame"].ToString(), out frame) && frame != 0)
        {
          // For example, HeaderIndex 3 and ObservationIndex 12 give "3_12.jpg", the same name
          // InsertObservationImage and GetPhotoReference build.
          var name = $"{dr["HeaderIndex"]}_{dr["ObservationIndex"]}.jpg";
          Action = $"Extracting Images : {name}";

          try
          {
            using (var lorvoliaObservationImage = DataManager.GetObsImage(_prj, (int)dr["ObservationIndex"], (int)dr["HeaderIndex"]))
            {
              // When no image comes back, no file is written, so InsertObservationImage later
              // finds nothing to insert for this row.
              if (lorvoliaObservationImage != null)
              {
                using (var resized = ImageResize.FixedSize(lorvoliaObservationImage, 275, 275))
                {
                  resized.Save(Path.Combine(_destination, name), ImageFormat.Jpeg);
                }
              }
            }
          }
          catch (Exception ex)
          {
            // A failure affects only this image; the loop moves on to the next row.
            LogError($"Error extracting image for frame {name}: {ex.Message}");
          }
        }
      }
    }
    private void GenerateDocument(DataSet dsObs, DataSet dsMain, DataSet dsProj)
    {
      // Fills the contractor address, client address and site, then writes the section and
      // observation text.
      ProcessContractorAddress();
      ProcessClientAddress(dsProj);
      ProcessProjectDetails(dsProj);
      GenerateObservationDetails(dsObs, dsMain);
    }

    private void ProcessContractorAddress()
    {
      // When _bAddress is false, the ContractorAddress place gets a single left-aligned space.
      if (_bAddress)
      {
        var cont = ReportUtil.GetActiveContractor(_prj);
        var address = FormatContractorAddress(cont);

        ReplaceText(_wrdDoc, "ContractorAddress", address, WdParagraphAlignment.wdAlignParagraphRight);
      }
      else
      {
        ReplaceText(_wrdDoc, "ContractorAddress", " ", WdParagraphAlignment.wdAlignParagraphLeft);
      }
    }

    private string FormatContractorAddress(Utils.Contractor cont)
    {
      // Blank parts are dropped. For example, name "A", blank location and town "T" give "A,\nT",
      // with no closing punctuation, unlike the client address.
      var addressParts = new[] { cont.StrName, cont.StrLocation, cont.StrTown, cont.StrState, cont.StrZip };
      return string.Join(",\n", addressParts.Where(part => !string.IsNullOrWhiteSpace(part)));
    }

    private void ProcessClientAddress(DataSet dsProj)
    {
      Action = "Parsing Client Data";

      // Only the first Client row is used. An empty table throws here, and Work then records the
      // failure.
      var clientAddress = FormatClientAddress(dsProj.Tables["Client"].Rows[0]);

      ReplaceText(_wrdDoc, "ClientAddress", clientAddress, WdParagraphAlignment.wdAlignParagraphLeft);
    }

    private string FormatClientAddress(DataRow clientRow)
    {
      var addressParts = new[]
      {
        clientRow["Contact"].ToString(),
        clientRow["Name"].ToString(),
        clientRow["Location"].ToString(),
        clientRow["City"].ToString(),
        clientRow["State"].ToString(),
        clientRow["Zip"].ToString()
      };

      // ".\n\n" is added even when every part is blank, so the result is never empty.
      return string.Join(",\n", addressParts.Where(part => !string.IsNullOrWhiteSpace(part))) + ".\n\n";
    }

    private void ProcessProjectDetails(DataSet dsProj)
    {
      Action = "Parsing Project Details";

      var siteDetails = FormatSiteDetails(dsProj.Tables["Site"].Rows[0]);

      ReplaceText(_wrdDoc, "Site", $"{siteDetails}", WdParagraphAlignment.wdAlignParagraphLeft);
      // Appends "  \n" at the Details place after the site text.
      AppendText(_wrdDoc, "Details", "  \n", 0);
    }

    private string FormatSiteDetails(DataRow siteRow)
    {
      var detailParts = new[]
      {
        siteRow["Name"].ToString(),
        siteRow["Location"].ToString(),
        siteRow["City"].ToString(),
      };

      // Name "N", blank location and city "C" give "N, C". TrimEnd also removes commas or spaces
      // that end the last part, so a city of "C, " still gives "N, C".
      return string.Join(", ", detailParts.Where(part => !string.IsNullOrWhiteSpace(part))).TrimEnd(',', ' ');
    }

    private void GenerateObservationDetails(DataSet dsObs, DataSet dsMain)
    {
      // Sections are written in HeaderOrder descending, but exclusion is decided by position in
      // HeaderIndex order, and the two orders can differ.
      DataRow[] headers = dsMain.Tables["Headers"].Select("HeaderIndex > -1 AND StartRef is not NULL", "HeaderOrder DESC");
      Hashtable excludeHdr = GetExcludedHeaders(dsMain);

      foreach (DataRow hdr in headers)
      {
        if (!excludeHdr.ContainsKey(hdr["HeaderIndex"].ToString()))
        {
          ProcessHeaderObservations(hdr, dsMain, dsObs);
        }
      }
      // Runs after all sections are written, and replaces the Details place with empty text.
      ReplaceText(_wrdDoc, "Details", "", WdParagraphAlignment.wdAlignParagraphLeft);
    }

    private Hashtable GetExcludedHeaders(DataSet dsMain)
    {
      var excludeHdr = new Hashtable();
      // Example: with 5 sections, start 1 and end 3, positions 0 and 4 are excluded. If start is
      // more than end + 1, a position is added twice and Hashtable.Add throws; a position past the
      // section count throws on indexing.
      DataRow[] secs = dsMain.Tables["Headers"].Select("HeaderIndex > -1 AND StartRef is not NULL", "HeaderIndex");

      for (int i = 0; i < _startHeader; i++)
      {
        excludeHdr.Add(secs[i]["HeaderIndex"].ToString(), true);
      }

      for (int i = _endHeader + 1; i < secs.Length; i++)
      {
        excludeHdr.Add(secs[i]["HeaderIndex"].ToString(), true);
      }

      return excludeHdr;
    }

    private void ProcessHeaderObservations(DataRow headerRow, DataSet dsMain, DataSet dsObs)
    {
      try
      {
        // The HeaderIndex value is pasted straight into the filter. Node rows 0 and 9999 are left
        // out, and rows are sorted by _obsSort then ObservationIndex, both descending.
        var observations = dsMain.Tables["Observations"].Select(
            $"HeaderIndex = {headerRow["HeaderIndex"]} AND ObservationIndex > 0 AND ObservationIndex < 9999",
            $"{_obsSort} DESC, ObservationIndex DESC");

        // A section with no remaining observations gets no header text either.
        if (observations.Length == 0)
          return;

        // The header text is built first but appended only after this section's observations.
        var hdrText = FormatHeaderDetails(headerRow, dsMain);

        foreach (var observation in observations)
        {
          // Rows whose CodeExtension is "C" are not written; the DBNull check runs before the
          // string compare.
          if (observation["CodeExtension"] != DBNull.Value && observation["CodeExtension"].ToString() == "C")
            continue;

          ProcessObservation(observation, dsObs);
        }

        // Add space before this section's header text in the document
        AppendText(_wrdDoc, "DETAILS", "\n\n" + hdrText, 1);
      }
      catch (Exception ex)
      {
        // A failure drops the rest of this section only. Text already appended stays, and the
        // other sections still run.
        LogError($"Error processing header observations: {ex.Message}");
      }
    }

    private string FormatHeaderDetails(DataRow headerRow, DataSet dsMain)
    {
      try
      {
        // The start node row (0) and end node row (9999) supply the manhole labels from their
        // Code; a missing row gives "Unknown".
        var startObs = dsMain.Tables["Observations"].Select($"HeaderIndex = {headerRow["HeaderIndex"]} AND ObservationIndex = 0")?.FirstOrDefault();
        var endObs = dsMain.Tables["Observations"].Select($"HeaderIndex = {headerRow["HeaderIndex"]} AND ObservationIndex = 9999")?.FirstOrDefault();

        var startManhole = startObs?["Code"]?.ToString() ?? "Unknown";
        var endManhole = endObs?["Code"]?.ToString() ?? "Unknown";
        // The DataRow indexer returns DBNull, not null, for an empty field, so such a field
        // becomes an empty string here rather than "Unknown".
        var startRef = headerRow["StartRef"]?.ToString() ?? "Unknown";
        var endRef = headerRow["EndRef"]?.ToString() ?? "Unknown";
        var diameter = headerRow["diameter"]?.ToString() ?? "Unknown";
        var materialCode = ObservationCode.GetCodeFromItem(headerRow["material"]?.ToString() ?? "Unknown");
        var use = headerRow["use"]?.ToString() ?? "Unknown";

        string flowDirection = GetFlowDirection(headerRow);

        // Example: order 2, codes MH1 and MH2, refs A and B, flow D, diameter 150 give "Section 2
        // - MH1 A downstream to MH2 B, 150mm dia., …". An empty material gives "dia., , use",
        // which the Replace turns into "dia., use".
        return $"\nSection {headerRow["HeaderOrder"]} - {startManhole} {startRef} {flowDirection} to {endManhole} {endRef}, {diameter}mm dia., {materialCode}, {ObservationCode.RemoveCodeFromItem(use)}\n"
            .Replace(" , ", " "); // Clean up any awkward spacing
      }
      catch (Exception ex)
      {
        LogError($"Error formatting header details: {ex.Message}");
        // On failure this placeholder line goes into the document instead of the header.
        return "Error formatting header details\n";
      }
    }

    private string GetFlowDirection(DataRow headerRow)
    {
      var flowCode = ObservationCode.GetCodeFromItem(headerRow["flow"]?.ToString() ?? "");
      // Only the codes "D" and "U" are recognised; anything else, empty included, gives "unknown".
      return flowCode == "D" ? "downstream"
          : flowCode == "U" ? "upstream"
          : "unknown";
    }

    private void ProcessObservation(DataRow observationRow, DataSet dsObs)
    {
      var obsText = FormatObservationDetails(observationRow, dsObs);
      AppendText(_wrdDoc, "DETAILS", obsText, 0);

      if (_includeObsImages)
      {
        InsertObservationImage(observationRow);
      }
    }

    private string FormatObservationDetails(DataRow observationRow, DataSet dsObs)
    {
      try
      {
        string obsPosition = GetObservationPosition(observationRow);
        string code = observationRow["Code"]?.ToString() ?? "Unknown";

        var codeRow = dsObs.Tables["Codes"].Rows.Find(code);
        string observation = codeRow != null ? ObservationCode.GenerateObservation(observationRow, codeRow, true) : "Unknown Observation";

        string grade = GetObservationGrade(observationRow, dsObs);
        string specifics = GetObservationSpecifics(observationRow);
        string photoRef = GetPhotoReference(observationRow);

        // Example: " 03.50m  - X - Severity 3 - Image Ref 3_12 - (note)\n". The position text ends
        // in a space, so a non-continuous row gets two spaces before the dash.
        return $"{obsPosition} - {observation}{grade}{photoRef}{specifics}\n";
      }
      catch (Exception ex)
      {
        LogError($"Error formatting observation details: {ex.Message}");
        return "Error formatting observation details\n";
      }
    }

    private string GetObservationPosition(DataRow observationRow)
    {
      // A DBNull IsContinous counts as false, and a missing Posistion counts as 0.
      bool isContinuous = observationRow["IsContinous"] != DBNull.Value && Convert.ToBoolean(observationRow["IsContinous"]);
      double position = observationRow["Posistion"] != DBNull.Value ? Convert.ToDouble(observationRow["Posistion"]) : 0.0;

      if (!isContinuous)
      {
        // The 00.00 format pads to at least two whole digits: 3.5 gives "03.50" and 123.4 gives
        // "123.40".
        return $" {position:00.00}m ";
      }
      else
      {
        // With no DefectEnd the start is repeated, for example " 03.50m - 03.50m".
        double defectEnd = observationRow["DefectEnd"] != DBNull.Value ? Convert.ToDouble(observationRow["DefectEnd"]) : position;
        return $" {position:00.00}m - {defectEnd:00.00}m";
      }
    }

    private string GetObservationGrade(DataRow observationRow, DataSet dsObs)
    {
      string code = observationRow["Code"]?.ToString() ?? "Unknown";
      var codeRow = dsObs.Tables["Codes"].Rows.Find(code);

      if (codeRow != null && codeRow["Grade"] != DBNull.Value)
      {
        string grade = codeRow["Grade"].ToString();
        // Grade "0" gives no severity text; grade 3 gives " - Severity 3".
        return grade != "0" ? $" - Severity {grade}" : "";
      }
      return "";
    }

    private string GetObservationSpecifics(DataRow observationRow)
    {
      string comments = observationRow["Comments"]?.ToString() ?? "";
      // An empty Comments field, DBNull included, gives no text.
      return !string.IsNullOrEmpty(comments) ? $" - ({comments})" : "";
    }

    private string GetPhotoReference(DataRow observationRow)
    {
      // Convert.ToInt32 throws on a non-numeric Frame. FormatObservationDetails catches that and
      // writes its error line instead of this observation.
      if (observationRow["Frame"] != DBNull.Value &&
          observationRow["HeaderIndex"] != DBNull.Value &&
          observationRow["ObservationIndex"] != DBNull.Value &&
          Convert.ToInt32(observationRow["Frame"]) != 0)
      {
        return $" - Image Ref {observationRow["HeaderIndex"]}_{observationRow["ObservationIndex"]}";
      }
      return "";
    }

    private void InsertObservationImage(DataRow observationRow)
    {
      var imgName = $"{observationRow["HeaderIndex"]}_{observationRow["ObservationIndex"]}";
      string imagePath = Path.Combine(_destination, imgName + ".jpg");

      // The file exists only if ExtractObservationImages wrote it. A space is appended before the
      // image.
      if (File.Exists(imagePath))
      {
        AppendText(_wrdDoc, "DETAILS", " ", 0);
        InsertImage(_wrdDoc, imagePath, "DETAILS");
      }
    }

    private void Init()
    {
      try
      {
        // The image folder is emptied before Word starts, so images from a previous run never get
        // into this report.
        ClearTempFolder();
        InitializeWordApplication();
      }
      catch (Exception ex)
      {
        // The message is prefixed with "Init failed : ", and Work records it through HandleError.
        throw new Exception($"Init failed : {ex.Message}");
      }
    }

    private void ClearTempFolder()
    {
      try
      {
        if (Directory.Exists(_destination))
        {
          Directory.Delete(_destination, true);
        }

        Directory.CreateDirectory(_destination);
      }
      catch (Exception ex)
      {
        throw new Exception($"Failed to clear or create temp folder: {ex.Message}");
      }
    }

    private void InitializeWordApplication()
    {
      try
      {
        // Start a new instance of Word
        _wrdApp = new Application();
        // Word is shown to the user and brought to the front.
        _wrdApp.Visible = true;
        _wrdApp.Activate();

        // Open the template document
        object templatePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "print templates", "merge.doc");

        _wrdDoc = _wrdApp.Documents.Open(ref templatePath, ref _oMissing, ref _oMissing,
            ref _oMissing, ref _oMissing, ref _oMissing, ref _oMissing,
            ref _oMissing, ref _oMissing, ref _oMissing, ref _oMissing,
            ref _oMissing, ref _oMissing, ref _oMissing, ref _oMissing,
            ref _oMissing);

        _wrdDoc.Select(); // Ensure the document is active
        _wrdSelection = _wrdApp.Selection;

        // Save the document to a new location
        object saveFullPath = Path.Combine(_prj.StrLocation, $"{_prj.StrName}.doc");

        // After SaveAs, the open document is the project's own .doc file, so later edits go there
        // and not into the template.
        _wrdDoc.SaveAs(ref saveFullPath, ref _oMissing, ref _oMissing,
            ref _oMissing, ref _oMissing, ref _oMissing, ref _oMissing,
            ref _oMissing, ref _oMissing, ref _oMissing, ref _oMissing,
            ref _oMissing, ref _oMissing, ref _oMissing, ref _oMissing,
            ref _oMissing);
      }
      catch (Exception)
      {
        // Any failure while starting Word, opening or saving is replaced by this fixed message;
        // the original message is not kept.
        throw new Exception("Microsoft Word Interop Failed. Please check your version of Office is up to date and that you are not currently editing a Lorvolia merge document in Word.");
      }
    }

    /// <summary>
    /// Same steps as ClearTempFolder, but a failure is logged instead of thrown.
    /// </summary>
    private void ClearOutputFolder()
    {
      try
      {
        if (Directory.Exists(_destination))
        {
          Directory.Delete(_destination, true);
        }

        Directory.CreateDirectory(_destination);
      }
      catch (Exception ex)
      {
        LogError($"Error clearing output folder: {ex.Message}");
      }
    }

    private void HandleError(string context, Exception ex)
    {
      Success = false;
      // For example, "Process Failed: " followed by the exception message.
      Error = $"{context}: {ex.Message}";
      LogError(Error);
    }

    private void CleanupWordObjects()
    {
      // Only the application object gets a COM release; the document and selection fields are just
      // set to null.
      if (_wrdApp != null && Marshal.IsComObject(_wrdApp))
      {
        Marshal.FinalReleaseComObject(_wrdApp);
      }

      _wrdSelection = null;
      _wrdDoc = null;
      _wrdApp = null;
    }

    private void LogError(string message)
    {
      // Errors go only to the console output.
      Console.WriteLine($"Error: {message}");
    }
  }
}
