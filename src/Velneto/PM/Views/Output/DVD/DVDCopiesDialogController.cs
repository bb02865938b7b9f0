/*
 * Decides whether to show a copies dialog for the default DVD product and, if it is shown, writes
 * the chosen copy count back to that product. InitializeKioskFormView runs first: it finds the
 * product through the task's MIKE object and caches discs per copy, the current quantity and the
 * helper's copy limit. It returns Unchanged to render the dialog or DontRender to skip it. The
 * form then uses ProductQuantity, MaximumCopies and CDsPerCopy, and ThinkAndNavigate finalises the
 * quantity and continues.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.RBMSupport;
using Velneto.RetailPlatform.ProductSupport;

using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.MIKEObjects;
using Velneto.PM.ServicePrints;

namespace Velneto.PM.Views.Output.DVD
{
	public class DVDCopiesDialogController : KioskFormController , CD.FormCDCopies.IController
	{
		private LoggingHelper		_logger;
		private IProductInstance	_product;
		private int					_discsPerCopy;
		private int					_discProductCopies;
		/// <summary>
		/// MaximumCopies reports this value until InitializeKioskFormView replaces it with the
		/// helper's MaxDVDCopies.
		/// </summary>
		private int					_discMaxQuantity	= 5;

		public DVDCopiesDialogController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : 
			base(navigator)
		{
			_logger			= new LoggingHelper("DVDCopiesDialogController");
		}

		#region CD.FormCDCopies.IController Members

		public ViewChange InitializeKioskFormView()
		{
			try
			{
				ISession tasksession	= SessionManager.Instance.GetTaskSession(State.TaskId);
				System.Collections.Hashtable sessionstate =
					(System.Collections.Hashtable) tasksession.GetBusinessObject("session-state");

				MIKE mike				= tasksession.GetBusinessObject("mike") as MIKE;

				IProductInstance[] productInstances = mike.GetProducts("", (string)State["application-name"]);
				string defaultProductId	= State["default-product"].ToString();
				// Takes the first product that passes all four tests; if none passes, _product
				// stays null and the dialog is skipped.
				for (int i= 0; i < productInstances.Length; i++)
				{
					if ((productInstances[i].AllowProductInShoppingCart) &&
						(productInstances[i] is IDVDProductInstance) &&
						(productInstances[i].ProductID.Equals(defaultProductId)) &&
						(productInstances[i].Quantity > 0))
					{
						_product = productInstances[i];
						break;
					}
				}

				if (_product != null)
				{
					_discsPerCopy		= ((IDVDProductInstance) _product).NumberOfDVDsToBeCreated;
					_discProductCopies	= _product.Quantity; 

					IDVDHelper discHelper =  (IDVDHelper) State["dvd-helper"];
					_discMaxQuantity	= discHelper.MaxDVDCopies;

					// Renders only when the current disc total plus one stays within the limit:
					// with 2 discs per copy and a limit of 5, quantity 2 gives 5 and shows, while
					// quantity 3 gives 7 and skips.
					if ( (_discsPerCopy * _discProductCopies + 1) <= _discMaxQuantity)
					{
						return ViewChange.Unchanged;
					}
					else 
					{
						return ViewChange.DontRender;
					}
				}
				// if we don't find a DVD, skip.
				return ViewChange.DontRender;
			}
			catch(Exception e)
			{
				_logger.LogErr("Exception determining whether to show the dialog, exception message = " + e.Message);

				// if we have an exception, skip.
				return ViewChange.DontRender;
			}
		}

		public string[] GetMessageArgs()
		{
			return new string[]{ ((IDVDProductInstance)_product).NumberOfDVDsToBeCreated.ToString() };
		}

		public bool ShouldShowButton(int index, string labelKey)
		{
			return true;
		}
		
		public virtual void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
		{
			// The form may have changed the count through the ProductQuantity setter; this line
			// makes that count final on the product.
			_product.Quantity = _discProductCopies;

			Navigate("continue");
		}

		public int ProductQuantity
		{
			get 
			{ 
				return _discProductCopies;
			}
			set 
			{ 
				_discProductCopies = value;
			}
		}

		public int MaximumCopies
		{
			get
			{
				return _discMaxQuantity;
			}
		}

		public int CDsPerCopy
		{
			get
			{
				return _discsPerCopy;
			}
		}
		#endregion
	}
}
