// Stand-in for the ExtendedTextBox library's ExtTextBox: a multi-line WinForms TextBox with casing,
// wrapping, a changed-text colour and an alphanumeric key filter. There is no spell checker here.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ExtendedTextBox
{
    public class ExtTextBox : TextBox
    {
        public enum TextTypes { Normal, Text, alpha_numeric }

        public ExtTextBox()
        {
            Multiline = true;
        }

        public CharacterCasing TextCase { get => CharacterCasing; set => CharacterCasing = value; }

        public bool Wrapping { get => WordWrap; set => WordWrap = value; }

        public bool SpellCheck { get; set; }

        public string OriginalText { get; set; } = "";

        /// <summary>Back colour while Text differs from OriginalText; Empty leaves the colour alone.</summary>
        public Color ChangedColour { get; set; }

        public TextTypes TextType { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (TextType == TextTypes.alpha_numeric && !char.IsLetterOrDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar != ' ')
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!ChangedColour.IsEmpty)
            {
                BackColor = Text != OriginalText ? ChangedColour : SystemColors.Window;
            }
            base.OnTextChanged(e);
        }
    }
}
