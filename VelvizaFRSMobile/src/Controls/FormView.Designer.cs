namespace Velviza.FRS.Mobile.Controls
{
	partial class FormView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormView));
			this.imageListEdit = new System.Windows.Forms.ImageList();
			this.imageListArrows = new System.Windows.Forms.ImageList();
			this._traitList = new Resco.Controls.AdvancedList.AdvancedList();
			this.traitsScrollBar = new Resco.Controls.ScrollBar.VScrollBar();
			this.scrollBarTrack1 = new Resco.Controls.ScrollBar.ScrollBarTrack();
			this.scrollBarThumb1 = new Resco.Controls.ScrollBar.ScrollBarThumb();
			this.HeaderTemplate = new Resco.Controls.AdvancedList.RowTemplate();
			this.textCell1 = new Resco.Controls.AdvancedList.TextCell();
			this.TraitRow = new Resco.Controls.AdvancedList.RowTemplate();
			this.textCell2 = new Resco.Controls.AdvancedList.TextCell();
			this.textCell3 = new Resco.Controls.AdvancedList.TextCell();
			this.TraitRowSelected = new Resco.Controls.AdvancedList.RowTemplate();
			this.textCell4 = new Resco.Controls.AdvancedList.TextCell();
			this.textCell5 = new Resco.Controls.AdvancedList.TextCell();
			this.imageCell1 = new Resco.Controls.AdvancedList.ImageCell();
			this.imageCell2 = new Resco.Controls.AdvancedList.ImageCell();
			this.imageCell3 = new Resco.Controls.AdvancedList.ImageCell();
			this.TraitTopRowSelected = new Resco.Controls.AdvancedList.RowTemplate();
			this.textCell6 = new Resco.Controls.AdvancedList.TextCell();
			this.textCell7 = new Resco.Controls.AdvancedList.TextCell();
			this.imageCell4 = new Resco.Controls.AdvancedList.ImageCell();
			this.imageCell5 = new Resco.Controls.AdvancedList.ImageCell();
			this.TraitBottomRowSelected = new Resco.Controls.AdvancedList.RowTemplate();
			this.textCell8 = new Resco.Controls.AdvancedList.TextCell();
			this.textCell9 = new Resco.Controls.AdvancedList.TextCell();
			this.imageCell6 = new Resco.Controls.AdvancedList.ImageCell();
			this.imageCell7 = new Resco.Controls.AdvancedList.ImageCell();
			this.TraitRowEditSelected = new Resco.Controls.AdvancedList.RowTemplate();
			this.textCell10 = new Resco.Controls.AdvancedList.TextCell();
			this.imageCell8 = new Resco.Controls.AdvancedList.ImageCell();
			this.imageCell9 = new Resco.Controls.AdvancedList.ImageCell();
			this.TraitTopRowEditSelected = new Resco.Controls.AdvancedList.RowTemplate();
			this.textCell11 = new Resco.Controls.AdvancedList.TextCell();
			this.imageCell10 = new Resco.Controls.AdvancedList.ImageCell();
			this.TraitBottomRowEditSelected = new Resco.Controls.AdvancedList.RowTemplate();
			this.textCell12 = new Resco.Controls.AdvancedList.TextCell();
			this.imageCell11 = new Resco.Controls.AdvancedList.ImageCell();
			this._txtData = new System.Windows.Forms.TextBox();
			this._identifierList = new Resco.Controls.AdvancedList.AdvancedList();
			this.identifiersScrollBar = new Resco.Controls.ScrollBar.VScrollBar();
			this.HeaderTemplate2 = new Resco.Controls.AdvancedList.RowTemplate();
			this.textCellIdentifiersHeaderTitle = new Resco.Controls.AdvancedList.TextCell();
			this.RowTemplate = new Resco.Controls.AdvancedList.RowTemplate();
			this.textCell14 = new Resco.Controls.AdvancedList.TextCell();
			this.textCell15 = new Resco.Controls.AdvancedList.TextCell();
			this.imageCell12 = new Resco.Controls.AdvancedList.ImageCell();
			this.imageCell13 = new Resco.Controls.AdvancedList.ImageCell();
			this.TopRowTemplate = new Resco.Controls.AdvancedList.RowTemplate();
			this.textCell16 = new Resco.Controls.AdvancedList.TextCell();
			this.textCell17 = new Resco.Controls.AdvancedList.TextCell();
			this.imageCell14 = new Resco.Controls.AdvancedList.ImageCell();
			this.BottomRowTemplate = new Resco.Controls.AdvancedList.RowTemplate();
			this.textCell18 = new Resco.Controls.AdvancedList.TextCell();
			this.textCell19 = new Resco.Controls.AdvancedList.TextCell();
			this.imageCell15 = new Resco.Controls.AdvancedList.ImageCell();
			this._datePicker = new System.Windows.Forms.DateTimePicker();
			this._calendar = new System.Windows.Forms.MonthCalendar();
			this._calendarButton = new Resco.Controls.OutlookControls.ImageButton();
			this.imageListArrowsVga = new System.Windows.Forms.ImageList();
			this.imageListEditVga = new System.Windows.Forms.ImageList();
			this._traitList.SuspendLayout();
			this._identifierList.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._calendarButton)).BeginInit();
			this.SuspendLayout();
			// 
			// imageListEdit
			// 
			this.imageListEdit.ImageSize = new System.Drawing.Size(28, 27);
			this.imageListEdit.Images.Clear();
			this.imageListEdit.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			// 
			// imageListArrows
			// 
			this.imageListArrows.ImageSize = new System.Drawing.Size(32, 16);
			this.imageListArrows.Images.Clear();
			this.imageListArrows.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.imageListArrows.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.imageListArrows.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
			this.imageListArrows.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
			// 
			// _traitList
			// 
			this._traitList.Controls.Add(this.traitsScrollBar);
			this._traitList.DataRows.Clear();
			this._traitList.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.LightGray, Resco.Controls.AdvancedList.FillDirection.Vertical);
			this._traitList.HeaderRow = new Resco.Controls.AdvancedList.HeaderRow(0, new string[] {
            resources.GetString("_traitList.HeaderRow")});
			this._traitList.KeyNavigation = true;
			this._traitList.Location = new System.Drawing.Point(0, 82);
			this._traitList.Name = "_traitList";
			this._traitList.ScrollBar = this.traitsScrollBar;
			this._traitList.ScrollbarOverlap = false;
			this._traitList.ScrollbarWidth = 7;
			this._traitList.SelectedTemplateIndex = 1;
			this._traitList.ShowHeader = true;
			this._traitList.Size = new System.Drawing.Size(250, 106);
			this._traitList.TabIndex = 0;
			this._traitList.TabStop = false;
			this._traitList.Templates.Add(this.HeaderTemplate);
			this._traitList.Templates.Add(this.TraitRow);
			this._traitList.Templates.Add(this.TraitRowSelected);
			this._traitList.Templates.Add(this.TraitTopRowSelected);
			this._traitList.Templates.Add(this.TraitBottomRowSelected);
			this._traitList.Templates.Add(this.TraitRowEditSelected);
			this._traitList.Templates.Add(this.TraitTopRowEditSelected);
			this._traitList.Templates.Add(this.TraitBottomRowEditSelected);
			this._traitList.TouchScrolling = true;
			this._traitList.HeaderClick += new Resco.Controls.AdvancedList.CellEventHandler(this.TraitListHeaderClick);
			this._traitList.Scroll += new System.EventHandler(this.OnTraitListScroll);
			this._traitList.Click += new System.EventHandler(this.OnTraitListClick);
			this._traitList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTraitListKeyPress);
			this._traitList.ActiveRowChanged += new System.EventHandler(this.OnTraitListActiveRowChanged);
			this._traitList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTraitListKeyDown);
			this._traitList.CellClick += new Resco.Controls.AdvancedList.CellEventHandler(this.TraitListCellClick);
			// 
			// traitsScrollBar
			// 
			this.traitsScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.traitsScrollBar.ArrowButtonsLayout = Resco.Controls.ScrollBar.ScrollBarArrowButtonsLayout.Hidden;
			this.traitsScrollBar.BackColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.traitsScrollBar.ExtensionWidth = 7;
			this.traitsScrollBar.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.traitsScrollBar.HighTrack = this.scrollBarTrack1;
			this.traitsScrollBar.LargeChange = 1;
			this.traitsScrollBar.Location = new System.Drawing.Point(243, 22);
			this.traitsScrollBar.LowTrack = this.scrollBarTrack1;
			this.traitsScrollBar.Maximum = 0;
			this.traitsScrollBar.Name = "traitsScrollBar";
			this.traitsScrollBar.Size = new System.Drawing.Size(7, 84);
			this.traitsScrollBar.TabIndex = 7;
			this.traitsScrollBar.TabStop = false;
			this.traitsScrollBar.Thumb = this.scrollBarThumb1;
			// 
			// scrollBarTrack1
			// 
			this.scrollBarTrack1.BorderColor = System.Drawing.Color.Gray;
			this.scrollBarTrack1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.None;
			this.scrollBarTrack1.Color = System.Drawing.Color.Transparent;
			this.scrollBarTrack1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Gray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.LightGray, 50, 50, Resco.Controls.ScrollBar.FillDirection.Vertical);
			// 
			// scrollBarThumb1
			// 
			this.scrollBarThumb1.BorderColor = System.Drawing.Color.Silver;
			this.scrollBarThumb1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.Rounded;
			this.scrollBarThumb1.Color = System.Drawing.Color.FromArgb(83, 159, 31);
			this.scrollBarThumb1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Controls.ScrollBar.FillDirection.Vertical);
			this.scrollBarThumb1.GripColor = System.Drawing.Color.FromArgb(83, 159, 31);
			this.scrollBarThumb1.GripStyle = Resco.Controls.ScrollBar.ScrollBarThumb.ScrollBarThumbGripStyle.None;
			// 
			// HeaderTemplate
			// 
			this.HeaderTemplate.CellTemplates.Add(this.textCell1);
			this.HeaderTemplate.ForeColor = System.Drawing.Color.White;
			this.HeaderTemplate.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.FromArgb(137, 221, 100), System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(83, 159, 31), Resco.Controls.AdvancedList.FillDirection.Vertical);
			this.HeaderTemplate.Height = 22;
			this.HeaderTemplate.Name = "HeaderTemplate";
			// 
			// textCell1
			// 
			this.textCell1.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleCenter;
			this.textCell1.Location = new System.Drawing.Point(0, 0);
			this.textCell1.Name = "HeaderText";
			this.textCell1.Size = new System.Drawing.Size(-1, 22);
			this.textCell1.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			// 
			// TraitRow
			// 
			this.TraitRow.BackColor = System.Drawing.Color.LightGray;
			this.TraitRow.CellTemplates.Add(this.textCell2);
			this.TraitRow.CellTemplates.Add(this.textCell3);
			this.TraitRow.Height = 32;
			this.TraitRow.Name = "TraitRow";
			// 
			// textCell2
			// 
			this.textCell2.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
			this.textCell2.Location = new System.Drawing.Point(0, 0);
			this.textCell2.Name = "TraitName";
			this.textCell2.Selectable = true;
			this.textCell2.Size = new System.Drawing.Size(80, 32);
			this.textCell2.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			// 
			// textCell3
			// 
			this.textCell3.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
			this.textCell3.FormatString = "{0}  ";
			this.textCell3.Location = new System.Drawing.Point(80, 0);
			this.textCell3.Name = "TraitValue";
			this.textCell3.Size = new System.Drawing.Size(-1, 32);
			this.textCell3.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			// 
			// TraitRowSelected
			// 
			this.TraitRowSelected.BackColor = System.Drawing.Color.Transparent;
			this.TraitRowSelected.CellTemplates.Add(this.textCell4);
			this.TraitRowSelected.CellTemplates.Add(this.textCell5);
			this.TraitRowSelected.CellTemplates.Add(this.imageCell1);
			this.TraitRowSelected.CellTemplates.Add(this.imageCell2);
			this.TraitRowSelected.CellTemplates.Add(this.imageCell3);
			this.TraitRowSelected.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Orange, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkOrange, Resco.Controls.AdvancedList.FillDirection.Vertical);
			this.TraitRowSelected.Height = 36;
			this.TraitRowSelected.Name = "TraitRowSelected";
			// 
			// textCell4
			// 
			this.textCell4.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
			this.textCell4.Location = new System.Drawing.Point(32, 0);
			this.textCell4.Name = "TraitName";
			this.textCell4.Size = new System.Drawing.Size(105, 36);
			this.textCell4.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			// 
			// textCell5
			// 
			this.textCell5.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
			this.textCell5.FormatString = "{0}  ";
			this.textCell5.Location = new System.Drawing.Point(160, 0);
			this.textCell5.Name = "TraitValue";
			this.textCell5.Size = new System.Drawing.Size(-1, 36);
			this.textCell5.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			// 
			// imageCell1
			// 
			this.imageCell1.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleCenter;
			this.imageCell1.CellSource.ConstantData = "0";
			this.imageCell1.ImageIndex = 0;
			this.imageCell1.ImageListIndex = 0;
			this.imageCell1.Location = new System.Drawing.Point(129, 3);
			this.imageCell1.Name = "EditButton";
			this.imageCell1.Size = new System.Drawing.Size(30, 30);
			this.imageCell1.TransparentColor = System.Drawing.Color.White;
			// 
			// imageCell2
			// 
			this.imageCell2.Alignment = Resco.Controls.AdvancedList.Alignment.BottomCenter;
			this.imageCell2.CellSource.ConstantData = "2";
			this.imageCell2.ImageIndex = 2;
			this.imageCell2.ImageList = this.imageListArrows;
			this.imageCell2.ImageListIndex = 2;
			this.imageCell2.Location = new System.Drawing.Point(0, 0);
			this.imageCell2.Name = "UpArrow";
			this.imageCell2.Size = new System.Drawing.Size(32, 16);
			// 
			// imageCell3
			// 
			this.imageCell3.Alignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
			this.imageCell3.CellSource.ConstantData = "3";
			this.imageCell3.ImageIndex = 3;
			this.imageCell3.ImageList = this.imageListArrows;
			this.imageCell3.ImageListIndex = 3;
			this.imageCell3.Location = new System.Drawing.Point(0, 16);
			this.imageCell3.Name = "DownArrow";
			this.imageCell3.Size = new System.Drawing.Size(32, 16);
			// 
			// TraitTopRowSelected
			// 
			this.TraitTopRowSelected.BackColor = System.Drawing.Color.Transparent;
			this.TraitTopRowSelected.CellTemplates.Add(this.textCell6);
			this.TraitTopRowSelected.CellTemplates.Add(this.textCell7);
			this.TraitTopRowSelected.CellTemplates.Add(this.imageCell4);
			this.TraitTopRowSelected.CellTemplates.Add(this.imageCell5);
			this.TraitTopRowSelected.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Orange, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkOrange, Resco.Controls.AdvancedList.FillDirection.Vertical);
			this.TraitTopRowSelected.Height = 36;
			this.TraitTopRowSelected.Name = "TraitTopRowSelected";
			// 
			// textCell6
			// 
			this.textCell6.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
			this.textCell6.Location = new System.Drawing.Point(32, 0);
			this.textCell6.Name = "TraitName";
			this.textCell6.Size = new System.Drawing.Size(105, 36);
			this.textCell6.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			// 
			// textCell7
			// 
			this.textCell7.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
			this.textCell7.FormatString = "{0}  ";
			this.textCell7.Location = new System.Drawing.Point(160, 0);
			this.textCell7.Name = "TraitValue";
			this.textCell7.Size = new System.Drawing.Size(-1, 36);
			this.textCell7.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			// 
			// imageCell4
			// 
			this.imageCell4.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleCenter;
			this.imageCell4.CellSource.ConstantData = "0";
			this.imageCell4.ImageIndex = 0;
			this.imageCell4.ImageListIndex = 0;
			this.imageCell4.Location = new System.Drawing.Point(129, 3);
			this.imageCell4.Name = "EditButton";
			this.imageCell4.Size = new System.Drawing.Size(30, 30);
			this.imageCell4.TransparentColor = System.Drawing.Color.White;
			// 
			// imageCell5
			// 
			this.imageCell5.Alignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
			this.imageCell5.CellSource.ConstantData = "3";
			this.imageCell5.ImageIndex = 3;
			this.imageCell5.ImageList = this.imageListArrows;
			this.imageCell5.ImageListIndex = 3;
			this.imageCell5.Location = new System.Drawing.Point(0, 16);
			this.imageCell5.Name = "DownArrow";
			this.imageCell5.Size = new System.Drawing.Size(32, 16);
			// 
			// TraitBottomRowSelected
			// 
			this.TraitBottomRowSelected.BackColor = System.Drawing.Color.Transparent;
			this.TraitBottomRowSelected.CellTemplates.Add(this.textCell8);
			this.TraitBottomRowSelected.CellTemplates.Add(this.textCell9);
			this.TraitBottomRowSelected.CellTemplates.Add(this.imageCell6);
			this.TraitBottomRowSelected.CellTemplates.Add(this.imageCell7);
			this.TraitBottomRowSelected.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Orange, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkOrange, Resco.Controls.AdvancedList.FillDirection.Vertical);
			this.TraitBottomRowSelected.Height = 36;
			this.TraitBottomRowSelected.Name = "TraitBottomRowSelected";
			// 
			// textCell8
			// 
			this.textCell8.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
			this.textCell8.Location = new System.Drawing.Point(32, 0);
			this.textCell8.Name = "TraitName";
			this.textCell8.Size = new System.Drawing.Size(105, 36);
			this.textCell8.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			// 
			// textCell9
			// 
			this.textCell9.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
			this.textCell9.FormatString = "{0}  ";
			this.textCell9.Location = new System.Drawing.Point(160, 0);
			this.textCell9.Name = "TraitValue";
			this.textCell9.Size = new System.Drawing.Size(-1, 36);
			this.textCell9.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			// 
			// imageCell6
			// 
			this.imageCell6.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleCenter;
			this.imageCell6.CellSource.ConstantData = "0";
			this.imageCell6.ImageIndex = 0;
			this.imageCell6.ImageListIndex = 0;
			this.imageCell6.Location = new System.Drawing.Point(129, 3);
			this.imageCell6.Name = "EditButton";
			this.imageCell6.Size = new System.Drawing.Size(30, 30);
			this.imageCell6.TransparentColor = System.Drawing.Color.White;
			// 
			// imageCell7
			// 
			this.imageCell7.Alignment = Resco.Controls.AdvancedList.Alignment.BottomCenter;
			this.imageCell7.CellSource.ConstantData = "2";
			this.imageCell7.ImageIndex = 2;
			this.imageCell7.ImageList = this.imageListArrows;
			this.imageCell7.ImageListIndex = 2;
			this.imageCell7.Location = new System.Drawing.Point(0, 0);
			this.imageCell7.Name = "UpArrow";
			this.imageCell7.Size = new System.Drawing.Size(32, 16);
			// 
			// TraitRowEditSelected
			// 
			this.TraitRowEditSelected.CellTemplates.Add(this.textCell10);
			this.TraitRowEditSelected.CellTemplates.Add(this.imageCell8);
			this.TraitRowEditSelected.CellTemplates.Add(this.imageCell9);
			this.TraitRowEditSelected.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Orange, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkOrange, Resco.Controls.AdvancedList.FillDirection.Horizontal);
			this.TraitRowEditSelected.Height = 34;
			this.TraitRowEditSelected.Name = "TraitRowEditSelected";
			// 
			// textCell10
			// 
			this.textCell10.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
			this.textCell10.CustomizeCell = true;
			this.textCell10.Location = new System.Drawing.Point(32, 0);
			this.textCell10.Name = "TraitName";
			this.textCell10.Size = new System.Drawing.Size(105, 36);
			this.textCell10.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			// 
			// imageCell8
			// 
			this.imageCell8.Alignment = Resco.Controls.AdvancedList.Alignment.BottomCenter;
			this.imageCell8.CellSource.ConstantData = "2";
			this.imageCell8.ImageIndex = 2;
			this.imageCell8.ImageList = this.imageListArrows;
			this.imageCell8.ImageListIndex = 2;
			this.imageCell8.Location = new System.Drawing.Point(0, 0);
			this.imageCell8.Name = "UpArrow";
			this.imageCell8.Size = new System.Drawing.Size(32, 16);
			// 
			// imageCell9
			// 
			this.imageCell9.Alignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
			this.imageCell9.CellSource.ConstantData = "3";
			this.imageCell9.ImageIndex = 3;
			this.imageCell9.ImageList = this.imageListArrows;
			this.imageCell9.ImageListIndex = 3;
			this.imageCell9.Location = new System.Drawing.Point(0, 16);
			this.imageCell9.Name = "DownArrow";
			this.imageCell9.Size = new System.Drawing.Size(32, 16);
			// 
			// TraitTopRowEditSelected
			// 
			this.TraitTopRowEditSelected.CellTemplates.Add(this.textCell11);
			this.TraitTopRowEditSelected.CellTemplates.Add(this.imageCell10);
			this.TraitTopRowEditSelected.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Orange, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkOrange, Resco.Controls.AdvancedList.FillDirection.Horizontal);
			this.TraitTopRowEditSelected.Height = 34;
			this.TraitTopRowEditSelected.Name = "TraitTopRowEditSelected";
			// 
			// textCell11
			// 
			this.textCell11.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
			this.textCell11.CustomizeCell = true;
			this.textCell11.Location = new System.Drawing.Point(32, 0);
			this.textCell11.Name = "TraitName";
			this.textCell11.Size = new System.Drawing.Size(105, 36);
			this.textCell11.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			// 
			// imageCell10
			// 
			this.imageCell10.Alignment = Resco.Controls.AdvancedList.Alignment.TopCenter;
			this.imageCell10.CellSource.ConstantData = "3";
			this.imageCell10.ImageIndex = 3;
			this.imageCell10.ImageList = this.imageListArrows;
			this.imageCell10.ImageListIndex = 3;
			this.imageCell10.Location = new System.Drawing.Point(0, 16);
			this.imageCell10.Name = "DownArrow";
			this.imageCell10.Size = new System.Drawing.Size(32, 16);
			// 
			// TraitBottomRowEditSelected
			// 
			this.TraitBottomRowEditSelected.CellTemplates.Add(this.textCell12);
			this.TraitBottomRowEditSelected.CellTemplates.Add(this.imageCell11);
			this.TraitBottomRowEditSelected.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.Orange, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkOrange, Resco.Controls.AdvancedList.FillDirection.Horizontal);
			this.TraitBottomRowEditSelected.Height = 34;
			this.TraitBottomRowEditSelected.Name = "TraitBottomRowEditSelected";
			// 
			// textCell12
			// 
			this.textCell12.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
			this.textCell12.CustomizeCell = true;
			this.textCell12.Location = new System.Drawing.Point(32, 0);
			this.textCell12.Name = "TraitName";
			this.textCell12.Size = new System.Drawing.Size(105, 36);
			this.textCell12.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			// 
			// imageCell11
			// 
			this.imageCell11.Alignment = Resco.Controls.AdvancedList.Alignment.BottomCenter;
			this.imageCell11.CellSource.ConstantData = "2";
			this.imageCell11.ImageIndex = 2;
			this.imageCell11.ImageList = this.imageListArrows;
			this.imageCell11.ImageListIndex = 2;
			this.imageCell11.Location = new System.Drawing.Point(0, 0);
			this.imageCell11.Name = "UpArrow";
			this.imageCell11.Size = new System.Drawing.Size(32, 16);
			// 
			// _txtData
			// 
			this._txtData.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this._txtData.Location = new System.Drawing.Point(49, 74);
			this._txtData.Name = "_txtData";
			this._txtData.Size = new System.Drawing.Size(137, 26);
			this._txtData.TabIndex = 1;
			this._txtData.TabStop = false;
			this._txtData.Visible = false;
			this._txtData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextBoxKeyDown);
			this._txtData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBoxKeyPress);
			this._txtData.LostFocus += new System.EventHandler(this.OnTextBoxLostFocus);
			// 
			// _identifierList
			// 
			this._identifierList.ActiveTemplateIndex = 1;
			this._identifierList.Controls.Add(this.identifiersScrollBar);
			this._identifierList.DataRows.Clear();
			this._identifierList.Dock = System.Windows.Forms.DockStyle.Top;
			this._identifierList.HeaderRow = new Resco.Controls.AdvancedList.HeaderRow(0, new string[] {
            resources.GetString("_identifierList.HeaderRow")});
			this._identifierList.Location = new System.Drawing.Point(0, 0);
			this._identifierList.Name = "_identifierList";
			this._identifierList.ScrollBar = this.identifiersScrollBar;
			this._identifierList.ScrollbarOverlap = false;
			this._identifierList.ScrollbarWidth = 7;
			this._identifierList.SelectedTemplateIndex = 1;
			this._identifierList.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.NoSelect;
			this._identifierList.ShowHeader = true;
			this._identifierList.Size = new System.Drawing.Size(250, 82);
			this._identifierList.TabIndex = 3;
			this._identifierList.TabStop = false;
			this._identifierList.Templates.Add(this.HeaderTemplate2);
			this._identifierList.Templates.Add(this.RowTemplate);
			this._identifierList.Templates.Add(this.TopRowTemplate);
			this._identifierList.Templates.Add(this.BottomRowTemplate);
			this._identifierList.TouchScrolling = true;
			this._identifierList.HeaderClick += new Resco.Controls.AdvancedList.CellEventHandler(this.OnIdentifiersListHeaderClick);
			this._identifierList.CellClick += new Resco.Controls.AdvancedList.CellEventHandler(this.OnIdentifierListCellClick);
			// 
			// identifiersScrollBar
			// 
			this.identifiersScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.identifiersScrollBar.ArrowButtonsLayout = Resco.Controls.ScrollBar.ScrollBarArrowButtonsLayout.Hidden;
			this.identifiersScrollBar.BackColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.identifiersScrollBar.ExtensionWidth = 7;
			this.identifiersScrollBar.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.identifiersScrollBar.HighTrack = this.scrollBarTrack1;
			this.identifiersScrollBar.LargeChange = 1;
			this.identifiersScrollBar.Location = new System.Drawing.Point(243, 22);
			this.identifiersScrollBar.LowTrack = this.scrollBarTrack1;
			this.identifiersScrollBar.Maximum = 0;
			this.identifiersScrollBar.Name = "identifiersScrollBar";
			this.identifiersScrollBar.Size = new System.Drawing.Size(7, 60);
			this.identifiersScrollBar.TabIndex = 7;
			this.identifiersScrollBar.TabStop = false;
			this.identifiersScrollBar.Thumb = this.scrollBarThumb1;
			// 
			// HeaderTemplate2
			// 
			this.HeaderTemplate2.CellTemplates.Add(this.textCellIdentifiersHeaderTitle);
			this.HeaderTemplate2.ForeColor = System.Drawing.Color.White;
			this.HeaderTemplate2.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.FromArgb(137, 221, 100), System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(83, 159, 31), Resco.Controls.AdvancedList.FillDirection.Vertical);
			this.HeaderTemplate2.Height = 22;
			this.HeaderTemplate2.Name = "HeaderTemplate2";
			// 
			// textCellIdentifiersHeaderTitle
			// 
			this.textCellIdentifiersHeaderTitle.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleCenter;
			this.textCellIdentifiersHeaderTitle.CellSource.ConstantData = "Identifiers";
			this.textCellIdentifiersHeaderTitle.Location = new System.Drawing.Point(0, 0);
			this.textCellIdentifiersHeaderTitle.Name = "HeaderText";
			this.textCellIdentifiersHeaderTitle.Size = new System.Drawing.Size(-1, 22);
			this.textCellIdentifiersHeaderTitle.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			// 
			// RowTemplate
			// 
			this.RowTemplate.BackColor = System.Drawing.Color.LightGray;
			this.RowTemplate.CellTemplates.Add(this.textCell14);
			this.RowTemplate.CellTemplates.Add(this.textCell15);
			this.RowTemplate.CellTemplates.Add(this.imageCell12);
			this.RowTemplate.CellTemplates.Add(this.imageCell13);
			this.RowTemplate.Height = 32;
			this.RowTemplate.Name = "RowTemplate";
			// 
			// textCell14
			// 
			this.textCell14.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
			this.textCell14.Location = new System.Drawing.Point(32, 0);
			this.textCell14.Name = "IdentifierName";
			this.textCell14.Size = new System.Drawing.Size(80, 32);
			this.textCell14.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			// 
			// textCell15
			// 
			this.textCell15.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
			this.textCell15.FormatString = "{0}  ";
			this.textCell15.Location = new System.Drawing.Point(98, 0);
			this.textCell15.Name = "IdentifierData";
			this.textCell15.Size = new System.Drawing.Size(-1, 32);
			this.textCell15.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			// 
			// imageCell12
			// 
			this.imageCell12.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleCenter;
			this.imageCell12.CellSource.ConstantData = "0";
			this.imageCell12.ImageIndex = 0;
			this.imageCell12.ImageList = this.imageListArrows;
			this.imageCell12.ImageListIndex = 0;
			this.imageCell12.Location = new System.Drawing.Point(0, 0);
			this.imageCell12.Name = "UpArrow";
			this.imageCell12.Size = new System.Drawing.Size(32, 16);
			// 
			// imageCell13
			// 
			this.imageCell13.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleCenter;
			this.imageCell13.CellSource.ConstantData = "1";
			this.imageCell13.ImageIndex = 1;
			this.imageCell13.ImageList = this.imageListArrows;
			this.imageCell13.ImageListIndex = 1;
			this.imageCell13.Location = new System.Drawing.Point(0, 16);
			this.imageCell13.Name = "DownArrow";
			this.imageCell13.Size = new System.Drawing.Size(32, 16);
			// 
			// TopRowTemplate
			// 
			this.TopRowTemplate.BackColor = System.Drawing.Color.LightGray;
			this.TopRowTemplate.CellTemplates.Add(this.textCell16);
			this.TopRowTemplate.CellTemplates.Add(this.textCell17);
			this.TopRowTemplate.CellTemplates.Add(this.imageCell14);
			this.TopRowTemplate.Height = 32;
			this.TopRowTemplate.Name = "TopRowTemplate";
			// 
			// textCell16
			// 
			this.textCell16.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
			this.textCell16.Location = new System.Drawing.Point(32, 0);
			this.textCell16.Name = "IdentifierName";
			this.textCell16.Size = new System.Drawing.Size(80, 32);
			this.textCell16.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			// 
			// textCell17
			// 
			this.textCell17.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
			this.textCell17.FormatString = "{0}  ";
			this.textCell17.Location = new System.Drawing.Point(98, 0);
			this.textCell17.Name = "IdentifierData";
			this.textCell17.Size = new System.Drawing.Size(-1, 32);
			this.textCell17.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			// 
			// imageCell14
			// 
			this.imageCell14.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleCenter;
			this.imageCell14.CellSource.ConstantData = "1";
			this.imageCell14.ImageIndex = 1;
			this.imageCell14.ImageList = this.imageListArrows;
			this.imageCell14.ImageListIndex = 1;
			this.imageCell14.Location = new System.Drawing.Point(0, 16);
			this.imageCell14.Name = "DownArrow";
			this.imageCell14.Size = new System.Drawing.Size(32, 16);
			this.imageCell14.TransparentColor = System.Drawing.Color.Fuchsia;
			// 
			// BottomRowTemplate
			// 
			this.BottomRowTemplate.BackColor = System.Drawing.Color.LightGray;
			this.BottomRowTemplate.CellTemplates.Add(this.textCell18);
			this.BottomRowTemplate.CellTemplates.Add(this.textCell19);
			this.BottomRowTemplate.CellTemplates.Add(this.imageCell15);
			this.BottomRowTemplate.Height = 32;
			this.BottomRowTemplate.Name = "BottomRowTemplate";
			// 
			// textCell18
			// 
			this.textCell18.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleLeft;
			this.textCell18.Location = new System.Drawing.Point(32, 0);
			this.textCell18.Name = "IdentifierName";
			this.textCell18.Size = new System.Drawing.Size(80, 32);
			this.textCell18.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			// 
			// textCell19
			// 
			this.textCell19.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
			this.textCell19.FormatString = "{0}  ";
			this.textCell19.Location = new System.Drawing.Point(98, 0);
			this.textCell19.Name = "IdentifierData";
			this.textCell19.Size = new System.Drawing.Size(-1, 32);
			this.textCell19.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			// 
			// imageCell15
			// 
			this.imageCell15.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleCenter;
			this.imageCell15.CellSource.ConstantData = "0";
			this.imageCell15.ImageIndex = 0;
			this.imageCell15.ImageList = this.imageListArrows;
			this.imageCell15.ImageListIndex = 0;
			this.imageCell15.Location = new System.Drawing.Point(0, 0);
			this.imageCell15.Name = "UpArrow";
			this.imageCell15.Size = new System.Drawing.Size(32, 16);
			this.imageCell15.TransparentColor = System.Drawing.Color.Fuchsia;
			// 
			// _datePicker
			// 
			this._datePicker.CustomFormat = "MM/dd/yyyy";
			this._datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this._datePicker.Location = new System.Drawing.Point(24, 46);
			this._datePicker.Name = "_datePicker";
			this._datePicker.Size = new System.Drawing.Size(137, 22);
			this._datePicker.TabIndex = 4;
			this._datePicker.TabStop = false;
			this._datePicker.Visible = false;
			this._datePicker.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnDatePickerKeyPress);
			this._datePicker.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDatePickerKeyDown);
			// 
			// _calendar
			// 
			this._calendar.Anchor = System.Windows.Forms.AnchorStyles.None;
			this._calendar.Location = new System.Drawing.Point(44, 20);
			this._calendar.MaxSelectionCount = 1;
			this._calendar.Name = "_calendar";
			this._calendar.Size = new System.Drawing.Size(163, 149);
			this._calendar.TabIndex = 5;
			this._calendar.TabStop = false;
			this._calendar.Visible = false;
			this._calendar.LostFocus += new System.EventHandler(this.OnCalendarLostFocus);
			this._calendar.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnCalendarKeyPress);
			this._calendar.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.OnCalendarDateChanged);
			// 
			// _calendarButton
			// 
			this._calendarButton.BackColor = System.Drawing.Color.Transparent;
			this._calendarButton.Checked = false;
			this._calendarButton.GradientColors = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Black, Resco.Controls.OutlookControls.FillDirection.Vertical);
			this._calendarButton.GradientColorsPressed = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.LightGray, Resco.Controls.OutlookControls.FillDirection.Vertical);
			this._calendarButton.ImageDefault = ((System.Drawing.Image)(resources.GetObject("_calendarButton.ImageDefault")));
			this._calendarButton.ImagePressed = ((System.Drawing.Image)(resources.GetObject("_calendarButton.ImagePressed")));
			this._calendarButton.Location = new System.Drawing.Point(114, 127);
			this._calendarButton.Name = "_calendarButton";
			this._calendarButton.Size = new System.Drawing.Size(26, 27);
			this._calendarButton.TabIndex = 6;
			this._calendarButton.TabStop = false;
			this._calendarButton.TextLocation = new System.Drawing.Point(-1, -1);
			this._calendarButton.Visible = false;
			this._calendarButton.Click += new System.EventHandler(this.OnCalendarButtonClick);
			// 
			// imageListArrowsVga
			// 
			this.imageListArrowsVga.ImageSize = new System.Drawing.Size(64, 32);
			this.imageListArrowsVga.Images.Clear();
			this.imageListArrowsVga.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
			this.imageListArrowsVga.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
			this.imageListArrowsVga.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
			this.imageListArrowsVga.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
			// 
			// imageListEditVga
			// 
			this.imageListEditVga.ImageSize = new System.Drawing.Size(56, 56);
			this.imageListEditVga.Images.Clear();
			this.imageListEditVga.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
			// 
			// FormView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this._identifierList);
			this.Controls.Add(this._traitList);
			this.Controls.Add(this._txtData);
			this.Controls.Add(this._calendar);
			this.Controls.Add(this._datePicker);
			this.Controls.Add(this._calendarButton);
			this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.Name = "FormView";
			this.Size = new System.Drawing.Size(250, 188);
			this.Resize += new System.EventHandler(this.OnFormViewResize);
			this._traitList.ResumeLayout(false);
			this._identifierList.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._calendarButton)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private Resco.Controls.AdvancedList.AdvancedList _traitList;
		private System.Windows.Forms.TextBox _txtData;
		private System.Windows.Forms.ImageList imageListEdit;
		private Resco.Controls.AdvancedList.AdvancedList _identifierList;
		private System.Windows.Forms.ImageList imageListArrows;
		private System.Windows.Forms.DateTimePicker _datePicker;
		private System.Windows.Forms.MonthCalendar _calendar;
		private Resco.Controls.OutlookControls.ImageButton _calendarButton;
		private Resco.Controls.ScrollBar.ScrollBarTrack scrollBarTrack1;
		private Resco.Controls.ScrollBar.ScrollBarThumb scrollBarThumb1;
		private Resco.Controls.ScrollBar.VScrollBar traitsScrollBar;
		private Resco.Controls.ScrollBar.VScrollBar identifiersScrollBar;
		private Resco.Controls.AdvancedList.RowTemplate HeaderTemplate2;
		private Resco.Controls.AdvancedList.TextCell textCellIdentifiersHeaderTitle;
		private Resco.Controls.AdvancedList.RowTemplate RowTemplate;
		private Resco.Controls.AdvancedList.TextCell textCell14;
		private Resco.Controls.AdvancedList.TextCell textCell15;
		private Resco.Controls.AdvancedList.ImageCell imageCell12;
		private Resco.Controls.AdvancedList.ImageCell imageCell13;
		private Resco.Controls.AdvancedList.RowTemplate TopRowTemplate;
		private Resco.Controls.AdvancedList.TextCell textCell16;
		private Resco.Controls.AdvancedList.TextCell textCell17;
		private Resco.Controls.AdvancedList.ImageCell imageCell14;
		private Resco.Controls.AdvancedList.RowTemplate BottomRowTemplate;
		private Resco.Controls.AdvancedList.TextCell textCell18;
		private Resco.Controls.AdvancedList.TextCell textCell19;
		private Resco.Controls.AdvancedList.ImageCell imageCell15;
		private Resco.Controls.AdvancedList.RowTemplate HeaderTemplate;
		private Resco.Controls.AdvancedList.TextCell textCell1;
		private Resco.Controls.AdvancedList.RowTemplate TraitRow;
		private Resco.Controls.AdvancedList.TextCell textCell2;
		private Resco.Controls.AdvancedList.TextCell textCell3;
		private Resco.Controls.AdvancedList.RowTemplate TraitRowSelected;
		private Resco.Controls.AdvancedList.TextCell textCell4;
		private Resco.Controls.AdvancedList.TextCell textCell5;
		private Resco.Controls.AdvancedList.ImageCell imageCell1;
		private Resco.Controls.AdvancedList.ImageCell imageCell2;
		private Resco.Controls.AdvancedList.ImageCell imageCell3;
		private Resco.Controls.AdvancedList.RowTemplate TraitTopRowSelected;
		private Resco.Controls.AdvancedList.TextCell textCell6;
		private Resco.Controls.AdvancedList.TextCell textCell7;
		private Resco.Controls.AdvancedList.ImageCell imageCell4;
		private Resco.Controls.AdvancedList.ImageCell imageCell5;
		private Resco.Controls.AdvancedList.RowTemplate TraitBottomRowSelected;
		private Resco.Controls.AdvancedList.TextCell textCell8;
		private Resco.Controls.AdvancedList.TextCell textCell9;
		private Resco.Controls.AdvancedList.ImageCell imageCell6;
		private Resco.Controls.AdvancedList.ImageCell imageCell7;
		private Resco.Controls.AdvancedList.RowTemplate TraitRowEditSelected;
		private Resco.Controls.AdvancedList.TextCell textCell10;
		private Resco.Controls.AdvancedList.ImageCell imageCell8;
		private Resco.Controls.AdvancedList.ImageCell imageCell9;
		private Resco.Controls.AdvancedList.RowTemplate TraitTopRowEditSelected;
		private Resco.Controls.AdvancedList.TextCell textCell11;
		private Resco.Controls.AdvancedList.ImageCell imageCell10;
		private Resco.Controls.AdvancedList.RowTemplate TraitBottomRowEditSelected;
		private Resco.Controls.AdvancedList.TextCell textCell12;
		private Resco.Controls.AdvancedList.ImageCell imageCell11;
		private System.Windows.Forms.ImageList imageListArrowsVga;
		private System.Windows.Forms.ImageList imageListEditVga;
	}
}
