namespace Velviza.FRS.Mobile.Controls
{
    partial class MapTraits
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
            this.advancedList = new Resco.Controls.AdvancedList.AdvancedList();
            this.SuspendLayout();
            // 
            // advancedList
            // 
            this.advancedList.DataRows.Clear();
            this.advancedList.DataSource = null;
            this.advancedList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedList.HeaderRow = new Resco.Controls.AdvancedList.HeaderRow(0, new string[0]);
            this.advancedList.KeyNavigation = true;
            this.advancedList.Location = new System.Drawing.Point(0, 0);
            this.advancedList.Name = "advancedList";
            this.advancedList.SelectedTemplateIndex = 6;
            this.advancedList.ShowHeader = true;
            this.advancedList.Size = new System.Drawing.Size(320, 118);
            this.advancedList.TabIndex = 0;
            this.advancedList.TemplateIndex = 2;
            this.advancedList.TouchScrolling = true;
            this.advancedList.ButtonClick += new Resco.Controls.AdvancedList.ButtonEventHandler(this.AdvancedListButtonClick);
            this.advancedList.ValidateData += new Resco.Controls.AdvancedList.ValidateDataEventHandler(this.AdvancedListValidateData);
            // 
            // MapTraits
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.advancedList);
            this.Name = "MapTraits";
            this.Size = new System.Drawing.Size(320, 118);
            this.ResumeLayout(false);
        }

        #endregion

        private Resco.Controls.AdvancedList.AdvancedList advancedList;
    }
}
