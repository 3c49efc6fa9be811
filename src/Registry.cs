/*
 * Wraps two current-user registry subkeys kept in static fields. Initialize creates or opens both,
 * and every getter and setter afterwards works on one of them, so Initialize must run before any
 * of them. Close releases both keys. Long values are stored as 8-byte binary through BitConverter,
 * and the getters return defaults (empty string, empty array, 0) when a value is absent.
 */
using System;
using Microsoft.Win32;
using System.Globalization;

namespace Selvivex.SlideStitcher
{
	public class Registry
	{
		public enum RootKey : uint
		{
			CurrentUser
		} // RootKey

		private static Microsoft.Win32.RegistryKey _currentUserSlideStitcherKey      = null;
		private static Microsoft.Win32.RegistryKey _currentUserDupSlideStitcherKey   = null;

		private Registry()
		{}

		public static void Initialize()
		{
			// CreateSubKey opens the key for writing if it already exists, so the Set methods can
			// write to it.
			_currentUserSlideStitcherKey	 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Constants.RegInfo.RegistryPath);
			_currentUserDupSlideStitcherKey  = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Constants.RegInfo.RegistryPathDup);
		}

        public static void Close()
        {
            if (_currentUserSlideStitcherKey != null)
            {
                _currentUserSlideStitcherKey.Close();
                // Nulling the field makes a second Close do nothing; a later Get or Set without
                // Initialize then throws.
                _currentUserSlideStitcherKey = null;
            }

            if (_currentUserDupSlideStitcherKey != null)
            {
                _currentUserDupSlideStitcherKey.Close();
                _currentUserDupSlideStitcherKey = null;
            }
        }

		public static string GetString(RootKey rootKey, string valueName)
		{
			string value; 

			// A missing value gives an empty string; the cast throws if the stored value is not a
			// string.
			value = (string)_currentUserSlideStitcherKey.GetValue(valueName, "");
			
			return value;
		}

		public static bool GetBool(RootKey rootKey, string valueName)
		{
			bool result = false;
			string value = string.Empty;

			value = _currentUserSlideStitcherKey.GetValue(valueName, "") as string;
			// Compares lowercased text with "true", so "True" or "TRUE" give true, while a missing
			// value reads as "" and gives false.
			result = (value.ToLower(CultureInfo.InvariantCulture) == true.ToString(CultureInfo.InvariantCulture).ToLower(CultureInfo.InvariantCulture));
			
			return result;
		}

		public static string[] GetStrings(RootKey rootKey, string valueName)
		{
			string[] values; 

			// A missing value gives an empty array, which DirectoryList treats as having no saved
			// folders.
			values = (string[])_currentUserSlideStitcherKey.GetValue(valueName, new string [0]);
			
			return values;
		}

		public static int GetInt(RootKey rootKey, string valueName)
		{
			int value; 

			value = (int)_currentUserSlideStitcherKey.GetValue(valueName, 0);
			
			return value;
		}
		
		public static long GetLong(RootKey rootKey, string valueName)
		{
			long value = 0L;
			byte[] tempValue = null;
			tempValue = (byte[])_currentUserSlideStitcherKey.GetValue(valueName, null);
			// Anything other than exactly 8 bytes, including a missing value, reads as 0.
			if (tempValue == null || tempValue.Length != 8)
			{
				value = 0L;
			}
			else
			{
				// Bytes are read in the machine's byte order, the same order SetLong writes; 1L on
				// a little-endian machine is 01 followed by seven 00 bytes.
				value = System.BitConverter.ToInt64(tempValue, 0);
			}
			return value;
		}

		public static long GetLongDup(string valueName)
		{
			long value = 0L;
			byte[] tempValue = null;
			// Same decoding as GetLong, but read from the RegistryPathDup key.
			tempValue = (byte[])_currentUserDupSlideStitcherKey.GetValue(valueName, null);
			if (tempValue == null || tempValue.Length != 8)
			{
				value = 0L;
			}
			else
			{
				value = System.BitConverter.ToInt64(tempValue, 0);
			}
			return value;
		}

		public static void SetLong(RootKey rootKey, string valueName, long longValue)
		{
			// Written as an 8-byte binary value, so GetLong accepts it and reads it back.
			byte[] tempValue = System.BitConverter.GetBytes(longValue);
			_currentUserSlideStitcherKey.SetValue(valueName, tempValue);
		}

		public static void SetLongDup(string valueName, long longValue)
		{
			byte[] tempValue = System.BitConverter.GetBytes(longValue);
			_currentUserDupSlideStitcherKey.SetValue(valueName, tempValue);
		}

		public static void SetValue(RootKey rootKey, string valueName, object objectValue)
		{
			// The registry value type follows the object's type; a string array such as
			// DirectoryList passes is read back by GetStrings.
			_currentUserSlideStitcherKey.SetValue(valueName, objectValue);
		}
	}
}
