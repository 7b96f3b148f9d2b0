// Stand-in for the Windows shell's common file dialog (Microsoft.WindowsAPICodePack.Dialogs): only the folder
// picker the plug-in uses, shown through WinForms' FolderBrowserDialog.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult { None = 0, Ok = 1, Cancel = 2 }

    public class CommonOpenFileDialog
    {
        public string InitialDirectory { get; set; }
        public bool IsFolderPicker { get; set; }
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            using (var dlg = new FolderBrowserDialog { SelectedPath = InitialDirectory ?? "" })
            {
                if (dlg.ShowDialog() != DialogResult.OK) return CommonFileDialogResult.Cancel;
                FileName = dlg.SelectedPath;
                return CommonFileDialogResult.Ok;
            }
        }
    }
}
