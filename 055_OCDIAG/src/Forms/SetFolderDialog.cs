using System.Windows.Forms;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Lets the user pick a folder, starting at a given one.
    /// </summary>
    public class SetFolderDialog
    {
        private string _selectedFolder = null;

        /// <summary>
        /// Returns true when the user confirms a folder with OK.
        /// </summary>
        public bool show(string folder, string description, bool showNewFolderButton)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = folder;
                dialog.Description = description;
                dialog.ShowNewFolderButton = showNewFolderButton;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    _selectedFolder = dialog.SelectedPath;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The folder confirmed last; null until then.
        /// </summary>
        public string getSelectedFolder()
        {
            return _selectedFolder;
        }
    }
}
