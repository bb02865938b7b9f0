/*
 * Decides whether to show a copies dialog for the default USB product and, if it is shown, writes
 * the chosen copy count back to that product. InitializeKioskFormView runs first: it finds the
 * product through the task's MIKE object and caches USBs per copy, the current quantity and the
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

namespace Velneto.PM.Views.Output.USB
{
	public class USBCopiesDialogController : KioskFormController , CD.FormCDCopies.IController
	{
		private LoggingHelper		_logger;
		private IProductInstance	_product;
		private int					_USBsPerCopy;
		private int					_USBProductCopies;
		/// <summary>
		/// MaximumCopies reports this value until InitializeKioskFormView replaces it with the
		/// helper's MaxUSBCopies.
		/// </summary>
		private int					_USBMaxQuantity	= 5;

		public USBCopiesDialogController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : 
			base(navigator)
		{
			_logger			= new LoggingHelper("USBCopiesDialogController");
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
						(productInstances[i] is IUSBProductInstance) &&
						(productInstances[i].ProductID.Equals(defaultProductId)) &&
						(productInstances[i].Quantity > 0))
					{
						_product = productInstances[i];
						break;
					}
				}

				if (_product != null)
				{
					_USBsPerCopy		= ((IUSBProductInstance) _product).NumberOfUSBsToBeCreated;
					_USBProductCopies	= _product.Quantity; 

					IUSBHelper USBHelper =  (IUSBHelper) State["usb-helper"];
					_USBMaxQuantity	= USBHelper.MaxUSBCopies;

					// Renders only when the current USB total plus one stays within the limit:
					// with 1 USB per copy and a limit of 3, quantity 2 gives 3 and shows, while
					// quantity 3 gives 4 and skips.
					if ( (_USBsPerCopy * _USBProductCopies + 1) <= _USBMaxQuantity)
					{
						return ViewChange.Unchanged;
					}
					else 
					{
						return ViewChange.DontRender;
					}
				}
				// if we don't find a USB product, skip.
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
			return new string[]{ ((IUSBProductInstance)_product).NumberOfUSBsToBeCreated.ToString() };
		}

		public bool ShouldShowButton(int index, string labelKey)
		{
			return true;
		}
		
		public virtual void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
		{
			// The form may have changed the count through the ProductQuantity setter; this line
			// makes that count final on the product.
			_product.Quantity = _USBProductCopies;

			Navigate("continue");
		}

		public int ProductQuantity
		{
			get 
			{ 
				return _USBProductCopies;
			}
			set 
			{ 
				_USBProductCopies = value;
			}
		}

		public int MaximumCopies
		{
			get
			{
				return _USBMaxQuantity;
			}
		}

		/// <summary>
		/// The name comes from the shared CD form interface; here it reports the number of USBs per
		/// copy.
		/// </summary>
		public int CDsPerCopy
		{
			get
			{
				return _USBsPerCopy;
			}
		}
		#endregion
	}
}
