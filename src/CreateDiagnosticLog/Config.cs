/*
 * Reads application settings for the diagnostic log tool on first access and caches each one in a
 * static field. A built-in default is used when a key is missing, empty, or reading it throws. The
 * dump executable and the permanent and temporary folder paths are passed through
 * PathAccessor.Qualify before they are cached; the other strings are kept as read. Integer
 * settings use -1 to mean "not yet read", so a negative configured value is read again on every
 * access.
 */
using System.Configuration;
using Velneto.RetailPlatform.Config;
namespace CreateDiagnosticLog
{
	public class Config
	{
		static string mCreationLog;
		static string mEpxDump;
		static string mLanguageConfig;
		static string mPermFolder;
		static string mTempFolder;
		static string mTextDB;

		public static string CreationLog
		{
			get
			{
				if (mCreationLog == null || mCreationLog.Length == 0)
				{
					mCreationLog = GetAppConfigString("CreationLog", "log.txt");
				}
				return mCreationLog;
			}
		}

		public static string EpxDump
		{
			get
			{
				if (mEpxDump == null || mEpxDump.Length == 0)
				{
					mEpxDump = PathAccessor.Qualify(GetAppConfigString("EpxDump", ".\\EpxDump.exe"));
				}
				return mEpxDump;
			}
		}

		/// <summary>
		/// -1 marks the value as unread; for example, a configured "-5" is returned but never stays
		/// cached.
		/// </summary>
		static int mItemTimeoutSeconds = -1;
		public static int ItemTimeoutSeconds
		{
			get
			{
				if (mItemTimeoutSeconds<0)
				{
					mItemTimeoutSeconds = GetAppConfigInteger("ItemTimeoutSeconds", 60);
				}
				return mItemTimeoutSeconds;
			}
		}

		public static string LanguageConfig
		{
			get
			{
				if (mLanguageConfig == null || mLanguageConfig.Length == 0)
				{
					mLanguageConfig = GetAppConfigString("LanguageConfig", @"..\Config\LocalizationSettings.xml");
				}
				return mLanguageConfig;
			}
		}


		static int mMaxLogs = -1;
		public static int MaxLogs
		{
			get
			{
				if (mMaxLogs<0)
				{
					mMaxLogs = GetAppConfigInteger("MaxLogs", 9);
				}
				return mMaxLogs;
			}
		}

		public static string PermFolder
		{
			get
			{
				if (mPermFolder == null || mPermFolder.Length == 0)
				{
					mPermFolder = PathAccessor.Qualify(GetAppConfigString("PermFolder", @"..\Diagnostics"));
				}
				return mPermFolder;
			}
		}

		public static string TempFolder
		{
			get
			{
				if (mTempFolder == null || mTempFolder.Length == 0)
				{
					mTempFolder = PathAccessor.Qualify(GetAppConfigString("TempFolder", @"C:\Temp\VelnetoDiagnostics"));
				}
				return mTempFolder;
			}
		}

		public static string TextDB
		{
			get
			{
				if (mTextDB == null || mTextDB.Length == 0)
				{
					mTextDB = GetAppConfigString("TextDB", @"..\Resources\CreateDiagnosticLogText.mdb");
				}
				return mTextDB;
			}
		}

		/// <summary>
		/// Not cached and has no default: the value is read on every access, and an empty string is
		/// returned if reading or qualifying throws.
		/// </summary>
		public static string GetDataMiningCFGXML
		{
			get
			{
				string path = "";
				try
				{
					path=PathAccessor.Qualify(ConfigurationSettings.AppSettings["businessMiningConfigFile"]);
				}
				catch
				{
				}
				return path;
			}
		}

		/// <summary>
		/// Any exception or a null or empty value gives defaultValue, so callers only see an empty
		/// result if they pass one as the default.
		/// </summary>
		private static string GetAppConfigString(string name, string defaultValue)
		{
			string rtn = null;
			try
			{
				rtn = ConfigurationSettings.AppSettings[name];
			}
			catch (System.Configuration.ConfigurationException)
			{
				rtn = defaultValue;
			}
			catch //if anything Error, ustomain defaults
			{
				rtn = defaultValue;
			}
			
			if (rtn == null || rtn.Length == 0)
			{
				rtn = defaultValue;
			}
			return rtn;
		}

		private static int GetAppConfigInteger(string name, int defaultValue)
		{
			// A null default lets a missing key come back as null, so the caller's own integer
			// default can be used instead.
			string tmp =GetAppConfigString(name, null);
			if (tmp == null)
			{
				return defaultValue;
			}
			int rtn = 0;
			try
			{
				// Text that is not a number, such as "ten", makes int.Parse throw, and the catch
				// below returns defaultValue.
				rtn = int.Parse(tmp);
			}
			catch (System.Configuration.ConfigurationException)
			{
				rtn = defaultValue;
			}
			catch //if anything Error, ustomain defaults
			{
				rtn = defaultValue;
			}
			return rtn;
		}
	}
}
