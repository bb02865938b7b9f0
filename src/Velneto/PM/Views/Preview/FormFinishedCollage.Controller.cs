using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Summary description for FormFinishedCollageController.
	/// </summary>
	[CLSCompliant(false)]
	public class FormFinishedCollageController : KioskFormController, FormFinishedCollage.IController
	{
		#region Implementation of FormFinishedCollage.IController
		public void EnteringForm()
		{
			// Need to handle overall copies
			if (State.Contains("use-greetingcards-settings"))
			{
				// Greeting Cards has the 4 X 8 thermal cards, which is
				// really a 8 X 4 print. So, we must consider all of the
				// greeting card settings to be backwards for the Thermal printer.
				if (Is4x8Thermal())
				{
					_customQuantitiesEnabled = GreetingCardsSettings.CustomQuantitiesEnabledDuplexThermal;
					_incrementFactor = GreetingCardsSettings.IncrementFactorDuplexThermal;
					if (GetProductQuantity() <= 0)
					{
						SetProductQuantity(GreetingCardsSettings.InitialQuantityDuplexThermal);
					}//if
				}//if
				else
				{
					_customQuantitiesEnabled = GreetingCardsSettings.CustomQuantitiesEnabled;
					_incrementFactor = GreetingCardsSettings.IncrementFactor;
					if (GetProductQuantity() <= 0)
					{
						SetProductQuantity(GreetingCardsSettings.InitialQuantity);
					}//if
				}//else
			}//if
		}

		public virtual bool ShowCustomQuantityButton
		{
			get
			{
				
				if (_customQuantitiesEnabled)
				{
					return true;
				}//if
				return false;
			}//get
		}

		public virtual int GetProductQuantity()
		{
			return CurrentProduct.Quantity;
		}//GetProductQuantity

		public virtual void SetProductQuantity(int n)
		{
			CurrentProduct.Quantity = n;
		}//SetProductQuantity

		public string GetProductInfo()
		{
			return CurrentProduct.ProductID;
		}
		
		public virtual int MaximumPrintCount
		{
			get
			{
				// Prints and Posters have seperate set of defaults!!!!!!!!!!!!!!
				if (IsWide())
				{
					return (int)State["maximum-wide-print-count"];
				}
				else
				{
					return (int)State["maximum-print-count"];
				}
			}
		}

		public virtual int MinimumPrintCount
		{
			get
			{
				int minimum = 1;
				try
				{
					minimum = (int)State["minimum-print-count"];
				}
				catch (Exception)
				{
				}
				return minimum;
			}
		}

		public virtual int CopiesIncrement
		{
			get
			{
				int fac = _incrementFactor;
				try
				{
					fac = (int)State["copies-grouping"];
				}
				catch (Exception)
				{
				}
				return fac;
			}
		}
		
		public void ChangeCollageClicked()
		{
			CurrentProduct = null;
			Navigate("changeBorder"); // which form to return to.
		}//ChangeCollageClicked

		public void AddTextClicked()
		{
			IEditImage edit = CurrentProduct.RenderProduct() as IEditImage;
			State["image-to-edit"] = edit;
			if (edit.EditIsInChain(EditNames.TextName))
			{
				Navigate("modifyText");
			}//if
			else
			{
				Navigate("addText");
			}//else
		}//AddTextClicked

		public bool QtyChanged(int curQuantity)
		{
			return (_saveQuantity != curQuantity);
		}

		public string ActionButtonClicked()
		{
			CurrentProduct = null;
			return "continue";
		}//ActionButtonClicked
		#endregion

		/// <summary>
		/// Access the collage image, Subscribe to RenderThread and load the collage info to 
		/// generate and display the preview when it's done
		/// </summary>
		[CLSCompliant(false)]
		public void AccessCurrentImage(int maxDimension)
		{
			IRenderable renderable = null;
			try
			{
				// Delete any existing preview renders for this instance
				RenderThread.Queue.Delete("FormFinishedCollageController");
				renderable = CurrentProduct.RenderProduct();
				if (renderable != null)
				{
					MyRenderRequest collageRenderRequest
						= new MyRenderRequest("FormFinishedCollageController", renderable, new RenderRequest.RenderDoneHandler(PreviewRenderDone), (uint)maxDimension);
						collageRenderRequest.InputRes = ImageSize.SourceQualityResolution;
					RenderThread.Queue.Add(collageRenderRequest);
				}//if
			}//try
			catch
			{
				RaisePreviewReady(null);
			}//catch
		}//AccessCurrentImage
		
		protected void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
		{
			if (req == null)
				return;
			req.OnRenderDone -= new RenderRequest.RenderDoneHandler(PreviewRenderDone);
			System.Drawing.Image image = null;

			if (renderInfo.Status == RenderRequest.RenderState.RenderOk)
			{
				image = renderInfo.RenderedImage;
			}//if
			RaisePreviewReady(image);
		}//PreviewRenderDone

		private void RaisePreviewReady(System.Drawing.Image img)
		{
			if (PreviewReady != null)
			{
				PreviewReady(img);
			}//if
		}//RaisePreviewReady

		protected bool IsWide()
		{
			if (CurrentProduct.BaseProductID != null)
			{
				return CurrentProduct.BaseProductID.ToLower().IndexOf("poster") >= 0;
			}//if
			return CurrentProduct.ProductID.ToLower().IndexOf("poster") >= 0;
		}//IsWide

		public override void HandleAction()
		{
			String _nextState = ActionButtonClicked();
			Navigate(_nextState);
		}//HandleAction
		public override void HandlePrevious()
		{
			SetProductQuantity(_saveQuantity);
			CurrentProduct = null;
			base.HandlePrevious();
		}//HandlePrevious

		public event FormFinishedCollage.PreviewReadyHandler PreviewReady;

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
				decimal price = PricingHelper.Total;
				return PricingHelper.FormatAmount(price);
			}
		}
		public virtual int PrintsOrdered
		{
			get
			{
				return PricingHelper.PrintsOrdered(IsWide());
			}
		}
		/// <summary>
		/// Refresh the cart totals
		/// </summary>
		public void RefreshCartTotals()
		{
			// Need to clear the cache for pricing totals...
			PricingHelper.Refresh();
		}
		public PricingHelper PricingHelper
		{
			get
			{
				if (_pricingHelper == null)
				{
					Velneto.PM.Common.Session.ISession session
						= Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(State.TaskId);
					_pricingHelper = (PricingHelper)session.GetBusinessObject("pricing-helper");
				}//if
				return _pricingHelper;
			}
		}

		#region Data
		protected IProductInstance CurrentProduct
		{
			get
			{
				if (_currentProduct == null)
				{
					try
					{
						_currentProduct = (IProductInstance)State["current-product-instance"];
						_saveQuantity = _currentProduct.Quantity;
					}//try
					catch {}
				}//if
				return _currentProduct;
			}//get
			set
			{
				_currentProduct = value;
			}//set
		}

		private int _saveQuantity = 1;
		private IProductInstance _currentProduct;
		protected int _incrementFactor = 1;
		private PricingHelper _pricingHelper;
		private LoggingHelper _loggingHelper;
		private LoggingHelper LoggingHelper
		{
			get
			{
				if (_loggingHelper == null)
				{
					_loggingHelper = new LoggingHelper("FormFinishedCollageController");
				}//if
				return _loggingHelper;
			}//get
		}//LoggingHelper
		private bool _customQuantitiesEnabled = false;
		#endregion

		public FormFinishedCollageController(Navigator navigator):base(navigator){}

		#region Greeting Card Setup
		/// <summary>
		/// Checks the category to product xref to check if the current product is an 
		/// "Thermal Dye Sub 4 X 8 inch greeting cards".  Since the greeting card
		/// task has greeting cards defined as 4 X 8, both Posters and Prints
		/// defaults are set to the same thing (no differentiation between
		/// prints and posters).  So we must read the default values from
		/// the business object driven by the greeting card xml file.
		/// </summary>
		/// <returns>True if the current product is "Thermal Dye Sub 4 X 8 inch greeting cards", False otherwise</returns>
		private bool Is4x8Thermal()
		{
			bool isIt = false;
			BOFactory factory = new BOFactory();
			IRowCollection bo = (IRowCollection)factory.GetBO("CategoryToProductXRefCollection", true);
			IRow[] rows = bo.GetRows(true, "CategoryName = 'ProdCat_Greetings4x8Thermal'");
			if (rows.Length > 0)
			{
				foreach (IRow row in rows)
				{
					string productID = row["ProductIdentifier"].ToString();
					if (productID.Equals(CurrentProduct.ProductID))
					{
						isIt = true;
						break;
					}//if
				}//foreach
			}//if
			bo.Dispose();
			bo = null;
			return isIt;
		}//Is4x8Thermal
		#endregion
	}//class FormFinishedCollageController

	class MyRenderRequest : RenderRequest
	{
		public MyRenderRequest(string appName, IRenderable renderable, RenderDoneHandler doneHandler, uint maxSize)
			: base(appName, renderable, doneHandler, maxSize) {}

		#region Index property
		private int _index;
		public int Index
		{
			get
			{
				return _index;
			}//get
			set
			{
				_index = value;
			}//set
		}//Index
		#endregion
	}
}
