/*
 * Hosts screen captures and opened pictures as child windows inside one multi-document main
 * window, and lets the user save, print or copy them. Each menu click runs through
 * MainMenuItemHandler, and each toolbar button forwards to its menu item with PerformClick, so
 * both share one code path. Every capture hides the main window if the option is set, fills a new
 * BiteForm from CaptureImage, then shows the window again. SetAppState recomputes which items are
 * enabled from the active child; it runs after each capture or open and whenever a child is
 * disposed. The static AppSettings struct is filled through Settings on Load and saved on Closing.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace ScreenBite
{
	/// <summary>
	/// Main form for Screen Bite
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.ToolBar mainToolBar;
		private System.Windows.Forms.StatusBar mainStatusBar;
		private System.Windows.Forms.MenuItem fileMenuItem;
		private System.Windows.Forms.MenuItem fileOpenMenuItem;
		private System.Windows.Forms.MenuItem fileCloseMenuItem;
		private System.Windows.Forms.MenuItem fileSaveMenuItem;
		private System.Windows.Forms.MenuItem fileSeperator1MenuItem;
		private System.Windows.Forms.MenuItem filePrintMenuItem;
		private System.Windows.Forms.MenuItem fileSeperator2MenuItem;
		private System.Windows.Forms.MenuItem fileExitMenuItem;
		private System.Windows.Forms.MenuItem editMenuItem;
		private System.Windows.Forms.MenuItem editEmptyMenuItem;
		private System.Windows.Forms.MenuItem editCopyMenuItem;
		private System.Windows.Forms.MenuItem viewMenuItem;
		private System.Windows.Forms.MenuItem viewToolbarMenuItem;
		private System.Windows.Forms.MenuItem viewStatusBarMenuItem;
		private System.Windows.Forms.MenuItem captureMenuItem;
		private System.Windows.Forms.MenuItem captureRectangleMenuItem;
		private System.Windows.Forms.MenuItem captureActiveMenuItem;
		private System.Windows.Forms.MenuItem captureScreenMenuItem;
		private System.Windows.Forms.MenuItem optionsMenuItem;
		private System.Windows.Forms.MenuItem optionsHideMenuItem;
		private System.Windows.Forms.MenuItem windowMenuItem;
		private System.Windows.Forms.MenuItem windowTileHorizontalMenuItem;
		private System.Windows.Forms.MenuItem windowTileVerticalMenuItem;
		private System.Windows.Forms.MenuItem windowCascadeMenuItem;
		private System.Windows.Forms.MenuItem windowArrangeMenuItem;
		private System.Windows.Forms.MenuItem windowSeperatorMenuItem;
		private System.Windows.Forms.MenuItem windowCloseMenuItem;
		private System.Windows.Forms.MenuItem windowListMenuItem;
		private System.Windows.Forms.MenuItem helpMenuItem;
		private System.Windows.Forms.MenuItem helpContentsMenuItem;
		private System.Windows.Forms.MenuItem helpIndexMenuItem;
		private System.Windows.Forms.MenuItem helpLicenseMenuItem;
		private System.Windows.Forms.MenuItem helpSeperatorMenuItem;
		private System.Windows.Forms.MenuItem helpAboutMenuItem;
		private System.Windows.Forms.MenuItem captureSelectedMenuItem;
		private System.Windows.Forms.MenuItem filePreviewMenuItem;
		private System.Windows.Forms.MenuItem fileSetupMenuItem;
		private System.Windows.Forms.ToolBarButton openToolBarButton;
		private System.Windows.Forms.ToolBarButton saveToolBarButton;
		private System.Windows.Forms.ToolBarButton printToolBarButton;
		private System.Windows.Forms.ToolBarButton copyToolBarButton;
		private System.Windows.Forms.ToolBarButton emptyToolBarButton;
		private System.Windows.Forms.ToolBarButton rectangleToolBarButton;
		private System.Windows.Forms.ToolBarButton activeToolBarButton;
		private System.Windows.Forms.ToolBarButton screenToolBarButton;
		private System.Windows.Forms.ToolBarButton selectedToolBarButton;
		private System.Windows.Forms.ToolBarButton hideToolBarButton;
		private System.Windows.Forms.ToolBarButton aboutToolBarButton;
		private System.Windows.Forms.ToolBarButton exitToolBarButton;
		private System.Windows.Forms.ToolBarButton previewToolBarButton;
		private System.Windows.Forms.ToolBarButton seperator2ToolBarButton;
		private System.Windows.Forms.ToolBarButton seperator3ToolBarButton;
		private System.Windows.Forms.ToolBarButton seperator4ToolBarButton;
		private System.Windows.Forms.ToolBarButton seperator5ToolBarButton;
		private System.Windows.Forms.ToolBarButton seperator1ToolBarButton;
		private System.Windows.Forms.StatusBarPanel helpStatusBarPanel;
		private System.Windows.Forms.StatusBarPanel capsStatusBarPanel;
		private System.Windows.Forms.StatusBarPanel numStatusBarPanel;
		private System.Windows.Forms.StatusBarPanel insStatusBarPanel;
		/// <summary>
		/// Drives mainTimer_Tick, which polls the lock keys. No Interval is set, so the Windows
		/// Forms default of 100 ms applies.
		/// </summary>
		private System.Windows.Forms.Timer mainTimer;
		private System.Windows.Forms.MenuItem helpSearchMenuItem;
		/// <summary>
		/// Shared by the toolbar buttons (ImageIndex) and by MenuItemDrawHandler (nImage), so the
		/// order of images in the resource stream must match both sets of indexes.
		/// </summary>
		private System.Windows.Forms.ImageList toolBarImageList;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.fileMenuItem = new System.Windows.Forms.MenuItem();
			this.fileOpenMenuItem = new System.Windows.Forms.MenuItem();
			this.fileCloseMenuItem = new System.Windows.Forms.MenuItem();
			this.fileSaveMenuItem = new System.Windows.Forms.MenuItem();
			this.fileSeperator1MenuItem = new System.Windows.Forms.MenuItem();
			this.filePreviewMenuItem = new System.Windows.Forms.MenuItem();
			this.fileSetupMenuItem = new System.Windows.Forms.MenuItem();
			this.filePrintMenuItem = new System.Windows.Forms.MenuItem();
			this.fileSeperator2MenuItem = new System.Windows.Forms.MenuItem();
			this.fileExitMenuItem = new System.Windows.Forms.MenuItem();
			this.editMenuItem = new System.Windows.Forms.MenuItem();
			this.editCopyMenuItem = new System.Windows.Forms.MenuItem();
			this.editEmptyMenuItem = new System.Windows.Forms.MenuItem();
			this.viewMenuItem = new System.Windows.Forms.MenuItem();
			this.viewToolbarMenuItem = new System.Windows.Forms.MenuItem();
			this.viewStatusBarMenuItem = new System.Windows.Forms.MenuItem();
			this.captureMenuItem = new System.Windows.Forms.MenuItem();
			this.captureRectangleMenuItem = new System.Windows.Forms.MenuItem();
			this.captureActiveMenuItem = new System.Windows.Forms.MenuItem();
			this.captureSelectedMenuItem = new System.Windows.Forms.MenuItem();
			this.captureScreenMenuItem = new System.Windows.Forms.MenuItem();
			this.optionsMenuItem = new System.Windows.Forms.MenuItem();
			this.optionsHideMenuItem = new System.Windows.Forms.MenuItem();
			this.windowMenuItem = new System.Windows.Forms.MenuItem();
			this.windowTileHorizontalMenuItem = new System.Windows.Forms.MenuItem();
			this.windowTileVerticalMenuItem = new System.Windows.Forms.MenuItem();
			this.windowCascadeMenuItem = new System.Windows.Forms.MenuItem();
			this.windowArrangeMenuItem = new System.Windows.Forms.MenuItem();
			this.windowSeperatorMenuItem = new System.Windows.Forms.MenuItem();
			this.windowCloseMenuItem = new System.Windows.Forms.MenuItem();
			this.windowListMenuItem = new System.Windows.Forms.MenuItem();
			this.helpMenuItem = new System.Windows.Forms.MenuItem();
			this.helpContentsMenuItem = new System.Windows.Forms.MenuItem();
			this.helpIndexMenuItem = new System.Windows.Forms.MenuItem();
			this.helpSearchMenuItem = new System.Windows.Forms.MenuItem();
			this.helpLicenseMenuItem = new System.Windows.Forms.MenuItem();
			this.helpSeperatorMenuItem = new System.Windows.Forms.MenuItem();
			this.helpAboutMenuItem = new System.Windows.Forms.MenuItem();
			this.mainToolBar = new System.Windows.Forms.ToolBar();
			this.openToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.saveToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.seperator1ToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.printToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.previewToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.seperator2ToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.copyToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.emptyToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.seperator3ToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.rectangleToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.activeToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.selectedToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.screenToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.seperator4ToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.hideToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.seperator5ToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.aboutToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.exitToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarImageList = new System.Windows.Forms.ImageList(this.components);
			this.mainStatusBar = new System.Windows.Forms.StatusBar();
			this.helpStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
			this.capsStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
			this.numStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
			this.insStatusBarPanel = new System.Windows.Forms.StatusBarPanel();
			this.mainTimer = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.helpStatusBarPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.capsStatusBarPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numStatusBarPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.insStatusBarPanel)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.fileMenuItem,
				this.editMenuItem,
				this.viewMenuItem,
				this.captureMenuItem,
				this.optionsMenuItem,
				this.windowMenuItem,
				this.helpMenuItem});
			// 
			// fileMenuItem
			// 
			this.fileMenuItem.Index = 0;
			this.fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.fileOpenMenuItem,
				this.fileCloseMenuItem,
				this.fileSaveMenuItem,
				this.fileSeperator1MenuItem,
				this.filePreviewMenuItem,
				this.fileSetupMenuItem,
				this.filePrintMenuItem,
				this.fileSeperator2MenuItem,
				this.fileExitMenuItem});
			this.fileMenuItem.Text = "&File";
			// 
			// fileOpenMenuItem
			// 
			this.fileOpenMenuItem.Index = 0;
			this.fileOpenMenuItem.OwnerDraw = true;
			this.fileOpenMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.fileOpenMenuItem.Text = "&Open...";
			this.fileOpenMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.fileOpenMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.fileOpenMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// fileCloseMenuItem
			// 
			this.fileCloseMenuItem.Index = 1;
			this.fileCloseMenuItem.OwnerDraw = true;
			this.fileCloseMenuItem.Text = "&Close";
			this.fileCloseMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.fileCloseMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.fileCloseMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// fileSaveMenuItem
			// 
			this.fileSaveMenuItem.Index = 2;
			this.fileSaveMenuItem.OwnerDraw = true;
			this.fileSaveMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.fileSaveMenuItem.Text = "&Save...";
			this.fileSaveMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.fileSaveMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.fileSaveMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// fileSeperator1MenuItem
			// 
			this.fileSeperator1MenuItem.Index = 3;
			this.fileSeperator1MenuItem.Text = "-";
			// 
			// filePreviewMenuItem
			// 
			this.filePreviewMenuItem.Index = 4;
			this.filePreviewMenuItem.OwnerDraw = true;
			this.filePreviewMenuItem.Text = "Print Pre&view";
			this.filePreviewMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.filePreviewMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.filePreviewMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// fileSetupMenuItem
			// 
			this.fileSetupMenuItem.Index = 5;
			this.fileSetupMenuItem.OwnerDraw = true;
			this.fileSetupMenuItem.Text = "Page Set&up...";
			this.fileSetupMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.fileSetupMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.fileSetupMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// filePrintMenuItem
			// 
			this.filePrintMenuItem.Index = 6;
			this.filePrintMenuItem.OwnerDraw = true;
			this.filePrintMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.filePrintMenuItem.Text = "&Print...";
			this.filePrintMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.filePrintMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.filePrintMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// fileSeperator2MenuItem
			// 
			this.fileSeperator2MenuItem.Index = 7;
			this.fileSeperator2MenuItem.Text = "-";
			// 
			// fileExitMenuItem
			// 
			this.fileExitMenuItem.Index = 8;
			this.fileExitMenuItem.OwnerDraw = true;
			this.fileExitMenuItem.Text = "E&xit";
			this.fileExitMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.fileExitMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.fileExitMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// editMenuItem
			// 
			this.editMenuItem.Index = 1;
			this.editMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.editCopyMenuItem,
				this.editEmptyMenuItem});
			this.editMenuItem.Text = "&Edit";
			// 
			// editCopyMenuItem
			// 
			this.editCopyMenuItem.Index = 0;
			this.editCopyMenuItem.OwnerDraw = true;
			this.editCopyMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.editCopyMenuItem.Text = "&Copy to Clipboard";
			this.editCopyMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.editCopyMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.editCopyMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// editEmptyMenuItem
			// 
			this.editEmptyMenuItem.Index = 1;
			this.editEmptyMenuItem.OwnerDraw = true;
			this.editEmptyMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.editEmptyMenuItem.Text = "&Empty Clipboard";
			this.editEmptyMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.editEmptyMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.editEmptyMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// viewMenuItem
			// 
			this.viewMenuItem.Index = 2;
			this.viewMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.viewToolbarMenuItem,
				this.viewStatusBarMenuItem});
			this.viewMenuItem.Text = "&View";
			// 
			// viewToolbarMenuItem
			// 
			this.viewToolbarMenuItem.Checked = true;
			this.viewToolbarMenuItem.Index = 0;
			this.viewToolbarMenuItem.Text = "&Toolbar";
			this.viewToolbarMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			// 
			// viewStatusBarMenuItem
			// 
			this.viewStatusBarMenuItem.Checked = true;
			this.viewStatusBarMenuItem.Index = 1;
			this.viewStatusBarMenuItem.Text = "&Status Bar";
			this.viewStatusBarMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			// 
			// captureMenuItem
			// 
			this.captureMenuItem.Index = 3;
			this.captureMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.captureRectangleMenuItem,
				this.captureActiveMenuItem,
				this.captureSelectedMenuItem,
				this.captureScreenMenuItem});
			this.captureMenuItem.Text = "&Capture";
			// 
			// captureRectangleMenuItem
			// 
			this.captureRectangleMenuItem.Index = 0;
			this.captureRectangleMenuItem.OwnerDraw = true;
			this.captureRectangleMenuItem.Text = "&Rectangle";
			this.captureRectangleMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.captureRectangleMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.captureRectangleMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// captureActiveMenuItem
			// 
			this.captureActiveMenuItem.Index = 1;
			this.captureActiveMenuItem.OwnerDraw = true;
			this.captureActiveMenuItem.Text = "&Active Window";
			this.captureActiveMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.captureActiveMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.captureActiveMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// captureSelectedMenuItem
			// 
			this.captureSelectedMenuItem.Index = 2;
			this.captureSelectedMenuItem.OwnerDraw = true;
			this.captureSelectedMenuItem.Text = "Selected &Window";
			this.captureSelectedMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.captureSelectedMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.captureSelectedMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// captureScreenMenuItem
			// 
			this.captureScreenMenuItem.Index = 3;
			this.captureScreenMenuItem.OwnerDraw = true;
			this.captureScreenMenuItem.Text = "&Screen";
			this.captureScreenMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.captureScreenMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.captureScreenMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// optionsMenuItem
			// 
			this.optionsMenuItem.Index = 4;
			this.optionsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.optionsHideMenuItem});
			this.optionsMenuItem.Text = "&Options";
			// 
			// optionsHideMenuItem
			// 
			this.optionsHideMenuItem.Checked = true;
			this.optionsHideMenuItem.Index = 0;
			this.optionsHideMenuItem.Text = "&Hide Capture Window";
			this.optionsHideMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			// 
			// windowMenuItem
			// 
			this.windowMenuItem.Index = 5;
			this.windowMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.windowTileHorizontalMenuItem,
				this.windowTileVerticalMenuItem,
				this.windowCascadeMenuItem,
				this.windowArrangeMenuItem,
				this.windowSeperatorMenuItem,
				this.windowCloseMenuItem,
				this.windowListMenuItem});
			this.windowMenuItem.Text = "&Window";
			// 
			// windowTileHorizontalMenuItem
			// 
			this.windowTileHorizontalMenuItem.Index = 0;
			this.windowTileHorizontalMenuItem.OwnerDraw = true;
			this.windowTileHorizontalMenuItem.Text = "Tile &Horizontally";
			this.windowTileHorizontalMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.windowTileHorizontalMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.windowTileHorizontalMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// windowTileVerticalMenuItem
			// 
			this.windowTileVerticalMenuItem.Index = 1;
			this.windowTileVerticalMenuItem.OwnerDraw = true;
			this.windowTileVerticalMenuItem.Text = "Tile &Vertically";
			this.windowTileVerticalMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.windowTileVerticalMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.windowTileVerticalMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// windowCascadeMenuItem
			// 
			this.windowCascadeMenuItem.Index = 2;
			this.windowCascadeMenuItem.OwnerDraw = true;
			this.windowCascadeMenuItem.Text = "&Cascade Images";
			this.windowCascadeMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.windowCascadeMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.windowCascadeMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// windowArrangeMenuItem
			// 
			this.windowArrangeMenuItem.Index = 3;
			this.windowArrangeMenuItem.OwnerDraw = true;
			this.windowArrangeMenuItem.Text = "&Arrange Icons";
			this.windowArrangeMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.windowArrangeMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.windowArrangeMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// windowSeperatorMenuItem
			// 
			this.windowSeperatorMenuItem.Index = 4;
			this.windowSeperatorMenuItem.Text = "-";
			// 
			// windowCloseMenuItem
			// 
			this.windowCloseMenuItem.Index = 5;
			this.windowCloseMenuItem.OwnerDraw = true;
			this.windowCloseMenuItem.Text = "C&lose All";
			this.windowCloseMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.windowCloseMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.windowCloseMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// windowListMenuItem
			// 
			this.windowListMenuItem.Index = 6;
			this.windowListMenuItem.MdiList = true;
			this.windowListMenuItem.Text = "&Window List";
			this.windowListMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			// 
			// helpMenuItem
			// 
			this.helpMenuItem.Index = 6;
			this.helpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.helpContentsMenuItem,
				this.helpIndexMenuItem,
				this.helpSearchMenuItem,
				this.helpLicenseMenuItem,
				this.helpSeperatorMenuItem,
				this.helpAboutMenuItem});
			this.helpMenuItem.Text = "&Help";
			// 
			// helpContentsMenuItem
			// 
			this.helpContentsMenuItem.Index = 0;
			this.helpContentsMenuItem.OwnerDraw = true;
			this.helpContentsMenuItem.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.helpContentsMenuItem.Text = "&Contents...";
			this.helpContentsMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.helpContentsMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.helpContentsMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// helpIndexMenuItem
			// 
			this.helpIndexMenuItem.Index = 1;
			this.helpIndexMenuItem.OwnerDraw = true;
			this.helpIndexMenuItem.Text = "&Index...";
			this.helpIndexMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.helpIndexMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.helpIndexMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// helpSearchMenuItem
			// 
			this.helpSearchMenuItem.Index = 2;
			this.helpSearchMenuItem.OwnerDraw = true;
			this.helpSearchMenuItem.Text = "&Search...";
			this.helpSearchMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.helpSearchMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.helpSearchMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// helpLicenseMenuItem
			// 
			this.helpLicenseMenuItem.Index = 3;
			this.helpLicenseMenuItem.OwnerDraw = true;
			this.helpLicenseMenuItem.Text = "&License Agreement...";
			this.helpLicenseMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.helpLicenseMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.helpLicenseMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// helpSeperatorMenuItem
			// 
			this.helpSeperatorMenuItem.Index = 4;
			this.helpSeperatorMenuItem.Text = "-";
			// 
			// helpAboutMenuItem
			// 
			this.helpAboutMenuItem.Index = 5;
			this.helpAboutMenuItem.OwnerDraw = true;
			this.helpAboutMenuItem.Text = "&About Screen Bite...";
			this.helpAboutMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.MenuItemDrawHandler);
			this.helpAboutMenuItem.Click += new System.EventHandler(this.MainMenuItemHandler);
			this.helpAboutMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MenuItemMeasureHandler);
			// 
			// mainToolBar
			// 
			this.mainToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.mainToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
				this.openToolBarButton,
				this.saveToolBarButton,
				this.seperator1ToolBarButton,
				this.printToolBarButton,
				this.previewToolBarButton,
				this.seperator2ToolBarButton,
				this.copyToolBarButton,
				this.emptyToolBarButton,
				this.seperator3ToolBarButton,
				this.rectangleToolBarButton,
				this.activeToolBarButton,
				this.selectedToolBarButton,
				this.screenToolBarButton,
				this.seperator4ToolBarButton,
				this.hideToolBarButton,
				this.seperator5ToolBarButton,
				this.aboutToolBarButton,
				this.exitToolBarButton});
			this.mainToolBar.ButtonSize = new System.Drawing.Size(16, 16);
			this.mainToolBar.DropDownArrows = true;
			this.mainToolBar.ImageList = this.toolBarImageList;
			this.mainToolBar.Location = new System.Drawing.Point(0, 0);
			this.mainToolBar.Name = "mainToolBar";
			this.mainToolBar.ShowToolTips = true;
			this.mainToolBar.Size = new System.Drawing.Size(488, 28);
			this.mainToolBar.TabIndex = 1;
			this.mainToolBar.Wrappable = false;
			this.mainToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.mainToolBar_ButtonClick);
			// 
			// openToolBarButton
			// 
			this.openToolBarButton.ImageIndex = 0;
			this.openToolBarButton.ToolTipText = "Open";
			// 
			// saveToolBarButton
			// 
			this.saveToolBarButton.ImageIndex = 2;
			this.saveToolBarButton.ToolTipText = "Save";
			// 
			// seperator1ToolBarButton
			// 
			this.seperator1ToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// printToolBarButton
			// 
			this.printToolBarButton.ImageIndex = 5;
			this.printToolBarButton.ToolTipText = "Print";
			// 
			// previewToolBarButton
			// 
			this.previewToolBarButton.ImageIndex = 3;
			this.previewToolBarButton.ToolTipText = "Print Preview";
			// 
			// seperator2ToolBarButton
			// 
			this.seperator2ToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// copyToolBarButton
			// 
			this.copyToolBarButton.ImageIndex = 7;
			this.copyToolBarButton.ToolTipText = "Copy To Clipboard";
			// 
			// emptyToolBarButton
			// 
			this.emptyToolBarButton.ImageIndex = 8;
			this.emptyToolBarButton.ToolTipText = "Empty Clipboard";
			// 
			// seperator3ToolBarButton
			// 
			this.seperator3ToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// rectangleToolBarButton
			// 
			this.rectangleToolBarButton.ImageIndex = 9;
			this.rectangleToolBarButton.ToolTipText = "Capture Rectangle";
			// 
			// activeToolBarButton
			// 
			this.activeToolBarButton.ImageIndex = 10;
			this.activeToolBarButton.ToolTipText = "Capture Active Window";
			// 
			// selectedToolBarButton
			// 
			this.selectedToolBarButton.ImageIndex = 11;
			this.selectedToolBarButton.ToolTipText = "Capture Selected Window";
			// 
			// screenToolBarButton
			// 
			this.screenToolBarButton.ImageIndex = 12;
			this.screenToolBarButton.ToolTipText = "Capture Entire Screen";
			// 
			// seperator4ToolBarButton
			// 
			this.seperator4ToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// hideToolBarButton
			// 
			this.hideToolBarButton.ImageIndex = 13;
			this.hideToolBarButton.ToolTipText = "Hide Capture Window";
			// 
			// seperator5ToolBarButton
			// 
			this.seperator5ToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// aboutToolBarButton
			// 
			this.aboutToolBarButton.ImageIndex = 23;
			this.aboutToolBarButton.ToolTipText = "About Screen Bite";
			// 
			// exitToolBarButton
			// 
			this.exitToolBarButton.ImageIndex = 6;
			this.exitToolBarButton.ToolTipText = "Exit Program";
			// 
			// toolBarImageList
			// 
			this.toolBarImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.toolBarImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.toolBarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarImageList.ImageStream")));
			this.toolBarImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// mainStatusBar
			// 
			this.mainStatusBar.Location = new System.Drawing.Point(0, 363);
			this.mainStatusBar.Name = "mainStatusBar";
			this.mainStatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
				this.helpStatusBarPanel,
				this.capsStatusBarPanel,
				this.numStatusBarPanel,
				this.insStatusBarPanel});
			this.mainStatusBar.ShowPanels = true;
			this.mainStatusBar.Size = new System.Drawing.Size(488, 22);
			this.mainStatusBar.TabIndex = 2;
			this.mainStatusBar.Text = "Ready";
			// 
			// helpStatusBarPanel
			// 
			this.helpStatusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.helpStatusBarPanel.MinWidth = 100;
			this.helpStatusBarPanel.Text = "Ready";
			this.helpStatusBarPanel.Width = 352;
			// 
			// capsStatusBarPanel
			// 
			this.capsStatusBarPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.capsStatusBarPanel.MinWidth = 40;
			this.capsStatusBarPanel.Width = 40;
			// 
			// numStatusBarPanel
			// 
			this.numStatusBarPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.numStatusBarPanel.MinWidth = 40;
			this.numStatusBarPanel.Width = 40;
			// 
			// insStatusBarPanel
			// 
			this.insStatusBarPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.insStatusBarPanel.MinWidth = 40;
			this.insStatusBarPanel.Width = 40;
			// 
			// mainTimer
			// 
			this.mainTimer.Enabled = true;
			this.mainTimer.Tick += new System.EventHandler(this.mainTimer_Tick);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(488, 385);
			this.Controls.Add(this.mainStatusBar);
			this.Controls.Add(this.mainToolBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Screen Bite";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.helpStatusBarPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.capsStatusBarPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numStatusBarPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.insStatusBarPanel)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Visual styles must be enabled before the first control is created, which happens
			// inside the MainForm constructor below.
			System.Windows.Forms.Application.EnableVisualStyles();
			
			System.Windows.Forms.Application.DoEvents();
			// Attached before Run so that exceptions thrown while messages are being dispatched
			// reach the error dialog instead of the default handler.
			System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(ApplicationThreadException);
			// Blocks until the main form closes; closing it ends the application.
			System.Windows.Forms.Application.Run(new MainForm());
		}

		/// <summary>
		/// This method is used to handle thread exceptions.
		/// </summary>
		/// <param name="sender">The source for the event.</param>
		/// <param name="e">The specified arguments.</param>
		public static void ApplicationThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			// Both boxes are inside try blocks, so a failure while reporting an error cannot
			// escape this handler.
			try
			{
				// Resets the pointer so the dialog is not shown under a cursor left over from the
				// failed operation.
				Cursor.Current = Cursors.Default;

				// Only Abort ends the application; Retry and Ignore both simply return and leave
				// the program running.
				DialogResult result = System.Windows.Forms.MessageBox.Show("Error: " + e.Exception.Message,
					"Application Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
				if (result == DialogResult.Abort)
                {
					System.Windows.Forms.Application.Exit();
				}
			}
			catch
			{
				// Reached only if showing the first dialog threw. The finally block makes sure the
				// application exits even if this second box fails too.
				try
				{
					// The first argument is the box text and the second is its caption.
					System.Windows.Forms.MessageBox.Show("Fatal Error", "The application will be terminated.", 
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					System.Windows.Forms.Application.Exit();
				}
			}
		}

		/// <summary>
		/// Shortcut keys run their menu items here. Mono calls this outside the message dispatch
		/// that raises ThreadException, so their errors are handed to the same dialog.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			try
			{
				// The base call finds the shortcut's menu item and runs its Click handler on this
				// call stack.
				return base.ProcessCmdKey(ref msg, keyData);
			}
			catch (Exception exception)
			{
				ApplicationThreadException(this, new ThreadExceptionEventArgs(exception));
				// Returning true marks the key as handled, so it is not processed again after the
				// error has been reported.
				return true;
			}
		}

		#endregion

		#region Constructor/destructor

		public MainForm()
		{
			// Builds every control and wires all handlers. Saved settings are applied later, in
			// MainForm_Load.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns the image list and the timer, because both were constructed with it,
			// so disposing it releases them.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion
		
		#region Private member variables

		/// <summary>
		/// Only increases, so capture titles run Bite1, Bite2 and so on, and a number is not reused
		/// after its window closes. Opened files take their file name instead and leave the count
		/// unchanged.
		/// </summary>
		private int childCount = 0;
		/// <summary>
		/// Stays null until FileSetup first runs. Afterwards the same object is given to preview
		/// and print and supplies the margins in PrintImage.
		/// </summary>
		private PageSettings myPageSettings = null;

		#endregion

		/// <summary>
		/// Holds the window bounds and the hide option. MainForm_Load reads it after
		/// Settings.GetAppSettings, and MainForm_Closing writes it before Settings.SaveAppSettings.
		/// </summary>
		public struct AppSettingsStruct
		{
			public bool hideCaptureWindow;
			public int windowHeight;
			public int windowLeft;
			public int windowTop;
			public int windowWidth;
		}

		/// <summary>
		/// A static field of struct type, so assignments such as AppSettings.windowLeft = ...
		/// change the one shared instance in place.
		/// </summary>
		public static AppSettingsStruct AppSettings;
		/// <summary>
		/// The Win32 result sets the low bit when the key is toggled on and the high bit while the
		/// key is held down.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="GetKeyState", ExactSpelling=true, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public static extern short GetKeyState(int keyCode);
		/// <summary>
		/// A zero window handle asks Windows to invalidate and redraw all windows. The nonzero last
		/// argument also erases their backgrounds.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="InvalidateRect")]
		public static extern void InvalidateRect(IntPtr hwnd, IntPtr lpRect, Int32 bErase);

		#region Protected/internal properties

		/// <summary>
		/// Stays null until MainForm_Load sets it, so the Help menu handlers rely on Load having
		/// run.
		/// </summary>
		private string helpFile;

		public string HelpFile
		{
			get { return this.helpFile; }
		}
		#endregion

		#region Override events

		/// <summary>
		/// Subscribed on every child. Closing a child disposes it, so menu and toolbar state is
		/// refreshed after any child goes away.
		/// </summary>
		private void BiteFormDisposed(object sender, EventArgs e)
		{
			this.SetAppState();
		}

		/// <summary>
		/// This method is called when the form is loaded.
		/// We initialize the form after it has been shown.
		/// </summary>
		/// <param name="sender">The source for the event.</param>
		/// <param name="e">An EventArgs that contains the event data.</param>
		private void MainForm_Load(object sender, EventArgs e)
		{
			// The help file is expected to sit in the folder the program started from.
			this.helpFile = Application.StartupPath + "\\Screen Bite.chm";

			Settings.GetAppSettings();
			// The saved place is kept: a start position would move the window again after Load.
			this.StartPosition = FormStartPosition.Manual;
			// Moves and sizes the form to the bounds read by Settings.GetAppSettings.
			this.SetBounds(AppSettings.windowLeft, AppSettings.windowTop, AppSettings.windowWidth, AppSettings.windowHeight);

			// No child exists yet, so this disables the child-dependent items and syncs the hide
			// check and button with the loaded setting.
			this.SetAppState();
		}

		/// <summary>
		/// This method is called when the form closes.
		/// </summary>
		/// <param name="sender">The source for the event.</param>
		/// <param name="e">A CancelEventArgs that contains the event data.</param>
		private void MainForm_Closing(object sender, CancelEventArgs e)
		{
			// Stores the current bounds so that the next MainForm_Load restores them.
			AppSettings.windowLeft = this.Left;
			AppSettings.windowTop = this.Top;
			AppSettings.windowWidth = this.Width;
			AppSettings.windowHeight = this.Height;
			Settings.SaveAppSettings();
		}
		#endregion

		#region Helper methods
		
		/// <summary>
		/// Outline shared by all four captures: hide, build the child, grab the image, show again,
		/// then show the child. The child is shown only at the end, so it never appears in the
		/// picture it holds.
		/// </summary>
		private void CaptureActiveWindow()
		{
			// Hide the main form
			this.Refresh();
			// With hiding on, the main form is hidden and every window is repainted. DoEvents
			// pumps the paint messages, and the 100 ms sleep gives other programs time to redraw
			// where the form was before the grab.
			if (AppSettings.hideCaptureWindow)
			{
				this.Visible = false;

				// Invalidate main window
				InvalidateRect(IntPtr.Zero, IntPtr.Zero, -1);
				Application.DoEvents();

				// Allow some time to update
				Thread.Sleep(100);
			}

			// Capture the active window
			BiteForm frmNewForm = new BiteForm();
			// Setting MdiParent makes the child live inside this form, but it stays invisible
			// until Show.
			frmNewForm.MdiParent = this;
			this.childCount += 1;
			frmNewForm.Text = "Bite" + childCount.ToString();
			frmNewForm.Disposed += new EventHandler(BiteFormDisposed);
			// The image is taken here, while the main form is still hidden.
			frmNewForm.BitePictureBox.Image = CaptureImage.CaptureActiveWindow();

			// Shows the form again only if it was hidden above, keeping the hide and show steps in
			// pairs.
			if (AppSettings.hideCaptureWindow)
			{
				// Show the main form
				this.Visible = true;
				Application.DoEvents();
			}

			frmNewForm.Show();
			// Runs after Show so that the new visible child counts as active, which enables Save,
			// Print, Copy and Close.
			this.SetAppState();
		}

		/// <summary>
		/// Grabs the whole screen first and shows it as the background of a modal RectangleForm, so
		/// the user picks an area on a still image. The chosen SelectRectangle is then passed to
		/// CaptureImage.CaptureRectangle.
		/// </summary>
		private void CaptureRectangle()
		{
			// Hide the main form
			this.Refresh();
			if (AppSettings.hideCaptureWindow)
			{
				this.Visible = false;

				// Invalidate main window
				InvalidateRect(IntPtr.Zero, IntPtr.Zero, -1);
				Application.DoEvents();

				// Allow some time to update
				Thread.Sleep(100);
			}

			// Capture the rectangle
			RectangleForm frmRectangle = new RectangleForm();
			frmRectangle.BackgroundImage = CaptureImage.CaptureScreen();
			// Modal, so the code below runs only after the user has finished choosing and the
			// dialog has been hidden.
			frmRectangle.ShowDialog(this);

			BiteForm frmNewForm = new BiteForm();
			frmNewForm.MdiParent = this;
			this.childCount += 1;
			frmNewForm.Text = "Bite" + childCount.ToString();
			frmNewForm.Disposed += new EventHandler(BiteFormDisposed);
			// Processes pending paint messages so the area under the closed dialog is redrawn
			// before the rectangle is grabbed.
			Application.DoEvents();
			frmNewForm.BitePictureBox.Image = CaptureImage.CaptureRectangle(frmRectangle.SelectRectangle);
			frmRectangle.Close();
			frmRectangle.Dispose();
			// The full-screen image is disposed last, after the form that displayed it.
			frmRectangle.BackgroundImage.Dispose();

			if (AppSettings.hideCaptureWindow)
			{
				// Show the main form
				this.Visible = true;
				Application.DoEvents();
			}

			frmNewForm.Show();
			this.SetAppState();
		}

		/// <summary>
		/// Same outline as CaptureActiveWindow, except that the whole screen is grabbed.
		/// </summary>
		private void CaptureScreen()
		{
			// Hide the main form
			this.Refresh();
			if (AppSettings.hideCaptureWindow)
			{
				this.Visible = false;

				// Invalidate main window
				InvalidateRect(IntPtr.Zero, IntPtr.Zero, -1);
				Application.DoEvents();

				// Allow some time to update
				Thread.Sleep(100);
			}

			// Capture the screen
			BiteForm frmNewForm = new BiteForm();
			frmNewForm.MdiParent = this;
			this.childCount += 1;
			frmNewForm.Text = "Bite" + childCount.ToString();
			frmNewForm.Disposed += new EventHandler(BiteFormDisposed);
			frmNewForm.BitePictureBox.Image = CaptureImage.CaptureScreen();

			if (AppSettings.hideCaptureWindow)
			{
				// Show the main form
				this.Visible = true;
				Application.DoEvents();
			}

			frmNewForm.Show();
			this.SetAppState();
		}

		/// <summary>
		/// A modal WindowForm lets the user pick a window, and its SelectRectangle is then grabbed
		/// like a rectangle capture.
		/// </summary>
		private void CaptureSelectedWindow()
		{
			// Hide the main form
			this.Refresh();
			if (AppSettings.hideCaptureWindow)
			{
				this.Visible = false;

				// Invalidate main window
				InvalidateRect(IntPtr.Zero, IntPtr.Zero, -1);
				Application.DoEvents();

				// Allow some time to update
				Thread.Sleep(100);
			}

			// Capture the selected window
			WindowForm frmWindowForm = new WindowForm();
			// Runs whether or not the main form was hidden, because the user must choose a window
			// in every case.
			frmWindowForm.ShowDialog(this);

			// Invalidate main window
			InvalidateRect(IntPtr.Zero, IntPtr.Zero, -1);
			// Repeated here, regardless of the hide option, so windows are repainted after the
			// picker closes and before the grab.
			Application.DoEvents();

			// Allow some time to update
			Thread.Sleep(100);

			// Read while frmWindowForm still exists; the form is closed only after the grab.
			Rectangle rectangle = frmWindowForm.SelectRectangle;
			BiteForm frmNewForm = new BiteForm();
			frmNewForm.MdiParent = this;
			this.childCount += 1;
			frmNewForm.Text = "Bite" + childCount.ToString();
			frmNewForm.Disposed += new EventHandler(BiteFormDisposed);
			Application.DoEvents();
			frmNewForm.BitePictureBox.Image = CaptureImage.CaptureRectangle(rectangle);
			frmWindowForm.Close();

			if (AppSettings.hideCaptureWindow)
			{
				// Show the main form
				this.Visible = true;
				Application.DoEvents();
			}

			frmNewForm.Show();
			this.SetAppState();
		}
		
		#endregion

		#region Event processing methods

		/// <summary>
		/// This method is called when the user has selected an option
		/// from the main menu.
		/// </summary>
		/// <param name="sender">The source for the event.</param>
		/// <param name="e">An EventArgs that contains the event data.</param>
		private void MainMenuItemHandler(object sender, System.EventArgs e)
		{
			// File menu item
			if (sender == this.fileOpenMenuItem)
			{
				// Each branch compares sender by reference and returns, so exactly one branch runs
				// per click, and an unknown sender falls through doing nothing.
				FileOpen();
				return;
			}
			if (sender == this.fileCloseMenuItem)
			{
				// The null check makes Close a no-op when no child is open.
				if (this.ActiveMdiChild != null)
				{
					// Close disposes the child, and its Disposed handler refreshes the menu and
					// toolbar state.
					this.ActiveMdiChild.Close();
				}
				return;
			}
			if (sender == this.fileSaveMenuItem)
			{
				FileSave();
				return;
			}
			if (sender == this.filePreviewMenuItem)
			{
				FilePreview();
				return;
			}
			if (sender == this.fileSetupMenuItem)
			{
				FileSetup();
				return;
			}
			if (sender == this.filePrintMenuItem)
			{
				FilePrint();
				return;
			}
			if (sender == this.fileExitMenuItem)
			{
				// Closing the form raises MainForm_Closing, which saves the window bounds.
				this.Close();
				return;
			}

			// Edit menu item
			if (sender == this.editCopyMenuItem)
			{
				// This cast assumes the active child is a BiteForm with an image. SetAppState,
				// run again as each child is disposed, keeps this item enabled only while a
				// visible child is active.
				Clipboard.SetDataObject(((BiteForm) this.ActiveMdiChild).BitePictureBox.Image);
				return;
			}
			if (sender == this.editEmptyMenuItem)
			{
				// Puts a string on the clipboard in place of whatever was there.
				Clipboard.SetDataObject("");
				return;
			}

			// View menu item
			if (sender == this.viewToolbarMenuItem)
			{
				// The check mark and the visibility are flipped separately. They stay in step only
				// because both start true and nothing else changes them.
				viewToolbarMenuItem.Checked = !viewToolbarMenuItem.Checked;
				mainToolBar.Visible = !mainToolBar.Visible;
				return;
			}
			if (sender == this.viewStatusBarMenuItem)
			{
				// Same pairing as the toolbar toggle: the check and the status bar visibility both
				// start on.
				viewStatusBarMenuItem.Checked = !viewStatusBarMenuItem.Checked;
				mainStatusBar.Visible = !mainStatusBar.Visible;
				return;
			}

			//Capture menu item
			if (sender == this.captureRectangleMenuItem)
			{
				CaptureRectangle();
				return;
			}
			if (sender == this.captureActiveMenuItem)
			{
				CaptureActiveWindow();
				return;
			}
			if (sender == this.captureSelectedMenuItem)
			{
				CaptureSelectedWindow();
				return;
			}
			if (sender == this.captureScreenMenuItem)
			{
				CaptureScreen();
				return;
			}

			//Options menu item
			if (sender == this.optionsHideMenuItem)
			{
				// Flips the check, the button and the setting separately. SetAppState later
				// rebuilds the check and the button from AppSettings, so the setting is the value
				// that counts.
				optionsHideMenuItem.Checked = !optionsHideMenuItem.Checked;
				hideToolBarButton.Pushed = !hideToolBarButton.Pushed;
				AppSettings.hideCaptureWindow = !AppSettings.hideCaptureWindow;
				return;
			}

			// Window menu item
			if (sender == this.windowTileHorizontalMenuItem)
			{
				// LayoutMdi arranges only this form's MDI children.
				this.LayoutMdi(MdiLayout.TileHorizontal);
				return;
			}
			if (sender == this.windowTileVerticalMenuItem)
			{
				this.LayoutMdi(MdiLayout.TileVertical);
				return;
			}
			if (sender == this.windowCascadeMenuItem)
			{
				this.LayoutMdi(MdiLayout.Cascade);
				return;
			}
			if (sender == this.windowArrangeMenuItem)
			{
				this.LayoutMdi(MdiLayout.ArrangeIcons);
				return;
			}
			if (sender == this.windowCloseMenuItem)
			{
				// Each Close removes the active child, so ActiveMdiChild moves to another child or
				// becomes null, which ends the loop.
				while (this.ActiveMdiChild != null)
				{
					this.ActiveMdiChild.Close();
				}
				return;
			}
			// MdiList makes Windows Forms add one entry per child under this item; a click on the
			// item itself needs no action.
			if (sender == this.windowListMenuItem)
			{
				return;
			}

			// Help menu item
			if (sender == this.helpContentsMenuItem)
			{
				// Depends on helpFile having been set in MainForm_Load.
				Help.ShowHelp(this, helpFile);
				return;
			}
			if (sender == this.helpIndexMenuItem)
			{
				Help.ShowHelpIndex(this, helpFile);
				return;
			}
			if (sender == this.helpSearchMenuItem)
			{
				// HelpNavigator.Find opens the help file on its search page.
				Help.ShowHelp(this, helpFile, HelpNavigator.Find, "");
				return;
			}
			if (sender == this.helpLicenseMenuItem)
			{
				// Opens the keyword index entry for the given keyword.
				Help.ShowHelp(this, helpFile, HelpNavigator.KeywordIndex, "License");
				return;
			}
			if (sender == this.helpAboutMenuItem)
			{
				Form frmAbout = new AboutForm();
				frmAbout.ShowDialog(this);
				// ShowDialog does not dispose a modal form when it closes, so it is disposed here.
				frmAbout.Dispose();
				return;
			}
		}

		/// <summary>
		/// This method is called when the user has selected an option
		/// from the tool bar.
		/// </summary>
		/// <param name="sender">The source for the event.</param>
		/// <param name="e">A ToolBarButtonClickEventArgs that contains the event data.</param>
		private void mainToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Check which button was pressed.
			if (e.Button == this.openToolBarButton)
			{
				// Every button reuses its menu item's Click path. Separators have no branch and do
				// nothing.
				this.fileOpenMenuItem.PerformClick();
				return;
			}
			if (e.Button == this.saveToolBarButton)
			{
				this.fileSaveMenuItem.PerformClick();
				return;
			}
			if (e.Button == this.printToolBarButton)
			{
				this.filePrintMenuItem.PerformClick();
				return;
			}
			if (e.Button == this.previewToolBarButton)
			{
				this.filePreviewMenuItem.PerformClick();
				return;
			}
			if (e.Button == this.copyToolBarButton)
			{
				this.editCopyMenuItem.PerformClick();
				return;
			}
			if (e.Button == this.emptyToolBarButton)
			{
				this.editEmptyMenuItem.PerformClick();
				return;
			}
			if (e.Button == this.rectangleToolBarButton)
			{
				this.captureRectangleMenuItem.PerformClick();
				return;
			}
			if (e.Button == this.activeToolBarButton)
			{
				this.captureActiveMenuItem.PerformClick();
				return;
			}
			if (e.Button == this.selectedToolBarButton)
			{
				this.captureSelectedMenuItem.PerformClick();
				return;
			}
			if (e.Button == this.screenToolBarButton)
			{
				this.captureScreenMenuItem.PerformClick();
				return;
			}
			if (e.Button == this.hideToolBarButton)
			{
				// The button's pushed state is flipped inside that menu branch, not here.
				this.optionsHideMenuItem.PerformClick();
				return;
			}
			if (e.Button == this.aboutToolBarButton)
			{
				this.helpAboutMenuItem.PerformClick();
				return;
			}
			if (e.Button == this.exitToolBarButton)
			{
				this.fileExitMenuItem.PerformClick();
				return;
			}
		}

		/// <summary>
		/// This method is called when the user selects the Open
		/// menu item from the Main menu.
		/// </summary>
		private void FileOpen()
		{
			// Show the file open dialog
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.CheckFileExists = true;
			openFileDialog.DefaultExt = "*.gif,*.ico,*.jpg,*.jpeg,*.png,*.tif,*.bmp,*.emf,*.wmf";
			openFileDialog.Filter = "All Files (*.*)|*.*;|All Pictures (*.gif,*.ico,*.jpg,*.jpeg,*.png,*.tif,*.bmp,*.emf,*.wmf)|*.gif;*.ico;*.jpg;*.jpeg;*.png;*.tif;*.bmp;*.emf;*.wmf|Graphics Interchange Format (*.gif)|*.gif;|Icon (*.ico)|*.ico;|JPEG File Interchange Format (*.jpg,*.jpeg)|*.jpg;*.jpeg|Portable Network Graphics (*.png)|*.png;|Tag Image File Format (*.tif)|*.tif;|Windows Bitmap (*.bmp)|*.bmp;|Windows Enhanced Metafile (*.emf)|*.emf;|Windows Metafile (*.wmf)|*.wmf;";
			// FilterIndex is 1-based, so 2 selects the All Pictures entry of the filter.
			openFileDialog.FilterIndex = 2;
			openFileDialog.InitialDirectory = Application.StartupPath;
			openFileDialog.Title = "Open";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				BiteForm frmNewForm = new BiteForm();
				frmNewForm.MdiParent = this;
				// Opened files are titled by file name and do not advance childCount.
				frmNewForm.Text = Path.GetFileName(openFileDialog.FileName);
				// Closing a shot updates the menu and toolbar state through SetAppState, as for
				// captures.
				frmNewForm.Disposed += new EventHandler(BiteFormDisposed);
				// The bytes are copied to memory first, so the image is decoded from that copy and
				// the file is not used after it has been read.
				frmNewForm.BitePictureBox.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(openFileDialog.FileName)));
				frmNewForm.Show();
			}
			// Runs even when the dialog is cancelled, which just re-applies the current state.
			this.SetAppState();
		}

		/// <summary>
		/// This method is called when the user selects the Preview
		/// menu item from the Main menu.
		/// </summary>
		private void FilePreview()
		{
			try 
			{
				// A new document per preview; the page setup is applied only if FileSetup has
				// created one.
				PrintDocument myPrintDocument = new PrintDocument();
				if (myPageSettings != null)
				{
					myPrintDocument.DefaultPageSettings = myPageSettings;
				}
				PrintPreviewDialog myPrintPreviewDialog = new PrintPreviewDialog();

				// PrintImage renders the active child's image for each page the preview requests.
				myPrintDocument.PrintPage += new PrintPageEventHandler(this.PrintImage);
				myPrintPreviewDialog.Document = myPrintDocument;
				myPrintPreviewDialog.ShowDialog();
			} 
			catch (Exception myException) 
			{
				// Failures are reported in a message box and are not passed to
				// ApplicationThreadException.
				MessageBox.Show("An error occurred previewing the image - " + myException.Message);
			}
		}

		/// <summary>
		/// This method is called when the user selects the Print
		/// menu item from the Main menu.
		/// </summary>
		private void FilePrint()
		{
			try 
			{
				PrintDocument myPrintDocument = new PrintDocument();
				if (myPageSettings != null)
				{
					myPrintDocument.DefaultPageSettings = myPageSettings;
				}
				// The print dialog edits the printer settings of the document it is given.
				PrintDialog myPrintDialog = new PrintDialog();

				myPrintDocument.PrintPage += new PrintPageEventHandler(this.PrintImage);
				myPrintDialog.Document = myPrintDocument;
				if (myPrintDialog.ShowDialog() == DialogResult.OK)
				{
					myPrintDocument.Print();
					// Removing a new delegate instance works because delegates compare equal when
					// their target and method match.
					myPrintDocument.PrintPage -= new PrintPageEventHandler(this.PrintImage);
				}
			} 
			catch (Exception myException) 
			{
				MessageBox.Show("An error occurred printing the image - " + myException.Message);
			}
		}

		/// <summary>
		/// This method is called when the user selects the Save
		/// menu item from the Main menu.
		/// </summary>
		private void FileSave()
		{			
			// Show the file save dialog
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.CheckFileExists = false;
			saveFileDialog.DefaultExt = "bmp";
			saveFileDialog.Filter = "Graphics Interchange Format (*.gif)|*.gif;|Icon (*.ico)|*.ico;|JPEG File Interchange Format (*.jpg,*.jpeg)|*.jpg;*.jpeg|Portable Network Graphics (*.png)|*.png;|Tag Image File Format (*.tif)|*.tif;|Windows Bitmap (*.bmp)|*.bmp;|Windows Enhanced Metafile (*.emf)|*.emf;|Windows Metafile (*.wmf)|*.wmf;";
			// The sixth filter entry is Windows Bitmap, which matches DefaultExt.
			saveFileDialog.FilterIndex = 6;
			saveFileDialog.InitialDirectory = Application.StartupPath;
			saveFileDialog.Title = "Save As";
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				// Bitmap is the fallback when the extension matches no case. The switch compares
				// extensions in lower case, so case does not matter.
				ImageFormat imageFormat = ImageFormat.Bmp;
				// Chooses the format from the extension. For example, Shot.JPG gives .jpg and
				// therefore Jpeg, while shot.xyz matches no case and stays Bmp.
				switch (Path.GetExtension(saveFileDialog.FileName).ToLowerInvariant())
				{
					case ".bmp":
						imageFormat = ImageFormat.Bmp; 
						break;
					case ".emf":
						imageFormat = ImageFormat.Emf; 
						break;
					case ".gif":
						imageFormat = ImageFormat.Gif; 
						break;
					case ".ico":
						imageFormat = ImageFormat.Icon; 
						break;
					case ".jpg":
					case ".jpeg":
						imageFormat = ImageFormat.Jpeg; 
						break;
					case ".png":
						imageFormat = ImageFormat.Png; 
						break;
					case ".tif":
					case ".tiff":
						imageFormat = ImageFormat.Tiff; 
						break;
					case ".wmf":
						imageFormat = ImageFormat.Wmf; 
						break;
				}

				// The cast assumes the active child is a BiteForm; Save is enabled only while a
				// visible child is active.
				BiteForm frmBite = (BiteForm) this.ActiveMdiChild;
				frmBite.BitePictureBox.Image.Save(saveFileDialog.FileName, imageFormat);
				// After saving, the child's title becomes the saved file name.
				frmBite.Text = Path.GetFileName(saveFileDialog.FileName);
			}
		}

		/// <summary>
		/// This method is called when the user selects the Setup
		/// menu item from the Main menu.
		/// </summary>
		private void FileSetup()
		{
			try 
			{
				// Show the page setup dialog
				PageSetupDialog myPageSetupDialog = new PageSetupDialog();
				// Created once and then reused, so the dialog edits the same object that preview
				// and print read later.
				if (myPageSettings == null)
				{
					myPageSettings = new PageSettings();
				}
				myPageSetupDialog.PageSettings = myPageSettings;
				myPageSetupDialog.ShowDialog();
			} 
			catch (Exception myException) 
			{
				MessageBox.Show("An error occurred - " + myException.Message);
			}
		}

		/// <summary>
		/// This method is called every time the timer elapses.
		/// </summary>
		/// <param name="sender">The source for the event.</param>
		/// <param name="e">An EventArgs that contains the event data.</param>
		private void mainTimer_Tick(object sender, System.EventArgs e)
		{
			// Checks the Caps Lock, Insert, and Num Lock keys.
			bool isCaps = (MainForm.GetKeyState((int)Keys.CapsLock) & 0xffff) != 0;
			// Masking with 0xffff keeps both the toggle bit and the pressed bit, so the flag is
			// true when the key is toggled on or is being held. Insert toggles on each press, so
			// OVR shows after an odd number of presses.
			bool isInsert = (MainForm.GetKeyState((int)Keys.Insert) & 0xffff) != 0;
			bool isNum = (MainForm.GetKeyState((int)Keys.NumLock) & 0xffff) != 0;

			// Update the Caps Lock, Insert, and Num Lock panels.
			if (capsStatusBarPanel != null)
			{
				// An empty string clears the panel when the state is off.
				capsStatusBarPanel.Text = isCaps ? "CAP" : "";
			}
			if (insStatusBarPanel != null)
			{
				insStatusBarPanel.Text = isInsert ? "OVR" : "";
			}
			if (numStatusBarPanel != null)
			{
				numStatusBarPanel.Text = isNum ? "NUM" : "";
			}
		}
		#endregion

		#region Extended paint methods

		/// <summary>
		/// This method handles the OwnerDraw (DrawItem) event for the main menus.
		/// </summary>
		/// <param name="sender">The source for the event.</param>
		/// <param name="e">A DrawItemEventArgs that contains the event data.</param>
		private void MenuItemDrawHandler(object sender, DrawItemEventArgs e)
		{
			// The icon is chosen by the item's exact text, ampersand included, so changing a menu
			// caption without changing its case here loses its icon. Index 13 belongs only to the
			// hide toolbar button.
			MenuItem mnuSender = ((MenuItem)sender);
			int nImage = 0;
			switch (mnuSender.Text)
			{
				case  "&Open...": 
					nImage = 0;  // contains "&"
					break;
				case  "&Close": 
					nImage = 1;  // contains "&"
					break;
				case  "&Save...": 
					nImage = 2;  // contains "&"
					break;
				case  "Print Pre&view": 
					nImage = 3;  // contains "&"
					break;
				case  "Page Set&up...": 
					nImage = 4;  // contains "&"
					break;
				case  "&Print...": 
					nImage = 5;  // contains "&"
					break;
				case  "E&xit": 
					nImage = 6;  // contains "&"
					break;
				case  "&Copy to Clipboard": 
					nImage = 7;  // contains "&"
					break;
				case  "&Empty Clipboard": 
					nImage = 8;  // contains "&"
					break;
				case  "&Rectangle": 
					nImage = 9;  // contains "&"
					break;
				case  "&Active Window": 
					nImage = 10;  // contains "&"
					break;
				case  "Selected &Window": 
					nImage = 11;  // contains "&"
					break;
				case  "&Screen": 
					nImage = 12;  // contains "&"
					break;
				case  "Tile &Horizontally": 
					nImage = 14;  // contains "&"
					break;
				case  "Tile &Vertically": 
					nImage = 15;  // contains "&"
					break;
				case  "&Cascade Images": 
					nImage = 16;  // contains "&"
					break;
				case  "&Arrange Icons": 
					nImage = 17;  // contains "&"
					break;
				case  "C&lose All": 
					nImage = 18;  // contains "&"
					break;
				case  "&Contents...": 
					nImage = 19;  // contains "&"
					break;
				case  "&Index...": 
					nImage = 20;  // contains "&"
					break;
				case  "&Search...": 
					nImage = 21;  // contains "&"
					break;
				case  "&License Agreement...": 
					nImage = 22;  // contains "&"
					break;
				case  "&About Screen Bite...": 
					nImage = 23;  // contains "&"
					break;
				default:   
					// An unknown caption draws no icon, but its text is still indented by the
					// image width.
					nImage = -1;
					break;
			}

			// Text colour: grey when disabled, highlight text when enabled and selected, otherwise
			// normal menu text.
			SolidBrush drawBrush = new SolidBrush(SystemColors.MenuText);
			if (mnuSender.Enabled)
			{
				if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				{
					drawBrush.Color = SystemColors.HighlightText;
				}
			}
			else
			{
				drawBrush.Color = SystemColors.GrayText;
			}

			StringFormat stringFormat = new StringFormat();
			// Show turns the ampersand into an underlined mnemonic letter instead of drawing it.
			stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

			// DrawBackground paints the highlight band when the item is selected.
			e.DrawBackground();

			if (nImage > -1)
            {
				this.toolBarImageList.Draw(e.Graphics, e.Bounds.Left, e.Bounds.Top + 1, nImage); 
			}

			// The text starts one image width (16 px) to the right, leaving room for the icon.
			e.Graphics.DrawString(mnuSender.Text, SystemInformation.MenuFont, drawBrush, e.Bounds.X + this.toolBarImageList.ImageSize.Width, e.Bounds.Top + 1, stringFormat);
			if (mnuSender.ShowShortcut && mnuSender.Shortcut != Shortcut.None)
			{
				// Inserts a plus sign before each capital letter after the first. For example,
				// CtrlO has its only later capital at index 4, so it becomes Ctrl+O; F1 has no
				// later capital and stays F1.
				string strHotKey = mnuSender.Shortcut.ToString();
				for (int i = 1; i < mnuSender.Shortcut.ToString().Length; i++)
				{
					if (Char.IsUpper(mnuSender.Shortcut.ToString(), i))
                    {
						strHotKey = strHotKey.Insert(i, "+"); 
					}
				}

				// Right-aligns the shortcut text. The width of the text plus XX is subtracted from
				// the right edge, which leaves a small gap.
				e.Graphics.DrawString(strHotKey, SystemInformation.MenuFont, drawBrush, e.Bounds.Right - (int)e.Graphics.MeasureString(strHotKey + "XX", SystemInformation.MenuFont).Width, e.Bounds.Top + 1, stringFormat); 
			}

			drawBrush.Dispose();
			stringFormat.Dispose();
		}

		/// <summary>
		/// This method handles the OwnerDraw (MeasureItem) event for the main menus.
		/// </summary>
		/// <param name="sender">The source for the event.</param>
		/// <param name="e">A MeasureItemEventArgs that contains the event data.</param>
		private void MenuItemMeasureHandler(object sender, MeasureItemEventArgs e)
		{
			// Every item in a submenu gets the same width, measured from one chosen caption plus
			// padding. The File and Edit submenus add extra X characters to leave room for
			// shortcut text.
			MenuItem menuSender = ((MenuItem)sender);
			MenuItem menuParent = ((MenuItem)menuSender.Parent);
			int nWidth = 0;
			// The choice depends on the parent's caption, so renaming a top-level menu sends its
			// items to the default of 100.
			switch (menuParent.Text)
			{
				case "&File":
					nWidth = (int)e.Graphics.MeasureString(this.fileSetupMenuItem.Text, SystemInformation.MenuFont).Width +
						(int)e.Graphics.MeasureString("XXXXX", SystemInformation.MenuFont).Width;
					break;
				case "&Edit":
					nWidth = (int)e.Graphics.MeasureString(this.editCopyMenuItem.Text, SystemInformation.MenuFont).Width +
						(int)e.Graphics.MeasureString("XXXXXXXX", SystemInformation.MenuFont).Width;
					break;
				case "&Capture":
					nWidth = (int)e.Graphics.MeasureString(this.captureSelectedMenuItem.Text, SystemInformation.MenuFont).Width;
					break;
				case "&Window":
					nWidth = (int)e.Graphics.MeasureString(this.windowTileHorizontalMenuItem.Text, SystemInformation.MenuFont).Width;
					break;
				case "&Help":
					nWidth = (int)e.Graphics.MeasureString(this.helpAboutMenuItem.Text, SystemInformation.MenuFont).Width;
					break;
				default:
					nWidth = 100;
					break;
			}

			// The height is the caption's text height plus 4 pixels of spacing.
			e.ItemHeight = (int)e.Graphics.MeasureString(menuSender.Text, SystemInformation.MenuFont).Height + 4;
			e.ItemWidth = nWidth;
		}
		#endregion

		#region Printing methods

		/// <summary>
		/// This method prints the image of the active child window.
		/// </summary>
		private void PrintImage(object sender, PrintPageEventArgs e)
		{
			// Set the margins for the image
			int nLeft = 25;
			// Margins default to 25 and are replaced by the page setup margins once FileSetup has
			// created them.
			int nTop = 25;
			if (myPageSettings != null)
			{
				nLeft = myPageSettings.Margins.Left;
				nTop = myPageSettings.Margins.Top;
			}
			// Assumes a BiteForm is active; preview and print are enabled only while a visible
			// child is active.
			BiteForm frmBite = (BiteForm) this.ActiveMdiChild;
			e.Graphics.DrawImage(frmBite.BitePictureBox.Image, nLeft, nTop, frmBite.BitePictureBox.Image.Width, frmBite.BitePictureBox.Image.Height);
			// The image is drawn once at its own size on a single page.
			e.HasMorePages = false;
		}
		#endregion

		#region Helper methods

		/// <summary>
		/// This method sets the state of the application.
		/// </summary>
		public void SetAppState()
		{
			// Set the menu items
			optionsHideMenuItem.Checked = AppSettings.hideCaptureWindow;
			// Requires the active child to be visible as well as present, which decides whether
			// the child-dependent items below are enabled.
			bool hasmdichildren = this.ActiveMdiChild != null && this.ActiveMdiChild.Visible;
			this.fileCloseMenuItem.Enabled = hasmdichildren;
			this.fileSaveMenuItem.Enabled = hasmdichildren;
			this.filePreviewMenuItem.Enabled = hasmdichildren;
			this.filePrintMenuItem.Enabled = hasmdichildren;
			this.editCopyMenuItem.Enabled = hasmdichildren;

			// Set the tool buttons
			if (AppSettings.hideCaptureWindow)
			{
				hideToolBarButton.Pushed = true;
			}
			else
			{
				hideToolBarButton.Pushed = false;
			}
			// Open, Empty, the capture buttons and Exit are not listed, so they are never disabled
			// here.
			saveToolBarButton.Enabled = hasmdichildren;
			previewToolBarButton.Enabled = hasmdichildren;
			printToolBarButton.Enabled = hasmdichildren;
			copyToolBarButton.Enabled = hasmdichildren;

			// Clear the status of the status bar
			helpStatusBarPanel.Text = "Ready";
		}

		#endregion
	}
}
