using System;
using System.Windows.Forms;
using Velviza.FRS.Base.GuiLogic;
using Resco.Controls.AdvancedList;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Velviza.FRS.Mobile.Forms
{
    partial class SelectSystemTraits
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolbarControl1 = new Resco.Controls.CommonControls.ToolbarControl();
            this.advancedList1 = new Resco.Controls.AdvancedList.AdvancedList();
            this.vScrollBar1 = new Resco.Controls.ScrollBar.VScrollBar();
            this.scrollBarTrack1 = new Resco.Controls.ScrollBar.ScrollBarTrack();
            this.scrollBarThumb1 = new Resco.Controls.ScrollBar.ScrollBarThumb();
            this.advancedList1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolbarControl1
            // 
            this.toolbarControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbarControl1.Location = new System.Drawing.Point(0, 188);
            this.toolbarControl1.Name = "toolbarControl1";
            this.toolbarControl1.SelectedIndex = -1;
            this.toolbarControl1.Size = new System.Drawing.Size(320, 26);
            this.toolbarControl1.TabIndex = 0;
            this.toolbarControl1.TouchSensitivity = 15;
            this.toolbarControl1.ItemEntered += new System.EventHandler(this.toolbarControl1_ItemEntered);
            // 
            // advancedList1
            // 
            this.advancedList1.Controls.Add(this.vScrollBar1);
            this.advancedList1.DataRows.Clear();
            this.advancedList1.DataSource = null;
            this.advancedList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedList1.HeaderRow = new Resco.Controls.AdvancedList.HeaderRow(0, new String[0]);
            this.advancedList1.KeyNavigation = true;
            this.advancedList1.Location = new System.Drawing.Point(0, 0);
            this.advancedList1.Name = "advancedList1";
            this.advancedList1.ScrollBar = this.vScrollBar1;
            this.advancedList1.ScrollbarOverlap = false;
            this.advancedList1.ScrollbarWidth = 6;
            this.advancedList1.SelectedTemplateIndex = 2;
            this.advancedList1.ShowHeader = true;
            this.advancedList1.Size = new System.Drawing.Size(320, 188);
            this.advancedList1.TabIndex = 1;
            this.advancedList1.TemplateIndex = 2;
            this.advancedList1.TouchScrolling = true;
            this.advancedList1.ButtonClick += new Resco.Controls.AdvancedList.ButtonEventHandler(this.advancedList1_ButtonClick);
            this.advancedList1.RowSelect += new Resco.Controls.AdvancedList.RowEventHandler(this.advancedList1_RowSelect);
            this.advancedList1.ValidateData += new Resco.Controls.AdvancedList.ValidateDataEventHandler(this.advancedList1_ValidateData);
            this.advancedList1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.advancedList1_KeyUp);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.ArrowButtonsLayout = Resco.Controls.ScrollBar.ScrollBarArrowButtonsLayout.Outline;
            this.vScrollBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.vScrollBar1.ExtensionWidth = 6;
            this.vScrollBar1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vScrollBar1.HighTrack = this.scrollBarTrack1;
            this.vScrollBar1.LargeChange = 1;
            this.vScrollBar1.Location = new System.Drawing.Point(314, 0);
            this.vScrollBar1.LowTrack = this.scrollBarTrack1;
            this.vScrollBar1.Maximum = 0;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(6, 188);
            this.vScrollBar1.TabIndex = 2;
            this.vScrollBar1.Thumb = this.scrollBarThumb1;
            // 
            // scrollBarTrack1
            // 
            this.scrollBarTrack1.BorderColor = System.Drawing.Color.Silver;
            this.scrollBarTrack1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Silver, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Gray, 50, 50, Resco.Controls.ScrollBar.FillDirection.ToCenter);
            // 
            // scrollBarThumb1
            // 
            this.scrollBarThumb1.BorderColor = System.Drawing.Color.Silver;
            this.scrollBarThumb1.BorderStyle = Resco.Controls.ScrollBar.ScrollBarBorderStyle.Flat;
            this.scrollBarThumb1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(159)))), ((int)(((byte)(31)))));
            this.scrollBarThumb1.GradientColor = new Resco.Controls.ScrollBar.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Controls.ScrollBar.FillDirection.ToCenter);
            this.scrollBarThumb1.GripColor = System.Drawing.Color.Transparent;
            this.scrollBarThumb1.GripStyle = Resco.Controls.ScrollBar.ScrollBarThumb.ScrollBarThumbGripStyle.None;
            // 
            // SelectSystemTraits
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this.advancedList1);
            this.Controls.Add(this.toolbarControl1);
            this.MinimizeBox = false;
            this.Name = "SelectSystemTraits";
            this.Text = "FRS Mobile";
            this.Resize += new System.EventHandler(this.SelectSystemTraits_Resize);
            this.advancedList1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Resco.Controls.CommonControls.ToolbarControl toolbarControl1;
        private Resco.Controls.AdvancedList.AdvancedList advancedList1;
        private Microsoft.WindowsCE.Forms.ScreenOrientation _currentScreenOrientation;
        private Resco.Controls.ScrollBar.VScrollBar vScrollBar1;
        private Resco.Controls.ScrollBar.ScrollBarThumb scrollBarThumb1;
        private Resco.Controls.ScrollBar.ScrollBarTrack scrollBarTrack1;
        private readonly SelectSystemTraitsLogic _logic;
        private bool _uiLoaded;
    }
}
