/*
 * Lists the maps recorded in the system database in a touch list, re-syncing that database with
 * the map directory when their counts differ, and lets the user sort, add, edit, delete and export
 * maps. The constructor calls LoadMaps, which reads, sorts and binds _maps as the list's
 * DataSource. List button taps are routed by cell index to handlers that change _maps and rebind
 * it. Edit and export open one map database through ConnectAndSync, show a modal screen, then
 * disconnect. On resize, an orientation-specific XML row layout is loaded and the resource labels
 * are applied again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Database.Export;
using Velviza.FRS.Logger;
using Microsoft.WindowsCE.Forms;
using Form=System.Windows.Forms.Form;
using System.Data.Common;
using Resco.Controls.AdvancedList;
using Resco.Controls.ScrollBar;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;
using VScrollBar=Resco.Controls.ScrollBar.VScrollBar;

namespace Velviza.Frs.FieldLayout.Forms
{
    public class MapsScreen : Form
    {
        /// <summary>
        /// The shared FrsDatabase instance. Its System side lists and reads map records, and its
        /// Map side holds at most one connected map database, which ConnectAndSync opens and the
        /// handlers close.
        /// </summary>
        private readonly FrsDatabase _database;
        /// <summary>
        /// When true, export is refused outright and edit is allowed only for the map named by the
        /// DemoMapName resource string. Add and delete are not checked.
        /// </summary>
        private readonly bool _inDemoMode;
        /// <summary>
        /// Holds the current sort type. LoadMaps and the sort button call DoNextSort, while add and
        /// delete call DoCurrentSort. UpdateSortTypeLabel reads CurrentMapSortType to choose the
        /// header text.
        /// </summary>
        private readonly MapSorter _mapSorter;

        /// <summary>
        /// Cell indices follow the order cells are added to their templates. Sort (1) and add (3)
        /// sit in the header template and export (4), edit (5) and delete (6) in the selected-row
        /// template. The button handler switches on the cell index alone, so these values must stay
        /// distinct across both templates.
        /// </summary>
        private const int AddNewMapButtonIndex = 3;
        /// <summary>
        /// Index of an item in toolbarControl, not a list cell, so it is separate from the cell
        /// index values above.
        /// </summary>
        private const int CloseButtonIndex = 0;
        private const int DeleteButtonIndex = 6;
        private const int EditButtonIndex = 5;
        private const int ExportButtonIndex = 4;
        /// <summary>
        /// Template positions, fixed by the order InitializeComponent adds them: header 0, map row
        /// 1, selected row 2.
        /// </summary>
        private const int HeaderTemplateIndex = 0;
        private const int SelectedMapTemplateIndex = 2;
        private const int SortButtonIndex = 1;
        /// <summary>
        /// Third cell of the header template, CurrentSortText, whose constant text shows the sort
        /// in use.
        /// </summary>
        private const int SortLabelIndex = 2;

        /// <summary>
        /// XML layouts loaded by MapsScreen_Resize from FrsFieldLayout.TemplatesDirectory. They
        /// replace the designer templates, so both files must keep the same template and cell order
        /// as InitializeComponent.
        /// </summary>
        private const string Template240X320File = "MapsScreenList240x320.xml";
        private const string Template320X240File = "MapsScreenList320x240.xml";

        private IContainer components;
        private AdvancedList advancedListMaps;
        private ToolbarControl toolbarControl;
        private ToolbarItem closeButton;
        private VScrollBar scrollBar;
        private ScrollBarThumb scrollBarThumb;
        private ScrollBarTrack scrollBarTrack;
        private RowTemplate HeaderTemplate;
        private TextCell txtHeader;
        private ButtonCell btnSort;
        private TextCell CurrentSortText;
        private ButtonCell btnAdd;
        /// <summary>
        /// The list bound as DataSource, so row N of the list shows _maps[N]. Most handlers replace
        /// it with a new List. Edit instead assigns one element in place.
        /// </summary>
        private List<MapInfo> _maps;
        private RowTemplate MapRow;
        private TextCell txtMapName;
        private TextCell txtCreationDate;
        private RowTemplate MapRowSelected;
        private TextCell textCell4;
        private TextCell textCell5;
        private SeparatorCell separatorCell1;
        private TextCell textCell6;
        private ButtonCell btnExport;
        private ButtonCell btnEdit;
        private ButtonCell btnDelete;

        /// <summary>
        /// Disposes the designer's component container along with the form.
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
        /// Templates are added in a fixed order: header 0, map row 1, selected row 2.
        /// SelectedTemplateIndex, TemplateIndex and the index constants depend on that order.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MapsScreen));
            this.advancedListMaps = new Resco.Controls.AdvancedList.AdvancedList();
            this.scrollBar = new Resco.Controls.ScrollBar.VScrollBar();
            this.scrollBarTrack = new Resco.Controls.ScrollBar.ScrollBarTrack();
            this.scrollBarThumb = new Resco.Controls.ScrollBar.ScrollBarThumb();
            this.HeaderTemplate = new Resco.Controls.AdvancedList.RowTemplate();
            this.txtHeader = new Resco.Controls.AdvancedList.TextCell();
            this.btnSort = new Resco.Controls.AdvancedList.ButtonCell();
            this.CurrentSortText = new Resco.Controls.AdvancedList.TextCell();
            this.btnAdd = new Resco.Controls.AdvancedList.ButtonCell();
            this.MapRow = new Resco.Controls.AdvancedList.RowTemplate();
            this.txtMapName = new Resco.Controls.AdvancedList.TextCell();
            this.txtCreationDate = new Resco.Controls.AdvancedList.TextCell();
            this.MapRowSelected = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell4 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell5 = new Resco.Controls.AdvancedList.TextCell();
            this.separatorCell1 = new Resco.Controls.AdvancedList.SeparatorCell();
            this.textCell6 = new Resco.Controls.AdvancedList.TextCell();
            this.btnExport = new Resco.Controls.AdvancedList.ButtonCell();
            this.btnEdit = new Resco.Controls.AdvancedList.ButtonCell();
            this.btnDelete = new Resco.Controls.AdvancedList.ButtonCell();
            this.toolbarControl = new Resco.Controls.CommonControls.ToolbarControl();
            this.closeButton = new Resco.Controls.CommonControls.ToolbarItem();
            this.advancedListMaps.SuspendLayout();
            this.SuspendLayout();
            // 
            // advancedListMaps
            // 
            this.advancedListMaps.Controls.Add(this.scrollBar);
            this.advancedListMaps.DataRows.Clear();
            this.advancedListMaps.DataSource = null;
            this.advancedListMaps.Dock = System.Windows.Forms.DockStyle.Top;
            Resco.Controls.AdvancedList.GradientColor gradientColor1 = new Resco.Controls.AdvancedList.GradientColor();
            gradientColor1.ColorBottom = System.Drawing.Color.Gray;
            gradientColor1.ColorMiddle1 = System.Drawing.Color.Transparent;
            gradientColor1.ColorMiddle2 = System.Drawing.Color.Transparent;
            gradientColor1.ColorTop = System.Drawing.Color.LightGray;
            gradientColor1.FillDirection = Resco.Controls.AdvancedList.FillDirection.LeftToRight;
            this.advancedListMaps.GradientBackColor = gradientColor1;
            this.advancedListMaps.HeaderRow = new Resco.Controls.AdvancedList.HeaderRow(0, new string[] {
        resources.GetString("advancedListMaps.HeaderRow")});
            this.advancedListMaps.KeyNavigation = true;
            this.advancedListMaps.Location = new System.Drawing.Point(0, 0);
            this.advancedListMaps.Name = "advancedListMaps";
            this.advancedListMaps.ScrollBar = this.scrollBar;
            this.advancedListMaps.ScrollbarOverlap = false;
            this.advancedListMaps.ScrollbarWidth = 7;
            this.advancedListMaps.SelectedTemplateIndex = 2;
            this.advancedListMaps.ShowHeader = true;
            this.advancedListMaps.Size = new System.Drawing.Size(337, 185);
            this.advancedListMaps.TabIndex = 1;
            this.advancedListMaps.TemplateIndex = 1;
            this.advancedListMaps.Templates.Add(this.HeaderTemplate);
            this.advancedListMaps.Templates.Add(this.MapRow);
            this.advancedListMaps.Templates.Add(this.MapRowSelected);
            this.advancedListMaps.TouchScrolling = true;
            this.advancedListMaps.ButtonClick += new Resco.Controls.AdvancedList.ButtonEventHandler(this.MapsListButtonClick);
            // 
            // scrollBar
            // 
            this.scrollBar.ArrowButtonsLayout = Resco.Controls.ScrollBar.ScrollBarArrowButtonsLayout.SingleArrowButton;
            this.scrollBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.scrollBar.ExtensionWidth = 7;
            this.scrollBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.scrollBar.HighTrack = this.scrollBarTrack;
            this.scrollBar.LargeChange = 1;
            this.scrollBar.Location = new System.Drawing.Point(330, 27);
            this.scrollBar.LowTrack = this.scrollBarTrack;
            this.scrollBar.Maximum = 0;
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Size = new System.Drawing.Size(7, 158);
            this.scrollBar.TabIndex = 3;
            this.scrollBar.Thumb = this.scrollBarThumb;
            // 
            // scrollBarTrack
            // 
            this.scrollBarTrack.BorderColor = System.Drawing.Color.Gray;
            Resco.Controls.ScrollBar.GradientColor gradientColor2 = new Resco.Controls.ScrollBar.GradientColor();
            gradientColor2.ColorBottom = System.Drawing.Color.Gray;
            gradientColor2.ColorMiddle1 = System.Drawing.Color.Transparent;
            gradientColor2.ColorMiddle2 = System.Drawing.Color.Transparent;
            gradientColor2.ColorTop = System.Drawing.Color.LightGray;
            gradientColor2.LastColorOffset = ((byte)(50));
            gradientColor2.MiddleColorOffset = ((byte)(50));
            gradientColor2.FillDirection = Resco.Controls.ScrollBar.FillDirection.LeftToRight;
            this.scrollBarTrack.GradientColor = gradientColor2;
            // 
            // scrollBarThumb
            // 
            this.scrollBarThumb.BorderColor = System.Drawing.Color.Silver;
            this.scrollBarThumb.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.Raised3D;
            this.scrollBarThumb.Color = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(159)))), ((int)(((byte)(31)))));
            this.scrollBarThumb.GripColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(159)))), ((int)(((byte)(31)))));
            this.scrollBarThumb.GripStyle = Resco.Controls.ScrollBar.ScrollBarThumb.ScrollBarThumbGripStyle.Sizeable;
            // 
            // HeaderTemplate
            // 
            this.HeaderTemplate.BackColor = System.Drawing.Color.White;
            this.HeaderTemplate.CellTemplates.Add(this.txtHeader);
            this.HeaderTemplate.CellTemplates.Add(this.btnSort);
            this.HeaderTemplate.CellTemplates.Add(this.CurrentSortText);
            this.HeaderTemplate.CellTemplates.Add(this.btnAdd);
            this.HeaderTemplate.ForeColor = System.Drawing.Color.White;
            Resco.Controls.AdvancedList.GradientColor gradientColor3 = new Resco.Controls.AdvancedList.GradientColor();
            gradientColor3.ColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(151)))), ((int)(((byte)(231)))), ((int)(((byte)(108)))));
            gradientColor3.ColorMiddle1 = System.Drawing.Color.Transparent;
            gradientColor3.ColorMiddle2 = System.Drawing.Color.Transparent;
            gradientColor3.ColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(93)))), ((int)(((byte)(160)))), ((int)(((byte)(55)))));
            gradientColor3.FillDirection = Resco.Controls.AdvancedList.FillDirection.LeftToRight;
            this.HeaderTemplate.GradientBackColor = gradientColor3;
            this.HeaderTemplate.Height = 27;
            this.HeaderTemplate.Name = "HeaderTemplate";
            // 
            // txtHeader
            // 
            this.txtHeader.Alignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
            this.txtHeader.Location = new System.Drawing.Point(0, 0);
            this.txtHeader.Name = "HeaderText";
            this.txtHeader.Size = new System.Drawing.Size(-1, 29);
            this.txtHeader.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // btnSort
            // 
            this.btnSort.BorderColor = System.Drawing.Color.Transparent;
            this.btnSort.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnSort.ImageDefault")));
            this.btnSort.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnSort.ImagePressed")));
            this.btnSort.Location = new System.Drawing.Point(15, 0);
            this.btnSort.Name = "SortByButton";
            this.btnSort.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnSort.PressedBorderColor = System.Drawing.Color.Transparent;
            this.btnSort.PressedForeColor = System.Drawing.Color.Transparent;
            this.btnSort.Selectable = true;
            this.btnSort.Size = new System.Drawing.Size(37, 27);
            // 
            // CurrentSortText
            // 
            this.CurrentSortText.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
            this.CurrentSortText.CellSource.ConstantData = "A-Z";
            this.CurrentSortText.Location = new System.Drawing.Point(50, 0);
            this.CurrentSortText.Name = null;
            this.CurrentSortText.Size = new System.Drawing.Size(70, 27);
            this.CurrentSortText.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            // 
            // btnAdd
            // 
            this.btnAdd.BorderColor = System.Drawing.Color.Transparent;
            this.btnAdd.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnAdd.ImageDefault")));
            this.btnAdd.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnAdd.ImagePressed")));
            this.btnAdd.Location = new System.Drawing.Point(280, 0);
            this.btnAdd.Name = null;
            this.btnAdd.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.PressedBorderColor = System.Drawing.Color.Transparent;
            this.btnAdd.PressedForeColor = System.Drawing.Color.Transparent;
            this.btnAdd.Selectable = true;
            this.btnAdd.Size = new System.Drawing.Size(37, 27);
            // 
            // MapRow
            // 
            this.MapRow.BackColor = System.Drawing.Color.LightGray;
            this.MapRow.CellTemplates.Add(this.txtMapName);
            this.MapRow.CellTemplates.Add(this.txtCreationDate);
            Resco.Controls.AdvancedList.GradientColor gradientColor4 = new Resco.Controls.AdvancedList.GradientColor();
            gradientColor4.ColorBottom = System.Drawing.Color.LightGray;
            gradientColor4.ColorMiddle1 = System.Drawing.Color.Transparent;
            gradientColor4.ColorMiddle2 = System.Drawing.Color.Transparent;
            gradientColor4.ColorTop = System.Drawing.Color.DarkGray;
            gradientColor4.FillDirection = Resco.Controls.AdvancedList.FillDirection.LeftToRight;
            this.MapRow.GradientBackColor = gradientColor4;
            this.MapRow.Height = 32;
            this.MapRow.Name = "MapRow";
            // 
            // txtMapName
            // 
            this.txtMapName.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
            this.txtMapName.CellSource.ColumnIndex = 0;
            this.txtMapName.Location = new System.Drawing.Point(5, 0);
            this.txtMapName.Name = "txtMapName";
            this.txtMapName.Selectable = true;
            this.txtMapName.Size = new System.Drawing.Size(180, 32);
            this.txtMapName.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // txtCreationDate
            // 
            this.txtCreationDate.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
            this.txtCreationDate.CellSource.ColumnIndex = 3;
            this.txtCreationDate.Location = new System.Drawing.Point(183, 0);
            this.txtCreationDate.Name = "txtCreationDate";
            this.txtCreationDate.Size = new System.Drawing.Size(-1, 32);
            this.txtCreationDate.TextFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            // 
            // MapRowSelected
            // 
            this.MapRowSelected.CellTemplates.Add(this.textCell4);
            this.MapRowSelected.CellTemplates.Add(this.textCell5);
            this.MapRowSelected.CellTemplates.Add(this.separatorCell1);
            this.MapRowSelected.CellTemplates.Add(this.textCell6);
            this.MapRowSelected.CellTemplates.Add(this.btnExport);
            this.MapRowSelected.CellTemplates.Add(this.btnEdit);
            this.MapRowSelected.CellTemplates.Add(this.btnDelete);
            Resco.Controls.AdvancedList.GradientColor gradientColor5 = new Resco.Controls.AdvancedList.GradientColor();
            gradientColor5.ColorBottom = System.Drawing.Color.Gold;
            gradientColor5.ColorMiddle1 = System.Drawing.Color.Transparent;
            gradientColor5.ColorMiddle2 = System.Drawing.Color.Transparent;
            gradientColor5.ColorTop = System.Drawing.Color.DarkOrange;
            gradientColor5.FillDirection = Resco.Controls.AdvancedList.FillDirection.LeftToRight;
            this.MapRowSelected.GradientBackColor = gradientColor5;
            this.MapRowSelected.Height = 96;
            this.MapRowSelected.Name = "MapRowSelected";
            // 
            // textCell4
            // 
            this.textCell4.CellSource.ColumnIndex = 0;
            this.textCell4.Location = new System.Drawing.Point(5, 0);
            this.textCell4.Name = "mapName";
            this.textCell4.Size = new System.Drawing.Size(180, 25);
            this.textCell4.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // textCell5
            // 
            this.textCell5.CellSource.ColumnIndex = 3;
            this.textCell5.Location = new System.Drawing.Point(183, 0);
            this.textCell5.Name = "createDate";
            this.textCell5.Size = new System.Drawing.Size(-1, 25);
            this.textCell5.TextFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            // 
            // separatorCell1
            // 
            this.separatorCell1.BackColor = System.Drawing.Color.DimGray;
            this.separatorCell1.Location = new System.Drawing.Point(3, 25);
            this.separatorCell1.Name = null;
            this.separatorCell1.Size = new System.Drawing.Size(310, 1);
            // 
            // textCell6
            // 
            this.textCell6.CellSource.ColumnIndex = 1;
            this.textCell6.Location = new System.Drawing.Point(5, 25);
            this.textCell6.Name = "description";
            this.textCell6.Size = new System.Drawing.Size(-1, 20);
            this.textCell6.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            // 
            // btnExport
            // 
            this.btnExport.BorderColor = System.Drawing.Color.Transparent;
            this.btnExport.ImageAlignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
            this.btnExport.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnExport.ImageDefault")));
            this.btnExport.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnExport.ImagePressed")));
            this.btnExport.Location = new System.Drawing.Point(51, 45);
            this.btnExport.Name = null;
            this.btnExport.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnExport.PressedBorderColor = System.Drawing.Color.Transparent;
            this.btnExport.PressedForeColor = System.Drawing.Color.Transparent;
            this.btnExport.Selectable = true;
            this.btnExport.Size = new System.Drawing.Size(50, 50);
            this.btnExport.Text="Export";
            this.btnExport.TextAlignment = Resco.Controls.AdvancedList.Alignment.BottomCenter;
            // 
            // btnEdit
            // 
            this.btnEdit.BorderColor = System.Drawing.Color.Transparent;
            this.btnEdit.ImageAlignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
            this.btnEdit.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnEdit.ImageDefault")));
            this.btnEdit.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnEdit.ImagePressed")));
            this.btnEdit.Location = new System.Drawing.Point(138, 45);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnEdit.PressedBorderColor = System.Drawing.Color.Transparent;
            this.btnEdit.PressedForeColor = System.Drawing.Color.Transparent;
            this.btnEdit.Selectable = true;
            this.btnEdit.Size = new System.Drawing.Size(50, 50);
            this.btnEdit.Text="Edit";
            this.btnEdit.TextAlignment = Resco.Controls.AdvancedList.Alignment.BottomCenter;
            // 
            // btnDelete
            // 
            this.btnDelete.BorderColor = System.Drawing.Color.Transparent;
            this.btnDelete.ImageAlignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
            this.btnDelete.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnDelete.ImageDefault")));
            this.btnDelete.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnDelete.ImagePressed")));
            this.btnDelete.Location = new System.Drawing.Point(225, 45);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.PressedBackColor = System.Drawing.Color.Transparent;
            this.btnDelete.PressedBorderColor = System.Drawing.Color.Transparent;
            this.btnDelete.PressedForeColor = System.Drawing.Color.Transparent;
            this.btnDelete.Selectable = true;
            this.btnDelete.Size = new System.Drawing.Size(50, 50);
            this.btnDelete.Text="Delete";
            this.btnDelete.TextAlignment = Resco.Controls.AdvancedList.Alignment.BottomCenter;
            // 
            // toolbarControl
            // 
            this.toolbarControl.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbarControl.BackgroundImage")));
            this.toolbarControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbarControl.Items.Add(this.closeButton);
            this.toolbarControl.ItemsAlignment = Resco.Controls.CommonControls.Alignment.MiddleCenter;
            this.toolbarControl.Location = new System.Drawing.Point(0, 185);
            this.toolbarControl.Name = "toolbarControl";
            this.toolbarControl.SelectedIndex = -1;
            this.toolbarControl.Size = new System.Drawing.Size(337, 29);
            this.toolbarControl.TabIndex = 2;
            this.toolbarControl.TouchSensitivity = 15;
            this.toolbarControl.ItemEntered += new System.EventHandler(this.ToolbarClick);
            // 
            // closeButton
            // 
            this.closeButton.CustomSize = new System.Drawing.Size(42, 41);
            this.closeButton.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("closeButton.ImageDefault")));
            this.closeButton.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("closeButton.ImagePressed")));
            this.closeButton.Name = "ToolbarItem1";
            this.closeButton.Text = "Close";
            this.closeButton.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.PushButton;
            // 
            // MapsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(337, 214);
            this.ControlBox = false;
            this.Controls.Add(this.toolbarControl);
            this.Controls.Add(this.advancedListMaps);
            this.Name = "MapsScreen";
            this.Text = "FRS Field Layout";
            this.Resize += new System.EventHandler(this.MapsScreen_Resize);
            this.advancedListMaps.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Reads both activation values from SystemData before loading the maps. Resource labels
        /// are not set here; they are applied only in MapsScreen_Resize.
        /// </summary>
        public MapsScreen()
        {
            InitializeComponent();
            _database = FrsDatabase.Instance;
            _mapSorter = new MapSorter();
            string activationCode = SystemData.Instance.FieldLayoutActivationCode;
            string regNum = SystemData.Instance.FieldLayoutRegistrationNumber;
            // Demo mode is decided once, when the screen is built. Activating the product later
            // does not affect an open screen.
            _inDemoMode = !ProductActivation.IsFieldLayoutActivated(regNum,activationCode);
            // May show the sync tooltip and block with a wait cursor while the directory is
            // synced, all before the constructor returns.
            LoadMaps();
        }

        /// <summary>
        /// Sets the window title, the header row text and the edit and delete button captions. The
        /// export caption keeps whatever text the current template carries.
        /// </summary>
        private void SetLabelsFromResource()
        {
            Text = FrsFieldLayout.GetResourceString("FrsPlotLayout");
            // A one-element array, matching the single string the designer gives the header row.
            advancedListMaps.HeaderRow.StringData = new[]
                                                       {
                                                        FrsFieldLayout.GetResourceString("MapsListLabel")
                                                       };
            // The cast yields null if the loaded layout puts a different cell type at this index.
            // In that case the label is left unchanged.
            var editCell = advancedListMaps.Templates[SelectedMapTemplateIndex][EditButtonIndex] as ButtonCell;
            if (editCell != null)
            {
                editCell.Text = FrsFieldLayout.GetResourceString("EditLabel");
            }
            var deleteCell = advancedListMaps.Templates[SelectedMapTemplateIndex][DeleteButtonIndex] as ButtonCell;
            if (deleteCell != null)
            {
                deleteCell.Text = FrsFieldLayout.GetResourceString("DeleteLabel");
            }
        }

        #region Data Loading/Manipulation

        /// <summary>
        /// Public, so it can be called to reload. Because it uses DoNextSort, the same call the
        /// sort button makes, a reload also steps the sort order rather than keeping it.
        /// </summary>
        public void LoadMaps()
        {
            _maps = _database.System.GetMapsAsList();

            //So list has to be in the same order as the map's in the directory they are read from so if one is
            //deleted it can be deleted in both!
            var mapsListFolder = new List<string>(MapDatabaseHelper.MapDirectoryMapsList);

            //Make sure all maps in the directory are accounted for.
            if (_maps.Count != mapsListFolder.Count)
            {
                //We popup a tooltip 'cause somehow it's better looking than a full form.
                var tooltip = new Resco.Controls.OutlookControls.ToolTip();
                tooltip.Top = Top - advancedListMaps.HeaderHeight;
                tooltip.Left = 0;
                tooltip.Width = advancedListMaps.Width;
                tooltip.Height = advancedListMaps.Height - advancedListMaps.HeaderHeight;
                tooltip.Text = FrsFieldLayout.GetResourceString("MapScreenSyncMessage");
                tooltip.TextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
                tooltip.Show();

                // The sync runs on the UI thread, so the wait cursor and tooltip are the only
                // feedback until it finishes.
                Cursor.Current = Cursors.WaitCursor;
                var readOnlyMapsList = new ReadOnlyCollection<MapInfo>(_maps);
                // The database list is passed read-only, and the folder list is the copy made
                // above, so neither is changed through _maps.
                MapDatabaseHelper.SyncMapsDirectoryToSystemDatabase(readOnlyMapsList, mapsListFolder);
                Cursor.Current = Cursors.Default;

                tooltip.Hide();
                tooltip.Dispose();

                // Read again so the list reflects what the sync changed.
                _maps = _database.System.GetMapsAsList();
            }

            // Sorted before the sort label is updated, so the label shows the order actually
            // applied.
            ReadOnlyCollection<MapInfo> maps = _mapSorter.DoNextSort(new ReadOnlyCollection<MapInfo>(_maps));
            // Copied back into a List because other code needs a mutable list: FindIndex in add
            // and indexed assignment in edit.
            _maps = new List<MapInfo>(maps);

            UpdateSortTypeLabel();
            // Binding happens last so the list shows the sorted order.
            ReloadAdvancedListData();
        }

        private void ReloadAdvancedListData()
        {
            // Redraw is suspended so rebinding the list repaints it only once.
            advancedListMaps.SuspendRedraw();
            advancedListMaps.DataSource = _maps;
            advancedListMaps.ResumeRedraw();
        }

        /// <summary>
        /// Each known sort type maps to one resource string. A type not listed leaves the builder
        /// empty, so the label becomes an empty string.
        /// </summary>
        private void UpdateSortTypeLabel()
        {
            var sb = new StringBuilder();
            switch (_mapSorter.CurrentMapSortType)
            {
                case MapSortType.NameAscending:
                    sb.Append(FrsFieldLayout.GetResourceString("MapNameAscendingSortLabel"));
                    break;
                case MapSortType.NameDescending:
                    sb.Append(FrsFieldLayout.GetResourceString("MapNameDescendingSortLabel"));
                    break;
                case MapSortType.NewestDate:
                    sb.Append(FrsFieldLayout.GetResourceString("MapNewestSortLabel"));
                    break;
                case MapSortType.OldestDate:
                    sb.Append(FrsFieldLayout.GetResourceString("MapOldestSortLabel"));
                    break;
            }

            // The designer sets this cell's constant text to "A-Z". That text is replaced here,
            // and again after any XML layout reload that resets it.
            var cell = advancedListMaps.Templates[HeaderTemplateIndex][SortLabelIndex] as TextCell;
            if (cell != null)
            {
                cell.CellSource.ConstantData = sb.ToString();
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// For example, tapping Edit in the expanded row gives CellIndex 5 and that row's RowIndex,
        /// so the map at _maps[RowIndex] is passed on. Header taps give 1 or 3, and for those
        /// RowIndex is not read.
        /// </summary>
        private void MapsListButtonClick(object sender, CellEventArgs e)
        {
            switch (e.CellIndex)
            {
                case SortButtonIndex:
                    HandleSortButtonClicked();
                    // The label is refreshed here because HandleSortButtonClicked does not do it
                    // itself.
                    UpdateSortTypeLabel();
                    break;
                case AddNewMapButtonIndex:
                    HandleAddNewMapClicked();
                    break;
                case EditButtonIndex:
                    // RowIndex is used directly as an index into _maps, because _maps is the list
                    // bound as DataSource. Any change to _maps must be followed by
                    // ReloadAdvancedListData, or rows and maps fall out of step.
                    HandleEditMapClicked(_maps[e.RowIndex],e.RowIndex);
                    break;
                case DeleteButtonIndex:
                    HandleDeleteMapClick(_maps[e.RowIndex]);
                    break;
                case ExportButtonIndex:
                    HandleExportButtonClick(_maps[e.RowIndex]);
                    break;
            }
        }

        private void HandleExportButtonClick(MapInfo mapInfo)
        {
            // The check comes before the wait cursor is set, so the cursor never needs resetting
            // on this path.
            if (_inDemoMode)
            {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("ExportNotAllowedInDemoMessage"));
                return;
            }
            // On success the wait cursor stays on until the export screen has been built.
            // ConnectAndSync clears it on failure.
            Cursor.Current = Cursors.WaitCursor;
            bool connectSuccessful = ConnectAndSync(mapInfo);
            if (!connectSuccessful)
            {
                return;
            }
            // Shown modally, so the disconnect below runs only after the export screen closes.
            var exportScreen = new ExportScreen {Owner = this};
            Cursor.Current = Cursors.Default;
            exportScreen.ShowDialog();
            exportScreen.Dispose();

            // ConnectAndSync left the map database connected for the export screen, so it is
            // closed here.
            _database.Map.Disconnect();
        }

        #endregion

        /// <summary>
        /// Reorders the in-memory _maps only. The databases are not read again.
        /// </summary>
        public void HandleSortButtonClicked()
        {           
            ReadOnlyCollection<MapInfo> maps = _mapSorter.DoNextSort(new ReadOnlyCollection<MapInfo>(_maps));
            _maps = new List<MapInfo>(maps);
            
            ReloadAdvancedListData();
        }

        /// <summary>
        /// On OK, creates the map, opens the spatial screen for it, rereads and re-sorts the list,
        /// and selects the new row. On Cancel, only the details screen is disposed.
        /// </summary>
        public void HandleAddNewMapClicked()
        {
            Cursor.Current = Cursors.WaitCursor;
            var mapDetailsScreen = new MapDetailsScreen {Owner = this};
            Cursor.Current = Cursors.Default;
            DialogResult result = mapDetailsScreen.ShowDialog();
            if (result == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                // The map is built from the details screen's Map, which stays readable until that
                // screen is disposed at the end of this method.
                MapDatabaseHelper.CreateNewMap(mapDetailsScreen.Map);
                var spatialScreen = new MapSpatialScreen {Owner = this};
                Cursor.Current = Cursors.Default;
                spatialScreen.ShowDialog();
                spatialScreen.Dispose();

                _maps = _database.System.GetMapsAsList();

                // After add or delete, the current sort is applied again instead of stepping to
                // the next one, so the user's chosen order is kept.
                ReadOnlyCollection<MapInfo> maps = _mapSorter.DoCurrentSort(new ReadOnlyCollection<MapInfo>(_maps));
                _maps = new List<MapInfo>(maps);

                ReloadAdvancedListData();

                //Set the selected map in the Advanced List to the just created Map.
                int index = _maps.FindIndex(m => m.Name == mapDetailsScreen.Map.Name);
                if (index != -1)
                {
                    // DataRows lines up with _maps here only because the list was just rebound
                    // from it.
                    advancedListMaps.SelectedRow = advancedListMaps.DataRows[index];
                }
                // The map database is closed once the new map's spatial screen has been dismissed.
                _database.Map.Disconnect();
            }
            mapDetailsScreen.Dispose();
        }

        /// <summary>
        /// mapListIndex is the row index from the button event, so it points at mapInfo's slot in
        /// _maps.
        /// </summary>
        private void HandleEditMapClicked(MapInfo mapInfo,int mapListIndex)
        {
            // In demo mode, only the map whose name equals the DemoMapName resource string may be
            // edited.
            if (_inDemoMode && mapInfo.Name != FrsFieldLayout.GetResourceString("DemoMapName"))
            {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("DemoMapOnlyMessage"));
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            bool connectSuccessful = ConnectAndSync(mapInfo);
            if (!connectSuccessful)
            {
                return;
            }

            var spatialScreen = new MapSpatialScreen {Owner = this};
            Cursor.Current = Cursors.Default;
            spatialScreen.ShowDialog();
            spatialScreen.Dispose();

            // The row is looked up again by the name held in the map database and replaced at the
            // same index. The list is not re-sorted, so the edited map keeps its position.
            string name = _database.Map.ReadMapRecord().Name;
            // Only this one entry is refreshed from the system database. Other rows keep their
            // earlier data.
            MapInfo mapInfoRecord = _database.System.ReadMapInfoRecord(name);
            _maps[mapListIndex] = mapInfoRecord;
            // Disconnected after both reads, since ReadMapRecord needs the connection.
            _database.Map.Disconnect();
            ReloadAdvancedListData();
        }

        /// <summary>
        /// Returns true with the map database still connected, and the caller must disconnect it.
        /// Each failure path resets the cursor before returning false, so callers can simply
        /// return.
        /// </summary>
        private bool ConnectAndSync(MapInfo mapInfo)
        {
            try
            {
                // Only one map database connection is held at a time, so any earlier one is closed
                // first.
                if (_database.Map.IsConnected)
                {
                    _database.Map.Disconnect();
                }
                _database.Map.Connect(mapInfo.Path);

                if (_database.Map.IsOlderDatabase)
                {
                    FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("MapVersionOlderMessage"));
                    Cursor.Current = Cursors.Default;
                    return false;
                }
            }
            catch (DatabaseException dbe)
            {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("MapConnectionFailureMessage"));
                ErrorLogger.WriteErrorToLog("DatabaseException", dbe.Message, dbe.StackTrace);
                Cursor.Current = Cursors.Default;
                return false;
            }

            // A separate try, so a failure here shows the sync error message rather than the
            // connection failure message.
            try
            {
                Map map = _database.Map.ReadMapRecord();
                // The system database record is the one kept. The map's own name and description
                // are overwritten to match it, and the map is written only when they differ.
                if (map.Name != mapInfo.Name || map.Description != mapInfo.Description)
                {
                    map.Name = mapInfo.Name;
                    map.Description = mapInfo.Description;
                    _database.Map.UpdateMap(map);
                }
                return true;
            }
            catch (DatabaseException dbe)
            {
                FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("MapSystemDatabaseSyncError"));
                ErrorLogger.WriteErrorToLog("DatabaseException", dbe.Message, dbe.StackTrace);
                Cursor.Current = Cursors.Default;
                return false;
            }
        }

        /// <summary>
        /// Asks for confirmation first; any answer other than Yes leaves everything unchanged.
        /// </summary>
        private void HandleDeleteMapClick(MapInfo map)
        {
            DialogResult result = FrsFieldLayout.DisplayYesNoConfirmation(
                FrsFieldLayout.GetResourceString("MapScreenDeleteMapConfirmationMessage"));
            if (result == DialogResult.Yes)
            {
                try
                {
                    // An IOException is reported and logged, and the list is reread below either
                    // way, so it shows whatever the delete left behind.
                    MapDatabaseHelper.DeleteMap(map);
                }
                catch (IOException ioe)
                {
                    FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("MapScreenDeleteMapErrorMessage"));
                    ErrorLogger.WriteErrorToLog("IOException", ioe.Message, ioe.StackTrace);
                }
                
                // Reread from the system database instead of removing the row locally, then
                // re-sorted with the current sort.
                _maps = _database.System.GetMapsAsList();

                ReadOnlyCollection<MapInfo> maps = _mapSorter.DoCurrentSort(new ReadOnlyCollection<MapInfo>(_maps));
                _maps = new List<MapInfo>(maps);

                ReloadAdvancedListData();
            }
        }

        /// <summary>
        /// Raised by ItemEntered. A SelectedIndex of -1 or any other index does nothing.
        /// </summary>
        private void ToolbarClick(object sender, EventArgs e)
        {
            // The toolbar holds only the close item, at index 0.
            int selectedIndex = toolbarControl.SelectedIndex;
            switch (selectedIndex)
            {
                case CloseButtonIndex:
                    Close();
                    break;
            }
        }

        #region Screen Layout/Orientation

        /// <summary>
        /// Runs on every resize, not only on an orientation change, and reloads the layout each
        /// time.
        /// </summary>
        private void MapsScreen_Resize(object sender, EventArgs e)
        {
            if (SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 ||
                SystemSettings.ScreenOrientation == ScreenOrientation.Angle180)
            {
                // Angle0 and Angle180 are portrait, so they get the 240x320 layout. LoadXml
                // replaces the templates, which is why the labels are set again afterwards.
                advancedListMaps.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, Template240X320File));
            }
            else
            {
                // Angle90 and Angle270 are landscape and get the 320x240 layout.
                advancedListMaps.LoadXml(Path.Combine(FrsFieldLayout.TemplatesDirectory, Template320X240File));
            }


            // Text is reapplied after every template reload, because the XML layouts carry their
            // own cell text.
            SetLabelsFromResource();

        }

        #endregion
    }
}
