using System;
using System.Linq;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.SaveLoadSettings;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.ModuleSupport;
using Velneto.PM.ModuleSupport.MusicModule;

namespace DVDmusicSave
{
	class DVDmusicSave
	{
		/// <summary>
		/// The logging object.
		/// </summary>
		static LoggingHelper _log = null;
		private static readonly string DVDmusicSaveDirectory = @"c:\temp\work\DVDmusicSave\";

		/// <summary>
		/// This method retrieves the categories related to DVDMUSIC from categorygroupxref table.
		/// </summary>
		/// <returns>Returns the rows.</returns>
		public static IRow[] GetCategoryForMusic()
		{
			IRow[] rows = null;
			try
			{
				IBOFactory boFactory = new BOFactory();
				IRowCollection rowCol = (IRowCollection)boFactory.GetBO("CategoryGroupXrefCollection", true);

				string clause = "groupname = 'DVDMUSIC'";
				rows = rowCol.GetRows(true, clause);
			}
			catch (System.Exception ex)
			{
				_log.LogEvent(EventSeverity.Error, "DVDmusicSave GetCategoryGroupXRef error /r/n" + ex.Message);
			}

			return rows;

		}

		/// <summary>
		/// This is a generic save method
		/// It builds a type and calls the business object factory to save it to an xml file for an upgrade
		/// </summary>
		/// <param name="clauseString">string ie "groupname = " should end with =</param>
		public static void CreateInfoList(string clauseString, string collectionName, string[] list)
		{
			try
			{
				if (!System.IO.Directory.Exists(DVDmusicSaveDirectory))
				{
					System.IO.Directory.CreateDirectory(DVDmusicSaveDirectory);
				}

				string whereClause = clauseString;
				for (int i = 0; i < list.Length; i++)
				{
					whereClause += "'" + (list[i] ?? string.Empty).Replace("'", "''") + "'";
					if (i + 1 < list.Length)
						whereClause += " OR " + clauseString;
				}

				// build the types
				SettingType licensedAudioType = new SettingType();
				licensedAudioType.Name = collectionName;
				licensedAudioType.Collection = collectionName + "Collection";
				licensedAudioType.Filter = whereClause;
				licensedAudioType.ImportExportObj = "CfgImportExport";

				IBOFactory boFactory = new BOFactory();
				string[] collectionNames = { licensedAudioType.Collection };
				string[] filters = { licensedAudioType.Filter };
				// backup the data
				boFactory.BackupBOData(System.IO.Path.Combine(DVDmusicSaveDirectory, licensedAudioType.Name + ".xml"), collectionNames, filters);
			}
			catch (Exception ex)
			{
				_log.LogEvent(EventSeverity.Error, collectionName + " DVDmusicSave error /r/n" + ex.Message);
			}
		}

		/// <summary>
		/// Upgrade back save
		/// some tables changed schema, so we cannot reload them.  The tables selected MUST be 
		/// very low level, fixed data tables.
		/// </summary>
		/// <param name="collectionName">Collection name</param>
		public static void CreateInfoListEx(string collectionName, string whereClause)
		{
			try
			{
				if (!System.IO.Directory.Exists(DVDmusicSaveDirectory))
				{
					System.IO.Directory.CreateDirectory(DVDmusicSaveDirectory);
				}

				// build the types
				SettingType licensedAudioType = new SettingType();
				licensedAudioType.Name = collectionName;
				licensedAudioType.Collection = collectionName + "Collection";
				licensedAudioType.Filter = whereClause;
				licensedAudioType.ImportExportObj = "CfgImportExport";

				IBOFactory boFactory = new BOFactory();
				string[] collectionNames = { licensedAudioType.Collection };
				string[] filters = { licensedAudioType.Filter };
				if (boFactory.GetBO(licensedAudioType.Collection, false) != null)
				{
					// backup the data
					boFactory.BackupBOData(System.IO.Path.Combine(DVDmusicSaveDirectory, licensedAudioType.Name + ".xml"), collectionNames, filters);
				}
			}
			catch (Exception ex)
			{
				_log.LogEvent(EventSeverity.Error, collectionName + " DVDmusicSave upgrade error /r/n" + ex.Message);
			}

		}

		public static void CreateInfoListEx(string collectionName)
		{
			try
			{
				if (!System.IO.Directory.Exists(DVDmusicSaveDirectory))
				{
					System.IO.Directory.CreateDirectory(DVDmusicSaveDirectory);
				}

				// build the types
				SettingType licensedAudioType = new SettingType();
				licensedAudioType.Name = collectionName;
				licensedAudioType.Collection = collectionName + "Collection";
				licensedAudioType.ImportExportObj = "CfgImportExport";

				IBOFactory boFactory = new BOFactory();
				string[] collectionNames = { licensedAudioType.Collection };
				// backup the data
				boFactory.BackupBOData(System.IO.Path.Combine(DVDmusicSaveDirectory, licensedAudioType.Name + ".xml"), collectionNames);
			}
			catch (Exception ex)
			{
				_log.LogEvent(EventSeverity.Error, collectionName + " DVDmusicSave error /r/n" + ex.Message);
			}
		}


		[STAThread]
		static void Main(string[] args)
		{
			_log = new LoggingHelper("DVDmusicSave");
			IRow[] rows = null;
			bool bContinue = true;

			try
			{
				// if the music module is active, exit
				if (ModuleHelper.Instance.ModuleIsActive(MusicModule.MY_TYPE))
				{
					// if this is the old music module that has already saved all the music
					if (ModuleHelper.Instance.ModuleIDIsActive(MusicModule.MY_TYPE, MusicModule.MY_OLD_MUSIC_UNIQUE_ID))
					{
						_log.LogEvent(EventSeverity.Informational, "DVDmusicSave continuing " + MusicModule.MY_OLD_MUSIC_UNIQUE_ID + " module is active /r/n");
					}
					else
					{
						_log.LogEvent(EventSeverity.Warning, "DVDmusicSave exiting as music modules shall save/restore music for this upgrade.");
						bContinue = false;
					}
				}
			}
			catch (System.Exception)
			{
			}

			if (bContinue)
			{
				try
				{
					rows = GetCategoryForMusic();

					string[] musicCategoryGroup = { "DVDMUSIC" };

					int count = rows.Length;
					if (count > 0)
					{
						CreateInfoList("groupname = ", "CategoryGroupXRef", musicCategoryGroup);

						string[] musicCategory = new string[count];
						for (int i = 0; i < count; i++)
						{
							musicCategory[i] = rows[i]["categoryname"].ToString();
						}

						CreateInfoList("CategoryName =", "Category", musicCategory);
						CreateInfoListEx("LicensedAudio");
						CreateInfoListEx("VirtualCreativeProperties", "VirtualProductIdentifier in (select title from LicensedAudio)");
					}
				}
				catch (Exception ex)
				{
					_log.LogEvent(EventSeverity.Error, "DVDmusicSave error /r/n" + ex.Message);
				}
			}
		}
	}
}
