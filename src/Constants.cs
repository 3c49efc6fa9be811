/*
 * Holds the program's fixed values, grouped in nested classes by concern: UI spacing, PowerPoint
 * file extensions and filters, trial length, a directory limit, and registry key paths and value
 * names. It also holds two enums: one names the localized strings and one names the save formats.
 * Registry opens both key paths. DirectoryList reads and writes the slide folder list under
 * SlideDirectoriesRegistryValueName.
 */
using System;

namespace Selvivex.SlideStitcher
{
	internal class Constants
	{
		/// <summary>
		/// The private constructor stops instances being made; every member is a const or nested
		/// type reached through the class name.
		/// </summary>
		private Constants()
		{}

		#region UI
		internal class UI
		{
			internal const int HSpace = 4;
		} // UI
		#endregion

		#region Extension
		internal class Extension
		{
			internal const String ShortcutExtension		   = ".lnk";
			internal const String PowerPoint			   = @".ppt";
			internal const String PowerPointFilter		   = @"*.ppt";
			/// <summary>
			/// Matches shortcut files whose name ends in the PowerPoint extension followed by
			/// ShortcutExtension.
			/// </summary>
			internal const String PowerPointShortcutFilter = @"*.ppt.lnk";
		} // Extension
		#endregion

		#region Registration
		internal class Registration
		{
			internal const double TrialLength = 21.0d; //days
		}
		#endregion

		#region Application
		internal class Application
		{
			internal const double NumDirectoryLimit = 10000;
		}
		#endregion

		#region RegInfo
		internal class RegInfo
		{
			internal const String RegistryPath					   = @"SOFTWARE\Selvivex\SlideStitcher";
			/// <summary>
			/// Registry opens this second key alongside RegistryPath in Initialize, and only
			/// GetLongDup and SetLongDup read or write it.
			/// </summary>
			internal const String RegistryPathDup				   = @"SOFTWARE\JS\SS";
			internal const String RegistrationKeyRegistryValueName = @"Key";
			internal const String EmbedFontsKeyRegistryValueName   = @"EmbedFonts";
			internal const String UseFirstSlideDesignKeyRegistryValueName = @"UseFirstSlideDesign";
			internal const String ExpirationDateRegistryValueName  = @"TrialInfo";
			internal const String ExpirationDateDupRegistryValueName  = @"TI";
			/// <summary>
			/// Stored as a string array; DirectoryList writes the whole list back each time a
			/// folder is added, and its first entry becomes the current folder at startup.
			/// </summary>
			internal const String SlideDirectoriesRegistryValueName = @"SlideDirectories";
		} // RegInfo
		#endregion

		#region Strings
		/// <summary>
		/// Members are numbered from 0 in declaration order, so inserting or reordering one shifts
		/// the value of every member after it.
		/// </summary>
		internal enum Strings
		{
			TrialExpiredMessage = 0,
			TrialExpiredTitle,
			SavePlayList,
			AddSlide,
			FileMenuItem,
			ExitMenuItem,
			OptionsMenuItem,
			AddFolderMenuItem,
			RegisterMenuItem,
			HelpMenuItem,
			AboutMenuItem,
			ViewEditButton,
			DeleteSlideButton,
			RefreshMenuItem,
			ApplicationTitle,
			PowerPointFilter,
			PowerPointSaveFilter,
			ErrorAutomatingPowerPoint,
			ErrorDialogTitle,
			ConfirmDeleteMessage,
			ConfirmDeleteTitle,
			RegistrationThankYouMessage,
			RegistrationThankYouTitle,
			InvalidRegistrationMessage,
			InvalidRegistrationTitle,
			CopyrightMessage,
			AboutMessage,
			OkayButton,
			CancelButton,
			LanguageMenuItem,
			EnglishMenuItem,
			ChineseMenuItem,
			RemoveSlideToolTip,
			MoveSlideUpToolTip,
			MoveSlideDownToolTip,
			MoveSlideRightToolTip,
			RemoveSlideDirectoryToolTip,
			AddSlideFolderButton,
			RemoveSlideFolderButton,
			SlideFoldersLabel,
			SlidesToStitchLabel,
			AvailableSlides,
			ConfirmRemoveSlideFolder,
			EditSlideContextMenu,
			DeleteSlideContextMenu,
			ConfirmDeleteSlideMessage,
			ConfirmDeleteSlideTitle,
			ConfirmRemoveSlideFolderTitle,
			RemoveSlideFromPlayListContextMenu,
			SettingsMenuItem,
			RegistrationCodeDlgTitle,
			RegistrationCodeDlgLabel,
			TrialCountdownTitle,
			TrialDaysLeft,
			EmbedTrueTypeFontsSetting,
			UseFirstSlideDesignSetting,
			SettingsDialogTitle,
			Copyright,
			AboutDlgTitle,
			ExploreContextMenuItem,
			RemoveContextMenuItem,
			CurrentFileStatus,
			ViewResultStatus,
			ProgressTitle,
			SavingStatus,
			CompleteStatus,
			ConfirmViewSlides,
			ConfirmViewSlidesTitle,
			InitialStatus,
			WarningCouldNotDeleteAllFiles,
			WarningCouldNotDeleteTitle,
			WarningCouldNotDeleteSpecificFile,
		} // Strings
		#endregion

		/// <summary>
		/// PowerPoint is 0 and the rest follow in order: Html 1, Jpeg 2, Gif 3.
		/// </summary>
		internal enum SaveFileType
		{
			PowerPoint = 0,
			Html,
			Jpeg,
			Gif
		} // SaveFileType
	} // Constants
}
