namespace Velviza.Frs.Mobile.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Resco.Controls.CommonControls;
    using Resco.Controls.DetailView;

    /// <summary>
    /// Activation Screen for Application Activation and Registration
    /// </summary>
    public partial class ActivationScreen : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ToolbarControl toolbar;

        private Microsoft.WindowsCE.Forms.InputPanel sip;

        private Label labelActivation;

        private DetailView registrationDetails;

        private ItemTextBox txtRegistrationNumber;
        private ItemTextBox txtUnlockCode;
        private ToolbarItem toolbarItem1;
        private ToolbarItem toolbarItem2;
        private ToolbarItem toolbarItem3;
        private ToolbarItem toolbarItem4;
        private ToolbarItem toolbarItem5;
        private ToolbarItem toolbarItem6;
        private ToolbarItem toolbarItem7;
        private ItemTextBox txtSerialNumber;
        private Panel pnlTop;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ActivationScreen));
            this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
            this.toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem5 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem6 = new Resco.Controls.CommonControls.ToolbarItem();
            this.toolbarItem7 = new Resco.Controls.CommonControls.ToolbarItem();
            this.sip = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.labelActivation = new System.Windows.Forms.Label();
            this.registrationDetails = new Resco.Controls.DetailView.DetailView();
            this.txtRegistrationNumber = new Resco.Controls.DetailView.ItemTextBox();
            this.txtSerialNumber = new Resco.Controls.DetailView.ItemTextBox();
            this.txtUnlockCode = new Resco.Controls.DetailView.ItemTextBox();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            //
            // toolbar
            //
            this.toolbar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImage")));
            this.toolbar.BackgroundImageVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImageVGA")));
            this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolbar.Items.Add(this.toolbarItem1);
            this.toolbar.Items.Add(this.toolbarItem2);
            this.toolbar.Items.Add(this.toolbarItem3);
            this.toolbar.Items.Add(this.toolbarItem4);
            this.toolbar.Items.Add(this.toolbarItem5);
            this.toolbar.Items.Add(this.toolbarItem6);
            this.toolbar.Items.Add(this.toolbarItem7);
            this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.Center;
            this.toolbar.Location = new System.Drawing.Point(0, 185);
            this.toolbar.Name = "toolbar";
            this.toolbar.SelectedIndex = -1;
            this.toolbar.Size = new System.Drawing.Size(320, 29);
            this.toolbar.TabIndex = 1;
            this.toolbar.TouchSensitivity = 15;
            this.toolbar.ItemEntered += new System.EventHandler(this.toolbar_ItemEntered);
            //
            // toolbarItem1
            //
            this.toolbarItem1.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem1.CustomSize = new System.Drawing.Size(70, 29);
            this.toolbarItem1.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.toolbarItem1.ForeColor = System.Drawing.Color.White;
            this.toolbarItem1.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefault")));
            this.toolbarItem1.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefaultVGA")));
            this.toolbarItem1.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressed")));
            this.toolbarItem1.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressedVGA")));
            this.toolbarItem1.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.toolbarItem1.Name = "toolbarItem1";
            this.toolbarItem1.Text = "Activate";
            this.toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Holding;
            //
            // toolbarItem2
            //
            this.toolbarItem2.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem2.CustomSize = new System.Drawing.Size(5, 29);
            this.toolbarItem2.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem2.ForeColor = System.Drawing.Color.White;
            this.toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fit;
            this.toolbarItem2.Name = "toolbarItem2";
            this.toolbarItem2.StretchImage = true;
            this.toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
            //
            // toolbarItem3
            //
            this.toolbarItem3.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem3.CustomSize = new System.Drawing.Size(50, 29);
            this.toolbarItem3.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem3.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.toolbarItem3.ForeColor = System.Drawing.Color.White;
            this.toolbarItem3.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImageDefault")));
            this.toolbarItem3.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImageDefaultVGA")));
            this.toolbarItem3.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImagePressed")));
            this.toolbarItem3.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImagePressedVGA")));
            this.toolbarItem3.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.toolbarItem3.Name = "toolbarItem3";
            this.toolbarItem3.Text = "Demo";
            this.toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Holding;
            //
            // toolbarItem4
            //
            this.toolbarItem4.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem4.CustomSize = new System.Drawing.Size(5, 29);
            this.toolbarItem4.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem4.ForeColor = System.Drawing.Color.White;
            this.toolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fit;
            this.toolbarItem4.Name = "toolbarItem4";
            this.toolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
            //
            // toolbarItem5
            //
            this.toolbarItem5.CustomSize = new System.Drawing.Size(0, 0);
            this.toolbarItem5.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImageDefault")));
            this.toolbarItem5.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImageDefaultVGA")));
            this.toolbarItem5.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImagePressed")));
            this.toolbarItem5.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImagePressedVGA")));
            this.toolbarItem5.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.toolbarItem5.Name = "toolbarItem5";
            this.toolbarItem5.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Holding;
            //
            // toolbarItem6
            //
            this.toolbarItem6.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem6.CustomSize = new System.Drawing.Size(5, 29);
            this.toolbarItem6.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem6.ForeColor = System.Drawing.Color.White;
            this.toolbarItem6.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Fit;
            this.toolbarItem6.Name = "toolbarItem6";
            this.toolbarItem6.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
            //
            // toolbarItem7
            //
            this.toolbarItem7.BackColor = System.Drawing.Color.Transparent;
            this.toolbarItem7.CustomSize = new System.Drawing.Size(30, 29);
            this.toolbarItem7.FocusedColor = System.Drawing.Color.White;
            this.toolbarItem7.ForeColor = System.Drawing.Color.White;
            this.toolbarItem7.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem7.ImageDefault")));
            this.toolbarItem7.ImageDefaultVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem7.ImageDefaultVGA")));
            this.toolbarItem7.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem7.ImagePressed")));
            this.toolbarItem7.ImagePressedVGA = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem7.ImagePressedVGA")));
            this.toolbarItem7.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.toolbarItem7.Name = "toolbarItem7";
            this.toolbarItem7.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Holding;
            //
            // labelActivation
            //
            this.labelActivation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelActivation.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.labelActivation.Location = new System.Drawing.Point(0, 0);
            this.labelActivation.Name = "labelActivation";
            this.labelActivation.Size = new System.Drawing.Size(320, 77);
            this.labelActivation.Text = "Please enter the unlock code and click Activate to enable FRS Mobile or click Dem" +
                "o to use a limited version of the software. For further information, please cont" +
                "act Velviza Systems Inc.";
            this.labelActivation.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // registrationDetails
            //
            this.registrationDetails.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            this.registrationDetails.Items.Add(this.txtRegistrationNumber);
            this.registrationDetails.Items.Add(this.txtSerialNumber);
            this.registrationDetails.Items.Add(this.txtUnlockCode);
            this.registrationDetails.KeyNavigation = true;
            this.registrationDetails.Location = new System.Drawing.Point(0, 75);
            this.registrationDetails.Name = "registrationDetails";
            this.registrationDetails.Size = new System.Drawing.Size(316, 108);
            this.registrationDetails.TabIndex = 6;
            //
            // txtRegistrationNumber
            //
            this.txtRegistrationNumber.AutoHeight = true;
            this.txtRegistrationNumber.Height = 21;
            this.txtRegistrationNumber.Label = "Registration Number:";
            this.txtRegistrationNumber.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtRegistrationNumber.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.txtRegistrationNumber.LabelHeight = 14;
            this.txtRegistrationNumber.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Bottom;
            this.txtRegistrationNumber.MaxLength = 19;
            this.txtRegistrationNumber.Name = "txtRegistrationNumber";
            this.txtRegistrationNumber.ReadOnly = true;
            this.txtRegistrationNumber.Style = Resco.Controls.DetailView.RescoItemStyle.Outlook;
            this.txtRegistrationNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtRegistrationNumber.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            //
            // txtSerialNumber
            //

            this.txtSerialNumber.Height = 20;
            this.txtSerialNumber.Label = "Serial Number:";
            this.txtSerialNumber.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtSerialNumber.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.txtSerialNumber.LabelHeight = 14;
            this.txtSerialNumber.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Bottom;
            this.txtSerialNumber.MaxLength = 6;
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.Style = Resco.Controls.DetailView.RescoItemStyle.Outlook;
            this.txtSerialNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtSerialNumber.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            //
            // txtUnlockCode
            //
            this.txtUnlockCode.AutoHeight = true;
            this.txtUnlockCode.Height = 21;
            this.txtUnlockCode.Label = "Unlock Code:";
            this.txtUnlockCode.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtUnlockCode.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.txtUnlockCode.LabelHeight = 14;
            this.txtUnlockCode.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Bottom;
            this.txtUnlockCode.MaxLength = 9;
            this.txtUnlockCode.Name = "txtUnlockCode";
            this.txtUnlockCode.Style = Resco.Controls.DetailView.RescoItemStyle.Outlook;
            this.txtUnlockCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtUnlockCode.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            //
            // pnlTop
            //
            this.pnlTop.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom);
            this.pnlTop.Controls.Add(this.labelActivation);
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(320, 77);
            //
            // ActivationScreen
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.ControlBox = false;
            this.Controls.Add(this.registrationDetails);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.pnlTop);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "ActivationScreen";
            this.Text = "FRS Mobile";
            this.Resize += new System.EventHandler(this.ActivationScreen_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
