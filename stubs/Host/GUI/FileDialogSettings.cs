// Stand-in for the host framework (GUI library): the description of a host file dialog.
using System.Collections.Generic;
using System.IO;

namespace GUILibraryInterfaces.DialogBox
{
    /// <summary>
    /// What a file dialog shows (open or save, folder, file name, filter) and what was chosen in it.
    /// </summary>
    public class FileDialogSettings
    {
        public FileDialogSettings(string kind, string initialDirectory, string fileName, string filter, bool multiSelect)
        {
            Kind = kind;
            InitialDirectory = initialDirectory;
            FileName = fileName;
            Filter = filter;
            MultiSelect = multiSelect;
        }

        /// <summary>
        /// "OpenFileDialog" or "SaveFileDialog".
        /// </summary>
        public string Kind { get; private set; }

        public bool IsSave
        {
            get { return Kind == "SaveFileDialog"; }
        }

        public string InitialDirectory { get; private set; }

        public string FileName { get; private set; }

        /// <summary>
        /// The filter as given, "Text|pattern|Text|pattern...".
        /// </summary>
        public string Filter { get; private set; }

        public bool MultiSelect { get; private set; }

        /// <summary>
        /// The chosen file; null until the dialog was confirmed.
        /// </summary>
        public string SelectedFile { get; internal set; }

        /// <summary>
        /// The 0-based index of the chosen filter.
        /// </summary>
        public int FilterIndex { get; internal set; }

        /// <summary>
        /// The complete "Text|pattern" pairs of Filter joined again; an incomplete pair is left out.
        /// </summary>
        internal string ValidFilter()
        {
            List<string> pairs = new List<string>();
            string[] parts = (Filter ?? string.Empty).Split('|');
            for (int i = 0; i + 1 < parts.Length; i += 2)
            {
                if (parts[i].Trim().Length > 0 && parts[i + 1].Trim().Length > 0)
                {
                    pairs.Add(parts[i] + "|" + parts[i + 1]);
                }
            }
            return string.Join("|", pairs);
        }

        /// <summary>
        /// The index of the first filter whose pattern matches the file's extension, else 0.
        /// </summary>
        internal int FilterIndexOf(string file)
        {
            string extension = Path.GetExtension(file ?? string.Empty).ToLowerInvariant();
            string[] parts = ValidFilter().Split('|');
            for (int i = 1; i < parts.Length; i += 2)
            {
                foreach (string pattern in parts[i].Split(';'))
                {
                    string patternExtension = Path.GetExtension(pattern.Trim()).TrimEnd('*').ToLowerInvariant();
                    if (extension.Length > 0 && patternExtension == extension)
                    {
                        return i / 2;
                    }
                }
            }
            return 0;
        }
    }
}
