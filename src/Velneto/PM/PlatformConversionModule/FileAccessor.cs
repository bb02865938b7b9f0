/*
 * Reports whether any line of a text file contains a substring, giving false for a missing file or
 * any read error.
 */
using System;
using System.IO;

namespace Velneto.PM.PlatformConversionModule
{
	/// <summary>
	/// Helpers for searching text files.
	/// </summary>
	public class FileAccessor
	{
		public FileAccessor()
		{
		}

		public static bool FindString(String filename, String findstr)
		{
			if (! File.Exists(filename)) return false;
			
			try
			{
				using (StreamReader file = new StreamReader(filename))
				{
					String line;
					while ((line = file.ReadLine()) != null)
					{
						// Each line is checked alone, so text split across a line break is never
						// found.
						if (line.IndexOf(findstr) > -1) return true;
					}
					return false;
				}
			} 
			catch (Exception)
			{
				return false;
			}

		}


	}
}
