/*
 * A white user control that skips the default background erase, so everything shown on its area
 * comes from its own painting.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Velviza.Frs.FieldLayout.Controls
{
    public class DoubleBufferedPanel : UserControl
    {
        private System.ComponentModel.IContainer components;

        public DoubleBufferedPanel()
        {
            this.InitializeComponent();
        }

      /// <summary>
      /// Left empty so the background is not filled before painting; whatever paints this control
      /// must cover its whole client area.
      /// </summary>
      protected override void OnPaintBackground(PaintEventArgs e)
      {
      }

      protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
          this.SuspendLayout();
          // 
          // SpatialMap
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
          this.BackColor = Color.White;
          this.Name = "SpatialMap";
          this.Size = new Size( 206, 203 );
          this.ResumeLayout( false );
        }
    }
}
