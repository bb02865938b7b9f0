/*
 * Builds a one-copy DVD product from the session's input sources while the progress view runs,
 * reports progress as each item is added, and then moves on to the next form. DoBegin takes the
 * "mike" object and the "session-state" table from the task session, and reads the product, media
 * type and application name from State. It picks a destination, sets the disc format and
 * slideshow, adds one item per source, adds the product to the order and then reports 100. Any
 * exception raises OnProgressFailure and starts the process over.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using System.Collections;
using Velneto.PM.MIKEObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Output 
{
	/// <summary>
	/// Controller for
	/// <see cref="FormProgressDVD"/>.
	/// </summary>
	public class DumpNRunDVDProgressController : KioskFormController, IProgressController
	{
        /// <summary> logger </summary>
        private LoggingHelper mLog;

		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="DumpNRunDVDProgressController"/> class.
		/// </summary>
		/// <param name="navigator">
		/// The navigator to use to navigate to other forms in the process.
		/// </param>
		/// <exception cref="ArgumentException">
		/// When navigator is <see langword="null"/>.
		/// </exception>
		public DumpNRunDVDProgressController(Navigator navigator) : base(navigator)
		{
            mLog = new LoggingHelper("DumpNRunDVDProgressController");
		}

		#region IProgressController implementation

		public event Velneto.PM.CommonForms.ProgressHandler OnProgress;
		public event Velneto.PM.CommonForms.ProgressFailureHandler OnProgressFailure;
		public event Velneto.PM.CommonForms.ProgressRestartHandler OnProgressRestart;

		/// <summary>
		/// The view is told to show the progress bar, the message and the failure display every
		/// time.
		/// </summary>
		public bool ShowProgressBar()
		{
			return true;
		}

		public bool ShowMessage()
		{
			return true;
		}

		public bool ShowFailure()
		{
			return true;
		}

		public void SetViewSettings(ViewSettings settings)
		{
		}

		/// <summary>
		/// A fixed string that identifies this controller as the source of progress.
		/// </summary>
		public string ProgressContext
		{
			get
			{
				return "DumpNRunDVDProgressController";
			}
		}


		public void DoBegin()
		{
			try
			{
                // Both business objects must exist in the task session; if either is missing, a
                // cast or null access throws, and the outer catch treats it as a failure.
                ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                MIKE mike = session.GetBusinessObject("mike") as MIKE;
                Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");

				ArrayList discItems = new ArrayList();
                string productID = this.State["default-product"].ToString();
                string mediaType = this.State["media-type"].ToString();
                string destination = null;
                string[] availableDestinations = null;

                bool useBTCThermal = false;
                // A missing or non-string "Destination" entry throws here and is swallowed, so
                // useBTCThermal stays false.
                try
                {
                    string passdest = (string)this.State["Destination"];
                    if (passdest.Equals("BehindTheCounterThermal"))
                    {
                        useBTCThermal = true;
                    }
                }
                catch { }
                // The first listed destination is used; if none are returned, destination stays
                // null and is passed as null to CreateProduct and CreateItem.
                ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productID,mediaType,useBTCThermal,out availableDestinations);
                if (availableDestinations!=null && availableDestinations.Length > 0)
                {
                    destination = availableDestinations[0];
                }

                // The filter is set before GetSources so that only images, supplemental files and
                // movies are returned.
                mike.InputTypesFilter = InputSourceFilter.Images | InputSourceFilter.Supplemental | InputSourceFilter.Movies;
                IInputSource[] inputSources;
                // An archive collection, when present, takes precedence over the current
                // collection.
                if (sessionState.Contains("archive-input-source-collection"))
                {
                    inputSources = mike.GetSources((string)sessionState["archive-input-source-collection"]);
                }
                else
                {
                    inputSources = mike.GetSources((string)sessionState["current-input-source-collection"]);
                }
                IProductInstance discProduct = mike.CreateProduct(productID, destination, mediaType, (string)this.State["application-name"]);
                discProduct.Quantity = 1;

                int numItemsInSlide = 0;
                SetupPictureDVD helperPictureDVDClass = new SetupPictureDVD();
                int slideShowMaxPictures = helperPictureDVDClass.MaxPicturesSlide;
                // Any format value other than "NTSC", compared case-insensitively, gives PAL.
                if (helperPictureDVDClass.DVDFormat.ToUpper() == "NTSC")
                {
                    discProduct.SetAttribute("format", Velneto.RetailPlatform.BusinessObjects.DVDFormat.NTSC);
                }
                else
                {
                    discProduct.SetAttribute("format", Velneto.RetailPlatform.BusinessObjects.DVDFormat.PAL);
                }
                discProduct.SetAttribute("aspectRatio", Velneto.RetailPlatform.BusinessObjects.DVDAspectRatio.ASPECT_ratio_4_3);
                // The slideshow is set up only if the product supports it, with its input count
                // capped at the helper's maximum.
                ISlideshowSupport slideshowSupport = discProduct as ISlideshowSupport;
                if (slideshowSupport != null)
                {
                    slideshowSupport.IncludeSlideshowOnDVD = true;
                    slideshowSupport.MaxInputsAllowedInSlideshow = slideShowMaxPictures;
                }
                for (int ii = 0; ii < inputSources.Length ; ii++ )
                {
                    IProductItem item = mike.CreateItem((IProductItem)null, inputSources[ii], productID, destination, (string)this.State["application-name"], null);
                    discProduct.AddProductItem(item);
                    // Only image sources join the slideshow, and only the first
                    // slideShowMaxPictures of them. If that maximum is 0 or less, none are added.
                    if (inputSources[ii].Source is IImageSource &&  numItemsInSlide < slideShowMaxPictures && slideshowSupport != null)
                    {
                        slideshowSupport.AddSlideshowInput(item);
                        numItemsInSlide++;
                    }
                    // Integer percentage, clamped to 99 so that 100 is reported only after
                    // AddProduct. For example, with 3 sources the values are 33, 66, then 100
                    // clamped to 99. With no sources the loop body never runs, so nothing is
                    // divided.
                    int donePercent = (100 * (ii+1)) / inputSources.Length;
                    if (donePercent >= 100) donePercent = 99;
                    FireProgress(donePercent);
                }

                mike.AddProduct(discProduct);

				FireProgress(100);
			}
			catch (Exception ex)
			{
                // The failure key "Adding.Images" goes to listeners before the base start-over
                // handling runs.
                mLog.LogErr("Exception starting the copy process dumpNrunDVD, exception message = " + ex.Message);
                ProgressFailureArgs args = new ProgressFailureArgs("Adding.Images");
                OnProgressFailure(this, args);
                base.HandleStartOver();
			}
		}

		/// <summary>
		/// Navigates "continue" whatever the value of bFailure, because the failure path has
		/// already started over.
		/// </summary>
		public void DoEnd(bool bFailure)
		{
            this.Navigate("continue");
		}

		public ViewChange InitializeKioskFormView()
		{
			return ViewChange.None;
		}

        /// <summary>
        /// Progress is raised only when at least one handler is subscribed.
        /// </summary>
        private void FireProgress(int percentDone)
        {
            if (OnProgress != null)
            {
                ProgressEventArgs args = new ProgressEventArgs(percentDone);
                OnProgress(this, args);
            }
        }

		#endregion
	}
}
