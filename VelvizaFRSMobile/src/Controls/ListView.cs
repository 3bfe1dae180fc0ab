/*
 * Shows a sliding window of navigation positions (plots) as grid rows, with up to three identifier
 * columns followed by one column per visible trait, and lets the user type or pick trait values in
 * place. It reads no data itself. It raises NavigationListRequest to get neighbouring positions,
 * IdentifierDataRequest and TraitDataRequest to fill cells, and TraitDataChanged to save or delete
 * a value, and it reads each handler's answer back from the event args. LoadListViewColumns builds
 * the columns and must run before SetCurrentPlot, which builds rows around a position. Reaching
 * either end of the vertical scroll bar requests more positions and trims the window to twenty
 * rows. Key handlers on the grid, its editing text box and a shared date picker drive entry, while
 * several suppress flags silence selection and scroll events during rebuilds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using Resco.Controls.SmartGrid;
using Velviza.FRS.Base;
using Velviza.FRS.Base.CollectData;
using Velviza.FRS.Base.Navigation;
using Velviza.FRS.Database;
using Velviza.FRS.Database.Cache;
using Velviza.Frs.Database.Data;
using Velviza.FRS.Mobile.Keyboard;
using SqlDateTime = System.Data.SqlTypes.SqlDateTime;

namespace Velviza.FRS.Mobile.Controls
{
    /// <summary>
    /// This control is the substitute of DataGrid in a pocket pc displaying data in a grid like
    /// layout.
    /// NOTE: "PlotID" needs to ALWAYS be Identifier[0], Treatment needs
    /// to always be Identfier[1], so that this construct works.  OR we
    /// can add quite a bit of code to address a configurable hard-coded
    /// Identifier listing.
    ///</summary>
    public partial class ListView : UserControl
    {
        #region Constants
        /// <summary>
        /// Caps how many identifiers get columns. Identifiers past the third are still stored in
        /// _identifiers but get no column, so _totalIdentifiers (the count actually shown) is the
        /// grid index of the first trait column.
        /// </summary>
        private const int MaxIdentifierColumns = 3;

        /// <summary>
        /// Passed as the count in every NavigationListRequest. SetCurrentPlot asks for this many
        /// positions on each side, so a full fresh window is 10 + 1 + 10 = 21 rows, and each
        /// scroll-end handler asks for this many more before trimming to 20.
        /// </summary>
        private const int MaxRowsToLoad = 10;
        /// <summary>
        /// Row height at normal resolution. The designer assigns it to the grid's RowHeight, while
        /// rows created in code use _rowHeight instead.
        /// </summary>
        private const int RowHeight = 35;
        /// <summary>
        /// Height given to every row created in code. It is set once in the constructor: 70 in VGA
        /// mode, otherwise RowHeight (35).
        /// </summary>
        private readonly int _rowHeight;
        #endregion
        #region Initialization
        /// <summary>
        /// Builds the designer components, hooks the scroll-end handlers, prepares the editors and
        /// date format, then picks the row height for the display mode.
        /// </summary>
        public ListView()
        {
            // Must come first, because every later step touches smartGridListView or the scroll
            // bars, which exist only after this call.
            InitializeComponent();

            // Set events.
            vScrollBar.MaximumReached += OnVerticalScrollMaximumReached;
            // These two handlers page positions in when the vertical scroll bar hits either end.
            // _suppressMaxScrollEvents mutes both while rows are cleared, rebuilt or reselected in
            // code.
            vScrollBar.MinimumReached += OnVerticalScrollMinimumReached;

            // Sets _dateTimeFormat and creates CustomDateTimePicker, which LoadListViewColumns
            // later attaches to every date column.
            InitializeList();

            // Decided from CurrentAutoScaleDimensions: the VGA case doubles the row height from 35
            // to 70.
            if (FrsMobile.IsInVgaMode(CurrentAutoScaleDimensions))
            {
                _rowHeight = 70;
            }
            else
            {
                _rowHeight = RowHeight;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised once per trait cell while rows load. The handler is expected to set
        /// TraitDataString, which becomes the cell text as is.
        /// </summary>
        public event EventHandler<TraitDataRequestEventArgs> TraitDataRequest;
        /// <summary>
        /// Raised once per identifier cell while rows load. IdentifierDataString from the handler
        /// becomes the cell text.
        /// </summary>
        public event EventHandler<IdentifierDataRequestEventArgs> IdentifierDataRequest;
        /// <summary>
        /// Raised from SelectionChanged only when the active row really changes, carrying the
        /// position shown in the new row.
        /// </summary>
        public event EventHandler<NavigatorMoveRequestEventArgs> MoveNavigatorRequest;
        /// <summary>
        /// Raised to get positions before or after a given one. The handler fills NavigationList,
        /// which this control reads right after the call; it is raised twice in SetCurrentPlot and
        /// once per scroll end.
        /// </summary>
        public event EventHandler<NavigationListRequestEventArgs> NavigationListRequest;
        public EventHandler<NavigatorMoveRequestEventArgs> PlotChanged;
        /// <summary>
        /// Raised by UpdateCurrentSelectedTraitForEdit with the trait id and rep id whenever a
        /// selection change lands on a trait column of an active row.
        /// </summary>
        public EventHandler<IdChangeEventArgs> TraitChanged;
        /// <summary>
        /// Raised to store a value (non-null data) or delete one (null data). The handler reports
        /// through UpdateSuccessful, and only a successful update changes the cell text, the cached
        /// value or the active cell.
        /// </summary>
        public EventHandler<TraitDataChangedEventArgs> TraitDataChanged;
        #endregion

        #region Members
        /// <summary>
        /// Row index last reported through MoveNavigatorRequest. SelectionChanged compares it with
        /// ActiveRowIndex so the navigator is moved only on a real row change.
        /// </summary>
        private int _currentRow;
        /// <summary>
        /// Zero-based index among trait columns, not grid columns; the grid column is
        /// _totalIdentifiers + this value. It is reapplied whenever rows are rebuilt or the window
        /// scrolls, so the user stays on the same trait across plots.
        /// </summary>
        private int _currentTraitIndex;
        /// <summary>
        /// Either "MM/dd/yyyy" or "dd/MM/yyyy". It is the picker's display format and also the
        /// format used to parse date cell text back, so cell text written from the picker always
        /// parses again.
        /// </summary>
        private string _dateTimeFormat;
        /// <summary>
        /// One-shot veto on editing. OverwriteCellData sets it false when the user declines to
        /// overwrite; the next TextBoxEdit or BeforeCustomEdit then cancels and sets it back to
        /// true.
        /// </summary>
        private bool _editCell = true;
        /// <summary>
        /// All identifiers passed to LoadListViewColumns, including any beyond
        /// MaxIdentifierColumns; only indices below _totalIdentifiers are ever read.
        /// </summary>
        private List<Identifier> _identifiers;
        /// <summary>
        /// Positions shown in the grid, index-aligned with its rows: row i shows _plotsInView[i].
        /// Every row add, insert or remove below is mirrored on this list so the alignment holds.
        /// </summary>
        private List<NavPosition> _plotsInView;
        /// <summary>
        /// Set while rows are cleared or rebuilt, or while the selection is moved in code, so the
        /// scroll-end handlers don't fetch more positions in the middle of a rebuild.
        /// </summary>
        private bool _suppressMaxScrollEvents;
        /// <summary>
        /// A selection change to row -1 is normally cancelled. UpdateSmartGridSelection sets this
        /// flag so it can clear the active row when the current position has left the window.
        /// </summary>
        private bool _suppressNegativeActiveRowIndex;
        /// <summary>
        /// Set while code activates cells itself, so SelectionChanged skips raising TraitChanged or
        /// MoveNavigatorRequest, starting an edit and reshowing the keyboard.
        /// </summary>
        private bool _suppressSelectionChanged;
        /// <summary>
        /// Number of identifier columns actually shown, 0 to 3, and so the offset between a grid
        /// column index and a trait index.
        /// </summary>
        private int _totalIdentifiers;
        /// <summary>
        /// Visible traits only, in column order: _traits[k] sits in grid column _totalIdentifiers +
        /// k.
        /// </summary>
        private List<MapTraitTemplateInfo> _traits;
        /// <summary>
        /// Text of the active cell as last loaded or saved. An empty value makes delete requests do
        /// nothing, and OnSmartGridAfterCustomEdit restores this text when an edit is left unsaved.
        /// </summary>
        private string _currentCellData;
        /// <summary>
        /// Trait of the active column. It is null after columns reload until a cell is activated,
        /// and while null, OnEditingTextBoxKeyPress lets keys through unfiltered and SetTraitData
        /// does nothing.
        /// </summary>
        private MapTraitTemplateInfo _currentSelectedTrait;
        /// <summary>
        /// Non-null only between SubscribeKeyboard and UnsubscribeKeyboard; every keyboard step
        /// checks it first.
        /// </summary>
        private SoftKeyboard _softKeyboard;
        /// <summary>
        /// One picker instance shared by all date columns as their custom cell editor.
        /// </summary>
        public DateTimePicker CustomDateTimePicker;
        /// <summary>
        /// Position of the active row. It outlives row rebuilds and paging, so the selection can be
        /// restored by looking it up again in _plotsInView.
        /// </summary>
        private NavPosition _currentPosition;
        #endregion

        #region Series.All Members

        /// <summary>
        /// Sets the current plot in the listview.  If the plot is out of range, the list
        ///  view is repopulated with the new data set based on the position.
        /// </summary>
        /// <param name="navPosition">The navigation position that identifies the current plot</param>
        public void SetCurrentPlot(NavPosition navPosition)
        {
            //Plot is out of the range of the current plots in view
            if (_plotsInView == null
                || _plotsInView.Count == 0
                || _plotsInView.FindIndex(p => p == navPosition) == -1)
            {
                // With no handler attached the window is not rebuilt, but the selection step below
                // still runs against the existing window.
                if (NavigationListRequest != null)
                {
                    //Get the plot further up in the navigation (previous)
                    var eventArgsPrevious = new NavigationListRequestEventArgs(navPosition,  MaxRowsToLoad, NavigationSequenceDirection.Previous);
                    // Two requests centred on navPosition: one for positions before it and one for
                    // positions after it, each asking for MaxRowsToLoad.
                    NavigationListRequest(this, eventArgsPrevious);

                    //Get the plot after this plot in the navigation (next)
                    var eventArgsNext = new NavigationListRequestEventArgs(navPosition, MaxRowsToLoad, NavigationSequenceDirection.Next);
                    NavigationListRequest(this, eventArgsNext);

                    //Begin batch updates to the list
                    smartGridListView.BeginInit();

                    //Load the nav positions in the list
                    _plotsInView = new List<NavPosition>(eventArgsNext.NavigationList.Count + 1 + eventArgsPrevious.NavigationList.Count);
                    // The window is the previous list, then the requested position, then the next
                    // list. With 10 on each side, the requested plot lands at row index 10 of 21.
                    _plotsInView.AddRange(eventArgsPrevious.NavigationList);
                    _plotsInView.Add(navPosition);
                    _plotsInView.AddRange(eventArgsNext.NavigationList);

                    //Turn off scroll to load more events while rebuilding the list
                    _suppressMaxScrollEvents = true;
                    // Clearing while _suppressMaxScrollEvents is set keeps a scroll bar that
                    // reaches its end from starting a fetch against a half-built list.
                    smartGridListView.Rows.Clear();
                    // Adds one empty row per position, each with a cell for every identifier and
                    // trait column; data is filled afterwards in a single pass.
                    for (var i = 0; i < _plotsInView.Count; i++)
                    {
                        smartGridListView.Rows.Add(new Row(_totalIdentifiers + _traits.Count)
                        {
                            Height = _rowHeight
                        });
                    }
                    _suppressMaxScrollEvents = false;

                    //Load the data for the list
                    LoadSmartGridData(0, smartGridListView.Rows.Count);

                    //End batch updates
                    smartGridListView.EndInit();
                }
            }

            //Update the button positions
            if (_plotsInView != null && _currentPosition != navPosition)
            {
                // Recorded before the lookup, so a repeat call with the same position skips
                // reactivating the cell.
                _currentPosition = navPosition;

                // Index is -1 when the position is not in the window, for example when no
                // NavigationListRequest handler was attached to rebuild it; then no cell is
                // activated.
                var index = _plotsInView.FindIndex(p => p == _currentPosition);
                // Needs at least one trait column. The remembered trait index keeps the user on
                // the same trait as they move between plots.
                if (index >= 0 && _traits.Count > 0)
                {
                    try
                    {
                        // This activation is not wrapped in _suppressSelectionChanged, unlike the
                        // one in SetCurrentTrait.
                        smartGridListView.ActivateCell(index, _totalIdentifiers + _currentTraitIndex);
                    }
                    catch (NullReferenceException) { }   //happens. not handled
                }
            }
        }

        /// <summary>
        /// Sets the current trait for the list view
        /// </summary>
        /// <param name="trait">The current trait</param>        
        public void SetCurrentTrait(MapTraitTemplateInfo trait)
        {
            // A trait matches on both TraitId and RepId. A hidden trait is not in _traits, so it
            // is not found and the call changes nothing.
            var index = _traits.FindIndex(t => t.TraitId == trait.TraitId && t.RepId.CompareTo(trait.RepId) == 0);

            //Trait not found
            if (index == -1)
            {
                return;
            }

            // The move is silenced so that setting the column from outside does not raise
            // TraitChanged back to the caller or start an edit.
            _suppressSelectionChanged = true;
            smartGridListView.ActivateCell(
                smartGridListView.ActiveRowIndex,
                index + _totalIdentifiers);
            // Because the selection handler was suppressed, the cached trait and cell text are
            // refreshed here from the newly active cell.
            _currentSelectedTrait = _traits[smartGridListView.ActiveColumnIndex - _totalIdentifiers];
            var data = smartGridListView.Cells[smartGridListView.ActiveRowIndex,
                                             smartGridListView.ActiveColumnIndex].Data;
            _currentCellData = (data as string) ?? string.Empty;
            _suppressSelectionChanged = false;

            // Stored last. Later rebuilds and scroll paging reactivate this trait column.
            _currentTraitIndex = index;
        }

        /// <summary>
        /// Updates the current cell
        /// </summary>
        /// <param name="data">The data to save</param>
        public void UpdateListViewTrait(string data)
        {
            // Changes only the active cell's display text; no TraitDataChanged is raised here.
            smartGridListView.Cells[smartGridListView.ActiveRowIndex,
                                    smartGridListView.ActiveColumnIndex].Data = data;
            // Keeps the cache in step, so OnSmartGridAfterCustomEdit does not revert the cell and
            // a delete acts on the new value.
            _currentCellData = data;
        }
        /// <summary>
        /// This will initialize the list view. This method is called in the constructor, so set the initial state here.
        /// </summary>
        private void InitializeList()
        {
            // Supplies the configured date order.
            var systemData = SystemData.Instance;
            // Month-first or day-first, always with a four-digit year.
            _dateTimeFormat = systemData.CurrentDateFormat == SystemData.DateFormat.MonthDayYear
                                  ? "MM/dd/yyyy"
                                  : "dd/MM/yyyy";

            // A custom format with ShowUpDown makes the picker edit by spinning its parts.
            // SaveDateData writes the picker's Text into the cell, so the cell text also follows
            // _dateTimeFormat.
            CustomDateTimePicker = new DateTimePicker
            {
                Format = DateTimePickerFormat.Custom,
                CustomFormat = _dateTimeFormat,
                ShowUpDown = true,
            };
            // KeyDown handles Delete and swallows Back; KeyPress handles Enter (save) and the
            // backspace character (delete).
            CustomDateTimePicker.KeyPress += OnDateTimePickerKeyPress;
            CustomDateTimePicker.KeyDown += OnDateTimePickerKeyDown;

            //---Shows the Grid lines---
            smartGridListView.GridLineColor = Color.DarkBlue;

            //---Set the properties of the TextBox control---
            smartGridListView.EditingTextBox.Font = new Font("Tahoma", 14, FontStyle.Regular);
            // Matches the editing box to the grid's row height. LoadListViewColumns reapplies this
            // after clearing columns.
            smartGridListView.EditingTextBox.Height = smartGridListView.RowHeight;

            //---Tie an event handler to it---
            smartGridListView.TextBoxEdit += SmartGridListViewTextBoxEdit;
            // Both edit-start events check _editCell, so a declined overwrite does not open an
            // editor.
            smartGridListView.BeforeCustomEdit += SmartGridListViewBeforeCustomEdit;
            // Every keystroke in the editing box goes through this handler, which filters and
            // inserts characters itself rather than leaving that to the box.
            smartGridListView.EditingTextBox.KeyPress += OnEditingTextBoxKeyPress;
        }
        /// <summary>
        /// Delete on a date cell that holds data asks to delete it. Back is always marked handled,
        /// so it never changes the picker; the backspace character is dealt with in
        /// OnDateTimePickerKeyPress.
        /// </summary>
        private void OnDateTimePickerKeyDown(object sender, KeyEventArgs e)
        {
            // With nothing cached there is nothing to delete, and the key falls through unhandled.
            if (e.KeyData == Keys.Delete && !string.IsNullOrEmpty(_currentCellData))
            {
                e.Handled = true;
                DeleteTraitData();
                return;
            }

            //Disable the backspace key
            if (e.KeyData == Keys.Back)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Enter saves the picked date through SetTraitData, which goes to SaveDateData for a date
        /// trait. The backspace character on a filled cell offers deletion.
        /// </summary>
        private void OnDateTimePickerKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // SetTraitData may save, end the edit and move on to the next cell; suspending
                // layout lets the grid lay out once afterwards.
                smartGridListView.SuspendLayout();
                SetTraitData(_currentSelectedTrait);
                smartGridListView.ResumeLayout();
                e.Handled = true;
                return;
            }

            // Character 8 is backspace.
            if (e.KeyChar == 8 && !string.IsNullOrEmpty(_currentCellData))
            {
                e.Handled = true;
                DeleteTraitData();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// This will re-load the list view using the passed in parameters
        /// </summary>
        /// <param name="traits">The traits</param>
        /// <param name="identifiers">The identifiers</param>
        /// <param name="clearRows">bool value indicating whether rows need to be cleared</param>
        public void LoadListViewColumns(IList<MapTraitTemplateInfo> traits, IList<Identifier> identifiers, bool clearRows)
        {
            // Closes any open edit before columns change, so no editor is left on a column about
            // to be removed.
            smartGridListView.EndEdit();
            // Cached selection state is reset. Until a cell is activated again, SetTraitData
            // ignores Enter and the editing box filters no keys.
            _currentSelectedTrait = null;
            _currentCellData = string.Empty;
            smartGridListView.BeginInit();
            // Runs only when columns already exist, that is, on a reload; the editing box's font,
            // height and key handler are set again here.
            if (smartGridListView.Columns.Count > 0)
            {
                smartGridListView.Columns.Clear();
                smartGridListView.EditingTextBox.Font = new Font("Tahoma", 14, FontStyle.Regular);
                smartGridListView.EditingTextBox.Height = smartGridListView.RowHeight;
                // Removing before adding leaves exactly one subscription however many times
                // columns reload; removing a handler that isn't attached does nothing.
                smartGridListView.EditingTextBox.KeyPress -= OnEditingTextBoxKeyPress;
                smartGridListView.EditingTextBox.KeyPress += OnEditingTextBoxKeyPress;
                smartGridListView.KeyNavigation = true;
            }

            //Add identifier columns
            int count;
            // Stops at min(identifiers.Count, 3): 5 identifiers give 3 columns, 2 give 2. The
            // final count is the trait column offset.
            for (count = 0; count < identifiers.Count && count < MaxIdentifierColumns; count++)
            {
                var identifier = identifiers[count];
                // Identifier columns always use IdentifierStyle. CustomizeCell returns early for
                // them, so they never get the orange or green trait styling.
                var col = new Column
                    {
                        HeaderText = identifier.DisplayName,
                        Style = "IdentifierStyle",
                        CustomizeCells = true,
                        AlternatingStyle = "IdentifierStyle"
                    };
                smartGridListView.Columns.Add(col);
            }
            // Copied into a new list, so later changes to the caller's list do not affect lookups
            // by column.
            _identifiers = new List<Identifier>(identifiers);
            // The mapping between trait index k and grid column _totalIdentifiers + k depends on
            // this offset everywhere.
            _totalIdentifiers = count;

            // Rebuilt from visible traits only, so a trait index is its position among visible
            // traits, not in the input list.
            _traits = new List<MapTraitTemplateInfo>();
            //Add trait columns
            foreach (var trait in traits)
            {
                if (!trait.Visible)
                {
                    continue;
                }
                // Trait cells start with the empty-cell style. CustomizeCell paints filled cells
                // orange and the selected cell green at draw time.
                var col = new Column
                    {
                        HeaderText = trait.Name,
                        CustomizeCells = true,
                        Style = "NoDataStyle",
                        AlternatingStyle = "NoDataStyle",
                        EditMode = EditMode.EditOnEnter,
                    };
                // Date traits edit through the shared picker and get 30 extra pixels of width;
                // every other trait type uses the grid's editing text box.
                if (trait.TraitType == Trait.TraitType.Date)
                {
                    col.CellEdit = CellEditType.EditCustom;
                    col.CellEditCustomControl = CustomDateTimePicker;
                    col.Width += 30;
                }
                else
                {
                    col.CellEdit = CellEditType.EditTextBox;
                }
                _traits.Add(trait);

                smartGridListView.Columns.Add(col);
            }

            // clearRows empties the grid and the position list. If a position was current,
            // SetCurrentPlot then rebuilds the window around it with fresh data.
            if (clearRows)
            {
                if (smartGridListView.Rows.Count > 0)
                {
                    _suppressMaxScrollEvents = true;
                    smartGridListView.Rows.Clear();
                    _suppressMaxScrollEvents = false;
                }
                if (_plotsInView != null)
                {
                    _plotsInView.Clear();
                    if (_currentPosition != null)
                    {
                        // _plotsInView is now empty, so SetCurrentPlot requests neighbours again
                        // and reloads rows. Its own selection step is skipped because
                        // _currentPosition already equals its argument, so the block below
                        // restores the selection.
                        SetCurrentPlot(_currentPosition);
                    }
                }
            }

            // Rows are rebuilt whenever a window exists, so every row has one cell per current
            // column. This runs even right after SetCurrentPlot has just built rows.
            if (_plotsInView != null && _plotsInView.Count > 0)
            {
                _suppressMaxScrollEvents = true;
                smartGridListView.Rows.Clear();
                for (var i = 0; i < _plotsInView.Count; i++)
                {
                    smartGridListView.Rows.Add(new Row(_totalIdentifiers + _traits.Count)
                    {
                        Height = _rowHeight
                    });
                }
                _suppressMaxScrollEvents = false;

                LoadSmartGridData(0, smartGridListView.Rows.Count);

                //Set the cell selected
                _suppressSelectionChanged = true;
                // Restores the user's trait column only if it still exists. With 2 identifiers,
                // trait index 4 and only 5 columns, 2 + 4 = 6 is not below 5, so no cell is
                // activated and the cached trait stays null.
                var totalIdentifierAndCurrentTraitIndex = _totalIdentifiers + _currentTraitIndex;
                if (totalIdentifierAndCurrentTraitIndex < smartGridListView.Columns.Count)
                {
                    var index = _plotsInView.FindIndex(p => p == _currentPosition);
                    smartGridListView.ActivateCell(index, _totalIdentifiers + _currentTraitIndex);
                    // Syncing _currentRow means the next SelectionChanged does not treat this as a
                    // row move and raise MoveNavigatorRequest.
                    _currentRow = smartGridListView.ActiveRowIndex;
                    _currentSelectedTrait = _traits[_currentTraitIndex];

                    var data = smartGridListView.Cells[smartGridListView.ActiveRowIndex,
                                                   smartGridListView.ActiveColumnIndex].Data;
                    _currentCellData = (data as string) ?? string.Empty;
                }
                _suppressSelectionChanged = false;
            }

            // Pairs with the BeginInit above on every path through this method.
            smartGridListView.EndInit();
        }

        /// <summary>
        /// This method is SettingTraitData.
        /// </summary>
        /// <param name="currentTrait"></param>
        private void SetTraitData(MapTraitTemplateInfo currentTrait)
        {
            // A null trait means no trait cell is active; Enter then does nothing.
            if (currentTrait != null)
            {
                // Dates are saved from the picker's value, never from the text box.
                if (currentTrait.TraitType == Trait.TraitType.Date)
                {
                    SaveDateData();
                    return;
                }
                // Enter on an empty box means one of two things: a delete request (with
                // confirmation) if the cell already holds a value, otherwise the trait's default
                // value is filled in and saved.
                if (string.IsNullOrEmpty(smartGridListView.EditingTextBox.Text))
                {
                    var traitStoreData = smartGridListView.Cells[smartGridListView.ActiveRowIndex,
                                                                 smartGridListView.ActiveColumnIndex].Data;
                    if (traitStoreData != null && !string.IsNullOrEmpty(traitStoreData.ToString()))
                    {
                        DeleteTraitData();
                    }
                    else
                    {
                        SetDefaultDataToTrait(currentTrait);
                    }
                    return;
                }

                // Non-empty text is saved only when the verifier accepts it; otherwise the edit
                // stays open with the text unchanged.
                var saveData = TraitDataVerifier.IsDataValid(
                                                             currentTrait.MapTrait,
                                                             smartGridListView.EditingTextBox.Text);
                if (saveData)
                {
                    SaveNonDateData();
                }
            }
        }

        /// <summary>
        /// This method will initialized the trait value to the default value and save it to the database.
        /// </summary>
        /// <param name="currentTrait">The current selected map trait</param>
        private void SetDefaultDataToTrait(MapTraitTemplateInfo currentTrait)
        {
            // The default goes into the editing box, so SaveNonDateData converts and stores it
            // exactly like typed input.
            smartGridListView.EditingTextBox.Text = currentTrait.MapTrait.DefaultValue.ToString();
            SaveNonDateData();
        }

        /// <summary>
        /// This method will add the data from the scrollbar to the current trait value
        /// </summary>
        /// <param name="data">The incoming key press</param>
        private void AddDataToTrait(string data)
        {
            //Get the current trait data, append with the new key if valid
            var mapTrait = _currentSelectedTrait;
            // The typed text replaces the current selection. For example, "12" with "2" selected
            // (start 1, length 1) and key "5" gives "1" and then "15".
            var currentData = smartGridListView.EditingTextBox.Text;
            currentData = currentData.Remove(smartGridListView.EditingTextBox.SelectionStart,
                                             smartGridListView.EditingTextBox.SelectionLength);
            var newData = currentData.Insert(smartGridListView.EditingTextBox.SelectionStart, data);

            // For traits that need one, the verifier inserts the decimal separator; the placement
            // rule lives in TraitDataVerifier.
            if (TraitDataVerifier.TraitNeedsDecimal(mapTrait.MapTrait, newData))
            {
                newData = TraitDataVerifier.AddDecimalToString(mapTrait.MapTrait, newData);
            }

            //Get the plot information, set it to the data
            smartGridListView.EditingTextBox.Text = newData;
            // Moves the caret to the end, so the next accepted key is inserted after the existing
            // text.
            smartGridListView.EditingTextBox.SelectionStart = newData.Length;

            //If the trait length is filled, then validate and save data
            if (TraitDataVerifier.IsFullLength(mapTrait.MapTrait, newData))
            {
                var saveData = TraitDataVerifier.IsDataValid(mapTrait.MapTrait, smartGridListView.EditingTextBox.Text);
                if (saveData)
                {
                    SaveNonDateData();
                }
            }
        }
        /// <summary>
        /// This method will move grid focus to the next selectable trait.
        /// </summary>
        public void MoveToNextTrait()
        {
            SuspendLayout();
            // An open keyboard is hidden before the move and shown again afterwards, so it is
            // reattached to the new cell's editor with a fresh label.
            var reopenKeyboard = false;
            if (_softKeyboard != null && _softKeyboard.KeyboardShowing)
            {
                reopenKeyboard = true;
                _softKeyboard.HideKeyboard();
            }
            //Does it have a trait to edit
            if (smartGridListView.Columns.Count > _totalIdentifiers)
            {
                //this is the last cell - do not move selection
                if (smartGridListView.ActiveRowIndex == smartGridListView.Rows.Count - 1
                    &&
                    smartGridListView.ActiveColumnIndex == smartGridListView.Columns.Count - 1)
                {
                    smartGridListView.EndEdit();
                    ResumeLayout();
                    return;
                }

                // Moves right within the row. At the last column it wraps to the first trait
                // column of the next row via ActiveColumnIndex - (_traits.Count - 1): with 2
                // identifiers and 3 traits the last column is 4, and 4 - 2 = 2.
                if (smartGridListView.ActiveColumnIndex < smartGridListView.Columns.Count - 1)
                {
                    smartGridListView.ActivateCell(smartGridListView.ActiveRowIndex, smartGridListView.ActiveColumnIndex + 1);
                }
                //move to next row if it's the end of the column
                else if (smartGridListView.ActiveRowIndex < smartGridListView.Rows.Count - 1)
                {
                    smartGridListView.ActivateCell(smartGridListView.ActiveRowIndex + 1, smartGridListView.ActiveColumnIndex - (_traits.Count - 1));
                }
            }

            // The new cell is scrolled into view.
            if (smartGridListView.SelectedCell != null)
            {
                smartGridListView.EnsureVisible(smartGridListView.SelectedCell.RowIndex, smartGridListView.SelectedCell.ColumnIndex);

                //edit the selected cell only if it's empty. otherwise, let the user decide to edit or not
                if (string.IsNullOrEmpty(smartGridListView.SelectedCell.Data as string))
                {
                    smartGridListView.EditSelectedCell();
                }
                else
                {
                    reopenKeyboard = false;
                }
            }

            if (_softKeyboard != null)
            {
                //if keyboard is open OR if keyboard is supposed to open because of user interaction
                if (_softKeyboard.KeyboardShowing || reopenKeyboard)
                {
                    // The label combines the active column header with the row's identifier
                    // values.
                    var label = GetSipLabelString();
                    var selectedColumn = smartGridListView.Columns[smartGridListView.ActiveColumnIndex];
                    //if selected cell is a Date control, show it
                    if(selectedColumn.CellEdit == CellEditType.EditCustom)
                    {
                        _softKeyboard.ShowKeyboard(CustomDateTimePicker, label);
                    }
                    else
                    {
                        _softKeyboard.ShowKeyboard(smartGridListView.EditingTextBox, label);
                    }
                }
            }

            ResumeLayout();
        }

        /// <summary>
        /// This will move the grid focus to the last selectable cell.
        /// </summary>
        public void MoveToPreviousTrait()
        {
            // Mirror of MoveToNextTrait going left. It wraps to the last column of the previous
            // row and stays put on the first trait column of row 0.
            SuspendLayout();
            var reopenKeyboard = false;
            if (_softKeyboard != null && _softKeyboard.KeyboardShowing)
            {
                reopenKeyboard = true;
                _softKeyboard.HideKeyboard();
            }

            //Does it have a trait to edit
            if (smartGridListView.Columns.Count > _totalIdentifiers)
            {
                // Strictly greater, so stepping left never lands in an identifier column.
                if (smartGridListView.ActiveColumnIndex > _totalIdentifiers)
                {
                    smartGridListView.ActivateCell(smartGridListView.ActiveRowIndex, smartGridListView.ActiveColumnIndex - 1);
                }
                else if (smartGridListView.ActiveRowIndex > 0)
                {
                    smartGridListView.ActivateCell(smartGridListView.ActiveRowIndex - 1, smartGridListView.Columns.Count - 1);
                }
            }
            
            if (smartGridListView.SelectedCell != null)
            {
                smartGridListView.EnsureVisible(smartGridListView.SelectedCell.RowIndex, smartGridListView.SelectedCell.ColumnIndex);

                //edit the selected cell only if it's empty. otherwise, let the user decide to edit or not
                if (string.IsNullOrEmpty(smartGridListView.SelectedCell.Data as string))
                {
                    smartGridListView.EditSelectedCell();
                }
                else
                {
                    reopenKeyboard = false;
                }
            }

            if (_softKeyboard != null)
            {
                //if keyboard is open OR if keyboard is supposed to open because of user interaction
                if (_softKeyboard.KeyboardShowing || reopenKeyboard)
                {
                    var label = GetSipLabelString();
                    var selectedColumn = smartGridListView.Columns[smartGridListView.ActiveColumnIndex];
                    //if selected cell is a Date control, show it
                    if(selectedColumn.CellEdit == CellEditType.EditCustom)
                    {
                        _softKeyboard.ShowKeyboard(CustomDateTimePicker, label);
                    }
                    else
                    {
                        _softKeyboard.ShowKeyboard(smartGridListView.EditingTextBox, label);
                    }
                }

            }

            ResumeLayout();
        }

        /// <summary>
        /// This method will allow overwriting of current data in a map trait.
        /// </summary>
        /// <param name="data">The new data</param>
        private void StartCellEditWithValue(string data)
        {
            // The separator comes from the current UI culture and is used when a decimal is
            // inserted into the shown value.
            var nfi = CultureInfo.CurrentUICulture.NumberFormat;
            var decimalSep = Convert.ToChar(nfi.NumberDecimalSeparator);
            // Callers reach this method only for an empty cell, so the first keystroke becomes the
            // whole value.
            smartGridListView.SelectedCell.Data = data;
            // The active column is always a trait column here, because SelectionChanging refuses
            // identifier columns.
            var trait = _traits[smartGridListView.ActiveColumnIndex - _totalIdentifiers];
            if (trait != null)
            {
                // Inserts the separator before the last character: "5" gives "" + separator + "5",
                // so ".5" where the separator is a dot.
                if (TraitDataVerifier.TraitNeedsDecimal(trait.MapTrait, (string)smartGridListView.SelectedCell.Data))
                {
                    smartGridListView.EditingTextBox.Text =
                        ((string)smartGridListView.SelectedCell.Data).Substring(0, ((string)smartGridListView.SelectedCell.Data).Length - 1) + decimalSep +
                        ((string)smartGridListView.SelectedCell.Data).Substring(((string)smartGridListView.SelectedCell.Data).Length - 1, 1);
                }

                // A value that is already full length, such as one character for a one-digit
                // trait, is validated and saved at once; otherwise the cell opens for further
                // typing.
                if (TraitDataVerifier.IsFullLength(trait.MapTrait, (string)smartGridListView.SelectedCell.Data))
                {
                    smartGridListView.EditingTextBox.Text = (string)smartGridListView.SelectedCell.Data;
                    var saveData = TraitDataVerifier.IsDataValid(trait.MapTrait, smartGridListView.EditingTextBox.Text);
                    if (saveData)
                    {
                        SaveNonDateData();
                        return;
                    }
                }
                else
                {
                    smartGridListView.EditSelectedCell();
                }
            }
        }

        /// <summary>
        /// This method will overwrite existing data in a map trait.
        /// </summary>
        /// <param name="data">The current data in the grid</param>
        private void OverwriteCellData(string data)
        {
            // Yes is the default button.
            var userResult = MessageBox.Show(FrsBase.GetResourceString("OverwriteDataQuestion"), string.Empty,
                                             MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                             MessageBoxDefaultButton.Button1);

            if(userResult == DialogResult.Yes)
            {
                // For non-date traits the typed character becomes the new cell value, with a
                // decimal inserted if the trait needs one. Date cells keep their value, and the
                // picker opens loaded with it.
                if (_traits[smartGridListView.ActiveColumnIndex - _totalIdentifiers].TraitType !=
                    Trait.TraitType.Date)
                {
                    var dataString = data;
                    var mapTrait = _traits[smartGridListView.ActiveColumnIndex - _totalIdentifiers];
                    if(TraitDataVerifier.TraitNeedsDecimal(mapTrait.MapTrait, dataString))
                    {
                        dataString = TraitDataVerifier.AddDecimalToString(mapTrait.MapTrait, dataString);
                    }
                    smartGridListView.SelectedCell.Data = dataString;
                }
                smartGridListView.EditSelectedCell();
                // True lets the editor open. False makes the next TextBoxEdit or BeforeCustomEdit
                // cancel exactly once.
                _editCell = true;
            }else
            {
                _editCell = false;
            }
        }
        /// <summary>
        /// This method will delete the trait data of the current cell.
        /// </summary>
        private void DeleteTraitData()
        {
    
            // Nothing cached means nothing to delete, so no prompt is shown.
            if (string.IsNullOrEmpty(_currentCellData))
            {
                return;
            }
            // Without a handler the value can't be removed, so the method returns before
            // prompting.
            if (TraitDataChanged == null)
            {
                return;
            }

            var userResult = MessageBox.Show(FrsMobile.GetResourceString("DeleteDataQuestion"), string.Empty,
                                             MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                             MessageBoxDefaultButton.Button1);

            if (userResult == DialogResult.Yes)
            {
                var mapTrait = _traits[smartGridListView.ActiveColumnIndex - _totalIdentifiers];
                // Null data tells the TraitDataChanged handler to delete.
                var eventArgs = new TraitDataChangedEventArgs(null, mapTrait);

                TraitDataChanged(this, eventArgs);
                // Only a successful delete clears the cache and moves on; a failure shows an error
                // and leaves the selection where it is.
                if(eventArgs.UpdateSuccessful)
                {
                    _currentCellData = string.Empty;
                }
                if (eventArgs.UpdateSuccessful)
                {
                    MoveToNextTrait();
                }
                else
                {
                    FrsMobile.DisplayMessageFromResource("TraitDeleteError");
                }
            }
        }
        /// <summary>
        /// Raises TraitChanged for the active trait column; it is skipped when no row is active or
        /// the column is an identifier.
        /// </summary>
        private void UpdateCurrentSelectedTraitForEdit()
        {
            if(smartGridListView.ActiveColumnIndex >= _totalIdentifiers && smartGridListView.ActiveRowIndex != -1)
            {
                // Converts the grid column into an index into _traits.
                var location = smartGridListView.ActiveColumnIndex - _totalIdentifiers;
                if (TraitChanged != null)
                {
                    var traitId = _traits[location].TraitId;
                    var repId = _traits[location].RepId;

                    TraitChanged(this, new IdChangeEventArgs(traitId, repId));
                }
            }
        }

        /// <summary>
        /// This will handle the saving of trait data for all trait types
        /// </summary>
        private void SaveNonDateData()
        {
            // Empty text just closes the editor and advances; nothing is stored.
            if(string.IsNullOrEmpty(smartGridListView.EditingTextBox.Text))
            {
                smartGridListView.EndEdit();
                MoveToNextTrait();
                return;
            }
            if (TraitDataChanged != null)
            {
                // Converts the text by trait type. Other trait types leave saveData null, and a
                // null conversion result also skips saving and keeps the editor open.
                var mapTrait = _currentSelectedTrait;
                object saveData = null;

                if (mapTrait.TraitType == Trait.TraitType.Integer)
                {
                    saveData = TraitDataVerifier.GetIntegerData(smartGridListView.EditingTextBox.Text);
                }
                else if(mapTrait.TraitType == Trait.TraitType.Text)
                {
                    saveData = smartGridListView.EditingTextBox.Text;
                }
                else if (mapTrait.TraitType == Trait.TraitType.Float)
                {
                    saveData = TraitDataVerifier.GetDoubleData(smartGridListView.EditingTextBox.Text);
                }
        
                if(saveData != null)
                {
                    var eventArgs = new TraitDataChangedEventArgs(saveData, mapTrait);
                    TraitDataChanged(this, eventArgs);
                    if(eventArgs.UpdateSuccessful)
                    {
                        // The cell and the cache hold the converted value's text, not the raw
                        // typed text.
                        smartGridListView.Cells[smartGridListView.ActiveRowIndex,smartGridListView.ActiveColumnIndex].Data = saveData.ToString();
                        _currentCellData = saveData.ToString();
                        smartGridListView.EndEdit();

                        MoveToNextTrait();
                    }
                }
            }
        }

        /// <summary>
        /// Save the date data and then repaint the cell
        /// </summary>
        private void SaveDateData()
        {
            if (TraitDataChanged != null)
            {
                var mapTrait = _currentSelectedTrait;

                // Only the date part is stored. The cell shows the picker's formatted text, which
                // BeforeCustomEdit can parse back with _dateTimeFormat.
                object saveData = CustomDateTimePicker.Value.Date;
                var eventArgs = new TraitDataChangedEventArgs(saveData, mapTrait);
                TraitDataChanged(this, eventArgs);

                if (eventArgs.UpdateSuccessful)
                {
                    smartGridListView.Cells[smartGridListView.ActiveRowIndex, smartGridListView.ActiveColumnIndex].Data = CustomDateTimePicker.Text;
                    _currentCellData = CustomDateTimePicker.Text;
                    smartGridListView.EndEdit();

                    MoveToNextTrait();
                }

            }
        }
        private void OnEditingTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {

            // Escape, tab, backspace and '.' are left to the text box's default handling; none of
            // them is checked by the verifier.
            if (e.KeyChar == 27 // esc
                || e.KeyChar == '\t' // tab
                || e.KeyChar == 8 // backspace
                || e.KeyChar == '.') // decimal
            {
                return;
            }

            var mapTrait = _currentSelectedTrait;
            // With no selected trait, keys reach the box unfiltered.
            if (mapTrait == null)
            {
                return;
            }

            //Save the data - goto the next trait
            if (e.KeyChar == '\r')
            {
                // Enter validates and saves, then advances; marking it handled keeps the box from
                // taking it.
                smartGridListView.SuspendLayout();
                SetTraitData(mapTrait);
                smartGridListView.ResumeLayout();
                e.Handled = true;
            }
            else
            {
                //Add data if valid
                e.Handled = true;
                if (TraitDataVerifier.IsInputValidForTrait(e.KeyChar, mapTrait.MapTrait))
                {
                    AddDataToTrait(e.KeyChar.ToString());
                }
            }
        }
        #endregion

        #region SmartGrid Event Handlers
        private void smartGridListView_CustomizeCell(object sender, CustomizeCellEventArgs e)
        {
            // Headers and identifier columns keep their column style.
            if (e.Cell.Header || e.Cell.ColumnIndex < _totalIdentifiers)
            {
                return;
            }

            // Filled trait cells turn orange. The selected cell's green is assigned second, so it
            // wins when a cell is both.
            if (e.Cell.Data != null && !string.IsNullOrEmpty((string)e.Cell.Data))
            {
                e.Cell.Style = new Style
                {
                    BackColor = Color.Orange,
                    Font = new Font("Tahoma", 14, FontStyle.Regular),
                };
            }

            if (e.Cell.Selected)
            {
                e.Cell.Style = new Style
                {
                    BackColor = Color.Green,
                    Font = new Font("Tahoma", 14, FontStyle.Bold),
                };
            }
        }

        private void SmartGridListViewTextBoxEdit(object sender, TextBoxEditEventArgs e)
        {
            // One-shot cancel set by a declined overwrite.
            if (!_editCell)
            {
                e.Cancel = true;
                _editCell = true;
            }
        }

        private void SmartGridListViewBeforeCustomEdit(object sender, CustomEditEventArgs e)
        {
            if (!_editCell)
            {
                e.Cancel = true;
                _editCell = true;
                return;
            }

            // Loads the picker from the cell text using _dateTimeFormat. Text that does not parse
            // clears the cell and the cache, and the picker shows the current time. For an empty
            // cell the picker keeps the value it last had.
            if (e.Control is DateTimePicker && e.Cell.Data != null &&
                !string.IsNullOrEmpty((string)e.Cell.Data))
            {
                var dtp = e.Control as DateTimePicker;
                try
                {
                    dtp.Value = DateTime.ParseExact((string)e.Cell.Data, _dateTimeFormat, null);
                }
                catch (FormatException)
                {
                    e.Cell.Data = string.Empty;
                    _currentCellData = string.Empty;
                    dtp.Value = DateTime.Now;
                }
            }
        }

        private void OnSmartGridAfterCustomEdit(object sender, CustomEditEventArgs e)
        {
            //The date picker in the smart grid causes the text in the editting or validating textbox switch
            //will workaround: keep the textbox text the same as what the cell text is when we start editting
            // An edit left unsaved (Escape after an overwrite) shows the stored value again.
            if (e.Control == smartGridListView.EditingTextBox && smartGridListView.EditingTextBox.Text != _currentCellData)
            {
                smartGridListView.EditingTextBox.Text = _currentCellData;
                e.Cell.Data = _currentCellData;
            }
        }
        /// <summary>
        /// Handles keys typed on the grid while no editor has taken them.
        /// </summary>
        private void OnSmartGridKeyPress(object sender, KeyPressEventArgs e)
        {
            //Already handled - do not go further
            //Escape key pressed - do nothing
            //Tab key pressed
            if (e.Handled || e.KeyChar == 27 || e.KeyChar == '\t')
            {
                return;
            }

            // Enter here only moves on; nothing is saved.
            if (e.KeyChar == '\r')
            {
                MoveToNextTrait();
                e.Handled = true;
                return;
            }

            //Don't even do anything if the user uses an invalid character for the trait
            if (e.KeyChar != '&' && e.KeyChar != '(' && e.KeyChar != '\'' && e.KeyChar != '%')
            {
                // Needs an active cell.
                if (smartGridListView.ActiveRowIndex == -1 || smartGridListView.ActiveColumnIndex == -1)
                {
                    return;
                }


                //If the cell being edited already has information, ask the user if they want to overwrite
                if (!string.IsNullOrEmpty(smartGridListView.SelectedCell.Data as string))
                {
                    if(e.KeyChar == 8)
                    {
                        DeleteTraitData();
                    }
                    else if (TraitDataVerifier.IsInputValidForTrait(e.KeyChar, _currentSelectedTrait.MapTrait))
                    {
                        OverwriteCellData(e.KeyChar.ToString());
                    }
                }
                //Else process normally
                else
                {
                    // On an empty non-date cell the typed character starts the value; on a date
                    // cell the picker opens.
                    if (_traits[smartGridListView.ActiveColumnIndex - _totalIdentifiers].TraitType != Trait.TraitType.Date)
                    {
                        StartCellEditWithValue(e.KeyChar.ToString());
                    }
                    else
                    {
                        smartGridListView.EditSelectedCell();
                    }
                }
                e.Handled = true;
            }
        }
        private void OnSmartGridKeyDown(object sender, KeyEventArgs e)
        {
            // Delete asks for confirmation first; DeleteTraitData returns at once when the cell is
            // empty.
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                DeleteTraitData();
            }
        }

        /// <summary>
        /// Runs before every selection move. It cancels moves to no row (unless allowed) or to an
        /// identifier column; otherwise it records the new position and trait index so rebuilds and
        /// paging can restore them.
        /// </summary>
        private void smartGridListView_SelectionChanging(object sender, SelectionChangingEventArgs e)
        {
            if (!_suppressNegativeActiveRowIndex && e.NewActiveRowIndex == -1)
            {
                e.Cancel = true;
                return;
            }

            if (e.NewActiveColumnIndex < _totalIdentifiers)
            {
                e.Cancel = true;
                return;
            }

            if (e.NewActiveRowIndex != -1)
            {
                // Rows and _plotsInView share indices.
                _currentPosition = _plotsInView[e.NewActiveRowIndex];
            }
            if (e.NewActiveColumnIndex != -1)
            {
                // A column of -1 leaves the remembered trait index unchanged.
                _currentTraitIndex = e.NewActiveColumnIndex - _totalIdentifiers;
            }
        }

        /// <summary>
        /// After a move not made by code: raises TraitChanged, raises MoveNavigatorRequest on a row
        /// change, refreshes the cache, opens empty cells for editing and rebinds an open keyboard.
        /// </summary>
        private void smartGridListView_SelectionChanged(object sender, EventArgs e)
        {
            if (_suppressSelectionChanged)
            {
                return;
            }

            UpdateCurrentSelectedTraitForEdit();
            //NOTE: This actually handles all events that cause a change in the cell, even when the
            //smartGridListView.SelectedCell == null which happens when the row changes.
            if (_currentRow != smartGridListView.ActiveRowIndex)
            {
                _currentRow = smartGridListView.ActiveRowIndex;
                if (MoveNavigatorRequest != null)
                {
                    MoveNavigatorRequest(this, new NavigatorMoveRequestEventArgs(_plotsInView[_currentRow]));
                }
            }

            // Assumes the active column is a trait column, which SelectionChanging enforces.
            _currentSelectedTrait = _traits[smartGridListView.ActiveColumnIndex - _totalIdentifiers];
            var data = smartGridListView.Cells[smartGridListView.ActiveRowIndex,
                                             smartGridListView.ActiveColumnIndex].Data;
            _currentCellData = (data as string) ?? string.Empty;


            //If the data is null or it's empty begin the cell
            if (data == null || string.IsNullOrEmpty(data.ToString()))
            {
                smartGridListView.EditSelectedCell();
            }
            var renewSoftKeyboard = false;

            //If the keyboard is open reopen
            if (_softKeyboard != null && _softKeyboard.KeyboardShowing)
            {
                renewSoftKeyboard = true;
            }

            //Refresh the keyboard
            if (renewSoftKeyboard)
            {
                // With the keyboard open, the cell is opened for editing whatever it holds, and
                // the keyboard is bound to that column's editor.
                smartGridListView.EditSelectedCell();

                var selectedColumn = smartGridListView.Columns[smartGridListView.ActiveColumnIndex];
                var label = GetSipLabelString();

                //if selected cell is a Date control, show it
                if(selectedColumn.CellEdit == CellEditType.EditCustom)
                {
                    if (_softKeyboard != null)
                        _softKeyboard.ShowKeyboard(CustomDateTimePicker, label);
                }
                else
                {
                    if (_softKeyboard != null)
                        _softKeyboard.ShowKeyboard(smartGridListView.EditingTextBox, label);
                }
            }
            smartGridListView.Refresh();
        }

        /// <summary>
        /// Produces "&lt;active header&gt; - " followed by "&lt;identifier header&gt;:
        /// &lt;value&gt; " for each identifier column, for example "Height - Plot: 101 Treatment: 3
        /// ". Values are left out when no row is active.
        /// </summary>
        private string GetSipLabelString()
        {
            var bldgLabel = new StringBuilder();

            //Identifiers
            bldgLabel.Append(smartGridListView.Columns[smartGridListView.ActiveColumnIndex].HeaderText + " - ");
            for (var i = 0; i < _totalIdentifiers; i++)
            {
                bldgLabel.Append(smartGridListView.Columns[i].HeaderText + ": ");
                if (smartGridListView.ActiveRowIndex != -1)
                {
                    bldgLabel.Append(smartGridListView.Cells[smartGridListView.ActiveRowIndex, i].Data + " ");
                }
            }
            return bldgLabel.ToString();
        }

        #endregion

        #region Scrollbar and Grid Methods
        /// <summary>
        /// Occurs when the user scroll clicks to the end of the scrollbar - adds additional data to
        /// pass data into the navigator.
        /// </summary>
        /// <param name="sender">The object sending the event</param>
        /// <param name="e">Empty argument, not used</param>
        private void OnVerticalScrollMaximumReached(object sender, EventArgs e)
        {
            // Set during rebuilds, so clearing or adding rows cannot start paging.
            if (_suppressMaxScrollEvents)
            {
                return;
            }

            //Get next up to MaxRowsToLoad positions
            if (NavigationListRequest != null)
            {
                // Continues from the last position in the window.
                var lastPosition = _plotsInView[_plotsInView.Count - 1];
                var eventArgs = new NavigationListRequestEventArgs(lastPosition, MaxRowsToLoad, NavigationSequenceDirection.Next);
                NavigationListRequest(this, eventArgs);

                // An empty list means the end of the navigation sequence; the grid is left as it
                // is.
                if (eventArgs.NavigationList.Count == 0)
                {
                    return;
                }

                smartGridListView.BeginInit();

                //Update the map to include the new points at the end
                _plotsInView.AddRange(eventArgs.NavigationList);
                for (var i = 0; i < eventArgs.NavigationList.Count; i++)
                {
                    smartGridListView.Rows.Add(new Row(_totalIdentifiers + _traits.Count)
                    {
                        Height = _rowHeight,
                    });
                }

                //Remove beginning rows if it's greater than 20
                var shiftRows = 0;
                // Caps the window at 20 rows. For example, 20 rows plus 10 new gives 30, so 10 are
                // removed from the top and shiftRows is 10. ScrollVPos is lowered by the same
                // count.
                while (smartGridListView.Rows.Count > 20)
                {
                    smartGridListView.Rows.RemoveAt(0);
                    _plotsInView.RemoveAt(0);
                    shiftRows++;
                }
                smartGridListView.ScrollVPos -= shiftRows;

                //Load smart grid data
                LoadSmartGridData(
                    smartGridListView.Rows.Count - eventArgs.NavigationList.Count,
                    eventArgs.NavigationList.Count);
                // Row indices have shifted, and the current position may have left the window, so
                // the selection is pointed at it again.
                UpdateSmartGridSelection();

                smartGridListView.EndInit();
            }
        }

        /// <summary>
        /// Occurs when the user scroll clicks to the beginning of the scrollbar - adds additional data to
        /// pass data into the navigator.
        /// </summary>
        /// <param name="sender">The object sending the event</param>
        /// <param name="e">Empty argument, not used</param>
        private void OnVerticalScrollMinimumReached(object sender, EventArgs e)
        {
            // Mirror of the maximum handler: positions are added before the first row, and the
            // window is trimmed from the bottom.
            if (_suppressMaxScrollEvents)
            {
                return;
            }

            if (NavigationListRequest != null)
            {
            // Get previous up to MaxRowsToLoad positions.
                var firstPosition = _plotsInView[0];
                var eventArgs = new NavigationListRequestEventArgs(firstPosition, MaxRowsToLoad, NavigationSequenceDirection.Previous);
                NavigationListRequest(this, eventArgs);

                if (eventArgs.NavigationList.Count == 0)
                {
                    return;
                }

                smartGridListView.BeginInit();

                //Update the map to include the new points at the beginning
                _plotsInView.InsertRange(0, eventArgs.NavigationList);
                // Adds one empty row at the top for each new position, matching the InsertRange on
                // _plotsInView.
                for (var i = eventArgs.NavigationList.Count - 1; i >= 0; i--)
                {
                    smartGridListView.Rows.Insert(0, new Row(_totalIdentifiers + _traits.Count)
                    {
                        Height = _rowHeight,
                    });
                }

                //Remove last rows until we hit the maxRowLimit
                var shiftRows = 0;
                // Trims rows and positions from the end together, so they stay index-aligned.
                while (smartGridListView.Rows.Count > 20)
                {
                    smartGridListView.Rows.RemoveAt(smartGridListView.Rows.Count - 1);
                    _plotsInView.RemoveAt(_plotsInView.Count - 1);
                    shiftRows++;
                }

                //Load smart grid data
                LoadSmartGridData(0, eventArgs.NavigationList.Count);

                // Raises the scroll position by the number of rows trimmed.
                smartGridListView.ScrollVPos += shiftRows;
                UpdateSmartGridSelection();

                smartGridListView.EndInit();
            }
        }

        private void UpdateSmartGridSelection()
        {
            // All three flags are set, so moving the selection here starts no paging, fires no
            // selection side effects and is not refused for row -1.
            _suppressMaxScrollEvents = true;
            _suppressSelectionChanged = true;
            _suppressNegativeActiveRowIndex = true;
            var activeRowIndex = _plotsInView.FindIndex(p => p == _currentPosition);
            // When the current position has scrolled out, no cell is active. _currentRow becomes
            // -1, so the user's next pick counts as a row change.
            if (activeRowIndex == -1)
            {
                smartGridListView.ActiveRowIndex = -1;
                smartGridListView.ActiveColumnIndex = -1;
            }
            else if (smartGridListView.ActiveRowIndex != activeRowIndex)
            {
                // Changed only when the row differs; the column is restored to the remembered
                // trait.
                smartGridListView.ActiveRowIndex = activeRowIndex;
                smartGridListView.ActiveColumnIndex = _totalIdentifiers + _currentTraitIndex;
            }
            _currentRow = activeRowIndex;
            _suppressNegativeActiveRowIndex = false;
            _suppressSelectionChanged = false;
            _suppressMaxScrollEvents = false;
        }

        /// <summary>
        /// Iterates the cells row by row, fetches the identifier or trait value as needed.
        /// </summary>
        /// <param name="startingIndex">The starting row index</param>
        /// <param name="numberOfRows">The total number of rows to grab data from</param>
        private void LoadSmartGridData(int startingIndex, int numberOfRows)
        {
            // Fills rows from startingIndex for numberOfRows, clipped to the existing rows, across
            // every identifier and trait column.
            for (var row = startingIndex; row < startingIndex + numberOfRows && row < smartGridListView.Rows.Count; row++)
            {
                for (var col = 0; col < _totalIdentifiers + _traits.Count && col < smartGridListView.Columns.Count; col++)
                {
                    var plotLocation = _plotsInView[row];
                    var cell = smartGridListView.Cells[row, col];

                    // Columns below _totalIdentifiers ask for identifier text; the rest ask for
                    // trait text. With no handler attached, those cells keep their current data.
                    if (cell.ColumnIndex < _totalIdentifiers)
                    {
                        if (IdentifierDataRequest != null)
                        {
                            var identifierDataEvent = new IdentifierDataRequestEventArgs(
                                plotLocation.Plot,
                                plotLocation.SubPlot,
                                _identifiers[col]);
                            IdentifierDataRequest(this, identifierDataEvent);
                            cell.Data = identifierDataEvent.IdentifierDataString;
                        }
                    }
                    //Trait set
                    else
                    {
                        if (TraitDataRequest != null)
                        {
                            // Converts the column into an index into _traits.
                            var traitIndex = cell.ColumnIndex - _totalIdentifiers;
                            var traitDataEvent = new TraitDataRequestEventArgs(
                                plotLocation.Plot,
                                plotLocation.SubPlot,
                                _traits[traitIndex]);
                            TraitDataRequest(this, traitDataEvent);
                            var data = traitDataEvent.TraitDataString;

                            cell.Data = data;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows the SIP if it is hidden, otherwise hides it
        /// </summary>
        public void HandleKeyboard()
        {
            smartGridListView.SuspendLayout();
            vScrollBar.SuspendLayout();
            hScrollBar.SuspendLayout();

            // Showing attaches the shared keyboard panel to the grid, opens the active cell for
            // editing, shows the keyboard with a label and hides the scroll bars. Hiding reverses
            // this and detaches the panel.
            if (_softKeyboard == null || !_softKeyboard.KeyboardShowing)
            {
                SubscribeKeyboard();
                // Expects an active column, since the column is looked up by ActiveColumnIndex.
                var selectedColumn = smartGridListView.Columns[  smartGridListView.ActiveColumnIndex];
                var label = GetSipLabelString();
                smartGridListView.EditSelectedCell();
                //if selected cell is a Date control, show it
                if(selectedColumn.CellEdit == CellEditType.EditCustom)
                {
                    if (_softKeyboard != null)
                        _softKeyboard.ShowKeyboard(CustomDateTimePicker, label);
                }
                else
                {
                    if (_softKeyboard != null)
                        _softKeyboard.ShowKeyboard(smartGridListView.EditingTextBox, label);
                }
                vScrollBar.Visible = false;
                hScrollBar.Visible = false;
            }
            else
            {
                _softKeyboard.HideKeyboard();UnsubscribeKeyboard();
                hScrollBar.Visible = true;
                vScrollBar.Visible = true;
            }
            hScrollBar.ResumeLayout();
            vScrollBar.ResumeLayout();
            smartGridListView.ResumeLayout();
        }


        private void SubscribeKeyboard()
        {
            // One shared keyboard instance. Its panel becomes a child control of the grid.
            _softKeyboard = SoftKeyboard.Instance;
            smartGridListView.Controls.Add(_softKeyboard.KeyboardPanel);
        }

        /// <summary>
        /// Public, so the owner can detach the keyboard. It hides the keyboard, removes the panel
        /// and clears the reference, so every later keyboard check sees none attached.
        /// </summary>
        public void UnsubscribeKeyboard()
        {
            if (_softKeyboard != null)
            {
                _softKeyboard.HideKeyboard();
                smartGridListView.Controls.Remove(_softKeyboard.KeyboardPanel);

                _softKeyboard = null;
            }
        }
        #endregion
    }
}
