using System;
using System.IO;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Determines if a promotion CD is in a drive and if it is readable,
	/// then assigns a number to the CD type.
	/// </summary>
	public class PromotionCD:IPromotionCD
	{


		#region "API calls"


		/// <summary>
		/// DriveType Enumeration
		/// </summary>
		public enum DriveType : uint
		{
			DRIVE_UNKNOWN     = 0,
			DRIVE_NO_ROOT_DIR = 1,
			DRIVE_REMOVABLE   = 2,
			DRIVE_FIXED       = 3,
			DRIVE_REMOTE      = 4,
			DRIVE_CDROM       = 5,
			DRIVE_RAMDISK     = 6
		}

		/// <summary>
		/// Drive Type
		/// </summary>
		/// <param name="lpRootPathName"></param>
		/// <returns>A member of the DriveType enumeration</returns>
		[DllImport("KERNEL32.DLL", EntryPoint = "GetDriveType")]
		public static extern DriveType GetDriveType(string lpRootPathName);
		#endregion //"API calls"

		#region "Const's definitions"

		private const string PromotionSettingsKey = @"\PromotionSettingsPrivate\Promotions";
		private const string PromotionCDSettingsKey = @"\PromotionCDs";
		private const string PromotionInfoSettingsKey = @"\PromotionInfo";
		private const string PromotionTextFileSettingsKey = @"PromotionTextFileName";
		private const string PromotionXmlFileSettingsKey = @"PromotionXMLFileName";
		private const string PromotionFolderSettingsKey = @"PromotionFolder";

		// no CD
		public static int TYPE_NO_CD          = 0;
		// unknown non PreperCD
		public static int TYPE_UNKNOWN        = 1;

		#region "Standart Velneto's franchises"
		
		//old Velneto's format
		public static int TYPE_VELNETO          = 2;
		//old DLS format
		public static int TYPE_DLS            = 3;
		// old CUSTOMER format
		public static int TYPE_CUSTOMER       = 4;
		// new "G3" Velneto's format
		public static int TYPE_VELNETO_G3       = 5;
		// new "G3" DLS format
		public static int TYPE_DLS_G3         = 6;

		#endregion //"Standart Velneto's franchises"

		// UMPromo format
		public static int TYPE_PROMOTION      = 7;
		#endregion //"Const's definitions"

		private int CD_type = -1;
		private string className = "PromotionCD";
		private FileInfo[] CD_AllFiles;
		#region "Social methods"
		/// <summary>
		/// Constructor, call the FindCDDrive method
		/// </summary>
		public PromotionCD()
		{
			CDDrive = FindCDDrive();
		    mLog = new LoggingHelper(className);

        }

        private LoggingHelper mLog;

        /// <summary>
        /// Get the Promotion CD Letter
        /// </summary>
        /// <returns></returns>
		public string getPromotionCDLetter()
		{
			return CDDrive;
		}
		
		/// <summary>
		/// Check if the Promotion CD inserted and valid
		/// </summary>
		/// <returns></returns>
		public bool IsValidPromotionCD()
		{
			int nCDtype = getPromotionCDType();
			if(nCDtype!=TYPE_PROMOTION)
			{
                mLog.LogEvent(EventSeverity.Error, className + ": In FormInstallPromotions: CD not found");
				return false;
			}
			return true;
		}
		
		/// <summary>
		///  Find CD drive with our Promotion CD
		/// </summary>
		/// <returns></returns>
		static public string FindCDDrive()
		{
			string sFoundPath="";
			bool found=false;
			string[] drvs;
			drvs = Directory.GetLogicalDrives();
			
			for(int i=0; (i < drvs.Length) && (found==false); i++) 
			{
				DirectoryInfo DI = new DirectoryInfo(drvs[i]);		
				DriveType dt = GetDriveType(DI.ToString());
				// restrict the list of types, 
				// enable the removable and fixed drvs,  for the tests;
				// first condition is "CD" drive type
				if(dt == DriveType.DRIVE_CDROM || dt == DriveType.DRIVE_REMOVABLE || dt == DriveType.DRIVE_FIXED) 
				{
					string sPath = drvs[i] +@"\" + getPromotionTextFileName();
					if(File.Exists(sPath))
					{
						//if we have detect the Promotion Key file in the root of the drive, so
						//we have the Promotion CD inserted
						sFoundPath=drvs[i];
						found=true;//break the for() loop
					} 
				} 
			}			
			return sFoundPath;
		}
		
		/// <summary>
		/// Get the PromotionTextFileName from cfg
		/// </summary>
		/// <returns></returns>
		static public string getPromotionTextFileName()
		{
			return Cfg.GetString(@"\PromotionSettingsPrivate\Promotions\PromotionCDs", PromotionTextFileSettingsKey,"");
		}
		
		/// <summary>
		/// Get the PromotionXMLFileName from cfg
		/// </summary>
		/// <returns></returns>
		static public string getPromotionXMLFileName()
		{
			return Cfg.GetString(@"\PromotionSettingsPrivate\Promotions\PromotionCDs", PromotionXmlFileSettingsKey,"");
		}
		
		/// <summary>
		/// Get the Images Folder from cfg
		/// </summary>
		/// <returns></returns>
		static public string getPromotionFolder()
		{
			return Cfg.GetString(@"\PromotionSettingsPrivate\Promotions\PromotionInfo", PromotionFolderSettingsKey,"");
		}

		// variables for social methods
		public string CDDrive;

		/// <summary>
		///  Check if any CD inserted(set cfg constants Prepared)
		/// </summary>
		/// <returns>True if exists, otherwise - false</returns>
		public bool CDExists()
		{
			try
			{
				// detect if we have any CD
				DirectoryInfo DI = new DirectoryInfo(CDDrive);
				CD_AllFiles = DI.GetFiles();
			}
			catch (Exception e)
			{
			    mLog.LogEvent(EventSeverity.Informational,className+":CDExists: CD not found: "+e.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		///  Check if the CD is our Promotion CD, then return the CD_type
		/// </summary>
		/// <returns>CD_type</returns>
		public int getPromotionCDType()
		{
			CD_type = TYPE_UNKNOWN;  // unknown CD
			if(CDExists())
			{

				int i;
				// count of the files
				int FilesCount = CD_AllFiles.Length;
				string ZALSALIO=getPromotionTextFileName().ToUpper();
				for(i=0;i<FilesCount;i++)
				{
					if(CD_AllFiles[i].ToString().ToUpper().CompareTo(ZALSALIO)==0)
					{
						CD_type= TYPE_PROMOTION;
						i = FilesCount; // emulate a break command
					}
				}		
			}
			return CD_type;
		}
		#endregion "Social methods"
	}
}
