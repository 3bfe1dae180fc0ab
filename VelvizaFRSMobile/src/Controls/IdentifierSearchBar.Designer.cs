namespace Velviza.FRS.Mobile.Controls
{
    partial class IdentifierSearchBar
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.detailView = new Resco.Controls.DetailView.DetailView();
            this.SearchLabel = new Resco.Controls.DetailView.Item();
            this.Spacer3 = new Resco.Controls.DetailView.Item();
            this.SearchKey = new Resco.Controls.DetailView.ItemTextBox();
            this.Spacer = new Resco.Controls.DetailView.Item();
            this.SearchIdentifier = new Resco.Controls.DetailView.ItemComboBox();
            this.Spacer2 = new Resco.Controls.DetailView.Item();
            this.Status = new Resco.Controls.DetailView.ItemTextBox();
            this.IdentifierRow = new Resco.Controls.AdvancedComboBox.ItemTemplate();
            this.textCell1 = new Resco.Controls.AdvancedComboBox.TextCell();
            this.SelectedIdentifierRow = new Resco.Controls.AdvancedComboBox.ItemTemplate();
            this.textCell2 = new Resco.Controls.AdvancedComboBox.TextCell();
            this.Textbox = new Resco.Controls.AdvancedComboBox.ItemTemplate();
            this.SuspendLayout();
            // 
            // detailView
            // 
            this.detailView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailView.GradientBackColor = new Resco.Controls.DetailView.GradientColor(System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(221)))), ((int)(((byte)(100)))))
                                                , System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(159)))), ((int)(((byte)(31))))),
                                                Resco.Controls.DetailView.FillDirection.Vertical);
            this.detailView.Items.Add(this.SearchLabel);
            this.detailView.Items.Add(this.Spacer3);
            this.detailView.Items.Add(this.SearchKey);
            this.detailView.Items.Add(this.Spacer);
            this.detailView.Items.Add(this.SearchIdentifier);
            this.detailView.Items.Add(this.Spacer2);
            this.detailView.Items.Add(this.Status);
            this.detailView.KeyNavigation = true;
            this.detailView.Location = new System.Drawing.Point(0, 0);
            this.detailView.Name = "detailView";
            this.detailView.ScrollbarWidth = 0;
            this.detailView.SeparatorWidth = 0;
            this.detailView.Size = new System.Drawing.Size(320, 80);
            this.detailView.TabIndex = 3;
            this.detailView.TouchScrolling = true;
            this.detailView.TouchSensitivity = 10;
            this.detailView.UseGradient = true;
            // 
            // SearchLabel
            // 
            this.SearchLabel.Height = 18;
            this.SearchLabel.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
            this.SearchLabel.LabelFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.SearchLabel.LabelForeColor = System.Drawing.Color.Transparent;
            this.SearchLabel.LabelWidth = 0;
            this.SearchLabel.Name = "SearchLabel";
            this.SearchLabel.Text = FrsMobile.GetResourceString("SearchByIdentifiersLabel");
            this.SearchLabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.SearchLabel.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.SearchLabel.TextForeColor = System.Drawing.Color.White;
            // 
            // Spacer3
            // 
            this.Spacer3.Height = 1;
            this.Spacer3.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
            this.Spacer3.Name = "Spacer3";
            // 
            // SearchKey
            // 
            this.SearchKey.AutoHeight = true;
            this.SearchKey.Height = 21;
            this.SearchKey.Label = "Search Key:";
            this.SearchKey.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.SearchKey.LabelForeColor = System.Drawing.Color.White;
            this.SearchKey.LabelWidth = 120;
            this.SearchKey.Name = "SearchKey";
            this.SearchKey.TextBackColor = System.Drawing.Color.White;
            this.SearchKey.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // Spacer
            // 
            this.Spacer.Height = 2;
            this.Spacer.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
            this.Spacer.LabelWidth = 0;
            this.Spacer.Name = "Spacer";
            // 
            // SearchIdentifier
            // 
            this.SearchIdentifier.AutoHeight = true;
            this.SearchIdentifier.DropDownStyle = Resco.Controls.DetailView.RescoComboBoxStyle.DropDownList;
            this.SearchIdentifier.Height = 19;
            this.SearchIdentifier.Label = "Identifier:";
            this.SearchIdentifier.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.SearchIdentifier.LabelForeColor = System.Drawing.Color.White;
            this.SearchIdentifier.LabelWidth = 120;
            this.SearchIdentifier.Name = "SearchIdentifier";
            this.SearchIdentifier.TextBackColor = System.Drawing.Color.White;
            this.SearchIdentifier.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // Spacer2
            // 
            this.Spacer2.Height = 2;
            this.Spacer2.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
            this.Spacer2.LabelWidth = 0;
            this.Spacer2.Name = "Spacer2";
            // 
            // Status
            // 
            this.Status.Enabled = false;
            this.Status.ItemBorder = Resco.Controls.DetailView.ItemBorder.None;
            this.Status.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.Status.LabelForeColor = System.Drawing.Color.White;
            this.Status.LabelWidth = 0;
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.Text = FrsMobile.GetResourceString("StatusLabel");
            this.Status.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.Status.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.Status.TextForeColor = System.Drawing.Color.White;
            // 
            // IdentifierRow
            // 
            this.IdentifierRow.BackColor = System.Drawing.Color.LightGray;
            this.IdentifierRow.CellTemplates.Add(this.textCell1);
            this.IdentifierRow.Name = "IdentifierRow";
            this.textCell1.Location = new System.Drawing.Point(0, 0);
            this.textCell1.SelectedBackColor = System.Drawing.Color.Transparent;
            this.textCell1.Size = new System.Drawing.Size(-1, 16);
            // 
            // SelectedIdentifierRow
            // 
            this.SelectedIdentifierRow.CellTemplates.Add(this.textCell2);
            this.SelectedIdentifierRow.GradientBackColor =
                new Resco.Controls.AdvancedComboBox.GradientColor(System.Drawing.Color.Gold, System.Drawing.Color.Transparent,
                System.Drawing.Color.Transparent, System.Drawing.Color.DarkOrange,
                Resco.Controls.AdvancedComboBox.FillDirection.Vertical);
            this.SelectedIdentifierRow.Name = "SelectedIdentifierRow";
            this.SelectedIdentifierRow.UseGradient = true;
            this.textCell2.Location = new System.Drawing.Point(0, 0);
            this.textCell2.SelectedBackColor = System.Drawing.Color.Transparent;
            this.textCell2.Size = new System.Drawing.Size(-1, 16);
            // 
            // Textbox
            // 
            this.Textbox.Name = "Textbox";
            // 
            // IdentifierSearchBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.detailView);
            this.Name = "IdentifierSearchBar";
            this.Size = new System.Drawing.Size(320, 80);
            this.ResumeLayout(false);
        }

        #endregion

        private Resco.Controls.DetailView.DetailView detailView;
        private Resco.Controls.DetailView.Item SearchLabel;
        private Resco.Controls.DetailView.ItemTextBox SearchKey;
        private Resco.Controls.AdvancedComboBox.ItemTemplate IdentifierRow;
        private Resco.Controls.AdvancedComboBox.ItemTemplate SelectedIdentifierRow;
        private Resco.Controls.AdvancedComboBox.ItemTemplate Textbox;
        private Resco.Controls.DetailView.Item Spacer;
        private Resco.Controls.AdvancedComboBox.TextCell textCell1;
        private Resco.Controls.AdvancedComboBox.TextCell textCell2;
        private Resco.Controls.DetailView.ItemComboBox SearchIdentifier;
        private Resco.Controls.DetailView.ItemTextBox Status;
        private Resco.Controls.DetailView.Item Spacer2;
        private Resco.Controls.DetailView.Item Spacer3;
    }
}
