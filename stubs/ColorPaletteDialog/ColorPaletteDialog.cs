// Stand-in for the ColorPaletteDialog colour picker: the choice is made in WinForms' ColorDialog.
using System;
using System.Drawing;
using System.Windows.Forms;

public class ColorPaletteDialog : IDisposable
{
    private readonly ColorDialog _dialog = new ColorDialog { FullOpen = true };

    /// <summary>x and y are where the caller would like the palette; ColorDialog places itself.</summary>
    public ColorPaletteDialog(int x, int y)
    {
    }

    public Color Color => _dialog.Color;

    public DialogResult DialogResult { get; private set; } = DialogResult.None;

    public DialogResult ShowDialog() => DialogResult = _dialog.ShowDialog();

    public void Dispose() => _dialog.Dispose();
}
