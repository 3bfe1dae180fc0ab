/*
 * Shows a form that either adds a new submap or edits the collection's selected one. Its start and
 * end plots appear as display positions, both in numeric fields and on a spatial grid. The
 * constructor loads the templates for the current orientation, applies field limits and fills the
 * fields; a tap on the grid rewrites only the starting plot fields. Toolbar entries are routed by
 * index to save, keyboard toggle or cancel. Save converts the fields back to physical positions
 * and then either adds the submap, after first writing a plot and a navigation record, or updates
 * it. The docked soft keyboard is detached before save, cancel and close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velviza.FRS.Mobile.Keyboard;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.DataCollections;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Base;
using Velviza.FRS.Logger;

namespace Velviza.FRS.Mobile.Forms
{
	/// <summary>
	/// Screen for adding or editing one submap. Fields show display positions, while the submap
	/// stores physical positions, so every value crosses PlotPositionCalculator on load and on
	/// save.
	/// </summary>
	public class SubMapEditScreen : Form
	{
		/// <summary>
		/// True only in add mode. On save it selects Add, with new plot and navigation records,
		/// instead of Update.
		/// </summary>
		private readonly bool _addingNew;
		/// <summary>
		/// Supplies the plot position calculator, the selected map's size for field limits, plot
		/// lookup and the database used on save.
		/// </summary>
		private readonly Base.CollectData.CommonCollectionData _ccd;
		/// <summary>
		/// Handed unchanged to the collection's Add and Update calls.
		/// </summary>
		private readonly IMapDataController<SubMap> _dataController;
		private readonly Frs.Database.Data.Map _map;
		/// <summary>
		/// In edit mode this is the same object as the collection's selected item, so assignments
		/// in ToolbarSaveButton change it at once.
		/// </summary>
		private readonly SubMap _subMap;
		private readonly MapDataCollection<SubMap> _subMaps;
		/// <summary>
		/// The orientation the templates were last loaded for; SubMapScreen_Resize compares it with
		/// the system value.
		/// </summary>
		private Microsoft.WindowsCE.Forms.ScreenOrientation _currentScreenOrientation;
		/// <summary>
		/// False until the first template load. After that, any reload on rotation also reapplies
		/// the field limits.
		/// </summary>
		private bool _uiLoaded;
		/// <summary>
		/// The detail view's size from before it was docked to fill for the keyboard.
		/// </summary>
		private Size _prevDetailSize;
		/// <summary>
		/// Non-null while the shared keyboard panel is inside the detail view.
		/// </summary>
		private SoftKeyboard _softKeyboard;

		private System.ComponentModel.IContainer components;
		private Resco.Controls.CommonControls.ToolbarControl toolbar;
		private Resco.Controls.CommonControls.ToolbarControl _toolbarBottom;
		private Resco.Controls.DetailView.DetailView detailView;
		private Resco.Controls.DetailView.Item Spacer2;
		private Resco.Controls.DetailView.ItemTextBox SubMapName;
		private Resco.Controls.DetailView.Item StartingPlot;
		private Resco.Controls.DetailView.ItemNumeric StartRange;
		private Resco.Controls.DetailView.ItemNumeric StartRow;
		private Resco.Controls.DetailView.Item EndingPlot;
		private Resco.Controls.DetailView.ItemNumeric EndRange;
		private Resco.Controls.DetailView.ItemNumeric EndRow;
		private Resco.Controls.DetailView.ItemTextBox TapToSelectLabel;
		private Resco.Controls.DetailView.Item spacer1;
		private Resco.Controls.DetailView.Item Spacer3;
		/// <summary>
		/// Built at the full physical map size. It asks this form for each cell's text and reports
		/// taps to it.
		/// </summary>
		private Controls.SubMapSpatialGrid _subMapGrid;

		#region ctor

		/// <summary>
		/// The order matters here. Templates must load before the items are filled, _ccd and _map
		/// must be set before SetupDetailView reads them, and limits are applied before LoadSubMap
		/// writes the values.
		/// </summary>
		public SubMapEditScreen(MapDataCollection<SubMap> subMaps, IMapDataController<SubMap> dataController,
			Base.CollectData.CommonCollectionData commonCollectionData, Frs.Database.Data.Map map, bool addingNew)
		{
			InitializeComponent();
			// The items filled below are the layout template's, so it is loaded first.
			this.SubMapScreen_Resize(this, EventArgs.Empty);

			this._dataController = dataController;
			this._subMaps = subMaps;
			this._ccd = commonCollectionData;
			this._map = map;

			if (addingNew)
			{
				this._addingNew = true;
				// A new submap starts as the whole map, e.g. a 10 by 24 map gives (1,1) to
				// (10,24).
				var start = new PlotPosition(1, 1);
				// The range takes RangesDeep and the row takes RowsWide, the same pairing
				// SetupDetailView uses for its maximum corner.
				var end = new PlotPosition(map.MapSize.RangesDeep, map.MapSize.RowsWide);

				// Both corners are physical positions, and the name comes from resources rather
				// than user input.
				this._subMap = new SubMap(start, end) {Name = FrsMobile.GetResourceString("NewSubMapName")};
			}
			else
			{
				// Editing works directly on the collection's selected item, not on a copy made
				// here.
				this._subMap = this._subMaps.CurrentSelectedItem;
			}

			this.SetupDetailView();
			this.LoadSubMap(this._subMap);

			// The grid under the details shows the starting plot; a tap on it picks another.
			this._subMapGrid.CreateGrid(map.MapSize.RangesDeep, map.MapSize.RowsWide);
			// Highlights the physical starting plot, whether it is the whole-map default or the
			// edited submap's.
			this._subMapGrid.SetCurrentPlot(this._subMap.StartPlotPosition);
			this._subMapGrid.RetrievePlotDataEvent += this.OnGridRetrievePlotData;
			this._subMapGrid.PlotSelected += this.OnGridPlotSelected;

			this.detailView.Focus();
			this.detailView.Items["SubMapName"].SetFocus();
		}

		#endregion

		#region Keyboard

		/// <summary>
		/// Docks the view to fill and puts the single shared keyboard panel inside it.
		/// HandleKeyboard calls this only when no keyboard is attached.
		/// </summary>
		private void SubscribeKeyboard()
		{
			// Saved so UnsubscribeKeyboard can restore the size when it undocks the view.
			this._prevDetailSize = this.detailView.Size;
			this.detailView.Dock = DockStyle.Fill;
			this._softKeyboard = SoftKeyboard.Instance;
			this.detailView.Controls.Add(this._softKeyboard.KeyboardPanel);
		}

		/// <summary>
		/// Does nothing when no keyboard is attached, which is why cancel, save and close can all
		/// call it without checking first.
		/// </summary>
		private void UnsubscribeKeyboard()
		{
			if (this._softKeyboard != null)
			{
				this.detailView.Dock = DockStyle.None;
				this.detailView.Size = this._prevDetailSize;
				this._softKeyboard.HideKeyboard();
				this.detailView.Controls.Remove(this._softKeyboard.KeyboardPanel);
				// Null means no keyboard is attached; HandleKeyboard and UnsubscribeEvents test
				// this.
				this._softKeyboard = null;
			}
		}

		/// <summary>
		/// Toggles the keyboard. When it opens, it is bound to the control and label of the item
		/// selected at that moment.
		/// </summary>
		private void HandleKeyboard()
		{
			if (this._softKeyboard == null)
			{
				this.SubscribeKeyboard();

				if (this._softKeyboard != null)
					this._softKeyboard.ShowKeyboard(this.detailView.SelectedItem.Control, this.detailView.SelectedItem.Label);
			}
			else
			{
				this._softKeyboard.HideKeyboard();
				this.UnsubscribeKeyboard();
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// In add mode the returned object reaches the collection only after a save that succeeds.
		/// </summary>
		public SubMap SubMap
		{
			get { return this._subMap; }
		}

		#endregion

		#region Lighter Methods

		/// <summary>
		/// Replaces the labels from the template with resource strings. Item 0 of the toolbar is
		/// the save entry.
		/// </summary>
		private void LoadLabels()
		{
			this.toolbar.Items[0].Text = FrsMobile.GetResourceString("SaveLabel");
			this.detailView.Items["SubMapName"].Label = FrsMobile.GetResourceString("NameLabel") + ":";
			this.detailView.Items["StartingPlot"].Label = FrsMobile.GetResourceString("StartingPlotLabel");
			this.detailView.Items["StartRange"].Label = FrsMobile.GetResourceString("RangeLabel") + ":";
			this.detailView.Items["StartRow"].Label = FrsMobile.GetResourceString("RowLabel") + ":";
			this.detailView.Items["EndingPlot"].Label = FrsMobile.GetResourceString("EndingPlotLabel");
			this.detailView.Items["EndRange"].Label = FrsMobile.GetResourceString("RangeLabel") + ":";
			this.detailView.Items["EndRow"].Label = FrsMobile.GetResourceString("RowLabel") + ":";
		}

		#endregion

		/// <summary>
		/// Start and end fields get the same bounds and the same step values, taken from the map's
		/// RangeIncrement and RowIncrement.
		/// </summary>
		private void SetupDetailView()
		{
			// Limits are in display coordinates. They come from mapping the physical corners (1,1)
			// and (RangesDeep, RowsWide) through the calculator.
			var minPlot = this._ccd.PlotPositionCalculator.GetPlotDisplayPosition(new PlotPosition(1, 1));

			var maxPlot =
				this._ccd.PlotPositionCalculator.GetPlotDisplayPosition(new PlotPosition(this._ccd.CurrentSelectedMap.MapSize.RangesDeep,
					this._ccd.CurrentSelectedMap.MapSize.RowsWide));

			// set min and max
			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["StartRange"]).Maximum = maxPlot.Range;
			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["StartRange"]).Minimum = minPlot.Range;

			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["StartRow"]).Maximum = maxPlot.Row;
			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["StartRow"]).Minimum = minPlot.Row;

			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["EndRange"]).Maximum = maxPlot.Range;
			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["EndRange"]).Minimum = minPlot.Range;

			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["EndRow"]).Maximum = maxPlot.Row;
			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["EndRow"]).Minimum = minPlot.Row;

			// set increments
			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["StartRange"]).Increment = this._map.RangeIncrement;
			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["StartRow"]).Increment = this._map.RowIncrement;
			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["EndRange"]).Increment = this._map.RangeIncrement;
			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["EndRow"]).Increment = this._map.RowIncrement;
		}

		private void OnDetailViewItemLostFocus(object sender, Resco.Controls.DetailView.ItemEventArgs e)
		{
			if (this._softKeyboard != null && this._softKeyboard.KeyboardShowing)
			{
				this.UnsubscribeKeyboard();
			}
		}

		#region Detail View Population

		/// <summary>
		/// Copies the name, then maps the physical start and end through the calculator before
		/// writing the four numeric fields.
		/// </summary>
		private void LoadSubMap(SubMap subMap)
		{
			this.detailView.Items["SubMapName"].Text = subMap.Name;

			var startPos =
				new PlotPosition(subMap.StartPlotPosition.Range, subMap.StartPlotPosition.Row);

			var endPos =
				new PlotPosition(subMap.EndPlotPosition.Range, subMap.EndPlotPosition.Row);

			var positionsStart = this._ccd.PlotPositionCalculator.GetPlotDisplayPosition(startPos);
			var positionsEnd = this._ccd.PlotPositionCalculator.GetPlotDisplayPosition(endPos);

			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["StartRange"]).NumericValue = positionsStart.Range;
			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["StartRow"]).NumericValue = positionsStart.Row;
			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["EndRange"]).NumericValue = positionsEnd.Range;
			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["EndRow"]).NumericValue = positionsEnd.Row;
		}

		/// <summary>
		/// The grid asks for each cell by physical position and gets "range:row" in display terms.
		/// For example, a cell whose display position is (3,7) shows "3:7".
		/// </summary>
		private void OnGridRetrievePlotData(object sender, RetrievePlotDataEventArgs e)
		{
			var position = this._ccd.PlotPositionCalculator.GetPlotDisplayPosition(e.PlotPosition);
			e.PlotText = position.Range + ":" + position.Row;
		}

		/// <summary>
		/// Only the start fields change here. The submap itself is untouched until Save runs.
		/// </summary>
		private void OnGridPlotSelected(object sender, PlotSelectedEventArgs e)
		{
			var position = this._ccd.PlotPositionCalculator.GetPlotDisplayPosition(e.PlotPosition);
			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["StartRange"]).NumericValue = position.Range;
			((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["StartRow"]).NumericValue = position.Row;
		}

		#endregion

		#region Toolbar Methods

		/// <summary>
		/// Called from Closing, so the keyboard is detached however the form closes.
		/// </summary>
		private void UnsubscribeEvents()
		{
			if (this._softKeyboard != null)
			{
				this.UnsubscribeKeyboard();
			}
		}

		private void ToolbarCancelButton()
		{
			this.UnsubscribeKeyboard();

			// Reverts in-memory changes, including those left by a save that failed, before
			// closing.
			if (this._subMap != null && this._subMap.IsDirty)
				this._subMap.ResetData();

			// Setting the result before Close is what lets the caller tell a cancel from a save.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Validates the name, reads and converts the four fields, writes them onto the submap,
		/// then persists it. DialogResult becomes OK only when no early return occurs.
		/// </summary>
		private void ToolbarSaveButton()
		{
			this.detailView.Focus();

			// Only null or empty names are rejected; a name of spaces passes.
			if (string.IsNullOrEmpty(this.detailView.Items["SubMapName"].Text))
			{
				FrsMobile.DisplayMessageFromResource("SubMapScreenEnterName");
				this.detailView.Items["SubMapName"].SetFocus();
				return;
			}

			// The int cast drops any fractional part of the numeric value.
			var rangeStart = (int) ((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["StartRange"]).NumericValue;
			var rangeEnd = (int) ((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["EndRange"]).NumericValue;
			var rowStart = (int) ((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["StartRow"]).NumericValue;
			var rowEnd = (int) ((Resco.Controls.DetailView.ItemNumeric) this.detailView.Items["EndRow"]).NumericValue;

			// Pairs each range with its row; for example, Range 4 and Row 9 give PlotPosition(4,
			// 9) in display terms.
			var start = new PlotPosition(rangeStart, rowStart);
			var end = new PlotPosition(rangeEnd, rowEnd);

			// Converts back from display to physical before storing. This is the reverse of the
			// mapping in LoadSubMap, so an unchanged field round-trips to the stored value.
			var startPositions = this._ccd.PlotPositionCalculator.GetPlotPhysicalPosition(start);
			var endPositions = this._ccd.PlotPositionCalculator.GetPlotPhysicalPosition(end);

			// In edit mode this is the collection's selected item, so these changes are already on
			// it even if the save below returns early.
			this._subMap.StartPlotPosition = startPositions;
			this._subMap.EndPlotPosition = endPositions;
			// The name is stored as typed, including any surrounding spaces.
			this._subMap.Name = this.detailView.Items["SubMapName"].Text;

			if (this._addingNew)
			{
				// add the new submap to the database

				var plot = this._ccd.GetPlotRecord(startPositions);

				// Reuses an existing plot at the start position. A new plot is added only when
				// none is found, and it takes its id from AddPlotRecord.
				if (plot == null)
				{
					plot = new Plot(startPositions, start);
					// The plot is built from both the physical and the display position, and the
					// returned id is stored on it for the navigation record.
					plot.PlotId = this._ccd.Database.Map.AddPlotRecord(plot);
				}

				// The new submap's navigation starts and stands at the start plot, with one
				// observer who is also primary on that plot.
				var navigationData = new NavigationData
				{
					StartingPlotId = plot.PlotId,
					CurrentPlotId = plot.PlotId,
					NumberOfObservors = 1,
					CurrentPrimaryObserverPlotId = plot.PlotId
				};

				// The plot and navigation records are written before the submap is added, so they
				// stay in the database if Add throws below.
				navigationData.NavigationId = this._ccd.Database.Map.AddNavigationDataRecord(navigationData);

				// Set before Add so the stored submap carries the navigation link.
				this._subMap.CurrentNavigationId = navigationData.NavigationId;

				try
				{
					this._subMaps.Add(this._subMap, this._dataController, true);
				}
				catch (DuplicateRecordException)
				{
					// Duplicates are shown to the user but not logged, and the form stays open for
					// another try.
					FrsMobile.DisplayMessageFromResource("SubMapDuplicateMessage");
					return;
				}
				catch (DatabaseException ex)
				{
					// Other database failures are both shown and written to the error log with
					// message and stack trace.
					FrsMobile.DisplayMessageFromResource("SubMapUpdateErrorMessage");
					ErrorLogger.WriteErrorToLog("DatabaseException", ex.Message, ex.StackTrace);
					return;
				}
			}
			else
			{
				try
				{
					// A duplicate or database failure here skips UpdateSubMap, so linked entities
					// are updated only after the submap's own update succeeds.
					this._subMaps.Update(this._subMap, this._dataController);
				}
				catch (DuplicateRecordException)
				{
					FrsMobile.DisplayMessageFromResource("SubMapDuplicateMessage");
					return;
				}
				catch (DatabaseException ex)
				{
					FrsMobile.DisplayMessageFromResource("SubMapUpdateErrorMessage");
					ErrorLogger.WriteErrorToLog("DatabaseException", ex.Message, ex.StackTrace);
					return;
				}

				// update linked entities
				this._ccd.Database.Map.UpdateSubMap(this._subMap);
			}

			// Reached only after a successful add or update. Every early return leaves the form
			// open with the user's entries.
			this.DialogResult = DialogResult.OK;
		}

		#endregion

		#region Event Generators

		/// <summary>
		/// Runs on every close, whether from cancel or after a successful save.
		/// </summary>
		private void SubMapScreen_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.UnsubscribeEvents();
		}

		/// <summary>
		/// Indices 1 and 3 match no case, so a tap on a spacer does nothing.
		/// </summary>
		private void toolbarControl1_ItemEntered(object sender, EventArgs e)
		{
			switch (this.toolbar.SelectedIndex)
			{
				case 0:
					// Takes the keyboard down first, so docking and size are restored even when
					// Save returns early.
					this.UnsubscribeKeyboard();
					this.ToolbarSaveButton();
					break;
				// Case numbers follow the order in which the toolbar items are added. Index 0 is
				// Save, 2 is the keyboard and 4 is Cancel, while 1 and 3 are spacers. Reordering
				// the items changes which action runs.
				case 2:
					// A second tap closes the keyboard it opened.
					this.HandleKeyboard();
					break;
				case 4:
					this.ToolbarCancelButton();
					break;
			}
		}

		/// <summary>
		/// For example, rotating from portrait to landscape changes the orientation, so both
		/// templates reload in landscape and labels and limits are reapplied. A resize with the
		/// same orientation does nothing.
		/// </summary>
		private void SubMapScreen_Resize(object sender, EventArgs e)
		{
			// Resize can fire often, so templates are reloaded only on the first pass or after the
			// orientation changes.
			if (!this._uiLoaded || this._currentScreenOrientation != Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation)
			{
				this._currentScreenOrientation = Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation;

				var templatesDirectory = FrsMobile.TemplatesDirectory;

				// The template is chosen by IsInPortraitMode, not by the stored orientation value.
				if (FrsMobile.IsInPortraitMode)
				{
					RescoTemplateFetcher.LoadTemplate(this.toolbar, templatesDirectory,
						RescoTemplate.ToolbarWithMediumKeyboardAndCloseButtons, RescoTemplateOrientation.Portrait);
					RescoTemplateFetcher.LoadTemplate(this.detailView, templatesDirectory,
						RescoTemplate.SubMapDetailView, RescoTemplateOrientation.Portrait);
				}
				else
				{
					RescoTemplateFetcher.LoadTemplate(this.toolbar, templatesDirectory,
						RescoTemplate.ToolbarWithMediumKeyboardAndCloseButtons, RescoTemplateOrientation.Landscape);
					RescoTemplateFetcher.LoadTemplate(this.detailView, templatesDirectory,
						RescoTemplate.SubMapDetailView, RescoTemplateOrientation.Landscape);
				}

				// Labels are applied after each template load so the resource strings end up on
				// the newly loaded layout.
				this.LoadLabels();

				// On the first load the constructor applies the limits itself after setting _ccd
				// and _map. Later orientation changes reapply them to the new template.
				if (this._uiLoaded)
				{
					this.SetupDetailView();
				}
				else
				{
					this._uiLoaded = true;
				}
			}
		}

		/// <summary>
		/// Only an exact Shift modifier moves up. Tab with any other combination, such as
		/// Ctrl+Shift, moves down.
		/// </summary>
		private void SubMapEditScreen_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Tab)
			{
				// Tab is consumed and turned into an up or down key press so it moves between
				// detail items. KeyPreview lets the form see it first.
				e.Handled = true;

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

		#endregion

		#region Designer

		/// <summary>
		/// Disposes the designer container when disposing is true, then lets the base form release
		/// itself.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout. The toolbar item order fixes the indices that
		/// toolbarControl1_ItemEntered switches on, and item names must match the keys used in
		/// every Items lookup.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(SubMapEditScreen));
			this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
			this._toolbarBottom = new Resco.Controls.CommonControls.ToolbarControl();
			this.detailView = new Resco.Controls.DetailView.DetailView();
			this._subMapGrid = new Controls.SubMapSpatialGrid();
			this.SubMapName = new Resco.Controls.DetailView.ItemTextBox();
			this.spacer1 = new Resco.Controls.DetailView.Item();
			this.StartingPlot = new Resco.Controls.DetailView.Item();
			this.StartRange = new Resco.Controls.DetailView.ItemNumeric();
			this.StartRow = new Resco.Controls.DetailView.ItemNumeric();
			this.Spacer3 = new Resco.Controls.DetailView.Item();
			this.EndingPlot = new Resco.Controls.DetailView.Item();
			this.EndRange = new Resco.Controls.DetailView.ItemNumeric();
			this.EndRow = new Resco.Controls.DetailView.ItemNumeric();
			this.TapToSelectLabel = new Resco.Controls.DetailView.ItemTextBox();
			this.Spacer2 = new Resco.Controls.DetailView.Item();
			var toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
			var toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
			var toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
			var toolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
			var toolbarItem5 = new Resco.Controls.CommonControls.ToolbarItem();
			this.SuspendLayout();
			//
			// toolbarItem1
			//
			toolbarItem1.BackColor = Color.Transparent;
			toolbarItem1.CustomSize = new Size(70, 29);
			toolbarItem1.Font = new Font("Tahoma", 8F, FontStyle.Bold);
			toolbarItem1.ForeColor = Color.White;
			toolbarItem1.ImageDefault = (Bitmap) resources.GetObject("toolbarItem1.ImageDefault");
			toolbarItem1.ImageDefaultVGA = (Bitmap) resources.GetObject("toolbarItem1.ImageDefaultVGA");
			toolbarItem1.ImagePressed = (Bitmap) resources.GetObject("toolbarItem1.ImagePressed");
			toolbarItem1.ImagePressedVGA = (Bitmap) resources.GetObject("toolbarItem1.ImagePressedVGA");
			toolbarItem1.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImage;
			toolbarItem1.Name = "toolbarItem1";
			toolbarItem1.Text = "Save";
			toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWholeItem;
			//
			// toolbarItem2
			//
			toolbarItem2.BackColor = Color.Transparent;
			toolbarItem2.CustomSize = new Size(25, 29);
			toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			toolbarItem2.Name = "toolbarItem2";
			toolbarItem2.StretchImage = true;
			toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
			//
			// toolbarItem3
			//
			toolbarItem3.BackColor = Color.Transparent;
			toolbarItem3.CustomSize = new Size(0, 0);
			toolbarItem3.FocusedColor = Color.White;
			toolbarItem3.ForeColor = Color.White;
			toolbarItem3.ImageDefault = (Bitmap) resources.GetObject("toolbarItem3.ImageDefault");
			toolbarItem3.ImageDefaultVGA = (Bitmap) resources.GetObject("toolbarItem3.ImageDefaultVGA");
			toolbarItem3.ImagePressed = (Bitmap) resources.GetObject("toolbarItem3.ImagePressed");
			toolbarItem3.ImagePressedVGA = (Bitmap) resources.GetObject("toolbarItem3.ImagePressedVGA");
			toolbarItem3.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImage;
			toolbarItem3.Name = "toolbarItem3";
			//
			// toolbarItem4
			//
			toolbarItem4.BackColor = Color.Transparent;
			toolbarItem4.CustomSize = new Size(20, 29);
			toolbarItem4.FocusedColor = Color.Transparent;
			toolbarItem4.ForeColor = Color.Transparent;
			toolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
			toolbarItem4.Name = "toolbarItem4";
			toolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
			//
			// toolbarItem5
			//
			toolbarItem5.BackColor = Color.Transparent;
			toolbarItem5.CustomSize = new Size(30, 29);
			toolbarItem5.ImageDefault = (Bitmap) resources.GetObject("toolbarItem5.ImageDefault");
			toolbarItem5.ImageDefaultVGA = (Bitmap) resources.GetObject("toolbarItem5.ImageDefaultVGA");
			toolbarItem5.ImagePressed = (Bitmap) resources.GetObject("toolbarItem5.ImagePressed");
			toolbarItem5.ImagePressedVGA = (Bitmap) resources.GetObject("toolbarItem5.ImagePressedVGA");
			toolbarItem5.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImage;
			toolbarItem5.Name = "toolbarItem5";
			toolbarItem5.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.HighlightWholeItem;
			//
			// toolbar
			//
			this.toolbar.BackgroundImage = (Bitmap) resources.GetObject("toolbar.BackgroundImage");
			this.toolbar.BackgroundImageVGA = (Bitmap) resources.GetObject("toolbar.BackgroundImageVGA");
			this.toolbar.Dock = DockStyle.Bottom;
			this.toolbar.EnableTouchScrolling = false;
			this.toolbar.Items.Add(toolbarItem1);
			this.toolbar.Items.Add(toolbarItem2);
			this.toolbar.Items.Add(toolbarItem3);
			this.toolbar.Items.Add(toolbarItem4);
			this.toolbar.Items.Add(toolbarItem5);
			this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleRight;
			this.toolbar.Location = new Point(0, 185);
			this.toolbar.Name = "toolbar";
			this.toolbar.SelectBeforeScrolling = false;
			this.toolbar.SelectedIndex = -1;
			this.toolbar.Size = new Size(320, 29);
			this.toolbar.TabIndex = 3;
			this.toolbar.TouchSensitivity = 15;
			this.toolbar.ItemEntered += new EventHandler(this.toolbarControl1_ItemEntered);
			//
			// _toolbarBottom
			//
			this._toolbarBottom.BackgroundImage = (Bitmap) resources.GetObject("_toolbarBottom.BackgroundImage");
			this._toolbarBottom.Dock = DockStyle.Bottom;
			this._toolbarBottom.ItemsAlignment = Resco.Controls.CommonControls.Alignment.TopRight;
			this._toolbarBottom.Location = new Point(0, 185);
			this._toolbarBottom.Name = "_toolbarBottom";
			this._toolbarBottom.SelectedIndex = -1;
			this._toolbarBottom.Size = new Size(320, 29);
			this._toolbarBottom.TabIndex = 3;
			this._toolbarBottom.TouchSensitivity = 15;
			this._toolbarBottom.ItemEntered += new EventHandler(this.toolbarControl1_ItemEntered);
			//
			// _subMapGrid
			//
			this._subMapGrid.Dock = DockStyle.Bottom;
			this._subMapGrid.Name = "_subMapGrid";
			//
			// detailView
			//
			this.detailView.Dock = DockStyle.Fill;
			this.detailView.Items.Add(this.SubMapName);
			this.detailView.Items.Add(this.spacer1);
			this.detailView.Items.Add(this.StartingPlot);
			this.detailView.Items.Add(this.StartRange);
			this.detailView.Items.Add(this.StartRow);
			this.detailView.Items.Add(this.Spacer3);
			this.detailView.Items.Add(this.EndingPlot);
			this.detailView.Items.Add(this.EndRange);
			this.detailView.Items.Add(this.EndRow);
			this.detailView.Items.Add(this.TapToSelectLabel);
			this.detailView.KeyNavigation = true;
			this.detailView.LabelWidth = 160;
			this.detailView.Location = new Point(0, 0);
			this.detailView.Name = "detailView";
			this.detailView.SeparatorWidth = 0;
			this.detailView.Size = new Size(320, 185);
			this.detailView.TabIndex = 4;
			//
			// SubMapName
			//
			this.SubMapName.AutoHeight = true;
			this.SubMapName.Height = 21;
			this.SubMapName.Label = "Name:";
			this.SubMapName.LabelAlignment = HorizontalAlignment.Left;
			this.SubMapName.LabelFont = new Font("Tahoma", 9F, FontStyle.Bold);
			this.SubMapName.Name = "SubMapName";
			this.SubMapName.Style = Resco.Controls.DetailView.RescoItemStyle.LabelLeft;
			this.SubMapName.TextFont = new Font("Tahoma", 9F, FontStyle.Regular);
			//
			// spacer1
			//
			this.spacer1.Height = 8;
			this.spacer1.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
			this.spacer1.Name = "spacer1";
			//
			// StartingPlot
			//
			this.StartingPlot.AutoHeight = true;
			this.StartingPlot.Height = 19;
			this.StartingPlot.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
			this.StartingPlot.LabelWidth = 0;
			this.StartingPlot.Name = "StartingPlot";
			this.StartingPlot.Text = "Starting Plot";
			this.StartingPlot.TextFont = new Font("Tahoma", 9F, FontStyle.Bold | FontStyle.Underline);
			//
			// StartRange
			//
			this.StartRange.AutoHeight = true;
			this.StartRange.Height = 19;
			this.StartRange.Label = "Range:";
			this.StartRange.LabelAlignment = HorizontalAlignment.Left;
			this.StartRange.LabelFont = new Font("Tahoma", 9F, FontStyle.Bold);
			this.StartRange.Name = "StartRange";
			this.StartRange.Style = Resco.Controls.DetailView.RescoItemStyle.LabelLeft;
			this.StartRange.TextFont = new Font("Tahoma", 9F, FontStyle.Regular);
			this.StartRange.UpDownAlign = Resco.Controls.NumericUpDown.UpDownAlignment.Both;
			this.StartRange.UpDownWidth = 20;
			//
			// StartRow
			//
			this.StartRow.AutoHeight = true;
			this.StartRow.Height = 19;
			this.StartRow.Label = "Row:";
			this.StartRow.LabelAlignment = HorizontalAlignment.Left;
			this.StartRow.LabelFont = new Font("Tahoma", 9F, FontStyle.Bold);
			this.StartRow.Name = "StartRow";
			this.StartRow.NewLine = false;
			this.StartRow.Style = Resco.Controls.DetailView.RescoItemStyle.LabelLeft;
			this.StartRow.TextFont = new Font("Tahoma", 9F, FontStyle.Regular);
			this.StartRow.UpDownAlign = Resco.Controls.NumericUpDown.UpDownAlignment.Both;
			this.StartRow.UpDownWidth = 20;
			//
			// Spacer3
			//
			this.Spacer3.Height = 8;
			this.Spacer3.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
			this.Spacer3.Name = "Spacer3";
			//
			// EndingPlot
			//
			this.EndingPlot.AutoHeight = true;
			this.EndingPlot.Height = 19;
			this.EndingPlot.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
			this.EndingPlot.LabelWidth = 0;
			this.EndingPlot.Name = "EndingPlot";
			this.EndingPlot.Text = "Ending Plot";
			this.EndingPlot.TextFont = new Font("Tahoma", 9F, FontStyle.Bold | FontStyle.Underline);
			//
			// EndRange
			//
			this.EndRange.AutoHeight = true;
			this.EndRange.Height = 19;
			this.EndRange.Label = "Range:";
			this.EndRange.LabelAlignment = HorizontalAlignment.Left;
			this.EndRange.LabelFont = new Font("Tahoma", 9F, FontStyle.Bold);
			this.EndRange.Name = "EndRange";
			this.EndRange.Style = Resco.Controls.DetailView.RescoItemStyle.LabelLeft;
			this.EndRange.TextFont = new Font("Tahoma", 9F, FontStyle.Regular);
			this.EndRange.UpDownAlign = Resco.Controls.NumericUpDown.UpDownAlignment.Both;
			this.EndRange.UpDownWidth = 20;
			//
			// EndRow
			//
			this.EndRow.AutoHeight = true;
			this.EndRow.Height = 19;
			this.EndRow.Label = "Row:";
			this.EndRow.LabelAlignment = HorizontalAlignment.Left;
			this.EndRow.LabelFont = new Font("Tahoma", 9F, FontStyle.Bold);
			this.EndRow.Name = "EndRow";
			this.EndRow.NewLine = false;
			this.EndRow.Style = Resco.Controls.DetailView.RescoItemStyle.LabelLeft;
			this.EndRow.TextFont = new Font("Tahoma", 9F, FontStyle.Regular);
			this.EndRow.UpDownAlign = Resco.Controls.NumericUpDown.UpDownAlignment.Both;
			this.EndRow.UpDownWidth = 20;
			//
			// TapToSelectLabel
			//
			this.TapToSelectLabel.AutoHeight = true;
			this.TapToSelectLabel.Height = 21;
			this.TapToSelectLabel.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
			this.TapToSelectLabel.LabelWidth = 0;
			this.TapToSelectLabel.MultiLine = true;
			this.TapToSelectLabel.Name = "TapToSelectLabel";
			this.TapToSelectLabel.Text = "Tap grid to select starting plot.";
			this.TapToSelectLabel.TextAlign = HorizontalAlignment.Center;
			this.TapToSelectLabel.TextFont = new Font("Tahoma", 9F, FontStyle.Regular);
			this.TapToSelectLabel.TextForeColor = Color.Firebrick;
			this.TapToSelectLabel.Visible = true;
			this.TapToSelectLabel.WordWrap = true;
			//
			// Spacer2
			//
			this.Spacer2.AutoHeight = true;
			this.Spacer2.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
			this.Spacer2.LabelWidth = 0;
			this.Spacer2.Name = "Spacer2";
			this.Spacer2.Text = "Ending Plot";
			this.Spacer2.TextFont = new Font("Tahoma", 9F, FontStyle.Bold | FontStyle.Underline);
			//
			// SubMapEditScreen
			//
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.Gray;
			this.ClientSize = new Size(320, 214);
			this.ControlBox = false;
			this.Controls.Add(this.detailView);
			this.Controls.Add(this._subMapGrid);
			this.Controls.Add(this.toolbar);
			this.KeyPreview = true;
			this.MinimizeBox = false;
			this.Name = "SubMapEditScreen";
			this.Text = "FRS Mobile";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SubMapScreen_Closing);
			this.Resize += new EventHandler(this.SubMapScreen_Resize);
			this.KeyDown += new KeyEventHandler(this.SubMapEditScreen_KeyDown);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
