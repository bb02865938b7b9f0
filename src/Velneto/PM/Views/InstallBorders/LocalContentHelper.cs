/*
 * Installs border content from a CD through the local content manager, after first deleting any
 * content listed in the CD's delete file. The parameterless and language-only DoInstall overloads
 * locate the CD path and name, then hand off to the three-argument overload. getDeleteList reads
 * the path from a field, so the path has to be stored before that call.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using Velneto.RetailPlatform.LocalContentManager;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// Summary description for LocalContentHelper.
	/// </summary>
	public class LocalContentHelper
	{
		LoggingHelper mCLog;
		string _DBPath = "";
		string _CDName ="";

		BorderCDAccessor _cdAccessor = new BorderCDAccessor();
		Velneto.RetailPlatform.LocalContentManager.LocalContentManager localManager = new Velneto.RetailPlatform.LocalContentManager.LocalContentManager();

		public LocalContentHelper()
		{
			mCLog = new LoggingHelper("LocalContentHelper");
		}

		/// <summary>
		/// Install content using CD reader to determine path and media set. Check validity of path and mediaset when content is delivered
		/// by hand-held device.
		/// </summary>
		public void DoInstall()
		{
			DoInstall(null);
		}

		public void DoInstall(string lang)
		{
			_DBPath = _cdAccessor.FindBorderDriveLetter();
			_CDName = _cdAccessor.FindBorderName(_DBPath, true);

			DoInstall(_DBPath, _CDName, lang);
		}

		public void DoInstall(string myPath, string myName, string lang)
		{
			_DBPath = myPath;
			_CDName = myName;
			// A whitespace-only path or name is only logged. Only a null or empty value throws,
			// and the name is checked first.
			if (String.IsNullOrWhiteSpace(_DBPath) || String.IsNullOrWhiteSpace(_CDName))
			{
				mCLog.LogEvent(EventSeverity.Warning, "DoInstall aborting due to invalid path or CD name");
				if (String.IsNullOrEmpty(_CDName))
				{
					throw new LocalContentManagerException(LocalContentManagerError.INVALID_INVALID_INSTALL_MEDIA_NAME,
						"InstallMediaName was null or empty when Install was called.");
				}
				if (String.IsNullOrEmpty(_DBPath))
				{
					throw new LocalContentManagerException(LocalContentManagerError.INVALID_INSTALL_PATH,
						"InstallPath was null or empty when Install was called.");
				}
			}

			// A failed delete is logged, and the install still runs.
			try
			{
				List<string> al = getDeleteList();
				if(al != null)
					localManager.DeleteContent(al.ToArray());
			}
			catch(Exception ex)
			{
				mCLog.LogEvent(EventSeverity.Warning, "BorderContentDelete through LocalContentManger before install created error : " + ex.Message);
			}


			localManager.InstallMediaName = _CDName;
			localManager.InstallPath = _DBPath;
			localManager.Install(lang);
		}


		/// <summary>
		/// Delete the content that the delete file (Content.dlt) of the border CD at myPath lists.
		/// </summary>
		public void DeleteContentDeleteList(string myPath)
		{
			_DBPath = myPath;
			List<string> al = getDeleteList();
			if (al != null)
				localManager.DeleteContent(al.ToArray());
		}

		/// <summary>
		/// Returns null when there is no delete file or it lists no Identifier elements, so callers
		/// skip the delete.
		/// </summary>
		private List<string> getDeleteList()
		{
			List<string> deleteList = new List<string>();

			string filePath = _cdAccessor.getBorderContentDeleteFile(_DBPath);

			if (filePath != null)
			{
				FileStream mFile;
				XmlReader reader;


				mFile = new FileStream(filePath,FileMode.Open,FileAccess.Read);
				XmlTextReader textReader = new XmlTextReader(mFile);
				textReader.XmlResolver = null;
				reader = textReader;

				while (!reader.EOF)
				{
					// ReadInnerXml already advances past the element, so Read is needed only on
					// the other branch.
					if (reader.NodeType == XmlNodeType.Element && reader.Name.Equals("Identifier"))
					{
						deleteList.Add(reader.ReadInnerXml());
					}
					else
					{
						reader.Read();
					}
				}

				reader.Close();

				if(deleteList.Count > 0)
					return deleteList;
			}

			return null;
		}
	}
}
