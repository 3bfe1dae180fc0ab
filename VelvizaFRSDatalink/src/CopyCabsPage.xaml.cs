/*
 * A page that lets the user choose an output folder and copies the CAB file of every deployable
 * application found under the "Deploy" folder beside the running assembly. Command CanExecute
 * checks gate the copy on the folder text. The execute handler creates the folder if needed and
 * reports the outcome in message boxes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Velviza.FRS.Datalink.Base.Deploy;

namespace Velviza.FRS.Datalink
{
    /// <summary>
    /// Interaction logic for CopyCabsPage.xaml.
    /// </summary>
    public partial class CopyCabsPage : Page
    {
        #region Constructor

        public CopyCabsPage()
        {
            InitializeComponent();
        }

        #endregion
        #region Event Handlers

        private void OnCloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Copy stays disabled while the output path is empty or has invalid path characters, so
        /// the handler below never gets those.
        /// </summary>
        private void OnCanExecuteCopyCabs(object sender, CanExecuteRoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.outputDirectory.Text))
            {
                e.CanExecute = false;
                return;
            }

            // Only invalid path characters are tested here; a folder that does not exist yet is
            // still accepted and is created on execute, where a path it cannot make is reported.
            if (this.outputDirectory.Text.IndexOfAny(Path.GetInvalidPathChars()) != -1)
            {
                e.CanExecute = false;
                return;
            }

            e.CanExecute = true;
        }

        /// <summary>
        /// Only an OK result changes the text box, so a cancelled dialog keeps the previous path.
        /// </summary>
        private void OnBrowseDirectoryClick(object sender, RoutedEventArgs e)
        {
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                DialogResult dialogResult = folderBrowserDialog.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    this.outputDirectory.Text = folderBrowserDialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Every failure is reported in a message box and ends the handler; exception types not
        /// caught here propagate.
        /// </summary>
        private void OnCopyCabsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The four caught exception types cover a path that cannot be created; only a
            // permission failure gets its own wording.
            if (!Directory.Exists(this.outputDirectory.Text))
            {
                try
                {
                    Directory.CreateDirectory(this.outputDirectory.Text);
                }
                catch (IOException ioException)
                {
                    System.Windows.Forms.MessageBox.Show(
                        "The output directory could not be created. Please enter a new output directory.");
                    return;
                }
                catch (ArgumentException argumentException)
                {
                    System.Windows.Forms.MessageBox.Show(
                        "The output directory could not be created. Please enter a new output directory.");
                    return;
                }
                catch (NotSupportedException notSupportedException)
                {
                    System.Windows.Forms.MessageBox.Show(
                        "The output directory could not be created. Please enter a new output directory.");
                    return;
                }
                catch (UnauthorizedAccessException uaException)
                {
                    System.Windows.Forms.MessageBox.Show(
                        "Permissions was denied to create the folder. Please enter a new ouput directory.");
                    return;
                }
            }

            var fullPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            fullPath = fullPath.Replace("file:\\", string.Empty);
            fullPath = Path.Combine(fullPath, "Deploy");

            var deployableAppFinder = new DeployableApplicationFinder(fullPath);
            // The finder scans the Deploy folder before its DeployableApplications list is read
            // below.
            deployableAppFinder.FindDeployableApplications();

            try
            {
                // Copies overwrite files of the same name. The first failure stops the loop and
                // leaves the earlier copies in place, and the success message appears only after
                // all copies finish.
                foreach (DeployableApplication deployableApp in deployableAppFinder.DeployableApplications)
                {
                    string cabSourcePath = deployableApp.Cab.FullCabPath;
                    string cabDestinationPath = Path.Combine(this.outputDirectory.Text, deployableApp.Cab.CabFileName);

                    File.Copy(cabSourcePath, cabDestinationPath, true);
                }

                System.Windows.Forms.MessageBox.Show("The cabs were successfully copied to the output folder.");
            }
            catch (IOException ioException)
            {
                System.Windows.Forms.MessageBox.Show("An error occurred while copying the cabs.");
                return;
            }
            catch(UnauthorizedAccessException unException)
            {
                System.Windows.Forms.MessageBox.Show("An error occurred while copying the cabs. Permission was denied to the output folder.");
                return;
            }
        }

        #endregion
    }
}
