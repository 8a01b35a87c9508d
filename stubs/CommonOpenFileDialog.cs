// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog (Windows API Code Pack),
// which no package served here holds. Only the members MangaBook calls; it hands on to the
// framework's own dialogs: Microsoft.Win32.OpenFileDialog picks a file,
// System.Windows.Forms.FolderBrowserDialog picks a folder.
namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None,
        Ok,
        Cancel
    }

    public class CommonOpenFileDialog
    {
        /// <summary>
        /// True picks a folder instead of a file.
        /// </summary>
        public bool IsFolderPicker { get; set; }

        /// <summary>
        /// The path picked, once ShowDialog has answered Ok.
        /// </summary>
        public string FileName { get; private set; } = "";

        public CommonFileDialogResult ShowDialog()
        {
            if (IsFolderPicker)
            {
                using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
                {
                    if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) { return CommonFileDialogResult.Cancel; }
                    FileName = dialog.SelectedPath;
                }
            }
            else
            {
                var dialog = new Microsoft.Win32.OpenFileDialog();
                if (dialog.ShowDialog() != true) { return CommonFileDialogResult.Cancel; }
                FileName = dialog.FileName;
            }
            return CommonFileDialogResult.Ok;
        }
    }
}
