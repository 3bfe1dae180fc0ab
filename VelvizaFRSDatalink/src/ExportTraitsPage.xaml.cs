/*
 * Page that writes traits to a CSV file through the TraitExportController it receives, which also
 * supplies and remembers the output path. The Export command stays disabled until the path box
 * holds text with no invalid path characters. On export, an existing file is first moved aside to
 * a .bak copy. The controller then writes the new file, and the copy is deleted after success. The
 * page disposes the controller when it unloads, so each page instance needs its own controller.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Velviza.FRS.Datalink.Base.Exceptions;
using Velviza.FRS.Datalink.Base.Logic;
using Velviza.FRS.Datalink.Base.Resources;

namespace Velviza.FRS.Datalink
{
    /// <summary>
    /// Interaction logic for ExportTraitsPage.xaml
    /// </summary>
    public partial class ExportTraitsPage : Page
    {
        /// <summary>
        /// Owned by this page and disposed in OnPageUnloaded.
        /// </summary>
        private readonly TraitExportController _traitExportController;

        public ExportTraitsPage(TraitExportController traitExportController)
        {
            InitializeComponent();
            _traitExportController = traitExportController;
            // Starts from the controller's remembered path; OnBrowseClick writes a newly chosen
            // path back to it.
            outputFile.Text = _traitExportController.ExportPath;
        }

        //Close Page
        void CloseButtonCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Enables Export only for a non-empty path with no characters from
        /// Path.GetInvalidPathChars; it does not check that the folder exists.
        /// </summary>
        void ExportCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(outputFile.Text))
            {
                e.CanExecute = false;
                return;
            }

            if (outputFile.Text.IndexOfAny(Path.GetInvalidPathChars()) != -1)
            {
                e.CanExecute = false;
                return;
            }

            e.CanExecute = true;
        }

        void OnExportButtonClicked(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // For C:\Data\traits.csv the backup is C:\Data\traits.csv.bak, in the same folder
                // as the target.
                var backupFile = outputFile.Text + ".bak";

                // Tag holds the path last picked in the save dialog; while the box still matches
                // it, the file was chosen there, so only a typed or edited path gets this extra
                // overwrite question.
                if ((string)outputFile.Tag != outputFile.Text && File.Exists(outputFile.Text))
                {
                    string message =
                        "The selected output file already exists. Would you like to overwrite it?";

                   System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(message, "File Already Exists",
                        System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Question);

                    if (result == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }

                    // File.Move throws if the .bak file already exists, so any stale
                    // .bak is removed first; only TraitExportException is caught below.
                    if (File.Exists(backupFile))
                    {
                        File.Delete(backupFile);
                    }
                    File.Move(outputFile.Text, backupFile);
                }
                else if (File.Exists(outputFile.Text))
                {
                    if (File.Exists(backupFile))
                    {
                        File.Delete(backupFile);
                    }
                    File.Move(outputFile.Text, backupFile);
                }

                // A TraitExportException from here skips the cleanup below, so the previous file
                // stays under its .bak name.
                _traitExportController.ExportTraits(outputFile.Text);

                System.Windows.Forms.MessageBox.Show("The traits were successfully exported.", ResourceFetcher.GetResourceString("FRSSuiteManager"));

                // The backup is removed only after both the export and the success message have
                // completed.
                if (File.Exists(backupFile))
                {
                    File.Delete(backupFile);
                }
            }
            catch (TraitExportException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, ResourceFetcher.GetResourceString("FRSSuiteManager"));
            }
        }

        void OnBrowseClick(object sender, RoutedEventArgs e)
        {
            using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog())
            {
                saveFileDialog.Filter = "CSV Files (*.csv)|*.csv";
                saveFileDialog.DefaultExt = ".csv";

                var outputFilePath = outputFile.Text;

                // Prefills the dialog only for a usable path; for a bare name such as traits.csv,
                // GetDirectoryName gives an empty string, Directory.Exists returns false, and the
                // dialog opens with its defaults.
                if (!string.IsNullOrEmpty(outputFilePath) && outputFilePath.IndexOfAny(Path.GetInvalidPathChars()) == -1 && Directory.Exists(Path.GetDirectoryName(outputFilePath)))
                {
                    saveFileDialog.FileName = Path.GetFileName(outputFilePath);
                    saveFileDialog.InitialDirectory = Path.GetDirectoryName(outputFilePath);
                }

                var result = saveFileDialog.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    outputFile.Text = saveFileDialog.FileName;
                    // Marks the path as chosen in the dialog, so OnExportButtonClicked skips its
                    // own overwrite prompt.
                    outputFile.Tag = saveFileDialog.FileName;
                    _traitExportController.ExportPath = outputFile.Text;
                }
            }
        }

        void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            if (_traitExportController != null)
            {
                // MainWindow builds a new controller on each SaveTraits click, so disposing it
                // here does not affect a later visit.
                _traitExportController.Dispose();
            }
        }
    }
}
