/*
 * Tests printing from MainForm in two ways. One test sends a page to the default printer and waits
 * for a new PDF. The other calls the private PrintImage handler on an in-memory page to check
 * where the picture lands.
 */
namespace ScreenBite.Tests
{
	using System;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.IO;
	using System.Reflection;
	using System.Threading;
	using NUnit.Framework;

	/// <summary>
	/// Needs a default CUPS printer; .ci/run adds the cups-pdf printer, which writes ~/PDF.
	/// </summary>
	[TestFixture]
	public class PrintTests : MainFormFixture
	{
		[Test]
		public void PrintWritesPageToPdfPrinter()
		{
			string pdfFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");
			Directory.CreateDirectory(pdfFolder);
			int before = Directory.GetFiles(pdfFolder, "*.pdf").Length;
			OpenGreenPicture();
			// Presses Return in the print dialog 1.5 s after the click opens it.
			Shell(1.5, "xdotool mousemove 512 384 key Return");
			Click("filePrintMenuItem");
			string[] pdfs = Directory.GetFiles(pdfFolder, "*.pdf");
			// Polls for up to 20 seconds (100 × 200 ms) until the number of PDFs rises.
			for (int i = 0; i < 100 && pdfs.Length == before; i++)
			{
				Thread.Sleep(200);
				pdfs = Directory.GetFiles(pdfFolder, "*.pdf");
			}
			Assert.AreEqual(before + 1, pdfs.Length);
			// Gives the printer time to finish writing the file before it is read.
			Thread.Sleep(500);
			// The file with the newest write time is taken as the one just printed.
			string newest = pdfs[0];
			foreach (string pdf in pdfs)
				if (File.GetLastWriteTime(pdf) > File.GetLastWriteTime(newest))
					newest = pdf;
			// The PDF must contain at least one page object.
			StringAssert.IsMatch(@"/Type\s*/Page\b", File.ReadAllText(newest));
		}

		[Test]
		public void PrintImageStartsAtPageSetupMargins()
		{
			OpenGreenPicture();
			// Escape cancels the page setup dialog; the margins are then set on the settings
			// object directly.
			Shell(1.5, "xdotool mousemove 512 384 key Escape");
			Click("fileSetupMenuItem");
			PageSettings pageSettings = Get<PageSettings>("myPageSettings");
			// Margins take left, right, top and bottom, so the 30 by 20 picture should cover x 120
			// to 149 and y 80 to 99. The four pixels test just outside and just inside its
			// corners.
			pageSettings.Margins = new Margins(120, 25, 80, 25);
			using (Bitmap page = new Bitmap(850, 1100))
			using (Graphics graphics = Graphics.FromImage(page))
			{
				graphics.Clear(Color.White);
				MethodInfo printImage = typeof(MainForm).GetMethod("PrintImage", BindingFlags.NonPublic | BindingFlags.Instance);
				// The margin and page bounds are empty, so only pageSettings carries the margins.
				printImage.Invoke(form, new object[] { null, new PrintPageEventArgs(graphics, Rectangle.Empty, Rectangle.Empty, pageSettings) });
				Assert.AreEqual(Color.White.ToArgb(), page.GetPixel(119, 79).ToArgb());
				Assert.AreEqual(Color.Lime.ToArgb(), page.GetPixel(120, 80).ToArgb());
				Assert.AreEqual(Color.Lime.ToArgb(), page.GetPixel(149, 99).ToArgb());
				Assert.AreEqual(Color.White.ToArgb(), page.GetPixel(150, 100).ToArgb());
			}
		}
	}
}
