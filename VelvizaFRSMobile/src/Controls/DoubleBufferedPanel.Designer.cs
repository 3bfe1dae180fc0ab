namespace Velviza.FRS.Mobile.Controls
{
  public class DoubleBufferedPanel : System.Windows.Forms.UserControl
  {
    public DoubleBufferedPanel()
    {
      InitializeComponent();
    }

    protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
    {
      
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && (components != null) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // DoubleBufferedPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.White;
      this.Name = "SpatialMap";
      this.Size = new System.Drawing.Size(206, 203);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
