using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.Office.Interop.Word;

namespace Lorvolia
{
  /// <summary>
  /// The Word side of BuildDoc: the merge template holds the placeholders Logo (also a bookmark),
  /// ContractorAddress, ClientAddress, Site and Details, in that order.
  /// </summary>
  partial class BuildDoc
  {
    object _oTrue = true;

    /// <summary>
    /// Moves the range onto the last whole-word match of the placeholder, ignoring case. Searching
    /// backwards finds the placeholder itself rather than the same word in text already put in above
    /// it, since each placeholder is filled in before the text that follows it.
    /// </summary>
    private bool FindPlaceholder(Range range, string find)
    {
      object findText = find;
      object forward = _oFalse;
      return range.Find.Execute(ref findText, ref _oMissing, ref _oTrue, ref _oMissing, ref _oMissing,
          ref _oMissing, ref forward, ref _oMissing, ref _oMissing, ref _oMissing, ref _oMissing,
          ref _oMissing, ref _oMissing, ref _oMissing, ref _oMissing);
    }

    private void ReplaceText(_Document doc, string find, string replace, WdParagraphAlignment alignment)
    {
      Range range = doc.Content;
      if (FindPlaceholder(range, find))
      {
        range.Text = replace;
        range.ParagraphFormat.Alignment = alignment;
      }
    }

    /// <summary>
    /// Puts the text in just before the placeholder, so that successive calls follow one another, in
    /// bold when bold is 1.
    /// </summary>
    private void AppendText(_Document doc, string find, string text, int bold)
    {
      Range range = doc.Content;
      if (FindPlaceholder(range, find))
      {
        object start = WdCollapseDirection.wdCollapseStart;
        range.Collapse(ref start);
        range.InsertBefore(text);
        range.Font.Bold = bold;
      }
    }

    private void InsertImage(_Document doc, string file, string find)
    {
      Range range = doc.Content;
      if (FindPlaceholder(range, find))
      {
        object start = WdCollapseDirection.wdCollapseStart;
        range.Collapse(ref start);
        object at = range;
        doc.InlineShapes.AddPicture(file, ref _oFalse, ref _oTrue, ref at);
      }
    }

    /// <summary>
    /// The image takes the place of the bookmark's text. It goes through a file in the scratch folder,
    /// which Word embeds.
    /// </summary>
    private void InsertImageAtBookmark(Image image, string bookmark)
    {
      if (_wrdDoc.Bookmarks.Exists(bookmark))
      {
        object name = bookmark;
        object at = _wrdDoc.Bookmarks.get_Item(ref name).Range;
        string file = Path.Combine(_destination, bookmark + ".png");
        image.Save(file, ImageFormat.Png);
        _wrdDoc.InlineShapes.AddPicture(file, ref _oFalse, ref _oTrue, ref at);
      }
    }
  }
}
