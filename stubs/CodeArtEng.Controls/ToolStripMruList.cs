// Stand-in for CodeArtEng.Controls' ToolStripMruList: a menu item whose drop-down lists the most
// recently used files, newest first, and raises RecentFileClicked with the chosen file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CodeArtEng.Controls
{
    public class RecentFileClickedEventArgs : EventArgs
    {
        public RecentFileClickedEventArgs(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
    }

    public class ToolStripMruList : ToolStripMenuItem
    {
        private readonly List<string> _files = new List<string>();
        private int _mruListSize = 10;

        public event EventHandler<RecentFileClickedEventArgs> RecentFileClicked;

        /// <summary>Longer paths are shown shortened to this many characters, keeping their end.</summary>
        public int MaxPathLength { get; set; } = 50;

        public int MruListSize
        {
            get => _mruListSize;
            set { _mruListSize = value; Rebuild(); }
        }

        public string[] RecentFileList
        {
            get => _files.ToArray();
            set
            {
                _files.Clear();
                _files.AddRange((value ?? new string[0]).Where(f => !string.IsNullOrWhiteSpace(f)).Distinct(StringComparer.OrdinalIgnoreCase));
                Rebuild();
            }
        }

        public void AddRecentFileToMruList(string fileName)
        {
            _files.RemoveAll(f => string.Equals(f, fileName, StringComparison.OrdinalIgnoreCase));
            _files.Insert(0, fileName);
            Rebuild();
        }

        private void Rebuild()
        {
            if (_files.Count > _mruListSize)
            {
                _files.RemoveRange(_mruListSize, _files.Count - _mruListSize);
            }

            DropDownItems.Clear();
            for (int i = 0; i < _files.Count; i++)
            {
                string file = _files[i];
                string shown = file.Length > MaxPathLength ? "..." + file.Substring(file.Length - MaxPathLength + 3) : file;
                var item = new ToolStripMenuItem($"&{(i + 1) % 10} {shown}") { ToolTipText = file };
                item.Click += (s, e) => RecentFileClicked?.Invoke(this, new RecentFileClickedEventArgs(file));
                DropDownItems.Add(item);
            }
            Enabled = _files.Count > 0;
        }
    }
}
