/*
 * Loads and stores the main window's position and size and the HideCaptureWindow flag in a
 * per-user registry key, through MainForm.AppSettings.
 */
namespace ScreenBite
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.Win32;

	public sealed class Settings
	{

		/// <summary>
		/// Private, so the class is used only through its static methods.
		/// </summary>
		private Settings()
		{}

		public static void GetAppSettings()
		{
			RegistryKey key = GetRegistryKey("Software\\ScreenBite\\Settings");
			Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
			// The defaults center a 496 by 436 window in the working area: a 1280 by 1000 area
			// gives left 392 and top 282.
			MainForm.AppSettings.windowLeft = (int)key.GetValue("WindowLeft", (workingArea.Width - 496) / 2);
			MainForm.AppSettings.windowTop = (int)key.GetValue("WindowTop", (workingArea.Height - 436) / 2);
			MainForm.AppSettings.windowHeight = (int)key.GetValue("WindowHeight", 436);
			MainForm.AppSettings.windowWidth = (int)key.GetValue("WindowWidth", 496);
			// Uses Convert rather than a cast, because SetValue writes a bool as text.
			MainForm.AppSettings.hideCaptureWindow = Convert.ToBoolean(key.GetValue("HideCaptureWindow", true));
			key.Close();
		}

		private static RegistryKey GetRegistryKey(string subkey)
		{
			// Opened writable because SaveAppSettings writes through it, and created when absent.
			RegistryKey key = Registry.CurrentUser.OpenSubKey(subkey, true);
			if(key == null)
				key = Registry.CurrentUser.CreateSubKey(subkey);
			return key;
		}

		public static void SaveAppSettings()
		{
			RegistryKey key = GetRegistryKey("Software\\ScreenBite\\Settings");
			key.SetValue("WindowLeft", MainForm.AppSettings.windowLeft);
			key.SetValue("WindowTop", MainForm.AppSettings.windowTop);
			key.SetValue("WindowHeight", MainForm.AppSettings.windowHeight);
			key.SetValue("WindowWidth", MainForm.AppSettings.windowWidth);
			key.SetValue("HideCaptureWindow", MainForm.AppSettings.hideCaptureWindow);
			key.Close();
		}
	}
}
