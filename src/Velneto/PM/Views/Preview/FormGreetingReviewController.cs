using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Drawing;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using System.Drawing.Imaging;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Preview
{
	[System.CLSCompliant(false)]
	public class FormGreetingReviewController : KioskFormController, FormGreetingReview.IController
	{
		private IProductInstance _currentProduct = null ;
		private PricingHelper _pricingHelper = null;
		private LoggingHelper _loggingHelper = null;
		private bool _customQuantitiesEnabled;

		protected ICreateDuplexGreetingPreview duplexRenderHelper;

		// handler for PreviewReady event
		public event Velneto.PM.Views.Preview.FormGreetingReview.PreviewReadyHandler PreviewReady;

		//
		// A place to record the quantity at program entry so that
		// it may be restored if the user abandons the operation.
		//
		private int _saveQuantity = 1 ;
		private int _incrementFactor = 1 ;

		public FormGreetingReviewController(Navigator navigator) : base(navigator)
		{ 	
		}

		#region IController members

		public void EnteringForm()
		{
			if (State.Contains("use-greetingcards-settings"))
			{
				_customQuantitiesEnabled = GreetingCardsSettings.CustomQuantitiesEnabled;
				_incrementFactor = GreetingCardsSettings.IncrementFactor;
				SetProductQuantity(GreetingCardsSettings.InitialQuantity);
			}
		}

		public int GetProductQuantity()
		{
			return CurrentProduct.Quantity ;
		}

		public void SetProductQuantity(int n)
		{
			CurrentProduct.Quantity = n ;
		}

		//
		// Return the name/description of the current product.
		//
		public string GetProductInfo()
		{
			return CurrentProduct.ProductID ;
		}

		private bool IsWide()
		{
			return CurrentProduct.ProductID.ToLower().IndexOf("poster") >= 0;
		}

		/// <summary>
		/// Implement IController.MaximumPrintCount:  get the maximum quantity allowed.
		/// </summary>
		public virtual int MaximumPrintCount
		{
			get 
			{ 
				if (IsWide())
					return (int) State["maximum-wide-print-count"] ;

				return (int) State["maximum-print-count"] ;
			}
		}

		/// <summary>
		/// Implement IController.MinimumPrintCount:  get the minimum quantity allowed.
		/// </summary>
		public int MinimumPrintCount
		{
			get
			{
				int mpc = 1;

				try
				{
					mpc = (int)State["minimum-print-count"];
				}
				catch(Exception)
				{ 
					//
					// Return the default "1" if the load of this state variable fails.
					//
				}
				return mpc;
			}
		}

		/// <summary>
		/// Implement IController.CopiesIncrement:  get the quantity increment
		/// </summary>
		public int CopiesIncrement
		{
			get
			{
				int copies_grouping = _incrementFactor;

				try
				{
					copies_grouping = (int)State["copies-grouping"];
				}
				catch(Exception)
				{ 
					//
					// Return the default _incrementFactor if the load of this state variable fails.
					//
				}

				return copies_grouping;
			}
		}

		public bool QtyChanged(int curQuantity)
		{
			return !(_saveQuantity == curQuantity) ;
		}
		#endregion

		//  ---- begin overrides ----

		// handle the action button > modify behavior for this form.
		public string ActionButtonClicked()
		{
			// don't need to do anything to the CurrentProduct because it's held by reference
			// only by this context mgr.
			CurrentProduct = null ;
			return "continue" ;
		}

		/// <summary>
		/// Prepare the CurrentImage to be displayed, by rendering it into an appropriately-sized bitmap.
		/// </summary>
		/// <param name="maxDimension"></param>
		[System.CLSCompliant(false)]
		public virtual void AccessCurrentImage(int maxDimension)
		{
			string controllerClassAssemblyName = "Velneto.PM.Views.ImageEdit.DuplexGreetingCompositionController, Velneto.PM.Views.ImageEdit, Version=1.0.0.0,Culture=neutral,PublicKeyToken=null";

			if( duplexRenderHelper == null ) // only the first time through is this null
			{
				System.Type newType = System.Type.GetType(controllerClassAssemblyName);
				Object instance = Activator.CreateInstance(newType);
				duplexRenderHelper = (ICreateDuplexGreetingPreview)instance;

				duplexRenderHelper.OnPreviewImageReady += new EventHandler(duplexRenderHelper_OnPreviewImageReady);
				duplexRenderHelper.Init(Navigator);

				int w; int h;

				Size size = duplexRenderHelper.GetDesiredPreviewSize();

				if (size.Width == 0 || size.Height == 0)
				{
					//
					// no aspect ration preference.  Give the full square
					//
					
					w = maxDimension;
					h = maxDimension;
				}
				else if (size.Width > size.Height)
				{
					//
					// landscape
					//
					w = maxDimension;
					h = w * size.Height / size.Width;
				}
				else
				{
					//
					// portrait
					//
					h = maxDimension;
					w = h * size.Width / size.Height;
				}

				duplexRenderHelper.SetPreviewSize(w, h); // set the image dimensions to either full square or to the preferred aspect ratio
			}

			duplexRenderHelper.GeneratePreviewImage();


		}
		/// <summary>
		/// Fire the PreviewReady event for any Subscribers to that event.
		/// </summary>
		/// <param name="img"></param>
		private void RaisePreviewReady(Image img)
		{
			if (PreviewReady != null)
			{
				PreviewReady(img);
			}
		}
		//  ---- end overrides ----
		public override void HandleAction()
		{
			if (duplexRenderHelper != null)
			{
				duplexRenderHelper.Dispose();
				duplexRenderHelper = null;
			}

			// does the thumb set with the action button
			string action = ActionButtonClicked();

			Navigate(action);
		}

		public override void HandlePrevious()
		{
			if (duplexRenderHelper != null)
			{
				duplexRenderHelper.Dispose();
				duplexRenderHelper = null;
			}

			SetProductQuantity(_saveQuantity) ;
			CurrentProduct = null ;
			base.HandlePrevious ();
		}

		public override bool HandleStartOver()
		{
			if (duplexRenderHelper != null)
			{
				duplexRenderHelper.Dispose();
				duplexRenderHelper = null;
			}
			return base.HandleStartOver();
		}

		/// <summary>
		/// Implement FormTimeoutEventHandler.
		/// </summary>
		public override void  HandleTimeout()
		{
			if (duplexRenderHelper != null)
			{
				duplexRenderHelper.Dispose();
				duplexRenderHelper = null;
			}

			base.HandleTimeout ();
		}

		/// <summary>
		/// Implement FormGreetingReviewController.ShowOrderTotal.  
		/// Return true if pricing is enabled
		/// </summary>
		public virtual bool ShowOrderTotal
		{
			get
			{
				return PricingHelper.PricingEnabled;			
			}
		}

		/// <summary>
		/// Return true if prints ordered is to be shown.
		/// </summary>
		public virtual bool ShowPrintsOrdered
		{
			get
			{
				return true ;
			}
		}
 
		/// <summary>
		/// Implement IController.OrderTotal.  Format the cart total with the 
		/// PricingHelper.FormatAmount() method for pretty display.
		/// </summary>
		public virtual string OrderTotal
		{
			get 
			{
				decimal total = PricingHelper.Total ;
				return PricingHelper.FormatAmount(total) ;
			}
		}

		/// <summary>
		/// Implement IController.PrintsOrdered.  Return the number of prints ordered.
		/// </summary>
		public virtual int PrintsOrdered
		{
			get
			{
				return PricingHelper.PrintsOrdered(IsWide()) ;
			}
		}

		/// <summary>
		/// IController.RefreshCartTotals.  (Re-)update the shopping cart totals
		/// on the shopping cart form.  Putting this in the calling form gets around
		/// the problem where this controller can't be created on the AdHocMenu form
		/// so there is no other way to refresh the totals... 
		///
		/// Note that RefreshCartTotals needs to be public so that it can be called
		/// from the kiosk form with the ActionSet.
		///
		/// </summary>
		public void RefreshCartTotals()
		{
			PricingHelper.Refresh();	
		}

		/// <summary>
		/// Return the instance of the PricingHelper object that the includes the transaction
		/// that contains the product that has been customizing.
		/// 
		/// We want to show the order total on all of the kiosk forms and the
		/// shopping cart total. (Correction:  we _don't_ want the order total on the shopping
		/// cart form.)  To make this type of cross-form data-sharing easier, we put a
		/// PricingHelper object into the transaction session during L&S initialization.
		/// This property returns it so we get get the total at any time.
		/// </summary>
		public PricingHelper PricingHelper
		{
			get
			{
				if (null == _pricingHelper)
				{
					ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);

					_pricingHelper = (PricingHelper) session.GetBusinessObject("pricing-helper");
				}

				return _pricingHelper;
			}
		}
		public bool ShowCustomQuantityButton
		{
			get
			{
				if(_customQuantitiesEnabled)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Retrieve the current product instance from the transaction state.
		/// </summary>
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
					}
					catch {}
				}
				return _currentProduct;
			}
			set
			{
				_currentProduct = value;

				// don't save state here because the selection page has it's own logic.
			}
		}

		/// <summary>
		/// Return a reference to the instance of the LoggingHelper for this class.
		/// </summary>
		Velneto.RetailPlatform.Logging.LoggingHelper LoggingHelper
		{
			get
			{
				return _loggingHelper ?? (_loggingHelper = new LoggingHelper("FormGreetingReviewController"));
			}
		}

		protected void duplexRenderHelper_OnPreviewImageReady(object sender, EventArgs e)
		{
			RaisePreviewReady(((DuplexGreetingPreviewResults)e).Image);
		}
	} // class FormGreetingReviewController
}
