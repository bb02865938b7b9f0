using System;
using System.Windows;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;

using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;

using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Summary description for FormComboImageController.
	/// </summary>
	[CLSCompliant(false)]
	public class FormComboImageController : KioskFormController
	{
		/// <summary>Key name for saving "item indexes filled in, for lab products, into the product's ClientData dictionary </summary>
		private const string ITEM_INDEXES_FILLED_IN_KEY_NAME = "ItemIndexesFilledIn";

		/// <summary>Delimiter used on the key already described</summary>
		private const char ITEM_INDEXES_DELIMITER = ',';

		/// <summary>String used to idetify a media type of thermal</summary>
		private const string THERMAL_MEDIATYPE_TEXT = "thermal";

		/// <summary>String used to idetify a media type of lab</summary>
		private const string LAB_MEDIATYPE_TEXT = "lab";

		#region Members
		/// <summary>
		/// Is a canvas transform needed?
		/// </summary>
		private bool _Canvas = false;

		/// <summary>
		/// Is "custom quantities" enabled?
		/// </summary>
		private bool _customQuantitiesEnabled = false;

		/// <summary>
		/// Main object at hand
		/// 
		/// Note that the _currentProduct member may be used in the derived classes
		/// </summary>
		protected IProductInstance _currentProduct = null;

		/// <summary>
		/// Single item around which this view is built
		/// </summary>
		private IProductItem _currentItem = null;

		/// <summary>
		/// Helper for pricing
		/// </summary>
		private PricingHelper _pricingHelper = null;

		private LoggingHelper _loggingHelper = null;

		private bool _fitMode;

		protected string _currentProductID;
		#endregion

		#region Constructors
		public FormComboImageController(Navigator navigator) : base(navigator)
		{
		}

		///<summary>
		/// Default constructor
		///</summary>
		protected FormComboImageController() : this(null)
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the quantity of the current product
		/// </summary>
		public int GetProductQuantity()
		{
			return CurrentProduct.Quantity;
		}

		public void SetProductQuantity(int n)
		{
			CurrentProduct.Quantity = n;
		}

		public string GetProductInfo()
		{
			return CurrentProduct.ProductID;
		}

		public bool ShowAddMoreImagesButton()
		{
			int currentNum;
			int totalNum;
			return ShowAddMoreImagesButton(out currentNum, out totalNum);
		}

		/// <summary>
		/// True if the Zoom Crop button should be shown
		/// </summary>
		public bool ShowZoomCropButton
		{
			get
			{
				return UserModeSettings.IsEnabled("UM_EDIT_ZOOMCROP_ENABLED");
			}
		}

		/// <summary>
		/// True if the Enhancement button should be shown
		/// </summary>
		public bool ShowEnhancementButton
		{
			get
			{
				return UserModeSettings.IsEnabled("UM_AUTO_ENHANCE_ENABLED"); 
			}
		}

		/// <summary>
		/// Text key for enhance button - depends if Red Eye Options is enabled.
		/// </summary>
		public string GetEnhancementText
		{
			get
			{
				if(EnablerManagement.EnablerManager.IsDeviceEnabled("AnyRedEyeTextEnablers"))
				{
                    return "Edit.RedEyeEnhance";
				}
				else
				{
                    return "Edit.Enhancement";
				}
			}
		}

		/// <summary>
		/// Key to use in lookup for bitmap.
		/// </summary>
		public virtual string QuantityLabelDatabaseKey
		{
			get
			{
				if(GetProductQuantity() > 1)
					return "FormPreview.Sheets";
				else
					return "FormPreview.Sheet";
			}
		}

		/// <summary>
		/// True if the Custom Quantities button should be shown
		/// </summary>
		public bool ShowCustomQuantityButton
		{
			get
			{
				if (_customQuantitiesEnabled)
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// True if the More Edits button should be shown - that is if one of the image edit
		/// settings other than auto enhance is enabled
		/// </summary>
		public bool ShowMoreEditsButton
		{
			get
			{
				UserModeSettings.UserModeSetting[] userModeSettingItems = UserModeSettings.Setup.GetUserModeSettings("image_edit");
				foreach (UserModeSettings.UserModeSetting setting in userModeSettingItems)
				{
					if (setting.Name != "UM_AUTO_ENHANCE_ENABLED" && UserModeSettings.IsEnabled(setting.Name))
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Indicates if the product picture is to be shown otherwise the IProductItem picture will be shown
		/// </summary>
		public bool ShowProduct
		{
			get{return _showProduct;}
			set{_showProduct = value;}
		}
		private bool _showProduct = true;
		
		/// <summary>
		/// Indicates if the picture is an editable picture
		/// </summary>
		public bool AllowEdit
		{
			get{return _allowEdit;}
			set{_allowEdit = value;}
		}
		private bool _allowEdit = true;

		public bool ComboMode
		{
			get{return _comboMode;}
			set{_comboMode = value;}
		}
		private bool _comboMode = true;
		#endregion

		public void EnteringForm()
		{
			IEditImage item = this.CurrentItem.ItemDataSupplier as IEditImage;
			IEditFormHelper editFormHelper = item.BeginEdit(EditNames.CropName, false);
			_fitMode = editFormHelper.ReadNamedBoolParameter(ParameterNames.PrintFullImage);
			item.EndEdit(false);

			if(State.Contains("use-greetingcards-settings"))
			{
				_customQuantitiesEnabled = GreetingCardsSettings.CustomQuantitiesEnabled;
				_incrementFactor = GreetingCardsSettings.IncrementFactor;
				this.SetProductQuantity(GreetingCardsSettings.InitialQuantity);
			}
		}

		public string AudioKey
		{
			get{
				if(State.Contains("use-greetingcards-settings"))
					return "GreetingCards.Instructions";
				else
					return null;
			}
		}

		public bool ShowAddMoreImagesButton(out int currentNum, out int totalNum)
		{
		    totalNum = CurrentProduct.MaxItems;
			currentNum = CurrentProduct.NumberOfItemsInProduct;
			if (ComboMode && totalNum > 1)
			{
				if (currentNum >= totalNum)
					return false;
				else
					return true;
			}
			else
				return false;
		}

		public int MaximumPrintCount
		{
			get
			{
				if (IsWide())
					return (int)this.State["maximum-wide-print-count"];
				else
					return (int)this.State["maximum-print-count"];
			}
		}

		public int MinimumPrintCount
		{
			get
			{
				int printCount = 1;
				try
				{
					printCount = (int)this.State["minimum-print-count"];
				}
				catch (Exception)
				{
				}
				return printCount;
			}
		}

		//The increment factor with which to increase the Print Count on each increment
		public int CopiesIncrement
		{
			get{return _incrementFactor;}
		}
		int _incrementFactor = 1;

		public void EditButtonClicked()
		{
			this.Navigate("more-edits");
		}

		public void CropButtonClicked()
		{
			if (this.State.Contains("needs-text"))
				this.State["needs-text"] = "false";

		    IEditImage currentImage = this.CurrentItem.ItemDataSupplier as IEditImage;
			if (currentImage.EditIsInChain(EditNames.CreativeComposeName) == true)
			{
				this.Navigate("borderzoomcrop-edit");
			}
			else
            {
                this.Navigate("zoom-crop");
            }
		}

		public void EnhanceButtonClicked()
		{
			this.Navigate("auto-enhance");
		}

		public void DoneButtonClicked()
		{
			this.CurrentProduct = null;
			this.CurrentItem = null;
			this.Navigate("continue");
		}

		public string NextImageButtonClicked()
		{
			this.CurrentProduct = null;
			this.CurrentItem = null;
			return "get-another";
		}

		public string ActionButtonClicked()
		{
			this.CurrentProduct = null;
			this.CurrentItem = null;
			return "continue";
		}

		[CLSCompliant(false)]
		public Velneto.RetailPlatform.Input.IRenderable AccessCurrentImage()
		{
            Velneto.RetailPlatform.Input.IRenderable renderable = null;
			if (this.ShowProduct)
			{
			    renderable = CurrentProduct.RenderProduct();
			}
			else
			{
			    renderable = CurrentItem.RenderProductItem();
			}

			//if we are able to edit then we need to find the data needed for that action
			if (this.AllowEdit)
			{
                IEditImage editImage = null;
			    IProductItem productItem = null;
			    try
			    {
					productItem = this.CurrentItem;
					editImage = CurrentItem.ItemDataSupplier as IEditImage;
			    }
			    catch (Exception e)
			    {
					LoggingHelper.LogErr("AccessCurrentImage - exception getting CurrentItem or its ItemDataSupplier, exception = " + e.ToString());
			    }
			    if (editImage == null || productItem == null)
			    {
					LoggingHelper.LogErr("AccessCurrentImage - CurrentItem and/or its ItemDataSupplier are null.  This should never happen...");
			    }
			    this.State["image-to-edit"] = editImage;
			    this.State["item-to-edit"] = productItem;
			}
			return renderable;
		}

		public override void HandleAction()
		{
			string direction;
			if (ShowAddMoreImagesButton())
			{
				State["context-item-id-selected"] = null;
				direction = this.NextImageButtonClicked();
			}
			else
			{
				direction = this.ActionButtonClicked();
			}
			this.Navigate(direction);
		}

		public override void HandlePrevious()
		{
			//if we have an iprod instance then remove the filled in items (if any were filled in)
			if (this.ShowProduct)
			{
				this.RemoveFilledInItems(this.CurrentProduct);
			}

			//if we made any changes we need to modify the mike model
			if (this.AllowEdit)
			{
                ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
				MIKE mike = session.GetBusinessObject("mike") as MIKE;
				IProductItem curItem = this.CurrentItem;
				IProductInstance curProduct = this.CurrentProduct;
				if (curProduct != null)
				{
					if (curItem != null)
					{
						curProduct.RemoveProductItem(curItem);
					}
					else
					{
						LoggingHelper.LogErr("HandlePrevious - no item to remove from the current product");
					}
					if (curProduct.GetProductItems().Length == 0)
					{
						mike.RemoveProduct(curProduct);
						mike.DeleteProduct(curProduct);
						State["current-product-instance"] = null;
					}
				}
				else
				{
					LoggingHelper.LogErr("HandlePrevious - no product to delete");
				}
			}

			this.CurrentProduct = null;
			this.CurrentItem = null;

			//let our base class handle the rest
			base.HandlePrevious();
		}

		public virtual bool ShowOrderTotal
		{
			get{return PricingHelper.PricingEnabled;}
		}

		public virtual string OrderTotal
		{
			get
			{
				Decimal conversion = this.PricingHelper.Total;
				return PricingHelper.FormatAmount(conversion);
			}
		}

		public virtual int PrintsOrdered
		{
			get{return PricingHelper.PrintsOrdered(this.IsWide());}
		}

		public void RefreshCartTotals()
		{
			this.PricingHelper.Refresh();
		}

		public PricingHelper PricingHelper
		{
			get
			{
                ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                PricingHelper helper = session.GetBusinessObject("pricing-helper") as PricingHelper;
				return helper;
			}
		}

		public string ProductID
		{
			get
			{
				return this.CurrentItem.ProductID;
			}
		}

		public bool FitMode
		{
			get{return _fitMode;}
		}

		public Roi RegionOfInterest
		{
			get
			{
				Roi roiCopy = new Roi(_roi);
				return roiCopy;
			}
		}
		Roi _roi = new Roi( 0.0, 0.0, 1.0, 1.0);

		#region Private Methods
		private IProductInstance addProduct()
		{
			IProductInstance prodinstance = null;
			try
			{
				//get the product type the user has selected
				prodinstance = (IProductInstance) this.State["current-product-instance"];
				
				//does the product instance already exist?
				if (!ComboMode && prodinstance != null)
				{
					if (this.ShowProduct)
					{
						//need to make sure all the lab image product items are filled - it's a combo mode thing
						this.FillMissingImageItems(prodinstance);
					}
					return prodinstance;
				}

				//if there is already a product instance set up then see if it needs to be added to, nothing else needed
				if (prodinstance != null)
				{
					IProductItem prodItem = null;
					for (int n = prodinstance.NumberOfItemsInProduct - 1; n >= 0; n--)
					{
						if (prodinstance[n] != null)
						{
							prodItem = prodinstance[n];
							break;
						}
					}
					if (prodItem != null)
					{
						if (this.CurrentItem == null || prodItem.Identifier.Equals(this.CurrentItem.Identifier))
						{
							if (this._currentItem == null)
							{
								this._currentItem = prodItem;
							}
							return prodinstance;
						}
					}
				}
				
				//determine if the current product is eligible for adding to - otherwise we need a new product
				bool keepProduct = false;
				if (prodinstance != null && prodinstance.MaxItems > 1  && 
				prodinstance.NumberOfItemsInProduct < prodinstance.MaxItems)
				{
					keepProduct = true; 
				}

				//if not one to keep (is empty or just a single item) then we need to create a new one
				if (keepProduct == false)
				{
                    ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                    MIKE mike = session.GetBusinessObject("mike") as MIKE;

					//get the application for which this request was made (OD, PM, EZ)
					string applicationName = (string)this.State["application-name"];
  
					//get the destination to use when creating the product - we need to make the destinatino current
					string destination = "";
					string[] possibleDestinations = null;
					// get the current product ID
					string productID = (string)this.State["CURRENTPRODUCTID"];
					if (productID == null || productID.Length == 0)
					{
						productID = (string)this.State["default-product"];
					}
					
                    string mediaType = (string)this.State["media-type"];
				
					string currentDestination = (string)this.State["Destination"];
					if (currentDestination == null)
						currentDestination = "";
                    bool IsThermal = false;
                    if (currentDestination.Equals("BehindTheCounterThermal"))
					{
						IsThermal = true;
					}
				
					ProductSupportMgr supportMgr = ProductSupportMgr.Mgr;
					supportMgr.GetProductDestinationsAvailable(productID, mediaType, IsThermal, out possibleDestinations);
					if (possibleDestinations != null && possibleDestinations.Length > 0)
					{
						destination = (string)possibleDestinations[0];
					}

					prodinstance = mike.CreateProduct(productID, destination, mediaType, applicationName);
					mike.AddProduct(prodinstance);
					prodinstance.Quantity = 1;
                    this.State["current-product-instance"] = prodinstance;
				}

				prodinstance.AddProductItem(this.CurrentItem);
				if (this.ShowProduct)
				{
					//need to make sure all the lab image product items are filled - it's a combo mode thing
					this.FillMissingImageItems(prodinstance);
				}
			}
			catch(Exception e)
			{
				throw new Exception("FormComboImageController:addProduct - exception while setting up the current product", e);
			}
			return prodinstance;
		}

		private IProductInstance CurrentProduct
		{
			get
			{
				if (this._currentProduct == null)
				{
					this._currentProduct = this.addProduct();
					if (this._currentProduct == null)
					{
						throw new Exception("FormComboImageController:CurrentProduct - no current product was setup for use by this class");
					}
				}
				return this._currentProduct;
			}
			set
			{
				this._currentProduct = value;
			}
		}

		public bool IsWide()
		{
			return (this.CurrentProduct.ProductID.ToLower().IndexOf("poster") >= 0);
		}

		private IProductItem CurrentItem
		{
			get
			{
				if (this._currentItem == null)
				{
					ProductItemIdentifier ID = (ProductItemIdentifier) this.State["context-item-id-selected"];
					if (ID != null)
					{
						try
						{
                           ISession ses = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                            IConvertIDToObject convertID = ses.GetBusinessObject("mike") as IConvertIDToObject;
							this._currentItem = convertID.ConvertProductItemID(ID);
						}
						catch(Exception e)
						{
							throw new Exception("FormComboImageController - Exception converting a product ID to an IProductItem object", e);
						}
					}
					if (this._currentItem == null)
					{
						this.LoggingHelper.LogErr("FormComboImageController:CurrentItem - no current IProductItem was found in the State data");
					}
				}
				return this._currentItem;
			}
			set
			{
				this._currentItem = null;
			}
		}

		/// <summary>
		/// Fills in any empty items for product instances whose media type is lab
		/// </summary>
		/// <param name="product"></param>
		private void FillMissingImageItems(IProductInstance product)
		{
			if (product == null)
			{
                this.LoggingHelper.LogErr("FillMissingImageItems - no product instance was provided");
				return;
			}

			if (product.MaxItems == 1 || product.NumberOfItemsInProduct >= product.MaxItems)
			{
				return;
			}

			string mediaType = product.ProductMediaType.ToLower();
			if (!mediaType.Equals(FormComboImageController.LAB_MEDIATYPE_TEXT) &&
				!mediaType.Contains(FormComboImageController.THERMAL_MEDIATYPE_TEXT))
			{
				this.LoggingHelper.LogInfo("FillMissingImageItems - not filling in missing items for product for media type = " + product.ProductMediaType);
				return;
			}

			if (product.ClientData[FormComboImageController.ITEM_INDEXES_FILLED_IN_KEY_NAME] != null)
			{
				this.LoggingHelper.LogInfo("FillMissingImageItems - not filling in missing items for product, already filled in");
				return;
			}

			int numItems = product.NumberOfItemsInProduct;
			bool success = false;
			try
			{
				string output = null;
				//we need to add the missing items
				int compIdx = 0;
				for (int idx = numItems; idx < product.MaxItems; idx++)
				{
					product[idx] = product[compIdx];
					if (output != null)
					{
						output += FormComboImageController.ITEM_INDEXES_DELIMITER;
					}
					output += idx;
					compIdx++;
					if (compIdx >= numItems)
					{
						compIdx = 0;
					}
				}
				//set the key in the client data
				product.ClientData[FormComboImageController.ITEM_INDEXES_FILLED_IN_KEY_NAME] = output;
				success = true;
			}
			catch(Exception e)
			{
				this.LoggingHelper.LogErr("FillMissingImageItems - Exception filling items in product = " + e.ToString());
				success = false;
			}
			if (!success)
			{
				try
				{
					//couldn't add the items - so we need to backtrack to the original number
					product.ClientData[FormComboImageController.ITEM_INDEXES_FILLED_IN_KEY_NAME] = null;
					for (int idx = numItems; idx < product.MaxItems; idx++)
					{
						product[idx] = null;
					}
				}
				catch(Exception inner)
				{
					this.LoggingHelper.LogErr("FillMissingImageItems - Exception product to original state = " + inner.ToString());
				}
			}
		}

		/// <summary>
		/// Removes any items filled in product instances for lab products
		/// </summary>
		/// <param name="product"></param>
		private void RemoveFilledInItems(IProductInstance product)
		{
			if (product == null)
			{
				this.LoggingHelper.LogErr("RemoveFilledInItems - no product instance was provided");
				return;
			}
			try
			{
				if (product.ClientData[FormComboImageController.ITEM_INDEXES_FILLED_IN_KEY_NAME] != null)
				{
					string indexesBeenFilled = product.ClientData[FormComboImageController.ITEM_INDEXES_FILLED_IN_KEY_NAME] as string;
					string[] indexes = indexesBeenFilled.Split(ITEM_INDEXES_DELIMITER);
					int indexOfItem;
					foreach (string idxText in indexes)
					{
						indexOfItem = int.Parse(idxText);
						product[indexOfItem] = null;
					}
					product.ClientData[FormComboImageController.ITEM_INDEXES_FILLED_IN_KEY_NAME] = null;
				}
			}
			catch(Exception e)
			{
				this.LoggingHelper.LogErr("RemoveFilledInItems - exception removing filled in items in product, exception = " + e.ToString());
			}
		}

		private LoggingHelper LoggingHelper
		{
			get
			{
				if (this._loggingHelper == null)
				{
					this._loggingHelper = new LoggingHelper("FormComboImageController");
				}
				return this._loggingHelper;
			}
		}
		#endregion
	}
}
