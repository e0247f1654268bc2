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

    // Where the text last put in place of a placeholder ends; the placeholders still to fill come after it.
    private int _filled;

    /// <summary>
    /// Moves the range onto the first whole-word match of the placeholder after the text already put in
    /// place of the placeholders above it, ignoring case. Text appended at a placeholder goes in below it,
    /// so a search forward from there finds the placeholder itself rather than the same word in that text
    /// or in the text above.
    /// </summary>
    private bool FindPlaceholder(Range range, string find)
    {
      object findText = find;
      range.Start = _filled;
      return range.Find.Execute(ref findText, ref _oMissing, ref _oTrue, ref _oMissing, ref _oMissing,
          ref _oMissing, ref _oMissing, ref _oMissing, ref _oMissing, ref _oMissing, ref _oMissing,
          ref _oMissing, ref _oMissing, ref _oMissing, ref _oMissing);
    }

    private void ReplaceText(_Document doc, string find, string replace, WdParagraphAlignment alignment)
    {
      Range range = doc.Content;
      if (FindPlaceholder(range, find))
      {
        range.Text = replace;
        range.ParagraphFormat.Alignment = alignment;
        _filled = range.End;
      }
    }

    /// <summary>
    /// Puts the text in just after the placeholder, ahead of the text put in before it (the callers go
    /// through sections and observations from last to first), in bold when bold is 1.
    /// </summary>
    private void AppendText(_Document doc, string find, string text, int bold)
    {
      Range range = doc.Content;
      if (FindPlaceholder(range, find))
      {
        object end = WdCollapseDirection.wdCollapseEnd;
        range.Collapse(ref end);
        range.InsertBefore(text);
        range.Font.Bold = bold;
      }
    }

    /// <summary>
    /// Puts the picture in just after the placeholder, as AppendText does with text.
    /// </summary>
    private void InsertImage(_Document doc, string file, string find)
    {
      Range range = doc.Content;
      if (FindPlaceholder(range, find))
      {
        object end = WdCollapseDirection.wdCollapseEnd;
        range.Collapse(ref end);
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
