// CylinderTrackBar.cs - STAND-IN for the third-party CylinderTrackBar progress
// control used by the add-in's Progress window (field CylinderTrackBar1).  The
// original cannot be had; this small replacement draws a horizontal
// cylinder-like bar filled up to Value.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CylinderTrackBar
{
	public class CylinderTrackBar : Control
	{
		private int minimum = 0, maximum = 100, value = 0;

		public CylinderTrackBar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
				| ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			Size = new Size(200, 24);
		}

		public int Minimum
		{
			get { return minimum; }
			set { minimum = value; if (maximum < minimum) maximum = minimum; Value = this.value; Invalidate(); }
		}

		public int Maximum
		{
			get { return maximum; }
			set { maximum = value; if (minimum > maximum) minimum = maximum; Value = this.value; Invalidate(); }
		}

		public int Value
		{
			get { return value; }
			set
			{
				int v = Math.Max(minimum, Math.Min(maximum, value));
				if (v != this.value) { this.value = v; Invalidate(); }
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
			if (r.Width <= 0 || r.Height <= 0) return;
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			// empty tube, then the filled part, both shaded top to bottom like a cylinder
			using (var tube = new LinearGradientBrush(r, Color.DarkGray, Color.WhiteSmoke, LinearGradientMode.Vertical))
			{
				tube.SetBlendTriangularShape(0.35f); // highlight a third of the way down
				g.FillRectangle(tube, r);
			}
			int range = maximum - minimum;
			int w = range > 0 ? (int)((long)r.Width * (value - minimum) / range) : 0;
			if (w > 0)
			{
				Rectangle f = new Rectangle(r.X, r.Y, w, r.Height);
				using (var fill = new LinearGradientBrush(r, Color.MediumBlue, Color.LightSkyBlue, LinearGradientMode.Vertical))
				{
					fill.SetBlendTriangularShape(0.35f); // dark edges, light band near the top
					g.FillRectangle(fill, f);
				}
			}
			using (var pen = new Pen(Color.Gray))
				g.DrawRectangle(pen, r);
		}
	}
}
