/*
 * Lets the user build import maps from CSV and 2D TXT data files and create a map database for
 * each one. Every entry in mapFileList carries its ImportMapAttributes in its Tag. Selecting an
 * entry makes that object the current _importMapAttributes, which the combo boxes, the identifier
 * and trait list boxes and the description box then read and write. Moving names between the two
 * list boxes is copied back into the attributes' name lists after every move. CreateAllClick then
 * goes through all listed entries in order and builds a map for each, asking first before it
 * replaces an existing map database file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.DataImport;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Datalink.Base;
using Velviza.FRS.Datalink.Base.Logic;
using Velviza.FRS.Datalink.Base.Resources;
using Velviza.FRS.Datalink.Base.Types;
using Velviza.FRS.Logger;
using ImportType = Velviza.Frs.Database.DataImport.Import.ImportType;

namespace Velviza.FRS.Datalink {
    /// <summary>
    /// Interaction logic for ImportCreateMaps.xaml
    /// </summary>
    public partial class ImportCreateMaps : Page {
        #region Constants
        /// <summary>
        /// These extensions are passed to GetLocalFiles when scanning the import directory. They
        /// have no leading dot, unlike the ".csv" suffix test in AddFiles_Click.
        /// </summary>
        private const string DefaultCsvExtension = "csv";
        private const string DefaultTxtExtension = "txt";
        #endregion

        #region Fields
        /// <summary>
        /// Built with a null argument. Here it is used only to list files in the import directory.
        /// </summary>
        private readonly FileUtilities _fileUtilites;
        /// <summary>
        /// Reused as a buffer: it holds the CSV file list first, then is cleared and replaced by
        /// the TXT file list.
        /// </summary>
        private List<DataFileInfo> _localFiles;
        /// <summary>
        /// Shared preferences singleton that supplies the import and map folders; AddFiles_Click
        /// writes the import folder back and saves it.
        /// </summary>
        private readonly Preferences _preferences;
        /// <summary>
        /// Attributes of the map the user is working on; it stays null until an entry is selected
        /// or CreateAllClick runs. Most handlers dereference it without a check, so they rely on a
        /// selection having been made first.
        /// </summary>
        private ImportMapAttributes _importMapAttributes;
        public List<Trait> TraitList;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor ImportCreateMaps
        /// </summary>
        public ImportCreateMaps() {
            // Must run before anything else so that the named controls used by every handler
            // exist.
            InitializeComponent();

            _fileUtilites = new FileUtilities(null);
            _preferences = Preferences.Instance;
        }

        /// <summary>
        /// CommandBindingCanExecute
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e) {
            // Always true, so every command routed through this binding is always enabled.
            e.CanExecute = true;
        }
        #endregion

        #region Methods
        /// <summary>
        /// LoadLocalMaps
        /// </summary>
        private void LoadLocalMaps() {
            //----------CSV --------------
            _localFiles = _fileUtilites.GetLocalFiles(_preferences.ImportDirectory, DefaultCsvExtension);

            // Each CSV file becomes one list entry. If one file fails, its error is reported and
            // logged and the loop moves on, so one bad file does not stop the others from loading.
            foreach(var dataFileInfo in _localFiles) {
                try {
                    var importMapAttributes = new ImportMapAttributes {
                        MapType = ImportType.RangeRowCsv, MyMapsFolder = _preferences.MapDirectory, MapName = dataFileInfo.Name, MapImportFile = dataFileInfo.FullPath
                    };

                    // Reads the file itself; if it throws, the entry below is never created, so
                    // unreadable files never appear in the list.
                    importMapAttributes.UpdateMapAttributesFromFile();

                    var listBoxItem = new ListBoxItem {
                        Tag = importMapAttributes, Content = dataFileInfo.Name
                    };

                    // Wiring Selected here is what makes clicking an entry fill the detail
                    // controls through MapItemSelected.
                    listBoxItem.Selected += MapItemSelected;

                    mapFileList.Items.Add(listBoxItem);
                } catch(TraitException traitException) {
                    // For the CSV path this message is a fixed English string rather than a
                    // resource string.
                    System.Windows.MessageBox.Show(string.Format("Error Header Column Empty in File: {0}", dataFileInfo.Name));
                    WriteErrorToLog(traitException);
                } catch(InvalidRangeRowException exception) {
                    System.Windows.MessageBox.Show(string.Format(ResourceFetcher.GetResourceString("InvalidCsvFileFormat"), dataFileInfo.Name, exception.Message), ResourceFetcher.GetResourceString("FRSSuiteManager"));
                    WriteErrorToLog(exception);
                } catch(Exception ex) {
                    // Any other failure is only logged; the user sees no message, and the file is
                    // silently left out of the list.
                    WriteErrorToLog(ex);
                }
            }

            // Cleared before the second scan so the TXT pass starts from a fresh list.
            _localFiles.Clear();

            //----------TXT ( 2D MAP)--------------

            _localFiles = _fileUtilites.GetLocalFiles(_preferences.ImportDirectory, DefaultTxtExtension);

            // Same steps as the CSV pass, but each file is typed RangeRowTxt, a two-dimensional
            // map.
            foreach(var dataFileInfo in _localFiles) {
                try {
                    var importMapAttributes = new ImportMapAttributes {
                        MapType = ImportType.RangeRowTxt, MyMapsFolder = _preferences.MapDirectory, MapName = dataFileInfo.Name, MapImportFile = dataFileInfo.FullPath
                    };
                    importMapAttributes.UpdateMapAttributesFromFile();
                    var listBoxItem = new ListBoxItem {
                        Tag = importMapAttributes, Content = dataFileInfo.Name
                    };

                    listBoxItem.Selected += MapItemSelected;

                    mapFileList.Items.Add(listBoxItem);
                } catch(InvalidRangeRowException exception) {
                    System.Windows.MessageBox.Show(string.Format(ResourceFetcher.GetResourceString("InvalidCsvFileFormat"), dataFileInfo.Name, exception.Message), ResourceFetcher.GetResourceString("FRSSuiteManager"));
                    WriteErrorToLog(exception);
                } catch(TraitException traitException) {
                    System.Windows.MessageBox.Show(string.Format(ResourceFetcher.GetResourceString("InvalidCsvFileFormat"), dataFileInfo.Name), ResourceFetcher.GetResourceString("FRSSuiteManager"));
                    WriteErrorToLog(traitException);
                } catch(Exception ex) {
                    WriteErrorToLog(ex);
                }
            }
        }

        /// <summary>
        /// FillInDetails fills in the labels of the textboxes display information.
        /// </summary>
        /// <param name="importMapAttributes">object passed in</param>
        private void FillInDetails(ImportMapAttributes importMapAttributes) {
            // Shows the six layout values (depth, width, start range and row, and the two
            // increments) as text. Called on selection, and again after a range or row column
            // change for CSV maps.
            textBoxRangesDeep.Text = importMapAttributes.MapRangesDeep.ToString();
            textBoxRowsWide.Text = importMapAttributes.MapRowsWide.ToString();
            textBoxStartRange.Text = importMapAttributes.MapStartRange.ToString();
            textBoxStartRow.Text = importMapAttributes.MapStartRow.ToString();
            textBoxRangeInc.Text = importMapAttributes.MapRangeInc.ToString();
            textBoxRowInc.Text = importMapAttributes.MapRowInc.ToString();
        }

        /// <summary>
        /// MoveIdentifiersToTraits_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveIdentifiersToTraits_Click(object sender, RoutedEventArgs e) {
            // Counts the selected identifiers first, so that when nothing is selected the user
            // gets a message and neither list is changed.
            int numberOfIdentifierItemsSelected = IdentifiersItemsSeleced();

            if(numberOfIdentifierItemsSelected <= 0) {
                System.Windows.MessageBox.Show("No identifiers selected to move.");
                return;
            }

            // Items are gathered here and removed in a second loop, because removing from Items
            // while a foreach runs over it would throw.
            var listBoxItemsToBeRemoved = new List<ListBoxItem>();

            foreach(ListBoxItem listBoxItem in listBoxIdentifiers.Items) {
                if(listBoxItem.IsSelected) {
                    listBoxItemsToBeRemoved.Add(listBoxItem);
                    // A new ListBoxItem is made with only the Content, since one WPF element
                    // cannot sit in two list boxes at once.
                    var newListBoxItem = new ListBoxItem {
                        Content = listBoxItem.Content
                    };
                    listBoxTraits.Items.Add(newListBoxItem);
                }
            }

            foreach(var listBoxItem in listBoxItemsToBeRemoved) {
                listBoxIdentifiers.Items.Remove(listBoxItem);
            }

            // Pushes both list boxes back into the attributes. For example, identifiers [A, B, C]
            // with B selected become [A, C], and B is added at the end of the traits.
            FillIdentifiersAndTraitsFromListbox();
        }

        /// <summary>
        /// MoveTraitsToIdentifiers_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveTraitsToIdentifiers_Click(object sender, RoutedEventArgs e) {
            // Mirror of MoveIdentifiersToTraits_Click in the other direction, with the same
            // collect-then-remove order and the same sync at the end.
            int numberOfIdentifierItemsSelected = TraitsItemsSeleced();

            if(numberOfIdentifierItemsSelected <= 0) {
                System.Windows.MessageBox.Show("No traits selected to move.");
                return;
            }

            var listBoxItemsToBeRemoved = new List<ListBoxItem>();

            foreach(ListBoxItem listBoxItem in listBoxTraits.Items) {
                if(listBoxItem.IsSelected) {
                    listBoxItemsToBeRemoved.Add(listBoxItem);
                    var newListBoxItem = new ListBoxItem {
                        Content = listBoxItem.Content
                    };
                    listBoxIdentifiers.Items.Add(newListBoxItem);
                }
            }

            foreach(var listBoxItem in listBoxItemsToBeRemoved) {
                listBoxTraits.Items.Remove(listBoxItem);
            }

            FillIdentifiersAndTraitsFromListbox();
        }

        /// <summary>
        /// CreateAllClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CreateAllClick(object sender, RoutedEventArgs e) {
            //Show import progress..
            progressText.Visibility = Visibility.Visible;
            progressBar.Visibility = Visibility.Visible;
            progressText.Text = "Importing data....";

            // One progress step per entry. The counter starts at 1, so after the last entry the
            // value equals Maximum.
            int mapFileCount = mapFileList.Items.Count;
            progressBar.Maximum = mapFileCount;
            progressBar.Value = 0;

            var progressCounter = 1;
            bool isCreationSuccessful = false;

            foreach(ListBoxItem listBoxItem in mapFileList.Items) {
                var importMapAttributes = (ImportMapAttributes)listBoxItem.Tag;
                _importMapAttributes = importMapAttributes;
                // Builds the identifier and trait lists used for the import from the attributes
                // object itself.
                _importMapAttributes.CreateIdentifiersAndTraitsListForImport(importMapAttributes);

                bool doIt = true;
                // If a database already exists at the target path, the user is asked. Answering No
                // skips this map but still advances the progress bar.
                if(File.Exists(_importMapAttributes.MapImporter.MapDatabaseFilePath)) {
                    MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(ResourceFetcher.GetResourceString("MapAlreadyExistsReplace"), ResourceFetcher.GetResourceString("ConfirmDelete"), MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if(messageBoxResult == MessageBoxResult.No) {
                        doIt = false;
                    } else {
                        try {
                            // A failed delete is only logged, and map creation is still attempted
                            // afterwards.
                            File.Delete(_importMapAttributes.MapImporter.MapDatabaseFilePath);
                        } catch(IOException exception) {
                            ErrorLogger.WriteErrorToLog("IOException", exception.Message, exception.StackTrace);
                        }
                    }
                }

                if(doIt) {
                    // A return value of -1 means creation failed, and the user is told which map
                    // failed.
                    if(_importMapAttributes.CreateMapFromMapAttributes(importMapAttributes) == -1) {
                        System.Windows.MessageBox.Show(string.Format("Map creation failed - {0}.", importMapAttributes.MapName));
                        // This flag is overwritten on each attempted map, so it reflects only the
                        // last attempt. For example, fail, succeed, then skip leaves it true.
                        isCreationSuccessful = false;
                    } else {
                        isCreationSuccessful = true;
                    }
                }
                progressBar.Value = progressCounter++;
            }

            // The completion message appears only when the last attempted map succeeded; if the
            // last attempt failed, or every map was skipped, no message is shown.
            if(isCreationSuccessful) {
                progressText.Text = "Complete";
                System.Windows.MessageBox.Show("Map(s) created Successful.");
            }
            //Hide progress
            progressText.Visibility = Visibility.Hidden;
            progressBar.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// AddFiles_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddFiles_Click(object sender, RoutedEventArgs e) {
            // A WinForms file dialog that opens in the saved import folder.
            var openFileDialog = new System.Windows.Forms.OpenFileDialog {
                Filter = @"CSV File(.csv)|*.csv|2D Map File(.txt)|*.txt|All files|*.*", InitialDirectory = _preferences.ImportDirectory
            };

            System.Windows.Forms.DialogResult result = openFileDialog.ShowDialog();

            if(result == System.Windows.Forms.DialogResult.OK) {
                string pathAndFileName = openFileDialog.FileName;
                // The name without its extension becomes both the map name and the list text.
                // LoadLocalMaps instead uses dataFileInfo.Name.
                string fileName = Path.GetFileNameWithoutExtension(pathAndFileName);

                try {
                    // The lowercased full path is used both for the type test and as
                    // MapImportFile.
                    string lowerFileName = pathAndFileName.ToLower();

                    var importMapType = ImportType.RangeRowCsv;

                    // Any file not ending in .csv, including one picked through "All files", is
                    // treated as a 2D TXT map. For example, "Plot.CSV" becomes "plot.csv" and
                    // stays RangeRowCsv.
                    if(!lowerFileName.EndsWith(".csv"))
                        importMapType = ImportType.RangeRowTxt;

                    var importMapAttributes = new ImportMapAttributes {
                        MapType = importMapType, MyMapsFolder = _preferences.MapDirectory, MapName = fileName, MapImportFile = lowerFileName
                    };

                    importMapAttributes.UpdateMapAttributesFromFile();

                    var listBoxItem = new ListBoxItem {
                        Tag = importMapAttributes, Content = fileName
                    };

                    listBoxItem.Selected += MapItemSelected;

                    mapFileList.Items.Add(listBoxItem);

                    // The folder is saved only after the file loads without an exception, so the
                    // next dialog opens there.
                    _preferences.ImportDirectory = Path.GetDirectoryName(pathAndFileName);
                    _preferences.Save();
                } catch(InvalidRangeRowException exception) {
                    System.Windows.MessageBox.Show(string.Format(ResourceFetcher.GetResourceString("InvalidCsvFileFormat"), fileName, exception.Message), ResourceFetcher.GetResourceString("FRSSuiteManager"));
                    WriteErrorToLog(exception);
                } catch(TraitException exception) {
                    System.Windows.MessageBox.Show(string.Format(ResourceFetcher.GetResourceString("ErrorInFileHeader"), fileName), ResourceFetcher.GetResourceString("FRSSuiteManager"));
                    WriteErrorToLog(exception);
                } catch(Exception ex) {
                    WriteErrorToLog(ex);
                }
            }
        }

        /// <summary>
        /// MapItemSelected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MapItemSelected(object sender, RoutedEventArgs e) {
            // The handler is attached only to the map entries, so the sender is expected to be a
            // ListBoxItem carrying attributes in its Tag.
            var listBoxItem = sender as ListBoxItem;
            if(listBoxItem != null) {
                var importMapAttributes = (ImportMapAttributes)listBoxItem.Tag;
                _importMapAttributes = importMapAttributes;

                textBoxMapName.Text = importMapAttributes.MapName;
                textBoxMapDescription.Text = importMapAttributes.MapDescription;

                // CSV maps allow moving names between identifiers and traits; any other type
                // disables those controls.
                if(importMapAttributes.MapType == ImportType.RangeRowCsv) {
                    comboBoxType.SelectedIndex = 0;
                    EnableNon2DControls();
                } else {
                    comboBoxType.SelectedIndex = 1;
                    DisableNon2DControls();
                }

                PopulateIdentifiersAndTraitsListbox(importMapAttributes);

                FillInDetails(importMapAttributes);

                // This runs last. It replaces the type combo's items with a single label and
                // selects index 0, so the combo ends up showing that label.
                PopulateRangeRowTypeComboBoxes();
            }
        }

        /// <summary>
        /// PopulateRangeRowTypeComboBoxes
        /// </summary>
        private void PopulateRangeRowTypeComboBoxes() {
            // 2D maps get fixed single-entry labels in place of header columns.
            if(_importMapAttributes.MapType == ImportType.RangeRowTxt) {
                comboBoxRange.ItemsSource = new List<string> {
                    "Range"
                };
                comboBoxRow.ItemsSource = new List<string> {
                    "Row"
                };

                comboBoxType.ItemsSource = new List<string> {
                    "Two Dimensional"
                };
            } else {
                // For CSV maps, the same header list supplies the choices for both the range
                // column and the row column.
                comboBoxRange.ItemsSource = _importMapAttributes.HeaderIntItems;
                comboBoxRow.ItemsSource = _importMapAttributes.HeaderIntItems;

                comboBoxType.ItemsSource = new List<string> {
                    "Range Row"
                };
            }

            // Assigning these selections can raise the SelectionChanged handlers, which may
            // rebuild the identifier and trait lists filled just before.
            comboBoxRange.SelectedItem = _importMapAttributes.MapSelectedRange;
            comboBoxRow.SelectedItem = _importMapAttributes.MapSelectedRow;

            comboBoxType.SelectedIndex = 0;
        }

        /// <summary>
        /// PopulateIdentifiersAndTraitsListbox
        /// </summary>
        /// <param name="importMapAttributes">object passed in</param>
        private void PopulateIdentifiersAndTraitsListbox(ImportMapAttributes importMapAttributes) {
            // Clears and rebuilds both list boxes from the attributes' name lists, so the UI
            // mirrors the attributes after each call.
            listBoxIdentifiers.Items.Clear();

            foreach(string identifierName in importMapAttributes.IdentifierNameList) {
                var listBoxItem = new ListBoxItem {
                    Content = identifierName
                };
                listBoxIdentifiers.Items.Add(listBoxItem);
            }

            listBoxTraits.Items.Clear();

            foreach(string traitName in importMapAttributes.TraitNameList) {
                var listBoxItem = new ListBoxItem {
                    Content = traitName
                };
                listBoxTraits.Items.Add(listBoxItem);
            }
        }

        /// <summary>
        /// FillIdentifiersAndTraitsFromListbox
        /// </summary>
        private void FillIdentifiersAndTraitsFromListbox() {
            // The reverse of PopulateIdentifiersAndTraitsListbox: both name lists are replaced by
            // the list box contents, in display order, using each item's Content as text.
            _importMapAttributes.IdentifierNameList.Clear();

            foreach(ListBoxItem listBoxItem in listBoxIdentifiers.Items) {
                _importMapAttributes.IdentifierNameList.Add(listBoxItem.Content.ToString());
            }

            _importMapAttributes.TraitNameList.Clear();

            foreach(ListBoxItem listBoxItem in listBoxTraits.Items) {
                _importMapAttributes.TraitNameList.Add(listBoxItem.Content.ToString());
            }
        }

        /// <summary>
        /// IdentifiersItemsSeleced
        /// </summary>
        /// <returns></returns>
        private int IdentifiersItemsSeleced() {
            // Returns how many identifier items are selected, from 0 up to the item count. The
            // Count check only skips an empty loop.
            int numberOfIdentifierItemsSelected = 0;

            if(listBoxIdentifiers.Items.Count > 0) {
                foreach(ListBoxItem listBoxItem in listBoxIdentifiers.Items) {
                    if(listBoxItem.IsSelected) {
                        numberOfIdentifierItemsSelected++;
                    }
                }
            }
            return numberOfIdentifierItemsSelected;
        }

        /// <summary>
        /// TraitsItemsSeleced
        /// </summary>
        /// <returns></returns>
        private int TraitsItemsSeleced() {
            // Same count as IdentifiersItemsSeleced, but over the trait list box.
            int numberOfIdentifierItemsSelected = 0;

            if(listBoxTraits.Items.Count > 0) {
                foreach(ListBoxItem listBoxItem in listBoxTraits.Items) {
                    if(listBoxItem.IsSelected) {
                        numberOfIdentifierItemsSelected++;
                    }
                }
            }
            return numberOfIdentifierItemsSelected;
        }

        /// <summary>
        /// comboBoxRange_SelectionChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxRange_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // SelectedItem is null when the items are reset or cleared, and the guard makes the
            // handler do nothing then.
            if(comboBoxRange.SelectedItem != null) {
                _importMapAttributes.MapSelectedRange = comboBoxRange.SelectedItem.ToString();
                // Clears the trait list box, then removes the chosen column name from the
                // identifier or trait lists and refreshes the identifiers from the import header
                // before redrawing both list boxes.
                listBoxTraits.Items.Clear();
                _importMapAttributes.RemoveSelectedStringFromIdentifiersOrTraitsList(_importMapAttributes.MapSelectedRange);
                _importMapAttributes.UpdateIdentifiersListFromImportHeader();
                PopulateIdentifiersAndTraitsListbox(_importMapAttributes);

                // Only CSV maps recompute their layout from the new column choice; 2D maps keep
                // the values read from the file.
                if(_importMapAttributes.MapType == ImportType.RangeRowCsv) {
                    _importMapAttributes.MapImporter.RecalculateMapInfo();
                    FillInDetails(_importMapAttributes);
                }
            }
        }

        /// <summary>
        /// comboBoxRow_SelectionChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxRow_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Same steps as comboBoxRange_SelectionChanged, applied to the row column.
            if(comboBoxRow.SelectedItem != null) {
                _importMapAttributes.MapSelectedRow = comboBoxRow.SelectedItem.ToString();
                listBoxTraits.Items.Clear();
                _importMapAttributes.RemoveSelectedStringFromIdentifiersOrTraitsList(_importMapAttributes.MapSelectedRow);
                _importMapAttributes.UpdateIdentifiersListFromImportHeader();
                PopulateIdentifiersAndTraitsListbox(_importMapAttributes);

                if(_importMapAttributes.MapType == ImportType.RangeRowCsv) {
                    _importMapAttributes.MapImporter.RecalculateMapInfo();
                    FillInDetails(_importMapAttributes);
                }
            }
        }

        /// <summary>
        /// buttonDelete_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDelete_Click(object sender, RoutedEventArgs e) {
            // The index is kept so that the entry moving into the emptied slot can be selected
            // afterwards.
            int selectedItemIndex = mapFileList.SelectedIndex;

            foreach(ListBoxItem listBoxItem in mapFileList.Items) {
                if(listBoxItem.IsSelected) {
                    // Removes only the first selected entry. The break is needed because
                    // continuing the foreach after changing Items would throw.
                    mapFileList.Items.Remove(listBoxItem);
                    break;
                }
            }
            ClearAllControls();
            // Selecting by the old index picks the entry that moved up into its place. For
            // example, deleting index 1 of three entries selects the former third entry, whose
            // Selected event refills the details.
            mapFileList.SelectedIndex = selectedItemIndex;
        }

        /// <summary>
        /// ClearAllControls
        /// </summary>
        private void ClearAllControls() {
            textBoxMapName.Clear();
            textBoxMapDescription.Clear();
            comboBoxType.Text = "";
            comboBoxRange.Text = "";
            // ItemsSource is set to null before Items.Clear, because WPF throws if Items is
            // changed while an ItemsSource is bound.
            comboBoxRange.ItemsSource = null;
            comboBoxRange.Items.Clear();
            comboBoxRow.ItemsSource = null;
            comboBoxRow.Text = "";
            comboBoxRow.Items.Clear();
            listBoxIdentifiers.Items.Clear();
            listBoxTraits.Items.Clear();

            textBoxRangesDeep.Clear();
            textBoxRowsWide.Clear();
            textBoxStartRange.Clear();
            textBoxStartRow.Clear();
            textBoxRangeInc.Clear();
            textBoxRowInc.Clear();
        }

        /// <summary>
        /// DisableNon2DControls
        /// </summary>
        private void DisableNon2DControls() {
            // For 2D maps, the trait list and both move buttons are disabled; the identifier list
            // stays enabled.
            btnMoveToTraits.IsEnabled = false;
            btnMoveToIdentifiers.IsEnabled = false;
            listBoxTraits.IsEnabled = false;
        }

        /// <summary>
        /// EnableNon2DControls
        /// </summary>
        private void EnableNon2DControls() {
            btnMoveToTraits.IsEnabled = true;
            btnMoveToIdentifiers.IsEnabled = true;
            listBoxTraits.IsEnabled = true;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// textBoxMapDescription_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxMapDescription_TextChanged(object sender, TextChangedEventArgs e) {
            // The guard covers text changes before any selection. When MapItemSelected sets this
            // text, the handler also fires and writes the same value back.
            if(_importMapAttributes != null) {
                _importMapAttributes.MapDescription = textBoxMapDescription.Text;
            }
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Logs the exception's type name, message and stack trace through the shared ErrorLogger.
        /// </summary>
        private static void WriteErrorToLog(Exception exception) {
            ErrorLogger.WriteErrorToLog(exception.GetType().ToString(), exception.Message, exception.StackTrace);
        }
        #endregion

    }
}
