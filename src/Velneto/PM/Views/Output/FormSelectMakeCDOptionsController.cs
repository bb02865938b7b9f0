using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Output
{
	public class FormSelectMakeCDOptionsController : KioskFormController, FormSelectMakeCDOptions.IController
	{
		private const string CD_MEDIA_TYPE = "CD";
		private LoggingHelper mLog;
        public FormSelectMakeCDOptionsController(Navigator navigator) : base(navigator)
		{
			this.mLog = new LoggingHelper("FormSelectMakeCDOptionsController");
		}


		/// <summary>
		/// Function:		EnteringForm
		/// Description:	Called just before the form is shown.
		/// Parameters:		none
		///	Return:			void
		/// </summary>
		public void EnteringForm() 
		{
			if (State.Contains("FirstVisit" + this.ToString()) && (!((bool) State["FirstVisit" + this.ToString()])) )
			{
				SessionManager.Instance.RestoreSession(this.State.TaskId, "appmgr");
			}
			else
			{
				State.Add("FirstVisit" + this.ToString(), false);
			}
		}


		/// <summary>
		/// Function:		ThinkAndNavigate
		/// Description:	Process the form's button input
		/// Parameters:		string btnpressed
		///	Return:			none
		/// </summary>
		public void ThinkAndNavigate(string btnpressed)
		{
			if (btnpressed == "CustomBtn")
			{
				if (State.Contains("picturecd-product"))
				{
					State["default-product"] = State["picturecd-product"];
				} 
				else
				{
					//Default to 'PictureCD' if product does not exist.
					State["default-product"] = "PictureCD";
				}
 
				//Set the appropriate filter for the current product under progress.
				if (State.Contains("input-device-filter-customCD"))
				{
					State["input-device-filter"] = State["input-device-filter-customCD"];
				}

				Navigate("custom");
				return;
			}

			if (State.Contains("archivecd-product"))
			{
				State["default-product"] = State["archivecd-product"];
			} 
			else
			{
				//Default to 'PictureCDArchive' if product does not exist.
				State["default-product"] = "PictureCDArchive";
			}
 
			//Set the appropriate filter for the current product under progress.
			if (State.Contains("input-device-filter-archiveCD"))
			{
				State["input-device-filter"] = State["input-device-filter-archiveCD"];
			}

			Navigate("dumpNrun");
			return;
		}
		

		public bool ShouldShowForm()
		{
			return true;
		}


		public string[] GetArchiveCDSizeStr() 
		{
			Int64 idsBytes=0;
			Int64 mbytes=0;
			string[] args = new string[1];

			try
			{
				ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
				MIKE mike = session.GetBusinessObject("mike") as MIKE;
				IProductInstance productInstance = mike.CreateProduct((string)State["default-product"],
							(string)State["Destination"], 
							CD_MEDIA_TYPE, 
							(string) State["application-name"], 0);
				ICDProductInstance cdInstance = productInstance as ICDProductInstance;
				// we need to use a ICDProductConfiguration interface because we need to access 
				// non-persisted (runtime only) data now, which only the CDengine can calculate.
				ICDProductConfiguration cdConfig = cdInstance as ICDProductConfiguration;
				idsBytes = cdConfig.TotalBytesAvailablePerCD;
				mike.DeleteProduct(productInstance);

				// convert to megabytes
				mbytes = idsBytes / 1048576;
				if (mbytes <= 0)
				{
					//If input source returns invalid size to MIKE then 
					//use 250MB (Default size).
					mbytes = 250;
				}
			}
			catch (Exception ex)
			{
				this.mLog.LogErr("Exception caught in GetArchiveCDSizeStr, exception message = " + ex.Message);
				//Use default size (250MB).
				mbytes = 250;
			}

			args[0] = String.Format("{0}",mbytes);
			return args;  
		}

        /// <summary>
        ///		handle setting the Custom CD options
        /// </summary>
        /// <returns>string array with values of Number of max pictures and Max Cds</returns>
        public string[] GetCustomCDNumPictandMaxCDs(bool bIsRetailCD)
        {
            string[] args = new string[2];
			
            if (bIsRetailCD)
            {
                RetailerCDHelper retailerCDHelper = new RetailerCDHelper();
                // first value is the maximum number of pictures in the CD
                args[0] = String.Format("{0}", retailerCDHelper.MaxPictures);
                // second value is the maximum number of CDs
                args[1] = String.Format("{0}", retailerCDHelper.MaxCDs);
            }
            else
            {
                SetupPictureCD setupPictureCD = new SetupPictureCD();
                // first value is the maximum number of pictures in the CD
                args[0] = String.Format("{0}", setupPictureCD.MaxPictures);
                // second value is the maximum number of CDs
                args[1] = String.Format("{0}", setupPictureCD.MaxCDs);
            }
            return args;
        }
	}
}
