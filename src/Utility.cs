namespace Selvivex.SlideStitcher {
    using System;
    using System.Text;
    using System.Windows.Forms;
    using System.Globalization;
	using System.IO;

    internal class Utility {
        private static string Key = "LICENSE-KEY-SALT-PLACEHOLDER";
        private static System.Resources.ResourceManager _resources = null;

		private Utility() { }

		internal static bool IsRegistered()
		{
			// Retrieve the key from the registry
			string regKey = Registry.GetString(Registry.RootKey.CurrentUser, "Key");

			// Verify the key
			return VerifyKey(regKey);
		}

		internal static bool IsWithinTrialPeriod(bool displayNag)
		{
			bool inTrialPeriod = false;

			// Retrieve the trial key from the registry
			long regLongTrialKey1 = Registry.GetLong(Registry.RootKey.CurrentUser, "TrialInfo");
			long regLongTrialKey2 = Registry.GetLongDup("TI");

			DateTime currentTime = DateTime.UtcNow;
			DateTime authTime1 = DateTime.FromFileTimeUtc(regLongTrialKey1);
			DateTime authTime2 = DateTime.FromFileTimeUtc(regLongTrialKey2);

			// The seconds field of 1 is the marker StartTrial writes, and both stored copies must
			// agree. A missing, altered or mismatched value is treated as no trial.
			if (authTime1.Second == 1 && authTime1.Equals(authTime2))
			{
				// The stored time is the trial's end, so it must lie between now and 21 days from
				// now. An end date pushed further ahead is rejected just like an expired one.
				if (currentTime <= authTime1 && authTime1 <= currentTime.AddDays(21))
				{
					// still in trial period
					TimeSpan tsRemaining = authTime1 - currentTime;
					if (displayNag)
					{
						// Days counts whole days only, so adding 1 shows any partial day as a full
						// one. For example, 20 days 3 hours remaining is shown as 21.
						MessageBox.Show(GetString(Constants.Strings.TrialDaysLeft, (tsRemaining.Days + 1).ToString(CultureInfo.InvariantCulture)),
							GetString(Constants.Strings.TrialCountdownTitle, null));
					}

					inTrialPeriod = true;
				}
			}

			return inTrialPeriod;
		}

		internal static void StartTrial()
		{
			// Set 21 days after current time UTC, less the second that is added back below, so the
			// end never lies past 21 days from now
			DateTime authTime = DateTime.UtcNow.AddDays(21).AddSeconds(-1);

            // Strip the seconds and add on 1 so we can validate
            authTime = authTime.AddSeconds(-authTime.Second);
            // This sets the seconds field to exactly 1, which IsWithinTrialPeriod requires.
            authTime = authTime.AddSeconds(1);

			long binAuthTime = authTime.ToFileTime();
			Registry.SetLong(Registry.RootKey.CurrentUser, "TrialInfo", binAuthTime);
			// A second copy is written so IsWithinTrialPeriod can compare the two values.
			Registry.SetLongDup("TI", binAuthTime);
		}

		internal static bool VerifyKey(string key)
		{
			bool isVerified = false;

            // Always compare in uppercase
            string compareKey = key.ToUpper(CultureInfo.InvariantCulture);

			// Split the key
			string[] keyParts = compareKey.Split('-');

			// The key must have exactly one dash. A key with no dash, or with extra dashes, fails.
			if (keyParts.Length == 2)
			{
				// Combine a portion of the key with the internal key
				string newKey = keyParts[0] + Key;

                // Get the hashcode of the new key
				int hashCode = Utility.GetHashCode(newKey);

				// Compare the calculated hash code with the key the user entered
				if (keyParts[1] == hashCode.ToString("X8", CultureInfo.InvariantCulture))
				{
					// Valid key
					isVerified = true;
				}
			}

			return isVerified;
		}

		internal static void VerifyPath(string path)
		{
			if (!Directory.Exists(path))
            {
                try
                {
                    // Any failure to create the folder is ignored, so callers cannot assume the
                    // folder exists afterwards.
                    Directory.CreateDirectory(path);
                }
                catch{}
			}
		}

		internal static PowerPoint.PpSaveAsFileType GetPowerPointFileFormatFromFilterIndex(int filterIndex)
		{
			// 1-based enum
			PowerPoint.PpSaveAsFileType fileFormat = PowerPoint.PpSaveAsFileType.ppSaveAsPresentation;

			// filterIndex is the dialog's 1-based choice: 1 is presentation, 2 HTML, 3 JPG and 4
			// GIF. Any other value falls back to presentation.
			switch(filterIndex - 1)
			{
				case 0:
					fileFormat = PowerPoint.PpSaveAsFileType.ppSaveAsPresentation;
					break;
				case 1:
					fileFormat = PowerPoint.PpSaveAsFileType.ppSaveAsHTML;
					break;
				case 2:
					fileFormat = PowerPoint.PpSaveAsFileType.ppSaveAsJPG;
					break;
				case 3:
					fileFormat = PowerPoint.PpSaveAsFileType.ppSaveAsGIF;
					break;
				default:
					fileFormat = PowerPoint.PpSaveAsFileType.ppSaveAsPresentation;
					break;
			}

			return fileFormat;
		}

        internal static string GetString(Constants.Strings stringId, params string[] args)
        {
            string strResource = string.Empty;

            // The resource manager is created on first use and reused after that.
            if (_resources == null)
            {
                _resources = new System.Resources.ResourceManager("Selvivex.SlideStitcher.Resources", System.Reflection.Assembly.GetExecutingAssembly());
            }
            
            // Get the localized string using the application's current culture
            strResource = _resources.GetString(stringId.ToString(CultureInfo.InvariantCulture), SlideStitcher.CultureInfo);

            // A missing resource returns null. With null args, the text is returned unformatted.
            if (strResource != null && args != null)
            {
                // Format the data if necessary.
                strResource = String.Format(SlideStitcher.CultureInfo, strResource, args);
            }

            return strResource;
        }

        internal static string GetShortString(string longString, int maxLength)
        {
            string shortString = longString;

            if (longString.Length > maxLength)
            {
                // The result can be up to maxLength + 3 characters because of the appended dots.
                shortString = string.Format(CultureInfo.InvariantCulture, "{0}...", longString.Substring(0, maxLength));
            }            

            return shortString;
        }

		/// <summary>
		/// Two hashes run in step, one over even-index characters and one over odd-index ones. A
		/// zero character at an odd position ends the loop. Arithmetic wraps on overflow. The
		/// result depends only on the characters, so a key checked once stays valid in later runs.
		/// </summary>
		public static int GetHashCode(string value)
{
			int i = 0;
			int bVal;

            int hash1 = 5381;
            int hash2 = hash1;

            for (i = 0; i < value.Length; i += 2)
            {
                char ch = value[i];
                bVal = (int)ch;
                hash1 = ((hash1 << 5) + hash1) ^ bVal;
                if (i == value.Length - 1)
                    break;

                ch = value[i + 1];
                bVal = (int)ch;
                if (bVal == 0)
                    break;

                hash2 = ((hash2 << 5) + hash2) ^ bVal;
            }

            return hash1 + (hash2 * 1566083941);
		}
    }
}
