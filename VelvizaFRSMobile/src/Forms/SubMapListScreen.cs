/*
 * Shows a map's sub-maps in a Windows CE dialog, binding a MapDataCollection to a Resco
 * AdvancedList so that a sub-map can be picked, added, edited or deleted. The collection is the
 * shared state. Its selection, content and sort-order events refresh the list, and the list's
 * active-row event writes the selection back to it. Header buttons toggle the name sort and open
 * an add screen, and the selected-row template offers Edit and Delete. The toolbar closes the form
 * with OK or Cancel, after which the caller reads SelectedSubMap. Templates and labels are loaded
 * on the first Resize and again after each orientation change.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Velviza.FRS.Logger;
using Microsoft.WindowsCE.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Resco.Controls.ScrollBar;
using Velviza.FRS.Base.CollectData;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.DataCollections;

namespace Velviza.FRS.Mobile.Forms
{
	public class SubMapListScreen : Form
	{
		/// <summary>
		/// This column name serves both as the sort key and as the name cells' data column.
		/// </summary>
		private const string NameSortKey = "Name";
		#region Controls
		private System.ComponentModel.IContainer components;
		private ToolbarControl toolbar;
		private AdvancedList advancedList;
		private RowTemplate HeaderTemplate;
		private TextCell txtHeader;
		private ButtonCell btnSort;
		private TextCell CurrentSortText;
		private ButtonCell btnAdd;
		private RowTemplate SubMapRow;
		private TextCell txtMapName;
		private RowTemplate SubMapRowSelected;
		private TextCell textCell4;
		private SeparatorCell separatorCell1;
		private ButtonCell View;
		private ButtonCell Delete;
		private Resco.Controls.ScrollBar.ScrollBarTrack scrollBarTrack1;
		private Resco.Controls.ScrollBar.ScrollBarThumb scrollBarThumb1;
		private Resco.Controls.ScrollBar.VScrollBar vScrollBar1;
		#endregion
		
		#region Fields
		/// <summary>
		/// Passed on to the edit screen and asked for the sub-map in current use, which Delete
		/// refuses to remove.
		/// </summary>
		private readonly CommonCollectionData _ccd;
		private readonly IMapDataController<SubMap> _dataController;
		private readonly MapDataCollection<SubMap> _subMaps;
		private readonly Map _map;
		private ScreenOrientation _currentScreenOrientation;
		/// <summary>
		/// Keeps its previous value whenever the sort key is not NameSortKey, and starts as null.
		/// </summary>
		private string _sortText;
		/// <summary>
		/// False until the first Resize has loaded the templates.
		/// </summary>
		private bool _uiLoaded;
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}


		/// <summary>
		/// Templates are added as header (0), row (1) and selected row (2), which is why
		/// TemplateIndex is 1 and SelectedTemplateIndex is 2. The cell order inside each template
		/// fixes the CellIndex values handled in advancedListMaps_ButtonClick.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubMapListScreen));
            this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            this.advancedList = new Resco.Controls.AdvancedList.AdvancedList();
            this.vScrollBar1 = new Resco.Controls.ScrollBar.VScrollBar();
            this.scrollBarTrack1 = new Resco.Controls.ScrollBar.ScrollBarTrack();
            this.scrollBarThumb1 = new Resco.Controls.ScrollBar.ScrollBarThumb();
            this.HeaderTemplate = new Resco.Controls.AdvancedList.RowTemplate();
            this.txtHeader = new Resco.Controls.AdvancedList.TextCell();
            this.btnSort = new Resco.Controls.AdvancedList.ButtonCell();
            this.CurrentSortText = new Resco.Controls.AdvancedList.TextCell();
            this.btnAdd = new Resco.Controls.AdvancedList.ButtonCell();
            this.SubMapRow = new Resco.Controls.AdvancedList.RowTemplate();
            this.txtMapName = new Resco.Controls.AdvancedList.TextCell();
            this.SubMapRowSelected = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell4 = new Resco.Controls.AdvancedList.TextCell();
            this.separatorCell1 = new Resco.Controls.AdvancedList.SeparatorCell();
            this.View = new Resco.Controls.AdvancedList.ButtonCell();
            this.Delete = new Resco.Controls.AdvancedList.ButtonCell();
            Resco.Controls.CommonControls.ToolbarItem toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            Resco.Controls.CommonControls.ToolbarItem toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
            Resco.Controls.CommonControls.ToolbarItem toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
            this.advancedList.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolbar
            // 
            this.toolbar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImage")));
            this.toolbar.BackgroundImageVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImageVGA")));
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbar.EnableArrowsTransparency = false;
            this.toolbar.Items.Add(toolbarItem1);
            this.toolbar.Items.Add(toolbarItem2);
            this.toolbar.Items.Add(toolbarItem3);
            this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.Over;
            this.toolbar.Location = new System.Drawing.Point(0, 185);
            this.toolbar.Name = "toolbar";
            this.toolbar.SelectedIndex = -1;
            this.toolbar.Size = new System.Drawing.Size(320, 29);
            this.toolbar.TabIndex = 3;
            this.toolbar.TouchSensitivity = 15;
            this.toolbar.ItemEntered += new System.EventHandler(this.toolbarControl_Click);
            // 
            // advancedList
            // 
            this.advancedList.Controls.Add(this.vScrollBar1);
            this.advancedList.DataRows.Clear();
            this.advancedList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedList.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.LightGray, Resco.Controls.AdvancedList.FillDirection.ToBottom);
            this.advancedList.HeaderRow = new Resco.Controls.AdvancedList.HeaderRow(0, new string[] {
            resources.GetString("advancedList.HeaderRow")});
            this.advancedList.KeyNavigation = true;
            this.advancedList.Location = new System.Drawing.Point(0, 0);
            this.advancedList.Name = "advancedList";
            this.advancedList.ScrollBar = this.vScrollBar1;
            this.advancedList.ScrollbarOverlap = false;
            this.advancedList.ScrollbarWidth = 7;
            this.advancedList.SelectedTemplateIndex = 2;
            this.advancedList.ShowHeader = true;
            this.advancedList.Size = new System.Drawing.Size(320, 185);
            this.advancedList.TabIndex = 3;
            this.advancedList.TemplateIndex = 1;
            this.advancedList.Templates.Add(this.HeaderTemplate);
            this.advancedList.Templates.Add(this.SubMapRow);
            this.advancedList.Templates.Add(this.SubMapRowSelected);
            this.advancedList.TouchScrolling = true;
            this.advancedList.ButtonClick += new Resco.Controls.AdvancedList.ButtonEventHandler(this.advancedListMaps_ButtonClick);
            this.advancedList.ActiveRowChanged += advancedList_ActiveRowChanged;
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar1.ArrowButtonsLayout = Resco.Controls.ScrollBar.ScrollBarArrowButtonsLayout.None;
            this.vScrollBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128))))); ;
            this.vScrollBar1.ExtensionWidth = 7;
            this.vScrollBar1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))); ;
            this.vScrollBar1.HighTrack = scrollBarTrack1;
            this.vScrollBar1.LargeChange = 1;
            this.vScrollBar1.Location = new System.Drawing.Point(313, 29);
            this.vScrollBar1.LowTrack = scrollBarTrack1;
            this.vScrollBar1.Maximum = 0;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(7, 156);
            this.vScrollBar1.TabIndex = 4;
            this.vScrollBar1.TabStop = false;
            this.vScrollBar1.Thumb = scrollBarThumb1;
            // 
            // scrollBarTrack1
            // 
            this.scrollBarTrack1.BorderColor = System.Drawing.Color.Gray;
            this.scrollBarTrack1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.None;
            this.scrollBarTrack1.Color = System.Drawing.Color.Transparent;
            this.scrollBarTrack1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.LightGray, 50, 50, Resco.Controls.ScrollBar.FillDirection.ToBottom);
            // 
            // scrollBarThumb1
            // 
            this.scrollBarThumb1.BorderColor = System.Drawing.Color.Silver;
            this.scrollBarThumb1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.Flat;
            this.scrollBarThumb1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(159)))), ((int)(((byte)(31))))); ;
            this.scrollBarThumb1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Controls.ScrollBar.FillDirection.ToBottom);
            this.scrollBarThumb1.GripColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(159)))), ((int)(((byte)(31))))); ;
            this.scrollBarThumb1.GripStyle = Resco.Controls.ScrollBar.ScrollBarThumb.ScrollBarThumbGripStyle.Dots;
            // 
            // HeaderTemplate
            // 
            this.HeaderTemplate.BackColor = System.Drawing.Color.White;
            this.HeaderTemplate.CellTemplates.Add(this.txtHeader);
            this.HeaderTemplate.CellTemplates.Add(this.btnSort);
            this.HeaderTemplate.CellTemplates.Add(this.CurrentSortText);
            this.HeaderTemplate.CellTemplates.Add(this.btnAdd);
            this.HeaderTemplate.ForeColor = System.Drawing.Color.White;
            this.HeaderTemplate.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(221)))), ((int)(((byte)(100))))), System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(159)))), ((int)(((byte)(31))))), Resco.Controls.AdvancedList.FillDirection.ToBottom);
            this.HeaderTemplate.Height = 29;
            this.HeaderTemplate.Name = "HeaderTemplate";
            // 
            // txtHeader
            // 
            this.txtHeader.Alignment = Resco.Controls.AdvancedList.Alignment.VCenter;
            this.txtHeader.Location = new System.Drawing.Point(0, 0);
            this.txtHeader.Name = "HeaderText";
            this.txtHeader.Size = new System.Drawing.Size(-1, 29);
            this.txtHeader.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // btnSort
            // 
            this.btnSort.AutoHeight = true;
            this.btnSort.BorderColor = System.Drawing.Color.Transparent;
            this.btnSort.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnSort.ImageDefault")));
            this.btnSort.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnSort.ImagePressed")));
            this.btnSort.Location = new System.Drawing.Point(10, 0);
            this.btnSort.Name = "SortByButton";
            this.btnSort.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnSort.PressedBorderColor = System.Drawing.Color.Transparent;
            this.btnSort.PressedForeColor = System.Drawing.Color.Transparent;
            this.btnSort.Selectable = true;
            this.btnSort.Size = new System.Drawing.Size(37, 27);
            // 
            // CurrentSortText
            // 
            this.CurrentSortText.Alignment = Resco.Controls.AdvancedList.Alignment.Center;
            this.CurrentSortText.CellSource.ConstantData = "A-Z";
            this.CurrentSortText.Location = new System.Drawing.Point(50, 0);
            this.CurrentSortText.Name = "CurrentSortText";
            this.CurrentSortText.Size = new System.Drawing.Size(70, 29);
            this.CurrentSortText.TextFont = new System.Drawing.Font("Tahoma", 10F);
            // 
            // btnAdd
            // 
            this.btnAdd.BorderColor = System.Drawing.Color.Transparent;
            this.btnAdd.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnAdd.ImageDefault")));
            this.btnAdd.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnAdd.ImagePressed")));
            this.btnAdd.Location = new System.Drawing.Point(275, 0);
            this.btnAdd.Name = null;
            this.btnAdd.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.PressedBorderColor = System.Drawing.Color.Transparent;
            this.btnAdd.PressedForeColor = System.Drawing.Color.Transparent;
            this.btnAdd.Selectable = true;
            this.btnAdd.Size = new System.Drawing.Size(37, 27);
            // 
            // SubMapRow
            // 
            this.SubMapRow.BackColor = System.Drawing.Color.LightGray;
            this.SubMapRow.CellTemplates.Add(this.txtMapName);
            this.SubMapRow.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkGray, Resco.Controls.AdvancedList.FillDirection.ToBottom);
            this.SubMapRow.Height = 32;
            this.SubMapRow.Name = "SubMapRow";
            // 
            // txtMapName
            // 
            this.txtMapName.Alignment = Resco.Controls.AdvancedList.Alignment.Center;
            this.txtMapName.CellSource.ColumnName = NameSortKey;
            this.txtMapName.Location = new System.Drawing.Point(5, 0);
            this.txtMapName.Name = "txtMapName";
            this.txtMapName.Selectable = true;
            this.txtMapName.Size = new System.Drawing.Size(180, 32);
            this.txtMapName.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // SubMapRowSelected
            // 
            this.SubMapRowSelected.CellTemplates.Add(this.textCell4);
            this.SubMapRowSelected.CellTemplates.Add(this.separatorCell1);
            this.SubMapRowSelected.CellTemplates.Add(this.View);
            this.SubMapRowSelected.CellTemplates.Add(this.Delete);
            this.SubMapRowSelected.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Gold, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkOrange, Resco.Controls.AdvancedList.FillDirection.ToBottom);
            this.SubMapRowSelected.Height = 82;
            this.SubMapRowSelected.Name = "SubMapRowSelected";
            // 
            // textCell4
            // 
            this.textCell4.CellSource.ColumnName = NameSortKey;
            this.textCell4.Location = new System.Drawing.Point(5, 0);
            this.textCell4.Name = "mapName";
            this.textCell4.Size = new System.Drawing.Size(180, 25);
            this.textCell4.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // separatorCell1
            // 
            this.separatorCell1.BackColor = System.Drawing.Color.DimGray;
            this.separatorCell1.Location = new System.Drawing.Point(3, 25);
            this.separatorCell1.Name = null;
            this.separatorCell1.Size = new System.Drawing.Size(310, 1);
            // 
            // View
            // 
            this.View.BorderColor = System.Drawing.Color.Transparent;
            this.View.CellSource.ColumnName = "Edit";
            this.View.ImageAlignment = Resco.Controls.AdvancedList.Alignment.VCenter;
            this.View.ImageDefault = ((System.Drawing.Image)(resources.GetObject("View.ImageDefault")));
            this.View.ImagePressed = ((System.Drawing.Image)(resources.GetObject("View.ImagePressed")));
            this.View.Location = new System.Drawing.Point(138, 30);
            this.View.Name = "Edit";
            this.View.PressedBackColor = System.Drawing.Color.Transparent;
            this.View.PressedBorderColor = System.Drawing.Color.Transparent;
            this.View.PressedForeColor = System.Drawing.Color.Transparent;
            this.View.Selectable = true;
            this.View.Size = new System.Drawing.Size(50, 50);
            this.View.Text = "Edit";
            this.View.TextAlignment = Resco.Controls.AdvancedList.Alignment.Bottom;
            // 
            // Delete
            // 
            this.Delete.BorderColor = System.Drawing.Color.Transparent;
            this.Delete.CellSource.ConstantData = "Delete";
            this.Delete.ImageAlignment = Resco.Controls.AdvancedList.Alignment.VCenter;
            this.Delete.ImageDefault = ((System.Drawing.Image)(resources.GetObject("Delete.ImageDefault")));
            this.Delete.ImagePressed = ((System.Drawing.Image)(resources.GetObject("Delete.ImagePressed")));
            this.Delete.Location = new System.Drawing.Point(225, 30);
            this.Delete.Name = "Delete";
            this.Delete.PressedBackColor = System.Drawing.Color.Transparent;
            this.Delete.PressedBorderColor = System.Drawing.Color.Transparent;
            this.Delete.PressedForeColor = System.Drawing.Color.Transparent;
            this.Delete.Selectable = true;
            this.Delete.Size = new System.Drawing.Size(50, 50);
            this.Delete.Text = "Delete";
            this.Delete.TextAlignment = Resco.Controls.AdvancedList.Alignment.Bottom;
            // 
            // toolbarItem1
            // 
            toolbarItem1.BackColor = System.Drawing.Color.Transparent;
            toolbarItem1.CustomSize = new System.Drawing.Size(70, 29);
            toolbarItem1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            toolbarItem1.ForeColor = System.Drawing.Color.White;
            toolbarItem1.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefault")));
            toolbarItem1.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefaultVGA")));
            toolbarItem1.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressed")));
            toolbarItem1.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressedVGA")));
            toolbarItem1.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fixed;
            toolbarItem1.Name = "toolbarItem1";
            toolbarItem1.Text = "Collect";
            toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Push;
            // 
            // toolbarItem2
            // 
            toolbarItem2.BackColor = System.Drawing.Color.Transparent;
            toolbarItem2.CustomSize = new System.Drawing.Size(75, 29);
            toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Scalable;
            toolbarItem2.Name = "toolbarItem2";
            toolbarItem2.StretchImage = true;
            toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Overlapped;
            // 
            // toolbarItem3
            // 
            toolbarItem3.BackColor = System.Drawing.Color.Transparent;
            toolbarItem3.CustomSize = new System.Drawing.Size(30, 29);
            toolbarItem3.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImageDefault")));
            toolbarItem3.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImageDefaultVGA")));
            toolbarItem3.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImagePressed")));
            toolbarItem3.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImagePressedVGA")));
            toolbarItem3.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fixed;
            toolbarItem3.Name = "toolbarItem3";
            toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Push;
            // 
            // SubMapListScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this.advancedList);
            this.Controls.Add(this.toolbar);
            this.MinimizeBox = false;
            this.Name = "SubMapListScreen";
            this.Text = "FRS Mobile";
            this.Resize += new System.EventHandler(this.SubMapListScreen_Resize);
            this.advancedList.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// The sort runs before the handlers are attached and before InitializeComponent. If
		/// HandleReloadList were already subscribed, it would reach advancedList while it is still
		/// null.
		/// </summary>
		public SubMapListScreen(MapDataCollection<SubMap> subMaps, IMapDataController<SubMap> dataController, CommonCollectionData commonCollectionData, Map map)
		{
			_subMaps = subMaps;
			_dataController = dataController;
			_ccd = commonCollectionData;
			_map = map;
			// The list starts sorted by name, as its header says, so that added sub-maps take their place.
			_subMaps.Sort(new SortableColumn(NameSortKey, SortType.Ascending));
			
			InitializeComponent();

			_subMaps.SelectedItemChanged += HandleSelectedItemChanged;
			_subMaps.MapDataCollectionChanged += HandleReloadList;
			_subMaps.SortOrderChanged += HandleReloadList;
			// The collection's selection is read before the list is bound, so the restored row is
			// the one selected before binding.
			int currentSelectedItem = _subMaps.CurrentSelectedItemIndex;
			advancedList.DataSource = _subMaps;
			if(currentSelectedItem >= 0)
			{
				// Rows are indexed by the collection's item index, which assumes the bound rows
				// follow the collection's order one to one.
				advancedList.SelectedRow = advancedList.DataRows[currentSelectedItem];
				advancedList.EnsureVisible(advancedList.SelectedRow.Index);
			}
			UpdateSelectButtonState();
		}

		/// <summary>
		/// Set both from the collection's selection event and from the list's active-row event, and
		/// read by the caller after the dialog returns OK.
		/// </summary>
		public SubMap SelectedSubMap { get; private set; }

		private void UpdateSelectButtonState()
		{
			// Select is hidden when the list is empty, so OK cannot be returned without a sub-map
			// to pick.
			if(_subMaps.Count > 0)
			{
				toolbar.Items[0].Visible = true;
			}
			else
			{
				toolbar.Items[0].Visible = false;
			}
		}

		private void HandleSelectedItemChanged(object sender, EventArgs e)
		{
			int currentSelectedItem = _subMaps.CurrentSelectedItemIndex;
			// An index of -1 means no selection, so no row is picked. Redraw is suspended so the
			// row change paints only once.
			if(currentSelectedItem > -1)
			{
				advancedList.SuspendRedraw();
				advancedList.SelectedRow = advancedList.DataRows[currentSelectedItem];
				advancedList.ResumeRedraw();
			}

			// This runs even when nothing is selected, so SelectedSubMap follows the collection's
			// current item.
			SelectedSubMap = _subMaps.CurrentSelectedItem;
		}

		private void HandleReloadList(object sender, EventArgs e)
		{
			// Example: a key of "Name" with Descending sets the SortTextZToA resource text. Any
			// other key leaves _sortText as it was.
			if(_subMaps.SortColumn.SortKey == NameSortKey)
			{
				if(_subMaps.SortColumn.SortType == SortType.Ascending)
				{
					_sortText = FrsMobile.GetResourceString("SortTextAToZ");
				}
				else if(_subMaps.SortColumn.SortType == SortType.Descending)
				{
					_sortText = FrsMobile.GetResourceString("SortTextZToA");
				}
				else
				{
					_sortText = string.Empty;
				}
			}
			(advancedList.Templates["HeaderTemplate"].CellTemplates["CurrentSortText"]).CellSource.ConstantData = _sortText;
			advancedList.SuspendRedraw();
			if(advancedList.DataRows.Count > 0)
			{
				// Old rows are cleared before rebinding so they do not linger alongside the
				// refreshed data.
				advancedList.DataRows.Clear();
			}
			// Rebinding the same collection rebuilds the rows in its current order.
			advancedList.DataSource = _subMaps;
			advancedList.ResumeRedraw();
			UpdateSelectButtonState();
		}

		private void LoadLabels()
		{
			// Item 0 is the Select button, matching the index that toolbarControl_Click handles.
			toolbar.Items[0].Text=FrsMobile.GetResourceString("SelectLabel");

			// The cells are found by the names Edit and Delete given to them. If a loaded template
			// lacks one, the cast yields null and that label is skipped.
			ButtonCell editCell = advancedList.Templates["SubMapRowSelected"].CellTemplates["Edit"] as ButtonCell;
			if(editCell != null)
			{
				editCell.Text = FrsMobile.GetResourceString("EditLabel");
			}

			editCell = advancedList.Templates["SubMapRowSelected"].CellTemplates["Delete"] as ButtonCell;
			if(editCell != null)
			{
				editCell.Text = FrsMobile.GetResourceString("DeleteLabel");
			}
		}

		private void toolbarControl_Click(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when no item is selected, and any index outside 0 to 2 falls
			// through without action.
			switch(toolbar.SelectedIndex)
			{
				// Toolbar items are 0 Select, 1 a spacer with no action, and 2 Close.
				case 0:
					// Select
					DialogResult = DialogResult.OK;
					Close();
					break;
				case 1:
					// Do nothing
					break;
				case 2:
					// Close toolbar button cliced.
					DialogResult = DialogResult.Cancel;
					Close();
					break;
			}
		}

		private void advancedListMaps_ButtonClick(object sender, CellEventArgs e)
		{
			// A row index of -1 marks a click on the header row.
			if(e.RowIndex == -1)
			{
				//Header Click.
				switch(e.CellIndex)
				{
					// Header cell indices follow HeaderTemplate's order: 0 title, 1 sort button, 2
					// sort text, 3 add button.
					case 1: //Current Sort
                        // Any sort type other than Ascending, including none, switches to
                        // Ascending. Re-sorting raises SortOrderChanged, which rebuilds the rows
                        // through HandleReloadList.
                        if (_subMaps.SortColumn.SortType == SortType.Ascending)
                        {
                            _subMaps.Sort(new SortableColumn(NameSortKey, SortType.Descending));
                        }
                        else
                        {
                            _subMaps.Sort(new SortableColumn(NameSortKey, SortType.Ascending));
                        }
						// This keeps the selected row on screen after the sort has rebuilt the
						// rows.
						if(advancedList.SelectedRow != null)
						{
							advancedList.EnsureVisible(advancedList.SelectedRow.Index);
						}
						break;
					case 3: //Add
						//Set a wait cursor.
						Cursor.Current = Cursors.WaitCursor;
						//Load the add selected submap screen.
						var addSubMapScreen = new SubMapEditScreen(_subMaps, _dataController, _ccd, _map, true)
						{
							Owner = this
						};
						Cursor.Current = Cursors.Default;
						//execute the add submap screen.  Just update if they saved it.
						DialogResult results = addSubMapScreen.ShowDialog();
						// Only OK moves the selection to the new sub-map. Any other result leaves
						// the selection and rows as they were.
						if(results == DialogResult.OK)
						{
							try
							{
								// If the new sub-map has no matching row, the lookup throws. The
								// error is only logged and the selection stays as it was.
								int indexOf = _subMaps.IndexOf(addSubMapScreen.SubMap);
								advancedList.SelectedRow = advancedList.DataRows[indexOf];
							}
							catch(ArgumentOutOfRangeException ex)
							{
								ErrorLogger.WriteErrorToLog("ArgumentOutOfRangeException", ex.Message, ex.StackTrace);
								ErrorLogger.WriteErrorToLog("Unable to find new map in the list of submaps.");
							}
						}
						// The screen is disposed only after its SubMap has been read.
						addSubMapScreen.Dispose();
						if(advancedList.SelectedRow != null)
						{
							advancedList.EnsureVisible(advancedList.SelectedRow.Index);
						}
						break;
				}
			}
			else
			{
				//Row Data Click
				switch(e.CellIndex)
				{
					// Row cell indices follow SubMapRowSelected's order: 0 name, 1 separator, 2
					// Edit, 3 Delete.
					case 2:
						//Set a wait cursor.
						Cursor.Current = Cursors.WaitCursor;
						//Show the Edit Submap Screen
						var editSubMapScreen = new SubMapEditScreen(_subMaps, _dataController, _ccd, _map, false)
						{
							Owner = this
						};
						Cursor.Current = Cursors.Default;
						// Unlike Add, the dialog result is ignored.
						editSubMapScreen.ShowDialog();
						// The row is looked up again by the sub-map's index after the dialog,
						// whatever the dialog returned, because editing may change its position in
						// the sorted list.
						int indexOf = _subMaps.IndexOf(editSubMapScreen.SubMap);
						advancedList.SelectedRow = advancedList.DataRows[indexOf];
						editSubMapScreen.Dispose();
						advancedList.EnsureVisible(advancedList.SelectedRow.Index);
						break;
					case 3:
						//See if we are dealing with the current map.
						SubMap currentSubMap = _ccd.GetCurrentSubMap();
                        // The sub-map currently in use for collection cannot be deleted; it is
                        // compared with the list's selected item.
                        if (currentSubMap != null && currentSubMap.Equals(_subMaps.CurrentSelectedItem))
						{
							FrsMobile.DisplayMessageFromResource("UnableToDeleteActiveSubMap");
							return;
						}
						// Only a Yes answer removes the item. The data controller is handed along
						// with the item to remove.
						if(DialogResult.Yes == FrsMobile.DisplayYesNoConfirmationFromResource("DeleteSubMapConfirmationPrompt"))
						{
							_subMaps.Remove(_subMaps.CurrentSelectedItem, _dataController);
						}
						break;
				}
			}
		}

		private void SubMapListScreen_Resize(object sender, EventArgs e)
		{
			// Templates reload only on the first resize or when the orientation has changed.
			// Loading a template resets cell texts, so LoadLabels must run afterwards.
			if(!_uiLoaded || _currentScreenOrientation != SystemSettings.ScreenOrientation)
			{
				// Storing the orientation lets later resizes in the same orientation skip the
				// reload.
				_currentScreenOrientation = SystemSettings.ScreenOrientation;

				string templateFileDirectory = FrsMobile.TemplatesDirectory;
				RescoTemplateOrientation orientation;
				// Example: in portrait mode both the toolbar and the list load their Portrait
				// template variants from TemplatesDirectory.
				if(FrsMobile.IsInPortraitMode)
				{
					orientation = RescoTemplateOrientation.Portrait;
				}
				else
				{
					orientation = RescoTemplateOrientation.Landscape;
				}
				RescoTemplateFetcher.LoadTemplate(toolbar, templateFileDirectory, RescoTemplate.ToolbarWithMediumAndCloseButtons, orientation);
				RescoTemplateFetcher.LoadTemplate(advancedList, templateFileDirectory, RescoTemplate.SubMapList, orientation);
				LoadLabels();
				_uiLoaded = true;
			}
		}

		private void advancedList_ActiveRowChanged(object sender, EventArgs e)
		{
			// The list's selection is written back to the collection so that both stay on the same
			// index.
			if(advancedList.SelectedRow != null)
			{
				// With no selected row the collection keeps its previous index, but SelectedSubMap
				// is still refreshed from it below.
				_subMaps.CurrentSelectedItemIndex = advancedList.SelectedRow.Index;
			}
			SelectedSubMap = _subMaps.CurrentSelectedItem;
		}
	}
}
