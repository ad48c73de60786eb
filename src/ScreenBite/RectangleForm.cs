/*
 * Lets the user drag out a rectangle on a borderless form sized to the primary screen and returns
 * it through SelectRectangle once the dialog closes. MouseDown records the start point and shows a
 * size label, each MouseMove erases the previous dashed reversible frame and draws a new one to
 * the pointer, and MouseUp erases the last frame and sets DialogResult. originalPoint, lastPoint
 * and haveMouse carry the drag between these handlers.
 */
namespace ScreenBite
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class RectangleForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label infoLabel;

		private System.ComponentModel.Container components = null;

		private System.Drawing.Point lastPoint = new Point();

		private System.Drawing.Point originalPoint = new Point();

		private bool haveMouse;

		/// <summary>
		/// Orders the two corners so that any drag direction works: a start of (200,150) and an end
		/// of (50,300) give X 50, Y 150, width 150 and height 150. An empty width or height, as
		/// from a click with no movement, yields the whole primary screen instead.
		/// </summary>
		public Rectangle SelectRectangle
		{
			get
			{
				Rectangle r = new Rectangle();
				if(originalPoint.X < lastPoint.X)
					r.X = originalPoint.X;
				else
					r.X = lastPoint.X;
				r.Width = Math.Abs(originalPoint.X - lastPoint.X);
				if(originalPoint.Y < lastPoint.Y)
					r.Y = originalPoint.Y;
				else
					r.Y = lastPoint.Y;
				r.Height = Math.Abs(originalPoint.Y - lastPoint.Y);
				if((r.Width == 0) || (r.Height == 0))
				{
					r.X = 0;
					r.Y = 0;
					r.Width = Screen.PrimaryScreen.Bounds.Width;
					r.Height = Screen.PrimaryScreen.Bounds.Height;
				}
				return r;
			}
		}

		public RectangleForm()
		{
			InitializeComponent();
			// Maximized covers the screen only where a window manager maximizes, so the bounds
			// cover it too.
			this.StartPosition = FormStartPosition.Manual;
			this.Bounds = Screen.PrimaryScreen.Bounds;
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.DoubleBuffer, false);
			// A transparent back color is accepted only after SupportsTransparentBackColor has
			// been set, as it is just above.
			infoLabel.BackColor = Color.Transparent;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null) 
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// DrawReversibleFrame works in screen coordinates, so the client points are converted
		/// first. Drawing the same frame a second time restores the screen, which is how the move
		/// and up handlers erase the old frame.
		/// </summary>
		private void MyDrawReversibleRectangle(Point point1, Point point2)
		{
			Rectangle screenRectangle = new Rectangle();
			point1 = PointToScreen(point1);
			point2 = PointToScreen(point2);
			if(point1.X < point2.X)
			{
				screenRectangle.X = point1.X;
				screenRectangle.Width = point2.X - point1.X;
			}
			else
			{
				screenRectangle.X = point2.X;
				screenRectangle.Width = point1.X - point2.X;
			}
			if(point1.Y < point2.Y)
			{
				screenRectangle.Y = point1.Y;
				screenRectangle.Height = point2.Y - point1.Y;
			}
			else
			{
				screenRectangle.Y = point2.Y;
				screenRectangle.Height = point1.Y - point2.Y;
			}
			ControlPaint.DrawReversibleFrame(screenRectangle, Color.Black, FrameStyle.Dashed);
		}

		private void InitializeComponent(){
			this.infoLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// infoLabel
			// 
			this.infoLabel.Location = new System.Drawing.Point(109, 125);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(74, 16);
			this.infoLabel.TabIndex = 5;
			this.infoLabel.Text = "0 x 0";
			this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// RectangleForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 267);
			this.Controls.Add(this.infoLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RectangleForm";
			this.ShowInTaskbar = false;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RectangleForm_MouseDown);
			this.Load += new System.EventHandler(this.RectangleForm_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RectangleForm_MouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RectangleForm_MouseMove);
			this.ResumeLayout(false);
		}

		private void RectangleForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			haveMouse = true;
			originalPoint.X = e.X;
			originalPoint.Y = e.Y;
			// An X of -1 marks that no frame has been drawn yet, so the first move draws without
			// erasing.
			lastPoint.X = -1;
			lastPoint.Y = -1;
			infoLabel.Left = e.X;
			infoLabel.Top = e.Y;
			// Keeps the label on screen: on a screen 1920 wide with the 74 wide label, a press at
			// X 1900 places the label at 1846.
			if((e.X + infoLabel.Width) > Screen.PrimaryScreen.Bounds.Width)
				infoLabel.Left = Screen.PrimaryScreen.Bounds.Width - infoLabel.Width;
			if((e.Y + infoLabel.Height) > Screen.PrimaryScreen.Bounds.Height)
				infoLabel.Top = Screen.PrimaryScreen.Bounds.Height - infoLabel.Height;
			infoLabel.Visible = true;
		}

		private void RectangleForm_Load(object sender, System.EventArgs e)
		{
			infoLabel.Visible = false;
			this.Cursor = Cursors.Cross;
			haveMouse = false;
		}

		private void RectangleForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point point = new Point(e.X, e.Y);
			if(haveMouse)
			{
				if(lastPoint.X != -1)
					MyDrawReversibleRectangle(originalPoint, lastPoint);
				lastPoint = point;
				MyDrawReversibleRectangle(originalPoint, point);
				infoLabel.Text = Math.Abs(e.X - originalPoint.X).ToString() + " x " + Math.Abs(e.Y - originalPoint.Y).ToString();
			}
		}

		private void RectangleForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			haveMouse = false;
			// With no move, lastPoint takes the start point, so SelectRectangle sees a zero size
			// and returns the full screen.
			if(lastPoint.X != -1)
			{
				MyDrawReversibleRectangle(originalPoint, lastPoint);
			}
			else
				lastPoint = originalPoint;
			infoLabel.Visible = false;
			// The result hides the dialog rather than closing it, which keeps both points for
			// SelectRectangle. Under Mono, hiding it directly leaves the other forms disabled.
			this.DialogResult = DialogResult.OK;
		}
	}
}
