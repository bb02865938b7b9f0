using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Controller for the DVD cover page composition form.
    /// </summary>
    	[System.CLSCompliant(false)]
	public class FormCoverPageCompositionController : KioskFormController, FormCoverPageComposition.IController3, FormCoverPageComposition.IController2
	{
		//============================================================
		// Constants
		//============================================================

		private const string ITEM_INDEXES_FILLED_IN_KEY_NAME = "ItemIndexesFilledIn";
		private const char ITEM_INDEXES_DELIMITER = ',';
		protected const string IncludeMovieKey = "IncludeMovie";
		protected const string OverrideInstructionsKey = "override-cover-page-instructions-id";
		protected const string ImageEditFilterKey = "image-edit-filter";
		protected const string SavedImageEditFilterKey = "saved-image-edit-filter";
		protected const string EditsToExcludeForCoverPage = "UM_EDIT_ADD_BORDER_ENABLED";
		protected const string WorkflowKey = "application-name";
		protected const string FakeSourceCollectionName = "coverpage-fake-source-collection";
		protected const string HardDiskDevice = "FILEFOLDERREADERDEVICE";
		protected const string PlaceholderImageFilename = "R:\\zzz.jpg";

		//============================================================
		// Data Members
		//============================================================

		/// <summary>
		/// The MIKE business object of the task session.
		/// </summary>
		protected Velneto.PM.MIKEObjects.MIKE _mike;

		/// <summary>
		/// A reference to our internal UIProcess state, we will cache
		/// it locally to keep from having to ask the base for it on
		/// every access. Since we are sharing a reference, and we do
		/// not ever assign a new one, this is okay to do.
		/// </summary>
		protected State _state;

		protected Velneto.PM.Common.Session.ISession _session;
		private string _dvdTitle;
		private DVDMovieHelper _dvdMovieHelper;
		private string mCurrentProductID = "DVDCoverSheet";
		private string borderIdentifier;
		private bool _createdItem;
		private bool _firstTime = true;
		private bool _consumerImageAvailable = true;
		// The current product
		private IProductItem _productItem;
		private IProductInstance _product;
		IEditImage mImage = null;
		IInputSource currentImage = null;
		IDVDHelper helperClass;
		System.Threading.AutoResetEvent _checkForSourcesDone = new System.Threading.AutoResetEvent(false);
		private LoggingHelper _logger;
		private string _mediaType;
		private string _appName;
		private string _dest;
		private bool _changingImage;
		/// <summary>
		/// IDVDProductInstance for the purpose of creating a DVD
		/// </summary>
		protected IDVDProductInstance _DVDProductInstance;


		//============================================================
		// Constructor and Static Constructor
		//============================================================
		public FormCoverPageCompositionController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
			: base (navigator)
		{
			_state =  base.State;
			_session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(_state.TaskId);
			_mike = _session.GetBusinessObject("mike") as MIKE;
			IProductInstance[] productList = _mike.GetProducts(base.State["default-product"].ToString(), base.State[WorkflowKey].ToString());
			if (productList.Length > 0)
			{
				_DVDProductInstance = productList[0] as IDVDProductInstance;
				//only set the image once and not again if the operator goes back
				if (_firstTime)
				{
					SetImage(productList[0]);
				}
			}
			_dvdMovieHelper = (DVDMovieHelper) _session.GetBusinessObject("dvd-movie-orders");
			this._logger = new LoggingHelper("FormCoverPageCompositionController");
			
			_mediaType = base.State["media-type"].ToString();
			// In some workflows, media type at this point will be set to DVD, but a later
			// step requires it to be thermal/lab.
			if (_mediaType.Equals("DVD"))
				_mediaType = "thermal,lab";
			
			// set up border config id and use the config string to get the spec file name
			borderIdentifier = "DVDCover";
			base.State["Creative-ProductID"] = borderIdentifier;
			
			helperClass = base.State["dvd-helper"] as IDVDHelper;

		}//FormCoverPageCompositionController

		public void EnteringForm()
		{
			//restore the image edit filter if it's been saved off
			if (base.State.Contains(SavedImageEditFilterKey))
			{
				base.State[ImageEditFilterKey] = base.State[SavedImageEditFilterKey];
				base.State.Remove(SavedImageEditFilterKey);
			}
			borderIdentifier = "DVDCover";
			base.State["Creative-ProductID"] = borderIdentifier;
			_appName = (string) base.State[WorkflowKey];
			// If the context-image-selected is null, then we are coming in fresh (not coming from redo from start).
			if (base.State["context-image-selected"] == null)
			{
				// if we have an image in our class, use it here
				if (currentImage != null)
				{
					try
					{
						base.State["context-image-selected"] = currentImage;
					}
					catch(Exception)
					{
						// If we can't access the image of this productInstance and it is not where we 
						// expect it to be then use the default image
						this.SetImage(_DVDProductInstance);
					}
				}
				else
					// use the default image
					this.SetImage(_DVDProductInstance);
			}

			//We should have the product item, or we must create a new one
			// from the state.  We need to also remove it if it is from
			// an old state.
			try
			{
				if (base.State["item-to-edit"] != null)
				{
					_logger.LogInfo("EnteringForm: There is an image-to-edit value in the State");
					_productItem = (IProductItem) base.State["item-to-edit"];
					IInputSource c = base.State["context-image-selected"] as IInputSource;
					IProductInstance[] prodList = _mike.GetProducts(borderIdentifier, _appName);
					if (prodList.Length > 0)
					{
						_product = prodList[0];
					}
					if (_product == null)
					{
						_logger.LogInfo("EnteringForm: _product is null.  ProductList from mike has length=" + prodList.Length);
						_logger.LogInfo("EnteringForm: GetProducts("+borderIdentifier+","+_appName +")");
						this.CreateProductItem();
					}
				}
				
				// if productItem is null, is must be destroyed already, so recreate it
				if (_productItem == null)
				{
					_logger.LogInfo("EnteringForm: Creating a product item");
					this.CreateProductItem();
				}

			}
			catch {}//catch here to avoid unwanted App crashes

			try
			{
				if (mImage != null )
				{
					_logger.LogInfo("EnteringForm: We have image.  Begin the product edits");
					//Now do constantly done editing functions.
					IEditFormHelper[] helperArray = mImage.BeginEdits(EditNames.CreativeComposeName + "," + EditNames.TextName, true, null);
					TextHelper text = (TextHelper)helperArray[1];
					string spec = Velneto.RetailPlatform.Config.PathAccessor.Qualify(ProductSupportMgr.Mgr.GetBorderInfo(borderIdentifier).SpecFileName);
					
					((IInitFromCTSTextHole)text).SetCtsTextHoleReference(spec, 0);
					switch (Velneto.RetailPlatform.Media.Languages.Current)
	  				{
						case "Korean":
							text.SetParameter(ParameterNames.CurrentFont, "gulim");
							break;
						case "Chinese - Simplified":
							text.SetParameter(ParameterNames.CurrentFont, "simsun");
							break;
						case "Chinese - Traditional":
							text.SetParameter(ParameterNames.CurrentFont, "mingliu");
							break;
	 				}

					if (DVDTitle != null && !DVDTitle.Equals(" \n \n \n"))
					{
						 text.WriteNamedStringParameter(TextHelper.parmCaption, DVDTitle);
					}//if
					mImage.EndEdit(true);
					//State uses the _product, not the image
					if (_productItem != null)
					{
						base.State["item-to-edit"] = _productItem;
					}
					else
					{
						throw new Exception("FormCoverPageCompositionController - no product item to work with");
					}
				}//if
			}
			catch (Exception ex)
			{
				_logger.LogErr("FormCoverPageCompositionController:: problem setting cache point or beginEdit on dupImage " + ex.ToString());
			}

			// WinXP-TA-16359:  check for the existence of a consumer image 
			// since it is possible to get here without having one.
			_consumerImageAvailable = true;
			
			ISession session = SessionManager.Instance.GetTaskSession(base.State.TaskId);
			System.Collections.Hashtable hash = (System.Collections.Hashtable) session.GetBusinessObject("session-state");
			
			InputSourceFilter savedFilter = _mike.InputTypesFilter;
			_mike.InputTypesFilter = InputSourceFilter.Image;
			int sourceCount = _mike.NumberOfSources((string)hash["current-input-source-collection"]);
			_consumerImageAvailable = (sourceCount > 0);
			_mike.InputTypesFilter = savedFilter;

		}//EnteringForm

		public void LeavingForm()
		{
			if (_changingImage)
			{
				//The consumer needs to do a fresh product insertion
				this.DeleteProduct();

				//Note that we get this from the state
				currentImage = base.State["context-image-selected"] as IInputSource;
				base.State["item-to-edit"] = null;

			}//_changingImage
		}//LeavingForm

		
		/// <summary>
		/// Implement FormCoverPageComposition IController
		/// </summary>
		/// <returns>IRenderable with an edited preview image</returns>
		public Velneto.RetailPlatform.Input.IRenderable AccessCurrentImage()
		{
			if (mImage == null)
			{
				_logger.LogInfo("AccessCurrentImage: Image is null");
			}
			return (Velneto.RetailPlatform.Input.IRenderable)mImage;
		}//AccessCurrentImage

		/// <summary>
		/// Implement of FormCoverPageComposition.IController
		/// </summary>
		public string AudioKey
		{
			// return null to use default
			get {return null;}
		}//AudioKey

		/// <summary>
		/// Implement FormCoverPageComposition.IController
		/// </summary>
		public string Instructions
		{
			get
			{
				string result = null;
				if (base.State.Contains(OverrideInstructionsKey))
				{
					result = (string) base.State[OverrideInstructionsKey];
				}
				return result;
			}
		}//Instructions

		public void EditButtonClicked ()
		{
			base.State["image-to-edit"] = _productItem.ItemDataSupplier as IEditImage;
			base.State["item-to-edit"] = _productItem;

			string filter = "";
			if (base.State.Contains(ImageEditFilterKey))
			{
				//save the original filter to be able to restore it after edit
				base.State[SavedImageEditFilterKey] = base.State[ImageEditFilterKey];
				filter = (string) base.State[ImageEditFilterKey] + ",";
			}
			filter += EditsToExcludeForCoverPage;
			base.State[ImageEditFilterKey] = filter;
			Navigate("edit");
		} // EditButtonClicked

        public void EditTextButtonClicked()
        {
			base.State["image-to-edit"] = _productItem.ItemDataSupplier as IEditImage;
			base.State["item-to-edit"] = _productItem;
			base.State["dvdTitleText"] = DVDTitle;
 			Navigate("editText");
        } // EditTextButtonClicked

		public void ChangeImageButtonClicked ()
		{
			_changingImage = true;
			Navigate ("changePicture");
			_changingImage = false;
		} // ChangeImageButtonClicked

		public void ChangeBorderButtonClicked()
		{
			Navigate ("changeBackground");
		} // ChangeBorderButtonClicked

		public virtual ViewChange ShouldShowForm()
		{
			string[] destinations;
			DestinationMgr.Mgr.GetEnabledLabDestinations(out destinations);
			if (!DestinationMgr.Mgr.ThermalA6DestinationAvailable() &&
				!DestinationMgr.Mgr.ThermalA6DestinationAvailable(true))
			{
				// If A6 ThermalAvailable is not enabled then check Lab
				if (destinations == null || destinations.Length <= 0)
				{
					_logger.LogInfo("No A6 Thermal Available");
					Redirect(ActionButtonClicked());
					return ViewChange.None;
				}
			}
			if (!needTP())
			{
				Redirect(ActionButtonClicked());
				return ViewChange.None;
			}

			if (_firstTime)
			{
				_firstTime = false;
				return ViewChange.Show;
			}
			else
			{
				// freedom-0666: Operator must have gone back, so we must restart
				if (this.needTPImage())
				{
					_logger.LogWarn("Not firstTime in FormCoverPage but still need TPImage must be from a previous");
					_firstTime = true;
					HandlePrevious();
					return ViewChange.None;
				}
				return ViewChange.Show;
			}
		} // ShouldShowForm

		public string ActionButtonClicked()
		{
			//See if we need to modify the quantity of our product
			IProductInstance productInstance = _DVDProductInstance as IProductInstance;
			if (_product != null)
			{
				//Multiply the number of DVDs that are being created
				//times the number of prints that the customer chose.
				_product.Quantity = productInstance.Quantity * _DVDProductInstance.NumberOfDVDsToBeCreated;
			}
			bool appStartsCreateMovie = (bool)base.State["appStartsCreateMovie"];
			if(appStartsCreateMovie)
			{
				ICustomMovieSupport customMovieSupport = _DVDProductInstance as ICustomMovieSupport;
				SetupPictureDVD pictureDVD = new SetupPictureDVD();
				string name = pictureDVD.DVD_MovieName;
				IOrderAccessor pathOrder = _session.GetBusinessObject("order-accessor") as IOrderAccessor;
				string full_movieName = pathOrder.OrderAssetsFolderPath + @"\" + name;
				
				// We need to look up the path and add the movie name..
				if(customMovieSupport != null)
				{
					customMovieSupport.TheMovie = full_movieName;
			
					_dvdMovieHelper.CreateMovie(false, false, full_movieName);
				}
			}//appStartsCreateMovie
			return "continue";
		}//ActionButtonClicked

		public override void HandleAction()
		{
			string b = ActionButtonClicked();
			Navigate(b);
		}//HandleAction

		public override void HandlePrevious()
		{
			// Clean up and then go back
			DeleteProduct();
			base.State["item-to-edit"] = null;
			_firstTime = true;
			base.HandlePrevious();
		}//HandlePrevious

		public bool ConsumerImageAvailable
		{
			get
			{
				return _consumerImageAvailable;
			}
		}//ConsumerImageAvailable

		private void SetImage(IProductInstance productInstance)
		{
			IProductItem[] items = null;
			if (base.State.Contains(IncludeMovieKey) && Boolean.Parse((string) base.State[IncludeMovieKey]) == true)
			{
				this._DVDProductInstance = productInstance as IDVDProductInstance;
				ICustomMovieSupport support = _DVDProductInstance as ICustomMovieSupport;

				if (support != null)
				{
					items = support.MovieInputs();
				}
				else
				{
					_logger.LogErr("SetImage: IncludeMovie true, but DVDProductInstance does not implement ICustomMovieSupport!");
				}
			}
			else
			{
				items = productInstance.GetProductItems();
			}
			//Now iterate over the array of items for the product
			//to find the item that we should use for the preview
			//image.
			if (items != null)
			{
				int fileImageSourceIndex = -1;
				for (int itemLooper = 0; itemLooper < items.Length; itemLooper++)
				{
					if ( items[itemLooper].InputSource.Source is IFileImageSource )
					{
						fileImageSourceIndex = itemLooper;
						break;
					}//if
				}//for
				 //If -1 eq fileImageSourceIndex then 
				 //use the first image found in the cover page
				 //default folder as the image.
				if (-1 == fileImageSourceIndex)
				{
					string appName = "unknown";
					if (base.State.Contains(WorkflowKey))
					{
						appName = base.State[WorkflowKey] as string;
					}
					// look to see if we have already created this temporary collection
					bool foundCollection = false;
					try
					{
						_mike.GetInputSourceCollection(FakeSourceCollectionName);
						foundCollection = true;
					}
					catch (Exception)
					{
					}
					if (!foundCollection)
					{
						IDevice dev = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(HardDiskDevice);
						_mike.CreateInputSourceCollection(FakeSourceCollectionName, false, false, dev);
						IFileCaptureDevice fcdev = dev as IFileCaptureDevice;
						string savedDrives = fcdev.InputDrives;
						string savedFolders = fcdev.FileFolders;
						string savedFilters = fcdev.FileFilters;
						string folderProfile = Velneto.RetailPlatform.Config.PathAccessor.Qualify("{cover-page-default-folder}");
						string[] initDirs = folderProfile.Split(':');
						fcdev.InputDrives = initDirs[0];
						fcdev.FileFolders = initDirs[1];
						fcdev.FileFilters = "*.jpg";
						// WinXP-TA-16363:  Made this call async
						fcdev.CheckForSourcesEvent += new Velneto.RetailPlatform.Device.CheckForSourcesEventHandler(fcdev_CheckForSourcesEvent);
						fcdev.CheckForSources();
						// wait until we are done...
						_checkForSourcesDone.WaitOne();
						fcdev.CheckForSourcesEvent -= new Velneto.RetailPlatform.Device.CheckForSourcesEventHandler(fcdev_CheckForSourcesEvent);

						fcdev.InputDrives = savedDrives;
						fcdev.FileFolders = savedFolders;
						fcdev.FileFilters = savedFilters;
						if (fcdev.NumberOfSources > 0)
						{
							_mike.AddSources(new Velneto.RetailPlatform.Input.ISource[] {fcdev.GetSource(0)},
											 FakeSourceCollectionName, appName);
						}
					}
					if (_mike.NumberOfSources(FakeSourceCollectionName) > 0)
					{
						base.State["context-image-selected"] 
							= _mike.GetSources(FakeSourceCollectionName)[0];
					}
				}//If -1 eq
				else
				{
					base.State["context-image-selected"] 
						= items[fileImageSourceIndex].InputSource;
				}//else
			}//if items
		}//SetImage

		private void fcdev_CheckForSourcesEvent(object sender, EventArgs e)
		{
			if (e is Velneto.RetailPlatform.Device.CheckForSourcesEventArgs)
			{
				Velneto.RetailPlatform.Device.CheckForSourcesEventArgs evt = e as Velneto.RetailPlatform.Device.CheckForSourcesEventArgs;
				if (evt._checkForSourcesEventType == Velneto.RetailPlatform.Device.CheckForSourcesEventArgs.CheckForSourcesEventType.CHECK_FOR_SOURCES_COMPLETE)
				{
					_checkForSourcesDone.Set();
				}
				else if (evt._checkForSourcesEventType == Velneto.RetailPlatform.Device.CheckForSourcesEventArgs.CheckForSourcesEventType.CHECK_FOR_SOURCES_ERROR)
				{
					this._logger.LogErr("fcdev_CheckForSourcesEvent: CheckForSourcesError: {0}", evt._error);
					_checkForSourcesDone.Set();
				}
			}
		}

		private void DeleteProduct()
		{
			//Delete our product if we have one.
			if (_createdItem)
			{
				try
				{
					_product.RemoveProductItem(_productItem);
					_mike.RemoveProduct(_product);
					_mike.DeleteProduct(_product);
					_mike.DeleteItem(_productItem);
				}
				catch (Exception ex)
				{
					_logger.LogErr("FormCoverPageCompositionController:: problem removing product" + ex.ToString());
				}
				finally
				{
					_productItem = null;
					_product = null;
					_createdItem = false;
				}//try/catch/finally
			}//if
		}//DeleteProduct

		private void CreateProductItem()
		{
			string[] destinations = null;
			bool frieght = false;

			try
			{
				string destination = (string) base.State["Destination"];
				if (destination != null && destination.Equals("BehindTheCounterThermal"))			 
				{
					frieght = true;
				}
			}
			catch {}
             
					ProductSupportMgr.Mgr.GetProductDestinationsAvailable(mCurrentProductID, _mediaType, frieght, out destinations);
			//Verify that we got at least one destination to use
			if (destinations != null && destinations.Length != 0)
			{
				_dest = destinations[0];			
			}

			IInputSource image = base.State["context-image-selected"] as IInputSource;
			if (image == null)
			{
				_logger.LogErr("CreateProductItem: State[context-image-selected] is null, so not calling MIKE.CreateProduct()");
				return;
			}

			// create product
			_product = _mike.CreateProduct (borderIdentifier, null, _mediaType, _appName);			
			_product.BaseProductID = mCurrentProductID;
			
			ProductSelectionItem info = ProductSupportMgr.Mgr.GetBorderInfo(borderIdentifier);
            if( info != null )
            {
			    string fileName = Velneto.RetailPlatform.Config.PathAccessor.Qualify(info.SpecFileName);
			    _product.SetSpecFileName(fileName, false);
            }
			_product.KeepImageRightSideUp = false;

			IProductInstance pInstance = _DVDProductInstance as IProductInstance;
			_product.Quantity = pInstance.Quantity * _DVDProductInstance.NumberOfDVDsToBeCreated;

			// add product to MIKE
			_mike.AddProduct (_product);
			
			_productItem = _mike.CreateItem((Velneto.PM.MIKEObjects.IProductItem)null, image, mCurrentProductID, _dest, _appName, null);
            _product[0] = _productItem;
			// render product, then get item, and hold onto it
			this.mImage = _product.RenderProduct() as IEditImage;
			if (this.mImage == null)
			{
				_logger.LogInfo("CreateProductItem: The product's renderProduct method returned null");
			}

			_createdItem = true;
            
		}//CreateProductItem

		public bool needTP()
		{
			bool retVal = false;

			if (helperClass.MakeCoverSheet.Equals("Yes"))
			{
				string[] destinations = null;
				ProductSupportMgr.Mgr.GetProductDestinationsAvailable(mCurrentProductID, _mediaType, out destinations);
				if (destinations != null && destinations.Length != 0)
				{
					retVal = true;
				}

				ProductSupportMgr.Mgr.GetProductDestinationsAvailable(mCurrentProductID, _mediaType, true, out destinations);
				if (destinations != null && destinations.Length != 0)
				{
					retVal = true;
				}
			}
			return retVal;
		}//needTP

		public bool needTPImage()
		{
			bool retVal = false;

			if (base.State["context-image-selected"] == null)
			{
				retVal = true;
			}
			this._logger.LogInfo("NeedTPImage = " + retVal.ToString());
			return retVal;
		}//needTPImage

		protected string DVDTitle
		{
			get
			{
				string dvdTitleText = "";
				if (_dvdTitle == null && base.State.Contains("dvdTitleText"))
				{
					dvdTitleText = (string) base.State["dvdTitleText"];
				}
				return dvdTitleText;
			}
		}//DVDTitle

	}//FormCoverPageCompositionController
}//namespace Velneto.PM.Views.Preview
