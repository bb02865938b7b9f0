/*
 * Drives the greeting-card border review screen. It reads the current product instance from the
 * shared State, sets its print quantity, and queues a render of that product so the form gets a
 * preview image through PreviewReady. EnteringForm sets up the quantity only when State holds the
 * greeting-card settings flag, and a State marker stops later visits from resetting it.
 * CurrentProduct is cached lazily and records its quantity on first read; HandlePrevious restores
 * that quantity before clearing the cache and going back. Pricing figures come from a helper
 * fetched once from the task session.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using FormGreetingReview = Velneto.PM.Views.Preview.FormGreetingReview;

namespace Velneto.PM.Views.Preview
{
    [CLSCompliant(false)]
	public class FormGreetingBorderReviewController : KioskFormController, FormGreetingReview.IController
	{
		public event FormGreetingReview.PreviewReadyHandler PreviewReady;

		/// <summary>
		/// State key written after the first quantity setup; when it is present, InitializeQuantity
		/// keeps the product's current quantity instead of applying the configured initial one.
		/// </summary>
		private const string QuantityAlreadySet = "FormGreetingBorderReview.DonSetQuantity";
		private IProductInstance _currentProduct = null;
		private PricingHelper _pricingHelper = null;
		private LoggingHelper _loggingHelper = null;
		/// <summary>
		/// Quantity the product had when CurrentProduct was first loaded from State; QtyChanged
		/// compares against it and HandlePrevious restores it. Stays 1 if the product was never
		/// loaded.
		/// </summary>
		private int _saveQuantity = 1;
		private int _incrementFactor = 1;
		private bool _customQuantitiesEnabled = false;
		public FormGreetingBorderReviewController(Navigator navigator) : base(navigator)
		{
		}

		#region IController
		public void EnteringForm()
		{
			if (State.Contains("use-greetingcards-settings"))
			{
				_customQuantitiesEnabled = GreetingCardsSettings.CustomQuantitiesEnabled;
				_incrementFactor = GreetingCardsSettings.IncrementFactor;
				InitializeQuantity();
			}
		}

		protected virtual void InitializeQuantity()
		{
			if (State.Contains(QuantityAlreadySet))
			{
				// Assigns the product's own quantity back to it, so a quantity chosen on an
				// earlier visit survives re-entry.
				SetProductQuantity(CurrentProduct.Quantity);
			}
			else
			{
				SetProductQuantity(GreetingCardsSettings.InitialQuantity);
			}			
			State[QuantityAlreadySet]="true";
		}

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
		
		private bool IsWide()
		{
			// Case-insensitive substring match: an ID such as "A4_Poster" counts as wide, which
			// selects the wide print limit and the wide PrintsOrdered count.
			return CurrentProduct.ProductID.ToLower().IndexOf("poster") >= 0;
		}

		public virtual int MaximumPrintCount
		{
			get
			{
				// Unlike the minimum and increment, these casts have no fallback and throw if the
				// key is missing or not an int.
				if (IsWide())
					return (int)State["maximum-wide-print-count"];
				else
					return (int)State["maximum-print-count"];
			}
		}

		public int MinimumPrintCount
		{
			get
			{
				int min = 1;
				try
				{
					// If the key is absent or not an int, the cast exception is swallowed and the
					// minimum stays 1.
					min = (int)State["minimum-print-count"];
				}
				catch(Exception){}

				return min;
			}
		}

		public int CopiesIncrement
		{
			get
			{
				int increment = _incrementFactor;
				try
				{
					// A State value overrides the settings increment factor; if it is missing or
					// not an int, the factor is used (1 unless settings were loaded).
					increment = (int)State["copies-grouping"];
				}
				catch(Exception){}

				return increment;
			}
		}

		public bool QtyChanged( int curQuantity )
		{
			// Example: saved quantity 2 and current 4 gives true; any difference counts as a
			// change.
			return !( _saveQuantity == curQuantity );
		}

		public string ActionButtonClicked()
		{
			// Clearing the cache makes the next CurrentProduct read reload from State and record
			// the saved quantity again.
			CurrentProduct = null;
			return "continue";
		}

		[CLSCompliant(false)]
		public virtual void AccessCurrentImage(int maxDimension)
		{
			IRenderable spec = null;
			try
			{
				// Removes any pending request with the same tag before queueing, so only the
				// newest preview request is waiting.
				RenderThread.Queue.Delete("FormGreetingSimpleReviewController");
				spec = CurrentProduct.RenderProduct();
				if (spec != null)
				{
					// incorporate the rotation done by the user by keeping the modified
					// spec and send this spec to the render request.
					MyRenderRequest renderRequest = new MyRenderRequest("FormGreetingSimpleReviewController", spec, new RenderRequest.RenderDoneHandler(PreviewRenderDone), (uint) maxDimension);
					renderRequest.InputRes = ImageSize.VeryHigh;
					RenderThread.Queue.Add(renderRequest);
				}
			}
			catch
			{
				// Any failure while building or queueing reports a null preview, so the form is
				// not left waiting for an image.
				RaisePreviewReady(null);
			}
		}

		protected void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
		{
			if (req == null)
			{
				return;
			}

			System.Drawing.Image img = null;
			// img stays null unless the render finished, so failed renders still notify listeners,
			// with null.
			if (renderInfo.Status == RenderRequest.RenderState.RENDER_DONE)
			{
				img = renderInfo.RenderedImage;
			}
			RaisePreviewReady(img);
		}

		private void RaisePreviewReady(System.Drawing.Image img)
		{
			if (PreviewReady != null)
				PreviewReady(img);
		}
		#endregion IController

		#region Navigator interface
		public override void HandleAction()
		{
			string transition = ActionButtonClicked();
			Navigate(transition);
		}

		public override void HandlePrevious()
		{
			// Undoes quantity edits made on this form before leaving it.
			SetProductQuantity(_saveQuantity);
			CurrentProduct = null;
			base.HandlePrevious ();
		}

		public override bool HandleStartOver()
		{
			return base.HandleStartOver ();
		}

		public override void HandleTimeout()
		{
			base.HandleTimeout ();
		}
		#endregion Navigator Interface

		#region IformOrderTotal interface
		public virtual bool ShowOrderTotal
		{
			get
			{
				return PricingHelper.PricingEnabled;
			}
		}

		public virtual bool ShowPrintsOrdered
		{
			get
			{
				return true;
			}
		}

		public virtual string OrderTotal
		{
			get
			{
			    decimal total = PricingHelper.Total;
			    return PricingHelper.FormatAmount(total);
			}
		}

		public virtual int PrintsOrdered
		{
			get
			{
				return PricingHelper.PrintsOrdered(IsWide());
			}
		}

		public void RefreshCartTotals()
		{
			PricingHelper.Refresh();
		}
		#endregion IformOrderTotal interface

		#region IformPrinting interface

		public PricingHelper PricingHelper
		{
			get
			{
				if (_pricingHelper == null)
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
				if (_customQuantitiesEnabled)
					return true;
				else
					return false;
			}
		}

		#endregion IformPrinting interface

		#region ProtectedProperties
		protected IProductInstance CurrentProduct
		{
			get
			{
				if(_currentProduct == null)
				{
					try
					{
						_currentProduct = (IProductInstance)State["current-product-instance"];
						// Records the quantity only when the product is first loaded. A failed
						// lookup or cast is swallowed, null is returned, and the next read tries
						// again.
						_saveQuantity = _currentProduct.Quantity;
					}
					catch{}
				}
				return _currentProduct;
			}
			set
			{
				_currentProduct = value;
			}
		}

		private LoggingHelper LoggingHelper
		{
			get
			{
				if (_loggingHelper == null)
				{
					_loggingHelper = new LoggingHelper("FormGreetingReviewController");
				}
				return _loggingHelper;
			}
		}
		#endregion ProtectedProperties

		protected void duplexRenderHelper_OnPreviewImageReady(object sender, EventArgs e)
		{
			// The cast throws if the event arguments are not DuplexGreetingPreviewResults.
			RaisePreviewReady(((DuplexGreetingPreviewResults)e).Image);
		}
	}
}
