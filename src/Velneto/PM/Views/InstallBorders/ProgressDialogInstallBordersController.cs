/*
 * Drives the border-install progress dialog. DoBegin asks BorderCDAccessor for the border drive,
 * and HandleActionsInstall then runs the steps in order: CheckBorderCD prefixes that drive onto
 * the stored paths and picks the border database, the border list is read into BorderCDCollection,
 * the disk space is checked, and each border's text, files and database row are installed.
 * Progress goes to OnProgress in percent. A failure is named in mErrorType and sent through
 * OnProgressFailure. BorderCDCollection is shared with BorderInstanceObject in both directions.
 * The two subclasses reuse the check: one only lists the CD's borders in the current language, the
 * other installs a collection that was chosen earlier.
 */
#region namespaces

using Velneto.PM.CommonForms;
using Velneto.PM.ModuleSupport;
using Velneto.RetailPlatform.Logging;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Velneto.PM.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Pricing;

#endregion

namespace Velneto.PM.Views.InstallBorders
{
	public partial class ProgressDialogInstallBordersController: IDialogProgressController 
	{
        /// <summary>
        /// Passed through PathAccessor.Qualify before use. After an install the collection name is
        /// appended to this file, but only if the file already exists.
        /// </summary>
        public static readonly string platformVerCS = "{config}\\PlatformVer.txt";

        #region Member Vars

        /// <summary>
        /// These paths come from BorderInstanceObject with no drive. CheckBorderCD prepends
        /// installDriver to each of them once per run.
        /// </summary>
        protected string BorderCDFile = null;
		protected string BorderCDFileID = null;
		protected string BorderCDDbFile=null;
		protected string BorderCDTextDbFile = null;
		protected string BorderDLSCDDBFile = null;
		protected string BorderDLSCDTextDBFile = null;
		protected string BorderCDCreativeInfoDbFile = null;
		protected string BorderContentDbFile = null;

        /// <summary>
        /// Empty until CheckBorderCD succeeds. It then holds the chosen border database path, which
        /// the list readers open.
        /// </summary>
        protected string mdbFile = "";
        /// <summary>
        /// Created empty by CheckBorderCD under the CD's name. It is filled by getBorderListFromDB
        /// and handed to BorderInstanceObject so other screens see the same collection.
        /// </summary>
        protected BorderCollection BorderCDCollection = null;

		private string BorderDestination;
		private string textDBFile;

		// file-system variables
		private string pathString;
		/// <summary>
		/// Null until DoBegin fills it from FindBorderDriveLetter. Null there ends the run as
		/// NoBorderCDFound.
		/// </summary>
		private string installDriver = null;

        protected LoggingHelper mLog = null;
        protected IDialogProgress DialogForm = null;
        protected bool progressAbort = false;
        /// <summary>
        /// Created on first use. Every method that needs the accessor checks for null first, so
        /// call order does not matter.
        /// </summary>
        protected BorderCDAccessor myCDAccessor = null;
        /// <summary>
        /// Keeps this default only when the CD file is missing. In that case CheckBorderCD fails
        /// anyway.
        /// </summary>
        protected string CDName = "Border CD";

        protected Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
        /// <summary>
        /// "" means no failure so far. Any other value is the key sent with FireFailure, and
        /// InstallBordersToDisk checks it to decide between the final progress and a failure.
        /// </summary>
        protected string mErrorType = "";

		#endregion Member Vars
		
		#region Constructors

		/// <summary>
		/// Only stores the paths; no drive or file is touched until DoBegin.
		/// </summary>
		public ProgressDialogInstallBordersController(IDialogProgress parentForm)
		{
			DialogForm = parentForm;
            mLog = new LoggingHelper("InstallBorderCD");
            pathString = BorderInstanceObject.getPathString();
            BorderDestination = BorderInstanceObject.getBorderDestination();
            textDBFile = BorderInstanceObject.getTextDBFile();
            BorderCDDbFile = BorderInstanceObject.getBorderThermalCDDbFile();
            BorderCDTextDbFile = BorderInstanceObject.getBorderThermalCDTextDbFile();
			BorderDLSCDDBFile = BorderInstanceObject.getBorderDLSCDDbFile();
			BorderDLSCDTextDBFile = BorderInstanceObject.getBorderDLSCDTextDbFile();

			BorderContentDbFile = BorderInstanceObject.getBorderContentDBFile();

            BorderCDFile = BorderInstanceObject.getBorderCDFile();
            BorderCDFileID = BorderInstanceObject.getBorderCDFileID();
            mdbFile = "";
		}
		#endregion Constructors

		#region IProgressController Methods

        /// <summary>
        /// A delegate that can be connected to for status updates.
        /// </summary>
        public event ProgressHandler OnProgress;

        /// <summary>
        /// A delegate that can be connected to for failure status updates.
        /// </summary>
        public event ProgressFailureHandler OnProgressFailure;

        /// <summary>
        /// A delegate that can be connected to for restart requests.
        /// </summary>
        public event ProgressRestartHandler OnProgressRestart;

        /// <summary>
        /// Gets the context from the Screen Configuration.
        /// </summary>
        /// <value>
        /// Controller context.
        /// </value>
        public string ProgressContext
        {
            get
            {
                return "ProgressDialogInstallBorders";
            }
        }

		/// <summary>
		/// Gets or sets whether a user has attempted to abort the progress
		/// </summary>
		/// <value></value>
		public bool ProgressAbort
		{
			get{return progressAbort;}
			set{progressAbort = value;}
		}

		/// <summary>
		/// Sets whether this action used a Progress Bar.
		/// </summary>
		/// <returns>true</returns>
		public bool ShowProgressBar()
		{
			return true;
		}

		/// <summary>
		/// Sets whether this action used a Message.
		/// </summary>
		/// <returns>true</returns>
		public bool ShowMessage()
		{
			return true;
		}

		/// <summary>
		/// Sets whether this action runs into a failure or not.
		/// </summary>
		/// <returns>false</returns>
		public bool ShowFailure()
		{
			return false;
		}

        /// <summary>
        /// Passes information from the screen configuration to your controller.
        /// </summary>
        /// <param name="settings">View Specific Information.</param>
        public void SetViewSettings(ViewSettings settings)
        {
            // no settings to use.
        }

        /// <summary>
        /// Kicks off the task.
        /// </summary>
        public void DoBegin()
        {
            if (myCDAccessor == null)
            {
                myCDAccessor = new BorderCDAccessor();
            }
            installDriver = myCDAccessor.FindBorderDriveLetter();

            // Without a drive nothing is read. The failure is reported here, and
            // HandleActionsInstall is not called.
            if (installDriver != null)
            {
                HandleActionsInstall();
            }
            else
            {
                mLog.LogEvent(EventSeverity.Warning, "InstallBorders : Can not get install device: ");
                mErrorType = "NoBorderCDFound";
                FireFailure();
            }
        }

        /// <summary>
        /// Cleans up after the task.
        /// </summary>
        /// <param name="bFailure">Whether or not a failure occurred.</param>
        public void DoEnd(bool bFailure)
        {
			// Maps the outcome onto the dialog: Abort on failure, OK otherwise.
			if(bFailure)
			{
				DialogForm.DialogResult = DialogResult.Abort;
			}
			else
			{
				DialogForm.DialogResult = DialogResult.OK;
			}
        }

        public ViewChange InitializeKioskFormView()
        {
            return ViewChange.Back;
        }

		/// <summary>
		/// The bar moves in three steps: 10 after the check, 10 to 30 while reading the list, and
		/// 30 to 100 while installing.
		/// </summary>
		public virtual void HandleActionsInstall()
		{
			//first read in border information from CD
			FireProgress(10);

			//First read data from Border CD
			DialogForm.SetMessageLabel(_mm.GetTextString("ProgressDialogInstallBorders.ReadBordersFromCD"));
			((Control)DialogForm).Update();

			// check border CD
			bool ret = CheckBorderCD();

			// On false, CheckBorderCD has already logged, set mErrorType and fired the failure, so
			// nothing more happens here.
			if (ret)
			{
					//read border information from CD
					this.GenerateBorderProductObject(10,30);

					// Setting Quantity to 1 on every entry makes InstallBordersToDisk install the
					// whole CD, because it skips entries whose Quantity is not 1.
					BorderCDCollection = BorderInstanceObject.GetBorderCollections();
					foreach (BorderBase bb in BorderCDCollection)
						bb.Quantity = 1;

					//secondly workout how much usage the selected borders need
					DialogForm.SetMessageLabel(_mm.GetTextString("FormInstallPromotions.DiskSpaceEval"));
					((Control)DialogForm).Update();

					DiskSpaceUsageCheck dc = new DiskSpaceUsageCheck();
					dc.InitDiskSpaceUsageCheck(BorderCDCollection);
				
					// If this returns false, nothing is copied and the failure is
					// NoEnoughSpaceToInstall.
					bool ret1 = dc.CheckCanInstall(0);

					if (ret1)
					{
						DialogForm.SetMessageLabel(_mm.GetTextString("ProgressDialogInstallBorders.InstallAllBordersFromCD"));
						((Control)DialogForm).Update();
						this.InstallBorders(30,100);
					}
					else
					{
						mLog.LogEvent(EventSeverity.Error, "Install All Borders Failed! Do not have enough disk space to install all borders");
						mErrorType = "NoEnoughSpaceToInstall";
						FireFailure();
					}
			}
		}

		/// <summary>
		/// Reports startP before the first border, so the bar moves even when the first border
		/// takes a long time.
		/// </summary>
		protected void InstallBorders(int startP, int endP)
		{

			FireProgress(startP);
			this.InstallBordersToDisk(startP,endP);	//install the rest
		}

		/// <summary>
		/// Every border of an entry is handled, and a failed step sets FinishedWithError without
		/// stopping the loop. The finally block then records the CD, sends the final progress or
		/// the failure, and refreshes pricing and the media cache.
		/// </summary>
		private void InstallBordersToDisk(int startP, int endP)
		{
			bool ret;
			int i=0;
            int count = 0;
            int progressNow=0;

            InstallBorderObject localBorderObject = new InstallBorderObject();

            try
            {
                // The subclasses and the base method set the collection before calling, so this
                // fallback only covers a call made without it.
                if (BorderCDCollection == null)
                    BorderCDCollection = BorderInstanceObject.GetBorderCollections();

                count = BorderCDCollection.Count;
            }
            catch (System.Exception e)
            {
                mLog.LogEvent(EventSeverity.Error, "InstallBorders : Install Borders To Disk Error: " + e.Message);
                mErrorType = "DataBaseError";
                FireFailure();
                return;
            }

			try
			{
				// A failure recorded earlier, such as DataBaseError from reading the list, skips
				// all installing. The finally block then sees i = 0 and mErrorType set, so it
				// fires the failure and records nothing.
				if (mErrorType == "")
				{
					//set db
					if (myCDAccessor == null)
					{
						myCDAccessor = new BorderCDAccessor();
					}
					System.Collections.ArrayList systemLanguages;	// the languages of the kiosk's text database, as InstallPromoBorders writes them
					// The kiosk languages are read before the text database is opened. Each
					// border's messages are then written for those languages.
					myCDAccessor.GetSupportedLanguage(textDBFile, out systemLanguages);
					myCDAccessor.OpenDataBase(textDBFile);

					//install selected border collections
					foreach(BorderBase mBorderBase in BorderCDCollection)
					{
						// Entries with any other Quantity are skipped, but they still count
						// towards i below.
						if (mBorderBase.Quantity == 1)
						{
							//install border
							foreach(BorderItem mBorderItem in mBorderBase.SubBorders)
							{
								// Each border goes through text messages, then files, then the
								// database row. The row is written only if the files were copied,
								// so a copy failure never leaves a row that points at missing
								// files.
								ret = myCDAccessor.AddBorderDesToDisk(textDBFile, mBorderItem.CreativeName, mBorderItem.LangMessage, systemLanguages, false);
								if (!ret)
								{
                                    mLog.LogEvent(EventSeverity.Error, "Install Border(" + mBorderBase.Name + ") Language messages failed!");
                                    mErrorType = "FinishedWithError";
								}
								ret = localBorderObject.CopyOneBorderFilesToDisk(mBorderItem);
								if (ret)
								{
									ret = localBorderObject.BorderInstallOneBorderToDb(pathString, mBorderItem);
									if (!ret)
									{
                                        mLog.LogEvent(EventSeverity.Error, "Install Border" + mBorderItem.CreativeID + " to DB failed!");
                                        mErrorType = "FinishedWithError";
									}
								}
								else
								{
                                    mLog.LogEvent(EventSeverity.Error, "Install Border" + mBorderItem.CreativeID + " files failed!");
                                    mErrorType = "FinishedWithError";
								}
							}
						}
                        // i counts every entry, installed or skipped. The bar therefore reaches
                        // its end even when only some entries are chosen.
                        i++;
                        // Integer arithmetic, multiplying before dividing. For startP 30, endP 100
                        // and 7 entries, the first entry gives 30 + 70 * 1 / 7 = 40 and the last
                        // gives 100. An empty collection never enters the loop, so count 0 is
                        // never divided by.
                        progressNow = startP + (endP - startP) * i / count;			//update the progress bar
                        // Held at 99 so that 100 is only reported by the finally block, and only
                        // when no error was set.
                        if (progressNow >= 100)
                            progressNow = 99;
                        FireProgress(progressNow);
					}

					//close DB
					myCDAccessor.CloseDataBase(textDBFile);
				}
			}
			catch(Exception e)
			{
                // After this return the finally block still runs, with mErrorType set.
                mLog.LogEvent(EventSeverity.Warning, "InstallBordersToDisk error : " + e.Message);
                mErrorType = "DataBaseError";
				FireFailure();
				return;
			}
			finally
			{
                // write installed cd name to file and end of install.

                if (i > 0)
                {
                    // Skipped for an unnamed collection. The attributes are set to Normal before
                    // appending, so a read-only file does not block the write. The manifest entry
                    // below is added even when the name is empty.
                    if (!BorderCDCollection.BorderCollectionName.Equals(""))
                    {
                        string fPath = PathAccessor.Qualify(platformVerCS);
                        if (File.Exists(fPath))
                        {
                            File.SetAttributes(fPath, FileAttributes.Normal);

                            using (StreamWriter sw = File.AppendText(fPath))
                            {
                                sw.WriteLine(BorderCDCollection.BorderCollectionName);
                                sw.Close();
                            }
                        }
                    }

                    localBorderObject.AddBorderCDToManifest(BorderCDCollection.BorderCollectionName);
                }

                if (mErrorType == "")
                {
                    FireProgress(endP);
                }
                else
                {
                    FireFailure();
                }

                // Runs on every way out, including the exception path, so prices and cached media
                // reflect whatever did get installed.
                PricingDataAccessor pda = new PricingDataAccessor();
                pda.Refresh();
                _mm.ResetCache();
			}
		}

		#region Generate Border Product Object

        /// <summary>
        /// Prefers the thermal database. If it is missing, the DLS database and its text database
        /// are used; if that is missing too, the content database is used and fileonTSP is set,
        /// with the text path left on the thermal one. Success needs both a database and the CD
        /// file.
        /// </summary>
        protected bool CheckBorderCD()
        {
            bool _border = false;
            bool _cdname = false;

			// Plain string concatenation onto the stored field, so a second call in the same
			// object would prefix the drive twice.
			BorderCDDbFile = installDriver + BorderCDDbFile;
			BorderCDTextDbFile = installDriver + BorderCDTextDbFile;
			BorderDLSCDDBFile = installDriver + BorderDLSCDDBFile;
			BorderDLSCDTextDBFile = installDriver + BorderDLSCDTextDBFile;
			BorderContentDbFile = installDriver + BorderContentDbFile;
			BorderCDFile = installDriver + BorderCDFile;

			bool fileonTSP=false;

			if (File.Exists(BorderCDDbFile) || File.Exists(BorderDLSCDDBFile) || File.Exists(BorderContentDbFile))
            {
                _border = true;
				if(!File.Exists(BorderCDDbFile))
				{
					if(File.Exists(BorderDLSCDDBFile))
					{
						BorderCDDbFile = BorderDLSCDDBFile;
						BorderCDTextDbFile = BorderDLSCDTextDBFile;

					}
					else if(File.Exists(BorderContentDbFile))
					{
						BorderCDDbFile = BorderContentDbFile;
						fileonTSP=true;
					}
				}
            }

            if (File.Exists(BorderCDFile))
            {
                if (myCDAccessor == null)
                {
                    myCDAccessor = new BorderCDAccessor();
                }
                
                // fileonTSP is passed along, so the name is looked up to match the database chosen
                // above.
                CDName = myCDAccessor.FindBorderName(installDriver, fileonTSP);
                
                _cdname = true;
            }

            if (_border)
            {
                if (_cdname)
                {
                    mdbFile = BorderCDDbFile;

					// With the content database, no new collection is created. BorderCDCollection
					// and BorderInstanceObject keep whatever they held before.
					if (fileonTSP == true)
						return true;

					// Replaces BorderInstanceObject's collection with an empty one named after the
					// CD. The list readers then fill it.
					BorderCDCollection = new BorderCollection(CDName);
					BorderInstanceObject.SetBorderCollections(this.BorderCDCollection);

					return true;
                }
            }
            mLog.LogEvent(EventSeverity.Warning, "InstallBorders : Can not get Borders from CD. ");
            mErrorType = "NoBorderCDFound";
            FireFailure();
			return false;
        }

		/// <summary>
		/// The list is read into BorderCDCollection, and the same object is stored back so
		/// BorderInstanceObject holds the filled collection.
		/// </summary>
		protected virtual void GenerateBorderProductObject(int startP, int endP)
		{
			getBorderListFromDB(startP, endP, mdbFile);

			BorderInstanceObject.SetBorderCollections(BorderCDCollection);
		}

        /// <summary>
        /// Creates the accessor if needed, then returns the CD's border info table for the given
        /// database.
        /// </summary>
        protected virtual DataTable getBorderInfoListFromBorderCD(string mdbFile)
		{
            if (myCDAccessor == null)
            {
                myCDAccessor = new BorderCDAccessor();
            }
            return myCDAccessor.GetBorderInfoListFromCD(mdbFile);
		}

        /// <summary>
        /// Overridden by ProgressDialogGetCDBordersController to return the list in the current
        /// language.
        /// </summary>
        protected virtual DataTable getBorderListFromBorderCD(string mdbFile)
        {
            if (myCDAccessor == null)
            {
                myCDAccessor = new BorderCDAccessor();
            }
            return myCDAccessor.GetBorderListFromCD(mdbFile);
        }

		private DataTable getBorderDesListFromBorderCD(string mdbFile)
		{
			if (myCDAccessor == null)
			{
				myCDAccessor = new BorderCDAccessor();
			}
			return myCDAccessor.GetBorderDesListFromCD(mdbFile);
		}

		/// <summary>
		/// Reports 20% of the given range up front: for 10 to 30 that is 10 + (int)(20 * 0.2) = 14.
		/// A failure here is not rethrown, so the caller goes on, and InstallBordersToDisk later
		/// skips installing because mErrorType is set.
		/// </summary>
		private void getBorderListFromDB(int startP, int endP, string mdbFile)
		{
			int count = endP - startP;

            FireProgress(startP + (int)(count * 0.2));

            //get border objects
            try 
		    {
                if (myCDAccessor == null)
                {
                    myCDAccessor = new BorderCDAccessor();
                }
                // mdbFile equals BorderCDDbFile after CheckBorderCD, so the upper-cased replace
                // turns the whole string into BorderCDTextDbFile. That is the text database
                // matching the chosen border database.
                myCDAccessor.GetBorderListFromDB(mdbFile, mdbFile.ToUpper().Replace(this.BorderCDDbFile.ToUpper(), this.BorderCDTextDbFile), BorderCDCollection);
            }
			catch(Exception e)
			{
                mLog.LogEvent(EventSeverity.Warning, "Install Borders error : failed to generate border object : " + e.Message);
                mErrorType = "DataBaseError";
                FireFailure();
			}
		}

		#endregion Generate Border Product Object
		#endregion IProgressController Methods

        // The progress dialog's side of ProgressDialogInstallBordersController: progress in percent, and the failure named by mErrorType.
        public void FireProgress(int percentDone)
        {
            // The delegate is copied to a local first, so an unsubscribe between the null check
            // and the call cannot leave a null to invoke.
            ProgressHandler handler = OnProgress;
            if (handler != null)
                handler(this, new ProgressEventArgs(percentDone));
        }

        protected void FireFailure()
        {
            ProgressFailureHandler handler = OnProgressFailure;
            if (handler != null)
                handler(this, new ProgressFailureArgs(mErrorType));
        }
	}


    /// <summary>
    /// Only reads the CD's border list, in the current language, into BorderInstanceObject. Nothing
    /// is installed.
    /// </summary>
    public class ProgressDialogGetCDBordersController : ProgressDialogInstallBordersController
    {
        public ProgressDialogGetCDBordersController(IDialogProgress parentForm)
            : base(parentForm) { }

        public override void HandleActionsInstall()
        {
            // 100 is sent at the end even when CheckBorderCD failed, after that failure has
            // already been reported.
            FireProgress(10);

            // display message
            DialogForm.SetMessageLabel(_mm.GetTextString("ProgressDialogInstallBorders.ReadBordersFromCD"));
            ((Control)DialogForm).Update();

            // check border CD
            bool ret = CheckBorderCD();

            if (ret)
            {
                // For the range 20 to 100, the first report is 20 + (int)(80 * 0.2) = 36. Calls
                // resolve to this class's private method, not the base one.
                getBorderListFromDB(20, 100, this.mdbFile);
                BorderInstanceObject.SetBorderCollections(BorderCDCollection);
            }

            FireProgress(100);
        }

        protected override DataTable getBorderListFromBorderCD(string mdbFile)
        {
            if (myCDAccessor == null)
            {
                myCDAccessor = new BorderCDAccessor();
            }
            // Languages.Current is read at call time, so the list follows whichever language the
            // kiosk shows at that moment.
            string _currentlang = Languages.Current;
            return myCDAccessor.GetLanguageBorderListFromCD(mdbFile, _currentlang);
        }

        private void getBorderListFromDB(int startP, int endP, string mdbFile)
        {
            int count = endP - startP;

            FireProgress(startP + (int)(count * 0.2));

            //get border objects
            try
            {
                if (myCDAccessor == null)
                {
                    myCDAccessor = new BorderCDAccessor();
                }
                string _strLang = Languages.Current;
                // Same path derivation as the base method, with the current language passed as an
                // extra argument.
                myCDAccessor.GetBorderListFromDB(mdbFile, mdbFile.ToUpper().Replace(this.BorderCDDbFile.ToUpper(), this.BorderCDTextDbFile), BorderCDCollection, _strLang);
            }
            catch (Exception e)
            {
                mLog.LogEvent(EventSeverity.Warning, "Install Borders error : failed to generate border object : " + e.Message);
                mErrorType = "DataBaseError";
                FireFailure();
            }
        }

    }

    /// <summary>
    /// Installs the borders chosen on the border selection screen (BorderInstanceObject's collection, as the border
    /// CD listed them) from the border CD, once the disk has room for them.
    /// </summary>
    public class ProgressDialogInstallCDBordersController : ProgressDialogInstallBordersController
    {
        public ProgressDialogInstallCDBordersController(IDialogProgress parentForm)
            : base(parentForm) { }

        /// <summary>
        /// Quantities are left as the selection screen set them, unlike the base method. Only
        /// entries with Quantity 1 are installed.
        /// </summary>
        public override void HandleActionsInstall()
        {
            FireProgress(10);
            DialogForm.SetMessageLabel(_mm.GetTextString("ProgressDialogInstallBorders.ReadBordersFromCD"));
            ((Control)DialogForm).Update();

            // the check starts a new (empty) collection of the CD: the chosen borders are kept aside
            BorderCollection chosen = BorderInstanceObject.GetBorderCollections();
            if (!CheckBorderCD())
                return;

            // Restores the chosen collection in place of the empty one that CheckBorderCD created,
            // in this object and in BorderInstanceObject.
            BorderCDCollection = chosen;
            BorderInstanceObject.SetBorderCollections(chosen);
            DialogForm.SetMessageLabel(_mm.GetTextString("FormInstallPromotions.DiskSpaceEval"));
            ((Control)DialogForm).Update();

            DiskSpaceUsageCheck dc = new DiskSpaceUsageCheck();
            dc.InitDiskSpaceUsageCheck(BorderCDCollection);
            if (dc.CheckCanInstall(0))
            {
                DialogForm.SetMessageLabel(_mm.GetTextString("ProgressDialogInstallBorders.InstallSelectedBordersFromCD"));
                ((Control)DialogForm).Update();
                // The range starts at 30 because no list is read here; the bar jumps from 10
                // straight to 30.
                InstallBorders(30, 100);
            }
            else
            {
                mLog.LogEvent(EventSeverity.Error, "Install Borders Failed! Do not have enough disk space to install the selected borders");
                mErrorType = "NoEnoughSpaceToInstall";
                FireFailure();
            }
        }
    }
}
