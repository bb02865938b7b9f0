using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.ShoppingCart;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DiscountManagers;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Discount;

namespace Velneto.PM.Views.Keyboards
{
	public class FormEnterDiscountCodeController : KioskFormController, FormEnterDiscountCode.IController 
	{
	
		private enum LineTag
		{
			T0,
			T1,
			T2,
			T3,
			T4,
			T5,
			NA
		}
		private LoggingHelper _logger;
		private ActiveDiscountMgr _discountMgr;
		private IDiscount2 dis;

		const byte VK_0 = (byte)'0';		// 0x30 
		const byte VK_1 = (byte)'1';		// 0x31 
		const byte VK_2 = (byte)'2';		// 0x32 
		const byte VK_3 = (byte)'3';		// 0x33 
		const byte VK_4 = (byte)'4';		// 0x34 
		const byte VK_5 = (byte)'5';		// 0x35 
		const byte VK_6 = (byte)'6';		// 0x36 
		const byte VK_7 = (byte)'7';		// 0x37 
		const byte VK_8 = (byte)'8';		// 0x38 
		const byte VK_9 = (byte)'9';		// 0x39

		/// <summary>
		/// Creates a FormEnterDiscountCodeController object
		/// </summary>
		/// <param name="navigator"></param>
		public FormEnterDiscountCodeController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormEnterDiscountCodeController");

		}
	
		/// <summary>
		/// on entering the FormDiscountForm get an active disc mgr.
		/// </summary>
		public virtual void EnteringForm()
		{
			ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
			KpkShoppingCart cart  = (KpkShoppingCart)taskSession.GetBusinessObject("shopping-cart");
			_discountMgr = cart.GetDiscountMgr();
		}

		/// <summary>
		/// No views to show, just need to close window
		/// </summary>
		/// <returns></returns>
		public ViewChange ShouldShowView()
		{
			return 0; 
		}

		public bool GetPromoDiscount(string promoString)
		{
			bool returnVal=false;
			try
			{
				dis = _discountMgr.GetDiscountByCode(promoString);
				if (dis!=null)
					returnVal=true;
			}
			catch(Exception ex)
			{
				_logger = new LoggingHelper("GetPromoDiscount(string promoString) parameter is invalid.\n" + ex); 
			} 
			return returnVal;
		}
		public bool AddMore()
		{
			return _discountMgr.HaveDiscountsThatRequireCodes;
		}
		public bool ValidatePromo()
		{
			bool returnvalue=false;
			try
			{
				dis.Validate();
				if(dis!=null)
				{
					returnvalue = dis.IsValid;
					if(returnvalue)
					{
						ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
						KpkShoppingCart cart  = (KpkShoppingCart)taskSession.GetBusinessObject("shopping-cart");
						
						// validation must have succeeded
						cart.Discounts.AddDiscount(dis);
						_discountMgr.MarkUsed(dis.Name);
					}
				}
			}
			catch(Exception ex)
			{
				_logger = new LoggingHelper("ValidatePromo() promo invalid.\n" + ex); 
			}
			return returnvalue;
		}

		/// <summary>
		/// Gets text to indicate that promo is valid
		/// </summary>
		/// <returns></returns>
		public string GetValidText()
		{
			if(dis!=null)
			{
				if(dis.GetInfoKey("DiscountAddedToCart")!=null && dis.GetInfoKey("DiscountAddedToCart").Length>0)
				{
					return dis.GetInfoKey("DiscountAddedToCart");
				}
				else
				{
					return "FormEnterDiscountCode.DefaultValidText";
				}
			}
			else
			{
				return "FormEnterDiscountCode.DefaultValidText";
			}
						
		}
		/// <summary>
		/// Gets text to indicate that promo is invalid
		/// </summary>
		/// <returns></returns>
		public string GetInValidText()
		{
			if(dis!=null)
			{
				if(dis.GetInfoKey("CodeInvalid")!=null && dis.GetInfoKey("CodeInvalid").Length>0)
				{
					return dis.GetInfoKey("CodeInvalid");
				}
				else
				{
					return "FormEnterDiscountCode.DefaultInValidText";
				}
			}
			else
			{
				return "FormEnterDiscountCode.DefaultInValidText";
			}
		}	
	
		/// <summary>
		/// Gets text to indicate that promo is valid but not applied due to conditions
		/// </summary>
		/// <returns></returns>
		public string GetValidNotAppliedText()
		{
			if(dis!=null)
			{
				if(dis.GetInfoKey("CannotValidateCode")!=null && dis.GetInfoKey("CannotValidateCode").Length>0)
				{
					return dis.GetInfoKey("CannotValidateCode");
				}
				else
				{
					return "FormEnterDiscountCode.DefaultErrorText";
				}
			}
			else
			{
				return "FormEnterDiscountCode.DefaultErrorText";
			}
		}	
		
		/// <summary>
		///   Shows the punctiation key  globally
		/// </summary>
		// keyShow represents if the required key is to be shown or grayed out for screen   
		public void GetEuroStdKeyShow(ref Boolean keyShow)
		{	
			keyShow = true;		 
		}
 
		public bool AlphaNumericKeysOnly()
		{
			return true;
		}

		enum KeyType
		{
			Alpha,
			Numeric,
			AlphaNumeric,
			AlphaNumericSpecial,
			NA
		}
	}

}
