/*
 * Edits a trait's name, type, length, precision, default value, repetitive flag, description and
 * data source on a mobile form whose item controls come from a layout template, reloaded whenever
 * the screen orientation changes. The constructor loads that template, fetches the shared
 * collection data, attaches change handlers and copies the given trait into a working copy bound
 * to the detail view. It then sets the value bounds and finally loads the default value. Change
 * handlers keep the working copy consistent: type decides which default item shows and caps
 * length, length caps precision and the default, and precision sets the default's decimal places
 * and range. The Save toolbar item writes the working copy through the database layer, adding it
 * first when the trait is new. A soft keyboard can be toggled from the toolbar and follows focus
 * between items, and closing the form detaches it along with every change handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Velviza.FRS.Base;
using Velviza.FRS.Base.CollectData;
using Velviza.FRS.Logger;
using Velviza.FRS.Mobile.Keyboard;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Resco.Controls.CommonControls;
using Resco.Controls.DetailView;
using Resco.Controls.NumericUpDown;
using Microsoft.WindowsCE.Forms;

namespace Velviza.FRS.Mobile.Forms
{
    /// <summary>
    /// Screen for adding or editing a trait.
    /// </summary>
    public class AddEditTraitScreen : Form
    {
        #region Private Fields

        /// <summary>
        /// Set only by the constructor for new traits. SaveTrait reads it to decide whether to
        /// check for a duplicate name and insert a record before any update.
        /// </summary>
        private readonly bool _addingNew;
        /// <summary>
        /// Stays null when CommonCollectionData.Instance throws a DatabaseException, in which case
        /// the form closes itself as soon as it loads.
        /// </summary>
        private readonly CommonCollectionData _ccd;
        /// <summary>
        /// The caller's trait. After construction it is written only by the copy back that follows
        /// a successful save.
        /// </summary>
        private readonly Trait _currentTrait;
        /// <summary>
        /// Read only by the duplicate-name check in SaveTrait, which runs only when adding.
        /// </summary>
        private readonly List<Trait> _existingTraits;
        /// <summary>
        /// Working copy that the detail view binds to and that every change handler writes into.
        /// </summary>
        private readonly Trait _modifiedTrait;
        /// <summary>
        /// Orientation the current template was loaded for. The resize handler compares against it
        /// so that it reloads only on a real change.
        /// </summary>
        private ScreenOrientation _currentScreenOrientation;
        /// <summary>
        /// False until the first template load. The resize handler uses it to tell the first load
        /// from later reloads.
        /// </summary>
        private bool _uiLoaded;
        /// <summary>
        /// When true, most items are disabled and SaveTrait updates the map's trait instead of the
        /// master record.
        /// </summary>
        private readonly bool _traitAtMapLevel;
        /// <summary>
        /// Null whenever the keyboard panel is detached. HandleKeyboard toggles on this, and the
        /// focus handlers do nothing while it is null.
        /// </summary>
        private SoftKeyboard _softKeyboard;

        private IContainer components;
        private ToolbarControl toolbar;
        private DetailView traitDetailView;
        private ItemTextBox _txtTraitName;
        private ItemComboBox _cboType;
        private ItemTextBox _txtDefaultValue;
        private ItemCheckBox _chkRepetitive;
        private ItemTextBox _txtDescription;
        private ItemComboBox _cboDataSource;
        private ItemNumeric _numLength;
        private ItemNumeric _numPrecision;
        /// <summary>
        /// One numeric item serves as the default for both Integer and Float. Its range and decimal
        /// places are reset whenever the type, length or precision changes.
        /// </summary>
        private ItemNumeric _numDefault;
        private ItemNumeric _numDefaultFloat;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// The order below matters: the template must be loaded before the fields are used, the
        /// working copy must exist before it is bound, and the bounds must be set before the
        /// default value is loaded.
        /// </summary>
        public AddEditTraitScreen(Trait trait, List<Trait> existingTraits, bool traitAtMapLevel)
        {
            InitializeComponent();
            // The items set and subscribed below are the layout template's, so it is loaded first.
            AddEditTraitScreen_Resize(this, EventArgs.Empty);
            try
            {
                // Any other exception from Instance is not caught here and propagates out of the
                // constructor.
                _ccd = CommonCollectionData.Instance;
            }
            catch (DatabaseException ex)
            {
                FrsMobile.DisplayMessageFromResource("DatabaseConnectionFailedMessage");
                ErrorLogger.WriteErrorToLog(ex.GetType().ToString(), ex.Message, ex.StackTrace);

                Cursor.Current = Cursors.Default;
                // Cancel tells the caller nothing was saved. Construction still continues below
                // with a null _ccd.
                DialogResult = DialogResult.Cancel;
                // Closed once shown: a form closed in its constructor is disposed before ShowDialog.
                Load += (sender, args) => Close();
            }
            // Handlers are attached to the item objects the fields hold at this point, which are
            // the ones just fetched from the template.
            SubscribeEvents();
            _existingTraits = existingTraits;
            _currentTrait = trait;
            _traitAtMapLevel = traitAtMapLevel;

            // Edits bind to this working copy. The trait passed in changes only when a save
            // succeeds, so closing without saving leaves it as it was.
            _modifiedTrait = new Trait();            
            CopyTrait(_currentTrait, _modifiedTrait);

            // The type and data source combos have no binding here, so their text is set from the
            // working copy using the same resource strings LoadComboBoxes lists.
            _cboType.Text = GetTraitTypeString(_modifiedTrait.Type);
            _cboDataSource.Text = GetTraitDataSourceString(_modifiedTrait.DataSource);

            Cursor.Current = Cursors.Default;

            // These two handlers keep the soft keyboard in step with item focus while it is
            // showing.
            traitDetailView.ItemLostFocus += TraitDetailViewItemLostFocus;
            traitDetailView.ItemGotFocus += TraitDetailViewItemGotFocus;

            // At map level only length and the default value stay editable.
            if (_traitAtMapLevel)
            {
                _txtTraitName.Enabled = false;
                _cboType.Enabled = false;
                _numPrecision.Enabled = false;
                _chkRepetitive.Enabled = false;
                _txtDescription.Enabled = false;
                _cboDataSource.Enabled = false;
            }
            // Length must be in the control before SetMinMaxValues, which derives the default text
            // limit, the precision maximum and the numeric default bounds from it.
            _numLength.NumericValue = _modifiedTrait.Length;
            SetMinMaxValues();

            // Binding happens after the bounds are set, so bound numeric values land inside the
            // ranges computed from the working copy.
            traitDetailView.DataSource = _modifiedTrait;

            // Focus starts on the first item in the detail view's item order.
            traitDetailView.Items[0].SetFocus();
            // The default is loaded after the bounds are set, so it is held to the current length
            // and precision.
            LoadDefaultValue();
        }

        private void TraitDetailViewItemGotFocus(object sender, ItemEventArgs e)
        {
            // Acts only while the keyboard is up. Checkbox and combo items take no typed text, so
            // the keyboard hides for them. Any other item gets the keyboard retargeted to its
            // control.
            if (_softKeyboard != null && _softKeyboard.KeyboardShowing)
            {
                // The match is on the exact runtime type name, so a subclass with another name
                // counts as a text item and keeps the keyboard.
                var itemTypeName = e.item.GetType().Name;

                if (itemTypeName == "ItemCheckBox" || itemTypeName == "ItemComboBox")
                {
                    _softKeyboard.HideKeyboard();
                }
                else
                {
                    _softKeyboard.ShowKeyboard(e.item.Control, e.item.Label);
                }
            }
        }

        private void TraitDetailViewItemLostFocus(object sender, ItemEventArgs e)
        {
            // Example: a page that starts at item 4 and holds 3 items ends at index 6. Leaving
            // that item hides the keyboard.
            var lastItemOnPageIndex = (traitDetailView.CurrentPage.FirstIndex + traitDetailView.CurrentPage.Count) - 1;
            // Leaving any item other than the last on the current page leaves the keyboard as it
            // is.
            if (_softKeyboard != null && _softKeyboard.KeyboardShowing && e.Index == lastItemOnPageIndex)
            {
                _softKeyboard.HideKeyboard();
            }
        }

        /// <summary>
        /// Creates the screen for adding a new trait.
        /// </summary>
        public AddEditTraitScreen(List<Trait> existingTraits)
            : this(
                new Trait
                {
                    Name = FrsMobile.GetResourceString("NewTraitDefaultName"),
                    DataSource = Trait.TraitDataSource.Keyboard,
                    Length = 1,
                    Precision = 0,
                    DefaultValue = string.Empty,
                    Description = string.Empty,
                    Type = Trait.TraitType.Integer
                }, 
                existingTraits, false)
        {
            // Set after the chained constructor has finished. That is early enough, because the
            // flag is read only when saving.
            _addingNew = true;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the new Trait name.
        /// </summary>
        public string NewTraitName
        {
            // This reflects edits only after a successful save, since that is when they are copied
            // into this trait.
            get { return _currentTrait.Name; }
        }

        #endregion Properties

        #region Methods

        private void HandleKeyboard()
        {
            // Toggles the keyboard. It is shown only if an item is selected to type into;
            // otherwise it is hidden and detached.
            if (_softKeyboard == null && traitDetailView.SelectedItem != null)
            {
                SubscribeKeyboard();
                // Checked again because the shared instance is only fetched inside
                // SubscribeKeyboard.
                if (_softKeyboard != null)
                    _softKeyboard.ShowKeyboard(traitDetailView.SelectedItem.Control,
                                               traitDetailView.SelectedItem.Label);
            }
            else if (_softKeyboard != null)
            {
                _softKeyboard.HideKeyboard();
                UnsubscribeKeyboard();
            }
        }

        private void SubscribeKeyboard()
        {
            _softKeyboard = SoftKeyboard.Instance;
            // The keyboard panel is hosted inside the detail view. UnsubscribeKeyboard removes it
            // and clears the field, so a later toggle can add it again.
            traitDetailView.Controls.Add(_softKeyboard.KeyboardPanel);
        }

        private void UnsubscribeKeyboard()
        {
            if (_softKeyboard != null)
            {
                // The keyboard is hidden before its panel is removed from the detail view, so it
                // does not stay up after detaching.
                _softKeyboard.HideKeyboard();

                traitDetailView.Controls.Remove(_softKeyboard.KeyboardPanel);

                _softKeyboard = null;
            }
        }

        /// <summary>
        /// Called after every template load, because the loaded items replace the earlier ones and
        /// their labels. Both default items get the same label since only one of them is visible at
        /// a time for a given type.
        /// </summary>
        private void LoadLabels()
        {
            toolbar.Items[0].Text = FrsMobile.GetResourceString("SaveLabel");
            _txtTraitName.Label = FrsMobile.GetResourceString("NameLabel") + ":";
            _cboType.Label = FrsMobile.GetResourceString("TypeLabel") + ":";
            _numLength.Label = FrsMobile.GetResourceString("LengthLabel") + ":";
            _numPrecision.Label = FrsMobile.GetResourceString("PrecisionLabel") + ":";
            _numDefault.Label = FrsMobile.GetResourceString("DefaultValueLabel") + ":";
            _txtDefaultValue.Label = FrsMobile.GetResourceString("DefaultValueLabel") + ":";
            _chkRepetitive.Label = FrsMobile.GetResourceString("RepetitiveLabel") + ":";
            _txtDescription.Label = FrsMobile.GetResourceString("DescriptionLabel") + ":";            
            _cboDataSource.Label = FrsMobile.GetResourceString("DataSourceLabel") + ":";
        }

        private void _toolbar_ItemEntered(object sender, System.EventArgs e)
        {
            // The indexes follow the toolbar template loaded on resize, not just the three items
            // the designer adds.
            switch (toolbar.SelectedIndex)
            {
                case 0:
                    // The wait cursor is reset below on both outcomes of the save.
                    Cursor.Current = Cursors.WaitCursor;
                    // Focus leaves the item being edited before the working copy is saved.
                    traitDetailView.Focus();
                    if (SaveTrait(_modifiedTrait))
                    {
                        // The copy back happens only after the save succeeded. On failure the
                        // screen stays open and the edits are kept.
                        CopyTrait(_modifiedTrait, _currentTrait);
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    Cursor.Current = Cursors.Default;
                    break;
                // Closing with Cancel leaves the caller's trait untouched, because edits live only
                // in the working copy. Any toolbar index not listed here does nothing.
                case 4:
                    DialogResult = DialogResult.Cancel;
                    Close();
                    break;
                // The keyboard toggle only shows when an item is selected. See HandleKeyboard.
                case 2:
                    HandleKeyboard();
                    break;
            }
        }

        private void AddEditTraitScreen_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Enter)
            {
                // Marking the key handled stops the default Tab and Enter processing, so only the
                // up or down move happens.
                e.Handled = true;

                // Only Shift on its own moves up. Tab or Enter with any other modifiers moves
                // down. KeyPreview lets the form see these keys before the items do.
                if (e.Modifiers == Keys.Shift)
                {
                    TabHelper.PressUpKey();
                }
                else 
                {
                    TabHelper.PressDownKey();
                }      
            }
        }

        private void AddEditTraitScreenClosing(object sender, CancelEventArgs e)
        {
            UnsubscribeEvents();
            // This already runs inside UnsubscribeEvents. The second call does nothing because the
            // field is null by then.
            UnsubscribeKeyboard();
        }

        /// <summary>
        /// Copies field by field, one way. The constructor uses it to fill the working copy, and
        /// the save path uses it to write the copy back to the caller's trait.
        /// </summary>
        private static void CopyTrait(Trait traitToCopy, Trait newTrait)
        {
            // Clear out the existing default value
            newTrait.DefaultValue = string.Empty;

            // copy over new data
            newTrait.DataSource = traitToCopy.DataSource;
            newTrait.Description = traitToCopy.Description;
            newTrait.Length = traitToCopy.Length;
            newTrait.Name = traitToCopy.Name;
            newTrait.Precision = traitToCopy.Precision;
            newTrait.DefaultValue = traitToCopy.DefaultValue;
            newTrait.Repetitive = traitToCopy.Repetitive;
            newTrait.SystemTrait = traitToCopy.SystemTrait;

            // A zero id in the source never overwrites the target's id.
            if (traitToCopy.TraitId != 0)
                newTrait.TraitId = traitToCopy.TraitId;

            newTrait.Type = traitToCopy.Type;
        }

        private static Trait.TraitDataSource GetTraitDataSource(int comboBoxIndex)
        {
            // Only index 0 can be picked, because the combo holds just the keyboard entry. That
            // index and any unmatched one give Keyboard.
            switch (comboBoxIndex)
            {
                case 1:
                    return Trait.TraitDataSource.GPS;
                case 2:
                    return Trait.TraitDataSource.HMMoisture;
                case 3:
                    return Trait.TraitDataSource.HMRs232;
                case 4:
                    return Trait.TraitDataSource.HMTestWeight;
                case 5:
                    return Trait.TraitDataSource.HMWeight;
                default:
                    return Trait.TraitDataSource.Keyboard;
            }
        }

        /// <summary>
        /// Reverse of GetTraitDataSource for display. Any source not listed, including Keyboard,
        /// shows the keyboard text.
        /// </summary>
        private static string GetTraitDataSourceString(Trait.TraitDataSource dataSource)
        {
            switch (dataSource)
            {
                case Trait.TraitDataSource.GPS:
                    return FrsMobile.GetResourceString("AddEditTraitGpsText");
                case Trait.TraitDataSource.HMMoisture:
                    return FrsMobile.GetResourceString("AddEditTraitHmMoistureText");
                case Trait.TraitDataSource.HMRs232:
                    return FrsMobile.GetResourceString("AddEditTraitHmRs232Text");
                case Trait.TraitDataSource.HMTestWeight:
                    return FrsMobile.GetResourceString("AddEditTraitHmTestWeightText");
                case Trait.TraitDataSource.HMWeight:
                    return FrsMobile.GetResourceString("AddEditTraitHmWeightText");
                default:
                    return FrsMobile.GetResourceString("AddEditTraitKeyboardText");
            }
        }

        private static Trait.TraitType GetTraitType(int comboBoxIndex)
        {
            switch (comboBoxIndex)
            {
                // Index -1, when nothing is selected, falls through to String.
                case 0:
                    return Trait.TraitType.Integer;
                case 1:
                    return Trait.TraitType.Float;
                case 2:
                    return Trait.TraitType.DateTime;
                default:
                    return Trait.TraitType.String;
            }
        }

        /// <summary>
        /// Returns the same resource strings that LoadComboBoxes puts in the type list. Any type
        /// not listed shows as String.
        /// </summary>
        private static string GetTraitTypeString(Trait.TraitType traitType)
        {
            switch (traitType)
            {
                case Trait.TraitType.DateTime:
                    return FrsMobile.GetResourceString("AddEditTraitDateTimeText");
                case Trait.TraitType.Float:
                    return FrsMobile.GetResourceString("AddEditTraitFloatText");
                case Trait.TraitType.Integer:
                    return FrsMobile.GetResourceString("AddEditTraitIntText");
                default:
                    return FrsMobile.GetResourceString("AddEditTraitStringText");
            }
        }

        /// <summary>
        /// The working copy's data source is set here from the selected index rather than through
        /// binding.
        /// </summary>
        private void HandleDataSourceChanged(object sender, ItemEventArgs e)
        {
            _modifiedTrait.DataSource = GetTraitDataSource(_cboDataSource.SelectedIndex);
        }

        /// <summary>
        /// Both the text default item and the numeric default item route here, so the active one is
        /// re-read on each edit.
        /// </summary>
        private void HandleDefaultValueChanged(object sender, ItemEventArgs e)
        {
            SetDefaultValue();
        }

        /// <summary>
        /// Any length change discards the current default. For example, shortening length from 5 to
        /// 3 clears an integer default of 12345 rather than letting it exceed the new 999 bound.
        /// </summary>
        private void HandleLengthChanged(object sender, EventArgs e)
        {
            // Make sure numeric default values defaults to empty.
            _numDefault.Value = null;
            _txtDefaultValue.Value = null;
            SetDefaultValue();

            // The working copy is written only when the control's value actually differs from it.
            if (_modifiedTrait.Length != _numLength.NumericValue)
            {
                _modifiedTrait.Length = Convert.ToInt16(_numLength.NumericValue);
            }

            // Ensure that length >= precision.
            if (_numPrecision.NumericValue > _numLength.NumericValue)
            {
                // Example: with length 4 and precision 6, precision drops to 4.
                _numPrecision.NumericValue = Convert.ToInt32(_numLength.NumericValue);
            }

            // Bounds are recomputed last, after length and precision are final.
            SetMinMaxValues();
        }

        /// <summary>
        /// DateTime and String types get no numeric bounds here. For them only the text limit and
        /// the precision maximum change.
        /// </summary>
        private void SetMinMaxValues()
        {
            // Precision can never exceed length, and the string default is limited to length
            // characters.
            _txtDefaultValue.MaxLength = Convert.ToInt32(_numLength.NumericValue);
            _numPrecision.Maximum = Convert.ToInt32(_numLength.NumericValue);

            // Keep the default value within bounds
            if (_modifiedTrait.Type == Trait.TraitType.Float)
            {
                SetDefaultFloatAllowedValues();
            } 
            else if (_modifiedTrait.Type == Trait.TraitType.Integer)
            {
                SetDefaultIntAllowedValues();
            }
        }

        private void HandleNameChanged(object sender, EventArgs e)
        {
            // An empty name shows an error, and any text clears it.
            _txtTraitName.ErrorMessage = string.IsNullOrEmpty(_txtTraitName.Text) ?
                FrsMobile.GetResourceString("AddEditTraitNameEmpty") : string.Empty;
        }

        private void HandlePrecisionChanged(object sender, EventArgs e)
        {
            // Bounds are recomputed before the default is cleared and stored, so the next value
            // entered is held to the new precision.
            SetMinMaxValues();
            _numDefault.Value = null;
            SetDefaultValue();
        }

        private void HandleTypeChanged(object sender, EventArgs e)
        {
            // The index order must match the list built in LoadComboBoxes: Int, Float, DateTime,
            // String.
            _modifiedTrait.Type = GetTraitType(_cboType.SelectedIndex);

            // Redraw is held while items are shown, hidden and re-ranged. The default is stored
            // only after redraw resumes, taken from whichever default item is now in use.
            traitDetailView.SuspendRedraw();
            // Integer disables precision but does not reset its stored value.
            if (_modifiedTrait.Type == Trait.TraitType.Integer)
            {
                _numPrecision.Enabled = false;
                _txtDefaultValue.Visible = false;
                _numDefault.Visible = true;
                _numDefault.Value = null;
                _numDefault.Enabled = true;
                _numLength.Enabled = true;
                // Capped at 9 so the integer default bound 10^9 - 1 still fits in an int.
                _numLength.Maximum = 9;
                SetDefaultIntAllowedValues();
            }
            else if (_modifiedTrait.Type == Trait.TraitType.Float)
            {
                _numPrecision.Enabled = true;
                _txtDefaultValue.Visible = false;
                _numDefault.Value = null;
                _numDefault.Visible = true;
                _numDefault.Enabled = true;
                _numLength.Enabled = true;
                _numLength.Maximum = 9;
                // The precision maximum is set before computing the float bounds, which read both
                // the length and the precision values.
                _numPrecision.Maximum = Convert.ToInt32(_numLength.NumericValue);
                SetDefaultFloatAllowedValues();
            }
            else if (_modifiedTrait.Type == Trait.TraitType.DateTime)
            {
                _numPrecision.Enabled = false;
                _txtDefaultValue.Visible = true;
                _txtDefaultValue.Text = FrsMobile.GetResourceString("AddEditTraitDateDefaultValue");
                _txtDefaultValue.Enabled = false;
                _numDefault.Visible = false;
                // DateTime uses a fixed length of 8 and a fixed, read-only default text.
                _numLength.Value = 8;
                _numLength.Enabled = false;
            }
            else // string
            {
                _numPrecision.Enabled = false;
                _txtDefaultValue.Enabled = true;
                _txtDefaultValue.MaxLength = Convert.ToInt32(_numLength.NumericValue);
                _txtDefaultValue.Text = string.Empty;
                _txtDefaultValue.Visible = true;
                _numDefault.Visible = false;
                _numLength.Enabled = true;
                // String defaults are plain text, so the length can go far beyond the numeric cap.
                _numLength.Maximum = 1000;
            }
            traitDetailView.ResumeRedraw();
            SetDefaultValue();
        }

        /// <summary>
        /// The type list order fixes the index mapping in GetTraitType: 0 is Int, 1 is Float, 2 is
        /// DateTime and 3 is String. The data source list holds one entry.
        /// </summary>
        private void LoadComboBoxes()
        {
            _cboType.DataSource = new[]
            {
                FrsMobile.GetResourceString("AddEditTraitIntText"),
                FrsMobile.GetResourceString("AddEditTraitFloatText"),
                FrsMobile.GetResourceString("AddEditTraitDateTimeText"),
                FrsMobile.GetResourceString("AddEditTraitStringText")
            };

            _cboDataSource.DataSource = new[]
            {
                FrsMobile.GetResourceString("AddEditTraitKeyboardText")
            };
        }

        /// <summary>
        /// Reads the trait passed in, not the working copy. DateTime has no case here, because its
        /// text is set by the type handler. For Integer and Float, a default string must parse as a
        /// number, or the Convert call throws.
        /// </summary>
        private void LoadDefaultValue()
        {
            if (_currentTrait.Type == Trait.TraitType.String)
            {
                if (_currentTrait.DefaultValue != null)
                {
                    _txtDefaultValue.Text = _currentTrait.DefaultValue.ToString();
                }
                else
                {
                    _txtDefaultValue.Text = string.Empty;
                }
            }
            else if (_currentTrait.Type == Trait.TraitType.Integer)
            {
                // A null or empty default leaves the numeric item with no value rather than zero.
                if (_currentTrait.DefaultValue != null && !string.IsNullOrEmpty(_currentTrait.DefaultValue.ToString()))
                {
                    // Example: a stored default of "42" shows as 42.
                    _numDefault.Value = Convert.ToInt32(_currentTrait.DefaultValue);
                }
                else
                {
                    _numDefault.Value = null;
                }
            }
            else if (_currentTrait.Type == Trait.TraitType.Float)
            {
                if (_currentTrait.DefaultValue != null && !string.IsNullOrEmpty(_currentTrait.DefaultValue.ToString()))
                {
                    // Example: "3.5" becomes 3.5f. The value goes through double and is then
                    // narrowed to float.
                    _numDefault.Value = (float)Convert.ToDouble(_currentTrait.DefaultValue);
                }
                else
                {
                    _numDefault.Value = null;
                }
            }
        }

        /// <summary>
        /// Returns false and keeps the screen open, after showing a message, on a duplicate name or
        /// a database error.
        /// </summary>
        private bool SaveTrait(Trait trait)
        {
            // add new trait
            if (_addingNew)
            {
                // Duplicate names are rejected only when adding. The match is exact and
                // case-sensitive, and editing an existing trait does no name check.
                var matchingTrait = _existingTraits.Find(t => t.Name == trait.Name);
                if (matchingTrait != null)
                {
                    MessageBox.Show(FrsMobile.GetResourceString("AddEditTraitDuplicateTraitName"));
                    _txtTraitName.SetFocus();
                    return false;
                }

                // The record is inserted through the system database. Whether that sets the
                // trait's id is decided by AddTraitRecord.
                try
                {
                    _ccd.Database.System.AddTraitRecord(trait);
                }
                catch (DatabaseException)
                {
                    MessageBox.Show(FrsMobile.GetResourceString("AddEditTraitAddError"));
                    // A failed add returns before the update step below is tried.
                    return false;
                }
            }

            // update trait at map level
            if (trait.TraitId > 0)
            {
                try
                {
                    // Map-level edits update the map's trait, and all others update the master
                    // trait record.
                    if (_traitAtMapLevel)
                    {
                        _ccd.Database.Map.UpdateTrait(trait);
                    }
                    else
                    {
                        _ccd.Database.System.UpdateMasterTraitRecord(trait);
                    }
                }
                catch (DatabaseException)
                {
                    MessageBox.Show(FrsMobile.GetResourceString("AddEditTraitUpdateError"));
                    return false;
                }
            }

            return true;
        }

        private void SetDefaultFloatAllowedValues()
        {
            // Example: length 5 and precision 2 give 999 for the whole part plus 0.99, so the
            // default ranges from -999.99 to 999.99 in steps of 0.01 with two decimal places. When
            // precision equals length, as with 3 and 3, the whole part is 0 and the range is
            // -0.999 to 0.999.
            var maxIntegerDigits = (int)Math.Pow(10, (double)(_numLength.NumericValue - _numPrecision.NumericValue)) - 1;
            var maxDecimalDigits = (Math.Pow(10, (double)_numPrecision.NumericValue) - 1) /
                                   Math.Pow(10, (double)_numPrecision.NumericValue);

            // The decimal places and the step both follow precision. For example, a precision of 0
            // gives whole numbers stepping by 1.
            _numDefault.DecimalPlaces = Convert.ToInt32(_numPrecision.NumericValue);
            _numDefault.Maximum = (decimal) (maxIntegerDigits + maxDecimalDigits);
            // The range is always symmetric around zero.
            _numDefault.Minimum = -_numDefault.Maximum;

            var increment = (decimal)(1.0 / Math.Pow(10, (int)_numPrecision.NumericValue));
            _numDefault.Increment = increment;
        }

        private void SetDefaultIntAllowedValues()
        {
            // Length 3 allows -999 to 999. Integer and Float cap length at 9, so the largest
            // bound, 999,999,999, still fits in an int, while 10^10 - 1 would not.
            _numDefault.Maximum = (int)Math.Pow(10, (double)_numLength.NumericValue) - 1;
            _numDefault.Minimum = -_numDefault.Maximum;

            // Integer defaults step by one and show no decimals, whatever the precision item
            // holds.
            _numDefault.Increment = 1;
            _numDefault.DecimalPlaces = 0;
        }

        private void SetDefaultValue()
        {
            // This stores a string for String, a boxed int for Integer and a float for Float. It
            // stores an empty string when the active item holds nothing or the type is DateTime.
            if (_modifiedTrait.Type == Trait.TraitType.String && !string.IsNullOrEmpty(_txtDefaultValue.Text))
            {
                _modifiedTrait.DefaultValue = _txtDefaultValue.Text;
            }
            else if (_modifiedTrait.Type == Trait.TraitType.Integer && _numDefault.Value != null)
            {
                // The numeric value is read as a decimal and cast to int. With zero decimal places
                // it is already whole.
                _modifiedTrait.DefaultValue = (int) _numDefault.NumericValue;
            }
            else if (_modifiedTrait.Type == Trait.TraitType.Float && _numDefault.Value != null)
            {
                _modifiedTrait.DefaultValue = (float) _numDefault.NumericValue;
            }
            else
            {
                _modifiedTrait.DefaultValue = string.Empty;
            }
        }

        /// <summary>
        /// Pairs with UnsubscribeEvents, which removes the same handlers from the same fields.
        /// </summary>
        private void SubscribeEvents()
        {
            _txtTraitName.Changed += HandleNameChanged;
            _numLength.Changed += HandleLengthChanged;
            _cboType.Changed += HandleTypeChanged;
            _txtDefaultValue.Changed += HandleDefaultValueChanged;
            _numDefault.Changed += HandleDefaultValueChanged;
            _numPrecision.Changed += HandlePrecisionChanged;
            _cboDataSource.Changed += HandleDataSourceChanged;
        }

        private void UnsubscribeEvents()
        {
            // Detaching the keyboard here means closing the form never leaves its panel inside the
            // detail view.
            UnsubscribeKeyboard();
           _txtTraitName.Changed -= HandleNameChanged;
            _numLength.Changed -= HandleLengthChanged;
            _cboType.Changed -= HandleTypeChanged;
            _txtDefaultValue.Changed -= HandleDefaultValueChanged;
            _numDefault.Changed -= HandleDefaultValueChanged;
            _numPrecision.Changed -= HandlePrecisionChanged;
            _cboDataSource.Changed -= HandleDataSourceChanged;
            
        }

        #endregion Methods

        private void AddEditTraitScreen_Resize(object sender, EventArgs e)
        {
            // only tweak the user interface if the screen orientation has actually changed
            if (!_uiLoaded || _currentScreenOrientation != SystemSettings.ScreenOrientation)
            {
                _currentScreenOrientation = SystemSettings.ScreenOrientation;

                string templatesDir = FrsMobile.TemplatesDirectory;
                // Whether to reload is decided by SystemSettings.ScreenOrientation, but which
                // template to load is decided by FrsMobile.IsInPortraitMode.
                RescoTemplateOrientation orientation = (FrsMobile.IsInPortraitMode)
                                                           ? RescoTemplateOrientation.Portrait
                                                           : RescoTemplateOrientation.Landscape;

                // Both the detail view and the toolbar are reloaded for the chosen orientation.
                // The toolbar indexes used in _toolbar_ItemEntered come from this toolbar
                // template.
                RescoTemplateFetcher.LoadTemplate(traitDetailView, templatesDir,
                                                  RescoTemplate.AddEditTraitsDetailView, orientation);
                RescoTemplateFetcher.LoadTemplate(toolbar, templatesDir, RescoTemplate.ToolbarWithMediumKeyboardAndCloseButtons, orientation);

                // Fields are re-fetched by item name after each load. The 'as' casts leave a field
                // null if an item of that name and type is missing from the template.
                _txtTraitName = traitDetailView.Items["_txtTraitName"] as ItemTextBox;
                _cboType = traitDetailView.Items["_cboType"] as ItemComboBox;
                _numLength = traitDetailView.Items["_numLength"] as ItemNumeric;
                _numPrecision = traitDetailView.Items["_numPrecision"] as ItemNumeric;
                _numDefault = traitDetailView.Items["_numDefault"] as ItemNumeric;                
                _txtDefaultValue = traitDetailView.Items["_txtDefaultValue"] as ItemTextBox;
                _chkRepetitive = traitDetailView.Items["_chkRepetitive"] as ItemCheckBox;
                _txtDescription = traitDetailView.Items["_txtDescription"] as ItemTextBox;
                _cboDataSource = traitDetailView.Items["_cboDataSource"] as ItemComboBox;

                // Labels and combo lists are redone because the items were just replaced.
                LoadLabels();
                LoadComboBoxes();

                // The first pass only marks the UI loaded. Later passes rebind the working copy
                // and restore the combo text and default value on the new items.
                if (_uiLoaded)
                {
                    // The working copy is rebound to the new items, so values bound by DataMember
                    // reappear without copying.
                    traitDetailView.DataSource = _modifiedTrait;
                    if (_cboType != null) _cboType.Text = GetTraitTypeString(_modifiedTrait.Type);
                    _cboDataSource.Text = GetTraitDataSourceString(_modifiedTrait.DataSource);
                    LoadDefaultValue();
                }
                else
                {
                    _uiLoaded = true;
                }
            }
        }

        /// <summary>
        /// Disposes the container's components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the designer layout: a toolbar docked at the bottom with Save, template selector
        /// and Close items, and the detail view of trait items above it. KeyPreview routes Tab and
        /// Enter to AddEditTraitScreen_KeyDown, and Closing and Resize are wired to the handlers
        /// above. The constructor then loads the layout template over this.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddEditTraitScreen));
            this.toolbar = new ToolbarControl();
            this.traitDetailView = new DetailView();
            this._txtTraitName = new ItemTextBox();
            this._cboType = new ItemComboBox();
            this._numLength = new ItemNumeric();
            this._numPrecision = new ItemNumeric();
            this._numDefault = new ItemNumeric();
            this._numDefaultFloat = new ItemNumeric();
            this._txtDefaultValue = new ItemTextBox();
            this._chkRepetitive = new ItemCheckBox();
            this._txtDescription = new ItemTextBox();
            this._cboDataSource = new ItemComboBox();
            ToolbarItem toolbarItemClose = new ToolbarItem();
            ToolbarItem toolbarItemTemplates = new ToolbarItem();
            ToolbarItem toolbarItemSave = new ToolbarItem();
            this.SuspendLayout();
            // 
            // toolbarItemClose
            // 
            toolbarItemClose.BackColor = Color.Transparent;
            toolbarItemClose.CustomSize = new Size(30, 29);
            toolbarItemClose.ImageDefault = ((Bitmap)(resources.GetObject("toolbarItem4.ImageDefault")));
            toolbarItemClose.ImagePressed = ((Bitmap)(resources.GetObject("toolbarItem4.ImagePressed")));
            toolbarItemClose.ItemSizeType = ToolbarItemSizeType.ByCustomSize;
            toolbarItemClose.Name = "Close";
            toolbarItemClose.ToolbarItemBehavior = ToolbarItemBehaviorType.PushButton;
            // 
            // toolbarItemTemplates
            // 
            toolbarItemTemplates.BackColor = Color.Transparent;
            toolbarItemTemplates.CustomSize = new Size(75, 29);
            toolbarItemTemplates.ItemSizeType = ToolbarItemSizeType.ByCustomSize;
            toolbarItemTemplates.Name = "TraitTemplatesSelector";
            toolbarItemTemplates.StretchImage = true;
            toolbarItemTemplates.ToolbarItemBehavior = ToolbarItemBehaviorType.Normal;
            // 
            // toolbarItemSave
            // 
            toolbarItemSave.BackColor = Color.Transparent;
            toolbarItemSave.CustomSize = new Size(70, 29);
            toolbarItemSave.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            toolbarItemSave.ForeColor = Color.White;
            toolbarItemSave.ImageDefault = ((Bitmap)(resources.GetObject("Button.ImageDefault")));
            toolbarItemSave.ImagePressed = ((Bitmap)(resources.GetObject("Button.ImagePressed")));
            toolbarItemSave.ItemSizeType = ToolbarItemSizeType.ByCustomSize;
            toolbarItemSave.Name = "Add";
            toolbarItemSave.Text = "Save";
            toolbarItemSave.ToolbarItemBehavior = ToolbarItemBehaviorType.PushButton;
            // 
            // toolbar
            // 
            this.toolbar.BackgroundImage = ((Bitmap)(resources.GetObject("toolbar.BackgroundImage")));
            this.toolbar.Dock = DockStyle.Bottom;
            this.toolbar.Items.Add(toolbarItemSave);
            this.toolbar.Items.Add(toolbarItemTemplates);
            this.toolbar.Items.Add(toolbarItemClose);
            this.toolbar.ItemsAlignment = Alignment.TopRight;
            this.toolbar.Location = new Point(0, 185);
            this.toolbar.Name = "toolbar";
            this.toolbar.SelectedIndex = -1;
            this.toolbar.Size = new Size(320, 29);
            this.toolbar.TabIndex = 3;
            this.toolbar.TouchSensitivity = 15;
            this.toolbar.ItemEntered += new EventHandler(this._toolbar_ItemEntered);
            // 
            // traitDetailView
            // 
            this.traitDetailView.Dock = DockStyle.Top;
            this.traitDetailView.Items.Add(this._txtTraitName);
            this.traitDetailView.Items.Add(this._cboType);
            this.traitDetailView.Items.Add(this._numLength);
            this.traitDetailView.Items.Add(this._numPrecision);
            this.traitDetailView.Items.Add(this._numDefault);
            this.traitDetailView.Items.Add(this._numDefaultFloat);
            this.traitDetailView.Items.Add(this._txtDefaultValue);
            this.traitDetailView.Items.Add(this._chkRepetitive);
            this.traitDetailView.Items.Add(this._txtDescription);
            this.traitDetailView.Items.Add(this._cboDataSource);
            this.traitDetailView.KeyNavigation = true;
            this.traitDetailView.LabelWidth = 87;
            this.traitDetailView.Location = new Point(0, 0);
            this.traitDetailView.Name = "traitDetailView";
            this.traitDetailView.Size = new Size(320, 185);
            this.traitDetailView.TabIndex = 4;
            // 
            // _txtTraitName
            // 
            this._txtTraitName.DataMember = "Name";
            this._txtTraitName.Height = 24;
            this._txtTraitName.Label = "Name:";
            this._txtTraitName.LabelFont = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular);
            this._txtTraitName.MaxLength = 50;
            this._txtTraitName.Name = "_txtTraitName";
            this._txtTraitName.TextFont = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular);
            // 
            // _cboType
            // 
            this._cboType.DropDownStyle = RescoComboBoxStyle.DropDownList;
            this._cboType.Height = 24;
            this._cboType.Label = "Type:";
            this._cboType.LabelFont = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular);
            this._cboType.Name = "_cboType";
            this._cboType.TextFont = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular);
            // 
            // _numLength
            // 
            this._numLength.DataMember = "Length";
            this._numLength.Height = 24;
            this._numLength.ItemWidth = 174;
            this._numLength.Label = "Length:";
            this._numLength.LabelFont = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular);
            this._numLength.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this._numLength.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this._numLength.Name = "_numLength";
            this._numLength.NoneText = "";
            this._numLength.NumericValue = new decimal(new int[] { 1, 0, 0, 0 });
            this._numLength.TextFont = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular);
            this._numLength.UpDownAlign = UpDownAlignment.Right;
            this._numLength.UpDownWidth = 18;
            // 
            // _numPrecision
            // 
            this._numPrecision.DataMember = "Precision";
            this._numPrecision.Height = 24;
            this._numPrecision.Label = "Precision:";
            this._numPrecision.LabelFont = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular);
            this._numPrecision.LabelWidth = 64;
            this._numPrecision.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this._numPrecision.Name = "_numPrecision";
            this._numPrecision.NewLine = false;
            this._numPrecision.NoneText = "";
            this._numPrecision.TextFont = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular);
            this._numPrecision.UpDownAlign = UpDownAlignment.Right;
            this._numPrecision.UpDownWidth = 18;
            // 
            // _numDefault
            // 
            this._numDefault.AllowNoneValue = true;
            this._numDefault.Height = 24;
            this._numDefault.Label = "Default Value:";
            this._numDefault.LabelFont = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular);
            this._numDefault.Name = "_numDefaultInt";
            this._numDefault.TextFont = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular);
            this._numDefault.UpDownAlign = UpDownAlignment.Right;
            this._numDefault.UpDownWidth = 18;
            // 
            // _numDefaultFloat
            // 
            this._numDefaultFloat.AllowNoneValue = true;
            this._numDefaultFloat.Height = 24;
            this._numDefaultFloat.Label = "Default Value:";
            this._numDefaultFloat.LabelFont = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular);
            this._numDefaultFloat.Name = "_numDefaultFloat";
            this._numDefaultFloat.TextFont = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular);
            this._numDefaultFloat.UpDownAlign = UpDownAlignment.Right;
            this._numDefaultFloat.UpDownWidth = 18;
            this._numDefaultFloat.Visible = false;
            // 
            // _txtDefaultValue
            // 
            this._txtDefaultValue.Height = 24;
            this._txtDefaultValue.Label = "Default Value:";
            this._txtDefaultValue.LabelFont = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular);
            this._txtDefaultValue.MaxLength = 20;
            this._txtDefaultValue.Name = "_txtDefaultValue";
            this._txtDefaultValue.TextFont = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular);
            this._txtDefaultValue.Visible = false;
            // 
            // _chkRepetitive
            // 
            this._chkRepetitive.DataMember = "Repetitive";
            this._chkRepetitive.Height = 24;
            this._chkRepetitive.Label = "Repetitive:";
            this._chkRepetitive.LabelFont = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular);
            this._chkRepetitive.Name = "_chkRepetitive";
            this._chkRepetitive.TextFont = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular);
            this._chkRepetitive.ThreeState = false;
            // 
            // _txtDescription
            // 
            this._txtDescription.DataMember = "Description";
            this._txtDescription.Height = 24;
            this._txtDescription.Label = "Description:";
            this._txtDescription.LabelFont = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular);
            this._txtDescription.MaxLength = 200;
            this._txtDescription.MultiLine = true;
            this._txtDescription.Name = "_txtDescription";
            this._txtDescription.TextFont = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular);
            // 
            // _cboDataSource
            // 
            this._cboDataSource.DropDownStyle = RescoComboBoxStyle.DropDownList;
            this._cboDataSource.Height = 24;
            this._cboDataSource.Label = "Data Source:";
            this._cboDataSource.LabelFont = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular);
            this._cboDataSource.Name = "_cboDataSource";
            this._cboDataSource.TextFont = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular);
            // 
            // AddEditTraitScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this.traitDetailView);
            this.Controls.Add(this.toolbar);
            this.KeyPreview = true;
            this.Name = "AddEditTraitScreen";
            this.Text = "FRS Mobile";
            this.Closing += new CancelEventHandler(this.AddEditTraitScreenClosing);
            this.Resize += new EventHandler(this.AddEditTraitScreen_Resize);
            this.KeyDown += new KeyEventHandler(this.AddEditTraitScreen_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
