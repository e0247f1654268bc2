using System.Windows.Forms;

namespace Lorvolia
{
    /// <summary>
    /// Helper class for ComboBox entries with display value separate from actual value.
    /// </summary>
    public class ComboboxItem
    {
        /// <summary>
        /// Class for Key/Value pairing of combobox entries.
        /// </summary>
        public ComboboxItem(string text, string value, string tag = null)
        {
            // Two string arguments bind to this overload rather than the object one; both store
            // the same fields.
            Text = text;
            Value = value;
            // A null tag leaves Tag at its default, which is also null.
            if (tag != null) Tag = tag;
        }

        /// <summary>
        /// Class for combobox entries with text and an arbitrary value
        /// </summary>
        public ComboboxItem(string text, object value, object tag = null)
        {
            Text = text;
            Value = value;
            if (tag != null) Tag = tag;
        }

        /// <summary>Text displayed in combobox</summary>
        public string Text { get; set; }

        /// <summary>Value associated with this combobox item</summary>
        public object Value { get; set; }

        /// <summary>Tag</summary>
        public object Tag { get; set; }

        /// <summary>
        /// Returns a string that represents this object.
        /// </summary>
        public override string ToString()
        {
            // A ComboBox with no DisplayMember shows ToString(), so Text is what appears in the
            // list.
            return Text;
        }
    }
}
