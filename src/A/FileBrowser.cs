namespace A;
using System.Collections.Generic;
using System.Windows.Forms;

// The folder and file picker: ShowFolderDialog shows a folder dialog and GetSelectedFolder gives the folder
// chosen; ShowFileDialog lets the user pick song files and GetSelectedFiles gives them.
internal sealed class FileBrowser
{
    private string folder = string.Empty;
    private List<string> files;

    internal DialogResult ShowFolderDialog()
    {
        using (FolderBrowserDialog dialog = new FolderBrowserDialog())
        {
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                folder = dialog.SelectedPath;
            }
            return result;
        }
    }

    internal string GetSelectedFolder()
    {
        return folder;
    }

    internal DialogResult ShowFileDialog()
    {
        using (OpenFileDialog dialog = new OpenFileDialog())
        {
            dialog.Multiselect = true;
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                files = new List<string>(dialog.FileNames);
            }
            return result;
        }
    }

    internal List<string> GetSelectedFiles()
    {
        return files;
    }
}
