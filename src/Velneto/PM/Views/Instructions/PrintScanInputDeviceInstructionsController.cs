using System;
using System.Drawing;
using System.Globalization;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Config;

using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.Views.Instructions
{

    public class PrintScanInputDeviceInstructionsController : PrintScanInputDeviceController,
															   FormPrintScanInputDeviceInstructions.IController
    {
        private const string BATCH_MODE_TEXT = "batch";

		private IInputSource[] _sources = null;
		protected LoggingHelper _EventLogger = null;
		private string _inputSourceCollectionName = "PrintScannerInputs";

		// if navigate has been called then mark this form inactive. If we done this way we can determine that
		// the use has moved on and we shouldn't be doing any imaging operations etc. This is a workaround until we can
		// properly destroy and recreate all our objects between screens.
		bool _isNavigated = false;

		private string _dialogMessageKey;

        public PrintScanInputDeviceInstructionsController(Navigator navigator) : base(navigator)
        {
			_EventLogger = new LoggingHelper("PrintScanInputDeviceInstructionsController");
        }

        public event image_ReceivedHandler ImageReceived;
		public event image_IncomingHandler ImageIncoming;
		public event image_ErrorHandler ImageError;
		public event ThumbNailReadyHandler ThumbnailReady;

		public virtual bool ValidateInputDevice()
        {
			return (TheScanner is ICaptureDevice);
		}

        public virtual string InstuctionsText
        {
		    get 
			{ 			
		        IDeviceMultimedia scanner = (IDeviceMultimedia)TheScanner;
		        return scanner.TextInstructionKey;
			}
        }

        public virtual string InstuctionsAudio
        {
            get 
			{ 			
				IDeviceMultimedia scanner = (IDeviceMultimedia)TheScanner; 
				return scanner.AudioInstructionKey;
			}
        }

        public virtual string InstuctionsVideo
        {
		    get 
			{ 			
		        IDeviceMultimedia scanner = (IDeviceMultimedia)TheScanner; 
		        return scanner.VideoInstructionKey;
			}
        }

		public void Button1Clicked()
		{
			DoBandWScan(true);
			FormActive = false;
			Navigate("scan");
		}

		/// <summary>
		/// Given an index into the image collection returns an image object for that image. This 
		/// method only returns null if the form has been navigated away from.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		/// <remarks>This method will raise an exception if the index is out of bounds for the
		/// collection. </remarks>
		public virtual System.Drawing.Image GetExistingImage(int index)
		{
		   
		   if( _isNavigated )
		   {
		       _EventLogger.LogInfo("GetExistingImage - navigation has left this form. Not returning an image for index {0}.", index);
		       return null;
		   }
		   System.Drawing.Image img = null;
		   bool rendered;
		   
           try
           {
             IInputSource source = _sources[index];

	           IRenderable r = null;
	           ImageSource imgSource = source.Source as ImageSource;
	           if (imgSource == null)
	               r = source.Source as IRenderable;
	           else
	           {
	               ImageEdits imgEdits = null;
                   // Get the current product item.
                   IProductItem itemToUse = ProductItemToUseForSource(source);
                   if (itemToUse != null && itemToUse.ItemDataSupplier != null && itemToUse.ItemDataSupplier.Supplier != null)
                       imgEdits = itemToUse.ItemDataSupplier.Supplier as Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits;
	               if (imgEdits == null)
	                   imgEdits = new Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits (imgSource);
	               r = imgEdits;                
	           }
	               
	           if (r == null)
	           {
	               _EventLogger.LogWarn("GetExistingImage - could not get an IRenderable for the input source at index {0}.", index);
		           return null;
	           }
	               	           
	           RenderRequest rendRequest = new RenderRequest("FormEditColorController", r, null, 144u, ImageSize.Small);
	           rendered = (RenderThread.Queue.AddAndWait(rendRequest, out img) == false);
	       }
	       catch (Exception ex)
	       {
	           _EventLogger.LogErr("GetExistingImage - exception getting IRenderable for the input source at index {0}.{1}{2}", index, Environment.NewLine, ex);
	           return null;
	       }
	               
           if (rendered)
           {
               if (img != null)
               {
                   img.Dispose();
                   img = null;
               }
               _EventLogger.LogWarn("GetExistingImage - error during synchronous render of the Image for the input source at index {0}.", index);
	           return null;
           }
	           
		   return img;
		}

		/// <summary>
		/// Logic placed here so we don't have to duplicate for handheld and desktop
		/// </summary>
		public void DoBandWScan(bool scanBandW)
		{
			// Get rid of remnants of prior scans
			if (State.Contains("ScanBlackAndWhite"))
			{
				State.Remove("ScanBlackAndWhite");
			}
			if (State.Contains("ScanWidth"))
			{
				State.Remove("ScanWidth");
			}
			if (State.Contains("ScanHeight"))
			{
				State.Remove("ScanHeight");
			}

			// only set it if it is black and white
			if (scanBandW)
			{
				State.Add("ScanBlackAndWhite", true);
			}
			SetScanProperties();
		}

		/// <summary>
		/// The scan size of the scan to come (State ScanWidth/ScanHeight).
		/// </summary>
		protected virtual void SetScanProperties()
		{
			// ScanSize is a property that provides some of the parameters to the TWAIN GUI and
			// the default defined here allows for several possible size paper items on scanners
			string sizeStr = (string)State["ScanSize"];

			if (!String.IsNullOrEmpty(sizeStr))
			{
				// ScanSize is in the format of width X height Also note that this is a property from the framework not the base systems!
				int j = sizeStr.IndexOf("X");
				if (j == -1)
				{
					_EventLogger.LogErr("DoBandWScan - invalid fixed size scan '{0}'.", sizeStr);
					return;
				}

                float width = float.Parse(sizeStr.Substring(0, j), CultureInfo.InvariantCulture);
                float height = float.Parse(sizeStr.Substring(j + 1), CultureInfo.InvariantCulture);

				State.Add("ScanWidth", width);
				State.Add("ScanHeight", height);
			}
		}

		/// <summary>
		/// The collection of the input sources the scans go into.
		/// </summary>
		protected virtual string InputSourceCollectionName
		{
			get { return _inputSourceCollectionName; }
			set { _inputSourceCollectionName = value; }
		}

		/// <summary>
		/// The message shown when there is no scan to go on with.
		/// </summary>
		protected virtual string NoImagesFoundMessage
		{
			get { return "FormPrintScanInputDevicePrescanProgress.Failure.NoImagesFound"; }
		}

		public virtual int NumberOfImages
		{
			get { return this._sources.Length; }
		}

		private int _maxThumbnailsPerPage = 10;
		public int MaxThumbnailsPerPage
		{
			get { return this._maxThumbnailsPerPage; }
			set{this._maxThumbnailsPerPage = value;}
		}

		public string DialogMessageKey
		{
			get { return _dialogMessageKey; }
		}

		public virtual void ActionButtonClicked()
		{
			DoBandWScan(false);
			FormActive = false;
			Navigate("scan");
		}

		public void PreviousButtonClicked()
		{
		}

		public void StartOverButtonClicked()
		{
		}

		public void Button2Clicked()
		{
			if (NumberOfImages > 0)
			{
				SessionManager.Instance.CheckpointSession(State.TaskId, "appmgr");
				FormActive = false;
				Navigate("imageSelected");
			}
			else
			{
				KioskMessageBox dialog = new KioskMessageBox();
				dialog.TextColor = Color.White;
				dialog.LabelDatabaseKeys = "Common.OK";
				dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
				dialog.MessageDatabaseKey = NoImagesFoundMessage;
				dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
				dialog.ShowDialog();
				dialog.Dispose();
				dialog = null;
			}
		}

		public void ImageSelected(int index)
		{
			State["CURRENTIMAGEINDEX"] = index;
			
			// If we are doing batch mode we do a little extra work
			if (UseBatchMode())
			{
				IProductItem ip = this.ProductItemToUseForSource(_sources[index]);
				if (ip != null)
				{
					State["context-item-id-selected"] = ip.Identifier;
				}
				else
				{
					State["context-item-id-selected"] = null;
				}
				State["context-image-selected"] = _sources[index];

				FormActive = false;
				Navigate("previewimage");
			}
			else
			{
				State["context-image-selected"] = _sources[index];
				State["context-item-id-selected"] = CreateProductItem(_sources[index]).Identifier;

				FormActive = false;
				Navigate("imageSelected");
			}
		}

		public bool UseBatchMode()
		{
			string mode = (string)State["application-mode"];
			if (!PrintScanInputDeviceInstructionsController.BATCH_MODE_TEXT.Equals(mode))
					return false;

			return true;
		}

		/// <summary>
		/// Synchronous Operation. This method returns once the images for the page have
		/// been rendered an image objects placed into the collection.
		/// </summary>
		/// <param name="page">0 based index</param>
		/// <remarks>This implementation visits each image index on the page and synchronously
		/// gets an image object for the index. The handling forms are placing these items into an
		/// arraylist so we don't start over from scratch each time. If this ends up working out then
		/// we need to add logic to reset when the forms can be unloaded then reloaded.</remarks>
		public virtual void GenerateThumbnail(int page)
		{
		    int end = (page + 1 ) * this._maxThumbnailsPerPage;
		    if (_sources.Length < end)
		        end = _sources.Length;

		    for (int i = this._maxThumbnailsPerPage * page; i < end; i++)
		    {
				Image img = null;
				try
				{
                    img = GetExistingImage(i);
				}
				catch (Exception e)
				{
					_EventLogger.LogErr("GenerateThumbnail - exception getting a rendered image for page {0}.{1}{2}", page, Environment.NewLine, e);
				}

                RaiseImageReceived(i, null);
                RaiseThumbnailReady(i, img, false);
		    }
		}

		/// <summary>
		/// Here we setup the event handlers we will use to proceed otherwise we assume
		/// its all ready for us and go on to read
		/// </summary>
		public void EnteringForm()
		{
			// assume navigation hasn't occurred.
			_isNavigated = false;
			FormActive = true;

			ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
        
			MIKE mike = session.GetBusinessObject("mike") as MIKE;
			Hashtable sessionState = (Hashtable) session.GetBusinessObject("session-state");

			sessionState["current-input-source-collection"] = InputSourceCollectionName;
        
			int numberOfSources = 0;
			try
			{
    			numberOfSources = mike.NumberOfSources(InputSourceCollectionName);
			}
			catch (Exception)
			{
    			ICaptureDevice captureDevice = TheScanner as ICaptureDevice;
    			mike.CreateInputSourceCollection(InputSourceCollectionName, true, false, captureDevice);
			}

			const int SCAN_COUNT = 1;
			_sources = mike.GetSources(InputSourceCollectionName);

			State["CURRENTIMAGEINDEX"] = numberOfSources-SCAN_COUNT;
		}

		void RaiseImageReceived(int imageIndex, System.Drawing.Image img) 
		{
			if (ImageReceived != null) 
			{
				foreach (Delegate d in ImageReceived.GetInvocationList()) 
				{
					image_ReceivedHandler del = (image_ReceivedHandler)d;
					try 
					{
						del(imageIndex, img);
					}
					catch (Exception e) 
					{
						_EventLogger.LogErr("RaiseImageReceived - subscriber threw an exception. {0}{1}", Environment.NewLine, e);
					}
				}
			}
		}

		void RaiseThumbnailReady(int imageIndex, System.Drawing.Image img, bool navigate) 
		{
			if (ThumbnailReady != null) 
			{
				foreach (Delegate d in ThumbnailReady.GetInvocationList()) 
				{
					ThumbNailReadyHandler del = (ThumbNailReadyHandler) d;
					try 
					{
						del(imageIndex, img, navigate);
					}
					catch (Exception e) 
					{
						_EventLogger.LogErr("RaiseThumbnailReady - subscriber threw an exception. {0}{1}", Environment.NewLine, e);
					}
				}
			}
		}

		private IProductItem CreateProductItem(IInputSource inputSource)
		{
			IProductItem productItem = null;
			try
			{
				ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
				MIKE mike = session.GetBusinessObject("mike") as MIKE;
    
				string workflowName = "";

				string[] destinations;
				string productId = (string)State["CURRENTPRODUCTID"];
				if (productId == null || productId.Length == 0)
				{
					productId = (string)State["default-product"];
				}
				string mediaType = (string)State["media-type"];
				string aName = (string)State["application-name"];
				string destination = (string)State["Destination"];
				if(destination==null)
					destination="";
				bool IsBehindTheCounter = false;
				if(destination.Equals("BehindTheCounterThermal"))
					IsBehindTheCounter = true;
				ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productId,mediaType, IsBehindTheCounter,out destinations);
				if (destinations != null && destinations.Length > 0)
				{
					workflowName = destinations[0];
				}
				productItem = mike.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null, inputSource, productId, workflowName, aName, null);
			}
			catch (Exception e)
			{
				throw new Exception("PrintScanInputDeviceInstructionsController - Exception creating a product item to use", e);
			}
			return productItem;
		}

		private IProductItem ProductItemToUseForSource(IInputSource inputSource)
		{
		    IProductItem[] iteratorItems = inputSource.GetProductItems();
		    if (iteratorItems.Length <= 0)
		        return null;

		    IProductItem itemToUse = null;
		    
	        // Get the appname we want to use for the product item
		    string appName = null;
		    if (State.Contains("base-application-name"))
		        appName = State["base-application-name"] as string;
		    else
		        appName = (string)State["application-name"];
		    // What is in the iterator items should already be prefixed with the current appname in use.
		    for (int ndxItem = 0; ndxItem < iteratorItems.Length; ndxItem++)
		    {
		        String itemWorkflow = iteratorItems[ndxItem].WorkflowName;
		        string prefix = itemWorkflow;
		        if (prefix.StartsWith(appName))
		        {
		            // use this one.
		            itemToUse = iteratorItems[ndxItem];
		            break;
		        }
		    }
		    
		    return itemToUse;
		}
		    
		protected override void Navigate()
		{
		    _isNavigated = true;
		    base.Navigate();
		}
		
		protected override void Navigate(string navigateValue)
		{
		    _isNavigated = true;
		    base.Navigate(navigateValue);
		}
    }
}
