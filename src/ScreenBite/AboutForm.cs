/*
 * A fixed-size dialog that shows the product name and version and closes with its OK button or
 * Enter.
 */
namespace ScreenBite
{
	using System.Windows.Forms;

	/// <summary>
	/// The program's name and version, closed by OK.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label infoLabel;

		private System.Windows.Forms.Button okButton;

		public AboutForm()
		{
			InitializeComponent();
			// The label exists only after InitializeComponent, and the newline puts the version on
			// the second line of its 40-pixel height.
			infoLabel.Text = Application.ProductName + "\nVersion " + Application.ProductVersion;
		}

		private void InitializeComponent()
		{
			this.infoLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// infoLabel
			// 
			this.infoLabel.Location = new System.Drawing.Point(10, 8);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(194, 40);
			this.infoLabel.TabIndex = 0;
			this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(70, 56);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(214, 89);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.infoLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About Screen Bite";
			this.ResumeLayout(false);
		}
	}
}
