/*
 * Lets the user drag an icon from the dialog onto another window and returns that window's screen
 * rectangle through SelectRectangle. A press on the picture box captures the mouse. Each move
 * finds the window under the pointer and, when it changes, erases the old reversible frame and
 * draws one around the new window. Release repaints the screen and sets DialogResult. hwndCaptured
 * and hwndLast carry the current window and the last framed window between the handlers.
 */
namespace ScreenBite
{
	using System;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Resources;

	public class WindowForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		
		private System.Windows.Forms.Label infoLabel;
		
		private System.Windows.Forms.PictureBox selectPictureBox;

		private IntPtr hwndCaptured;
		
		private IntPtr hwndLast;

		/// <summary>
		/// Reads the captured window's current bounds, and an empty result falls back to the whole
		/// primary screen.
		/// </summary>
		public Rectangle SelectRectangle
		{
			get
			{
				RECT rect = new RECT();
				GetWindowRect(hwndCaptured, ref rect);
				Rectangle r = new Rectangle(rect.left, rect.top, rect.right - rect.left, rect.bottom - rect.top);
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

		public WindowForm()
		{
			InitializeComponent();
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
		#region Windows Form Designer generated code
		
		private void InitializeComponent()
		{
			ResourceManager resources = new System.Resources.ResourceManager(typeof(WindowForm));
			this.infoLabel = new System.Windows.Forms.Label();
			this.selectPictureBox = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// infoLabel
			// 
			this.infoLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.infoLabel.Location = new System.Drawing.Point(10, 8);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(175, 32);
			this.infoLabel.TabIndex = 0;
			this.infoLabel.Text = "Draw the selection icon over the desired window and then release.";
			this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// selectPictureBox
			// 
			this.selectPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.selectPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("selectPictureBox.Image")));
			this.selectPictureBox.Location = new System.Drawing.Point(81, 48);
			this.selectPictureBox.Name = "selectPictureBox";
			this.selectPictureBox.Size = new System.Drawing.Size(32, 32);
			this.selectPictureBox.TabIndex = 1;
			this.selectPictureBox.TabStop = false;
			this.selectPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.selectPictureBox_MouseUp);
			this.selectPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.selectPictureBox_MouseMove);
			this.selectPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.selectPictureBox_MouseDown);
			// 
			// WindowForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(194, 87);
			this.Controls.Add(this.selectPictureBox);
			this.Controls.Add(this.infoLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WindowForm";
			this.ShowInTaskbar = false;
			this.Text = "Capture Selected Window";
			this.ResumeLayout(false);

		}
		#endregion
		
		[DllImport("user32.dll")]
		public static extern void ClientToScreen(IntPtr hwnd, ref POINT lpPoint);

		[DllImport("user32.dll")]
		public static extern IntPtr GetCapture();

		[DllImport("user32.dll")]
		public static extern bool GetWindowRect(IntPtr hwnd, ref RECT lpRect);

		[DllImport("user32.dll")]
		public static extern void InvalidateRect(IntPtr hwnd, IntPtr lpRect, int bErase);

		[DllImport("gdi32.dll")]
		public static extern IntPtr Rectangle(IntPtr hdc, long X1, long Y1, long X2, long Y2);
		
		[DllImport("user32.dll")]
		public static extern IntPtr SetCapture(IntPtr hwnd);

		[DllImport("user32.dll")]
		public static extern IntPtr WindowFromPoint(POINT Point);

		/// <summary>
		/// Drawing the same frame a second time restores the screen, so calling this again on a
		/// window erases its frame.
		/// </summary>
		private void InvertTracker(IntPtr hwndDest)
		{
			RECT rcWnd = new RECT();
			GetWindowRect(hwndDest, ref rcWnd);
			Rectangle selectRectangle = new Rectangle(rcWnd.left, rcWnd.top, rcWnd.right - rcWnd.left, rcWnd.bottom - rcWnd.top);
			ControlPaint.DrawReversibleFrame(selectRectangle, Color.Black, FrameStyle.Thick);
		}

		private void selectPictureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			selectPictureBox.Image = null;
			// The picture is cleared, and a cursor loaded from the embedded Select.cur resource is
			// shown while dragging.
			this.Cursor = new Cursor(this.GetType(), "Select.cur");
			// Capture keeps move and up events coming to the picture box after the pointer leaves
			// the dialog.
			SetCapture(selectPictureBox.Handle);
		}

		private void selectPictureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(GetCapture() != IntPtr.Zero)
			{
				POINT point = new POINT();
				point.X = e.X;
				point.Y = e.Y;
				// Event coordinates are relative to the picture box, but WindowFromPoint expects
				// screen coordinates.
				ClientToScreen(selectPictureBox.Handle, ref point);
				hwndCaptured = WindowFromPoint(point);
				if(hwndLast != hwndCaptured)
				{
					if(hwndLast != IntPtr.Zero)
						InvertTracker(hwndLast);
					InvertTracker(hwndCaptured);
					hwndLast = hwndCaptured;
				}
			}
		}

		private void selectPictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Invalidating every window with erase repaints the screen, which removes the last
			// frame drawn by InvertTracker.
			if(hwndCaptured != IntPtr.Zero)
				InvalidateRect(IntPtr.Zero, IntPtr.Zero, -1);
			this.Cursor = Cursors.Default;
			// The result hides the dialog, as hiding it directly would, and under Mono also
			// enables the other forms again.
			this.DialogResult = DialogResult.OK;
		}

		public struct POINT
		{
			public int X;
			public int Y;
		}

		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}
	}
}
