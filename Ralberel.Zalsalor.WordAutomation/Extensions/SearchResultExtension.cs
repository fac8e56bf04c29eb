/*
 * Reads the first value of a named property from a directory search result as a string, an int, an
 * enabled flag or a SID in string form. Each reader returns a default (null, 0 or false) when the
 * result, its property collection, the key or the value list is missing or empty. A value that is
 * present is cast directly, so a value of another type throws.
 */
using System;
using System.ComponentModel;
using System.DirectoryServices;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.WordAutomation.Extensions
{
	internal static class SearchResultExtension
	{
		/// <summary>
		/// Native conversion that allocates the SID string; the caller must free the returned
		/// pointer.
		/// </summary>
		[DllImport("advapi32", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern bool ConvertSidToStringSid(
			[MarshalAs(UnmanagedType.LPArray)] byte[] pSID,
			out IntPtr ptrSid);

		public static string GetPropertyValue(this SearchResult sr, string key)
		{
			if (sr == null)
				return null;

			var properties = sr.Properties;

			if (properties == null || key == null)
				return null;

			var propertyValueCollection = properties[key];
			
			if (propertyValueCollection == null || propertyValueCollection.Count == 0)
				return null;
			
			return propertyValueCollection[0] as string;
		}

		public static int GetPropertyValueInt(this SearchResult sr, string key)
		{
			if (sr == null)
				return default(int);

			var properties = sr.Properties;

			if (properties == null || key == null)
				return default(int);

			var propertyValueCollection = properties[key];

			if (propertyValueCollection == null || propertyValueCollection.Count == 0)
				return default(int);

			return (int)propertyValueCollection[0];
		}

		public static bool IsActive(this SearchResult sr, string key)
		{
			if (sr == null)
				return false;

			var properties = sr.Properties;

			if (properties == null || key == null)
				return false;

			var propertyValueCollection = properties[key];

			if (propertyValueCollection == null || propertyValueCollection.Count == 0)
				return false;

			var returnValue = (int)propertyValueCollection[0];

			// Example: 514 & 2 is 2, so the account reads as inactive; 512 & 2 is 0, so it reads
			// as active.
			if (Convert.ToBoolean(returnValue & 2)) //- ACCOUNT_DISABLE 0x0002 The user account is disabled.
				return false;

			return true;
		}

		public static string GetPropertyValueByte(this SearchResult sr, string key)
		{
			if (sr == null)
				return null;

			var properties = sr.Properties;

			if (properties == null || key == null)
				return null;

			var propertyValueCollection = properties[key];
			
			if (propertyValueCollection == null || propertyValueCollection.Count == 0)
				return null;
			
			return GetSidString((byte[])propertyValueCollection[0]);
		}

		static string GetSidString(byte[] sid)
		{
			IntPtr pointer;
			// Failure throws with the last Win32 error, which is kept because SetLastError is set
			// on the import.
			if (!ConvertSidToStringSid(sid, out pointer))
				throw new Win32Exception();
			try
			{
				return Marshal.PtrToStringAuto(pointer);
			}
			finally
			{
				Marshal.FreeHGlobal(pointer);
			}
		}
	}
}
