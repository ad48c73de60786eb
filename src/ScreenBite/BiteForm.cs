namespace ScreenBite
{
	using System.Windows.Forms;

	/// <summary>
	/// The MDI child that holds one shot. The picture box takes the image's size, and the client
	/// area scrolls when the image is larger.
	/// </summary>
	public class BiteForm : System.Windows.Forms.Form
	{
		public System.Windows.Forms.PictureBox BitePictureBox;

		public BiteForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.BitePictureBox = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// BitePictureBox
			// 
			this.BitePictureBox.Location = new System.Drawing.Point(0, 0);
			this.BitePictureBox.Name = "BitePictureBox";
			this.BitePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.BitePictureBox.TabIndex = 0;
			this.BitePictureBox.TabStop = false;
			// 
			// BiteForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(292, 267);
			this.Controls.Add(this.BitePictureBox);
			this.Name = "BiteForm";
			this.ResumeLayout(false);
		}
	}
}
