using System.Text.RegularExpressions;

namespace Velviza.FRS.Mobile.Controls
{
    using System;
    using System.Windows.Forms;
    using Database;
    using Velviza.Frs.Database.DataCollections;
    using Velviza.Frs.Database.Data;
    using Database.Cache;
    using Base.CollectData;
    using FRS.Base;
    using Base.Navigation;
    using Keyboard;
    using FRS.Logger;

    /// <summary>
    /// A control that is used to select the plot navigation.
    /// </summary>
    public partial class PlotNavigationSelector : UserControl
    {
        #region Private Enumerations

        /// <summary>
        /// The different images that are used on the screen.
        /// </summary>
        private enum ArrowImages
        {
            /// <summary>
            /// Object with a down arrow.
            /// </summary>
            Down = 0,

            /// <summary>
            /// Object with a selected down arrow.
            /// </summary>
            DownSelected = 1,

            /// <summary>
            /// Object with a left arrow.
            /// </summary>
            Left = 2,

            /// <summary>
            /// Object with a selected left arrow.
            /// </summary>
            LeftSelected = 3,

            /// <summary>
            /// Object with a right arrow.
            /// </summary>
            Right = 4,

            /// <summary>
            /// Object with a selected right arrow.
            /// </summary>
            RightSelected = 5,

            /// <summary>
            /// Object with an up arrow.
            /// </summary>
            Up = 6,

            /// <summary>
            /// Object with a selected up arrow.
            /// </summary>
            UpSelected = 7,
        }

        /// <summary>
        /// The two different direction selections.
        /// </summary>
        private enum DirectionEdit
        {
            /// <summary>
            /// Primary direction editing is active.
            /// </summary>
            Primary,

            /// <summary>
            /// Secondary direction editing is active.
            /// </summary>
            Secondary
        }

        /// <summary>
        /// The different images that are used on the screen.
        /// </summary>
        private enum LayoutImages
        {
            /// <summary>
            /// An image with a left pointing line above a down pointing line.
            /// </summary>
            DownLeft = 0,

            /// <summary>
            /// An image with a right pointing line above a down pointing line.
            /// </summary>
            DownRight = 1,

            /// <summary>
            /// An image with a down pointing line above a left pointing line.
            /// </summary>
            LeftDown = 2,

            /// <summary>
            /// An image with an up pointing line above a left pointing line.
            /// </summary>
            LeftUp = 3,

            /// <summary>
            /// An image with a down pointing line above a right pointing line.
            /// </summary>
            RightDown = 4,

            /// <summary>
            /// An image with an up pointing line above a right pointing line.
            /// </summary>
            RightUp = 5,

            /// <summary>
            /// An image with a left pointing line above an up pointing line.
            /// </summary>
            UpLeft = 6,

            /// <summary>
            /// An image with a right pointing line above an up pointing line.
            /// </summary>
            UpRight = 7,
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Holds the active sub map.
        /// </summary>
        private Velviza.Frs.Database.Data.SubMap _activeSubMap = null;

        /// <summary>
        /// The arrow images that will be utilized.
        /// </summary>
        private ImageList _arrows;

        /// <summary>
        /// The plot position calculator for the current map.
        /// </summary>
        private PlotPositionCalculator _calculator;

        /// <summary>
        /// The circular images that will be utilized.
        /// </summary>
        private ImageList _circularImages;

        /// <summary>
        /// Holds the index of the current navigation image.
        /// </summary>
        private int _currentNavImageIndex;

        /// <summary>
        /// The direction that is currently being edited.
        /// </summary>
        private DirectionEdit _editType;

        /// <summary>
        /// Indicates if the map is active.
        /// </summary>
        private bool _isActive;

        /// <summary>
        /// A flag that is used to know if the page is loading data.
        /// </summary>
        private bool _loadingData = false;

        /// <summary>
        /// Holds the current map.
        /// </summary>
        private Velviza.Frs.Database.Data.Map _map = null;

        /// <summary>
        /// Holds the size of the current map.
        /// </summary>
        private MapSize _mapSize;

        /// <summary>
        /// Holds the map type for the currently selected map.
        /// </summary>
        private Map.MapType _mapType;

        /// <summary>
        /// Holds the maximum number of observers for the current selector.
        /// </summary>
        private int _maxObservers;

        /// <summary>
        /// The random images that will be utilized.
        /// </summary>
        private ImageList _randomImages;

        /// <summary>
        /// The selected number of observers.
        /// </summary>
        private int _selectedNumberOfObservers;

        /// <summary>
        /// Keeps track of the selected navigation pattern.
        /// </summary>
        private NavigationPattern _selectedPattern;

        /// <summary>
        /// Keeps track of the selected primary direction.
        /// </summary>
        private Direction _selectedPrimaryDirection;

        /// <summary>
        /// Keeps track of the selected secondary direction.
        /// </summary>
        private Direction _selectedSecondaryDirection;

        /// <summary>
        /// Keeps track of the selected sub map.
        /// </summary>
        private Velviza.Frs.Database.Data.SubMap _selectedSubMap = null;

        /// <summary>
        /// The sequential images that will be utilized.
        /// </summary>
        private ImageList _sequentialImages;

        /// <summary>
        /// The serpentine images that will be utilized.
        /// </summary>
        private ImageList _serpentineImages;

        /// <summary>
        /// Holds the map data controller.
        /// </summary>
        private readonly IMapDataController<Velviza.Frs.Database.Data.SubMap> _dataController;

        /// <summary>
        /// Holds the cleaned copy of the data.
        /// </summary>
        private readonly object[] _cleanData;

        /// <summary>
        /// Event that indicates that the user wants to apply the selected navigation.
        /// </summary>
        public EventHandler<ApplyNavigationEventArgs> ApplyPlotNavigation;

        /// <summary>
        /// Indicates that the event needs to change the enabled state of the apply button.
        /// </summary>
        public EventHandler<ChangeEnabledStateEventArgs> ChangeApplyButtonEnabledState;

        /// <summary>
        /// Holds the panel size when the keyboard is displayed.
        /// </summary>
        private System.Drawing.Size _panelSize;

        /// <summary>
        /// The keyboard that will be used with this panel.
        /// </summary>
        private SoftKeyboard _softKeyboard;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PlotNavigationSelector()
        {
            // The designer builds the detail view items first, so the validation handler below can
            // be hooked here. The Changed and Clicked handlers are hooked in LoadUserInterface,
            // after the template has been loaded.
            this.InitializeComponent();
            var mapDatabase = Velviza.Frs.Database.FrsDatabase.Instance.Map;
            // The sub map list screen opened from SubMapBrowseClick uses this controller to add,
            // delete, update and list sub maps.
            this._dataController = new MapDataController<Velviza.Frs.Database.Data.SubMap>(
                mapDatabase.AddSubMapRecord,
                mapDatabase.DeleteSubMap,
                mapDatabase.UpdateSubMap,
                mapDatabase.GetListOfSubMaps);
            // Slots: 0 pattern, 1 primary direction, 2 secondary direction, 3 sub map, 4 range, 5
            // row, 6 standard plot ID text, 7 observers. CleanData, ResetData and IsDirty all use
            // these same indexes.
            this._cleanData = new object[8];
            // Validation runs when an item loses focus. Apply focuses the detail view to force it
            // before reading values.
            this.detailView.ItemValidating += this.DetailViewItemValidating;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Indicates if the map has been edited.
        /// </summary>
        public bool IsDirty
        {
            // Returns true at the first slot that differs from what CleanData stored. Pattern and
            // directions are boxed enums compared by value, and the sub map is compared with its
            // own Equals.
            get
            {
                //keep the order of these is if statements the same as the order of the properties as they were set.
                if (!Equals(this._cleanData[0], this._selectedPattern))
                {
                    return true;
                }
                if (!Equals(this._cleanData[1], this._selectedPrimaryDirection))
                {
                    return true;
                }
                if (!Equals(this._cleanData[2], this._selectedSecondaryDirection))
                {
                    return true;
                }
                if (!Equals(this._cleanData[3], this._selectedSubMap))
                {
                    return true;
                }
                // Range and Row count only on non-Z_Tape maps and the standard plot ID only on
                // Z_Tape maps, so a value left in the hidden items never makes the page dirty.
                if (!this._mapType.Equals(Map.MapType.Z_Tape))
                {
                    // The stored value is a boxed decimal, and decimal equality is by value, so 5
                    // and 5.0 compare equal.
                    if (!Equals(this._cleanData[4], ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Range"]).NumericValue))
                    {
                        return true;
                    }
                    if (!Equals(this._cleanData[5], ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Row"]).NumericValue))
                    {
                        return true;
                    }
                }
                if (this._mapType.Equals(Map.MapType.Z_Tape))
                {
                    if (!Equals(this._cleanData[6], this.detailView.Items["StandardPlotId"].Text))
                    {
                        return true;
                    }
                }
                if (!Equals(this._cleanData[7], ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Observers"]).NumericValue))
                {
                    return true;
                }


                return false;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Handles validating of the items on the detail view.
        /// </summary>
        /// <param name="sender">The calling object.</param>
        /// <param name="e">The arguments associated with the event.</param>
        private void DetailViewItemValidating(object sender, Resco.Controls.DetailView.ValidatingEventArgs e)
        {
            // The pattern needs one or more digits, so empty text, a sign, spaces or separators
            // cancel the edit and the item keeps its previous text.
            if (e.item == this.detailView.Items["StandardPlotId"])
            {
                //the entered value has to be a whole number
                Regex regex = new Regex(@"^\d+$");
                Match match = regex.Match(e.NewText);
                if (!match.Success)
                {
                    e.Cancel = true;
                }
            }


            // The observer maximum depends on the pattern and the secondary direction, so it is
            // worked out again before the check.
            if (e.item == this.detailView.Items["Observers"])
            {
                //if the observers is set to a higher value then check to make sure it is allowed
                this.SetMaxObservers();
                if (this.IsObserversOverMax())
                {

                    // The resource string must hold a {0} placeholder for the maximum.
                    String message = String.Format(FrsMobile.GetResourceString("ObserversLargerThanMax"), this._maxObservers);
                    MessageBox.Show(message, FrsMobile.GetResourceString("FRSMobile"));
                    ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Observers"]).NumericValue = this._maxObservers;
                    // We also need to set the Maximum property because the control has a bug.  Removing it causes the value to not change.
                    ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Observers"]).Maximum = this._maxObservers;
                }
            }

        }

        /// <summary>
        /// Sets the label values for the user interface.
        /// </summary>
        public void SetLabels()
        {
            //note that this method needs to be public so that it can be called from a form that contains the control.
            this.lblNavigationPanel.Text = FrsMobile.GetResourceString("SelectNavigationTypeLabel") + ":";
            this.lblNavigationType.Text = FrsMobile.GetResourceString("NavigationTypeLabel") + ":";
            this.lblPrimaryDirection.Text = FrsMobile.GetResourceString("PrimaryDirectionLabel") + ":";
            this.lblSecondaryDirection.Text = FrsMobile.GetResourceString("SecondaryDirectionLabel") + ":";
            this.detailView.Items["StandardPlotId"].Label = FrsMobile.GetResourceString("StandardPlotIdLabel") + ":";
            this.detailView.Items["Range"].Label = FrsMobile.GetResourceString("RangeLabel") + ":";
            this.detailView.Items["Row"].Label = FrsMobile.GetResourceString("RowLabel") + ":";
            this.detailView.Items["Observers"].Label = FrsMobile.GetResourceString("ObserversLabel") + ":";
            this.detailView.Items["SubMap"].Label = FrsMobile.GetResourceString("SubMapLabel") + ":";
        }

        /// <summary>
        /// Applies the navigation.
        /// </summary>
        public void Apply()
        {
            //the cursor is reset in a finally block in case applying the data fails
            if (this.ApplyPlotNavigation != null)
            {
                //this makes sure that all the items pass their validation before we continue
                this.detailView.Focus();
                // The finally block resets the cursor even when the start plot is rejected or the
                // handler throws.
                try
                {
                    // The keyboard is hidden and its panel removed before the values are read and
                    // the event is raised.
                    if (this._softKeyboard != null)
                    {
                        this._softKeyboard.HideKeyboard();
                        this.UnsubscribeKeyboard();
                    }

                    // The cast drops any fraction, so 3.7 becomes 3. Range and row are display
                    // positions, and the calculator turns them into a physical position below.
                    int range = (int)((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Range"]).NumericValue;
                    int row = (int)((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Row"]).NumericValue;
                    int observers = (int)((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Observers"]).NumericValue;
                    // Stays 0 when the text is empty or cannot be parsed, and on every map type
                    // other than Z_Tape.
                    int standardPlotId = 0;
                    if (this._mapType.Equals(Map.MapType.Z_Tape))
                    {
                        if (!string.IsNullOrEmpty(this.detailView.Items["StandardPlotId"].Text))
                        {
                            try
                            {
                                standardPlotId = int.Parse(this.detailView.Items["StandardPlotId"].Text);
                            }
                            catch(FormatException)
                            {
                                //do nothing
                            }
                            catch(OverflowException)
                            {
                                //do nothing
                            }
                        }
                    }
                    // convert plot based on map
                    var physicalPlotPosition = this._mapType.Equals(Map.MapType.Z_Tape)
                               ? this._calculator.GetPlotPhysicalPosition(standardPlotId) : this._calculator.GetPlotPhysicalPosition(new PlotPosition(range, row));

                    // The bounds check runs only while the sub map that was active at load is
                    // still selected. A newly chosen sub map or a cleared one skips it.
                    if (this._activeSubMap != null)
                    {
                        if (this._activeSubMap == this._selectedSubMap)
                        {
                            if (CommonCollectionData.Instance.PlotOutOfSubMap(physicalPlotPosition))
                            {
                                FrsMobile.DisplayMessageFromResource("StartingPlotOutOfSubMapBounds");
                                // Returning here leaves ApplyPlotNavigation unraised, so the host
                                // keeps its current navigation.
                                return;
                            }
                        }
                    }
                    var args = new ApplyNavigationEventArgs
                    {
                        NavigationPattern = this._selectedPattern,
                        PrimaryDirection = this._selectedPrimaryDirection,
                        SecondaryDirection = this._selectedSecondaryDirection,
                        SubMap = this._selectedSubMap,
                        PhysicalPlotPosition = physicalPlotPosition,
                        NumberOfObservers = observers,
                        StandardPlotId = standardPlotId,

                    };
                    // The wait cursor is set just before the handler so it covers whatever work
                    // the host does while applying.
                    Cursor.Current = Cursors.WaitCursor;
                    this.ApplyPlotNavigation(this, args);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Sets up the navigation selector based on the map.
        /// </summary>
        /// <param name="map">The map to set up the selector for.</param>
        /// <param name="plotPositionCalculator">The plot position calculator.</param>
        /// <param name="collectionOrder">The collection order to use.</param>
        public void SetupSelectorForCurrentMap(Velviza.Frs.Database.Data.Map map, PlotPositionCalculator plotPositionCalculator, Navigator.Order collectionOrder)
        {
            // Call this before LoadNavigationData, which reads the map type, map size and
            // calculator stored here.
            this._map = map;
            this._mapType = map.Type;
            this._mapSize = map.MapSize;
            this._calculator = plotPositionCalculator;
            // Relies on _mapType being set above.
            this.SetUpUserInterfaceForMapType();
            ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Range"]).Increment = map.RangeIncrement;
            ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Row"]).Increment = map.RowIncrement;
            //hide circular selection if the order is not circular
            this.btnCircular.Visible = collectionOrder == Navigator.Order.Circular;
        }

        /// <summary>
        /// Loads the plot navigation data.
        /// </summary>
        /// <param name="currentSelectedPlot">The current selected plot.</param>
        /// <param name="currentNavigationPlot">The current navigation plot.</param>
        /// <param name="navigationData">The navigation data to load.</param>
        /// <param name="subMap">The sub map to load.</param>
        public void LoadNavigationData(PlotPosition currentSelectedPlot, PlotPosition currentNavigationPlot, NavigationData navigationData, Velviza.Frs.Database.Data.SubMap subMap)
        {
            // Needs SetupSelectorForCurrentMap and LoadUserInterface to have run first, because
            // the calculator, map size and image lists come from them.
            this._selectedPattern = navigationData.Type;
            this._selectedPrimaryDirection = navigationData.CurrentPrimaryDirection;
            this._selectedSecondaryDirection = navigationData.CurrentSecondaryDirection;
            this._selectedNumberOfObservers = navigationData.NumberOfObservors;
            this._isActive = navigationData.IsActive;
            //keep a separate copy so that we can set them independently
            this._activeSubMap = this._selectedSubMap = subMap;
            // From here on _activeSubMap keeps the sub map that was loaded, for the bounds check
            // in Apply. _selectedSubMap follows Browse and Clear.
            this.detailView.Items["SubMap"].Text = this._selectedSubMap == null ? FrsMobile.GetResourceString("NoneLabel") : this._selectedSubMap.Name;
            // While this is true, DetailViewItemChanged does not report changes, so filling the
            // items does not toggle the apply button.
            this._loadingData = true;

            // Limits are set before the values so the values fall inside the new minimum and
            // maximum.
            this.SetDetailViewMinMaxValues();
            if (this._mapType.Equals(Map.MapType.Z_Tape))
            {
                this.detailView.Items["StandardPlotId"].Text =
                    this._calculator.GetStandardPlotId(currentNavigationPlot).ToString();
            } else
            {
                ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Range"]).NumericValue = currentNavigationPlot.Range;
                ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Row"]).NumericValue = currentNavigationPlot.Row;
            }

            ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Observers"]).NumericValue = this._selectedNumberOfObservers;
            // The clean copy is taken before the selected plot is applied. A selected plot that
            // differs from the navigation plot therefore shows as dirty and enables the apply
            // button.
            this.CleanData();

            //we only need to set it if it is different than the navigation position
            if (currentSelectedPlot != null && currentSelectedPlot != currentNavigationPlot)
            {
                if (this._mapType.Equals(Map.MapType.Z_Tape))
                {
                    this.detailView.Items["StandardPlotId"].Text = this._calculator.GetStandardPlotId(currentSelectedPlot).ToString();
                }
                else
                {
                    //when a sub map is selected, widen the row and range limits to the whole map
                    if (this._selectedSubMap != null)
                    {
                        // With a sub map the limits above cover only the sub map. Widening them
                        // lets a selected plot outside it be shown, and Apply then rejects it if
                        // that sub map is still selected.
                        PlotPosition startingMapPosition = this._calculator.GetPlotDisplayPosition(new PlotPosition(1, 1));
                        PlotPosition endingMapPosition = this._calculator.GetPlotDisplayPosition(new PlotPosition(this._mapSize.RangesDeep, this._mapSize.RowsWide));
                        ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Row"]).Minimum = startingMapPosition.Row;
                        ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Range"]).Minimum = startingMapPosition.Range;
                        ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Row"]).Maximum = endingMapPosition.Row;
                        ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Range"]).Maximum = endingMapPosition.Range;
                    }
                    //set the plot to what it should really be after finding the lowest, highest row and range
                    try
                    {
                        ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Range"]).NumericValue = currentSelectedPlot.Range;
                        ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Row"]).NumericValue = currentSelectedPlot.Row;
                    }
                    catch (ArgumentOutOfRangeException argEx)
                    {
                        // A value outside Minimum/Maximum is rejected by the item. The range and
                        // row keep the navigation plot, and the user is told.
                        ErrorLogger.WriteErrorToLog("ArgumentOutOfRangeException", argEx.Message, argEx.StackTrace);
                        FrsMobile.DisplayMessageFromResource("SelectPlotOutOfRangeOfMap");
                    }
                }
            }

            //handle changing of the data
            this._loadingData = false;
            // Loading is switched off before HandleDataChanged so the apply button state is
            // reported once for the finished data.
            this.HideNavigationTypePanel();
            this.HideDirectionPanel();
            // The layout index must be worked out before the pattern image, which reads it.
            this.UpdateNavigationTypeImageIndex();
            this.UpdateNavigationTypeImage();
            this.UpdateNavigationDirectionImages();
            this.HandleDataChanged();
            this.detailView.Focus();
        }

        /// <summary>
        /// Updates the current navigation type index.
        /// </summary>
        private void UpdateNavigationTypeImageIndex()
        {
            // Maps the primary and secondary direction to a LayoutImages index, for example Down
            // then Right gives DownRight, 1. Any secondary that is not Left (or not Up for
            // horizontal primaries) takes the other image. Each pattern image list needs eight
            // images in LayoutImages order.
            if (this._selectedPrimaryDirection == Direction.Up)
            {
                this._currentNavImageIndex = this._selectedSecondaryDirection == Direction.Left
                                                 ? (int)LayoutImages.UpLeft
                                                 : (int)LayoutImages.UpRight;
            }
            else if (this._selectedPrimaryDirection == Direction.Down)
            {
                this._currentNavImageIndex = this._selectedSecondaryDirection == Direction.Left
                                                 ? (int)LayoutImages.DownLeft
                                                 : (int)LayoutImages.DownRight;
            }
            else if (this._selectedPrimaryDirection == Direction.Right)
            {
                this._currentNavImageIndex = this._selectedSecondaryDirection == Direction.Up
                                                 ? (int)LayoutImages.RightUp
                                                 : (int)LayoutImages.RightDown;
            }
            else
            {
                this._currentNavImageIndex = this._selectedSecondaryDirection == Direction.Up
                                                 ? (int)LayoutImages.LeftUp
                                                 : (int)LayoutImages.LeftDown;
            }
        }

        /// <summary>
        /// Updates the navigation type image.
        /// </summary>
        private void UpdateNavigationTypeImage()
        {
            // Random has a single image for every direction, so index 0 is used. A pattern not
            // listed here leaves the current image in place.
            switch (this._selectedPattern)
            {
                case NavigationPattern.Serpentine:
                    this.btnNavigationType.ImageDefault = this._serpentineImages.Images[this._currentNavImageIndex];
                    break;
                case NavigationPattern.Sequential:
                    this.btnNavigationType.ImageDefault = this._sequentialImages.Images[this._currentNavImageIndex];
                    break;
                case NavigationPattern.Circular:
                    this.btnNavigationType.ImageDefault = this._circularImages.Images[this._currentNavImageIndex];
                    break;
                case NavigationPattern.Random:
                    this.btnNavigationType.ImageDefault = this._randomImages.Images[0];
                    break;
            }
            this.btnNavigationType.TextDefault = this._selectedPattern.ToString();
        }

        /// <summary>
        /// Updates the navigation direction.
        /// </summary>
        private void UpdateNavigationDirectionImages()
        {
            // Both buttons always show the selected variant of their arrow, and the text of its chooser button.
            // The arrow image lists hold eight images in ArrowImages order.
            switch (this._selectedPrimaryDirection)
            {
                case Direction.Down:
                    this.btnPrimaryDirection.ImageDefault =
                        this._arrows.Images[(int)ArrowImages.DownSelected];
                    this.btnPrimaryDirection.TextDefault = this.btnDown.TextDefault;
                    break;
                case Direction.Left:
                    this.btnPrimaryDirection.ImageDefault =
                        this._arrows.Images[(int)ArrowImages.LeftSelected];
                    this.btnPrimaryDirection.TextDefault = this.btnLeft.TextDefault;
                    break;
                case Direction.Right:
                    this.btnPrimaryDirection.ImageDefault =
                        this._arrows.Images[(int)ArrowImages.RightSelected];
                    this.btnPrimaryDirection.TextDefault = this.btnRight.TextDefault;
                    break;
                case Direction.Up:
                    this.btnPrimaryDirection.ImageDefault =
                        this._arrows.Images[(int)ArrowImages.UpSelected];
                    this.btnPrimaryDirection.TextDefault = this.btnUp.TextDefault;
                    break;
            }

            switch (this._selectedSecondaryDirection)
            {
                case Direction.Down:
                    this.btnSecondaryDirection.ImageDefault =
                        this._arrows.Images[(int)ArrowImages.DownSelected];
                    this.btnSecondaryDirection.TextDefault = this.btnDown.TextDefault;
                    break;
                case Direction.Left:
                    this.btnSecondaryDirection.ImageDefault =
                        this._arrows.Images[(int)ArrowImages.LeftSelected];
                    this.btnSecondaryDirection.TextDefault = this.btnLeft.TextDefault;
                    break;
                case Direction.Right:
                    this.btnSecondaryDirection.ImageDefault =
                        this._arrows.Images[(int)ArrowImages.RightSelected];
                    this.btnSecondaryDirection.TextDefault = this.btnRight.TextDefault;
                    break;
                case Direction.Up:
                    this.btnSecondaryDirection.ImageDefault =
                        this._arrows.Images[(int)ArrowImages.UpSelected];
                    this.btnSecondaryDirection.TextDefault = this.btnUp.TextDefault;
                    break;
            }
        }

        /// <summary>
        /// Sets up the detail view items based on the selected map.
        /// </summary>
        private void SetDetailViewMinMaxValues()
        {
            //determine the minimum and maximum plot row and range for the detail view
            PlotPosition minimumPlotPosition = null;
            PlotPosition maximumPlotPosition = null;

            // On Z_Tape maps both positions stay null, so the range and row limits are left as
            // they are. Only the observer maximum is updated.
            if (this._selectedSubMap != null)
            {
                if (this._mapType.Equals(Map.MapType.Z_Tape) == false)
                {
                    minimumPlotPosition = this._calculator.GetPlotDisplayPosition(this._selectedSubMap.StartPlotPosition);
                    maximumPlotPosition = this._calculator.GetPlotDisplayPosition(this._selectedSubMap.EndPlotPosition);
                }
            }
            else
            {
                if (this._mapType.Equals(Map.MapType.Z_Tape) == false)
                {
                    minimumPlotPosition = this._calculator.GetPlotDisplayPosition(new PlotPosition(1, 1));
                    maximumPlotPosition = this._calculator.GetPlotDisplayPosition(new PlotPosition(this._mapSize.RangesDeep, this._mapSize.RowsWide));
                }
            }

            // Two passes avoid an inverted pair. With current limits 1 to 5 and a sub map of 8 to
            // 12, setting Minimum to 8 straight away would exceed Maximum 5. Widening to the whole
            // map first, then narrowing, keeps Minimum at or below Maximum at every step.
            if (minimumPlotPosition != null && maximumPlotPosition != null)
            {
                //note that we will always present the users with the original minimum and maximum 
                PlotPosition originalMinimum = this._calculator.GetPlotDisplayPosition(new PlotPosition(1, 1));
                PlotPosition originalMaximum = this._calculator.GetPlotDisplayPosition(new PlotPosition(this._mapSize.RangesDeep, this._mapSize.RowsWide));
                Resco.Controls.DetailView.ItemNumeric itemRow = this.detailView.Items["Row"] as Resco.Controls.DetailView.ItemNumeric;
                Resco.Controls.DetailView.ItemNumeric itemRange = this.detailView.Items["Range"] as Resco.Controls.DetailView.ItemNumeric;
                if (itemRow != null)
                {
                    if (itemRange != null)
                    {
                        // We set the Maximum first because we don't know which value is smaller, minimum or maximum and we
                        // need to set the absolute range first.
                        itemRow.Maximum = originalMaximum.Row;
                        itemRange.Maximum = originalMaximum.Range;
                        itemRow.Minimum = originalMinimum.Row;
                        itemRange.Minimum = originalMinimum.Range;
                        // Now we set the range allowed value
                        itemRow.Maximum = maximumPlotPosition.Row;
                        itemRange.Maximum = maximumPlotPosition.Range;
                        itemRow.Minimum = minimumPlotPosition.Row;
                        itemRange.Minimum = minimumPlotPosition.Range;
                    }
                }
            }
            //we need to change the maximum for the observers based on the direction
            this.SetMaxObservers();
        }

        /// <summary>
        /// Handles the clear sub map event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The items event arguments.</param>
        private void ClearSubMapClick(object sender, Resco.Controls.DetailView.ItemEventArgs e)
        {
            // Clearing widens the limits back to the whole map. The range, row and standard plot
            // ID keep their values.
            this._selectedSubMap = null;
            this.detailView.Items["SubMap"].Text = FrsMobile.GetResourceString("NoneLabel");
            //we need to change the plot to what it would be at the submap
            this.SetDetailViewMinMaxValues();

            this.HandleDataChanged();
        }

        /// <summary>
        /// Handles the browsing of the sub map.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The items event arguments.</param>
        private void SubMapBrowseClick(object sender, Resco.Controls.DetailView.ItemEventArgs e)
        {
            // The wait cursor covers refreshing the list and building the screen, and is reset
            // before the modal dialog opens.
            Cursor.Current = Cursors.WaitCursor;
            var commonCollectionData = CommonCollectionData.Instance;
            var subMaps = commonCollectionData.CurrentSelectedMap.SubMaps;
            // Reloads the sub maps so the list shows records added or removed since the last
            // browse.
            subMaps.RefreshData(this._dataController);
            if (this._selectedSubMap != null)
            {
                subMaps.CurrentSelectedItemIndex = subMaps.IndexOf(this._selectedSubMap);
            }
            var screen = new Velviza.FRS.Mobile.Forms.SubMapListScreen(subMaps, this._dataController, CommonCollectionData.Instance, this._map);
            Cursor.Current = Cursors.Default;
            DialogResult result = screen.ShowDialog();
            // On cancel the selection, limits and values stay unchanged. OK with no sub map shows
            // None and widens the limits to the whole map.
            if (result == DialogResult.OK)
            {
                this._selectedSubMap = screen.SelectedSubMap;
                this.detailView.Items["SubMap"].Text = this._selectedSubMap == null ? FrsMobile.GetResourceString("NoneLabel") : this._selectedSubMap.Name;
                // fix the maximum range
                this.SetDetailViewMinMaxValues();
                // now fix the plot to change on screen
                if (this._mapType.Equals(Map.MapType.Z_Tape))
                {
                    if (this._selectedSubMap != null)
                    {
                        // Defaults to the sub map's start plot. A stored navigation record moves
                        // it to the plot last reached in that sub map, as long as that plot can
                        // still be read.
                        PlotPosition startingPlotPosition = this._selectedSubMap.StartPlotPosition;
                        int navigationPlotId = this._selectedSubMap.CurrentNavigationId;
                        if (navigationPlotId > 0)
                        {
                            NavigationData data = commonCollectionData.Database.Map.ReadNavigationDataRecord(navigationPlotId);
                            var plot = commonCollectionData.Database.Map.ReadPlotRecord(data.CurrentPlotId);
                            if (plot != null)
                            {
                                startingPlotPosition = plot.PlotPosition;
                            }
                        }
                        this.detailView.Items["StandardPlotId"].Text =
                            this._calculator.GetStandardPlotId(startingPlotPosition).ToString();
                    }
                }
                else
                {
                    // The start position is physical and is copied before it is converted to the
                    // display position shown in the range and row items. Choosing no sub map
                    // leaves the values as they are.
                    if (this._selectedSubMap != null)
                    {
                        // convert to physical position first
                        var physicalMinimum = new PlotPosition(this._selectedSubMap.StartPlotPosition.Range,
                                                               this._selectedSubMap.StartPlotPosition.Row);
                        PlotPosition minimumPlotPosition = this._calculator.GetPlotDisplayPosition(physicalMinimum);
                        ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Range"]).NumericValue = minimumPlotPosition.Range;
                        ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Row"]).NumericValue = minimumPlotPosition.Row;
                    }
                }
                this.HandleDataChanged();
            }
        }

        /// <summary>
        /// Handles the navigation type button click event.
        /// </summary>
        private void btnNavigationType_Click(object sender, EventArgs e)
        {
            // Changes take effect through the pattern button click handlers, which also hide the
            // panel again.
            this.ShowNavigationTypePanel();
        }

        /// <summary>
        /// Shows the navigation type panel.
        /// </summary>
        private void ShowNavigationTypePanel()
        {
            //highlight the appropriate image for each of the buttons
            this.btnSerpentine.ImageDefault = this._serpentineImages.Images[this._currentNavImageIndex];
            this.btnSequential.ImageDefault = this._sequentialImages.Images[this._currentNavImageIndex];
            this.btnCircular.ImageDefault = this._circularImages.Images[this._currentNavImageIndex];
            this.btnRandom.ImageDefault = this._randomImages.Images[0];
            // Each pattern button previews its pattern with the current direction pair. The
            // overlay panels sit at the control's origin, and bringing one to front covers the
            // detail view and buttons.
            this.pnlNavigationType.BringToFront();
        }

        /// <summary>
        /// Hides the navigation type panel.
        /// </summary>
        private void HideNavigationTypePanel()
        {
            // Sending the panel to the back puts it beneath the detail view and button panel,
            // which hides it without changing Visible.
            this.pnlNavigationType.SendToBack();
        }

        /// <summary>
        /// Handles selection of the primary navigation direction.
        /// </summary>
        private void btnPrimaryDirection_Click(object sender, EventArgs e)
        {
            this._editType = DirectionEdit.Primary;
            this.ShowDirectionPanel();
        }

        /// <summary>
        /// Handles selection of the secondary navigation direction.
        /// </summary>
        private void btnSecondaryDirection_Click(object sender, EventArgs e)
        {
            this._editType = DirectionEdit.Secondary;
            this.ShowDirectionPanel();
        }

        /// <summary>
        /// Shows the direction panel.
        /// </summary>
        private void ShowDirectionPanel()
        {
            // The secondary direction must run across the primary one. After a vertical primary
            // only Left and Right are offered, and after a horizontal one only Up and Down.
            if (this._editType == DirectionEdit.Primary)
            {
                //show all arrows
                this.btnUp.Visible = true;
                this.btnDown.Visible = true;
                this.btnLeft.Visible = true;
                this.btnRight.Visible = true;
                this.lblDirectionPanel.Text = FrsMobile.GetResourceString("SelectPrimaryDirectionLabel") + ":";
            }
            else
            {
                //show appropriate arrows depending on primary direction
                if (this._selectedPrimaryDirection == Direction.Up ||
                    this._selectedPrimaryDirection == Direction.Down)
                {
                    this.btnUp.Visible = false;
                    this.btnDown.Visible = false;
                    this.btnLeft.Visible = true;
                    this.btnRight.Visible = true;
                }
                else
                {
                    this.btnUp.Visible = true;
                    this.btnDown.Visible = true;
                    this.btnLeft.Visible = false;
                    this.btnRight.Visible = false;
                }
                this.lblDirectionPanel.Text = FrsMobile.GetResourceString("SelectSecondaryDirectionLabel") + ":";
            }
            this.pnlDirection.BringToFront();
        }

        /// <summary>
        /// Hides the direction panel.
        /// </summary>
        private void HideDirectionPanel()
        {
            this.pnlDirection.SendToBack();
        }

        /// <summary>
        /// Sets up the user interface by map type.
        /// </summary>
        private void SetUpUserInterfaceForMapType()
        {
            // Only Z and Horizontal maps are entered by range and row. Every other type, Z_Tape
            // included, is entered by standard plot ID.
            if (this._mapType == Map.MapType.Z || this._mapType == Map.MapType.Horizontal)
            {
                this.detailView.Items["StandardPlotId"].Visible = false;
                this.detailView.Items["Range"].Visible = true;
                this.detailView.Items["Row"].Visible = true;
            }
            else
            {
                this.detailView.Items["StandardPlotId"].Visible = true;
                this.detailView.Items["Range"].Visible = false;
                this.detailView.Items["Row"].Visible = false;
            }
        }

        /// <summary>
        /// Loads the user interface.
        /// </summary>
        /// <param name="templateOrientation">The orientation that this user interface should be created for.</param>
        public void LoadUserInterface(RescoTemplateOrientation templateOrientation)
        {
            // The template decides which items exist. Every later lookup by name expects
            // StandardPlotId, Range, Row, Observers, SubMap and Clear to be present.
            RescoTemplateFetcher.LoadTemplate(this.detailView, FrsMobile.TemplatesDirectory, RescoTemplate.PlotNavigationDetailView, templateOrientation);
            this.detailView.Items["SubMap"].Clicked += this.SubMapBrowseClick;
            this.detailView.Items["Clear"].Clicked += this.ClearSubMapClick;
            //attach the detail view's itemchanged events
            this.detailView.Items["StandardPlotId"].Changed += this.DetailViewItemChanged;
            // These handlers are added on every call, so the method is meant to run once per
            // control.
            this.detailView.Items["Range"].Changed += this.DetailViewItemChanged;
            this.detailView.Items["Row"].Changed += this.DetailViewItemChanged;
            this.detailView.Items["Observers"].Changed += this.DetailViewItemChanged;
            this.detailView.Items["SubMap"].Changed += this.DetailViewItemChanged;

            //depending on the orientation we want to check if it is VGA mode and either reset the sizing or proceed with the default
            int width;
            int height;
            // In VGA mode the detail view's edges are halved when placing the button panel. For
            // example, in portrait with detailView.Bottom at 250 the panel starts at 125.
            bool vgaMode = FrsMobile.IsInVgaMode(this.CurrentAutoScaleDimensions);
            if (templateOrientation == RescoTemplateOrientation.Landscape)
            {
                width = 320;
                height = 185;

                //vertical layout of buttons side by side
                this.pnlButtons.Top = 0;
                // Landscape puts the buttons to the right of the detail view in a 320 by 185 area.
                // With the detail view 160 wide and not in VGA mode, the panel starts at 160 and
                // is 160 wide.
                this.pnlButtons.Left = vgaMode ? this.detailView.Right / 2 : this.detailView.Right;
                this.pnlButtons.Height = height;
                this.pnlButtons.Width = vgaMode ? width - (this.detailView.Width / 2) : width - this.detailView.Width;
                this.lblNavigationType.Location = new System.Drawing.Point(4, 2);
                this.lblNavigationType.Size = new System.Drawing.Size(146, 20);
                this.lblPrimaryDirection.Location = new System.Drawing.Point(4, 70);
                this.lblPrimaryDirection.Size = new System.Drawing.Size(146, 20);
                this.lblSecondaryDirection.Location = new System.Drawing.Point(4, 127);
                this.lblSecondaryDirection.Size = new System.Drawing.Size(146, 20);
                this.btnNavigationType.Location = new System.Drawing.Point(53, 20);
                this.btnPrimaryDirection.Location = new System.Drawing.Point(59, 88);
                this.btnSecondaryDirection.Location = new System.Drawing.Point(59, 145);
            }
            else
            {
                // Portrait stacks the buttons under the detail view in a 240 by 265 area, matching
                // the designer's control size.
                width = 240;
                height = 265;
                //horizontal layout of buttons
                this.pnlButtons.Top = vgaMode ? this.detailView.Bottom / 2 : this.detailView.Bottom;
                this.pnlButtons.Left = 0;
                this.pnlButtons.Height = vgaMode ? height - (this.detailView.Height / 2) : height - this.detailView.Height;
                this.pnlButtons.Width = width;
                this.lblNavigationType.Location = new System.Drawing.Point(47, 2);
                this.lblNavigationType.Size = new System.Drawing.Size(146, 20);
                this.lblPrimaryDirection.Location = new System.Drawing.Point(8, 70);
                this.lblPrimaryDirection.Size = new System.Drawing.Size(98, 30);
                this.lblSecondaryDirection.Location = new System.Drawing.Point(117, 70);
                this.lblSecondaryDirection.Size = new System.Drawing.Size(115, 30);
                this.btnNavigationType.Location = new System.Drawing.Point(96, 20);
                this.btnPrimaryDirection.Location = new System.Drawing.Point(39, 102);
                this.btnSecondaryDirection.Location = new System.Drawing.Point(156, 102);
            }
            //set the width and height for the panels that use the entire space
            this.pnlNavigationType.Width = width;
            // The overlay panels take the whole control area so that, when brought to front, they
            // hide everything beneath.
            this.pnlNavigationType.Height = height;
            this.pnlDirection.Width = width;
            this.pnlDirection.Height = height;
            //get the proper set of images
            if (FrsMobile.IsInVgaMode(this.CurrentAutoScaleDimensions))
            {
                // The image lists chosen here are read by every image update, so this must run
                // before LoadNavigationData.
                this._serpentineImages = this.serpentine96x96;
                this._sequentialImages = this.sequential96x96;
                this._circularImages = this.circular96x96;
                this._randomImages = this.random96x96;
                this._arrows = this.arrows68x68;
            }
            else
            {
                this._serpentineImages = this.serpentine48x48;
                this._sequentialImages = this.sequential48x48;
                this._circularImages = this.circular48x48;
                this._randomImages = this.random48x48;
                this._arrows = this.arrows34x34;
            }
            // Replaces the designer's fixed English texts with resource strings.
            this.SetLabels();
        }

        /// <summary>
        /// Handles when an item on the detail view gets changed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The change event data.</param>
        private void DetailViewItemChanged(object sender, Resco.Controls.DetailView.ItemEventArgs e)
        {
            // Changes made while LoadNavigationData fills the items are ignored.
            if (this._loadingData == false)
            {
                this.HandleDataChanged();
            }
        }

        /// <summary>
        /// Handles key down events by moving between the items on tab and return.
        /// </summary>
        /// <param name="e">The key event arguments.</param>
        public void HandleKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Return)
            {
                // Numeric items keep Tab and Return for themselves. On other items the key is
                // turned into a simulated arrow key to move between items.
                if (!this.detailView.SelectedItem.GetType().Name.Equals("ItemNumeric"))
                {
                    e.Handled = true;
                    // Only Shift on its own moves back. Any other modifier moves forward.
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
        }

        /// <summary>
        /// Sets the maximum observers value.
        /// </summary>
        private void SetMaxObservers()
        {
            //set the maximum number of observers by selected navigation
            if (this._selectedPattern == NavigationPattern.Random)
            {
                // Random navigation allows a single observer.
                this._maxObservers = 1;
            }
            else
            {
                // Otherwise one observer per line across the secondary direction. For example,
                // with 12 ranges deep and 8 rows wide, a Left or Right secondary gives 8 and Up or
                // Down gives 12.
                this._maxObservers = this._selectedSecondaryDirection == Direction.Right ||
                                             this._selectedSecondaryDirection == Direction.Left
                                                 ? this._mapSize.RowsWide
                                                 : this._mapSize.RangesDeep;
            }
            ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Observers"]).Maximum = this._maxObservers;
            // A value above the new maximum is pulled down to it, for example after switching to
            // Random.
            if (((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Observers"]).NumericValue > this._maxObservers)
            {
                ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Observers"]).NumericValue = this._maxObservers;
            }
        }

        /// <summary>
        /// Determines if the observers value is over the max.
        /// </summary>
        /// <returns>true if the value is higher than allowed.</returns>
        private bool IsObserversOverMax()
        {
            // The maximum is refreshed first so the comparison uses the current pattern and
            // direction.
            this.SetMaxObservers();
            return ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Observers"]).NumericValue > this._maxObservers;
        }

        /// <summary>
        /// Handles the situation where the data value has changed.
        /// </summary>
        private void HandleDataChanged()
        {
            if (this.ChangeApplyButtonEnabledState != null)
            {
                ChangeEnabledStateEventArgs args;
                // The apply button is enabled on any edit, and also without edits when the loaded
                // navigation is not active, so it can be started as it is.
                if (this.IsDirty || !this._isActive)
                {
                    args = new ChangeEnabledStateEventArgs(true);
                } else
                {
                    args = new ChangeEnabledStateEventArgs(false);
                }
                this.ChangeApplyButtonEnabledState(this, args);
            }
        }

        /// <summary>
        /// Cleans the data.
        /// </summary>
        public void CleanData()
        {
            //this is kept as an object array, but we use specific elements
            this._cleanData[0] = this._selectedPattern;
            this._cleanData[1] = this._selectedPrimaryDirection;
            this._cleanData[2] = this._selectedSecondaryDirection;
            this._cleanData[3] = this._selectedSubMap;
            this._cleanData[4] = ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Range"]).NumericValue;
            this._cleanData[5] = ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Row"]).NumericValue;
            // Stored for every map type, while IsDirty compares it only on Z_Tape maps.
            this._cleanData[6] = this.detailView.Items["StandardPlotId"].Text;
            this._cleanData[7] = ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Observers"]).NumericValue;

        }

        /// <summary>
        /// Resets the data to what it was originally.
        /// </summary>
        public void ResetData()
        {
            // A null slot is skipped and that field keeps its current value. Only the fields and
            // item values are restored here.
            if (this._cleanData[0] != null)
            {
                this._selectedPattern = (NavigationPattern)this._cleanData[0];
            }
            if (this._cleanData[1] != null)
            {
                this._selectedPrimaryDirection = (Direction)this._cleanData[1];
            }
            if (this._cleanData[2] != null)
            {
                this._selectedSecondaryDirection = (Direction)this._cleanData[2];
            }
            if (this._cleanData[3] != null)
            {
                this._selectedSubMap = (Velviza.Frs.Database.Data.SubMap)this._cleanData[3];
            }
            if (this._cleanData[4] != null)
            {
                ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Range"]).NumericValue = (decimal)this._cleanData[4];
            }
            if (this._cleanData[5] != null)
            {
                ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Row"]).NumericValue = (decimal)this._cleanData[5];
            }
            if (this._cleanData[6] != null)
            {
                this.detailView.Items["StandardPlotId"].Text = this._cleanData[6].ToString();
            }
            if (this._cleanData[7] != null)
            {
                ((Resco.Controls.DetailView.ItemNumeric)this.detailView.Items["Observers"]).NumericValue = (decimal)this._cleanData[7];
            }
        }

        /// <summary>
        /// Handles when the user clicks on the serpentine navigation.
        /// </summary>
        private void btnSerpentine_Click(object sender, EventArgs e)
        {
            this._selectedPattern = NavigationPattern.Serpentine;
            this.CompletePatternSelectionChange();
        }

        /// <summary>
        /// Handles when the user clicks on the sequential navigation.
        /// </summary>
        private void btnSequential_Click(object sender, EventArgs e)
        {
            this._selectedPattern = NavigationPattern.Sequential;
            this.CompletePatternSelectionChange();
        }

        /// <summary>
        /// Handles when the user clicks on the circular navigation.
        /// </summary>
        private void btnCircular_Click(object sender, EventArgs e)
        {
            this._selectedPattern = NavigationPattern.Circular;
            this.CompletePatternSelectionChange();
        }

        /// <summary>
        /// Handles when the user clicks on the random navigation.
        /// </summary>
        private void btnRandom_Click(object sender, EventArgs e)
        {
            this._selectedPattern = NavigationPattern.Random;
            this.CompletePatternSelectionChange();
        }

        /// <summary>
        /// Completes the change in the pattern selection event.
        /// </summary>
        private void CompletePatternSelectionChange()
        {
            // The layout index is unchanged by a pattern change, so the new pattern's image uses
            // it directly.
            this.UpdateNavigationTypeImage();
            this.HandleDataChanged();
            this.HideNavigationTypePanel();
            // Clamps the observers again, since Random allows only one.
            this.SetMaxObservers();
        }

        /// <summary>
        /// Handles when the user clicks on the up arrow to determine direction.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            if (this._editType == DirectionEdit.Primary)
            {
                // A primary on the same axis as the secondary would leave no valid pair. For
                // example, primary Left with secondary Up, then primary Up, switches the secondary
                // to Right.
                this._selectedPrimaryDirection = Direction.Up;
                if (this._selectedSecondaryDirection != Direction.Right && this._selectedSecondaryDirection != Direction.Left)
                {
                    this._selectedSecondaryDirection = Direction.Right;
                }
            }
            else
            {
                this._selectedSecondaryDirection = Direction.Up;
            }
            this.CompleteDirectionSelectionChange();
        }

        /// <summary>
        /// Handles when the user clicks on the right arrow to determine direction.
        /// </summary>
        private void btnRight_Click(object sender, EventArgs e)
        {
            if (this._editType == DirectionEdit.Primary)
            {
                this._selectedPrimaryDirection = Direction.Right;
                if (this._selectedSecondaryDirection != Direction.Up && this._selectedSecondaryDirection != Direction.Down)
                {
                    this._selectedSecondaryDirection = Direction.Up;
                }
            }
            else
            {
                this._selectedSecondaryDirection = Direction.Right;
            }
            this.CompleteDirectionSelectionChange();
        }

        /// <summary>
        /// Handles when the user clicks on the down arrow to determine direction.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            if (this._editType == DirectionEdit.Primary)
            {
                this._selectedPrimaryDirection = Direction.Down;
                if (this._selectedSecondaryDirection != Direction.Right && this._selectedSecondaryDirection != Direction.Left)
                {
                    this._selectedSecondaryDirection = Direction.Right;
                }
            }
            else
            {
                this._selectedSecondaryDirection = Direction.Down;
            }
            this.CompleteDirectionSelectionChange();
        }

        /// <summary>
        /// Handles when the user clicks on the left arrow to determine direction.
        /// </summary>
        private void btnLeft_Click(object sender, EventArgs e)
        {
            if (this._editType == DirectionEdit.Primary)
            {
                this._selectedPrimaryDirection = Direction.Left;
                if (this._selectedSecondaryDirection != Direction.Up && this._selectedSecondaryDirection != Direction.Down)
                {
                    this._selectedSecondaryDirection = Direction.Up;
                }
            }
            else
            {
                this._selectedSecondaryDirection = Direction.Left;
            }
            this.CompleteDirectionSelectionChange();
        }

        /// <summary>
        /// Completes the change in the direction selection event.
        /// </summary>
        private void CompleteDirectionSelectionChange()
        {
            // The index must be updated before UpdateNavigationTypeImage reads it.
            this.UpdateNavigationTypeImageIndex();
            this.UpdateNavigationDirectionImages();
            this.UpdateNavigationTypeImage();
            this.HandleDataChanged();
            this.HideDirectionPanel();
        }

        /// <summary>
        /// Handles when the control gets focus.
        /// </summary>
        /// <param name="sender">The calling object.</param>
        /// <param name="e">The arguments associated with the event.</param>
        private void OnGotFocus(object sender, EventArgs e)
        {
            this.detailView.Focus();
        }

        /// <summary>
        /// Handles key down events.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The key event arguments.</param>
        private void DetailViewOnKeyDown(object sender, KeyEventArgs e)
        {
            this.HandleKeyDown(e);
        }

        /// <summary>
        /// Method that determines how the keyboard is used.
        /// </summary>
        public void HandleKeyboard()
        {
            //only display the keyboard if it is not already showing
            if (this._softKeyboard == null || this._softKeyboard.KeyboardShowing == false)
            {
                //the selected item has to be set
                if (this.detailView.SelectedItem != null)
                {
                    // Subscribing takes the shared keyboard instance and puts its panel inside the
                    // detail view before it is shown.
                    this.SubscribeKeyboard();
                    //move the panels
                    this.pnlButtons.Hide();
                    // The size is saved before docking to Fill so hiding the keyboard can restore
                    // it.
                    this._panelSize = this.detailView.Size;
                    this.detailView.Dock = DockStyle.Fill;
                    if (this._softKeyboard != null)
                    {
                        this._softKeyboard.ShowKeyboard(this.detailView.SelectedItem.Control, this.detailView.SelectedItem.Label);
                    }
                }
            }
            else //we need to hide it
            {
                // Reached only when a keyboard is held and showing, so _softKeyboard is not null
                // here.
                this._softKeyboard.HideKeyboard();
                this.UnsubscribeKeyboard();
                this.detailView.Dock = DockStyle.None;
                this.detailView.Size = this._panelSize;
                this.pnlButtons.Show();
            }
        }

        /// <summary>
        /// Subscribes to the keyboard.
        /// </summary>
        private void SubscribeKeyboard()
        {
            // The keyboard is a shared instance. Only its panel is added to this detail view.
            this._softKeyboard = SoftKeyboard.Instance;
            this.detailView.Controls.Add(this._softKeyboard.KeyboardPanel);
        }

        /// <summary>
        /// Unsubscribes from the keyboard events.
        /// </summary>
        public void UnsubscribeKeyboard()
        {
            if (this._softKeyboard != null)
            {
                this._softKeyboard.HideKeyboard();
                this.detailView.Controls.Remove(this._softKeyboard.KeyboardPanel);
                // Clearing the reference makes the next HandleKeyboard call show the keyboard
                // again rather than hide it.
                this._softKeyboard = null;
            }
        }

        #endregion
    }
}
