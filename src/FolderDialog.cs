using System;
using System.Windows.Forms;

namespace ColorfulDiskClean
{
    /// <summary>
    /// The folder picker for a scan, over the Windows Forms FolderBrowserDialog.
    /// </summary>
    public class FolderDialog
    {
        public String Path = "";

        /// <summary>
        /// Shows the dialog and returns its result; Path is the folder chosen.
        /// </summary>
        public DialogResult DisplayDialog()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                DialogResult result = dialog.ShowDialog();
                Path = dialog.SelectedPath;
                return result;
            }
        }
    }
}
