/*
 * Copies a setting's files between its qualified key folder and an export directory, with a small
 * XML manifest recording what was copied. Export copies the files and writes a manifest named
 * after the setting, holding a Version element and a comma-separated Files list. Import reads that
 * list and copies each named entry from the manifest's folder back to the key folder, first
 * checking that each name stays inside both folders. Both directions share the recursive Copy
 * helper and collect failures through appendError into a lazily created error document.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Velneto.PM.SaveLoadSettings;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.SaveLoadSettings
{
	public class FileImportExport : ISettings, ISettingsImport, ISettingsExport
	{
		private LoggingHelper _log;

		public FileImportExport()
		{
			_log = new LoggingHelper("FileImportExport");
		}
		#region ISettingsImport Members

		///<summary>
		/// Imports the configuration files from the directory specified by the filename
		///</summary>
		public virtual XmlDocument ImportConfig(string filename, SettingType setting)
		{
			// Stays null until the first failure, so a null return means every entry copied.
			XmlDocument errorList = null;
			XmlDocument root = new XmlDocument() ;
			// With no resolver, Load does not fetch external DTDs or entities named in the
			// manifest.
			root.XmlResolver = null;
			root.Load(filename);

			// Files is looked for under the first child node, which for a manifest written by
			// ExportConfig is the FileImportExport root.
			XmlNode oFile = root.FirstChild.SelectSingleNode("Files");
			if ( oFile == null  ) 
			{
				appendError(ref errorList, "Error in file format: " + filename);
				return errorList;
			}

			string lst = oFile.InnerText; 
			// Entries are split on commas only; an empty entry combines to the folder itself, so
			// Copy then copies the whole source folder.
			string[] files = lst.Split(new char[]{','});
			foreach (string file in files)
			{
				string f = file.Trim();
				string sourceDir = Path.GetDirectoryName(filename);
				string destDir = PathAccessor.Qualify(setting.Key);

				// Names such as "..\x" or rooted paths that resolve outside either folder are
				// rejected before any copy, and reported with the same copy error.
				if (!IsWithinFolder(sourceDir, Path.Combine(sourceDir,f)) ||
					!IsWithinFolder(destDir, Path.Combine(destDir,f)) ||
					!Copy(Path.Combine(sourceDir,f),
					Path.Combine(destDir,f)))
				{
					appendError(ref errorList, "Could not copy Source: " + Path.Combine(Path.GetDirectoryName(filename),f) + " to Dest: " + Path.Combine(PathAccessor.Qualify(setting.Key),f));
				}
			}
		
			return errorList;		
		}

		#endregion

		#region ISettingsExport Members

		///<summary>
		/// Exports the setting files from to the specified directory
		///</summary>
		public XmlDocument ExportConfig(string dir, SettingType settingToBeSaved)
		{
			XmlDocument errorList = null;
			XmlDocument exportFile = new XmlDocument();
			XmlElement element = exportFile.CreateElement("FileImportExport");// Create the root element
			element.AppendChild(CreateVersion(exportFile,
				settingToBeSaved.Name,
				settingToBeSaved.Version));
			XmlNode files = exportFile.CreateElement("Files") ;
			// A null Value exports everything under the key folder; otherwise Value is already the
			// comma-separated list.
			if ( settingToBeSaved.Value == null )
			{
				string[] fileList =
					Directory.GetFiles(PathAccessor.Qualify(settingToBeSaved.Key));

				string[] dirList = Directory.GetDirectories(PathAccessor.Qualify(settingToBeSaved.Key));
				if (dirList != null && dirList.Length > 0)
				{
					// Files come first, then subfolders; for example 2 files and 1 folder give a
					// 3-entry list, with the folder copied recursively.
					string[] tmpList = new string[fileList.Length + dirList.Length];
					Array.Copy(fileList,0,tmpList,0,fileList.Length);
					Array.Copy(dirList,0,tmpList,fileList.Length,dirList.Length);
					fileList = tmpList;
				}

				// No manifest is written for an empty folder, and callers get the same null as a
				// fully successful export.
				if ( fileList.Length == 0 )
					return null ;  // no data to export

			
				string fileString = "" ;
				foreach (string srcFile in fileList)
				{
					if ( !Copy(srcFile,
						Path.Combine(dir,Path.GetFileName(srcFile)) ))
					{
						appendError(ref errorList, "Could not copy Source: " + srcFile + " to Dest: " + Path.Combine(dir,Path.GetFileName(srcFile)));
					}
					// Names are added even when their copy failed, so the manifest lists every
					// entry found.
					fileString += (fileString.Length > 0 ? "," : "") + Path.GetFileName(srcFile);
				}
			
				files.InnerText = fileString;
			}else
			{
				files.InnerText = settingToBeSaved.Value;
				// Unlike import, entries are not trimmed, so "a, b" looks for " b".
				string[] fileList = settingToBeSaved.Value.Split(new char[]{','});
				foreach (string file in fileList)
				{
					if ( !Copy(Path.Combine(PathAccessor.Qualify(settingToBeSaved.Key),file),
						Path.Combine(dir,file) ))
					{
						appendError(ref errorList, "Could not copy Source: " + Path.Combine(PathAccessor.Qualify(settingToBeSaved.Key),file) + " to Dest: " + Path.Combine(dir,file));
					}
				}
			}
		
			element.AppendChild(files);

			exportFile.AppendChild(element) ;
			// The manifest sits beside the copied entries, which is the folder ImportConfig
			// resolves names against.
			exportFile.Save(Path.Combine(
				PathAccessor.Qualify(dir),
				settingToBeSaved.Name + ".xml"));
			return errorList;		
		}
		#endregion

		///<summary>
		/// Creates a file version tag
		///</summary>
		private XmlElement CreateVersion(
			XmlDocument exportFile, 
			string settingName, 
			string version)
		{
			XmlElement fileVersion = exportFile.CreateElement("Version");
			XmlAttribute name = exportFile.CreateAttribute("Name");
			name.Value = settingName;
			fileVersion.Attributes.Append(name);
			fileVersion.InnerText = version;
			return fileVersion;
	
		}

		/// <summary>
		/// Recursively copies the files to the specified directory.
		/// </summary>
		/// <param name="source">Complete path for the source</param>
		/// <param name="dest">Complete path to the destination </param>
		private bool Copy(string source, string dest)
		{
			try
			{
				string qualifiedSource = PathAccessor.Qualify(source);
				dest = PathAccessor.Qualify(dest);

				// Only the parent of dest is created, so an empty source folder produces no
				// destination folder.
				if(!Directory.Exists(Path.GetDirectoryName(dest)))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(dest));
				}
			
				if(Directory.Exists(qualifiedSource))
				{
					bool retval = true;
					foreach (string directory in Directory.GetDirectories(qualifiedSource))
					{
						// The && and break stop at the first failing child; entries already copied
						// stay in place.
						retval = retval && 
							Copy(directory, dest + Path.DirectorySeparatorChar +
							Path.GetFileName(directory));
						if ( retval == false )
							break;
					}
					if ( retval == true )
					{
						foreach (string file in Directory.GetFiles(qualifiedSource))
						{
							retval = retval && 
								Copy(file, dest + Path.DirectorySeparatorChar +
								Path.GetFileName(file));
							if ( retval == false )
								break;
						}
					}
					return retval;
				}

				else if(File.Exists(qualifiedSource))
				{
					// Existing destination files are overwritten.
					File.Copy(qualifiedSource, dest, true);
				}
				else 
				{
					_log.LogWarn("Source does not exist:" + source);
					return false;
				}
				return true;
			}
			catch (Exception)
			{
				// Any exception becomes false without a log entry, unlike the missing-source case.
				return false;
			}
		}

		private static bool IsWithinFolder(string baseDir, string path)
		{
			try
			{
				char[] seps = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
				// Empty input means the current directory; trailing separators are trimmed so
				// "C:\a\" and "C:\a" compare equal.
				string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir).TrimEnd(seps);
				string fullPath = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path).TrimEnd(seps);
				// Requiring the separator after the base stops sibling matches: base "C:\app"
				// rejects "C:\app2\x". Comparison ignores case.
				return fullPath.Equals(fullBase, StringComparison.OrdinalIgnoreCase) ||
					fullPath.StartsWith(fullBase + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				// A path GetFullPath cannot resolve counts as outside.
				return false;
			}
		}

		private void appendError( ref XmlDocument errorDoc, string msg )
		{
			// The error document gets its FileImportExport root on the first message; each message
			// becomes an Error child.
			if (errorDoc == null)
			{
				errorDoc = new XmlDocument();
				XmlNode root = errorDoc.CreateElement("FileImportExport");
				errorDoc.AppendChild(root);
			}
			XmlNode err = errorDoc.CreateElement("Error");
			err.InnerText = msg;
			errorDoc.DocumentElement.AppendChild(err);
		}
	}
}
