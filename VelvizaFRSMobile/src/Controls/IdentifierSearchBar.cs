/*
 * A search bar for finding records by one chosen identifier and a typed key, built on a Resco
 * DetailView whose items are looked up by name. LoadSearchItems keeps _searchableItems and the
 * identifier combo in step, so a combo row index is also a list index; SearchParameters and
 * SearchDataType read the list through that index. The key and combo Changed events, focus changes
 * and search outcomes all go through HandleSearchParametersChanged, which raises
 * ChangeSearchButtonEnabledState. SetSuccessfulSearch records the last key and index so the same
 * search cannot be rerun until one of them changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.DataCollections;
using Velviza.Frs.Database.Search;
using Velviza.FRS.Base;
using Resco.Controls.DetailView;
using Velviza.FRS.Mobile.Keyboard;

namespace Velviza.FRS.Mobile.Controls
{
    public partial class IdentifierSearchBar : UserControl
    {
        /// <summary>
        /// Holds only the searchable items, in the same order as the combo rows; index i here
        /// describes combo row i.
        /// </summary>
        private readonly IList<ISearchable> _searchableItems;
        /// <summary>
        /// Key text and combo index of the last successful search; they start as null and 0, so any
        /// non-empty key first enables the button.
        /// </summary>
        private int _previousSearchIndex;
        private string _previousSearchKeyText;
        /// <summary>
        /// Public delegate field rather than an event, raised synchronously with true or false
        /// whenever the search inputs are re-evaluated.
        /// </summary>
        public EventHandler<ChangeEnabledStateEventArgs> ChangeSearchButtonEnabledState;

        private SoftKeyboard _softKeyboard;

        public IdentifierSearchBar()
        {
            InitializeComponent();
            _searchableItems = new List<ISearchable>();
            // Replaces the resource status text set by the designer, so the bar starts with an
            // empty status line.
            SetStatusText(string.Empty);
        }

        /// <summary>
        /// Displays the soft keyboard for keyboard input.  Hides the soft keyboard 
        /// if it is already visible.
        /// </summary>
        public void HandleKeyboard()
        {
            // Toggles: shows the keyboard when none is attached or it is hidden, otherwise hides
            // it and detaches it.
            if (_softKeyboard == null || !(_softKeyboard.KeyboardShowing))
            {
                // Nothing is shown when no item is selected, because the keyboard needs a target
                // control and label.
                if (detailView.SelectedItem != null)
                {
                    SubscribeKeyboard();
                    _softKeyboard.ShowKeyboard(detailView.SelectedItem.Control, detailView.SelectedItem.Label);
                }
            }
            else
            {
                _softKeyboard.HideKeyboard();
                UnsubscribeKeyboard();
            }
        }

        private void SubscribeKeyboard()
        {
            _softKeyboard = SoftKeyboard.Instance;
            // The shared keyboard panel is hosted inside detailView while attached and removed
            // again by UnsubscribeKeyboard.
            detailView.Controls.Add(_softKeyboard.KeyboardPanel);
        }

        public void UnsubscribeKeyboard()
        {
            if (_softKeyboard != null)
            {
                _softKeyboard.HideKeyboard();
                detailView.Controls.Remove(_softKeyboard.KeyboardPanel);
                // Clearing the reference makes the next HandleKeyboard call attach the keyboard
                // again.
                _softKeyboard = null;
            }
        }

        #region Properties
        public SearchParameters SearchParameters
        {
            get
            {
                // Any index outside the list, including -1 for no selection, falls through to the
                // "select an item" exception.
                var selectedIndex = ((ItemComboBox)detailView.Items["SearchIdentifier"]).SelectedIndex;
                if (selectedIndex > -1 && selectedIndex < _searchableItems.Count)
                {
                    var searchableItem = _searchableItems[selectedIndex];
                    if (searchableItem != null)
                    {
                        // Both int and double identifiers are parsed as double, so "12" and "12.5"
                        // both pass here.
                        if (searchableItem.DataType == typeof(int) || searchableItem.DataType == typeof(double))
                        {
                            try
                            {
                                var searchKey = double.Parse(SearchKeyText);
                                return new SearchParameters(searchableItem.DatabaseId, searchKey, searchableItem.DataType);
                            }
                            catch (FormatException)
                            {
                                throw new InvalidSearchParameterException(FrsMobile.GetResourceString("ExpectingNumericSearchKeyErrorMessage"));
                            }
                        }
                        if (searchableItem.DataType == typeof(DateTime))
                        {
                            try
                            {
                                // Parsed with the current language culture, so the accepted day
                                // and month order follows that culture.
                                var dateTime = DateTime.Parse(SearchKeyText, SystemData.Instance.CurrentLanguageCulture);
                                return new SearchParameters(searchableItem.DatabaseId, dateTime, searchableItem.DataType);
                            }
                            catch (FormatException)
                            {
                                throw new InvalidSearchParameterException(FrsMobile.GetResourceString("ExpectingDateSearchKeyErrorMessage"));
                            }
                        }
                        // Any other data type is searched with the raw key text, unparsed.
                        return new SearchParameters(searchableItem.DatabaseId, SearchKeyText, searchableItem.DataType);
                    }
                }
                throw new InvalidSearchParameterException(FrsMobile.GetResourceString("ExpectingSelectedSearchItemErrorMessage"));
            }
        }

        public bool HasSearchableItems
        {
            get
            {
                // A null list counts as having no items.
                if (_searchableItems == null)
                {
                    return false;
                }
                return _searchableItems.Count > 0;
            }
        }

        public string SearchKeyText
        {
            get { return detailView.Items["SearchKey"].Text; }
            // Private setter, so only ClearSearch sets the key text from this class.
            private set { detailView.Items["SearchKey"].Text = value; }
        }

        public int SearchIdentifierIndex
        {
            get { return ((ItemComboBox)detailView.Items["SearchIdentifier"]).SelectedIndex; }
        }

        public int SearchDataType
        {
            get
            {
                int selectedIndex = ((ItemComboBox)detailView.Items["SearchIdentifier"]).SelectedIndex;
                if (selectedIndex < 0)
                {
                    return -1;
                }
                // Returns -1 when the searchable item for the selected row is not an Identifier.
                var identifier = _searchableItems[selectedIndex] as Identifier;
                if (identifier != null)
                {
                    // The Identifier's Type enum is returned as its integer value.
                    return (int)(identifier.Type);
                }
                return -1;
            }
        }
        #endregion

        #region Focus
        /// <summary>
        /// Set the focus on the search key.
        /// </summary>
        public void SetFocusOnSearchKey()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(SetFocusOnSearchKey));
            }
            else
            {
                // Re-evaluates the search button before focusing, so its state matches the current
                // inputs.
                HandleSearchParametersChanged();
                // Selecting the whole key text lets the next keystroke replace it.
                detailView.Items["SearchKey"].SetFocus();
                ((ItemTextBox)detailView.Items["SearchKey"]).SelectionStart = 0;
                ((ItemTextBox)detailView.Items["SearchKey"]).SelectionLength = detailView.Items["SearchKey"].Text.Length;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Load the UI from the template.
        /// </summary>
        public void LoadUserInterface(RescoTemplateOrientation templateOrientation)
        {
            // Loading the template replaces the items, so the status text is saved here and
            // restored afterwards.
            var statusText = detailView.Items["Status"].Text;
            RescoTemplateFetcher.LoadTemplate(detailView, FrsMobile.TemplatesDirectory, RescoTemplate.CollectSearchBar, templateOrientation);
            // Labels are reapplied from resources after the template load, which would otherwise
            // leave the template's own texts.
            detailView.Items["SearchLabel"].Text = FrsMobile.GetResourceString("SearchByIdentifiersLabel");
            detailView.Items["SearchIdentifier"].Label = FrsMobile.GetResourceString("SearchIdentifierLabel") + ":";
            detailView.Items["SearchKey"].Label = FrsMobile.GetResourceString("SearchKeyLabel") + ":";
            detailView.Items["Status"].Text = statusText;
            // The template's combo is empty: the identifiers loaded before it are put back.
            LoadSearchItems(new List<ISearchable>(_searchableItems), true);
            // Handlers are attached after the reload, to the items the template has just created.
            detailView.Items["SearchIdentifier"].Changed += OnSearchIdentifierChanged;
            detailView.Items["SearchKey"].Changed += OnSearchKeyChanged;
        }

        /// <summary>
        /// Load the list of items to search using.
        /// </summary>
        /// <param name="clearExisting">Set to true to clear the existing list, false to append the new items.</param>
        public void LoadSearchItems(IList<ISearchable> searchableData, bool clearExisting)
        {
            // With clearExisting false the new items are appended and the current selection is
            // kept.
            if (clearExisting)
            {
                ((ItemComboBox)detailView.Items["SearchIdentifier"]).Clear();
                _searchableItems.Clear();
            }

            foreach (var item in searchableData)
            {
                // Items that are not searchable are skipped in both lists, which keeps row indexes
                // and list indexes matched.
                if (item.IsSearchable)
                {
                    _searchableItems.Add(item);
                    ((ItemComboBox)detailView.Items["SearchIdentifier"]).Add(item.DisplayName);
                }
            }

            // The first row is selected only after a clearing load that produced rows; an empty
            // result leaves no selection.
            if (clearExisting && ((object[])((ItemComboBox)detailView.Items["SearchIdentifier"]).Items).Length > 0)
            {
                ((ItemComboBox)detailView.Items["SearchIdentifier"]).SelectedIndex = 0;
            }

        }

        /// <summary>
        /// Reset controls for a successful search
        /// </summary>
        public void SetSuccessfulSearch()
        {
            // Recorded before re-evaluation so HandleSearchParametersChanged disables the button
            // until the key or identifier changes.
            _previousSearchKeyText = SearchKeyText;
            _previousSearchIndex = SearchIdentifierIndex;
            SetStatusText(string.Empty);
            HandleSearchParametersChanged();
        }

        /// <summary>
        /// Reset controls for an unsuccessful search
        /// </summary>
        public void SetUnsuccessfulSearch()
        {
            // The previous key and index are not updated, so the same search stays enabled and can
            // be retried.
            SetStatusText(FrsMobile.GetResourceString("NoMatchesFoundMessage"));
            SetFocusOnSearchKey();
        }

        /// <summary>
        /// Set the "form submit" error situation
        /// </summary>
        /// <param name="message">The message to display in the user interface</param>
        public void SetErrorOnSearchKey(string message)
        {
            // Shows the message on the key item; ClearErrorOnSearchKey removes it by setting an
            // empty message.
            detailView.Items["SearchKey"].ErrorMessage = message;
        }
        #endregion

        #region Private methods
        private void SetStatusText(string text)
        {
            // Marshalled through Invoke from non-UI threads, so the status can be set from them;
            // on the UI thread (also before the handle exists) it is set directly.
            Action set = () => detailView.Items["Status"].Text = text;
            if (InvokeRequired)
                Invoke(set);
            else
                set();
        }

        /// <summary>
        /// Clear out the "form submit" error situation
        /// </summary>
        public void ClearErrorOnSearchKey()
        {
            // An empty message clears the error shown by SetErrorOnSearchKey.
            detailView.Items["SearchKey"].ErrorMessage = string.Empty;
        }

        public void ClearSearch()
        {

            // With the key empty, the re-evaluation below always sends false.
            SearchKeyText = string.Empty;
            // Resetting the recorded key means a later search with the old key text enables the
            // button again.
            _previousSearchKeyText = string.Empty;
            SetStatusText(string.Empty);
            HandleSearchParametersChanged();
        }

        /// <summary>
        /// Wired in LoadUserInterface; every edit of the key re-evaluates the button.
        /// </summary>
        private void OnSearchKeyChanged(object sender, ItemEventArgs e)
        {
            HandleSearchParametersChanged();
        }

        /// <summary>
        /// Wired in LoadUserInterface; each identifier selection change re-evaluates the button.
        /// </summary>
        private void OnSearchIdentifierChanged(object sender, ItemEventArgs e)
        {
            HandleSearchParametersChanged();
        }

        /// <summary>
        /// This determines whether the search button shoulds be enabled or disabled
        /// </summary>
        private void HandleSearchParametersChanged()
        {
            ChangeEnabledStateEventArgs args;
            // The button is disabled unless there is a key and an identifier is selected.
            if (!string.IsNullOrEmpty(detailView.Items["SearchKey"].Text) &&
                ((ItemComboBox)detailView.Items["SearchIdentifier"]).SelectedIndex > -1)
            {
                // If either the index of the search identifier or the search key don't match the previous states.
                if (!Equals(((ItemComboBox)detailView.Items["SearchIdentifier"]).SelectedIndex, _previousSearchIndex) ||
                    !Equals(detailView.Items["SearchKey"].Text, _previousSearchKeyText))
                {
                    // Example: after a successful search for "42" at index 1, typing "43" or
                    // choosing index 2 reaches here and enables the button.
                    args = new ChangeEnabledStateEventArgs(true);
                }
                else
                {
                    // Same key and index as the last successful search, such as "42" at index 1
                    // again, so the button is disabled.
                    args = new ChangeEnabledStateEventArgs(false);
                }
            }
            else
            {
                args = new ChangeEnabledStateEventArgs(false);
            }
            // Nothing is raised while no handler is attached.
            if (ChangeSearchButtonEnabledState != null)
            {
                ChangeSearchButtonEnabledState(this, args);
            }
        }
        #endregion
    }
}
