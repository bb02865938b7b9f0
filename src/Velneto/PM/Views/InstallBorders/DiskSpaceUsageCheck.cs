/*
 * Estimates whether installing or removing borders keeps the border store within a disk budget.
 * InitDiskSpaceUsageCheck must run first. It measures the border destination folder, computes the
 * budget and sums the selected borders' folders into static totals that every instance shares. The
 * CheckCanInstall overloads then turn those totals into a percentage of the budget, optionally
 * adjusted by a change set or a language selection, and DiskSpacePercentage exposes that
 * percentage. Sizing failures are logged, not thrown.
 */
using System;
using NM = Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Data;
using Velneto.RetailPlatform.Media;
using System.Data.SqlTypes;
using System.IO;
using System.Collections;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// Summary description for DiskSpaceUsageCheck.
	/// </summary>
	public class DiskSpaceUsageCheck
	{
		LoggingHelper mLog;

		/// <summary>
		/// These are static, so adjustments made through one instance are visible to every other
		/// instance until the next InitDiskSpaceUsageCheck.
		/// </summary>
		static long availselectedProductSizeBytes;
		static long currentProductDiskUsageBytes;
		static long selectedProductSizeBytes;

		/// <summary>
		/// Stays -1 until a CheckCanInstall overload runs, and the language overload can leave it
		/// above 100.
		/// </summary>
		int mDiskUsagePercentage = -1;
		long modifiedSize;

		public DiskSpaceUsageCheck()
		{
			mBorderDestination = BorderInstanceObject.getBorderDestination();
			mLog = new LoggingHelper("DiskSpaceUsageCheck");
		}

		/// <summary>
		/// Each total is reset and then recomputed, and only borders with Quantity 1 count toward
		/// the selected size.
		/// </summary>
		public void InitDiskSpaceUsageCheck(BorderCollection mBorderCDCollection)
		{
			//Initiation : Disk Space Usage Check

			currentProductDiskUsageBytes = 0;
			currentProductDiskUsageBytes = GetDirectorySize(mBorderDestination);

			availselectedProductSizeBytes = 0;
			availselectedProductSizeBytes = getAvailLocalProductSpace();

			selectedProductSizeBytes = 0;
			selectedProductSizeBytes = GetDiskSpaceUsageOfSelectedBorders(mBorderCDCollection , false);
		}

		/// <summary>
		/// The adjustment accumulates in the shared total, so repeating a call with the same
		/// collection adds or subtracts again. An actionType of 0 subtracts and any other value
		/// adds.
		/// </summary>
		public bool CheckCanInstall(int checkType , int actionType , BorderCollection mModifiedBorderCDCollection)
		{
			if (mModifiedBorderCDCollection != null)
			{
				// With sumAll set, every border in the change set counts regardless of Quantity.
				modifiedSize = GetDiskSpaceUsageOfSelectedBorders(mModifiedBorderCDCollection , true);

				if (actionType == 0)
				{ //Remove
					selectedProductSizeBytes -= modifiedSize;
				}
				else
				{ //Install
					selectedProductSizeBytes += modifiedSize;
				}
			}
			
			return CheckCanInstall(checkType);
		}

		/// <summary>
		/// A zero budget, as after a failed free-space query, fails at once. Example with checkType
		/// 0: used 2 GB plus selected 1 GB over a 4 GB budget gives 300/4 = 75, which passes.
		/// Exactly 100 still passes.
		/// </summary>
		public bool CheckCanInstall(int checkType)
		{
			if (availselectedProductSizeBytes == 0)
			{
				mDiskUsagePercentage = 100;
				return false;
			}
			if (checkType == 0)
			{
				mDiskUsagePercentage = (int)(((long)(100 * (currentProductDiskUsageBytes + selectedProductSizeBytes)) / availselectedProductSizeBytes));
			}
			else
			{
				mDiskUsagePercentage = (int)(((long)(100 * (currentProductDiskUsageBytes - selectedProductSizeBytes)) / availselectedProductSizeBytes));
			}

			//Behavior : Product Disk Space Usage Check
			if (mDiskUsagePercentage <= 100)
			{
				return true;
			}
			else
			{
				mDiskUsagePercentage = 100;
				return false;
			}
		}



		/// <summary>
		/// This overload passes only below 100 percent and leaves the shared selected size
		/// unchanged. Example: used 3 GB minus 1 GB of language-only folders over a 4 GB budget
		/// gives 200/4 = 50, which passes.
		/// </summary>
		public bool CheckCanInstall(Languages.LanguageDefinition[] langTypes)
		{
			modifiedSize = GetDiskSpaceUsageOfSelectedLanguagesBorders(langTypes);

			// Existing usage at or above the budget fails immediately with 100 percent.
			if (currentProductDiskUsageBytes >= availselectedProductSizeBytes)
			{
				mDiskUsagePercentage = 100;
				return false;
			}

			mDiskUsagePercentage = (int)(((long)(100 * (currentProductDiskUsageBytes - modifiedSize )) / availselectedProductSizeBytes));

			if (mDiskUsagePercentage < 100)
			{
				return true;
			}
			else
			{
				return  false;
			}
		}

		/// <summary>
		/// Sizes the folders of selected-language products whose spec file does not appear among
		/// the unselected-language products, so folders that another language also uses are left
		/// out. Returns 0 for null or empty input and -1 on any failure.
		/// </summary>
		long GetDiskSpaceUsageOfSelectedLanguagesBorders(Languages.LanguageDefinition[] langTypes)
		{
			long NewProductDiskUsageBytes = -1;

			if(langTypes == null)
				{
					NewProductDiskUsageBytes = 0;
					return NewProductDiskUsageBytes;
				}
			if(langTypes.Length == 0)
				{
					NewProductDiskUsageBytes = 0;
					return NewProductDiskUsageBytes;
				}

			try
			{
				Hashtable borderHTable = new Hashtable();

				bool findCreativeID = false;
				string[] languageIDs = new string[langTypes.Length];

				for (int i = 0 ; i < langTypes.Length ; i++)
				{
					languageIDs[i]= langTypes[i].LanguageID.ToString();
				}


				InstallBorderObject brdObj = new InstallBorderObject();
				DataTable dtSelectedLocalizedBorder  =  brdObj.BorderGetSelectedLanguageProduct(languageIDs);
				DataTable dtUnSelectedLocalizedBorder  =  brdObj.BorderGetUnSelectedLanguageProduct(languageIDs);

				foreach (DataRow dr in dtSelectedLocalizedBorder.Rows)
				{
					findCreativeID = false;
					foreach (DataRow drU in dtUnSelectedLocalizedBorder.Rows)
					{
						if ( drU["SpecFileName"].ToString() == dr["SpecFileName"].ToString()) 
						{
							findCreativeID = true;
							break;
						}
					}
					if (!findCreativeID)
					{
						// A repeated ProductIdentifier makes Hashtable.Add throw, and the catch
						// then returns -1.
						borderHTable.Add( dr["ProductIdentifier"].ToString() ,dr["SpecFileName"].ToString() );
					}
				}
				foreach (string findPath in borderHTable.Values)
				{
					NewProductDiskUsageBytes += GetDirectorySize( findPath );
				}			
			}
			catch (Exception e)
			{
				mLog.LogEvent(EventSeverity.Error , EventCategory.ControlFlow , "Get Disk Space Usage Error : " + e.Message);
				NewProductDiskUsageBytes = -1;
				return NewProductDiskUsageBytes;
			}

			return NewProductDiskUsageBytes;


		}

		/// <summary>
		/// Sums the distinct creative folders of the chosen borders. Returns 0 for null, empty or
		/// failing input.
		/// </summary>
		long GetDiskSpaceUsageOfSelectedBorders(BorderCollection mBorderCDCollection , bool sumAll)
		{
			long calculateSelectedProductSizeBytes = -1;

			if(mBorderCDCollection == null)
				{
					calculateSelectedProductSizeBytes = 0;
					return calculateSelectedProductSizeBytes;
				}
			if(mBorderCDCollection.Count == 0)
				{
					calculateSelectedProductSizeBytes = 0;
					return calculateSelectedProductSizeBytes;
				}

			try
			{
				Hashtable borderHtable = new Hashtable();
				bool findCreativeID = false;

				foreach (BorderBase bBorder in mBorderCDCollection)
				{
					if (bBorder.Quantity == 1 || sumAll)
					{
						foreach (BorderItem bItem in bBorder.SubBorders )
						{
							findCreativeID = false;
							// This linear scan over the stored folders makes a folder shared by
							// several items be sized only once.
							foreach (string findPath in borderHtable.Values)
							{
								if (findPath == bItem.LinktoCreativeFolder )
								{
									findCreativeID = true;
									break;
								}
							}
							if (!findCreativeID)
							{
								// A CreativeID already stored with a different folder makes Add
								// throw, so the whole sum falls back to 0.
								borderHtable.Add( bItem.CreativeID , bItem.LinktoCreativeFolder );
							}
						}
					}
				}

				foreach (string findPath in borderHtable.Values)
				{
					calculateSelectedProductSizeBytes += GetDirectorySize( findPath );
				}
			}
			catch (Exception e)
			{
				mLog.LogEvent(EventSeverity.Error , EventCategory.ControlFlow , "Get Disk Space Usage Error : " + e.Message);
				calculateSelectedProductSizeBytes = 0;
				return calculateSelectedProductSizeBytes;
			}

			return calculateSelectedProductSizeBytes;
		}

		/// <summary>
		/// Returns -1 for null input, a path that cannot be qualified, or a failed listing.
		/// Otherwise the totals accumulate onto this -1 start and onto each subdirectory's result.
		/// </summary>
		long GetDirectorySize(string inDir)
		{
			long productSize = -1;
			if (inDir ==null) return productSize;
			try
			{
				inDir = PathAccessor.Qualify(inDir);
				// A path to an .xml spec file is sized by the folder that holds it, cut at the
				// last backslash.
				if (inDir.EndsWith(".xml"))
					inDir = inDir.Substring(0,inDir.LastIndexOf("\\"));
			}
			catch
			{
				return productSize;
			}
			try
			{
				DirectoryInfo dir=new DirectoryInfo(inDir);
				DirectoryInfo[] dirs=dir.GetDirectories("*");
				foreach(DirectoryInfo d in dirs) 
				{
					
					// A subdirectory that fails adds -1 to the total instead of stopping the walk.
					productSize += GetDirectorySize(inDir+"/"+d.ToString());
				}
				FileInfo[] files=dir.GetFiles();
				foreach(FileInfo f in files) 
				{
					string fileName = f.Name;
					if (!fileName.EndsWith(".5")                && 
						!fileName.EndsWith(".5.msk")          &&
						!fileName.EndsWith(".info")              && 
						!fileName.EndsWith(".nam"))
					{
						productSize+=f.Length;
					}
				}
			}
			catch (Exception e)
			{
				mLog.LogEvent(EventSeverity.Error , EventCategory.ControlFlow , "Get Disk Space Usage(Directory Size)  Error : " + e.Message);
				productSize = -1;
				return productSize;
			}
			return productSize;
		}

		/// <summary>
		/// Calls kernel32 GetDiskFreeSpaceExW, which fills the caller's free bytes, the volume size
		/// and the volume's free bytes, and returns false on failure.
		/// </summary>
		[DllImport("KERNEL32.DLL", EntryPoint = "GetDiskFreeSpaceExW", CharSet = CharSet.Unicode)]
		public static extern bool GetDiskFreeSpace(string drive, ref long freeBytes, ref long totalBytes, ref long totalFreeBytes); 


		/// <summary>
		/// The budget is the smallest of the configured gigabyte cap, a percentage of the
		/// system-base drive and that drive's free space. Example: a 500 GB drive at 10 percent
		/// with a 20 GB cap and 100 GB free gives min(20, 50, 100) = 20 GB. A reported query
		/// failure returns 0.
		/// </summary>
		long getAvailLocalProductSpace()
		{
			bool enoughDiskSpaceFlag = false;
			long freeBytesAvailable=0; // bytes available to the calling user
			long totalNumberOfBytes=0; // size of the selected disk volume, in bytes
			long totalNumberOfFreeBytes=0; // total number of free bytes on the selected disk volume

			long requiredDiskBytes = 0;

			int percentOfDrive = 0;
			int maximumSizeInGig = 0;
			int defaultMaximumSizeInGig = 0;

			int defaultPercentOfDrive = 10;

			string sysDrive = PathAccessor.GetPath("system-base");

			
			try
			{
				// When the kernel32 entry point cannot load, DriveInfo on the root of the
				// system-base path supplies the size and free space.
				try { enoughDiskSpaceFlag = GetDiskFreeSpace(sysDrive,ref freeBytesAvailable,ref totalNumberOfBytes,ref totalNumberOfFreeBytes); }
				catch (TypeLoadException)	// no kernel32 (Mono): the system base's drive from DriveInfo
				{
					DriveInfo drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(sysDrive)));
					totalNumberOfBytes = drive.TotalSize;
					totalNumberOfFreeBytes = drive.TotalFreeSpace;
					enoughDiskSpaceFlag = true;
				}
				if( (!enoughDiskSpaceFlag) )
				{
					mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Can not Get Disk Free Space.");
					return requiredDiskBytes;
				}
			}
			catch (Exception ex)
			{
				// Any other failure is only logged, and with the sizes still 0 the result ends up
				// 0.
				mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Can not Get Disk Free Space : " + ex.Message);
			}
			try 
			{
				percentOfDrive = BorderInstanceObject.getBorderPercentOfDrive();
				maximumSizeInGig = BorderInstanceObject.getBorderMaxSizeInGig();

			}
			catch(Exception ex)
			{
				// On a read failure the default cap replaces the cap, while the default percentage
				// applies only through the range check below.
				mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "ComFailException retrieving border disk usage info: using default values : " + ex.Message  );
				try
				{
					defaultPercentOfDrive = BorderInstanceObject.getBorderDefaultPercentOfDrive();
					defaultMaximumSizeInGig = BorderInstanceObject.getBorderDefaultMaxSizeInGig();
					maximumSizeInGig = defaultMaximumSizeInGig;
				}
				catch (Exception e)
				{
					mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Can not Get Disk Free Space Dafault Setting (defaultPercentOfDrive,defaultMaxSizeInGig) : " + e.Message);
					defaultPercentOfDrive = 10;
				}
			}
			// A percentage of 0 or less, or 100 or more, falls back to the default, which is 10
			// unless a default was read.
			if ((percentOfDrive <= 0) || (percentOfDrive >= 100))
			 {
				mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "INVALID percentage specified in registry for border disk usage info: defaulting to 10%.");
				 percentOfDrive= defaultPercentOfDrive;
			 }            
			const long BYTES_PER_GIG = 1024*1024*1024;
			// The const long makes the product long, so caps above 2 GB do not overflow. A cap of
			// 0 yields a budget of 0.
			long maxBytes = maximumSizeInGig * BYTES_PER_GIG;
			long bytes;
			bytes = (long)Math.Round(totalNumberOfBytes * (float)(percentOfDrive / 100f));
			if (maxBytes > bytes) maxBytes= bytes;
			if (totalNumberOfFreeBytes > maxBytes)
			{
				requiredDiskBytes = maxBytes;
			}
			else
			{
				requiredDiskBytes = totalNumberOfFreeBytes;
			}



			return requiredDiskBytes;
		}
		private string mBorderDestination;

		#region IViewController Members


		public int DiskSpacePercentage
		{
			get
			{
				return mDiskUsagePercentage;
			}
		}

		#endregion
	}
}
