/*
 * A Windows Forms control that shows one satellite as an id label beside a horizontal signal bar.
 * UpdateSatelliteInfo stores the satellite, shows its id and repaints the bar. The paint handler
 * draws the bar only for a satellite that is in use with nonzero signal-to-noise, azimuth and
 * elevation; otherwise it blanks the id. ClearSatelliteControl runs the clear on the control's UI
 * thread.
 */
using System.Windows.Forms;

namespace Velviza.Frs.FieldLayout.Controls
{
	public class SatelliteSignalControl : UserControl
	{
		/// <summary>
		/// Lets ClearSatelliteControl pass itself to Invoke so the call is repeated on the UI
		/// thread.
		/// </summary>
		private delegate void UpdateSatelliteControlHandler(SatelliteSignalControl satellite);

		private System.ComponentModel.IContainer components;
		private Panel pnlId;
		private Label lblId;
		private PictureBox picSignal;
		private Velviza.Gps.Satellite _satellite;

		public SatelliteSignalControl()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			pnlId = new Panel();
			lblId = new Label();
			picSignal = new PictureBox();
			pnlId.SuspendLayout();
			SuspendLayout();
			// 
			// pnlId
			// 
			pnlId.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			pnlId.Controls.Add(lblId);
			pnlId.Location = new System.Drawing.Point(1, 1);
			pnlId.Name = "pnlId";
			pnlId.Size = new System.Drawing.Size(20, 14);
			// 
			// lblId
			// 
			lblId.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lblId.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Regular);
			lblId.Location = new System.Drawing.Point(3, 0);
			lblId.Name = "lblId";
			lblId.Size = new System.Drawing.Size(17, 14);
			// 
			// picSignal
			// 
			picSignal.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			picSignal.BackColor = System.Drawing.Color.White;
			picSignal.Location = new System.Drawing.Point(22, 1);
			picSignal.Name = "picSignal";
			picSignal.Size = new System.Drawing.Size(177, 14);
			picSignal.Paint += new PaintEventHandler(picSignal_Paint);
			// 
			// SatelliteSignalControl
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			BackColor = System.Drawing.Color.Black;
			Controls.Add(picSignal);
			Controls.Add(pnlId);
			Name = "SatelliteSignalControl";
			Size = new System.Drawing.Size(200, 16);
			pnlId.ResumeLayout(false);
			ResumeLayout(false);
		}

		public int Channel { get; set; }

		public void UpdateSatelliteInfo(Velviza.Gps.Satellite satellite)
		{
			_satellite = satellite;
			// Invariant culture keeps the id's digits the same whatever the user's locale.
			lblId.Text = satellite.Id.ToString(System.Globalization.CultureInfo.InvariantCulture);
			picSignal.Invalidate();
		}

		public void ClearSatelliteInfo()
		{
			_satellite = null;
			lblId.Text = string.Empty;
			Invalidate();
			picSignal.Invalidate();
		}

		private void picSignal_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.Clear(System.Drawing.Color.White);
			if (_satellite != null)
			{
				// A zero in any of these three values means no bar is drawn, and the id label is
				// blanked as well.
				if (_satellite.IsInUse && _satellite.SignalToNoiseRatio != 0 && _satellite.Azimuth != 0 && _satellite.Elevation != 0)
				{
					_satellite.DrawHorizontalSignalBar(e.Graphics, e.ClipRectangle);
				}
				else
				{
					lblId.Text = string.Empty;
				}
			}
			else
			{
				lblId.Text = string.Empty;
			}
		}

		public static void ClearSatelliteControl(SatelliteSignalControl satellite)
		{
			if (satellite.InvokeRequired)
			{
				// Invoke blocks until the UI thread has finished the clear.
				satellite.Invoke(new UpdateSatelliteControlHandler(ClearSatelliteControl), new object[] { satellite });
			}
			else
			{
				satellite.ClearSatelliteInfo();
			}
		}
	}
}
