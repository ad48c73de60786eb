namespace ScreenBite
{
	using System;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	/// <summary>
	/// Copies areas of the screen into new bitmaps.
	/// </summary>
	public sealed class CaptureImage
	{

		private CaptureImage()
		{}

		[DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();

		/// <summary>
		/// The area of the foreground window, as user32 reports it.
		/// </summary>
		public static Bitmap CaptureActiveWindow()
		{
			WindowForm.RECT rect = new WindowForm.RECT();
			WindowForm.GetWindowRect(GetForegroundWindow(), ref rect);
			return CaptureRectangle(new Rectangle(rect.left, rect.top, rect.right - rect.left, rect.bottom - rect.top));
		}

		/// <summary>
		/// The area in screen coordinates.
		/// </summary>
		public static Bitmap CaptureRectangle(Rectangle rectangle)
		{
			Bitmap bitmap = new Bitmap(rectangle.Width, rectangle.Height);
			using(Graphics graphics = Graphics.FromImage(bitmap))
				graphics.CopyFromScreen(rectangle.Location, Point.Empty, rectangle.Size);
			return bitmap;
		}

		public static Bitmap CaptureScreen()
		{
			return CaptureRectangle(Screen.PrimaryScreen.Bounds);
		}
	}
}
