/*
 * Implements a user control with two stacked lists, identifiers on top and traits below, plus a
 * text box, date picker and calendar that float over the selected trait row for data entry.
 * Callers fill the lists with AddIdentifiers and AddTraits; ChangePlotPosition then raises
 * IdentifierDataRequest and TraitDataRequest for each item and writes the answers into the rows.
 * Edits, deletions and reorders go out through TraitDataChanged and the two sort-order events, and
 * the display changes only when the handler reports UpdateSuccessful. Selection handlers, key
 * handlers and navigation share the edit-mode flags, the selected trait in CommonCollectionData
 * and the optional soft keyboard.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using System.Collections.Generic;
using Velviza.Frs.Database.Data;
using Velviza.FRS.Base.CollectData;
using Velviza.FRS.Mobile.Keyboard;
using Velviza.FRS.Base.Navigation;
using System.Text;
using Velviza.FRS.Database.Cache;

namespace Velviza.FRS.Mobile.Controls
{
	/// <summary>
	/// User control that contains a list box of identifiers and a scrollable list of current traits
	/// on the left side of the form view screen.
	/// </summary>
	public partial class FormView : UserControl
	{
		// Object fields
		private readonly List<string> _currentIdentifierValues;
        /// <summary>
        /// Custom date format chosen once in the constructor; it sets the picker display, parses
        /// stored values in ShowDatePicker and formats the saved value in OnDatePickerKeyPress, so
        /// all three agree.
        /// </summary>
        private readonly string _dateTimeFormat;
        /// <summary>
        /// Identifiers in display order; entry i belongs to _identifierList.DataRows[i] and
        /// _currentIdentifierValues[i], so every add, remove or swap must touch all three at the
        /// same index.
        /// </summary>
        private readonly List<Identifier> _identifiers;
        /// <summary>
        /// Visible traits in display order; entry i is the trait shown in _traitList.DataRows[i],
        /// and handlers look traits up with _traits[row.Index], so rows and entries are only added,
        /// cleared or swapped together.
        /// </summary>
        private readonly List<MapTraitTemplateInfo> _traits;
        /// <summary>
        /// Set to true in the constructor and never changed afterwards; LoadUserInterface checks it
        /// before restoring rows.
        /// </summary>
        private readonly bool _uiLoaded;
        /// <summary>
        /// Plot and subplot last passed to ChangePlotPosition;
        /// DisplayIdentifiersOnIdentifierHeaderBar reuses them when it requests identifier values
        /// for the collapsed header.
        /// </summary>
        private PlotPosition _currentPlotPosition;
        private PlotPosition _currentSubPlotPosition;
        /// <summary>
        /// True while the date picker is the active editor for the selected row; the scroll, resize
        /// and header handlers read it to decide whether to reposition the picker, and the picker
        /// and calendar key handlers require it.
        /// </summary>
        private bool _dateEditEnabled;
        /// <summary>
        /// Expanded height of the identifier list, set by InitializeListSizes; until that runs it
        /// is 0, so an expand before then sizes the identifier list to zero.
        /// </summary>
        private int _maximumIdentifierListHeight;
        /// <summary>
        /// True while the text box is the active editor; OnTextBoxLostFocus pulls focus back to the
        /// box while it is set, and OnTraitListKeyPress does not navigate on Enter while it is set.
        /// </summary>
        private bool _textEditEnabled;
        /// <summary>
        /// Starts expanded; the Show methods for text box, picker and calendar do nothing while the
        /// trait list is collapsed to its header.
        /// </summary>
        private bool _traitListIsExpanded = true;
        /// <summary>
        /// Shared keyboard instance while its panel is hosted in this control; null after
        /// UnsubscribeKeyboard, which is how HandleKeyboard and the navigation methods tell whether
        /// a keyboard is attached.
        /// </summary>
        private SoftKeyboard _softKeyboard;
        // Constants
        private const int DataIndex = 1;
		/// <summary>
		/// Name of the image cell in the selected-row templates that opens the editor for a trait
		/// that already has data.
		/// </summary>
		private const string EditCellName = "EditButton";
		/// <summary>
		/// Identifier template positions as the designer adds them to _identifierList.Templates: 0
		/// header, 1 middle row, 2 top row, 3 bottom row.
		/// </summary>
		private const int IdentifierBottomRowTemplate = 3;
		private const int IdentifierRowTemplate = 1;
		private const int IdentifierTopRowTemplate = 2;
        /// <summary>
        /// Column index of the name in a row's data; the code also uses this same 0 as the first
        /// row index and as the header template index.
        /// </summary>
        private const int NameIndex = 0;
        /// <summary>
        /// Base DPI for the scale factor CurrentAutoScaleDimensions.Height / QvgaDpi, computed with
        /// integer division: 96 gives 1, 192 gives 2, and 131 also gives 1.
        /// </summary>
        private const int QvgaDpi = 96;
        /// <summary>
        /// Trait template positions follow the order the designer adds them to
        /// _traitList.Templates: 1 plain row, 2 to 4 selected middle, top and bottom, 5 to 7 the
        /// edit variants of those three.
        /// </summary>
        private const int SelectedTraitBottomRowEditTemplate = 7;
        private const int SelectedTraitBottomRowTemplate = 4;
        private const int SelectedTraitRowEditTemplate = 5;
        private const int SelectedTraitRowTemplate = 2;
		private const int SelectedTraitTopRowEditTemplate = 6;
		private const int SelectedTraitTopRowTemplate = 3;
		/// <summary>
		/// Gap in pixels at 96 DPI between an editor and the right edge, multiplied by the DPI
		/// scale factor wherever it is used.
		/// </summary>
		private const int TextRightPadding = 3;
		private const int TraitRowTemplate = 1;

		/// <summary>
		/// Initializes a new instance of the <see cref="FormView"/> class.
		/// </summary>
		public FormView()
		{
			// Must run before anything below, since _datePicker and _identifierList are created
			// there.
			InitializeComponent();

            _traits = new List<MapTraitTemplateInfo>();
            _identifiers = new List<Identifier>();

            var systemData = SystemData.Instance;

            // Picks one of two custom formats from the system setting; the same string is later
            // used both to display and to parse dates.
            _dateTimeFormat = (systemData.CurrentDateFormat == SystemData.DateFormat.USA) ? "dd/MM/yyyy" : "MM/dd/yyyy"; 
            _datePicker.CustomFormat = _dateTimeFormat;

            // Blanks the identifier header text (cell 0 of template 0) until LoadIdentifierData,
            // the identifier header click or LoadUserInterface writes a label or value summary
            // into it.
            _identifierList.Templates[NameIndex].CellTemplates[0].CellSource.ConstantData = string.Empty;
            _uiLoaded = true;

            _currentIdentifierValues = new List<string>();
		}

        /// <summary>
        /// Toggles the soft keyboard: when none is showing it attaches the shared keyboard panel
        /// and shows it for the active editor, titled with the selected trait's name; when one is
        /// showing it hides it and detaches the panel. With neither edit mode on, the panel is
        /// attached but no keyboard is shown.
        /// </summary>
        public void HandleKeyboard()
        {
            if (_softKeyboard == null || !_softKeyboard.KeyboardShowing)
            {
                SubscribeKeyboard();

                if (_textEditEnabled)
                {
                    // SelectedRow is read without a null check; the edit modes are only switched
                    // on in paths that already have a selected row.
                    if (_softKeyboard != null) _softKeyboard.ShowKeyboard(_txtData, _traitList.SelectedRow.StringData[NameIndex]);
                }
                else if (_dateEditEnabled)
                {
                    if (_softKeyboard != null) _softKeyboard.ShowKeyboard(_datePicker, _traitList.SelectedRow.StringData[NameIndex]);
                }
            }
            else
            {
                _softKeyboard.HideKeyboard();
                UnsubscribeKeyboard();
            }
        }

        /// <summary>
        /// Takes the shared instance and hosts its panel inside this control; UnsubscribeKeyboard
        /// removes it again.
        /// </summary>
        public void SubscribeKeyboard()
        {
            _softKeyboard = SoftKeyboard.Instance;
            Controls.Add(_softKeyboard.KeyboardPanel);
        }

        public void UnsubscribeKeyboard()
        {
            // Does nothing when no keyboard is attached; otherwise hides it, removes its panel and
            // clears the reference.
            if (_softKeyboard != null)
            {
                _softKeyboard.HideKeyboard();
                Controls.Remove(_softKeyboard.KeyboardPanel);
                _softKeyboard = null;
            }
        }

		#region Properties and Events
		/// <summary>
		/// Gets a value indicating whether or not the calendar picker is visible.
		/// </summary>
		public bool CalendarVisible { get; private set; }

        /// <summary>
        /// Occurs when identifier sort order changes (after up/down arrow button is clicked).
        /// </summary>
        public event EventHandler<IdentifierSortOrderChangedEventArgs> IdentifierSortOrderChanged;

		/// <summary>
		/// Occurs when trait data has changed.
		/// </summary>
		public event EventHandler<TraitDataChangedEventArgs> TraitDataChanged;

        /// <summary>
        /// Occurs when trait sort order changes (after up/down arrow button is clicked).
        /// </summary>
        public event EventHandler<TraitSortOrderChangedEventArgs> TraitSortOrderChanged;

        /// <summary>
        /// Occurs when trait data is requested.
        /// </summary>
        public event EventHandler<TraitDataRequestEventArgs> TraitDataRequest;

        /// <summary>
        /// Occurs when identifier data is requested.
        /// </summary>
        public event EventHandler<IdentifierDataRequestEventArgs> IdentifierDataRequest;
		#endregion

		#region Interfaces
		/// <summary>
		/// Changes the text of the list labels to the appropriate language label 
		/// given in the resource strings table.
		/// </summary>
		private void LoadLabels()
		{
			// Replaces the trait list header text with the localized TraitsLabel resource.
			this._traitList.HeaderRow.StringData = new[] { FrsMobile.GetResourceString("TraitsLabel") };
		}

		/// <summary>
		/// Initializes the height and width of the form view controls.
		/// </summary>
		public void InitializeListSizes()
		{
			// Lays out for the current Width and Height: the identifier list collapsed to its
			// header at the top, and the trait list sized to leave room for the expanded
			// identifier list.
			this._traitList.Width = Width;

			if (_identifierList.Top != 0)
			{
                _identifierList.Top = 0;
			}

			// Expanded identifier height is the header plus two middle rows plus a 2-pixel
			// allowance scaled by DPI; at 96 DPI with a 22 header and 32-pixel rows that is 22 +
			// 64 + 2 = 88.
			_maximumIdentifierListHeight = _identifierList.HeaderHeight + ( 2 * _identifierList.Templates[IdentifierRowTemplate].Height ) + (2 * ((int)CurrentAutoScaleDimensions.Height / QvgaDpi));
            // The identifier list starts collapsed, showing only its header.
            _identifierList.Height = _identifierList.HeaderHeight;

            // With a control height of 188 and the 88 above, the trait list gets 100.
            _traitList.Height = Height - _maximumIdentifierListHeight;
		}

		/// <summary>
		/// Adds the trait.
		/// </summary>
		/// <param name="trait">The trait.</param>
        public void AddTrait(MapTraitTemplateInfo trait)
        {
            // Invisible traits are skipped entirely, so they never get a row and never appear in
            // _traits; both additions happen together to keep index i of each aligned.
            if (trait.Visible)
            {
                _traits.Add(trait);
                AddTraitRow(trait.Name, String.Empty);
            }
        }

        /// <summary>
        /// Adds a list of traits to the trait list.
        /// </summary>
        /// <param name="traits">The traits.</param>
        /// <param name="clearExisting">if set to <c>true</c> then clear existing traits list.</param>
        public void AddTraits(IEnumerable<MapTraitTemplateInfo> traits, bool clearExisting)
        {
            // Clearing first empties both _traits and the rows; without it the new traits are
            // appended after the existing ones.
            if (clearExisting) RemoveAllTraits();

            foreach (MapTraitTemplateInfo trait in traits)
                AddTrait(trait);
        }

        /// <summary>
		/// Removes all the traits.
		/// </summary>
		public void RemoveAllTraits()
		{
			_traits.Clear();
			_traitList.DataRows.Clear();
		}

		/// <summary>
		/// Loads the trait data.
		/// </summary>
		/// <param name="trait">The trait.</param>
		/// <param name="traitData">The trait data.</param>
		public void LoadTraitData(MapTraitTemplateInfo trait, string traitData)
		{
			// Repetitive traits can appear more than once with the same TraitId, so they are
			// matched on RepId too; other traits take the first entry with that id. The index
			// found is also the row index, because _traits and DataRows are aligned.
			var traitIndex = (trait.IsRepetitive) ?
			                 	_traits.FindIndex(t => t.TraitId == trait.TraitId && t.RepId.CompareTo(trait.RepId) == 0) :
			                 	_traits.FindIndex(t => t.TraitId == trait.TraitId);
			// A trait with no row, such as an invisible one, gives -1 and is ignored.
			if (traitIndex >= 0)
			{
				// Writes only the value column; the name column and the row templates are left as
				// they are.
				_traitList.DataRows[traitIndex][DataIndex] = traitData;
			}
		}

        /// <summary>
        /// Sets the specified trait to be active trait (row is highlighted, TextBox is shown with old data if there is any,
        /// scroll bar is moved to show highlighted row).
        /// </summary>
        /// <param name="trait">The trait.</param>
        public void ActivateTrait(MapTraitTemplateInfo trait)
        {
            // Matches on both TraitId and RepId for every trait type, unlike LoadTraitData; an
            // unknown trait leaves the selection unchanged.
            var traitIndex = _traits.FindIndex(t => t.TraitId == trait.TraitId && t.RepId.CompareTo(trait.RepId) == 0);
            
            if (traitIndex >= 0)
            {
                _traitList.SelectedRow = _traitList.DataRows[traitIndex];
            }
        }

	    /// <summary>
	    /// Gives focus to the trait list and prepares the selected row much as
	    /// OnTraitListActiveRowChanged does: records its trait as selected for edit and, when its
	    /// value is empty, opens the text box or date picker under the edit template; otherwise it
	    /// applies the plain selected template. Unlike that handler it compares only TraitId, so
	    /// another repetition of the same trait keeps the stored selection.
	    /// </summary>
	    public void FocusOnTraitList()
	    {
            _traitList.Focus();

            var selectedRow = _traitList.SelectedRow;

	        if (selectedRow != null)
	        {
                var currentTrait = _traits[selectedRow.Index];

	            if (currentTrait != null)
	            {
	                if (currentTrait.TraitId != CommonCollectionData.Instance.CurrentSelectedTraitForEdit.TraitId)
	                {
	                    CommonCollectionData.Instance.CurrentSelectedTraitForEdit = currentTrait;
                    }

                    // Column 1 holds the displayed value; an empty string means no data yet.
                    var strData = selectedRow[1].ToString();

                    if (string.IsNullOrEmpty(strData))
                    {
                        SetSelectedRowEditTemplate(selectedRow);

                        // Trait types not listed here get the edit template but no editor.
                        switch (currentTrait.TraitType)
                        {
                            case Trait.TraitType.ALPHA:
                            case Trait.TraitType.INTEGER:
                            case Trait.TraitType.DECIMAL:
                            {
                                    MoveEditTextBox();
                                    ShowTextBox(strData);
                                    EnableTextEdit();
                            }
                                break;

                            case Trait.TraitType.DATE:
                            {
                                    MoveDatePicker();
                                    ShowDatePicker(strData);
                                    EnableDateEdit();
                            }
                                break;
                        }
                    }
                    else
                    {
                        SetSelectedRowTemplate(selectedRow);
                    }
                }
	        }
	    }

		/// <summary>
		/// Adds the identifiers.
		/// </summary>
		/// <param name="identifiers">The identifiers.</param>
		/// <param name="removeExisting">if set to <c>true</c> [remove existing].</param>
		public void AddIdentifiers(IEnumerable<Identifier> identifiers, bool removeExisting)
		{
			if (removeExisting)
				RemoveAllIdentifiers();

			foreach (Identifier identifier in identifiers)
				AddIdentifier(identifier);
		}


		/// <summary>
		/// Adds the identifier.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		public void AddIdentifier(Identifier identifier)
		{
			// The three appends keep _identifiers, _currentIdentifierValues and the rows aligned;
			// the value starts empty until LoadIdentifierData fills it.
			_identifiers.Add(identifier);
			_currentIdentifierValues.Add(string.Empty);
			AddIdentifierRow(identifier.DisplayName, string.Empty );
		}

		/// <summary>
		/// Removes the identifier.
		/// </summary>
		/// <param name="identifierId">The identifier id.</param>
		public void RemoveIdentifier(int identifierId)
		{
			// Looks up by database id; an unknown id leaves all collections unchanged.
			var identifierIndex = _identifiers.FindIndex(i => i.DatabaseId == identifierId);

			if (identifierIndex >= 0)
			{
				// Removing at one index from all three collections keeps them aligned.
				_identifiers.RemoveAt(identifierIndex);
				_identifierList.DataRows.RemoveAt(identifierIndex);
				_currentIdentifierValues.RemoveAt(identifierIndex);
			}

			// Re-marks the first and last rows after a removal. With one row left it gets the top
			// template and then the bottom one, so the last assignment wins and it shows as a
			// bottom row; rows in between keep their templates.
			if (_identifierList.DataRows.Count > 0)
			{
				_identifierList.DataRows[NameIndex].TemplateIndex = IdentifierTopRowTemplate;
				_identifierList.DataRows[_identifierList.DataRows.Count - 1].TemplateIndex = IdentifierBottomRowTemplate;
			}
		}

		/// <summary>
		/// Removes all the identifiers.
		/// </summary>
		public void RemoveAllIdentifiers()
		{
			_identifiers.Clear();
			_identifierList.DataRows.Clear();
			_currentIdentifierValues.Clear();
		}

		/// <summary>
		/// Signature used to re-enter LoadIdentifierData on the control's thread through Invoke.
		/// </summary>
		private delegate void LoadIdentifierDataDelegate(int identifierId, string identifierData);

		/// <summary>
		/// Loads the identifier data.
		/// </summary>
		/// <param name="identifierId">The identifier id.</param>
		/// <param name="identifierData">The identifier data.</param>
		public void LoadIdentifierData(int identifierId, string identifierData)
		{
			// When called from a thread other than the one that created the control, the call is
			// marshalled through Invoke and this pass returns, so rows are only touched on the UI
			// thread.
			if (InvokeRequired)
			{
				LoadIdentifierDataDelegate l = LoadIdentifierData;
				Invoke(l, new object[] { identifierId, identifierData });
                return;
			}

			var identifierIndex = _identifiers.FindIndex(i => i.DatabaseId == identifierId);
			if (identifierIndex >= 0)
			{
				_identifierList.DataRows[identifierIndex][DataIndex] = identifierData;
				_currentIdentifierValues[identifierIndex] = identifierData;

			    // A collapsed identifier list shows a summary of identifier values in its header;
			    // an expanded one shows the localized IdentifiersLabel instead.
			    if (_identifierList.Height == _identifierList.HeaderHeight)
			    {
                    DisplayIdentifiersOnIdentifierHeaderBar();
                }
                else
                {
                    _identifierList.Templates[NameIndex].CellTemplates[0].CellSource.ConstantData = FrsMobile.GetResourceString("IdentifiersLabel");
                }
			}
		}

        /// <summary>
        /// Stores the positions before requesting anything, because
        /// DisplayIdentifiersOnIdentifierHeaderBar reads them while identifiers load. Each
        /// identifier and trait gets one request event and the handler's answer string is written
        /// into its row; with no subscriber to an event, that list keeps its old values.
        /// </summary>
        public void ChangePlotPosition(PlotPosition plotPosition, PlotPosition subPlotPosition, bool resetActiveTrait)
        {
            // new info that is used to get data
            _currentPlotPosition = plotPosition;
            _currentSubPlotPosition = subPlotPosition;

            // reload identifiers
            if (IdentifierDataRequest != null)
            {
                foreach (var identifier in _identifiers)
                {
	                var identifierDataEventArgs = new IdentifierDataRequestEventArgs(plotPosition, subPlotPosition, identifier);
					IdentifierDataRequest(this, identifierDataEventArgs);

                    // While the identifier list is collapsed, each LoadIdentifierData call
                    // rebuilds the header summary, which raises up to three more requests of its
                    // own.
                    LoadIdentifierData(identifier.DatabaseId, identifierDataEventArgs.IdentifierDataString);
                }
            }

            // reload traits
            if (TraitDataRequest != null)
            {
                // Iterates _traits in row order; LoadTraitData maps each trait back to its row by
                // id.
                foreach (MapTraitTemplateInfo trait in _traits)
                {
					var traitDataEventArgs = new TraitDataRequestEventArgs(plotPosition, subPlotPosition, trait);
					TraitDataRequest(this, traitDataEventArgs);

					LoadTraitData(trait, traitDataEventArgs.TraitDataString);
                }
            }

            // reset active trait (move highlighted row up)
            if (resetActiveTrait)
            {
                // Selection returns to the first trait only after the values for the new position
                // are in place.
                ResetActiveTrait();
            }
        }

        /// <summary>
        /// Builds the collapsed header text from at most the first three identifiers, requesting
        /// each value again for the stored positions; identifiers shown as A and B with values 5
        /// and 3 give "A: 5   B: 3   ". With no subscriber the header text is left unchanged.
        /// </summary>
        private void DisplayIdentifiersOnIdentifierHeaderBar()
        {
            if (IdentifierDataRequest != null)
            {
                const int numOfIdentifiersToDisplay = 3;

                var sb = new StringBuilder();

                for (int i = 0; i < numOfIdentifiersToDisplay && i < _identifiers.Count; i++)
                {
                    var identifier = _identifiers[i];

                    var identifierDataEventArgs = new IdentifierDataRequestEventArgs(_currentPlotPosition, _currentSubPlotPosition, identifier);
                    IdentifierDataRequest(this, identifierDataEventArgs);

                    var displayString = _identifiers[i].DisplayName + ": " + identifierDataEventArgs.IdentifierDataString + "   ";

                    sb.Append(displayString);
                }

                _identifierList.Templates[NameIndex].CellTemplates[0].CellSource.ConstantData = sb.ToString();
            }
        }
		#endregion

		/// <summary>
		/// Adds the trait row.
		/// </summary>
		/// <param name="traitName">Name of the trait.</param>
		/// <param name="traitData">The trait data.</param>
		private void AddTraitRow(string traitName, string traitData)
		{
			// Before appending, the old last row loses its bottom role, but only when at least two
			// rows exist: a single row is the top row and keeps its top selected template. Adding
			// a third trait turns row 1 from a bottom row into a middle row.
			if (_traitList.DataRows.Count > 1)
			{
				_traitList.DataRows[_traitList.DataRows.Count - 1].TemplateIndex = TraitRowTemplate;
				_traitList.DataRows[_traitList.DataRows.Count - 1].SelectedTemplateIndex = SelectedTraitRowTemplate;
			}

			// The new row is built with the bottom selected template because it is appended last;
			// the constructor arguments are template indexes, not data.
			var row = new Row(TraitRowTemplate, SelectedTraitBottomRowTemplate, SelectedTraitRowTemplate);

			row[DataIndex] = traitData;
			row[NameIndex] = traitName;

			_traitList.DataRows.Add(row);

			// The very first row is both top and bottom; it is given the top selected template.
			if (_traitList.DataRows.Count == 1)
			{
				_traitList.DataRows[NameIndex].SelectedTemplateIndex = SelectedTraitTopRowTemplate;
			}
		}

		/// <summary>
		///  Adds a new row with the arrows for the Identifiers list
		/// </summary>
		/// <param name="identifierName">Name of the identifier.</param>
		/// <param name="identifierData">The identifier data.</param>
		private void AddIdentifierRow(string identifierName, string identifierData)
		{
			// Same top, middle and bottom bookkeeping as AddTraitRow, but on TemplateIndex: with
			// two rows already present, the old last row becomes a middle row.
			if (_identifierList.DataRows.Count > 1)
				_identifierList.DataRows[_identifierList.DataRows.Count - 1].TemplateIndex = IdentifierRowTemplate;

			// The new row starts with the bottom-row template, which carries only an up arrow,
			// because it is appended last.
			var row = new Row(IdentifierBottomRowTemplate, IdentifierBottomRowTemplate, IdentifierTopRowTemplate);

			row[NameIndex] = identifierName;
			row[DataIndex] = identifierData;

			_identifierList.DataRows.Add(row);

			// A lone first row gets the top-row template, which carries only a down arrow.
			if (_identifierList.DataRows.Count == 1)
				_identifierList.DataRows[NameIndex].TemplateIndex = IdentifierTopRowTemplate;
		}

		#region Text Box Methods
		/// <summary>
		/// Moves the edit text box.
		/// </summary>
		private void MoveEditTextBox()
		{
			// Places the text box over the right part of the selected trait row, centred
			// vertically, or hides it when the row is not fully inside the visible list; it is
			// called again after scroll, resize and header clicks so the box follows its row.
			int rowTop = GetCurrentRowTop();
            int rowHeight = GetCurrentRowHeight();

			// The control is hidden when nothing is selected (top is -1), when the row top is not
			// below the list's top edge, when the row ends below the list (a collapsed list), or
			// when the row is shorter than the control.
			if (rowTop > 0 && rowTop + rowHeight <= _traitList.Height && rowHeight >= _txtData.Height)
			{
				if (!_txtData.Visible)
				{
					_txtData.Visible = true;
				}

				SuspendLayout();
                _txtData.SuspendLayout();

				// Vertical centring: with list top 82, row top 54, row height 36 and box height
				// 26, the box top is 82 + 54 + 18 - 13 = 141.
				_txtData.Top = _traitList.Top + rowTop + rowHeight/2 - _txtData.Height/2;
				// Right-aligned, leaving the scaled padding and the scroll bar width: with Right
				// 250, width 110, scale 1 and a 7-pixel scroll bar, Left is 250 - 110 - 3 - 7 =
				// 130.
				_txtData.Left = Right - _txtData.Width - TextRightPadding * ((int)CurrentAutoScaleDimensions.Height / QvgaDpi) - traitsScrollBar.Width;

				_txtData.ResumeLayout();
				ResumeLayout();
			}
			else
			{
				_txtData.Visible = false;
			}
		}

		/// <summary>
		/// Moves the date picker.
		/// </summary>
		private void MoveDatePicker()
		{
			// Same placement rule as MoveEditTextBox, but for the picker and its calendar button,
			// which sits to the picker's left; here the scroll bar width is not subtracted.
			int rowTop = GetCurrentRowTop();
            int rowHeight = GetCurrentRowHeight();

			// Hidden when no row is selected (top -1), when the row is not wholly inside the list,
			// or when the row is shorter than the picker.
			if (rowTop > 0 && rowTop + rowHeight <= _traitList.Height && rowHeight >= _datePicker.Height)
			{
				if (!_datePicker.Visible)
				{
					_datePicker.Visible = true;
				}

				if (!_calendarButton.Visible)
				{
					_calendarButton.Visible = true;
				}

				SuspendLayout();
                _datePicker.SuspendLayout();

				_datePicker.Top = _traitList.Top + rowTop + rowHeight/2 - _datePicker.Height/2;
				_datePicker.Left = Right - _datePicker.Width - TextRightPadding * ((int)CurrentAutoScaleDimensions.Height / QvgaDpi);
				_calendarButton.Top = _traitList.Top + rowTop + rowHeight/2 - _calendarButton.Height/2;
				// The button sits a scaled 3 pixels left of the picker: with picker Left 250 - 100
				// - 3 = 147, button width 26 and scale 1, it lands at 118.
				_calendarButton.Left = _datePicker.Left - _calendarButton.Width - 3 * ((int)CurrentAutoScaleDimensions.Height / QvgaDpi);

				_datePicker.ResumeLayout();
				ResumeLayout();
			}
			else
			{
				_datePicker.Visible = false;
				_calendarButton.Visible = false;
			}
		}

        /// <summary>
        /// Gets the current row top.
        /// </summary>
        /// <returns></returns>
		private int GetCurrentRowTop()
		{
		    // Returns the selected row's top relative to the trait list, taken from the bounds of
		    // its first cell, or -1 when nothing is selected; the Move methods treat anything not
		    // above 0 as off-screen.
		    var selectedRow = _traitList.SelectedRow;

            if (selectedRow != null)
                return _traitList.GetCellBounds(selectedRow.Index, NameIndex).Top;

		    return -1;
		}

        /// <summary>
        /// Gets the current row height.
        /// </summary>
        /// <returns></returns>
		private int GetCurrentRowHeight()
		{
            // Height of the selected row, which depends on its current template (32 plain, 34 or
            // 36 selected in the designer templates); -1 when nothing is selected.
            var selectedRow = _traitList.SelectedRow;

            if (selectedRow != null)
                return selectedRow.Height;

		    return -1;
		}

		/// <summary>
		/// Shows the text box control with the given string in the text box.
		/// </summary>
		/// <param name="traitData">The trait data.</param>
		private void ShowTextBox(string traitData)
		{
			// Only shown while the trait list is expanded; the existing value is fully selected so
			// the first accepted keystroke replaces it in AddDataToTrait.
			if (_traitListIsExpanded)
			{
				_txtData.Text = traitData;
				_txtData.SelectAll();
				_txtData.Focus();
				_txtData.Visible = true;
				_txtData.BringToFront();
			}
		}

		/// <summary>
		/// Hides the text box, resets the text
		/// </summary>
		private void HideTextBox()
		{
			// Clearing the text means a later ShowTextBox never starts from leftover input.
			_txtData.Text = string.Empty;
			_txtData.Visible = false;
			_txtData.SendToBack();
		}

		/// <summary>
		/// Enables the text edit mode.
		/// </summary>
		private void EnableTextEdit()
		{
			// Only flips the flag; placing and showing the box are separate calls made before it.
			if (!_textEditEnabled)
			{
				_textEditEnabled = true;
			}
		}

		/// <summary>
		/// Disables the text edit.
		/// </summary>
		private void DisableTextEdit()
		{
			if (_textEditEnabled)
			{
				_textEditEnabled = false;
			}
		}

		/// <summary>
		/// Shows the date picker set to the current date.
		/// </summary>
		private void ShowDatePicker(string date)
		{
			if (_traitListIsExpanded)
			{
                // Parses the stored display string with the same format OnDatePickerKeyPress uses
                // to write it.
                _datePicker.Value = TraitDataVerifier.GetDateTimeData(date, _dateTimeFormat);
				
                _datePicker.Visible = true;
				_datePicker.BringToFront();
				_calendarButton.Visible = true;
				_calendarButton.BringToFront();
				_datePicker.Focus();
			}
		}

		/// <summary>
		/// Hides the date picker.
		/// </summary>
		private void HideDatePicker()
		{
			// The calendar button is hidden together with the picker; the calendar itself is
			// closed separately by HideCalendar.
			_datePicker.Text = string.Empty;
			_datePicker.Visible = false;
			_datePicker.SendToBack();
			_calendarButton.Visible = false;
			_calendarButton.SendToBack();
		}

		/// <summary>
		/// Shows the calendar.
		/// </summary>
		private void ShowCalendar()
		{
			if (_traitListIsExpanded)
			{
				// Opens on the picker's current date; OnCalendarDateChanged then copies each new
				// pick back into the picker.
				_calendar.SelectionStart = _datePicker.Value;
				
				_calendar.Visible = true;
				_calendar.Focus();
				_calendar.BringToFront();
				
                // CalendarVisible mirrors the calendar state for callers; HideCalendar resets it.
                CalendarVisible = true;
			}
		}

		/// <summary>
		/// Hides the calendar.
		/// </summary>
		private void HideCalendar()
		{
			_calendar.Visible = false;
			_calendar.SendToBack();
			
            CalendarVisible = false;
		}

		/// <summary>
		/// Enables the date edit.
		/// </summary>
		private void EnableDateEdit()
		{
			if (!_dateEditEnabled)
			{
				_dateEditEnabled = true;
			}
		}

		/// <summary>
		/// Disables the date edit.
		/// </summary>
		private void DisableDateEdit()
		{
			if (_dateEditEnabled)
			{
				_dateEditEnabled = false;
			}
		}
		#endregion

        /// <summary>
        /// Sets the selected row template.
        /// </summary>
        /// <param name="currentRow">The current row.</param>
		private void SetSelectedRowTemplate(Row currentRow)
		{
			// Chooses the selected template by position: row 0 gets top (down arrow only), the
			// last row bottom (up arrow only), the rest middle. With a single row, index 0 matches
			// first, so it gets the top template.
			if (currentRow.Index == NameIndex)
			{
				currentRow.SelectedTemplateIndex = SelectedTraitTopRowTemplate;
			}
			else if (currentRow.Index == _traitList.DataRows.Count - 1)
			{
				currentRow.SelectedTemplateIndex = SelectedTraitBottomRowTemplate;
			}
			else
			{
				currentRow.SelectedTemplateIndex = SelectedTraitRowTemplate;
			}
		}

        /// <summary>
        /// Sets the selected row edit template.
        /// </summary>
        /// <param name="currentRow">The current row.</param>
        private void SetSelectedRowEditTemplate(Row currentRow)
        {
            // Same position rule for the edit variants, which in the designer templates carry the
            // name and arrows but no value cell or edit button.
            if (currentRow.Index == NameIndex)
            {
                currentRow.SelectedTemplateIndex = SelectedTraitTopRowEditTemplate;
            }
            else if (currentRow.Index == _traitList.DataRows.Count - 1)
            {
                currentRow.SelectedTemplateIndex = SelectedTraitBottomRowEditTemplate;
            }
            else
            {
                currentRow.SelectedTemplateIndex = SelectedTraitRowEditTemplate;
            }
        }

        /// <summary>
        /// Handle cell clicks on the trait list.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">
        /// Arguements that contain the row and cell clicked
        /// </param>
		private void TraitListCellClick(object sender, CellEventArgs e)
		{
            // The edit button opens the editor even when the row already has a value, unlike a
            // selection change, which opens it only for empty rows; all open editors are hidden
            // first.
            if (e.Cell.Name == EditCellName)
            {
                DisableTextEdit();
                HideTextBox();
                HideDatePicker();
                HideCalendar();

                var currentRow = _traitList.SelectedRow;

                if (currentRow != null)
                {
                    var currentTrait = _traits[currentRow.Index];

                    if (currentTrait != null)
                    {
                        if (currentTrait.TraitId != CommonCollectionData.Instance.CurrentSelectedTraitForEdit.TraitId)
                        {
                            CommonCollectionData.Instance.CurrentSelectedTraitForEdit = currentTrait;
                        }

                        var strData = currentRow[1].ToString();

                        SetSelectedRowEditTemplate(currentRow);

                        switch (currentTrait.TraitType)
                        {
                            case Trait.TraitType.ALPHA:
                            case Trait.TraitType.INTEGER:
                            case Trait.TraitType.DECIMAL:
                                {
                                    MoveEditTextBox();
                                    ShowTextBox(strData);
                                    EnableTextEdit();
                                }
                                break;

                            case Trait.TraitType.DATE:
                                {
                                    MoveDatePicker();
                                    ShowDatePicker(strData);
                                    EnableDateEdit();
                                }
                                break;
                        }
                    }
                }
            }
            else if (e.Cell.Name == "UpArrow")
            {
                // Moving up swaps the clicked trait with the one above. SortOrder gets 1-based
                // positions after the swap: clicking row 2 gives the trait 2 and the trait above
                // 3. The display changes only when a handler sets UpdateSuccessful.
                if (_traitList.DataRows.Count > 1 && TraitSortOrderChanged != null)
                {
                    var trait = _traits[e.RowIndex];
                    var aboveTrait = _traits[e.RowIndex - 1];

                    trait.SortOrder = e.RowIndex;
                    aboveTrait.SortOrder = e.RowIndex + 1;

                    var args = new TraitSortOrderChangedEventArgs(trait, aboveTrait);
                    TraitSortOrderChanged(this, args);

                    if (args.UpdateSuccessful)
                    {
                        System.Diagnostics.Debug.WriteLine(string.Format("Swapped {0} with {1}", trait.Name, aboveTrait.Name));
                        _traits[e.RowIndex] = aboveTrait;
                        _traits[e.RowIndex - 1] = trait;

                        // Both rows are copied into new Row objects before being written back in
                        // swapped positions and reset to the plain row template; the moved trait
                        // stays selected and is scrolled into view.
                        var row1 = new Row(_traitList.DataRows[e.RowIndex]);
                        var row2 = new Row(_traitList.DataRows[e.RowIndex - 1]);

                        _traitList.DataRows[e.RowIndex] = row2;
                        _traitList.DataRows[e.RowIndex - 1] = row1;

                        row2.TemplateIndex = TraitRowTemplate;
                        row1.TemplateIndex = TraitRowTemplate;

                        _traitList.SelectedRow = row1;
                        _traitList.EnsureVisible(row1);
                    }
                }
            }
            else if (e.Cell.Name == "DownArrow")
            {
                // Moving down mirrors the up case: clicking row 1 gives the trait below SortOrder
                // 2 and the clicked trait 3, and the event lists the trait that ends up higher
                // first.
                if (_traitList.DataRows.Count > 1 && TraitSortOrderChanged != null)
                {
                    var trait = _traits[e.RowIndex];
                    var belowTrait = _traits[e.RowIndex + 1];

                    belowTrait.SortOrder = e.RowIndex + 1;
                    trait.SortOrder = e.RowIndex + 2;

                    var args = new TraitSortOrderChangedEventArgs(belowTrait, trait);
                    TraitSortOrderChanged(this, args);

                    if (args.UpdateSuccessful)
                    {
                        System.Diagnostics.Debug.WriteLine(string.Format("Swapped {0} with {1}", trait.Name, belowTrait.Name));

                        _traits[e.RowIndex] = belowTrait;
                        _traits[e.RowIndex + 1] = trait;

                        var row1 = new Row(_traitList.DataRows[e.RowIndex + 1]);
                        var row2 = new Row(_traitList.DataRows[e.RowIndex]);

                        _traitList.DataRows[e.RowIndex] = row1;
                        _traitList.DataRows[e.RowIndex + 1] = row2;

                        row2.TemplateIndex = TraitRowTemplate;
                        row1.TemplateIndex = TraitRowTemplate;

                        // Selection follows the clicked trait to its new, lower position.
                        _traitList.SelectedRow = row2;
                        _traitList.EnsureVisible(row2);
                    }
                }
            }
		}

        /// <summary>
        /// Handle the user clicking on the trait list label
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">
        /// arguements indicating the row and cell clicked
        /// </param>
		private void TraitListHeaderClick(object sender, CellEventArgs e)
		{
            // Redraw of both lists is suspended while heights and positions change; the active
            // editor is then repositioned, and the Move methods hide it when its row is no longer
            // fully visible, as after a collapse.
            _traitList.SuspendRedraw();
            _identifierList.SuspendRedraw();

		    // A trait list exactly as tall as its header counts as collapsed.
		    if (_traitList.Height == _traitList.HeaderHeight)
		    {
                ExpandTraitList();
		    }
		    else
		    {
                CollapseTraitList();
		    }

            _identifierList.ResumeRedraw();
            _traitList.ResumeRedraw();

		    if (_textEditEnabled)
		    {
                MoveEditTextBox();
            }

            if (_dateEditEnabled)
            {
                MoveDatePicker();

                // An open calendar is closed on any collapse or expand of the trait list.
                if (_calendar.Visible)
                {
                    _calendar.SendToBack();
                    _calendar.Visible = false;
                }
            }
        }

        /// <summary>
        /// An expanded identifier list is reset to its standard height with the trait list directly
        /// under it; the trait list then takes the rest of the control height, for example 188 - 88
        /// = 100.
        /// </summary>
        private void ExpandTraitList()
        {
            if (_identifierList.Height != _identifierList.HeaderHeight)
            {
                _identifierList.Height = _maximumIdentifierListHeight;
                _traitList.Top = _identifierList.Bottom;
            }

            _traitList.Height = Height - _identifierList.Height;
            _traitListIsExpanded = true;
        }

	    private void CollapseTraitList()
        {
            // The trait list shrinks to its header; if the identifier list is expanded, the trait
            // header is pinned to the bottom and the identifier list grows into the freed space:
            // with Bottom 188 and a 22 header, the trait list Top is 166 and the identifier list
            // becomes 166 tall.
            _traitList.Height = _traitList.HeaderHeight;

            if (_identifierList.Height != _identifierList.HeaderHeight)
            {
                _traitList.Top = Bottom - _traitList.Height;
                _identifierList.Height = _traitList.Top;
            }

            _traitListIsExpanded = false;
        }

	    /// <summary>
		/// Handles the <see cref="E:ActiveRowChanged"/> event when moving through traits on the trait list.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void OnTraitListActiveRowChanged(object sender, EventArgs e)
		{
			// Every editor is closed first, so leaving a row drops any unsaved text in the box.
			DisableTextEdit();
			HideTextBox();

			DisableDateEdit();
			HideDatePicker();
			HideCalendar();

            var currentRow = _traitList.SelectedRow;

			if (currentRow != null)
			{
                var currentTrait = _traits[currentRow.Index];

                if (currentTrait != null)
                {
                    var currentCommonData = CommonCollectionData.Instance.CurrentSelectedTraitForEdit;

                    // The shared selected trait is replaced when either the id or the repetition
                    // differs, so moving between repetitions of one trait also updates it.
                    if (currentTrait.TraitId != currentCommonData.TraitId || currentTrait.RepId.CompareTo(currentCommonData.RepId) != 0)
                    {
		                CommonCollectionData.Instance.CurrentSelectedTraitForEdit = currentTrait;
                    }

                    var strData = currentRow[1].ToString();

                    // Empty rows open their editor at once; rows with data only get the selected
                    // template, and the edit button is the way to change them.
                    if (string.IsNullOrEmpty(strData))
                    {
                        SetSelectedRowEditTemplate(currentRow);

                        switch (currentTrait.TraitType)
                        {
                            case Trait.TraitType.ALPHA:
                            case Trait.TraitType.INTEGER:
                            case Trait.TraitType.DECIMAL:
                                {
                                    MoveEditTextBox();
                                    ShowTextBox(strData);
                                    EnableTextEdit();
                            }
                                break;

                            case Trait.TraitType.DATE:
                                {
                                    MoveDatePicker();
                                    ShowDatePicker(strData);
                                    EnableDateEdit();
                            }
                                break;
                        }
		}
		else
		{
                        SetSelectedRowTemplate(currentRow);
                    }
                }
            }
		}

		/// <summary>
		/// Handles the <see cref="E:DatePickerKeyPress"/> event related to the date picker.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void OnDatePickerKeyPress(object sender, KeyPressEventArgs e)
		{
            var currentRow = _traitList.SelectedRow;

            if (currentRow == null) return;

		    var currentTrait = _traits[currentRow.Index];

		    if (currentTrait == null)
		        return;

		    // Enter and Backspace act only while date editing is on.
		    if (!_dateEditEnabled)
		        return;

		    // Enter (13) sends the picker's DateTime through TraitDataChanged; on success the row
		    // shows it formatted with _dateTimeFormat and selection moves on. With no subscriber,
		    // Enter is swallowed and nothing changes.
		    if (e.KeyChar == 13)
		    {
		        e.Handled = true;

		        if (TraitDataChanged != null)
		        {
		            var args = new TraitDataChangedEventArgs(_datePicker.Value, currentTrait);
		            TraitDataChanged(this, args);

		            if (args.UpdateSuccessful)
		            {
		                DisableDateEdit();

		                currentRow[1] = _datePicker.Value.ToString(_dateTimeFormat);
		                SetSelectedRowTemplate(currentRow);

		                _traitList.Focus();
		                MoveToNextTrait();
		            }
		        }
		    }
		    else if (e.KeyChar == 8)
		    {
                // delete pressed
		        if (!string.IsNullOrEmpty(currentRow[1] as string))
		        {
		            // Backspace (8) asks to delete only when the row already has a value; on an
		            // empty row the key passes through.
		            e.Handled = true;
		            DeleteTraitData(currentTrait);
		        }
		    }
		}

        /// <summary>
        /// Called when keys are pressed on the date string.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnDatePickerKeyDown(object sender, KeyEventArgs e)
        {
            // Backspace is marked handled on key down so the picker itself does not act on it.
            // Delete prompts for deletion here when the row has a value, without checking the date
            // edit mode.
            if (e.KeyData == Keys.Back)
            {
                e.Handled = true;
            }

            var currentRow = _traitList.SelectedRow;

            if (currentRow == null)
                return;

            var currentTrait = _traits[currentRow.Index];

            if (currentTrait == null)
                return;

            if (e.KeyData == Keys.Delete)
            {
                // delete pressed
                if (!string.IsNullOrEmpty(currentRow[1] as string))
                {
                    e.Handled = true;
                    DeleteTraitData(currentTrait);
                }
            }
        }

        /// <summary>
        /// Called when [calendar date changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DateRangeEventArgs"/> instance containing the event data.</param>
        private void OnCalendarDateChanged(object sender, DateRangeEventArgs e)
	    {
			// Each calendar pick is copied straight into the picker; nothing is saved until Enter
			// is pressed in the picker.
			_datePicker.Value = e.Start;
		}

		/// <summary>
		/// Handles the event when a key is pressed in the calendar.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void OnCalendarKeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter closes the calendar and returns focus to the picker, which already holds the
			// chosen date.
			if (e.KeyChar == 13)	// Enter key press
			{
				e.Handled = true;
				
                if (_dateEditEnabled)
				{
					HideCalendar();
					_datePicker.Focus();
				}
			}
		}

        /// <summary>
        /// Called when [text box key down]. This will be used to handle tab, arrow, and backtab key down events.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            var currentRow = _traitList.SelectedRow;

            if (currentRow == null) return;

            if (e.KeyCode == Keys.Tab)
            {
                // 65536 is the value of Keys.Shift, so Shift+Tab goes back and plain Tab goes
                // forward; either way the key is consumed.
                if ((int)e.Modifiers == 65536) // Shift key
                {
                    MoveToPreviousTrait();
                }
                else
                {
                    MoveToNextTrait();
                }

                e.Handled = true;
            }
            else if (e.KeyData == Keys.Down)
            {
                MoveToNextTrait();
                e.Handled = true;
            }
            else if (e.KeyData == Keys.Up)
            {
                MoveToPreviousTrait();
                e.Handled = true;
            }
        }

		/// <summary>
		/// Handles the key presses of the TraitData text box
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void OnTextBoxKeyPress(object sender, KeyPressEventArgs e)
		{
		    // Escape (27), Tab (9), Backspace (8) and '.' return before Handled is set, so the
		    // text box applies its default behaviour to them.
		    if (e.KeyChar == 27 || e.KeyChar == 9 || e.KeyChar == 8 || e.KeyChar == '.' )
		    {
                return;
            }

            var currentRow = _traitList.SelectedRow;

            if (currentRow == null) return;
            
            var currentTrait = _traits[currentRow.Index];

            if (currentTrait == null) return;

            // Enter with an empty box: an existing stored value prompts for deletion; otherwise
            // the trait's default value is tried, the trait is skipped when that is empty too, and
            // a non-empty default is saved as if typed.
            if (e.KeyChar == 13)
            {
                if (string.IsNullOrEmpty(_txtData.Text))
                {
                    var prevData = currentRow[1] as string;

                    if (!string.IsNullOrEmpty(prevData))
                    {
                        // delete the previous data.

                        DeleteTraitData(currentTrait);

                        return;
                    }

                    // The default is written into the box so SaveTextBoxTraitData converts it
                    // exactly like user input.
                    _txtData.Text = currentTrait.MapTrait.DefaultValue.ToString();

                    if (string.IsNullOrEmpty(_txtData.Text))
                    {
                        // no default value so just continue.

                        _traitList.Focus();
                        MoveToNextTrait();

                        return;
                    }

                    SaveTextBoxTraitData(currentTrait, currentRow);

                    return;
                }

                // Non-empty input is saved only if it is valid for the trait; invalid input stays
                // in the box with no message.
                var isValidForTrait = TraitDataVerifier.IsDataValid(currentTrait.MapTrait, _txtData.Text);

                if (isValidForTrait)
                {
                    SaveTextBoxTraitData(currentTrait, currentRow);
                }
            }
            else
            {
                // Every other character is marked handled so the box never inserts it itself;
                // accepted characters go through AddDataToTrait, which can add a decimal point and
                // save automatically.
                if (TraitDataVerifier.IsInputValidForTrait(e.KeyChar, currentTrait.MapTrait))
                {
                    // append valid data to the text data.
                    AddDataToTrait(e.KeyChar.ToString(), currentTrait, currentRow );
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Deletes the trait data.
        /// </summary>
        /// <param name="currentTrait">The current trait.</param>
        private void DeleteTraitData(MapTraitTemplateInfo currentTrait)
        {
            // Yes/No prompt with Yes as the default button; answering No leaves everything as it
            // is.
            var results = MessageBox.Show(FrsMobile.GetResourceString("DeleteDataQuestion"), "",
                                          MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                          MessageBoxDefaultButton.Button1);

            if (results == DialogResult.Yes)
            {
                var bUpdateSuccessful = false;

                if (TraitDataChanged != null)
                {
		            // Deletion is sent as TraitDataChanged with null data; with no subscriber
		            // bUpdateSuccessful stays false and the delete error message is shown.
		            var args = new TraitDataChangedEventArgs(null, currentTrait);
		            TraitDataChanged(this, args);

                    bUpdateSuccessful = args.UpdateSuccessful;
	            }

                // After a successful delete, focus returns to the list and the selection moves to
                // the next trait.
                if (bUpdateSuccessful)
                {
                    _traitList.Focus();
                    MoveToNextTrait();
		}
		else
		{
                    FrsMobile.DisplayMessageFromResource("TraitDeleteError");
		}
            }
        }

        /// <summary>
        /// Saves the text box trait data.
        /// </summary>
        /// <param name="currentTrait">The current trait.</param>
        /// <param name="currentRow">The current row.</param>
        private void SaveTextBoxTraitData(MapTraitTemplateInfo currentTrait, Row currentRow)
        {
            // Nothing happens without a TraitDataChanged subscriber. The box text is converted by
            // trait type into the value sent and the string shown; any other type sends null with
            // empty display text.
            if (TraitDataChanged != null)
            {
                object traitData = null;
                var displayData = string.Empty;

                if (currentTrait.TraitType == Trait.TraitType.INTEGER)
                {
                    traitData = TraitDataVerifier.GetIntegerData(_txtData.Text);
                    displayData = traitData.ToString();
                }
                else if (currentTrait.TraitType == Trait.TraitType.ALPHA)
                {
                    traitData = _txtData.Text;
                    displayData = _txtData.Text;
                }
                else if (currentTrait.TraitType == Trait.TraitType.DECIMAL)
                {
                    traitData = TraitDataVerifier.GetDoubleData(_txtData.Text);
                    // Decimal values are shown with "N" plus the trait's precision: 3.5 with
                    // precision 2 becomes 3.50, and 1234.5 also gets a group separator (1,234.50
                    // under an en-US culture).
                    displayData = ((double)traitData).ToString(string.Format("N{0}",
                                                                             currentTrait.MapTrait.Precision));
                }

                var args = new TraitDataChangedEventArgs(traitData, currentTrait);
                TraitDataChanged(this, args);

                // Row text, template and editor change only after the handler reports success; on
                // failure the box stays open with the typed text.
                if (args.UpdateSuccessful)
                {
                    currentRow[1] = displayData;
                    SetSelectedRowTemplate(currentRow);

                    DisableTextEdit();
                    HideTextBox();

                    _traitList.Focus();
                    MoveToNextTrait();
                }
            }
        }

        /// <summary>
        /// Adds the data to trait.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="currentTrait">The current trait.</param>
        /// <param name="currentRow">The current row.</param>
		private void AddDataToTrait(string data, MapTraitTemplateInfo currentTrait, Row currentRow)
		{
            // Builds the new text the way the box would: the current selection is cut and the
            // character inserted at the caret. "12" with the caret at 2 plus "3" gives "123"; with
            // the whole text selected, as ShowTextBox leaves it, "3" replaces it.
            var currentText = _txtData.Text;

		    // remove any selected text
            currentText = currentText.Remove(_txtData.SelectionStart, _txtData.SelectionLength);

            // append the current text
		    var newText = currentText.Insert(_txtData.SelectionStart, data);

            // The verifier may insert a decimal point into the candidate text before it is shown.
            if (TraitDataVerifier.TraitNeedsDecimal(currentTrait.MapTrait, newText))
                newText = TraitDataVerifier.AddDecimalToString(currentTrait.MapTrait, newText);

            _txtData.Text = newText;
            // The caret goes to the end, wherever the character was inserted.
            _txtData.SelectionStart = newText.Length;

            // Once the text reaches the trait's full length and is valid it is saved at once,
            // which also moves to the next trait.
            if (TraitDataVerifier.IsFullLength(currentTrait.MapTrait, newText))
            {
                var isValid = TraitDataVerifier.IsDataValid(currentTrait.MapTrait, _txtData.Text);

                if (isValid)
                {
                    SaveTextBoxTraitData(currentTrait, currentRow);
                }
            }
		}

		/// <summary>
		/// Handles the <see cref="E:Scroll"/> event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void OnTraitListScroll(object sender, EventArgs e)
		{
			// Keeps the active editor over its row while the list scrolls; it is hidden once the
			// row leaves the visible area.
			if (_textEditEnabled)
			{
				MoveEditTextBox();
			}

			if (_dateEditEnabled)
			{
				MoveDatePicker();
			}
		}

        /// <summary>
        /// Called when the text box loses focus. The box will be given the focus back.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnTextBoxLostFocus(object sender, EventArgs e)
        {
            // While text editing is on, focus is pulled back to the box so keystrokes keep
            // reaching OnTextBoxKeyPress.
            if (_textEditEnabled)
            {
                _txtData.Focus();
            }
        }

		/// <summary>
		/// Called when the header gets clicked on the Identifiers list.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void OnIdentifiersListHeaderClick(object sender, CellEventArgs e)
		{
            // Toggles the identifier list between header-only, which shows the value summary, and
            // its expanded height, which shows the label; the trait list then moves directly below
            // it.
            _identifierList.SuspendRedraw();
            _traitList.SuspendRedraw();

            if (_identifierList.Height == _identifierList.HeaderHeight)
            {
                _identifierList.Height = _maximumIdentifierListHeight;
                _identifierList.Templates[NameIndex].CellTemplates[0].CellSource.ConstantData = FrsMobile.GetResourceString("IdentifiersLabel");

            }
            else
            {
                _identifierList.Height = _identifierList.HeaderHeight;
                DisplayIdentifiersOnIdentifierHeaderBar();
            }

		    _traitList.Top = _identifierList.Bottom;

            // A collapsed trait list keeps its header height; an expanded one takes the remaining
            // height.
            if (_traitList.Height != _traitList.HeaderHeight)
            {
                _traitList.Height = Height - _identifierList.Height;
            }

            _identifierList.ResumeRedraw();
            _traitList.ResumeRedraw();

            // Editors are not repositioned while the soft keyboard is showing.
            var keyboardShowing = _softKeyboard != null && _softKeyboard.KeyboardShowing;

		    if (_textEditEnabled && !keyboardShowing)
            {
                MoveEditTextBox();
            }

            if (_dateEditEnabled && !keyboardShowing)
            {
                MoveDatePicker();

                if (_calendar.Visible)
                {
                    _calendar.SendToBack();
                    _calendar.Visible = false;
                }
		}
		}

        /// <summary>
        /// Called when a trait has key presses on it. This will handle the enter key
        /// and the delete key.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnTraitListKeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves to the next trait unless text editing is on, in which case
            // OnTextBoxKeyPress handles it.
            if (e.KeyChar == 13)
            {
                // enter key pressed.
                e.Handled = true;
                
                if (_textEditEnabled == false)
                {
                    // go to next trait.

                    var currentRow = _traitList.SelectedRow;

                    if (currentRow != null)
                    {
                        MoveToNextTrait();
                    }
                }
            }

            // Backspace (8) on the list asks to delete the selected trait's value, and only when
            // there is one.
            if (e.KeyChar == 8)
            {
                // delete key pressed.

                e.Handled = true;

                var currentRow = _traitList.SelectedRow;

                if (currentRow == null) return;

                var currentTrait = _traits[currentRow.Index];

                if (currentTrait == null) return;

                if (currentRow[1] == null || string.IsNullOrEmpty(currentRow[1] as string))
                {
                    return;
                }
            
                DeleteTraitData(currentTrait);
            }
        }

        /// <summary>
        /// The Delete key behaves like Backspace in OnTraitListKeyPress: it prompts only when the
        /// selected row has a value.
        /// </summary>
        private void OnTraitListKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // delete key pressed.
                
                e.Handled = true;

                var currentRow = _traitList.SelectedRow;

                if (currentRow == null) return;

                var currentTrait = _traits[currentRow.Index];

                if (currentTrait == null) return;

                if (currentRow[1] == null || string.IsNullOrEmpty(currentRow[1] as string))
                {
                    return;
                }

                DeleteTraitData(currentTrait);
            }
        }

		/// <summary>
		/// Called when cell is clicked on Idetifier List.  Used for moving identifiers up and down.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void OnIdentifierListCellClick(object sender, CellEventArgs e)
		{
			// Moving an identifier up gives it SortOrder equal to the clicked index and the one
			// above index + 1, then raises IdentifierSortOrderChanged; on success the lists and
			// rows are swapped and both rows are re-templated by position.
			if (e.Cell.Name == "UpArrow")
			{
			    if (_identifierList.DataRows.Count > 1 && IdentifierSortOrderChanged != null)
			    {
			        var identifier = _identifiers[e.RowIndex];
			        var prevIdentifier = _identifiers[e.RowIndex - 1];

			        prevIdentifier.SortOrder = e.RowIndex + 1;
			        identifier.SortOrder = e.RowIndex;

			        var args = new IdentifierSortOrderChangedEventArgs(identifier, prevIdentifier);
			        IdentifierSortOrderChanged(this, args);

			        if (args.UpdateSuccessful)
			        {
			            System.Diagnostics.Debug.WriteLine(
			                string.Format("Swapped {0} with {1}", identifier.Name, prevIdentifier.Name));

			            _identifiers[e.RowIndex] = prevIdentifier;
			            _identifiers[e.RowIndex - 1] = identifier;

			            // Both rows are copied before being written back in swapped order.
			            var rowAbove = new Row(_identifierList.DataRows[e.RowIndex]);
			            var rowBelow = new Row(_identifierList.DataRows[e.RowIndex - 1]);

			            _identifierList.DataRows[e.RowIndex] = rowBelow;
			            _identifierList.DataRows[e.RowIndex - 1] = rowAbove;

			            // SetIdentifierTemplateIndex sets top, middle or bottom from the row's new
			            // index, so the arrows match the new position.
			            SetIdentifierTemplateIndex(rowBelow);
			            SetIdentifierTemplateIndex(rowAbove);

			            _identifierList.EnsureVisible(rowAbove);
			        }
			        else
			        {
			            prevIdentifier.SortOrder = e.RowIndex - 1;
			            identifier.SortOrder = e.RowIndex;
			        }
			    }
		    }
		    else if (e.Cell.Name == "DownArrow")
		    {
		        // Moving down gives the identifier below SortOrder index + 1 and the clicked one
		        // index + 2 before the event is raised.
		        if (_identifierList.DataRows.Count > 1 && IdentifierSortOrderChanged != null)
		        {
		            var identifier = _identifiers[e.RowIndex];
		            var belowIdentifier = _identifiers[e.RowIndex + 1];

		            belowIdentifier.SortOrder = e.RowIndex + 1;
		            identifier.SortOrder = e.RowIndex + 2;

		            var args = new IdentifierSortOrderChangedEventArgs(belowIdentifier, identifier);
		            IdentifierSortOrderChanged(this, args);

		            if (args.UpdateSuccessful)
		            {
		                System.Diagnostics.Debug.WriteLine(string.Format("Swapped {0} with {1}", identifier.Name,
		                                                                 belowIdentifier.Name));

		                _identifiers[e.RowIndex] = belowIdentifier;
		                _identifiers[e.RowIndex + 1] = identifier;

		                var rowAbove = new Row(_identifierList.DataRows[e.RowIndex]);
		                var rowBelow = new Row(_identifierList.DataRows[e.RowIndex + 1]);

		                _identifierList.DataRows[e.RowIndex] = rowBelow;
		                _identifierList.DataRows[e.RowIndex + 1] = rowAbove;

		                SetIdentifierTemplateIndex(rowAbove);
		                SetIdentifierTemplateIndex(rowBelow);

		                _identifierList.EnsureVisible(rowAbove);
		            }
		            else
		            {
		                belowIdentifier.SortOrder = e.RowIndex + 1;
		                identifier.SortOrder = e.RowIndex;
		            }
		        }
		    }
		}

        /// <summary>
        /// With three rows, index 0 gets top (down arrow only), index 2 bottom (up arrow only) and
        /// index 1 middle with both arrows.
        /// </summary>
        private void SetIdentifierTemplateIndex(Row row)
        {
            if (row.Index == NameIndex)
            {
                row.TemplateIndex = IdentifierTopRowTemplate;
            }
            else if (row.Index == _identifierList.DataRows.Count - 1)
            {
                row.TemplateIndex = IdentifierBottomRowTemplate;
            }
            else
            {
                row.TemplateIndex = IdentifierRowTemplate;
            }
        }

		/// <summary>
		/// Moves the active selection of the Traits list to the next trait in the list.
		/// </summary>
		public void MoveToNextTrait()
		{
            // Closes any editor, then selects the next row; on the last row it asks the navigator
            // for the current level to advance instead, and a false result shows
            // NavigationComplete after layout resumes.
            var row = _traitList.SelectedRow;

            if (row == null)
            {
                return;
            }

            // suspend layout so it doesn't redraw when setting enables.
            SuspendLayout();

            DisableEdit();

            var continueNavigation = true;

		    if (row.Index < _traitList.DataRows.Count - 1
		        && _traitList.DataRows.Count > 0)
		    {
                _traitList.SelectedRow = _traitList.DataRows[row.Index + 1];
            }
		    else
		    {
                // need to move to next identifiers.

                var commonCollectionData = CommonCollectionData.Instance;

		        INavigator navigator = null;

                // Subplot mode uses the subplot navigator, otherwise the plot navigator.
                if (commonCollectionData.InSubPlotMode)
                {
                    navigator = commonCollectionData.NavigatorForSubPlotLevel;
                }
                else
                {
                    navigator = commonCollectionData.NavigatorForPlotLevel;
                }

                // The navigator is advanced only when it is a Navigator whose pattern is not
                // FourRowScan; otherwise continueNavigation stays true and nothing moves.
                if (navigator is Navigator)
                {
                    if (((Navigator)navigator).PatternType != NavigationPattern.FourRowScan)
		            {
                        if (commonCollectionData.InSubPlotMode)
                        {
                            continueNavigation = commonCollectionData.MoveSubPlotNavigatorNext();
                        }
                        else
                        {
                            continueNavigation = commonCollectionData.MovePlotNavigatorNext();
                        }
		            }
		        }
            }

			// A showing keyboard is retargeted to whichever editor is now active, or hidden when
			// no edit mode is on.
			if (_softKeyboard != null && _softKeyboard.KeyboardShowing)
			{
				if (_textEditEnabled)
				{
					_softKeyboard.ShowKeyboard(_txtData, _traitList.SelectedRow.StringData[NameIndex]);
				}
				else if (_dateEditEnabled)
				{
					_softKeyboard.ShowKeyboard(_datePicker, _traitList.SelectedRow.StringData[NameIndex]);
				}
				else
				{
					_softKeyboard.HideKeyboard();
				}
			}
            
            // resume layout so it will allow redraws again.
            ResumeLayout();

            if (!continueNavigation)
            {
                FrsMobile.DisplayMessageFromResource("NavigationComplete");
            }
		}

		/// <summary>
		/// Moves the active selection of the traits list to the previous trait in the list.
		/// </summary>
		public void MoveToPreviousTrait()
		{
            // Mirror of MoveToNextTrait going backward; on the first row it moves the navigator
            // back instead.
            var row = _traitList.SelectedRow;

            if (row == null)
            {
                return;
            }

            // suspend layout so it doesn't redraw when setting enables.
            SuspendLayout();

            DisableEdit();

            if (row.Index > 0 && _traitList.DataRows.Count > 0)
            {
                _traitList.SelectedRow = _traitList.DataRows[row.Index - 1];
            }
		    else
		    {
                // need to move to previous identifiers.

                var commonCollectionData = CommonCollectionData.Instance;

                INavigator navigator = null;

                if (commonCollectionData.InSubPlotMode)
                {
                    navigator = commonCollectionData.NavigatorForSubPlotLevel;
                }
                else
                {
                    navigator = commonCollectionData.NavigatorForPlotLevel;
                }

                // The observed plot is recorded so the code can tell afterwards whether the
                // navigator really moved.
                var prevObserverePlot = navigator.CurrentObserverPlot;

                if (navigator is Navigator)
                {
                    if (((Navigator)navigator).PatternType != NavigationPattern.FourRowScan)
                    {
                        if (commonCollectionData.InSubPlotMode)
                        {
                            commonCollectionData.MoveSubPlotNavigatorPrevoius();
                        }
                        else
                        {
                            commonCollectionData.MovePlotNavigatorPrevious();
                        }
                    }
                }
                
                // Only when the plot changed is the last trait selected, so going back from the
                // first trait lands on the last trait of the previous plot; otherwise the
                // selection stays.
                if (_traitList.DataRows.Count > 0 && navigator.CurrentObserverPlot != prevObserverePlot)
                {
                    _traitList.SelectedRow = _traitList.DataRows[_traitList.DataRows.Count - 1];
                }
            }

			if (_softKeyboard != null && _softKeyboard.KeyboardShowing)
			{
				if (_textEditEnabled)
				{
					_softKeyboard.ShowKeyboard(_txtData, _traitList.SelectedRow.StringData[NameIndex]);
				}
				else if (_dateEditEnabled)
				{
					_softKeyboard.ShowKeyboard(_datePicker, _traitList.SelectedRow.StringData[NameIndex]);
				}
				else
				{
					_softKeyboard.HideKeyboard();
				}
			}
            // resume layout so it will allow redraws again.
            ResumeLayout();
		}

		/// <summary>
		/// Form View Resize Event
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void OnFormViewResize(object sender, EventArgs e)
		{
		    if (_traitList.Height == _traitList.HeaderHeight)
		    {
                // the trait list is contracted (only the label is shown)

		        if (_identifierList.Height != _identifierList.HeaderHeight)
		        {
                    // both lists are contracted.
                    _traitList.Top = Height - _traitList.HeaderHeight;
                    // The identifier list fills everything above the pinned trait header.
                    _identifierList.Height = _traitList.Top;
                }
                else
                {
                    // the trait list is contracted.
                    _traitList.Top = _identifierList.Bottom;
                }
            }
            else
            {
                // both lists are full or identifiers contracted and traits full
                _traitList.Top = _identifierList.Bottom;
                // An expanded trait list takes the height left under the identifier list.
                _traitList.Height = Height - _identifierList.Height;
            }

            if (_traitList.Width != Width)
            {
                _traitList.Width = Width;
            }

            if (_textEditEnabled)
            {
                MoveEditTextBox();
            }

            if (_dateEditEnabled)
            {
                MoveDatePicker();
            }
        }

        /// <summary>
        /// Reloads both lists' templates from the templates directory for the given orientation.
        /// The identifier header text and all rows are captured first and put back afterwards, and
        /// the VGA or standard image lists and editor widths are applied to the named template
        /// cells.
        /// </summary>
        public void LoadUserInterface(RescoTemplateOrientation templateOrientation)
        {
            var identifierLabel = ((_identifierList.HeaderRow.StringData[NameIndex]) ?? String.Empty);

            // Cast and ToList take a snapshot of the rows before the templates are reloaded.
            var currentIdentifiers = _identifierList.DataRows.Cast<Row>().ToList();
            var currentTraits = _traitList.DataRows.Cast<Row>().ToList();

            var templatesDirectory = FrsMobile.TemplatesDirectory;

            RescoTemplateFetcher.LoadTemplate(_identifierList, templatesDirectory, RescoTemplate.FormViewIdentifiersList, templateOrientation);
            RescoTemplateFetcher.LoadTemplate(_traitList, templatesDirectory, RescoTemplate.FormViewTraitsList, templateOrientation);

            LoadLabels();

            // Set VGA variant widths
            if (FrsMobile.IsInVgaMode(CurrentAutoScaleDimensions))
            {
                // Extra Edit Row is added in VGA to be selected, hence reduce widths
                _txtData.Width = 135;
                // Editor widths depend on the display mode: 135 for both in VGA, otherwise 110 for
                // the text box and 100 for the picker.
                _datePicker.Width = 135;
            }
            else
            {
                // Keep same widths as before
                _txtData.Width = 110;
                _datePicker.Width = 100;
            }

            if (FrsMobile.IsInVgaMode(CurrentAutoScaleDimensions))
            {
                ((ImageCell)_traitList.Templates["TraitRowSelected"].CellTemplates[EditCellName]).ImageList = imageListEditVga;
                ((ImageCell)_traitList.Templates["TraitTopRowSelected"].CellTemplates[EditCellName]).ImageList = imageListEditVga;
                ((ImageCell)_traitList.Templates["TraitBottomRowSelected"].CellTemplates[EditCellName]).ImageList = imageListEditVga;

                ((ImageCell)_traitList.Templates["TraitRowSelected"].CellTemplates["UpArrow"]).ImageList = imageListArrowsVga;
                ((ImageCell)_traitList.Templates["TraitRowSelected"].CellTemplates["DownArrow"]).ImageList = imageListArrowsVga;
                ((ImageCell)_traitList.Templates["TraitTopRowSelected"].CellTemplates["DownArrow"]).ImageList = imageListArrowsVga;
                ((ImageCell)_traitList.Templates["TraitBottomRowSelected"].CellTemplates["UpArrow"]).ImageList = imageListArrowsVga;

                ((ImageCell)_traitList.Templates["TraitRowEditSelected"].CellTemplates["UpArrow"]).ImageList = imageListArrowsVga;
                ((ImageCell)_traitList.Templates["TraitRowEditSelected"].CellTemplates["DownArrow"]).ImageList = imageListArrowsVga;
                ((ImageCell)_traitList.Templates["TraitTopRowEditSelected"].CellTemplates["DownArrow"]).ImageList = imageListArrowsVga;
                ((ImageCell)_traitList.Templates["TraitBottomRowEditSelected"].CellTemplates["UpArrow"]).ImageList = imageListArrowsVga;

                ((ImageCell)_identifierList.Templates["RowTemplate"].CellTemplates["UpArrow"]).ImageList = imageListArrowsVga;
                ((ImageCell)_identifierList.Templates["RowTemplate"].CellTemplates["DownArrow"]).ImageList = imageListArrowsVga;
                ((ImageCell)_identifierList.Templates["TopRowTemplate"].CellTemplates["DownArrow"]).ImageList = imageListArrowsVga;
                ((ImageCell)_identifierList.Templates["BottomRowTemplate"].CellTemplates["UpArrow"]).ImageList = imageListArrowsVga;
            }
            else
            {
                ((ImageCell)_traitList.Templates["TraitRowSelected"].CellTemplates[EditCellName]).ImageList = imageListEdit;
                ((ImageCell)_traitList.Templates["TraitTopRowSelected"].CellTemplates[EditCellName]).ImageList = imageListEdit;
                ((ImageCell)_traitList.Templates["TraitBottomRowSelected"].CellTemplates[EditCellName]).ImageList = imageListEdit;

                ((ImageCell)_traitList.Templates["TraitRowSelected"].CellTemplates["UpArrow"]).ImageList = imageListArrows;
                ((ImageCell)_traitList.Templates["TraitRowSelected"].CellTemplates["DownArrow"]).ImageList = imageListArrows;
                ((ImageCell)_traitList.Templates["TraitTopRowSelected"].CellTemplates["DownArrow"]).ImageList = imageListArrows;
                ((ImageCell)_traitList.Templates["TraitBottomRowSelected"].CellTemplates["UpArrow"]).ImageList = imageListArrows;

                ((ImageCell)_traitList.Templates["TraitRowEditSelected"].CellTemplates["UpArrow"]).ImageList = imageListArrows;
                ((ImageCell)_traitList.Templates["TraitRowEditSelected"].CellTemplates["DownArrow"]).ImageList = imageListArrows;
                ((ImageCell)_traitList.Templates["TraitTopRowEditSelected"].CellTemplates["DownArrow"]).ImageList = imageListArrows;
                ((ImageCell)_traitList.Templates["TraitBottomRowEditSelected"].CellTemplates["UpArrow"]).ImageList = imageListArrows;

                ((ImageCell)_identifierList.Templates["RowTemplate"].CellTemplates["UpArrow"]).ImageList = imageListArrows;
                ((ImageCell)_identifierList.Templates["RowTemplate"].CellTemplates["DownArrow"]).ImageList = imageListArrows;
                ((ImageCell)_identifierList.Templates["TopRowTemplate"].CellTemplates["DownArrow"]).ImageList = imageListArrows;
                ((ImageCell)_identifierList.Templates["BottomRowTemplate"].CellTemplates["UpArrow"]).ImageList = imageListArrows;
            }

            if (_uiLoaded) // Do not copy data from original rows, as this breaks VGA/QVGA mods
            {
                // _uiLoaded is assigned true in the constructor, so this restore runs on every
                // call: header text first, then the captured rows re-added in their old order.
                _identifierList.Templates[NameIndex].CellTemplates[0].CellSource.ConstantData = identifierLabel;
                _identifierList.DataRows.Clear();
                _traitList.DataRows.Clear();
                foreach(Row row in currentIdentifiers) _identifierList.DataRows.Add(row);
                foreach(Row row in currentTraits) _traitList.DataRows.Add(row);
            }
        }

        /// <summary>
        /// Called when [calendar button click].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void OnCalendarButtonClick(object sender, EventArgs e)
		{
			// ShowCalendar does nothing while the trait list is collapsed.
			ShowCalendar();
		}

		/// <summary>
		/// Called when [trait list click].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void OnTraitListClick(object sender, EventArgs e)
		{
			_traitList.Focus();
		}

		/// <summary>
		/// Resets the first trait in the trait list to be the active trait.
		/// </summary>
		public void ResetActiveTrait()
		{
			// Setting -1 first makes the assignment of 0 a real change even when row 0 was already
			// active; with no rows the list is left with no active row.
			_traitList.ActiveRowIndex = -1;
			if (_traitList.DataRows.Count > 0)
			{
				_traitList.ActiveRowIndex = 0;
			}
		}

		/// <summary>
		/// Disables the Edit.
		/// </summary>
		public void DisableEdit()
		{
			// Each editor is closed only if its mode is on; the date branch also closes the
			// calendar.
			if (_textEditEnabled)
			{
				DisableTextEdit();
				HideTextBox();
			}

			if (_dateEditEnabled)
			{
				DisableDateEdit();
				HideDatePicker();
				HideCalendar();
			}
		}

		/// <summary>
		/// Called when [calendar lost focus].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The empty event arguments.</param>
		private void OnCalendarLostFocus(object sender, EventArgs e)
		{
			// Any loss of focus hides the calendar and clears CalendarVisible.
			HideCalendar();
		}
	}
}
