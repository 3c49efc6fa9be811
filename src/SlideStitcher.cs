/*
 * Main window of a tool that collects PowerPoint deck files into an ordered play list and hands
 * that list to a background worker that writes one combined file. Three lists work together: the
 * folder list (_directoryList), the decks in the current folder (_slideList, filled from *.ppt and
 * *.ppt.lnk files), and the play list (_playList), whose order is the order saved. Entries in both
 * lists are SlideListItem objects holding a display name and a full path. The constructor opens
 * the Registry store before anything reads settings, and Dispose closes it. Saving re-checks the
 * trial state, starts the worker thread, and blocks on a modal ProgressForm whose Cancel result
 * cancels the worker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using Office = Microsoft.Office.Core;

namespace Selvivex.SlideStitcher
{
	public class SlideStitcher : Form
	{
		private PictureBox _upBtn;
		private ToolTip _upBtnToolTip;
		private PictureBox _downBtn;
		private ToolTip _downBtnToolTip;
		private PictureBox _rightBtn;
		private ToolTip _rightBtnToolTip;
		/// <summary>
		/// Set once in SlideStitcher_Load from the directory list's current path.
		/// </summary>
		private string _slidePath;
		private MenuItem _deleteSlideContextMenuItem;
		private MenuItem _editSlideContextMenuItem;
		private MenuItem _removeSlideFromPlayListMenuItem;
		private MenuItem _exploreSlideFolderMenuItem;
		private MenuItem _removeSlideFolderMenuItem;
		private ToolTipListBox _playList;
		private MainMenu _mainMenu;
		private MenuItem _helpMenuItem;
		private MenuItem _aboutMenuItem;
		private MenuItem _fileMenuItem;
		private MenuItem _exitMenuItem;

		private ToolTipListBox _slideList;
		private LinkLabel _addSlideBtn;
		private LinkLabel _deleteSlideBtn;
		private LinkLabel _editSlide;
		private LinkLabel _saveBtn;
		private MenuItem _optionsMenuItem;
		private MenuItem _refreshMenuItem;
		private MenuItem _settingsMenuItem;
		private MenuItem _registerMenuItem;
		private DirectoryList _directoryList;
		/// <summary>
		/// Static, so the flag outlives any one window; set at startup from Utility.IsRegistered
		/// and set to true after a key passes verification. DoSharewareNag and SavePlayList both
		/// read it.
		/// </summary>
		private static bool _registered;
		private MenuItem _languageMenuItem;
		private MenuItem _englishMenuItem;
		private MenuItem _chineseMenuItem;
		/// <summary>
		/// Recomputed by every DoSharewareNag call, so a save re-checks the trial instead of
		/// trusting the startup value.
		/// </summary>
		private static bool _isWithinTrialPeriod;
		private LinkLabel _addSlideFolderButton;
		private LinkLabel _removeSlideFolderButton;
		private Label _slideFoldersLabel;
		private Label _slidesLabel;
		private Label _slidesToStitchLabel;
		private LinkLabel _removeSlideFromPlayListButton;
		private static CultureInfo _cultureInfo;
		/// <summary>
		/// Private and only assigned in this class, so every run starts in "en-US" until a language
		/// menu item changes it.
		/// </summary>
		private static string _culture = "en-US";
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The order here matters: InitializeCustomComponent attaches tooltips and context menus to
		/// controls that InitializeComponent creates, and InitializeStrings then sets text on both
		/// sets of items.
		/// </summary>
		public SlideStitcher()
		{
			//
			// Required for Windows Form Designer support
			//
			Registry.Initialize();
			// The directory list is built by hand and added before the designer code runs, because
			// InitializeComponent does not create it.
			_directoryList = new DirectoryList();
			_directoryList.Location = new System.Drawing.Point(8, 40);
			_directoryList.Name = "_directoryList";
			_directoryList.Size = new System.Drawing.Size(121, 368);
			_directoryList.TabIndex = 2;
			this.Controls.Add(_directoryList);
			InitializeComponent();

			InitializeCustomComponent();

			InitializeStrings();

			_directoryList.Initialize(this);
			_registered = Utility.IsRegistered();
			_registerMenuItem.Enabled = !_registered;
			// Registered users pass false, so they see no expiry message at startup, though the
			// trial state is still checked.
			DoSharewareNag(!_registered);
		}

		/// <summary>
		/// Reads two stored start values; only when both are zero has no trial begun, so StartTrial
		/// is called. Trial status is then computed, and the expiry box is shown only when the user
		/// is unregistered, outside the trial, and displayNag is true.
		/// </summary>
		protected void DoSharewareNag(bool displayNag)
		{
			long startDate = Registry.GetLong(Registry.RootKey.CurrentUser, "TrialInfo");
			long startDateDup = Registry.GetLongDup("TI");
			if (startDate == 0 && startDateDup == 0)
			{
				Utility.StartTrial();
			}
			_isWithinTrialPeriod = Utility.IsWithinTrialPeriod(displayNag);

			if (!_registered && !_isWithinTrialPeriod)
			{
				if (displayNag)
				{
					MessageBox.Show(Utility.GetString(Constants.Strings.TrialExpiredMessage), Utility.GetString(Constants.Strings.TrialExpiredTitle));
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// Runs whether or not disposing is true, pairing with Registry.Initialize in the
			// constructor.
			Registry.Close();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Texts left empty or marked with "*" here are replaced by InitializeStrings, and most
		/// positions and sizes are replaced by SlideStitcher_Resize. The slide list is sorted
		/// alphabetically; the play list is not, because its order is the order of the saved deck.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SlideStitcher));
			this._slideList = new ToolTipListBox();
			this._playList = new ToolTipListBox();
			this._saveBtn = new System.Windows.Forms.LinkLabel();
			this._addSlideBtn = new System.Windows.Forms.LinkLabel();
			this._rightBtn = new System.Windows.Forms.PictureBox();
			this._upBtn = new System.Windows.Forms.PictureBox();
			this._downBtn = new System.Windows.Forms.PictureBox();
			this._mainMenu = new System.Windows.Forms.MainMenu();
			this._fileMenuItem = new System.Windows.Forms.MenuItem();
			this._exitMenuItem = new System.Windows.Forms.MenuItem();
			this._optionsMenuItem = new System.Windows.Forms.MenuItem();
			this._refreshMenuItem = new System.Windows.Forms.MenuItem();
			this._settingsMenuItem = new System.Windows.Forms.MenuItem();
			this._languageMenuItem = new System.Windows.Forms.MenuItem();
			this._englishMenuItem = new System.Windows.Forms.MenuItem();
			this._chineseMenuItem = new System.Windows.Forms.MenuItem();
			this._registerMenuItem = new System.Windows.Forms.MenuItem();
			this._helpMenuItem = new System.Windows.Forms.MenuItem();
			this._aboutMenuItem = new System.Windows.Forms.MenuItem();
			this._editSlide = new System.Windows.Forms.LinkLabel();
			this._deleteSlideBtn = new System.Windows.Forms.LinkLabel();
			this._addSlideFolderButton = new System.Windows.Forms.LinkLabel();
			this._removeSlideFolderButton = new System.Windows.Forms.LinkLabel();
			this._slideFoldersLabel = new System.Windows.Forms.Label();
			this._slidesLabel = new System.Windows.Forms.Label();
			this._slidesToStitchLabel = new System.Windows.Forms.Label();
			this._removeSlideFromPlayListButton = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// _slideList
			// 
			this._slideList.Location = new System.Drawing.Point(136, 40);
			this._slideList.Name = "_slideList";
			this._slideList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this._slideList.Size = new System.Drawing.Size(208, 368);
			this._slideList.DoubleClick += new System.EventHandler(this._slideList_DoubleClick);
			this._slideList.KeyDown += new System.Windows.Forms.KeyEventHandler(this._slideList_KeyDown);
			this._slideList.Sorted = true;
			this._slideList.TabIndex = 5;

			this._playList.Location = new System.Drawing.Point(384, 40);
			this._playList.Name = "_playList";
			this._playList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this._playList.Size = new System.Drawing.Size(208, 368);
			this._playList.DoubleClick += new System.EventHandler(this._playList_DoubleClick);
			this._playList.KeyDown += new System.Windows.Forms.KeyEventHandler(this._playList_KeyDown);
			this._playList.TabIndex = 8;
			// 
			// _saveBtn
			// 
			this._saveBtn.Location = new System.Drawing.Point(384, 416);
			this._saveBtn.Name = "_saveBtn";
			this._saveBtn.Size = new System.Drawing.Size(176, 16);
			this._saveBtn.TabIndex = 12;
			this._saveBtn.TabStop = true;
			this._saveBtn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._saveBtn_LinkClicked);
			// 
			// _addSlideBtn
			// 
			this._addSlideBtn.Location = new System.Drawing.Point(136, 24);
			this._addSlideBtn.Name = "_addSlideBtn";
			this._addSlideBtn.Size = new System.Drawing.Size(80, 16);
			this._addSlideBtn.TabIndex = 3;
			this._addSlideBtn.TabStop = true;
			this._addSlideBtn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._addSlideBtn_LinkClicked);
			// 
			// _rightBtn
			// 
			this._rightBtn.Image = ((System.Drawing.Image)(resources.GetObject("_rightBtn.Image")));
			this._rightBtn.Location = new System.Drawing.Point(340, 216);
			this._rightBtn.Name = "_rightBtn";
			this._rightBtn.Size = new System.Drawing.Size(54, 45);
			this._rightBtn.TabIndex = 6;
			this._rightBtn.TabStop = false;
			this._rightBtn.Click += new System.EventHandler(this._rightBtn_Click);
			// 
			// _upBtn
			// 
			this._upBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._upBtn.Image = ((System.Drawing.Image)(resources.GetObject("_upBtn.Image")));
			this._upBtn.Location = new System.Drawing.Point(600, 192);
			this._upBtn.Name = "_upBtn";
			this._upBtn.Size = new System.Drawing.Size(45, 54);
			this._upBtn.TabIndex = 9;
			this._upBtn.TabStop = false;
			this._upBtn.Click += new System.EventHandler(this._upBtn_Click);
			// 
			// _downBtn
			// 
			this._downBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._downBtn.Image = ((System.Drawing.Image)(resources.GetObject("_downBtn.Image")));
			this._downBtn.Location = new System.Drawing.Point(600, 240);
			this._downBtn.Name = "_downBtn";
			this._downBtn.Size = new System.Drawing.Size(45, 54);
			this._downBtn.TabIndex = 10;
			this._downBtn.TabStop = false;
			this._downBtn.Click += new System.EventHandler(this._downBtn_Click);
			// 
			// _mainMenu
			// 
			this._mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this._fileMenuItem,
			this._optionsMenuItem,
			this._helpMenuItem});
			// 
			// _fileMenuItem
			// 
			this._fileMenuItem.Index = 0;
			this._fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this._exitMenuItem});
			this._fileMenuItem.Text = "";
			this._exitMenuItem.Index = 0;
			this._exitMenuItem.Text = "";
			this._exitMenuItem.Click += new System.EventHandler(this._exitMenuItem_Click);

			this._optionsMenuItem.Index = 1;
			this._optionsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this._refreshMenuItem,
			this._settingsMenuItem,
			this._registerMenuItem,
			this._languageMenuItem});
			this._optionsMenuItem.Text = "";
			this._refreshMenuItem.Index = 0;
			this._refreshMenuItem.Shortcut = System.Windows.Forms.Shortcut.F5;
			this._refreshMenuItem.Text = "";
			this._refreshMenuItem.Click += new System.EventHandler(this._refreshMenuItem_Click);
			this._settingsMenuItem.Index = 1;
			this._settingsMenuItem.Text = "";
			this._settingsMenuItem.Click += new System.EventHandler(this._settingsMenuItem_Click);
			this._languageMenuItem.Index = 3;
			this._languageMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
					this._englishMenuItem,
					this._chineseMenuItem});
			this._languageMenuItem.Text = "*&Language";
			this._englishMenuItem.Index = 0;
			this._englishMenuItem.Text = "*English";
			this._englishMenuItem.Click += new System.EventHandler(this._englishMenuItem_Click);
			this._chineseMenuItem.Index = 1;
			this._chineseMenuItem.Text = "*Chinese";
			this._chineseMenuItem.Click += new System.EventHandler(this._chineseMenuItem_Click);
			this._registerMenuItem.Index = 2;
			this._registerMenuItem.Text = "*Register";
			this._registerMenuItem.Click += new System.EventHandler(this._registerMenuItem_Click);
			this._helpMenuItem.Index = 2;
			this._helpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this._aboutMenuItem});
			this._helpMenuItem.Text = "";
			this._aboutMenuItem.Index = 0;
			this._aboutMenuItem.Text = "";
			this._aboutMenuItem.Click += new System.EventHandler(this._aboutMenuItem_Click);
			// 
			// _editSlide
			// 
			this._editSlide.Location = new System.Drawing.Point(136, 416);
			this._editSlide.Name = "_editSlide";
			this._editSlide.Size = new System.Drawing.Size(160, 16);
			this._editSlide.TabIndex = 11;
			this._editSlide.TabStop = true;
			this._editSlide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._editSlide_LinkClicked);
			// 
			// _deleteSlideBtn
			// 
			this._deleteSlideBtn.Location = new System.Drawing.Point(208, 24);
			this._deleteSlideBtn.Name = "_deleteSlideBtn";
			this._deleteSlideBtn.Size = new System.Drawing.Size(96, 16);
			this._deleteSlideBtn.TabIndex = 4;
			this._deleteSlideBtn.TabStop = true;
			this._deleteSlideBtn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._deleteSlideBtn_LinkClicked);
			// 
			// _addSlideFolderButton
			// 
			this._addSlideFolderButton.Location = new System.Drawing.Point(8, 24);
			this._addSlideFolderButton.Name = "_addSlideFolderButton";
			this._addSlideFolderButton.Size = new System.Drawing.Size(50, 16);
			this._addSlideFolderButton.TabIndex = 0;
			this._addSlideFolderButton.TabStop = true;
			this._addSlideFolderButton.Text = "Add";
			this._addSlideFolderButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._addSlideFolder_LinkClicked);
			// 
			// _removeSlideFolderButton
			// 
			this._removeSlideFolderButton.Location = new System.Drawing.Point(50, 24);
			this._removeSlideFolderButton.Name = "_removeSlideFolderButton";
			this._removeSlideFolderButton.Size = new System.Drawing.Size(50, 16);
			this._removeSlideFolderButton.TabIndex = 1;
			this._removeSlideFolderButton.TabStop = true;
			this._removeSlideFolderButton.Text = "Remove";
			this._removeSlideFolderButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._removeSlideFolderButton_LinkClicked);
			// 
			// _slideFoldersLabel
			// 
			this._slideFoldersLabel.Location = new System.Drawing.Point(8, 8);
			this._slideFoldersLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._slideFoldersLabel.Name = "_slideFoldersLabel";
			this._slideFoldersLabel.Size = new System.Drawing.Size(96, 16);
			this._slideFoldersLabel.Text = "Slide Folders";
			// 
			// _slidesLabel
			// 
			this._slidesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._slidesLabel.Location = new System.Drawing.Point(256, 8);
			this._slidesLabel.Name = "_slidesLabel";
			this._slidesLabel.Size = new System.Drawing.Size(96, 16);
			this._slidesLabel.TabIndex = 15;
			this._slidesLabel.TabStop = false;
			this._slidesLabel.Text = "Available Slides";
			// 
			// _slidesToStitchLabel
			// 
			this._slidesToStitchLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._slidesToStitchLabel.Location = new System.Drawing.Point(400, 8);
			this._slidesToStitchLabel.Name = "_slidesToStitchLabel";
			this._slidesToStitchLabel.TabIndex = 16;
			this._slidesToStitchLabel.TabStop = false;
			this._slidesToStitchLabel.Text = "Slides to Stitch";
			// 
			// _removeSlideFromPlayListButton
			// 
			this._removeSlideFromPlayListButton.Location = new System.Drawing.Point(416, 24);
			this._removeSlideFromPlayListButton.Name = "_removeSlideFromPlayListButton";
			this._removeSlideFromPlayListButton.Size = new System.Drawing.Size(96, 16);
			this._removeSlideFromPlayListButton.TabIndex = 7;
			this._removeSlideFromPlayListButton.TabStop = true;
			this._removeSlideFromPlayListButton.Text = "Remove";
			this._removeSlideFromPlayListButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._removeSlideFromPlayListButton_LinkClicked);
			// 
			// SlideStitcher
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 483);
			this.Controls.Add(this._removeSlideFromPlayListButton);
			this.Controls.Add(this._slidesToStitchLabel);
			this.Controls.Add(this._slidesLabel);
			this.Controls.Add(this._slideFoldersLabel);
			this.Controls.Add(this._removeSlideFolderButton);
			this.Controls.Add(this._addSlideFolderButton);
			this.Controls.Add(this._deleteSlideBtn);
			this.Controls.Add(this._editSlide);
			this.Controls.Add(this._downBtn);
			this.Controls.Add(this._upBtn);
			this.Controls.Add(this._rightBtn);
			this.Controls.Add(this._addSlideBtn);
			this.Controls.Add(this._saveBtn);
			this.Controls.Add(this._playList);
			this.Controls.Add(this._slideList);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this._mainMenu;
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.Name = "SlideStitcher";
			this.Resize += new System.EventHandler(this.SlideStitcher_Resize);
			this.Load += new System.EventHandler(this.SlideStitcher_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Initialization
		private void InitializeCustomComponent()
		{
			// Built first so the static CultureInfo property is set before any other code can read
			// it.
			_cultureInfo = new CultureInfo(_culture);
			_upBtnToolTip = new ToolTip();
			// Tooltip text is fetched only here; InitializeStrings does not touch it, so tooltips
			// keep the language that was active at startup.
			_upBtnToolTip.SetToolTip(_upBtn, Utility.GetString(Constants.Strings.MoveSlideUpToolTip));

			_downBtnToolTip = new ToolTip();
			_downBtnToolTip.SetToolTip(_downBtn, Utility.GetString(Constants.Strings.MoveSlideDownToolTip));

			_rightBtnToolTip = new ToolTip();
			_rightBtnToolTip.SetToolTip(_rightBtn, Utility.GetString(Constants.Strings.MoveSlideRightToolTip));

			_deleteSlideContextMenuItem = new MenuItem();
			_deleteSlideContextMenuItem.Text = "*Delete";
			_deleteSlideContextMenuItem.Click += new System.EventHandler(this._deleteSlideContextMenuItem_Click);
			_deleteSlideContextMenuItem.Index = 0;

			_editSlideContextMenuItem = new MenuItem();
			_editSlideContextMenuItem.Text = "*View/Edit";
			_editSlideContextMenuItem.Click += new System.EventHandler(this._editSlideContextMenuItem_Click);
			_editSlideContextMenuItem.Index = 1;

			// Context Menus
			_slideList.ContextMenu = new ContextMenu(new MenuItem[] {   _editSlideContextMenuItem, 
																		_deleteSlideContextMenuItem
																	});

			_removeSlideFromPlayListMenuItem = new MenuItem();
			_removeSlideFromPlayListMenuItem.Text = "*Remove";
			_removeSlideFromPlayListMenuItem.Index = 0;
			_removeSlideFromPlayListMenuItem.Click += new System.EventHandler(this._removeSlideFromPlayListMenuItem_Click);
			_playList.ContextMenu = new ContextMenu(new MenuItem[] {_removeSlideFromPlayListMenuItem});

			_exploreSlideFolderMenuItem = new MenuItem();
			_exploreSlideFolderMenuItem.Text = "*Explore";
			_exploreSlideFolderMenuItem.Index = 0;
			_exploreSlideFolderMenuItem.Click += new System.EventHandler(this._exploreSlideFolderMenuItem_Click);

			_removeSlideFolderMenuItem = new MenuItem();
			_removeSlideFolderMenuItem.Text = "*Remove";
			_removeSlideFolderMenuItem.Index = 1;
			_removeSlideFolderMenuItem.Click += new System.EventHandler(this._removeSlideFolderMenuItem_Click);

			_directoryList.ContextMenu = new ContextMenu(new MenuItem[] {_exploreSlideFolderMenuItem, _removeSlideFolderMenuItem});
		}

		/// <summary>
		/// Called once at startup and again after each language switch; it resets every localized
		/// label, link and menu item except the tooltips.
		/// </summary>
		private void InitializeStrings()
		{
			_saveBtn.Text = Utility.GetString(Constants.Strings.SavePlayList);
			_addSlideBtn.Text = Utility.GetString(Constants.Strings.AddSlide);

			// Menu items
			_fileMenuItem.Text = Utility.GetString(Constants.Strings.FileMenuItem);
			_exitMenuItem.Text = Utility.GetString(Constants.Strings.ExitMenuItem);
			_optionsMenuItem.Text = Utility.GetString(Constants.Strings.OptionsMenuItem);
			_refreshMenuItem.Text = Utility.GetString(Constants.Strings.RefreshMenuItem);
			_settingsMenuItem.Text = Utility.GetString(Constants.Strings.SettingsMenuItem);
			_languageMenuItem.Text = Utility.GetString(Constants.Strings.LanguageMenuItem);
			_englishMenuItem.Text = Utility.GetString(Constants.Strings.EnglishMenuItem);
			_chineseMenuItem.Text = Utility.GetString(Constants.Strings.ChineseMenuItem);
			_registerMenuItem.Text = Utility.GetString(Constants.Strings.RegisterMenuItem);
			_helpMenuItem.Text = Utility.GetString(Constants.Strings.HelpMenuItem);
			_aboutMenuItem.Text = Utility.GetString(Constants.Strings.AboutMenuItem);

			_editSlide.Text = Utility.GetString(Constants.Strings.ViewEditButton);
			_deleteSlideBtn.Text = Utility.GetString(Constants.Strings.DeleteSlideButton);
			_slideFoldersLabel.Text = Utility.GetString(Constants.Strings.SlideFoldersLabel);
			_addSlideFolderButton.Text = Utility.GetString(Constants.Strings.AddSlideFolderButton);
			_removeSlideFolderButton.Text = Utility.GetString(Constants.Strings.RemoveSlideFolderButton);
			_slidesLabel.Text = Utility.GetString(Constants.Strings.AvailableSlides);
			_slidesToStitchLabel.Text = Utility.GetString(Constants.Strings.SlidesToStitchLabel);
			this.Text = Utility.GetString(Constants.Strings.ApplicationTitle);
			_editSlideContextMenuItem.Text = Utility.GetString(Constants.Strings.EditSlideContextMenu);

			_deleteSlideContextMenuItem.Text = Utility.GetString(Constants.Strings.DeleteSlideContextMenu);

			_removeSlideFromPlayListMenuItem.Text = Utility.GetString(Constants.Strings.RemoveSlideFromPlayListContextMenu);
			_removeSlideFromPlayListButton.Text = Utility.GetString(Constants.Strings.RemoveSlideFromPlayListContextMenu);

			_removeSlideFolderMenuItem.Text = Utility.GetString(Constants.Strings.RemoveContextMenuItem);

			_exploreSlideFolderMenuItem.Text = Utility.GetString(Constants.Strings.ExploreContextMenuItem);
		}
		#endregion

		#region Events
		/// <summary>
		/// Windows Forms dialogs such as the file and folder pickers need a single-threaded
		/// apartment.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new SlideStitcher());
		}

		/// <summary>
		/// An empty play list returns before any dialog is shown.
		/// </summary>
		private void _saveBtn_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			int playlistCount = _playList.Items.Count;

			if (playlistCount == 0)
			{
			    return;
			}

			string[] slidePaths = new string[playlistCount];
			int i = 0;
			// Paths are copied in play list order into a plain array, so the worker thread gets a
			// fixed snapshot instead of the ListBox collection.
			foreach (SlideListItem slideListItem in _playList.Items)
			{
				slidePaths[i] = slideListItem.Path;
				i += 1;
			}
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.CheckPathExists = true;
				saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
				saveFileDialog.Filter = Utility.GetString(Constants.Strings.PowerPointSaveFilter);
				saveFileDialog.OverwritePrompt = true;
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					string savePath = saveFileDialog.FileName;
					// FilterIndex is the 1-based position of the filter entry the user picked,
					// passed on so the worker knows which one was chosen.
					SavePlayList(savePath, slidePaths, saveFileDialog.FilterIndex);
				}
			}
		}

		/// <summary>
		/// DoSharewareNag(false) refreshes the trial flag without a popup, so the only message here
		/// comes from the check below.
		/// </summary>
		private void SavePlayList(string savePath, string[] slidePaths, int filterIndex)
		{
			// Grace nag
			DoSharewareNag(false);
			// Get embed fonts setting
			bool embedFonts = Registry.GetBool(Registry.RootKey.CurrentUser, "EmbedFonts");
			// Both settings are read from the store at each save, so changes made in SettingsDlg
			// apply without restarting.
			bool useFirstSlideDesign = Registry.GetBool(Registry.RootKey.CurrentUser, "UseFirstSlideDesign");
			if (!_registered && !_isWithinTrialPeriod)
			{
				MessageBox.Show(Utility.GetString(Constants.Strings.TrialExpiredMessage), Utility.GetString(Constants.Strings.TrialExpiredTitle));
			}
			else
			{
				using (ProgressForm progressFrm = new ProgressForm(slidePaths.Length, savePath))
				{
					SavePlaylistWorkerClass worker = new SavePlaylistWorkerClass(progressFrm.ProgressDelegate, this, savePath, slidePaths, embedFonts, filterIndex, useFirstSlideDesign);
					Thread workerThread = new Thread(new ThreadStart(worker.RunProcess));

					// Start worker thread as a background task
					workerThread.IsBackground = true;
					// As a background thread it does not keep the process alive once the main
					// window closes.
					workerThread.Start();

					// Show progress form (blocks)
					if (progressFrm.ShowDialog() == DialogResult.Cancel)
					{
						worker.Cancel();
					}
				}
			}
		}

		private void CopyBackgroundImage(PowerPoint._Slide sourceSlide, PowerPoint._Slide targetSlide)
		{
			// Export background to a picture and set the target slide's background to the picture.
			string tempPath = Path.GetTempPath();
			string textureName = string.Empty;
			switch(sourceSlide.Background.Fill.Type)
			{
				case Office.MsoFillType.msoFillTextured:
					// Texture fill
					textureName = sourceSlide.Background.Fill.TextureName;
					break;
				case Office.MsoFillType.msoFillPicture:
					// Picture fill
					textureName = "Picture";
					break;
				default:
					// Solid fill, Gradient fill, Patterned fill
					textureName = "Background";
					break;
			}
			string backgroundPngName = Path.Combine(tempPath, Path.ChangeExtension(textureName + sourceSlide.SlideID.ToString(CultureInfo.InvariantCulture), "png"));
			if(sourceSlide.Shapes.Count > 0)
			{
				foreach(PowerPoint.Shape s in sourceSlide.Shapes)
				{
					s.Visible = Office.MsoTriState.msoFalse;
				}
			}
			Office.MsoTriState displayMasterShapes = sourceSlide.DisplayMasterShapes;
			sourceSlide.DisplayMasterShapes = Office.MsoTriState.msoFalse;
			sourceSlide.Export(backgroundPngName, "PNG", 100, 100);
			targetSlide.Background.Fill.UserPicture(backgroundPngName);
			try
			{
				File.Delete(backgroundPngName);
			}
			catch(Exception){} // Don't really care if this fails
			sourceSlide.DisplayMasterShapes = displayMasterShapes;
			if(sourceSlide.Shapes.Count >0)
			{
				foreach(PowerPoint.Shape s in sourceSlide.Shapes)
				{
					s.Visible = Office.MsoTriState.msoTrue;
				}
			}
		}

		private void _rightBtn_Click(object sender, System.EventArgs e)
		{
			MoveSelectedSlidesToPlayList();
		}

		private void _upBtn_Click(object sender, System.EventArgs e)
		{
			// SelectedIndices is copied first because RemoveAt and Insert change the live
			// selection. j counts the items already handled, and i > j stops a block selected at
			// the top from moving. Example: selection {0, 1, 3} gives 0 stays, 1 stays, 3 moves to
			// 2, so the new selection is {0, 1, 2}.
			SlideListItem temp;
			int[] newIndices = new int[_playList.SelectedIndices.Count];
			int[] selectedIndices = new int[_playList.SelectedIndices.Count];
			_playList.SelectedIndices.CopyTo(selectedIndices, 0);
			int j =0;
			foreach (int i in selectedIndices)
			{
				if (i != -1 && i > j)
				{
					temp = (SlideListItem)_playList.Items[i];
					_playList.Items.RemoveAt(i);
					_playList.Items.Insert(i-1, temp);
					newIndices[j] = i-1;
				}
				else
				{
					newIndices[j] = i;
				}
				j++;
			}
			// Moving items drops their selection, so the new positions are selected again.
			foreach(int i in newIndices)
			{
				_playList.SetSelected(i, true);
			}
		}

		private void _downBtn_Click(object sender, System.EventArgs e)
		{
			// Mirrors the up button, walking the selection from the bottom; n counts items
			// handled, and an item moves only if it is below itemCount-1-n. Example with 5 items
			// and selection {1, 4}: 4 is not below 4 and stays, then 1 is below 3 and moves to 2,
			// giving {2, 4}. newIndices is filled by j so it lines up with selectedIndices.
			SlideListItem temp;
			int itemCount = _playList.Items.Count;
			int[] newIndices = new int[_playList.SelectedIndices.Count];
			int[] selectedIndices = new int[_playList.SelectedIndices.Count];
			_playList.SelectedIndices.CopyTo(selectedIndices, 0);
			int n =0;
			for (int j = _playList.SelectedIndices.Count-1; j >= 0; j--)
			{
				if (selectedIndices[j] != -1 && selectedIndices[j] < itemCount-1-n)
				{
					temp = (SlideListItem)_playList.Items[selectedIndices[j]];
					_playList.Items.RemoveAt(selectedIndices[j]);
					_playList.Items.Insert(selectedIndices[j]+1, temp);
					newIndices[j] = selectedIndices[j]+1;
				}
				else
				{
					newIndices[j] = selectedIndices[j];
				}
				n++;
			}
			foreach(int i in newIndices)
			{
				_playList.SetSelected(i, true);
			}
		}

		private void _addSlideBtn_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				openFileDialog.CheckPathExists = true;
				openFileDialog.DefaultExt = ".ppt";
				openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
				openFileDialog.Filter = Utility.GetString(Constants.Strings.PowerPointFilter);
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					// The chosen file is copied into the current folder, and the list is reloaded
					// whether or not the copy worked.
					AddFile(openFileDialog.FileName);
					RefreshSlideList(_directoryList.CurrentPath);
				}
			}
		}

		private void SlideStitcher_Load(object sender, System.EventArgs e)
		{
			_slidePath = _directoryList.CurrentPath;
			Utility.VerifyPath(_slidePath);
			RefreshSlideList(_directoryList.CurrentPath);
			// Mono scales the controls by the font after the form's own resize, so the layout is
			// laid again once the form is loaded.
			SlideStitcher_Resize(this, e);
		}

		internal void RefreshSlideList(string currentDirectory)
		{
			// A folder that is gone lists nothing.
			_slideList.Items.Clear();
			// Clearing first keeps repeated refreshes from duplicating entries; a null path also
			// lists nothing.
			if (currentDirectory != null && Directory.Exists(currentDirectory))
			{
				AddToSlideList(currentDirectory);
			}
		}

		private void AddToSlideList(string directory)
		{
			// Two passes: deck files first, then shortcuts to decks. The list is sorted, so the
			// order of adding does not show.
			string [] slideNames = Directory.GetFiles(directory, "*.ppt");
			foreach (string slidePath in slideNames)
			{
				_slideList.Items.Add(new SlideListItem(PathToSlideName(slidePath), slidePath));
			}
			string[] linkNames = Directory.GetFiles(directory, "*.ppt.lnk");
			foreach (string linkPath in linkNames)
			{
				_slideList.Items.Add(new SlideListItem(PathToSlideName(linkPath), linkPath));
			}
		}

		// Remove ".ppt" from the end of the path, or get the file name from the path.
		private string PathToSlideName(string path)
		{
			string fileName = string.Empty;
			// Example: "C:\Decks\Intro.ppt.lnk" is cut at ".lnk" to "C:\Decks\Intro.ppt", then the
			// extension is dropped to give "Intro"; "C:\Decks\Intro.ppt" gives "Intro" directly.
			int lnkIndex = path.ToLower().LastIndexOf(".lnk");
			if (lnkIndex != -1)
			{
				fileName = Path.GetFileNameWithoutExtension(path.Substring(0, lnkIndex));
			}
			else
			{
				fileName = Path.GetFileNameWithoutExtension(path);
			}
			return fileName;
		}

		private void AddFile(string newFile)
		{
			// File.Copy without overwrite throws if the current folder already has a file with the
			// same name; that deck is kept, and the user is told why nothing was added.
			try
			{
				// Only IOException is caught; any other exception from the copy leaves this
				// method.
				File.Copy(newFile, Path.Combine(_directoryList.CurrentPath, Path.GetFileName(newFile)));
			}
			catch (IOException ex)
			{
				MessageBox.Show(ex.Message, Utility.GetString(Constants.Strings.ErrorDialogTitle));
			}
		}

		private void _aboutMenuItem_Click(object sender, System.EventArgs e)
		{
			using (AboutBox aboutBox = new AboutBox())
			{
				aboutBox.ShowDialog();
			}
		}

		private void _deleteSlideBtn_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Nothing selected means no prompt; the confirmation itself happens in
			// DeleteSelectedSlides.
			if (_slideList.SelectedIndices.Count > 0)
			{
				DeleteSelectedSlides(true);
			}
		}

		private void _editSlide_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			OpenSelectedSlides();
		}

		private void _exitMenuItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void _refreshMenuItem_Click(object sender, System.EventArgs e)
		{
			RefreshSlideList(_directoryList.CurrentPath);
		}

		private void _registerMenuItem_Click(object sender, System.EventArgs e)
		{
			using (RegisterDialog dlg = new RegisterDialog())
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// The code is stored under "Key" only after it passes verification. Setting
					// the static flag lets the next save skip the trial check, and disabling the
					// menu item stops a second registration.
					if (Utility.VerifyKey(dlg.RegistrationCode))
					{
						Registry.SetValue(Registry.RootKey.CurrentUser,"Key", dlg.RegistrationCode);
						_registered = true;
						_registerMenuItem.Enabled = false;
						MessageBox.Show(Utility.GetString(Constants.Strings.RegistrationThankYouMessage), Utility.GetString(Constants.Strings.RegistrationThankYouTitle));
					}
					else
					{
						MessageBox.Show(Utility.GetString(Constants.Strings.InvalidRegistrationMessage), Utility.GetString(Constants.Strings.InvalidRegistrationTitle));
					}
				}
			}
		}

		private void SlideStitcher_Resize(object sender, System.EventArgs e)
		{
			// Layout is derived from the outer form size. Example with Width 640 and Height 520:
			// xOffset is 426 and listWidth is 173, so the play list sits at x 426 and is 156 wide,
			// the slide list sits at x 173 and is 193 wide, both are 400 high, and the right arrow
			// is placed at y (40 + 400) / 2 = 220.
			using (Graphics g = Graphics.FromHwnd(Handle))
			{
				int xOffset = Width * 2 / 3;
				int listWidth = (Width / 3) - 40;

				// Play list and labels
				_playList.Location = new Point(xOffset, 40);
				_playList.Size = new Size(Width - xOffset - 58, Height - 40 - 40 - 40);
				_slidesToStitchLabel.Location = new Point(xOffset, 8);
				_removeSlideFromPlayListButton.Location = new Point(xOffset, 24);
				// Save button
				_saveBtn.Location = new Point(xOffset, Height - 40 - 40);
				// Slide list and labels
				_slideList.Location = new Point(listWidth, 40);
				_slideList.Size = new Size(xOffset - listWidth - 60, Height - 40 - 40 - 40);
				_rightBtn.Location = new Point(xOffset - 58, (_slideList.Location.Y + _slideList.Size.Height)/2);
				// Edit button
				_editSlide.Location = new Point(listWidth, Height - 40 - 40);
				_slidesLabel.Location = new Point(listWidth, 8);
				_addSlideBtn.Location = new Point(listWidth, 24);
				// The link texts are measured, so the second link on each row starts HSpace past
				// the rendered width of the first, in whatever language is active.
				_deleteSlideBtn.Location = new Point(listWidth + Constants.UI.HSpace + (int)g.MeasureString(_addSlideBtn.Text, _addSlideBtn.Font).Width, 24);
				_removeSlideFolderButton.Location = new Point(_directoryList.Location.X + Constants.UI.HSpace + (int)g.MeasureString(_addSlideFolderButton.Text, _addSlideFolderButton.Font).Width, 24);

				// The up and down arrows sit 30 pixels above and below the same midpoint as the
				// right arrow.
				_upBtn.Location = new Point(Width - 58,  (_slideList.Location.Y + _slideList.Size.Height)/2 - 30);
				_downBtn.Location = new Point(Width - 58, (_slideList.Location.Y + _slideList.Size.Height)/2 + 30);

				_directoryList.Size = new Size(listWidth - 16-4, Height - 40 - 40 - 40);
			}
		}

		internal static string Culture
		{
			get
			{
				return _culture;
			}
		}

		internal static System.Globalization.CultureInfo CultureInfo
		{
			get
			{
				return _cultureInfo;
			}
		}

		/// <summary>
		/// The culture name and CultureInfo are replaced before InitializeStrings runs, so the
		/// refreshed texts use the new language.
		/// </summary>
		private void _englishMenuItem_Click(object sender, System.EventArgs e)
		{
			_culture = "en-US";
			_cultureInfo = new CultureInfo(_culture);
			InitializeStrings();
		}

		private void _chineseMenuItem_Click(object sender, System.EventArgs e)
		{
			_culture = "zh-CHS";
			_cultureInfo = new CultureInfo(_culture);
			InitializeStrings();
		}

		private void _addSlideFolder_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			using (FolderBrowserDialog folderChoice = new FolderBrowserDialog())
			{
				// The picker opens at the current slide folder; the chosen path is handed to the
				// directory list, which handles adding it.
				folderChoice.SelectedPath = _directoryList.CurrentPath;
				folderChoice.ShowNewFolderButton = true;
				if (folderChoice.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					string newFolderPath = folderChoice.SelectedPath;
					_directoryList.AddNewSlideDirectory(newFolderPath);
				}
			}
		}

		private void _removeSlideFromPlayListButton_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			RemoveSelectedSlidesFromPlayList();
		}

		private void _removeSlideFolderButton_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// After confirmation the selected folder entry is removed and the list is saved again;
			// files in the folder are not touched.
			if (MessageBox.Show(Utility.GetString(Constants.Strings.ConfirmRemoveSlideFolder), 
							Utility.GetString(Constants.Strings.ConfirmRemoveSlideFolderTitle), 
							MessageBoxButtons.YesNo) == DialogResult.Yes)
			{ 
				if (_directoryList.SelectedIndex >= 0 && _directoryList.SelectedIndex <= _directoryList.Items.Count)
				{ 
					_directoryList.Items.RemoveAt(_directoryList.SelectedIndex);
					_directoryList.SaveSlideDirectories();
				}
			}
		}

		private void _editSlideContextMenuItem_Click(object sender, System.EventArgs e)
		{
			OpenSelectedSlides();
		}

		private void _deleteSlideContextMenuItem_Click(object sender, System.EventArgs e)
		{
			DeleteSelectedSlides(true);
		}

		private void _removeSlideFromPlayListMenuItem_Click(object sender, System.EventArgs e)
		{
			RemoveSelectedSlidesFromPlayList();
		}

		private void RemoveSelectedSlidesFromPlayList()
		{
			// Walks the live selection from the end, so each removal leaves the lower indices
			// valid. Example: selection {1, 3} removes index 3, then index 1.
			for (int i = _playList.SelectedIndices.Count - 1; i >= 0; i--)
			{
				_playList.Items.RemoveAt(_playList.SelectedIndices[i]);
			}
		}

		private void _exploreSlideFolderMenuItem_Click(object sender, System.EventArgs e)
		{
			// Process.Start on a folder path opens it in the shell; if the last selected entry is
			// not a SlideListItem, nothing happens.
			SlideListItem slideListItem = _directoryList.LastSelectedItem as SlideListItem;
			if (slideListItem !=null && slideListItem.Path != null)
			{
				Process.Start(slideListItem.Path);
			}
		}

		/// <summary>
		/// Same confirmation and removal as the Remove link beside the folder list.
		/// </summary>
		private void _removeSlideFolderMenuItem_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(	Utility.GetString(Constants.Strings.ConfirmRemoveSlideFolder), 
									Utility.GetString(Constants.Strings.ConfirmRemoveSlideFolderTitle), 
									MessageBoxButtons.YesNo) == DialogResult.Yes)
			{ 
				if (_directoryList.SelectedIndex >= 0 && _directoryList.SelectedIndex <= _directoryList.Items.Count)
				{ 
					_directoryList.Items.RemoveAt(_directoryList.SelectedIndex);
					_directoryList.SaveSlideDirectories();
				}
			}
		}

		private void _settingsMenuItem_Click(object sender, System.EventArgs e)
		{
			using (SettingsDlg settingsDlg = new SettingsDlg())
			{
				// Settings are loaded before the dialog shows and saved only on OK, so Cancel
				// discards edits.
				settingsDlg.LoadSettings();
				if (settingsDlg.ShowDialog() == DialogResult.OK)
				{
					settingsDlg.SaveSettings();
				}
			}
		}

		private void _slideList_DoubleClick(object sender, System.EventArgs e)
		{
			SlideListItem selectedItem = _slideList.LastSelectedItem as SlideListItem;
			if (selectedItem != null)
			{
				// The same item object is added, not a copy; the play list does not check for
				// duplicates, so a deck can appear more than once. Only the last clicked item is
				// then deselected.
				_playList.Items.Add(selectedItem);
				_slideList.SetSelected(_slideList.LastSelectedIndex, false);
			}
		}

		private void _playList_DoubleClick(object sender, System.EventArgs e)
		{
			OpenLastSelectedSlide();
		}
		#endregion

		#region Helper functions

		private void MoveSelectedSlidesToPlayList()
		{
			// SelectedItems lists items in index order, so they join the play list in the slide
			// list's sorted order.
			foreach (SlideListItem slideListItem in _slideList.SelectedItems)
			{
				_playList.Items.Add(slideListItem);
			}
			// Selection is cleared only after the loop, because changing it while enumerating
			// SelectedItems would break the enumeration.
			_slideList.SelectedIndex = -1;
		}

		private void DeleteSelectedSlides(bool displayErrors)
		{
			bool allDeleted = true;
			bool deleteFiles = false;
			// Captured before deletion because the refresh below empties the list, and the error
			// message needs the original count.
			int selectedCount = _slideList.SelectedItems.Count;
			string failedName = null;

			// The prompt differs for one and many selected decks; with nothing selected neither
			// prompt appears, deleteFiles stays false, and nothing happens.
			if (_slideList.SelectedIndices.Count > 1)
			{
				deleteFiles = MessageBox.Show(	Utility.GetString(Constants.Strings.ConfirmDeleteMessage), 
												Utility.GetString(Constants.Strings.ConfirmDeleteTitle), 
												MessageBoxButtons.YesNo) == DialogResult.Yes;
			}

			if (_slideList.SelectedIndices.Count == 1)
			{
				deleteFiles = MessageBox.Show(	Utility.GetString(Constants.Strings.ConfirmDeleteSlideMessage, Path.GetFileNameWithoutExtension(((SlideListItem)_slideList.SelectedItem).Path)), 
								Utility.GetString(Constants.Strings.ConfirmDeleteTitle), 
								MessageBoxButtons.YesNo) == DialogResult.Yes;
			}

			if (deleteFiles)
			{
				foreach (SlideListItem slideListItem in _slideList.SelectedItems)
				{
					try
					{
						File.Delete(slideListItem.Path);
					}
					catch
					{
						// A failed delete does not stop the loop; failedName keeps the last
						// failure, which is the only one named when a single deck was selected.
						allDeleted = false;
						failedName = Path.GetFileNameWithoutExtension(slideListItem.Path);
					}
				}
				// Files are removed from disk, and the slide list is reloaded so the deleted
				// entries do not stay.
				_slideList.ClearSelected();
				RefreshSlideList(_directoryList.CurrentPath);
			}

			if (!allDeleted)
			{
				if(displayErrors)
				{
					if (selectedCount > 1)
					{
						MessageBox.Show(Utility.GetString(Constants.Strings.WarningCouldNotDeleteAllFiles), Utility.GetString(Constants.Strings.WarningCouldNotDeleteTitle), MessageBoxButtons.OK);
					}
					else
					{
						MessageBox.Show(Utility.GetString(Constants.Strings.WarningCouldNotDeleteSpecificFile, failedName), Utility.GetString(Constants.Strings.WarningCouldNotDeleteTitle), MessageBoxButtons.OK);
					}
				}
			}
		}

		private void OpenSelectedSlides()
		{
			bool openFiles = false;
			// Several decks are opened only after confirmation, while a single one opens at once;
			// each path opens in whatever program the shell associates with it, including .lnk
			// shortcuts.
			if (_slideList.SelectedIndices.Count > 1)
			{
				openFiles =  MessageBox.Show(	Utility.GetString(Constants.Strings.ConfirmViewSlides), 
						Utility.GetString(Constants.Strings.ConfirmViewSlidesTitle), 
						MessageBoxButtons.YesNo) == DialogResult.Yes;
			}
			else if (_slideList.SelectedIndices.Count == 1)
			{
				openFiles = true;
			}
			if (openFiles)
			{
				foreach (SlideListItem slideListItem in _slideList.SelectedItems)
				{
					Process.Start(slideListItem.Path);
				}
			}
		}

		/// <summary>
		/// Same rule as OpenSelectedSlides but for the play list, used by the Enter key there.
		/// </summary>
		private void OpenSelectedSlidesFromPlayList()
		{
			bool openFiles = false;
			if (_playList.SelectedIndices.Count > 1)
			{
				openFiles =  MessageBox.Show(	Utility.GetString(Constants.Strings.ConfirmViewSlides), 
					Utility.GetString(Constants.Strings.ConfirmViewSlidesTitle), 
					MessageBoxButtons.YesNo) == DialogResult.Yes;
			}
			else if (_playList.SelectedIndices.Count == 1)
			{
				openFiles = true;
			}
			if (openFiles)
			{
				foreach (SlideListItem slideListItem in _playList.SelectedItems)
				{
					Process.Start(slideListItem.Path);
				}
			}
		}

		private void OpenLastSelectedSlide()
		{
			// Double-click opens only the last clicked deck, not the whole selection.
			SlideListItem slideListItem = _playList.LastSelectedItem as SlideListItem;
			if (slideListItem != null)
			{
				Process.Start(slideListItem.Path);
			}
		}
		#endregion

		private void _playList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// In the play list Delete and Backspace only remove entries; files on disk are
			// untouched.
			if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
			{
				RemoveSelectedSlidesFromPlayList();
				e.Handled = true;
			}
			if (e.KeyCode == Keys.Enter)
			{
				OpenSelectedSlidesFromPlayList();
			}
		}

		private void _slideList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter in the slide list moves the selection to the play list.
			if (e.KeyCode == Keys.Enter)
			{
				MoveSelectedSlidesToPlayList();
				e.Handled = true;
			}

			// Here Delete and Backspace delete the deck files from disk after confirmation, unlike
			// the same keys in the play list.
			if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
			{
				if (_slideList.SelectedIndices.Count > 0)
				{
					DeleteSelectedSlides(true);
				}
			}
		}
	}
}
