/*
 * Runs a thumbnail batch-selection screen: it builds or reloads a batch of product instances kept
 * in the session State under "batch-information". It answers the view's questions about each
 * thumbnail (quantity, filename, warnings, video details, favorite enlargements) and navigates to
 * the edit, video extraction, layout and view-size screens. Thumbnails come from ThumbnailCache
 * objects kept per thumbnail size in a Hashtable stored in State under "thumbnail-cache-table".
 * The controller supplies the renderables those caches draw and passes their OnImageReady
 * callbacks on to the view as ThumbnailReady, but only for the current page. Most members
 * dereference _currentBatch, which EnteringForm assigns, so EnteringForm has to run first; leaving
 * the screen stops caching, and timeout, start over and previous also dispose every cache.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using static Velneto.RetailPlatform.Config.UserModeSettings;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Implements the view's controller interfaces and ThumbnailCache.ISupplyRenderables, so a
	/// cache can pull images by index through Count and GetRenderableImage.
	/// </summary>
	[System.CLSCompliant(false)]
	public class FormBatchSelectTN6Controller : KpkFormController, FormBatchSelectTN6.IController, FormBatchSelectTN6.IController4, FormBatchSelectTN6.IController3, ThumbnailCache.ISupplyRenderables,
		FormBatchSelectTN6.IController7, FormBatchSelectTN6.IController9
	{
		/// <summary>
		/// Limit on related products per source image: when CountRelatedProducts reaches 5,
		/// MaxEnlargementsReachedForImage returns true and ShowFavEnlargementButtons returns false.
		/// </summary>
		public const int MaxProductsPerSource = 5;
		/// <summary>
		/// If this key is present when the enlargement count is first determined, its value becomes
		/// the only favorite enlargement ID, so FavoriteEnlargementCount is 1.
		/// </summary>
		private const string QuickEnlargementOverrideKey = "FormBatchSelect.QuickEnlargementOverride";
		/// <summary>
		/// Only the presence of this key in State is checked, never its value.
		/// </summary>
		private const string ShowPrintsRemainingKey = "FormBatchSelect.ShowPrintsRemaining";

		/// <summary>
		/// Holds the logger created in the constructor; _logger, log and v all read and write this
		/// one field, so assigning any of them replaces the logger for all.
		/// </summary>
		protected LoggingHelper f;
		/// <summary>The controller's logger under the name the derived controllers use.</summary>
		protected LoggingHelper _logger { get { return f; } set { f = value; } }
		protected LoggingHelper log { get { return f; } set { f = value; } }
		protected LoggingHelper v { get { return f; } set { f = value; } }
		/// <summary>
		/// State key whose string value Instructions returns; the getter yields null when the key
		/// is absent.
		/// </summary>
		protected const string OverrideInstructionsKey = "override-batch-select-instructions-id";
		/// <summary>
		/// Also forms the key of the cache table, so each distinct size gets its own cache; the
		/// setter turns zero or negative sizes back into 100.
		/// </summary>
		private int _thumbnailSize = 100;
		/// <summary>
		/// Set by the view through PageSize; it is passed to the cache and decides which
		/// configuration entries CacheFuturePagesCount and CachePastPagesCount read.
		/// </summary>
		protected int _thumbsPerPage;

		/// <summary>
		/// Reset to true on each EnteringForm and cleared only when State "show-resolution-warning"
		/// reads "false", ignoring case and surrounding spaces.
		/// </summary>
		protected bool _showResolutionWarning = true;
		/// <summary>
		/// The same object is stored in State under "batch-information"; HandlePrevious sets it to
		/// null, and it stays null until the next EnteringForm.
		/// </summary>
		protected BatchInformation _currentBatch;
		private BatchConfigurationHelper _batchHelper;
		protected int _currentPage;

		/// <summary>
		/// Filled by DetermineEnlargementCount with two slots, or by the override key with one;
		/// null until one of them runs.
		/// </summary>
		private string[] _favoriteEnlargementIDs;
		/// <summary>
		/// Chooses the branch taken by GetRenderableImage.
		/// </summary>
		private string _whatToRender = "product";

		/// <summary>
		/// -1 means not yet determined; EnteringForm computes it only once per controller instance,
		/// so later entries keep the first result.
		/// </summary>
		private int _enlargementCount = -1;
		protected ChangeLayoutHelper _layouthelper;
		/// <summary>
		/// Chooses between the thermal and lab flags on _layouthelper in the setup properties.
		/// </summary>
		protected bool _isthermal;
		protected UISettingsHelper _uiSettingsHelper = new UISettingsHelper();

		public FormBatchSelectTN6Controller(Navigator navigator) : base(navigator)
		{
			f = new LoggingHelper("FormBatchSelectTN6Controller");

			_batchHelper = new BatchConfigurationHelper();
			_layouthelper = new ChangeLayoutHelper();
		}

		#region Event Handling (overrides)

		/// <summary>
		/// Stops and disposes every cached size before the base class handles the timeout.
		/// </summary>
		public override void HandleTimeout()
		{
			StopCaching();
			DeleteThumbnailCaches();

			base.HandleTimeout();
		}

		public override void HandleAction()
		{
            // Caching stops, then licensed content is recorded on each ordered product before the
            // base class acts.
            StopCaching();
			CheckForRecordingLicensedContent();
			base.HandleAction();
		}


		/// <summary>
		/// Handles the previous button pressed event.  Goes to the previous view
		/// </summary>
		public override void HandlePrevious()
		{
			// A failure while stopping the cache is swallowed, so the State cleanup below still
			// runs.
			try
			{
				StopCaching();
			}
			catch
			{
			}

			// With the batch removed, the next EnteringForm builds a new BatchInformation instead
			// of reusing this one.
			State.Remove("batch-information");
			DeleteThumbnailCaches();
			State.Remove("context-image-index");
			_currentBatch = null;

			// Restores the session checkpoint saved under "appmgr" for this task before going
			// back.
			RestoreSessionCheckpoint();
			base.HandlePrevious();
		}

		/// <summary>
		/// Handles the start over button pressed event.
		/// </summary>
		public override bool HandleStartOver()
		{
            StopCaching();
			DeleteThumbnailCaches();
            return base.HandleStartOver();
		}

		/// <summary>
		/// Called when the batch screen appears.
		/// </summary>
		public override void EnteringForm()
		{
			try
			{
				// Lab is chosen only when "media-type" has at least 3 characters and contains
				// "lab" (case-sensitive); a missing key or any other value means thermal, e.g.
				// "lab-4x6" gives lab.
				if((State.Contains("media-type")) &&
					((State["media-type"].ToString().Length >= 3) &&
					(State["media-type"].ToString().IndexOf("lab") >= 0)))
				{
					_isthermal = false;
				}
				else
				{
					_isthermal = true;
				}
			}
			catch(Exception x)
			{
				// Any exception while reading the key also falls back to thermal.
				f.LogErr("Exception getting media-type from state, setting media-type to thermal.  Exception: {0}", x.ToString());
				_isthermal = true;
			}

			if(_enlargementCount == -1)
			{
				// QuickTones support.
				if (State.Contains(QuickEnlargementOverrideKey))
				{
					_favoriteEnlargementIDs = new string[] {(string) State[QuickEnlargementOverrideKey]};
					_enlargementCount = _favoriteEnlargementIDs.Length;
				}
				else
				{
					_enlargementCount = DetermineEnlargementCount();
				}
			}

			// First entry: the current product ID is copied to "default-product" in State, and the
			// new BatchInformation receives that State.
			if(!State.Contains("batch-information"))
			{
				if(State.Contains("CURRENTPRODUCTID"))
				{
					State["default-product"] = State["CURRENTPRODUCTID"];
				}

				_currentBatch = CreateBatchInformation();

				f.LogInfo("BatchInformation contains {0} products.", _currentBatch.Count);
				State["batch-information"] = _currentBatch;
				// A new batch drops any remembered selection, so InitialDisplayImageIndex falls
				// back to 0.
				State.Remove("context-image-index");
			}
			else
			{
				// Returning from another screen reuses the stored batch; "context-batch-info" then
				// holds the mini batch that EditThumbnailClicked or ExtractVideoThumbnailClicked
				// stored.
				_currentBatch = State["batch-information"] as BatchInformation;

				if(State.Contains("context-batch-info"))
				{
					BatchInformation ebi = (BatchInformation)State["context-batch-info"];
					ArrayList newprods = new ArrayList(); 
					int start = 0;

					// Products already in the main batch have their cached thumbnails flushed so
					// they are redrawn, and unmatched ones are kept as new. Each match sets the
					// next lookup's second argument to the match minus 10, floored at 0; e.g. a
					// match at 25 passes 15.
					for(int i = 0; i < ebi.NumberOfProducts; i++)
					{
						IProductInstance prod = ebi[i];
						int ix = _currentBatch.GetProductInstanceIndex(prod, start);

						if(ix == -1)
						{
							newprods.Add(prod);
						}
						else
						{
							start = Math.Max(ix - 10, 0);
							FlushCacheImage(ix);
						}
					}

					// The indices of new products are read only after UpdateProducts has refreshed
					// the batch.
					_currentBatch.UpdateProducts();

					ArrayList indicies = new ArrayList(newprods.Count);

					for(int i = 0; i < newprods.Count; i++)
					{
						indicies.Add(_currentBatch.GetProductInstanceIndex((IProductInstance)newprods[i]));
					}

					// Sorted ascending, so the caches receive insertions in index order; e.g. new
					// products at 7 and 3 are inserted at 3, then at 7.
					indicies.Sort();
					
					for(int i = 0; i < indicies.Count; i++)
					{
						InsertCacheImage((int)indicies[i]);
					}

					// The mini batch's selected product is found in the main batch and stored for
					// InitialDisplayImageIndex, and the mini batch is then removed so that it is
					// merged only once.
					IProductInstance sel = ebi[ebi.SelectedIndex];
					int five = _currentBatch.GetProductInstanceIndex(sel);
					State["context-image-index"] = five;

					State.Remove("context-batch-info");
				}
			}
			// Runs on every entry, for both new and reloaded batches.
			MarkVideoSourceProductsUnSelectable();
			_showResolutionWarning = true;
			
			if(State.Contains("show-resolution-warning"))
			{
				string srw = State["show-resolution-warning"].ToString();

				if(srw.ToLower().Trim().Equals("false"))
				{
					_showResolutionWarning = false;
				}
			}

            string outputImmediacy = null;
            if (State.Contains("output-immediacy"))
            {
                outputImmediacy = State["output-immediacy"] as string;
            }

            string btc_dest = null;
            if (State.Contains("btc-destination"))
            {
                btc_dest = State["btc-destination"] as string;
            }


            // BTC layout needs output-immediacy to contain "btc" and btc-destination to equal
            // "btcthermal", both ignoring case; e.g. "BTC-Now" with "BTCThermal" gives true, and
            // "BTCLab" gives false.
            if (outputImmediacy != null && btc_dest != null && outputImmediacy.ToLower().IndexOf("btc") >= 0 && btc_dest.ToLower() == "btcthermal")
            {
                _layouthelper.IsBTC = true;
            }
            else
            {
                _layouthelper.IsBTC = false;
            }
		}

		/// <summary>
		/// Returns the instructional label for the current mode.
		/// </summary>
		public virtual string Instructions
		{
			get
			{
				string instruction = null;
				if (State.Contains(OverrideInstructionsKey))
				{
					instruction = (string) State[OverrideInstructionsKey];
				}
				return instruction;
			}
		}

		/// <summary>
		/// Handles switching to the edit form for a currently selected thumbnail.
		/// </summary>
		public virtual void HandleAction(int index)
		{
			// Stores the tapped index, so the next screen opens on that thumbnail.
			State["context-image-index"] = index;
			HandleAction();
		}

		#endregion

		#region IController3

		/// <summary>
		/// Gets the number of thumbnails showing on this screen.
		/// </summary>
		public virtual int NumberOfSelectableThumbnails
		{
			get { return _currentBatch.NumberOfSelectableProducts; }
		}

		/// <summary>
		/// Gets the number of thumbnails showing on this screen.
		/// </summary>
		public virtual int NumberOfThumbnails
		{
			get { return _currentBatch.NumberOfProducts; }
		}

		/// <summary>
		/// Returns the index of the default selected thumbnail.  
		/// The default is taken from the state.
		/// </summary>
		/// <returns>index of selected thumbnail to preset</returns>
		public virtual int InitialDisplayImageIndex
		{
			get
			{
				// The index is set by thumbnail actions or by EnteringForm after a merge; the cast
				// expects a boxed int.
				if (State.Contains("context-image-index"))
				{
					return (int) State["context-image-index"];
				}
				return 0;
			}
		}

		/// <summary>
		/// Gets the maximum number of standard prints that can fit in the Ready for Pickup area.
		/// </summary>
		/// <returns></returns>
		public virtual int MaximumPrintCount
		{
			get
			{
				// -1 means no maximum is stored in State.
				if (State.Contains("maximum-print-count"))
				{
					return (int) State["maximum-print-count"];
				}

				return -1;
			}
		}

		/// <summary>
		/// Gets the maximum number of wide prints that can fit in the Ready for Pickup area.
		/// </summary>
		/// <returns></returns>
		public virtual int MaximumWidePrintCount
		{
			get
			{
				if (State.Contains("maximum-wide-print-count"))
				{
					return (int) State["maximum-wide-print-count"];
				}

				return -1;
			}
		}

		/// <summary>
		/// Kept as the presence of a State key: true stores the key and false removes it, so the
		/// flag lasts as long as State does.
		/// </summary>
		public virtual bool PrintsExceededWarningDisplayed
		{
			get
			{
				return State.Contains("prints-exceeded-warning-displayed");
			}
			set
			{
				if (value)
				{
					State["prints-exceeded-warning-displayed"] = true;
				}
				else
				{
					State.Remove("prints-exceeded-warning-displayed");
				}
			}
		}

		#endregion

		#region ProductImageUI.IController
		public virtual int PageSize
		{
			set { _thumbsPerPage = value; }
		}

		/// <summary>
		/// The recorded page is what ThumbnailCache_OnImageReady compares against when it drops
		/// images from other pages; caching then starts or moves to this page.
		/// </summary>
		public virtual void PageChanged(int newPageNumber)
		{
			f.LogInfo("Changing to page number {0}", newPageNumber);
			_currentPage = newPageNumber;
			StartCaching(newPageNumber);
		}

		/// <summary>
		/// Changing the size also changes which cache ThumbnailCache returns, since the table is
		/// keyed by the size's string form.
		/// </summary>
		public virtual int ThumbnailSize
		{
			get
			{
				return _thumbnailSize;
			}
			set
			{
				if (value <= 0)
				{
					_thumbnailSize = 100;
				}
				else
				{
					_thumbnailSize = value;
				}
			}
		}

		public virtual string GetThumbnailID(int index)
		{
			try
			{
				// Any exception is logged and turned into an empty ID.
				return _currentBatch.GetProductSequenceID(index);
			}
			catch (Exception x)
			{
				f.LogErr("Exception when trying to get the Thumbnail ID, {0}", x.ToString());
				return "";
			}
		}

		public virtual string GetThumbnailFilename(int index)
		{
			string filename = "";

			try
			{
				// The filename is blanked when the UI settings hide filenames for the source of
				// the product's first item; on an exception it keeps whatever was already read,
				// which is "" if GetProductFilename failed.
				filename = _currentBatch.GetProductFilename(index);

				IProductItem item = _currentBatch.GetProductItem(index, 0);
				string source = item.InputSource.Source.ToString();

				if (!_uiSettingsHelper.ShowFilenameUIForSource(source))
				{
					filename = "";
				}
			}
			catch (Exception x)
			{
				f.LogWarn("Exception in GetThumbnailFilename, exception = {0}", x.ToString());
			}

			return filename;
		}

		public virtual int GetThumbnailQuantity(int index)
		{
			return _currentBatch.GetProductQuantity(index);
		}

		public virtual void SetThumbnailQuantity(int index, int quantity)
		{
			// The batch is updated first, then the upsell helper is told the same index and
			// quantity.
			_currentBatch.SetProductQuantity(index, quantity);

            //active upsells
            ActiveUpsellHelper.Instance.quantityChanged(index, quantity);
		}

		public virtual bool ShowWarningForThumbnail(int index)
		{
			if (_showResolutionWarning == false)
			{
				return false;
			}

			return _currentBatch.GetProductResolutionWarning(index);
		}

		public virtual string GetThumbnailInfo(int index)
		{
			return _currentBatch.GetProductProductID(index);
		}

		/// <summary>
		/// Both calls go to the cache for the current ThumbnailSize, which the property creates if
		/// it is missing.
		/// </summary>
		public virtual void ReserveThumbnailImage(Image img)
		{
			ThumbnailCache.Reserve(img);
		}

		public virtual void UnreserveThumbnailImage(Image img)
		{
			ThumbnailCache.Unreserve(img);
		}

		#endregion

		public virtual string GetPrintsExceededMessage(int maximum)
		{
			// The text comes from "FormBatchSelectTN.TooManyPictures" with the maximum and
			// PrintsOrdered substituted in that order.
			return MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.TooManyPictures", new string[] {maximum.ToString(), PrintsOrdered.ToString()});
		}

		public virtual bool ShowQuickEnlargementButton()
		{
			// Needs both the setup flag for the current media and at least one favorite
			// enlargement.
			return QuickEnlargeEnabledinSetup && (FavoriteEnlargementCount > 0);
		}

		#region IController 6
		public virtual bool MaxEnlargementsReachedForImage(int index)
		{
			int related = 0;

			try
			{
				// A failure counts as reached, which disables the buttons; otherwise, for example,
				// 5 related products give true and 4 give false.
				related = _currentBatch.CountRelatedProducts(_currentBatch[index]);
			}
			catch (Exception ex)
			{
				f.LogErr("Error getting Max Enlargements for Image, returning true to disable buttons: {0}", ex.ToString());
				return true;
			}

			return related >= MaxProductsPerSource;
		}

		public virtual bool ShowFavEnlargementButtons(int index)
		{
			// Unlike MaxEnlargementsReachedForImage, exceptions here reach the caller.
			int numRelated = _currentBatch.CountRelatedProducts(_currentBatch[index]);
			return numRelated < MaxProductsPerSource;
		}

		public virtual int FavoriteEnlargementCount
		{
			get
			{
				return _enlargementCount;
			}
		}

		protected virtual int DetermineEnlargementCount()
		{
			// Returns 0 without touching the favorites when there is no enlargement media type, or
			// when enlargements are disabled for this media type, output immediacy and BTC
			// destination.
			string print_type = EnlargementMediaType;
			if (print_type == null)
			{
				return 0;
			}

			string outputImmediacy = null;
            if (State.Contains("output-immediacy"))
            {
                outputImmediacy = State["output-immediacy"] as string;
            }

            string btc_dest = null;
            if (State.Contains("btc-destination"))
            {
                btc_dest = State["btc-destination"] as string;
            }


			if (!_batchHelper.GetEnlargementsAreEnabled(print_type, outputImmediacy, btc_dest))
			{
				return 0;
			}

			int numEnlargements = 0;
			
			_favoriteEnlargementIDs = new string[2];
            _favoriteEnlargementIDs[0] = _batchHelper.GetFavoriteSize1(print_type, outputImmediacy, btc_dest);
            if (_favoriteEnlargementIDs[0] != null) numEnlargements++;

			_favoriteEnlargementIDs[1] = _batchHelper.GetFavoriteSize2(print_type, outputImmediacy, btc_dest);
			if (_favoriteEnlargementIDs[1] != null) numEnlargements++;

			// When only the second favorite is configured it moves into slot 0; e.g. {null, "X"}
			// becomes {"X", null} with a count of 1, so slot 0 is filled whenever the count is at
			// least 1.
			if (_favoriteEnlargementIDs[0] == null && numEnlargements == 1)
			{
				_favoriteEnlargementIDs[0] = _favoriteEnlargementIDs[1];
				_favoriteEnlargementIDs[1] = null;
			}

			return numEnlargements;
		}

		public virtual string GetFavoriteEnlargementProductID(int enlargementIndex)
		{
            // Index 0 gives the first slot and any other value gives the second.
            int index = enlargementIndex - 0;
            if (index == 0)
            {
                return _favoriteEnlargementIDs[0];
            }
            else
            {
                return _favoriteEnlargementIDs[1];
            }
		}


		public virtual int AddFavoriteEnlargement(int index, string productID)
		{
			// The batch returns the new product's index, and every cached size is told about an
			// insertion at that index.
			int newindex = _currentBatch.AddEnlargement(index, productID);

			InsertCacheImage(newindex);

			return newindex;
		}
		
		#endregion

		#region IController7
		public virtual bool EditableSource(int index)
		{
			return true;
		}
		#endregion

		#region IController9
		/// <summary>
		/// True only when the product's first item is valid, its first product reference is neither
		/// a CD nor a DVD product instance, and its source is a VideoSource; any exception, such as
		/// empty ProductRefs, gives false.
		/// </summary>
		public virtual bool IsVideoSource(int index)
		{
			bool isVideoSource = false;
			try
			{
				if (index < _currentBatch.Count)
				{
					IProductItem theItem = _currentBatch.GetProductItem(index, 0);
					if (theItem != null && theItem.ItemIsValidForOutput)
					{
						IProductInstance[] refs = theItem.ProductRefs;
						if (!(refs[0] is CDProductInstance) && !(refs[0] is DVDProductInstance))
						{
							isVideoSource = theItem.InputSource.Source is VideoSource;
						}
					}
				}
			}
			catch (Exception ex)
			{
				f.LogErr("Error checking if the item is a video source, return false {0}", ex.ToString());
			}

			return isVideoSource;
		}

		/// <summary>
		/// Also requires the source to be an IVideoSource that reports FrameExtractionSupported;
		/// errors give false.
		/// </summary>
		public virtual bool IsVideoFrameExtractionSupported(int index)
		{
			bool frameExtractionSupported = false;
			try
			{
				if (index < _currentBatch.Count)
				{
					IProductItem theItem = _currentBatch.GetProductItem(index, 0);
					if (theItem != null && theItem.ItemIsValidForOutput && theItem.InputSource.Source is VideoSource)
					{
						IVideoSource videoSource = theItem.InputSource.Source as IVideoSource;
						if (videoSource != null && videoSource.FrameExtractionSupported)
						{
							frameExtractionSupported = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				f.LogErr("Error figuring out if the video supports video extraction...return false! {0}", ex.ToString());
			}
			return frameExtractionSupported;
		}

		public virtual bool IsVideoSelectable
		{
			get
			{
				// True only when "input-file-types" equals "All" ignoring case; a value that is
				// not a string throws inside the try and gives false.
				bool videoSelectable = false;

				try
				{
					if (State.Contains("input-file-types"))
					{
						videoSelectable = (string.Compare((string) State["input-file-types"], "All", true) == 0);
					}
				}
				catch
				{}

				return videoSelectable;
			}
		}

		/// <summary>
		/// Formats the duration from its Hours, Minutes and Seconds components as hh:mm:ss, e.g. 1
		/// h 2 min 5 s gives "01:02:05"; empty when frame extraction is not supported or an error
		/// occurs.
		/// </summary>
		public virtual string VideoTime(int index)
		{
			string time = "";
			try
			{
				if (index < _currentBatch.Count)
				{
					IProductItem theItem = _currentBatch.GetProductItem(index, 0);
					if (theItem != null && theItem.ItemIsValidForOutput && theItem.InputSource.Source is VideoSource)
					{
						IVideoSource videoSource = theItem.InputSource.Source as IVideoSource;
						if (videoSource != null && videoSource.FrameExtractionSupported)
						{
							TimeSpan duration = videoSource.Duration;
							string formatTime = string.Format("{0:00}:{1:00}:{2:00}", duration.Hours, duration.Minutes, duration.Seconds);
							time = formatTime;
						}
					}
				}
			}
			catch (Exception ex)
			{
				f.LogErr("VideoTime - exception : {0}\n{1}", ex.Message, ex.StackTrace);
			}

			return time;
		}
		#endregion

		/// <summary>
		/// Each Fire method raises its event only when it has subscribers.
		/// </summary>
		public void FireSelectAllProgress(int percentComplete)
		{
			if (this.SelectAllProgress != null)
			{
				this.SelectAllProgress(percentComplete);
			}
		}

		public void FireSelectionResult(string msg)
		{
			if (this.SelectionResult != null)
			{
				this.SelectionResult(msg);
			}
		}

		/// <summary>
		/// This overload raises SelectAllSizeProgress, not SelectAllProgress.
		/// </summary>
		public void FireSelectAllProgress(int index, double sizeRemaining, double sizeWritten, double total)
		{
			if (this.SelectAllSizeProgress != null)
			{
				this.SelectAllSizeProgress(index, sizeRemaining, sizeWritten, total);
			}
		}

		public void FireExceededOne(string msg)
		{
			if (this.ExceededOne != null)
			{
				this.ExceededOne(msg);
			}
		}

		public void FireCreateSelectAllDlg()
		{
			if (this.CreateSelectAllDlg != null)
			{
				this.CreateSelectAllDlg();
			}
		}

		public void FireRemoveSelectAllDlg()
		{
			if (this.RemoveSelectAllDlg != null)
			{
				this.RemoveSelectAllDlg();
			}
		}

		public event FormBatchSelectTN6.SelectAllProgressHandler SelectAllProgress;
		public event FormBatchSelectTN6.SelectionResultHandler SelectionResult;
		public event FormBatchSelectTN6.SelectAllSizeProgressHandler SelectAllSizeProgress;
		public event FormBatchSelectTN6.SelectionResultHandler ExceededOne;
		public event FormBatchSelectTN6.SelectAllDialogHandler CreateSelectAllDlg;
		public event FormBatchSelectTN6.SelectAllDialogHandler RemoveSelectAllDlg;
		/// <summary>
		/// Raised through RaiseThumbnailReady, and only for images on the current page.
		/// </summary>
		public event ThumbNailReadyHandler ThumbnailReady;

		#region IController4 Members

		public virtual int PrintsOrdered
		{
			// false counts standard prints and true counts wide prints.
			get { return _currentBatch.PricingHelper.PrintsOrdered(false); }
		}

		public virtual int WidePrintsOrdered
		{
			get { return _currentBatch.PricingHelper.PrintsOrdered(true); }
		}

		public virtual int TotalImages
		{
			get 
			{
				// The batch's image source count is preferred; when it is zero, the sources of the
				// collection named by "current-input-source-collection" are counted instead.
				if(_currentBatch.NumberOfImageSources > 0)
				{
					return _currentBatch.NumberOfImageSources;
				}

				try
				{
					f.LogInfo("FormBatchSelectTN6Controller: Attempting to display print scanner inputs");

					System.Collections.Hashtable hashtable = null;
					ISession mySession = SessionManager.Instance.GetTaskSession(State.TaskId);
					MIKE mike = mySession.GetBusinessObject("mike") as MIKE;
					
					hashtable = (System.Collections.Hashtable)mySession.GetBusinessObject("session-state");    

					return mike.GetSources(hashtable["current-input-source-collection"].ToString()).Length;
				}
				catch(Exception) 
				{
					// Any failure along that path, such as a missing session object or key, gives
					// 0.
					f.LogInfo("FormBatchSelectTN6Controller: Failed to display print scanner inputs, returning 0");
					return 0;
				}
			}
		}

		public virtual void RefreshCartTotals()
		{
			_currentBatch.PricingHelper.Refresh();
		}

		public virtual bool ShowOrderTotal
		{
			get 
			{
				return PricingHelper.PricingEnabled;
			}
		}

		public virtual string OrderTotal
		{
			get
			{
				decimal orderTotal = _currentBatch.PricingHelper.Total;
				return PricingHelper.FormatAmount(orderTotal);
			}
		}

		public virtual bool ShowEditsButton
		{
			get 
			{
				// Also true without enlargements when any "image_edit" user mode setting is
				// enabled; with no such settings it returns false.
				if (EnlargementsEnabled)
				{
					return true;
				}

				// Don't want to show any other graphics that the UM doesn't tell us about, because it
				// could give a free retouch.
				UserModeSetting[] settings = UserModeSettings.Setup.GetUserModeSettings("image_edit");
				foreach (UserModeSetting setting in settings)
				{
					if (UserModeSettings.IsEnabled(setting.Name))
					{
						return true;
					}
				}

				return false;
			}
		}

		public virtual bool EnlargementsEnabled
		{
			get 
			{
                // The presence of this key disables enlargements whatever the configuration says.
                if (State.Contains("FormBatchXX.OverrideEnlargements"))
				{
					return false;
				}

				string print_type = EnlargementMediaType;
				if (print_type == null)
				{
					return false;
				}

				string outputImmediacy = null;
                if (State.Contains("output-immediacy"))
                {
                    outputImmediacy = State["output-immediacy"] as string;
                }

                string btc_dest = null;
                if (State.Contains("btc-destination"))
                {
                    btc_dest = State["btc-destination"] as string;
                }

				return _batchHelper.GetEnlargementsAreEnabled(print_type, outputImmediacy, btc_dest);
			}
		}

		public virtual void EditThumbnailClicked(int index)
		{
			// Builds a mini batch around the product, selects it, and leaves it in
			// "context-batch-info" so EnteringForm merges changes back on return; caching stops
			// before navigating to "custom".
			BatchInformation mini = CreateBatchInformation(_currentBatch[index]);
			mini.SelectedIndex = mini.GetProductInstanceIndex(_currentBatch[index]);
			State["context-batch-info"] = mini;
			State["CURRENTPRODUCTID"] = _currentBatch.GetProductProductID(index);

			StopCaching();
			Navigate("custom");
		}

		protected virtual string VideoFormat(int index)
		{
			string format = "";
			try
			{
				if (index < _currentBatch.Count)
				{
					IProductItem theItem = _currentBatch.GetProductItem(index, 0);
					if (theItem != null && theItem.ItemIsValidForOutput && theItem.InputSource.Source is VideoSource)
					{
						IVideoSource videoSource = theItem.InputSource.Source as IVideoSource;
						if (videoSource != null)
						{
							format = videoSource.Format;
						}
					}
				}
			}
			catch (Exception ex)
			{
				f.LogErr("There was a problem setting the video format...return an empty string {0}", ex.ToString());
			}

			return format;
		}

		protected virtual string VideoCodec(int index)
		{
			string codec = "";
			try
			{
				if (index < _currentBatch.Count)
				{
					IProductItem theItem = _currentBatch.GetProductItem(index, 0);
					if (theItem != null && theItem.ItemIsValidForOutput && theItem.InputSource.Source is VideoSource)
					{
						IVideoSource videoSource = theItem.InputSource.Source as IVideoSource;
						if (videoSource != null)
						{
							codec = videoSource.Codec;
						}
					}
				}
			}
			catch (Exception ex)
			{
				f.LogErr("There was a problem setting the video codec...return an empty string {0}", ex.ToString());
			}

			return codec;
		}

		public virtual void ExtractVideoThumbnailClicked(int index)
		{
			// An unsupported video shows a modal message with its format and codec and stays on
			// this screen.
			if (!IsVideoFrameExtractionSupported(index))
			{
				string format = VideoFormat(index);
				string codec = VideoCodec(index);

				string message = MediaSupport.Instance.GetTextStringSubst("FormVideoExtraction.UnSupportedVideoFormat", new string[] { format, codec });

				f.LogWarn("Video format is unsupported: format - {0} , codec - {1}", format, codec);

				KioskMessageBox kioskMessageBox = new KioskMessageBox();
				kioskMessageBox.TextColor = Color.White;
				kioskMessageBox.LabelDatabaseKeys = "Common.OK";
				kioskMessageBox.ButtonDatabaseKeys = "Dialog.Button.OK"; 
				kioskMessageBox.MessageDatabaseKey = message;
				((DialogBaseForm)kioskMessageBox).BackgroundDatabaseKey = "Dialog.Background.Alert";
				kioskMessageBox.ShowDialog();
			}
			else
			{
				// Supported videos get the same mini-batch hand-off as editing, plus the index,
				// before navigating to "extractVideo".
				BatchInformation mini = CreateBatchInformation(_currentBatch[index]);
				mini.SelectedIndex = mini.GetProductInstanceIndex(_currentBatch[index]);
				State["context-batch-info"] = mini;
				State["context-image-index"] = index;

				StopCaching();
				Navigate("extractVideo");
			}
		}

		public virtual void RotateThumbnailClicked(int index)
		{
			try
			{
				// Rotates the product's first item by 90 degrees, flushes that index in every
				// cache so it is redrawn, then refreshes the batch; errors are only logged.
				MIKE.RotateItem(_currentBatch.GetProductItem(index, 0), 90, true);
				FlushCacheImage(index);
				_currentBatch.UpdateProducts();
			}
			catch(Exception x)
			{
				f.LogErr("Exception when applying rotation to current item, exception = {0}", x.ToString());
			}
		}

		public virtual void ChangeView1(int index)
		{
			// The stored index lets the new view open on this thumbnail; the same applies to the
			// 20 and 6 views.
			State["context-image-index"] = index;
			StopCaching();
			Navigate("1View");
		}

		public virtual void ChangeView20(int index)
		{
			State["context-image-index"] = index;
			StopCaching();
			Navigate("20View");
		}
		public virtual void ChangeView6(int index)
		{
			State["context-image-index"] = index;
			StopCaching();
			Navigate("6View");
		}

		public virtual void SelectAll()
		{
			_currentBatch.SelectAll();
		}

		public virtual void DeselectAll()
		{
			_currentBatch.DeselectAll();
		}

		public virtual void DoublePrints()
		{
			_currentBatch.DoublePrints();
		}

		public virtual string WhatToRender
		{
			set { _whatToRender = value; }
		}

		public virtual void DeleteThumbnailCache(int size)
		{
			// Removes the cache for this size from the table before stopping, flushing and
			// disposing it, so a later lookup for that size builds a new one; it does nothing when
			// no cache exists for the size.
			Hashtable caches = ThumbnailCacheTable;

			string key = size.ToString();
			if (caches.Contains(key))
			{
				ThumbnailCache tnc = (ThumbnailCache)caches[key];
				caches.Remove(key);

				tnc.StopCaching();
				tnc.FlushCache();
				tnc.Dispose();
				tnc = null;
			}
		}

		public virtual bool ShowPrintsRemaining
		{
			get
			{
				return State.Contains(ShowPrintsRemainingKey);
			}
		}

		public virtual int NumberOfPrintsRemaining
		{
			get
			{
				return 7;
			}
		}

		#endregion

		#region IController7 Members

		public virtual bool RetailerCDAppUsed
		{
			get 
			{
				return false;
			}
		}

		public virtual bool ShowMaxSelectable
		{
			get { return false; }
		}
		public virtual string MaxSelectableLabelKey
		{
			get { return "OrderInformation.MaxSelectable"; }
		}

		public virtual bool NeedsSelectAllProgress
		{
			get { return false; }
		}

		public virtual string TotalPicturesLabel
		{
			get { return "OrderInformation.TotalPictures"; }
		}

		#endregion
    
		#region IController9 Members
		public virtual bool DoublePrintsEnabledinSetup
		{
			get 
			{
				// "SelectDefaultEnlargement" equal to "true" (exact case) turns the option off;
				// otherwise the thermal or lab flag decides.
				if (State.Contains("SelectDefaultEnlargement") && State["SelectDefaultEnlargement"].ToString() == "true")
				{
					return false;
				}
                return (_isthermal) ? _layouthelper.ThermalDoublePrints :  _layouthelper.LabDoublePrints;
			}
		}
	    
		public virtual bool QuickEnlargeEnabledinSetup
		{
			get 
			{
				// Disable if the template has only one product
				if (State.Contains("SelectDefaultEnlargement") && State["SelectDefaultEnlargement"].ToString() == "true")
				{
					return false;
				}

                return (_isthermal) ? _layouthelper.ThermalQuickEnlargements : _layouthelper.LabQuickEnlargements;
			}
		}
	    
		public virtual bool ChangePrintSizeEnabledinSetup
		{
			get 
			{
				// Diisable if the template has only one product
				if (State.Contains("SelectDefaultEnlargement") && State["SelectDefaultEnlargement"].ToString() == "true")
				{
					return false;
				}
				
				// Needs "allowchangeprintsize" to be exactly "true" and more than one available
				// option; e.g. a single enabled size gives false.
				if (!State.Contains("allowchangeprintsize"))
				{
					return false;
				}

				if (State["allowchangeprintsize"].ToString() == "true")
				{
					PreviewCommonControllerHelper helper = new PreviewCommonControllerHelper(State);
					System.Collections.ArrayList enabledSizes = helper.AvailableOptions();
					if (enabledSizes.Count > 1)
					{
						return (_isthermal) ? _layouthelper.ThermalChangePrintSize : _layouthelper.LabChangePrintSize;
					}

					return false;
				}

				return false;
			}
		}

		public virtual void ChangePrintLayout()
		{
			StopCaching();
			Navigate("changelayout");
		}
		
		/// <summary>
		/// Tests the products in the current session, delivered by the AppMgr
		/// to determine if the doctype requirements have been met.
		/// </summary>
		/// <param name="failedDestination">The failed destination.</param>
		/// <returns></returns>
		public virtual bool MinimumProductQuantitiesOrdered(out string failedDestination)
		{
			// No MinimumQuantities key, or a key with no destination subkeys, means there are no
			// minimums, and the check passes.
			failedDestination = null;

			ArrayList docs = new ArrayList();
			if (Velneto.RetailPlatform.Config.Cfg.KeyExists(@"AppObjectsSettings\FormBatchSelectTN\MinimumQuantities"))
			{
				string[] destKeys = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(@"AppObjectsSettings\FormBatchSelectTN\MinimumQuantities");
				if (destKeys == null || destKeys.Length < 1)
				{
					return true;
				}
				docs.AddRange(destKeys);
			}
			else
			{
				return true;
			}

			// fetch all minimum quantities:
			// Hashtable<DestinationName, Hashtable<DocType, Qty>
			Hashtable minimums = new Hashtable();

			// Builds destination -> (doc type -> minimum) from the value names under each
			// destination's key; a duplicate destination name is kept once.
			foreach (string doc in docs)
			{
				Hashtable destMins = new Hashtable();
				string key = @"AppObjectsSettings\FormBatchSelectTN\MinimumQuantities\" + doc;
				string[] docTypes = Velneto.RetailPlatform.Config.Cfg.GetValueNames(key);
				foreach (string docType in docTypes)
				{
					destMins.Add(docType, Velneto.RetailPlatform.Config.Cfg.GetInt(key, docType));
				}
				if(!minimums.ContainsKey(doc))
				{
					minimums.Add(doc, destMins);
				}
			}

			// fetch all of the current products.
			// Hashtable<DestinationName, Hashtable<DocType, Qty>
			Hashtable destType_Qty = new Hashtable(); 
			// Sums the quantities of products with non-zero quantity whose ProductDestination has
			// minimums, grouped by destination and then by ProductID.
			for (int i = 0; i < _currentBatch.NumberOfProducts; i++)
			{
				IProductInstance ii = _currentBatch[i];
				if (ii.Quantity != 0 && minimums.ContainsKey(ii.ProductDestination))
				{
					string productDest = ii.ProductDestination;
					if (!destType_Qty.ContainsKey(productDest))
					{
						//only create one entry of destination_secitonid for the specific destination type
						destType_Qty.Add(productDest, new Hashtable());					
					}
					Hashtable destSecQty = (Hashtable)destType_Qty[productDest];
					string docType = ii.ProductID;
					if (destSecQty.ContainsKey(docType))
					{
						destSecQty[docType] = (int)destSecQty[docType] + ii.Quantity;
					}
					else
					{
						destSecQty.Add(docType, ii.Quantity);
					}
				}
			}

			// compare
			bool success = false;
			// Passes when no ordered product falls in a configured destination, or as soon as any
			// one product type meets its own minimum, or the "*" minimum when it has none. For
			// minimums {Photo: {"4x6": 10}}, three 4x6 prints give false with failedDestination
			// "Photo", and twelve give true.
			if (destType_Qty.Count == 0)
			{
				success = true;
			}
			else
			{
				success = false;
				
				foreach (DictionaryEntry entry in destType_Qty)
				{
					Hashtable products = (Hashtable)entry.Value;

					// Get da minimums
					Hashtable thisDestMinQtys = (Hashtable) minimums[entry.Key];

					foreach (DictionaryEntry prodType_Qty in products)
					{
						string docType = (string)prodType_Qty.Key;
						int prodTypeQty = (int) prodType_Qty.Value;
						if (thisDestMinQtys.ContainsKey(docType))
						{
							if ((int)thisDestMinQtys[docType] <= prodTypeQty)
							{
								success = true;
								failedDestination = null;
								break; // found one;
							}
							else
							{
								// Holds the last destination where a checked type fell short;
								// types with neither their own nor a "*" minimum are skipped and
								// never set it.
								failedDestination = (string)entry.Key;
							}
						}
						else if (thisDestMinQtys.ContainsKey("*"))
						{
							if ((int)thisDestMinQtys["*"] <= prodTypeQty)
							{
								success = true;
								failedDestination = null;
								break; // found one;
							}
							else
							{
								failedDestination = (string)entry.Key;
							}
						}
					}
					if (success)
					{
						break; // found one;
					}
				}
			}

			return success;
		}

        /// <summary>
        /// Gets a value indicating whether [print_ MI N_ LIMI TS_ fulfilled].
        /// </summary>
        /// <param name="notFulfilledMsg">The not fulfilled MSG.</param>
        /// <returns></returns>
        public virtual bool HiddenMinimumPrintQtyBySystemConfigFulfilled(out string notFulfilledMsg)
        {
            // Delegates to MinPrintLimitsByServiceLevel, which reads the same State.
            MinPrintLimitsByServiceLevel helper = new MinPrintLimitsByServiceLevel();
            return helper.Print_MIN_LIMITS_Fulfilled(this.State, out notFulfilledMsg);
        }
		#endregion

		/// <summary>
		/// used for AppMgr
		/// </summary>
		public virtual bool SupportsDirListing
		{
			get
			{
				// True unless session-state "current-capture-device" equals "PTPDEVICE"; errors
				// are logged and leave true.
				bool bSupports = true;
				try
				{
					ISession mySession = SessionManager.Instance.GetTaskSession(State.TaskId);
					System.Collections.Hashtable hashtable = (System.Collections.Hashtable) mySession.GetBusinessObject("session-state");    

					string sCaptureDevice = (string) hashtable["current-capture-device"];
					bSupports = sCaptureDevice != "PTPDEVICE"; // only the PTP device does not support Directory List
				}
				catch(System.Exception x)
				{
					f.LogErr("SupportsDirListing: {0}", x.ToString());
				}

				return bSupports;
			}
		}

		/// <summary>
		/// used for AppMgr
		/// </summary>
		/// <returns></returns>
		public virtual StringBuilder DirListing()
		{
			// device stays null unless the session names a capture device that the helper reports
			// available under the comma-separated "input-device-filter"; errors also leave it null
			// before the listing is requested.
			DeviceHelper helper = new DeviceHelper();
			IFileCaptureDevice device = null;

			// Figure out which device we're using, if any.
			ISession mySession = SessionManager.Instance.GetTaskSession(State.TaskId);
			System.Collections.Hashtable hashtable = (System.Collections.Hashtable) mySession.GetBusinessObject("session-state");    
			string theDevice = (string) hashtable["current-capture-device"];
			if (theDevice != null && theDevice.Length > 0)
			{
				try
				{
					string[] filters = new string[0];
					if (State.Contains("input-device-filter"))
					{
						string comboString = State["input-device-filter"] as string;
						if (comboString != null && comboString.Length > 0)
						{
							filters = comboString.Split(',');
						}
					}

					if (helper.DeviceAvailable(theDevice, filters).Length > 0)
					{
						device = (IFileCaptureDevice) DeviceManager.Instance.GetDevice(theDevice);
					}
				}
				catch (Exception)
				{
				}
			}

			return helper.DirListing(device);
		}

		protected virtual void RestoreSessionCheckpoint()
		{
			SessionManager.Instance.RestoreSession(State.TaskId, "appmgr");
		}

		protected virtual void MarkVideoSourceProductsUnSelectable()
		{
			// Unlike IsVideoSource, this does not exclude CD or DVD product references.
			for (int i = 0; i < _currentBatch.Count; i++)
			{
				IProductItem theItem = _currentBatch.GetProductItem(i, 0);
				if (theItem != null && theItem.ItemIsValidForOutput && theItem.InputSource.Source is VideoSource)
				{
					_currentBatch.MarkProductUnselectable(i);
				}
			}
		}

		protected virtual BatchInformation CreateBatchInformation()
		{
			return new BatchInformation(State);
		}

		protected virtual BatchInformation CreateBatchInformation(IProductInstance prod)
		{
			return new BatchInformation(State, prod);
		}

		protected virtual string EnlargementMediaType
		{
			get
			{
				string print_type = null;
				// A value already stored under "enlargement-media-type" wins, and a
				// "btc-destination" containing "Lab" (case-sensitive) forces "lab".
				if (State.Contains("enlargement-media-type"))
				{
                    print_type = State["enlargement-media-type"].ToString();
					
                    // Change the enlargement type to lab if needed
                    if (State.Contains("btc-destination"))
                    {
                        string dest = State["btc-destination"] as string;
                        if (dest.Contains("Lab"))
                        {
                            print_type = "lab";
                        }
                    }
				}
				else if (State.Contains("media-type"))
				{
					// Otherwise the type is derived from "media-type" and stored, so later reads
					// take the first branch; with neither key the result is null, which disables
					// enlargements.
					string main_printtype = State["media-type"].ToString();
					print_type = _batchHelper.GetEnlargementsMediaType(main_printtype);
					State["enlargement-media-type"] = print_type;
				}

				return print_type;
			}
		}

		protected void DeleteThumbnailCaches()
		{
			Hashtable caches = ThumbnailCacheTable;

			// Takes a fresh enumerator on each pass, because removing from a Hashtable invalidates
			// an enumerator already in use; each removed cache is flushed and disposed.
			while (caches.Keys.Count > 0)
			{
				System.Collections.IEnumerator enumer = caches.Keys.GetEnumerator();
				enumer.MoveNext();
				object key = enumer.Current;
				ThumbnailCache tnc = (ThumbnailCache)caches[key];
				caches.Remove(key);
				tnc.FlushCache();
				tnc.Dispose();
			}
		}

		protected virtual void StopCaching()
		{
			// Acts only on the cache for the current ThumbnailSize; removing the handler stops
			// late images from reaching this controller.
			if (ThumbnailCache != null)
			{
				ThumbnailCache.StopCaching();
				ThumbnailCache.OnImageReady -= ThumbnailCache_OnImageReady;
			}
		}

		protected void StartCaching(int pageNumber)
		{
			// While the cache is already running, only its current page moves.
			if (ThumbnailCache.IsCaching)
			{
				ThumbnailCache.CurrentPage = pageNumber;
				return;
			}

			// Removing before adding keeps the handler attached once, even after repeated starts.
			ThumbnailCache.OnImageReady -= ThumbnailCache_OnImageReady;
			ThumbnailCache.OnImageReady += ThumbnailCache_OnImageReady;
			ThumbnailCache.SetPageSize(_thumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, pageNumber);

            //active upsells
            ActiveUpsellHelper.Instance.startMonitoring(this.State);

			ThumbnailCache.StartCaching();
		}

		/// <summary>
		/// Gets or sets the ThumbnailCache object.
		/// </summary>
		protected virtual ThumbnailCache ThumbnailCache
		{
			get
			{
				Hashtable caches = ThumbnailCacheTable;

				string tn = ThumbnailSize.ToString();
				if (caches.Contains(tn))
				{
					return (ThumbnailCache) caches[tn];
				}

				// A new cache gets this controller as its renderable supplier along with the page
				// and look-ahead counts; sizes above 250 use Normal source resolution, e.g. 300
				// does and 250 does not.
				ThumbnailCache newCache = new ThumbnailCache(this, (uint) ThumbnailSize, _thumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, 0, 1);
				if (ThumbnailSize > 250)
				{
					newCache.SourceRes = Velneto.RetailPlatform.Imaging.Common.ImageSize.Normal; // for IMAGE_SCALE 100%
				}
				caches[tn] = newCache;
				return newCache;
			}
			set
			{
			}
		}

		protected Hashtable ThumbnailCacheTable
		{
			get
			{
				// Created on first use and stored in State, so every member here shares one table.
				if (State.Contains("thumbnail-cache-table"))
				{
					return State["thumbnail-cache-table"] as Hashtable;
				}
				else
				{
					Hashtable table = new Hashtable();
					State["thumbnail-cache-table"] = table;
					return table;
				}
			}
		}

		protected virtual int CacheFuturePagesCount
		{
			get
			{
				// Page sizes 1, 6 and 20 read their own configuration values, with defaults 3, 5
				// and 1; e.g. 6 thumbnails reads "CacheFuturePages6Thumbs", default 5. Any other
				// page size gives 1.
				switch(_thumbsPerPage)
				{
					case 1:
						return Velneto.RetailPlatform.Config.Cfg.GetInt(@"AppObjectsSettings\FormBatchSelectTN", "CacheFuturePages1Thumb", 3);
                    case 6:
						return Velneto.RetailPlatform.Config.Cfg.GetInt(@"AppObjectsSettings\FormBatchSelectTN", "CacheFuturePages6Thumbs", 5);
					case 20:
						return Velneto.RetailPlatform.Config.Cfg.GetInt(@"AppObjectsSettings\FormBatchSelectTN", "CacheFuturePages20Thumbs", 1);
					default:
						return 1;	// Sure, whichever
				}
			}
		}

		protected virtual int CachePastPagesCount
		{
			get
			{
				// Same lookup for past pages, with the same defaults.
				switch(_thumbsPerPage)
				{
					case 1:
						return Velneto.RetailPlatform.Config.Cfg.GetInt(@"AppObjectsSettings\FormBatchSelectTN", "CachePastPages1Thumb",3);

					case 6:
						return Velneto.RetailPlatform.Config.Cfg.GetInt(@"AppObjectsSettings\FormBatchSelectTN", "CachePastPages6Thumbs", 5);

					case 20:
						return Velneto.RetailPlatform.Config.Cfg.GetInt(@"AppObjectsSettings\FormBatchSelectTN", "CachePastPages20Thumbs", 1);
					default:
						return 1;	// Sure, whichever
				}
			}
		}

		protected virtual void InsertCacheImage(int index)
		{
			Hashtable caches = ThumbnailCacheTable;
			// Applies to every size in the table, not only the current one, so all caches see the
			// same index change.
			foreach (object k in caches.Keys)
			{
				ThumbnailCache tnc = (ThumbnailCache) caches[k];
				tnc.InsertImage(index);
			}
		}

		protected virtual void FlushCacheImage(int index)
		{
			Hashtable caches = ThumbnailCacheTable;
			foreach (object k in caches.Keys)
			{
				ThumbnailCache tnc = (ThumbnailCache) caches[k];
				tnc.FlushImage(index);
			}
		}

		protected virtual void RaiseThumbnailReady(int index, Image img)
		{
			if (ThumbnailReady != null)
			{
				this.ThumbnailReady(index, img);
			}
		}

		public virtual void FlushFailedThumbnails()
		{
			StopCaching();
			// Stops caching, then flushes cached thumbnails of unselectable products, which
			// include video products and those whose image came back null; a null batch skips the
			// loop.
			for (int i = 0; _currentBatch != null && i < _currentBatch.Count; i++)
			{
				if (!_currentBatch.IsProductSelectable(i))
				{
					FlushCacheImage(i);
				}
			}
		}

		protected virtual void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
		{
			if (img != null)
			{
				try
				{
					// An image whose Size throws is treated as broken and dropped without marking
					// the product.
					Size isize = img.Size;
				}
				catch
				{
					// Image is not valid/bad, ignore it.
					return;
				}
			}

			// A null image marks the product unselectable, yet it is still forwarded when it
			// belongs to the current page.
			if (img == null)
			{
				_currentBatch.MarkProductUnselectable(imageIndexOverall);
			}

			if (pageIndex != _currentPage)
			{
				// Cache has changed pages.  No need to propagate the event.
				return;
			}

			RaiseThumbnailReady(imageIndexOverall, img);
		}

		/// <summary>
		/// Required to implement ThumbnailCache.ISupplyRenderables.
		/// </summary>
		public virtual int Count
		{
			get 
			{
				// The cache uses this as its upper bound for indices.
				return _currentBatch.Count;
			}
		}

		public virtual IRenderable GetRenderableImage(int index)
		{
			// "product" takes the batch renderable and falls back to the first item's source;
			// "item" and "itemedits" render the item or its product image; "source" returns the
			// raw source. Invalid or missing items give null, and unknown values behave like
			// "product" without the fallback.
			switch (_whatToRender)
			{
				case "product":
				{
					IRenderable renderable = _currentBatch.GetRenderableImage(index);
					if (renderable == null)
					{
						IProductItem productitem = _currentBatch.GetProductItem(index, 0);
						if (productitem != null && productitem.ItemIsValidForOutput)
						{
							renderable = productitem.InputSource.Source as IRenderable;
						}
					}

					return renderable;
				}
				case "item":
				{
					IProductItem productitem = _currentBatch.GetProductItem(index, 0);
					if (productitem == null)
					{
						return null;
					}

					if (!productitem.ItemIsValidForOutput)
					{
						return null;
					}

					return productitem.RenderProductItem();
				}
				case "itemedits":
				{
					IProductItem productitem = _currentBatch.GetProductItem(index, 0);
					if (productitem == null)
					{
						return null;
					}

					if (!productitem.ItemIsValidForOutput)
					{
						return null;
					}

					return productitem.RenderProductImage();
				}
				case "source":
				{
					IProductItem productitem = _currentBatch.GetProductItem(index, 0);
					if (productitem == null)
					{
						return null;
					}

					if (!productitem.ItemIsValidForOutput)
					{
						return null;
					}

					return productitem.InputSource.Source as IRenderable;
				}
				default:
				{
					return _currentBatch.GetRenderableImage(index);
				}
			}

		}

		// check licensed content for default products
		public virtual void CheckForRecordingLicensedContent()
		{
			if (State.Contains("LicensedContent"))
			{
				// Each product with a quantity above zero gets one CreativeContent entry with its
				// thumbnail filename, which may be blank when filenames are hidden, and the vendor
				// from State "LicensedContent".
				for (int i=0;i<this._currentBatch.NumberOfProducts;i++)
				{
					if (this.GetThumbnailQuantity(i) > 0)
					{
						IProductInstance instance = _currentBatch[i];
						string filename = this.GetThumbnailFilename(i);
						CreativeContent cc = new CreativeContent();
						cc.CreativeIdentifier = filename;
						cc.Vendor = State["LicensedContent"] as string;
						cc.CreativeContentType = "LicensedContent";
						cc.Quantity = 1;
						instance.AddCreativeContent(cc);
					}
				}
			}
		}

	}
}
