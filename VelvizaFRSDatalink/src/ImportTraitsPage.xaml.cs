/*
 * Lets the user pick a CSV file and import its traits through a TraitImportController passed in by
 * the caller. The Import command is enabled only for a non-empty path without invalid path
 * characters. The browse dialog starts from the current path or from the controller's remembered
 * ImportDirectory, and it writes the chosen directory back to that property. The page disposes the
 * controller when it unloads.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Forms;
using Velviza.FRS.Datalink.Base.Logic;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Logger;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Velviza.FRS.Datalink
{
    /// <summary>
    /// Interaction logic for ImportTraitsPage.xaml
    /// </summary>
    public partial class ImportTraitsPage : Page
    {
        private readonly TraitImportController _traitImportController;

        public ImportTraitsPage(TraitImportController traitImportController)
        {
            InitializeComponent();
            _traitImportController = traitImportController;
        }

        private void CloseButtonCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ImportCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(inputFile.Text))
            {
                e.CanExecute = false;
                return;
            }

            // Only the characters are checked here; whether the file exists is not checked.
            var invalidChars = Path.GetInvalidPathChars();

            if (inputFile.Text.IndexOfAny(invalidChars) != -1)
            {
                e.CanExecute = false;
                return;
            }

            e.CanExecute = true;
        }

        private void OnImportButtonClicked(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Only TraitImportException is caught and shown with the title "Import Failure";
                // other exceptions are not handled in this method.
                _traitImportController.Import(inputFile.Text);
                MessageBox.Show("The traits were successfully imported.");
            }
            catch (TraitImportException traitImportException)
            {
                MessageBox.Show(traitImportException.Message, "Import Failure");
            }
        }

        private void OnBrowseClick(object sender, System.Windows.RoutedEventArgs e)
        {
            using(var dialog = new OpenFileDialog())
            { 
                dialog.Filter = "CSV Files (*.csv)|*.csv";
                dialog.DefaultExt = ".csv";

                var currentFile = inputFile.Text;
                var invalidChars = Path.GetInvalidPathChars();
                // A typed path is reused only if it is non-empty, has no invalid characters and
                // its directory exists; a bare name such as "traits.csv" has an empty directory
                // part, so Directory.Exists is false and neither dialog field is set.
                if (string.IsNullOrEmpty(currentFile) == false && currentFile.IndexOfAny(invalidChars) == -1)
                {
                    //Verify that the directory part is valid and the directory exists.
                    if (Directory.Exists(Path.GetDirectoryName(currentFile)))
                    {
                        dialog.FileName = Path.GetFileName(currentFile);
                        dialog.InitialDirectory = Path.GetDirectoryName(currentFile);                                                
                    }
                }
                else //No file set yet, if a previous directory has been set use that, otherwise let the dialog use a default.
                {
                    // Reached only when the box is empty or holds invalid characters; a valid path
                    // whose directory is missing does not fall back to ImportDirectory.
                    dialog.InitialDirectory = _traitImportController.ImportDirectory;
                }

                var dialogResult = dialog.ShowDialog();

                if (dialogResult == DialogResult.OK)
                {
                    if (string.IsNullOrEmpty(dialog.FileName) == false)
                    {
                        inputFile.Text = dialog.FileName;
                        inputFile.Tag = dialog.FileName;

                        //remember the import directory for later.
                        _traitImportController.ImportDirectory = Path.GetDirectoryName(inputFile.Text);
                    }
                }

            }
        }

        private static void WriteErrorToLog(Exception exception)
        {
            // Logs the exception's full type name, message and stack trace.
            ErrorLogger.WriteErrorToLog(exception.GetType().ToString(), exception.Message, exception.StackTrace);
        }

        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            // Disposes the controller passed to the constructor each time the page unloads.
            _traitImportController.Dispose();
        }
    }
}
