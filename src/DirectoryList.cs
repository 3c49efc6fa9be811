using System;
using System.IO;
using System.Windows.Forms;
using System.Globalization;

namespace Selvivex.SlideStitcher
{
	/// <summary>
	/// DirectoryList is a ListBox of slide folders that refreshes the slide list when the selected folder changes.
	/// </summary>
	public class DirectoryList : ToolTipListBox
	{
		private const string UserFoldersReg = @"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders";
		private const string PersonalFolderReg = "Personal";
		private const string DefaultSlideFolder = "My Slides";
		private string				_myDocumentsPath;
		private string				_currentPath;
		private SlideStitcher       _slideStitcher;
		private FileSystemWatcher   _fileSystemWatcher;

		/// <summary>
		/// The first saved folder becomes the current path. With nothing saved, Documents\My Slides
		/// is used and saved at once, so the next start finds it.
		/// </summary>
		public DirectoryList()
		{
			#region Registry Code

			string [] slideDirectories = null;

			#endregion

			_myDocumentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal); 
			_currentPath     = Path.Combine(_myDocumentsPath, DefaultSlideFolder);

			#region Registry Code

			slideDirectories = Registry.GetStrings(Registry.RootKey.CurrentUser, Constants.RegInfo.SlideDirectoriesRegistryValueName);

			if (slideDirectories != null && slideDirectories.Length > 0)
			{
				// We have some previous directories
				foreach (string slideDirectory in slideDirectories)
				{
					// The display name is the last path segment, so "D:\Talks\Q1" shows as "Q1".
					this.Items.Add(new SlideListItem(Path.GetFileName(slideDirectory), slideDirectory)); 
				}

				_currentPath = slideDirectories[0]; 
				// A first folder deleted or renamed since the last run is made again, as for the
				// default folder below.
				Utility.VerifyPath(_currentPath);
			}
			else
			{
				// Default case, check for the "My Slides" folder.
				Utility.VerifyPath(_currentPath);

				this.Items.Add(new SlideListItem(Path.GetFileName(_currentPath), _currentPath));

				//save the My slides folder to the registry
				SaveSlideDirectories(); 
			}

			// Initialize the FileSystemWatcher object.
			_fileSystemWatcher = new System.IO.FileSystemWatcher();
			_fileSystemWatcher.IncludeSubdirectories = false;

			_fileSystemWatcher.Created += new System.IO.FileSystemEventHandler(_fileSystemWatcher_Created);
			_fileSystemWatcher.Deleted += new System.IO.FileSystemEventHandler(_fileSystemWatcher_Deleted);
			_fileSystemWatcher.Renamed += new System.IO.RenamedEventHandler(_fileSystemWatcher_Renamed);

			// Begin watching. The watcher watches only that folder, and only if it exists; one that
			// could not be made (an unplugged drive) is not watched.
			this.CurrentPath = _currentPath;

			if (slideDirectories.Length > 0)
			{
				SetSelection(slideDirectories[0]);
			}

			// Hookup
			base.SelectedIndexChanged +=new EventHandler(DirectoryList_SelectedIndexChanged);

			#endregion
		}

		/// <summary>
		/// Until this is set, selection changes update the watched folder but do not refresh the
		/// slide list. The watcher's events are then raised on the window's thread.
		/// </summary>
		public void Initialize(SlideStitcher slideStitcher)
		{
			_slideStitcher = slideStitcher; 
			_fileSystemWatcher.SynchronizingObject = slideStitcher;
		}

		public String CurrentPath
		{
			get
			{
				return _currentPath; 
			}
			// A null path, or a folder that is gone, stops the watcher instead of being assigned,
			// because the watcher accepts only an existing folder.
			set
			{
				_currentPath = value;

				if (_currentPath != null && Directory.Exists(_currentPath))
				{
					_fileSystemWatcher.Path = _currentPath;
					_fileSystemWatcher.EnableRaisingEvents = true;
				}
				else
				{
					_fileSystemWatcher.EnableRaisingEvents = false;
				}
			}
		}

		private void SetSelection(string selectedFullPath)
		{
			if (selectedFullPath != null)
			{
				foreach (SlideListItem i in this.Items)
				{
					// Case-insensitive match; the first matching folder wins.
					if (String.Compare(selectedFullPath,  i.Path, true, CultureInfo.CurrentCulture) == 0)
					{
						this.SelectedItem = i;
						break;
					}
				}
			}
		}		

		#region FileSystemWatcher Event Handlers

		/// <summary>
		/// Any create, delete or rename in the current folder reloads the whole slide list, once
		/// Initialize has handed the window.
		/// </summary>
		private void _fileSystemWatcher_Renamed(object sender, System.IO.RenamedEventArgs e)
		{
			_slideStitcher?.RefreshSlideList(this.CurrentPath); 
		}

		private void _fileSystemWatcher_Deleted(object sender, System.IO.FileSystemEventArgs e)
		{
			_slideStitcher?.RefreshSlideList(this.CurrentPath); 
		}

		// New File Created
		private void _fileSystemWatcher_Created(object sender, System.IO.FileSystemEventArgs e)
		{
			_slideStitcher?.RefreshSlideList(this.CurrentPath); 
		}

		#endregion

		#region Directory List Methods

		internal void AddNewSlideDirectory(string slideDirectory)
		{
			// Add to the list
			this.Items.Add(new SlideListItem(Path.GetFileName(slideDirectory), slideDirectory));

			// Save into the registry
			SaveSlideDirectories(); 
		}

		/// <summary>
		/// Overwrites the saved list with every folder in display order; the first entry is
		/// selected at the next start.
		/// </summary>
		internal void SaveSlideDirectories()
		{
			// Set the List of Directories
			Registry.SetValue(Registry.RootKey.CurrentUser, Constants.RegInfo.SlideDirectoriesRegistryValueName, GetSlideDirectories());
		}

		private String [] GetSlideDirectories()
		{
			// An empty list is saved as a zero-length array, never null.
			String [] directories = new String[0]; 
		
			if (this.Items.Count > 0)
			{
				int i = 0; 

				directories = new String[this.Items.Count];

				foreach (SlideListItem listItem in this.Items)
				{
					directories[i] = listItem.Path; 
					i++; 
				}
			}

			return directories; 
		}
	
		#endregion

		#region Event Dispatchers

		/// <summary>
		/// When nothing is selected, the path becomes null, which stops the watcher and refreshes
		/// an empty view.
		/// </summary>
		private void DirectoryList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Send it to the window
			if (this.SelectedIndex >= 0)
			{
				SlideListItem currentListItem = this.Items[this.SelectedIndex] as SlideListItem; 
				this.CurrentPath =currentListItem.Path; 
			}
			else
			{
				this.CurrentPath = null; 
			}

			// Refresh the Slide View
			if (_slideStitcher != null)
			{
				// Refresh view
				_slideStitcher.RefreshSlideList(this.CurrentPath); 
			}
		}

		#endregion

	} // DirectoryList
}
