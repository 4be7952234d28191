/*
 * Reads the current user's wallpaper path from the registry and returns the desktop folder, which
 * DLog.setup uses for its default log path.
 */
using Microsoft.Win32;
using System;
using System.Net.NetworkInformation;

namespace ixroto
{
	public class DeskTop
	{

		public static string GetCurrentWallpaper()
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop", false);
			// Reads the WallPaper value under HKEY_CURRENT_USER\Control Panel\Desktop.
			string value = key.GetValue("WallPaper").ToString();
			key.Close();
			return value;
		}
		public static string GetDesktopPath()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
		}
	}
}
