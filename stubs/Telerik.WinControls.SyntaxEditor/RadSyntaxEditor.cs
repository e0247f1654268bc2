// Stands in for Telerik UI for WinForms' RadSyntaxEditor (Telerik.WinControls.SyntaxEditor.dll) as
// FrmXMLImport's "Edit XML" uses it: a text document shown for editing in a Windows Forms
// RichTextBox, coloured by the registered classification taggers, with select-all and reading of
// the selection. Folding regions are not drawn.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinForms.SyntaxEditor.Core.Tagging;
using Telerik.WinForms.SyntaxEditor.Core.Text;

namespace Telerik.WinControls.UI
{
    public class RadSyntaxEditor : Control
    {
        private readonly RichTextBox _textBox = new RichTextBox { Dock = DockStyle.Fill, WordWrap = false, DetectUrls = false, AcceptsTab = true, Font = new Font(FontFamily.GenericMonospace, 10F) };
        private TextDocument _document;

        public RadSyntaxEditor()
        {
            Controls.Add(_textBox);
            SyntaxEditorElement = new RadSyntaxEditorElement(_textBox);
            TaggersRegistry = new TaggersRegistry(this);
        }

        public TextDocument Document
        {
            get { return _document; }
            set
            {
                // Typed edits are never written back to this TextDocument. Colouring is redone
                // only here and in RegisterTagger, not as the user types. In Telerik's control the
                // document holds the edited text and tagging follows each change.
                _document = value;
                _textBox.Text = value.Text;
                Colour();
            }
        }

        public RadSyntaxEditorElement SyntaxEditorElement { get; }

        public TaggersRegistry TaggersRegistry { get; }

        public void SelectAll()
        {
            _textBox.SelectAll();
        }

        internal void Colour()
        {
            string text = _textBox.Text;
            _textBox.SelectAll();
            _textBox.SelectionColor = ForeColor;
            foreach (var tagger in TaggersRegistry.Taggers)
            {
                foreach (var span in tagger.GetColouredSpans(text))
                {
                    _textBox.Select(span.Start, span.Length);
                    _textBox.SelectionColor = span.Colour;
                }
            }
            _textBox.Select(0, 0);
        }
    }

    public class RadSyntaxEditorElement
    {
        internal RadSyntaxEditorElement(RichTextBox textBox)
        {
            Selection = new Selection(textBox);
        }

        public Selection Selection { get; }
    }

    public class Selection
    {
        private readonly RichTextBox _textBox;

        internal Selection(RichTextBox textBox)
        {
            _textBox = textBox;
        }

        public string GetSelectedText()
        {
            return _textBox.SelectedText;
        }
    }

    public class TaggersRegistry
    {
        private readonly RadSyntaxEditor _editor;
        internal readonly List<ITagger> Taggers = new List<ITagger>();

        internal TaggersRegistry(RadSyntaxEditor editor)
        {
            _editor = editor;
        }

        public void RegisterTagger<T>(ITagger<T> tagger) where T : ITag
        {
            Taggers.Add(tagger);
            _editor.Colour();
        }
    }
}

namespace Telerik.WinForms.SyntaxEditor.Core.Text
{
    public class TextDocument
    {
        public TextDocument(System.IO.TextReader reader)
        {
            Text = reader.ReadToEnd();
        }

        internal string Text { get; }
    }
}

namespace Telerik.WinForms.SyntaxEditor.Core.Tagging
{
    public interface ITag
    {
    }

    public class ClassificationTag : ITag
    {
    }

    public class FoldingRegionTag : ITag
    {
    }

    public interface ITagger
    {
        /// <summary>Spans of the text to draw in a colour of their own.</summary>
        IEnumerable<(int Start, int Length, Color Colour)> GetColouredSpans(string text);
    }

    public interface ITagger<T> : ITagger where T : ITag
    {
    }
}

namespace Telerik.WinForms.Controls.SyntaxEditor.Taggers
{
    using System.Text.RegularExpressions;
    using Telerik.WinControls.UI;

    /// <summary>Colours XML: element names, attribute names, attribute values and comments.</summary>
    public class XmlTagger : ITagger<ClassificationTag>
    {
        private static readonly Regex Token = new Regex(@"(?<comment><!--.*?-->)|(?<=</?)(?<element>[\w:.-]+)|(?<attribute>[\w:.-]+)(?==\s*[""'])|(?<value>""[^""]*""|'[^']*')", RegexOptions.Singleline);

        public XmlTagger(RadSyntaxEditorElement editor)
        {
        }

        public IEnumerable<(int Start, int Length, Color Colour)> GetColouredSpans(string text)
        {
            foreach (Match match in Token.Matches(text))
            {
                Color colour = match.Groups["comment"].Success ? Color.Green : match.Groups["element"].Success ? Color.Blue : match.Groups["attribute"].Success ? Color.Red : Color.Brown;
                yield return (match.Index, match.Length, colour);
            }
        }
    }

    /// <summary>Marks element regions for folding; this stand-in draws no folding, so it colours nothing.</summary>
    public class XmlFoldingTagger : ITagger<FoldingRegionTag>
    {
        public XmlFoldingTagger(RadSyntaxEditorElement editor)
        {
        }

        public IEnumerable<(int Start, int Length, Color Colour)> GetColouredSpans(string text)
        {
            yield break;
        }
    }
}
