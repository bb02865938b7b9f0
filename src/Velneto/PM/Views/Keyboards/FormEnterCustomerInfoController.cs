/*
 * Drives a kiosk form that collects customer name, address, phone, email and mobile phone for an
 * order, and saves them as customer attributes on the task's shopping cart. When the form is
 * entered, flags and per-field arrays are reset and length limits are loaded from settings.
 * ShouldShowView then tallies the cart to work out which kinds of products it holds, merges the
 * matching configuration groups into the enabled, required and notify arrays, and either shows the
 * form or navigates on. While the customer types, the view calls the index-based getters and
 * validators. SaveItemsValue writes everything back to the cart and builds a customer ID.
 */
using System;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.ShoppingCart;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// Form controller for the customer-information form. Every per-field lookup takes an index
	/// into the parallel arrays declared at the end of the class, so all of those arrays must stay
	/// in the same order.
	/// </summary>
	public class FormEnterCustomerInfoController : KioskFormController, FormEnterCustomerInfo.IController2, FormEnterCustomerInfo.IController
	{
		#region Constructors
		/// <summary>
		/// Sizes the value array to numOfItems. Settings come from the shared
		/// EnterCustomerInfoHelper instance, and the length limits are reloaded on each
		/// EnteringForm.
		/// </summary>
		public FormEnterCustomerInfoController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormEnterCustomerInfoController");
			_customerSettings = EnterCustomerInfoHelper.Instance; 
			itemsValue = new string[numOfItems];

		}
		#endregion

		#region Globals
		/// <summary>
		/// Resets state before each visit. SetCustomerFields only ORs values into the flag arrays,
		/// so without this clear, fields enabled for an earlier order would stay enabled for the
		/// next one.
		/// </summary>
		public virtual void EnteringForm()
		{
			_isLabOrder = false;
			_btcOrder = false;
			_btcOffsiteOnlyOrder = false;
			_kioskOrder = false;
			_hasPhotoGift = false;
			_hasLocalPoster = false;
			_hasLocalDuplex = false;
			_hasHub = false;
			custInfoPrivNoteEnabled = false;
			Array.Clear(itemsEnabled, 0, itemsEnabled.Length);
			Array.Clear(itemsRequired, 0, itemsRequired.Length);
			Array.Clear(itemsNotify, 0, itemsNotify.Length);
			SetupCharacterLengths();
		}
		
		/// <summary>
		/// Decides whether to display the form. An existing customer record skips it, unless the
		/// output immediacy is yes-video. Otherwise the form shows only when the cart needs
		/// customer info and at least one field is enabled; if not, it navigates "continue" and
		/// returns Ignore.
		/// </summary>
		public ViewChange ShouldShowView()
		{
			bool ignore = false;

			// Check whether we should ignore the view due to the presence of customer information.
			try
			{
				// If anything in this lookup throws, ignore stays false, so the decision falls
				// back to the order and field checks below.
				ISession aSession = SessionManager.Instance.GetTaskSession(State.TaskId);
				IShoppingCart theShoppingCart = (IShoppingCart)aSession.GetBusinessObject("shopping-cart");

				// Any stored customer attribute counts as existing customer info. The content is
				// not checked.
				if(theShoppingCart.GetCustomerAttributes().Length > 0)
				{
                    if (!isYesVideoApp())  // YES Video prevents this form from skipping if the customer info exists. Needed so on Missing order they can update email info.
                    {
                        ignore = true;
                        _logger.LogDebug("ShouldShowView -->  '{0}'", ignore.ToString());
                    }
                    else
                    {
                        _logger.LogDebug("Customer info exists, but allowing customer information to be updated.");
                    }
				}
			}
			catch( Exception ex)
			{
				ignore = false;
				_logger.LogErr("ShouldShowView --> Exception checking the customer information exists flag.\n{0}",ex.Message);
			}

			// Check whether customer information is needed for the order and whether any customer information fields are enabled.
			if(!ignore && OrderNeedsCustomerInfo() && AnyCustomerInfoFieldsEnabled())
			{
				// This runs SetCustomerFields a second time. Because it only ORs in the same
				// settings again, the arrays do not change.
				SetupItemsEnableState();
				return ViewChange.Display;
			}
			else
			{
				// Skipping the form moves the flow on by itself, so the caller only needs to act
				// on the returned Ignore.
				this.Navigate("continue");
				return ViewChange.Ignore;
			}
			
		}
		
		/// <summary>
		/// Clears the marketing-option and help flags, then merges field settings. Nothing in this
		/// class sets those two flags back to true, so GetCustInfoMarketOptEnabled and
		/// GetHelpOptionEnabled return false after this call.
		/// </summary>
		public void SetupItemsEnableState()
		{
            custInfoMarketOptEnabled = false;
            helpOptEnabled = false;

            //Set the enabled flag for each customer-info-related setting...
            SetCustomerFields();
		}
		#endregion

		#region Get-Set Methods
		/// <summary>
		/// Builds the stored mobile number by prefixing "+" and the dial prefix for
		/// _mobilePhoneCountryCode. An empty value is returned unchanged. If the country code is
		/// unknown, the digits come back without a prefix.
		/// </summary>
		private string GetFullMobilePhone()
		{
			string mobile=itemsValue[MOBILE_PHONE_IDX];
			try
			{
			if (!string.IsNullOrEmpty(mobile) )
			{
				
				string AUSTRALIA_COUNTRY_CODE="AUS";
				if(_mobilePhoneCountryCode==AUSTRALIA_COUNTRY_CODE)
				{
					// For AUS only, a 10-character number that starts with 0 loses that 0 first.
					// So "0412345678" becomes "412345678" and then "+P412345678", where P is the
					// dial prefix that is looked up.
					if(mobile.Length==10 &&  mobile[0]=='0' )
					{
						_logger.LogWarn( string.Format("GetFullMobilePhone: SPECIAL RULE. Remove leading zero for {0} mobile phone number.",AUSTRALIA_COUNTRY_CODE));
						mobile=mobile.Substring(1); //remove leading zero
					}
				}

				//Prepends the international dialing prefix.
				CountryCallingCodeHelper countryCodes=new CountryCallingCodeHelper();
				// The calling-code table is loaded again on every call. If the load or lookup
				// throws, the catch below returns whatever mobile held at that point.
				countryCodes.LoadData();
				CountryCallingCodeInfo countryCode=countryCodes.GetCountryCallingCodePrefix(_mobilePhoneCountryCode);
				if(countryCode!=null)
				{
					mobile=string.Format("{0}{1}{2}","+",countryCode.CountryDialPrefix, mobile);
				}
			}
			}
			catch(Exception Ex)
			{
				_logger.LogErr("GetFullMobilePhone :{0}", Ex.Message);
			}
			return mobile;
		}
		/// <summary>
		/// Writes every field to the cart, including the prefixed mobile number as Phone2, and
		/// derives the customer ID. It returns false and logs if any cart call throws. The session
		/// lookup sits outside the try, so a failure there propagates to the caller.
		/// </summary>
		public bool SaveItemsValue()
		{
			ISession aSession = SessionManager.Instance.GetTaskSession(State.TaskId);
			IShoppingCart theShoppingCart = (IShoppingCart)aSession.GetBusinessObject("shopping-cart");
			try
			{
				theShoppingCart.SetCustomerAttribute("FirstName",itemsValue[0]);
				theShoppingCart.SetCustomerAttribute("LastName",itemsValue[1]);
				theShoppingCart.SetCustomerAttribute("Address1",itemsValue[2]);
				theShoppingCart.SetCustomerAttribute("Address2",itemsValue[3]);
				theShoppingCart.SetCustomerAttribute("City",itemsValue[4]);
				theShoppingCart.SetCustomerAttribute("StateProvince",itemsValue[5]);
				theShoppingCart.SetCustomerAttribute("PostalCode",itemsValue[6]);
				theShoppingCart.SetCustomerAttribute("Phone1",itemsValue[PHONE_IDX]);
				theShoppingCart.SetCustomerAttribute("Email",itemsValue[EMAIL_IDX]);
				theShoppingCart.SetCustomerAttribute("Phone2",GetFullMobilePhone());
				
				//
				// Customer ID is last name plus last four digits of the phone number.  
				// If the phone number is blank, then the customer ID is the final 
				// four digits of the order ID preceded by the last name. 
				// If no last name, then use "UNK".
				//
				string strCustId = string.Empty;			
				// Customer ID is the last name plus the last four characters of the phone. For
				// example, "LEE" and "5551234567" give "LEE4567". The Substring needs at least
				// four characters; the default phone minimum is 4, and a shorter value throws into
				// the catch, which returns false.
				if ( (itemsValue[PHONE_IDX] != null) && (0 < itemsValue[PHONE_IDX].Length) )
				{
					strCustId = itemsValue[1] + itemsValue[PHONE_IDX].Substring(itemsValue[PHONE_IDX].Length - 4, 4);
				}
				else
				{
					// Log a warning to alert support personnel that no customer ID could be created normally.
					_logger.LogWarn("SaveItemsValue: no phone number, using BO order ID");
					
					// Get the Order ID and format it to four digits (D4 = "four Digits").
					IOrderAccessor orderAccessor = (IOrderAccessor) aSession.GetBusinessObject("order-accessor");
					// The modulo keeps the last four digits and D4 pads them with zeros. Order
					// 123456 gives "3456", and order 7 gives "0007", so with last name "LEE" the
					// ID is "LEE0007".
					int nOrderId = (int)orderAccessor.Order.Id%10000;
					string strOrderId = string.Format("{0:D4}", nOrderId);
					
					// Create the Customer ID.
					string strLastName = (null != itemsValue[1]) ? itemsValue[1] : "UNK";			// Default to "UNK" if no "Last Name"
					strCustId = strLastName + strOrderId;
					
					// Log a warning to alert support personnel that "a" customer ID exists, even though no phone number was collected.
					_logger.LogWarn("SaveItemsValue: created custId {0}", strCustId);
				}
				_logger.LogDebug("SaveItemsValue --> Setting a customer ID of '{0}' (an empty string means no phone number was entered).", strCustId);
				theShoppingCart.SetCustomerAttribute("customerId", strCustId);

				// The same ID is stored twice: as a customer attribute named "customerId" and as a
				// cart attribute named "customerid".
				theShoppingCart.SetAttribute("customerid", strCustId);
				return true;
			}
			catch( Exception E)
			{
				_logger.LogInfo("FormEnterCustomerInfo :" + E.Message);
				return false;
			}
		}
		
		/// <summary>
		/// The getter returns the email to notify, or null when the status-to-customer user mode is
		/// off or email is not both enabled and set to notify. A null email becomes "" so callers
		/// can tell "notify, but blank" apart from "do not notify".
		/// </summary>
		public string NotifyEmail
		{
			get
			{
				string result = null;
				
				try
				{
					if (UserModeSettings.IsEnabled("UM_SEND_STATUS_TO_CUSTOMER_ENABLED") && itemsEnabled[EMAIL_IDX] && itemsNotify[EMAIL_IDX])
					{
						string strEmail = itemsValue[EMAIL_IDX];
						result = (strEmail == null)? "": strEmail;
					}
				}
				catch (Exception ex)
				{
					_logger.LogErr("NotifyEmail error: {0}", ex.Message);
				}
				return result;
			}
			// The setter records on the cart that notifications go to the email field, in the
			// current UI language. The assigned value is not stored here. The address itself is
			// saved by SaveItemsValue.
			set
			{
				try
				{
					// Save the notification settings just for the task.
					ISession aSession = SessionManager.Instance.GetTaskSession(State.TaskId);
					IShoppingCart theShoppingCart = (IShoppingCart)aSession.GetBusinessObject("shopping-cart");

					theShoppingCart.SetCustomerAttribute("notificationFieldName", "email");
					theShoppingCart.SetCustomerAttribute("languageName", Languages.Current);
				}
				catch (Exception ex)
				{
					_logger.LogErr("NotifySetPhone error: {0}", ex.Message);
				}
			}
		}

		/// <summary>
		/// Works like the NotifyEmail getter, but for the mobile phone entry. It returns the raw
		/// entered value, not the prefixed form that SaveItemsValue stores.
		/// </summary>
		public string NotifyGetPhone()
		{
			string result = null;
			
			try
			{
				if (UserModeSettings.IsEnabled("UM_SEND_STATUS_TO_CUSTOMER_ENABLED") && itemsEnabled[MOBILE_PHONE_IDX] && itemsNotify[MOBILE_PHONE_IDX])
				{
					string strMobilePhone = itemsValue[MOBILE_PHONE_IDX];
					result = (strMobilePhone == null)? "": strMobilePhone;
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("NotifyGetPhone error: {0}", ex.Message);
			}
			
			return result;
		}
		
		/// <summary>
		/// Marks phone2 as the notification field and records the current language. The phone
		/// argument is not written; the number is stored as Phone2 by SaveItemsValue.
		/// </summary>
		public void NotifySetPhone(string phone)
		{
			try
			{
				// Save the notification settings just for the task.
				ISession aSession = SessionManager.Instance.GetTaskSession(State.TaskId);
				IShoppingCart theShoppingCart = (IShoppingCart)aSession.GetBusinessObject("shopping-cart");
				
				theShoppingCart.SetCustomerAttribute("notificationFieldName", "phone2");
				theShoppingCart.SetCustomerAttribute("languageName", Languages.Current);
			}
			catch (Exception ex)
			{
				_logger.LogErr("NotifySetPhone error: {0}", ex.Message);
			}
		}
		/// <summary>
		/// Country code read by GetFullMobilePhone. It defaults to "USA" until a caller sets it.
		/// </summary>
		public string PhoneCountyCode
		{
			get{return _mobilePhoneCountryCode;}
			set {_mobilePhoneCountryCode=value;}
		}

		
		/// <summary>
		/// Fills the caller's array from the cart, or with empty strings when there is no cart. The
		/// parameter hides the field of the same name, so this writes to the array passed in, not
		/// to the controller's own values. The array must hold at least MOBILE_PHONE_IDX + 1
		/// entries. Exceptions are rethrown.
		/// </summary>
		public void GetItemValues(string[] itemsValue)
		{
			// Reteive the Customer Info from the ShoppingCart, if it exists.
			try
			{
				ISession aSession = SessionManager.Instance.GetTaskSession(State.TaskId);
				IShoppingCart theShoppingCart = (IShoppingCart)aSession.GetBusinessObject("shopping-cart");

				if(theShoppingCart != null)
				{
					itemsValue[0]  = (string)theShoppingCart.GetCustomerAttribute("FirstName");
					itemsValue[1]  = (string)theShoppingCart.GetCustomerAttribute("LastName");
					itemsValue[2]  = (string)theShoppingCart.GetCustomerAttribute("Address1");
					itemsValue[3]  = (string)theShoppingCart.GetCustomerAttribute("Address2");
					itemsValue[4]  = (string)theShoppingCart.GetCustomerAttribute("City");
					itemsValue[5]  = (string)theShoppingCart.GetCustomerAttribute("StateProvince");
					itemsValue[6]  = (string)theShoppingCart.GetCustomerAttribute("PostalCode");
					itemsValue[PHONE_IDX]  = (string)theShoppingCart.GetCustomerAttribute("Phone1");
					itemsValue[EMAIL_IDX]  = (string)theShoppingCart.GetCustomerAttribute("Email");
					itemsValue[MOBILE_PHONE_IDX] = (string)theShoppingCart.GetCustomerAttribute("Phone2");
				}
				else
				{
					itemsValue[0] = "";
					itemsValue[1] = "";
					itemsValue[2] = "";
					itemsValue[3] = "";
					itemsValue[4] = "";
					itemsValue[5] = "";
					itemsValue[6] = "";
					itemsValue[PHONE_IDX] = "";
					itemsValue[EMAIL_IDX] = "";
					itemsValue[MOBILE_PHONE_IDX]= "";
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Which key set each field allows. NA marks the trailing entry that is not a data field.
		/// </summary>
		private enum KeyType { Alpha, Numeric, AlphaNumeric, AlphaNumericSpecial, NA };

		/// <summary>
		/// Display line on the layout that a field is written to. NA marks the trailing entry.
		/// </summary>
		enum LineTag {T0, T1, T2, T3, T4, T5, T6, NA };

		/// <summary>
		/// Replaces the default itemLength table with configured limits: column 0 holds the minimum
		/// and column 1 the maximum. The mobile row reuses the phone limits, so the default
		/// 9-character mobile minimum does not survive after EnteringForm runs.
		/// </summary>
		public void SetupCharacterLengths()
		{
			itemLength[0,0] = _customerSettings.CustInfoFirstNameMinChars;
			itemLength[1,0] = _customerSettings.CustInfoLastNameMinChars;
			itemLength[2,0] = _customerSettings.CustInfoStreet1MinChars;
			itemLength[3,0] = _customerSettings.CustInfoStreet2MinChars;
			itemLength[4,0] = _customerSettings.CustInfoCityMinChars;
			itemLength[5,0] = _customerSettings.CustInfoStateMinChars;
			itemLength[6,0] = _customerSettings.CustInfoZipMinChars;
			itemLength[7,0] = _customerSettings.CustInfoPhoneMinChars;		 
			itemLength[8,0] = _customerSettings.CustInfoEmailMinChars;
			itemLength[MOBILE_PHONE_IDX,0] = _customerSettings.CustInfoPhoneMinChars;

			itemLength[0,1] = _customerSettings.CustInfoFirstNameMaxChars;
			itemLength[1,1] = _customerSettings.CustInfoLastNameMaxChars;
			itemLength[2,1] = _customerSettings.CustInfoStreet1MaxChars;
			itemLength[3,1] = _customerSettings.CustInfoStreet2MaxChars;
			itemLength[4,1] = _customerSettings.CustInfoCityMaxChars;
			itemLength[5,1] = _customerSettings.CustInfoStateMaxChars;
			itemLength[6,1] = _customerSettings.CustInfoZipMaxChars;
			itemLength[7,1] = _customerSettings.CustInfoPhoneMaxChars;		  
			itemLength[8,1] = _customerSettings.CustInfoEmailMaxChars;
			itemLength[MOBILE_PHONE_IDX,1] = _customerSettings.CustInfoPhoneMaxChars;
		}

		/// <summary>
		/// Always asks the view to show the European standard key layout.
		/// </summary>
		public void GetEuroStdKeyShow(ref bool keyShow)
		{
			keyShow = true;
		}

		public string GetItemName(int indx)
		{
			return itemsName[indx];
		}

		/// <summary>
		/// For the landline field only, index 7, spaces are removed repeatedly while the last space
		/// sits within the final four characters. For example, "555 12 34" becomes "555 1234". The
		/// result is then upper-cased and trimmed. A null val throws.
		/// </summary>
		public void SetItemValue(int indx, string val)
		{
			if (indx == 7)
			{
				while (val.LastIndexOf(" ") >= 0 && val.LastIndexOf(" ") >= val.Length - 4)
				{
					val = val.Remove(val.LastIndexOf(" "), 1); 
				}
			}

			itemsValue[indx] = val.ToUpper().Trim();
		}

		public string GetItemValue(int indx)
		{			
			return itemsValue[indx];
		}

		public string GetItemAudioKey(int indx)
		{
			return auduiDataBaseKey[indx];
		}

		/// <summary>
		/// The telephone field gets its own error message key, and every other field uses the
		/// generic invalid key.
		/// </summary>
		public string GetErrorMsgKey(int indx)
		{
			return errorDialogMsgDataBaseKey[indx];
		}

		/// <summary>
		/// Limits come from itemLength after SetupCharacterLengths has run. Before that, they come
		/// from the defaults declared below.
		/// </summary>
		public int GetMinCharacterLimit(int indx)
		{
			return itemLength[indx,0];
		}

		public int GetMaxCharacterLimit(int indx)
		{
			return itemLength[indx,1];
		}
		public int GetNumOfItems()
		{
			return numOfItems;
		}

		public bool GetItemEnabled(int indx)
		{
			return itemsEnabled[indx];
		}

		public bool GetItemRequired(int indx)
		{
			return itemsRequired[indx];
		}

		public bool GetCustInfoPrivNoteEnabled()
		{
			return custInfoPrivNoteEnabled;
		}

		public bool GetHelpOptionEnabled()
		{
			return helpOptEnabled;
		}

		/// <summary>
		/// Navigation happens only when the matching flag is set. Otherwise the call does nothing.
		/// </summary>
		public void LaunchHelpForm()
		{
			if (helpOptEnabled)
				this.Navigate("HelpNeeded");
		}

		public void LaunchPrivacyNoticeForm()
		{
			if (custInfoPrivNoteEnabled)
				this.Navigate("PrivacyNotice");
		}

		public bool GetCustInfoMarketOptEnabled()
		{
			return custInfoMarketOptEnabled;
		}

		/// <summary>
		/// Full validation for a finished entry. An optional field left empty passes. Other
		/// non-phone fields must fall within the length limits, and email must also pass the
		/// structure checks. The two phone fields must fall within the character limits and also
		/// have a digit count within the phone or mobile digit range. A required field that is
		/// empty falls through these checks and is judged by them.
		/// </summary>
		public bool IsItemValueValid(int indx, string strItemValue)
		{
			if (!itemsRequired[indx] && strItemValue.Length == 0)
				return true;

			// GetIndexOfItem returns 0 when no name matches, so these comparisons rely on the
			// prompt strings matching itemsName exactly.
			if (indx != this.GetIndexOfItem("Prompt.PhoneNumber") && indx != this.GetIndexOfItem("Prompt.MobilePhoneNumber"))
			{
				if (strItemValue.Length >= this.GetMinCharacterLimit(indx) && strItemValue.Length <= this.GetMaxCharacterLimit(indx))
				{
				
					if (indx == GetIndexOfItem("Prompt.Email"))
					{
						if (strItemValue.Contains("@"))
						{
							try
							{
								// IndexOf finds the first '@', and it must not be the first
								// character. For example, "@x.com" fails here.
								Int32 atChar = strItemValue.IndexOf('@');
								if (atChar > 0 && atChar < strItemValue.Length)
								{
									String localPart = strItemValue.Substring(0, atChar);
									// A local part of 64 characters or more is rejected.
									if (localPart.Length >= 64)
									{
										return false;
									}

									if (strItemValue.Length <= atChar + 1)
									{
										_logger.LogErr("Email address must contain both <local>@<domain> parts. Invalid address.");
										return false;
									}

									String domainPart = strItemValue.Substring(atChar + 1, (strItemValue.Length - (atChar + 1)));
									if (domainPart == null || domainPart.Length < 1)
									{
										_logger.LogErr("Email address must contain both <local>@<domain> parts. Invalid address. No Domain.");
										return false;
									}

									if (false == domainPart.Contains(@"."))
									{
										_logger.LogErr("Exception validating email address. Domain does not contain a '.'");
										return false;
									}
								}
								else
								{
									return false;
								}
							}
							catch (Exception ex)
							{
								_logger.LogErr("Exception validating email address. " + ex.ToString());
								return false;
							}
						}
						else
						{
							_logger.LogErr("Email address does not contain a '@' character. Invalid address");
							return false;
						}

						// A double dot anywhere in the address rejects it, including inside the
						// local part.
						if (strItemValue.Contains(@".."))
						{
							return false;
						}
					}
					return true;
				}
			}
			else
			{
				if (strItemValue.Length >= this.GetMinCharacterLimit(indx) && strItemValue.Length <= this.GetMaxCharacterLimit(indx))
				{
					char[] chArray;
					chArray = strItemValue.ToCharArray();
					int iNumDigits = 0;
					// Only the characters '0' through '9' count as digits, so punctuation and
					// spaces pass the length check without adding to the digit count. For example,
					// "(555) 123-4567" is 14 characters with 10 digits, which falls within the
					// default 4–18 range.
					for (int i = 0; i < strItemValue.Length; ++i)
					{
						if (chArray[i] >= '0' && chArray[i] <= '9')
							++iNumDigits;
					}

					int minValueToValidate=GetMinPhoneDigits();
					int maxValueToValidate = GetMaxPhoneDigits();

					if (indx ==GetIndexOfItem("Prompt.MobilePhoneNumber"))
					{
						minValueToValidate =GetMinPhoneCellDigits();
						maxValueToValidate = GetMaxPhoneCellDigits() ; 
					}

					if (iNumDigits >= minValueToValidate && iNumDigits <=maxValueToValidate)
						return true;
				}
			}
			return false;
		}
		
		public bool AlphaKeysOnly(int indx)
		{ 
			return (KeyType.Alpha == itemKeysRequired[indx])? true: false ;
		}
		
		public bool NumericKeysOnly(int indx)
		{ 
			return (KeyType.Numeric == itemKeysRequired[indx])? true: false ;
		}

		public bool AlphaNumericKeysOnly(int indx)
		{ 
			return (KeyType.AlphaNumeric == itemKeysRequired[indx])? true: false ;
		}

		public bool AlphaNumericSpecialKeysOnly(int indx)
		{ 
			return (KeyType.AlphaNumericSpecial == itemKeysRequired[indx]) ? true : false;
		}
				
		/// <summary>
		/// A lighter check for input in progress. Only upper bounds apply, so the customer can keep
		/// typing toward the minimum. Phone fields also cap the digit count. Any exception, such as
		/// a null value, returns false.
		/// </summary>
		public bool IsItemLengthValid(int indx, string strItemValue)
		{
			try
			{
				if (indx != this.GetIndexOfItem("Prompt.PhoneNumber") && indx != this.GetIndexOfItem("Prompt.MobilePhoneNumber"))
				{
					if (strItemValue.Length <= this.GetMaxCharacterLimit(indx))
						return true;
				}
				else
				{
					if (strItemValue.Length > this.GetMaxCharacterLimit(indx))
						return false;
					
					char[] chArray;
					chArray = strItemValue.ToCharArray();
					int iNumDigits = 0;
					for (int i = 0; i < strItemValue.Length; ++i)
					{
						if (chArray[i] >= '0' && chArray[i] <= '9')
							++iNumDigits;
					}

					// The mobile field uses the cell digit maximum and the landline uses the phone
					// maximum. Both default to 18.
					int valueToValidate= indx ==GetIndexOfItem("Prompt.MobilePhoneNumber") ?  GetMaxPhoneCellDigits() : GetMaxPhoneDigits();  

					if (iNumDigits <= valueToValidate)
						return true;
				}
				return false;
			}
			catch( Exception E)
			{
				_logger.LogInfo("FormEnterCustomerInfo :" + E.Message);
				return false;
			}
		}

		public string GetLineItem(int formLineIndx)
		{
			StringBuilder lineText = new StringBuilder();
			LineTag lineTag;

			switch (formLineIndx)
			{ // For each form line row indicate how this form row number translates to the 
				// PM Text line for display.  Multiple form rows could go to the same PM Text line
				// in the layout manager.
				case 0: lineTag = LineTag.T0;
					break;
				case 1: lineTag = LineTag.T1;
					break;
				case 2: lineTag = LineTag.T2;
					break;
				case 3: lineTag = LineTag.T3;
					break;
				case 4: lineTag = LineTag.T4;
					break;
				case 5: lineTag = LineTag.T5;
					break;
				case 6: lineTag = LineTag.T6;
					break;
				default: lineTag = LineTag.T0;
					break;
			}

			// Check through each item in the omnibus items to see if it has been entered.
			// If it has, check to see if it maps to the PM Text line being looked up.
			// If so, add it.
			for(int i=0; i<numOfItems; ++i)
			{
				if (itemsEnabled[i] || !String.IsNullOrEmpty(itemsValue[i]))
				{
					if (textLineLocation[i] == lineTag)
					{
						if (lineText.Length > 0)
							lineText.Append(" ");
						lineText.Append(itemsValue[i]);
					}
				}
			}

			// If no information on this line, return empty.
			if (lineText.Length == 0)
				return "";

			// Otherwise, return the value.
			return lineText.ToString();
		}
        #endregion

        #region Methods

		/// <summary>
		/// Reloads the field settings for the current order flags, then reports whether at least
		/// one field is enabled. An exception is logged and reported as false, which makes
		/// ShouldShowView skip the form.
		/// </summary>
		protected bool AnyCustomerInfoFieldsEnabled()
		{
			bool supportsCustomerInformation= false;
			
			try
			{
				string[] customerInfoFields = Enum.GetNames(typeof(CustomerInfoHelper.CustomerInfoFields));
				
				SetCustomerFields();
				
				foreach (bool isSupported in itemsEnabled)
				{
					if (isSupported)
					{
						supportsCustomerInformation = true;
						break;  //ok, we are done.
					}
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("AnyCustomerInfoFieldsEnabled - {0}",ex.Message);
			}			
			return supportsCustomerInformation;
		}		

		/// <summary>
		/// Merges configuration groups into the field arrays, one group for each order type
		/// present. The enum name at position i is read into array slot i, so the enum order must
		/// match the item order. All values are OR'ed, so a field enabled in any applicable group
		/// stays enabled. CurrentConfigGroup is left set to the last group applied.
		/// </summary>
		protected virtual void SetCustomerFields()
		{
			//Get the entire customer info enum list..
			string[] customerInfoFields = Enum.GetNames(typeof(CustomerInfoHelper.CustomerInfoFields));
			
			// For yes-video, only its own group applies, and the method returns before the
			// order-type groups are considered.
			if (isYesVideoApp()) 
			{
				CustomerInfoHelper.CurrentConfigGroup = "YesVideoCustomerInfo";
				for (int i=0; i < customerInfoFields.Length; i++)
				{
					itemsEnabled[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "enabled"); //items enabled for YesVideo by default.
					itemsRequired[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "required");			
					// A field notifies only if it supports notification and the group's setting
					// turns notify on.
					itemsNotify[i] |= CustomerInfoHelper.GetBoolPrivateAttribute(customerInfoFields[i], "supportsNotify") &&
                        CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "notify");						
				}

                custInfoPrivNoteEnabled |= CustomerInfoHelper.GetBoolSettingAttribute("PrivacyNotice", "enabled");
                return;
			}
			// The lab group applies only when the order has no BTC products, so a mixed lab and
			// BTC order uses the BTC group instead.
			if (_isLabOrder && !_btcOrder) //If its a lab order that is not BTC.
			{
				//Specific config group for lab orders...
				CustomerInfoHelper.CurrentConfigGroup = "Lab";
				for (int i=0; i < customerInfoFields.Length; i++)
				{
					itemsEnabled[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "enabled"); 
					itemsRequired[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "required");			
					itemsNotify[i] |= CustomerInfoHelper.GetBoolPrivateAttribute(customerInfoFields[i], "supportsNotify") &&
                        CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "notify");						
				}

                custInfoPrivNoteEnabled |= CustomerInfoHelper.GetBoolSettingAttribute("PrivacyNotice", "enabled");
			}
			
			if (_kioskOrder)
			{
				//Specific config group for kiosk orders...
				CustomerInfoHelper.CurrentConfigGroup = "CustomerInfo";
				for (int i=0; i < customerInfoFields.Length; i++)
				{
					itemsEnabled[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "enabled"); 
					itemsRequired[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "required");			
					itemsNotify[i] |= CustomerInfoHelper.GetBoolPrivateAttribute(customerInfoFields[i], "supportsNotify") &&
                        CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "notify");						
				}

                custInfoPrivNoteEnabled |= CustomerInfoHelper.GetBoolSettingAttribute("PrivacyNotice", "enabled");
			}
			if (_btcOrder)
			{
				CustomerInfoHelper.CurrentConfigGroup = "BTCCustomerInfo";
				for (int i=0; i < customerInfoFields.Length; i++) 
				{
					itemsEnabled[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "enabled");
					itemsRequired[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "required");
					// When every BTC product in the order is offsite, the BTC group adds no notify
					// flags.
					if(!_btcOffsiteOnlyOrder)
					{
						itemsNotify[i] |= CustomerInfoHelper.GetBoolPrivateAttribute(customerInfoFields[i], "supportsNotify") &&
                            CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "notify");
					}
				}

                custInfoPrivNoteEnabled |= CustomerInfoHelper.GetBoolSettingAttribute("PrivacyNotice", "enabled");
			}
			if (_hasPhotoGift)
			{
				CustomerInfoHelper.CurrentConfigGroup = "PhotoGiftingCustomerInfo";
				for (int i=0; i < customerInfoFields.Length; i++) 
				{
					itemsEnabled[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "enabled");
					itemsRequired[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "required");
					itemsNotify[i] |= CustomerInfoHelper.GetBoolPrivateAttribute(customerInfoFields[i], "supportsNotify") &&
                        CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "notify");
				}

				custInfoPrivNoteEnabled |= CustomerInfoHelper.GetBoolSettingAttribute("PrivacyNotice", "enabled");
			}
			if (_hasLocalPoster)
			{
				CustomerInfoHelper.CurrentConfigGroup = "WideFormatCustomerInfo";
				for (int i=0; i < customerInfoFields.Length; i++) 
				{
					itemsEnabled[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "enabled");
					itemsRequired[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "required");
					itemsNotify[i] |= CustomerInfoHelper.GetBoolPrivateAttribute(customerInfoFields[i], "supportsNotify") &&
                        CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "notify");
				}

				custInfoPrivNoteEnabled |= CustomerInfoHelper.GetBoolSettingAttribute("PrivacyNotice", "enabled");
			}
			if (_hasLocalDuplex)
			{
				CustomerInfoHelper.CurrentConfigGroup = "DuplexCustomerInfo";
				for (int i=0; i < customerInfoFields.Length; i++) 
				{
					itemsEnabled[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "enabled");
					itemsRequired[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "required");
					itemsNotify[i] |= CustomerInfoHelper.GetBoolPrivateAttribute(customerInfoFields[i], "supportsNotify") &&
                        CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "notify");
				}

				custInfoPrivNoteEnabled |= CustomerInfoHelper.GetBoolSettingAttribute("PrivacyNotice", "enabled");
			}
			if (_hasHub)
			{
				CustomerInfoHelper.CurrentConfigGroup = "HubCustomerInfo";
				// The hub group sets enabled and required only, so hub orders add no notify flags.
				for (int i=0; i < customerInfoFields.Length; i++) 
				{
					itemsEnabled[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "enabled");
					itemsRequired[i] |= CustomerInfoHelper.GetBoolSettingAttribute(customerInfoFields[i], "required");
				}
				
				custInfoPrivNoteEnabled |= CustomerInfoHelper.GetBoolSettingAttribute("PrivacyNotice", "enabled");
			}
		}

		/// <summary>
		/// Sets the order-type flags read by SetCustomerFields and returns whether any product
		/// needs customer info. Film drop-off always needs it and uses the BTC group when an
		/// "AnyLabBTC" device is enabled, or the lab group otherwise. Yes-video always needs it.
		/// Any other order is judged by tallying the cart.
		/// </summary>
		protected virtual bool OrderNeedsCustomerInfo()
		{
            if (isFilmDropOffApp())
            {
                _logger.LogInfo("OrderNeedsCustomerInfo - this is a film drop off order, using lab config information.");
                if (EnablerManager.IsDeviceEnabled("AnyLabBTC"))
                    _btcOrder = true;
                else  
                    _isLabOrder = true;
               
                return true;
            }

            if (isYesVideoApp())  //No special requirements on customer info for YesVideo.
            {
                return true;
            }
            
			//Check ProductTally to see if lab products or photo gifting products are present...
			ProductTally tally = new ProductTally();
			ISession aSession = SessionManager.Instance.GetTaskSession(State.TaskId);
            IShoppingCart theShoppingCart = (IShoppingCart)aSession.GetBusinessObject("shopping-cart");
			tally.TallyCart(theShoppingCart);

			int photoGiftCount = tally.GetCount(ProductTally.ProductType.PhotoGift, ProductTally.CountType.TotalQuantityOrdered);
			_hasPhotoGift = (0< photoGiftCount) ? true : false;
			_logger.LogInfo("OrderNeedsCustomerInfo - {0}", _hasPhotoGift ? "includes photo gifting products." : "NO photo gifting products."); 
			int posterCount = tally.GetCount(ProductTally.ProductType.LFPoster, ProductTally.CountType.TotalQuantityOrdered);
			_hasLocalPoster = (0 < posterCount) ? true : false;
			_logger.LogInfo("OrderNeedsCustomerInfo - {0}", _hasLocalPoster ? "includes poster products." : "NO poster products."); 
			int duplexCount = tally.GetCount(ProductTally.ProductType.LFDuplex, ProductTally.CountType.TotalQuantityOrdered);
			_hasLocalDuplex = (0 < duplexCount) ? true : false;
			_logger.LogInfo("OrderNeedsCustomerInfo - {0}", _hasLocalDuplex ? "includes duplex products." : "NO duplex products."); 
			int hubCount = tally.GetCount(ProductTally.ProductType.InStorePickcup, ProductTally.CountType.TotalQuantityOrdered);
			_hasHub = (0 < hubCount) ? true : false;
			_logger.LogInfo("OrderNeedsCustomerInfo - {0}", _hasHub ? "includes HUB products." : "NO HUB products.");

			int rtlCount = tally.GetCount(ProductTally.ProductType.BTCAllRetail, ProductTally.CountType.TotalQuantityOrdered);			
			_btcOrder = 0< rtlCount ? true : false;
			_logger.LogInfo("OrderNeedsCustomerInfo - {0}", _btcOrder ? "includes BTC products." : "NO BTC products.");

			int rtlOffsitCount = tally.GetCount(ProductTally.ProductType.BTCRetailOffsite, ProductTally.CountType.TotalQuantityOrdered);			
			// Offsite-only means there is at least one BTC product and all of them are offsite.
			// For example, 3 BTC with 3 offsite gives true, and 3 BTC with 2 offsite gives false.
			_btcOffsiteOnlyOrder = 0<rtlCount && rtlOffsitCount==rtlCount ;
			_logger.LogInfo("OrderNeedsCustomerInfo - There are {0} BTC and {1} Offsite prodcuts",rtlCount, rtlOffsitCount);

			int labCount = tally.GetCount(ProductTally.ProductType.LFAll, ProductTally.CountType.TotalQuantityOrdered);
			_isLabOrder = 0 < labCount ? true : false;
			_logger.LogInfo("OrderNeedsCustomerInfo - {0}", _isLabOrder ? "includes lab products." : "NO lab products.");

			// Whatever is left of the cart's product count after subtracting the tallied
			// categories counts as kiosk-fulfilled. For example, 5 products with 2 BTC and 1 lab
			// leaves 2, so _kioskOrder is true.
			_kioskOrder = 0 < (theShoppingCart.NumberOfProducts - (rtlCount+labCount+photoGiftCount+posterCount+duplexCount+hubCount)) ? true : false;
			_logger.LogInfo("OrderNeedsCustomerInfo - {0}", _kioskOrder ? "includes products fulfilled at the the kiosk." : "NO products fulfilled at the the kiosk.");

			// The return value depends only on the CustomerInfo tally. The category flags above
			// only choose which configuration groups supply the fields.
			bool orderNeedsCustomerInfo = 0 < tally.GetCount(ProductTally.ProductType.CustomerInfo, ProductTally.CountType.TotalQuantityOrdered) ? true : false;
			_logger.LogInfo("OrderNeedsCustomerInfo - {0}", orderNeedsCustomerInfo ? "products with a service level / destination combination that require customer information." : "NO products with a service level / destination combination that require customer information.");

			return orderNeedsCustomerInfo;
		}

        /// <summary>
        /// Film drop-off and yes-video are both recognised by the "output-immediacy" task state
        /// value. A missing or non-string value counts as neither.
        /// </summary>
        private bool isFilmDropOffApp()
        {
            string o = base.State["output-immediacy"] as string;

            if (o != null && o == "drop-off")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private bool isYesVideoApp()
        {
            string o = base.State["output-immediacy"] as string;

            if (o != null && o == "yes-video")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Linear search by prompt name. It returns 0, the first-name index, when the name is not
        /// found.
        /// </summary>
        private int GetIndexOfItem(string item)
		{
			for (int i=0; i< itemsName.Length; i++)
			{
				if (itemsName[i] == item)
				{
					return i;
				}
			}

			return 0;
		}

		public int GetMinPhoneDigits()
		{
			return phoneMinDigits;
		}
	
		public int GetMaxPhoneDigits()
		{
			return phoneMaxDigits;
		}

		public int GetMinPhoneCellDigits()
		{
			return phoneCellMinDigits;
		}
	
		public int GetMaxPhoneCellDigits()
		{
			return phoneCellMaxDigits;
		}
        #endregion

        #region Datamembers
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger=null;
		
		private bool _btcOrder;
		private bool _btcOffsiteOnlyOrder;
		private bool _kioskOrder;
		private bool _hasPhotoGift;
		private bool _hasLocalPoster;
		private bool _hasLocalDuplex;
		private bool _hasHub;
		EnterCustomerInfoHelper _customerSettings;
        private bool custInfoPrivNoteEnabled;
        private bool custInfoMarketOptEnabled;
        private bool helpOptEnabled;
		private bool _isLabOrder;
		const string _STATE_KEY_ORDER_ID = "CURRENTORDERID";
		const string _STATE_KEY_CUSTOMER_INFORMATION_EXISTS ="CustomerInfoExistsFor";

		const byte VK_0 = 48; const byte VK_1 = 49;
		const byte VK_2 = 50; const byte VK_3 = 51;
		const byte VK_4 = 52; const byte VK_5 = 53;
		const byte VK_6 = 54; const byte VK_7 = 55;
		const byte VK_8 = 56; const byte VK_9 = 57;
		
		#region Item number assignments

		/// <summary>
		/// Indexes of the phone, email and mobile entries in every parallel array. The first seven
		/// fields are addressed by literal indexes 0–6 elsewhere.
		/// </summary>
		int PHONE_IDX = 7,EMAIL_IDX=8,MOBILE_PHONE_IDX=9;

		// The following items are parallel.
		const int numOfItems = 10;
		/// <summary>
		/// This array and the audio, key-type and line arrays carry one extra trailing entry past
		/// numOfItems. The error-key array and itemLength have exactly numOfItems rows.
		/// </summary>
		string[] itemsName = 
			{"Prompt.FirstName",
				"Prompt.LastName",
				"Prompt.StreetAddr1",
				"Prompt.StreetAddr2",
				"Prompt.City",
				"Prompt.StateOrProvince",
				"Prompt.PostalCode",
				"Prompt.PhoneNumber",
				"Prompt.Email",
                "Prompt.MobilePhoneNumber", ""
			};
		
		string[] itemsValue;
		
		string[] auduiDataBaseKey = 
			{"Common.FirstNameAudio",
				"Common.LastNameAudio",
				"Common.StreetAddress1Audio",
				"Common.StreetAddress2Audio",
				"Common.CityAudio",
				"Common.StateProvinceAudio",
				"Common.PostalCodeAudio",
				"Common.PhoneNumberAudio",
				"Common.EmailAddressAudio",
				"Common.PhoneNumberAudio",

				// no data
				"Common.ReviewDoneAudio"
			};

		string[] errorDialogMsgDataBaseKey = 
			{ "FormEnterCustomerInfo.Invalid",
				"FormEnterCustomerInfo.Invalid",
				"FormEnterCustomerInfo.Invalid",
				"FormEnterCustomerInfo.Invalid",
				"FormEnterCustomerInfo.Invalid",
				"FormEnterCustomerInfo.Invalid",
				"FormEnterCustomerInfo.Invalid",
				"FormEnterCustomerInfo.TelephoneInvalid",
				"FormEnterCustomerInfo.Invalid",
				"FormEnterCustomerInfo.Invalid"
            };
		
		// (Min, Max)
		int[,] itemLength = 
			{ { 1, 20 }, // Limited to 20 so that we won't have problem for customer Id.
				{ 1, 25 },
				{ 1, 50 },
				{ 1, 50 },
				{ 1, 24 },
				{ 1, 22 },
				{ 1, 10 },
				{ 4, 28 },  // (minPhoneDigits,maxPhoneDigits)
				{ 1, 50 },
                { 9, 28 }   // (minPhoneDigits,maxPhoneDigits)
            };
		
		KeyType[] itemKeysRequired = 
			{KeyType.AlphaNumeric, 
				KeyType.AlphaNumeric, 
				KeyType.AlphaNumeric, 
				KeyType.AlphaNumeric, 
				KeyType.AlphaNumeric, 
				KeyType.AlphaNumeric, 
				KeyType.AlphaNumeric, 
				KeyType.Numeric, 
				KeyType.AlphaNumericSpecial,
				KeyType.Numeric, 
				KeyType.NA
			};
		
		/// <summary>
		/// Each field's review line as read by GetLineItem. The mobile number is the only field on
		/// T6.
		/// </summary>
		LineTag[] textLineLocation =
			{ LineTag.T0,   // firstName -> top line
				LineTag.T0,   // lastName -> top line
				LineTag.T1,   // Street1 -> 2nd line
				LineTag.T2,   // Street 2 -> 3rd line
				LineTag.T3,   // City
				LineTag.T3,   // State -> 4th line
				LineTag.T3,   // Zip -> 4th line
				LineTag.T4,   // Phone -> 5th line
				LineTag.T5,    // Email -> 6th line
                LineTag.T6,
				LineTag.NA    // end
			};

		#endregion

		// Globals to get enablement states from Config
		bool[] itemsEnabled = new bool[numOfItems];
		/// <summary>
		/// The flag arrays are filled only through the OR merges in SetCustomerFields and cleared
		/// in EnteringForm. Required status is checked only in IsItemValueValid.
		/// </summary>
		bool[] itemsRequired = new bool[numOfItems];
		bool[] itemsNotify = new bool[numOfItems];

		// Globals to store validation settings.
		int phoneMinDigits = 4, phoneMaxDigits = 18;
		/// <summary>
		/// Digit-count ranges for phone validation. These are separate from the character limits in
		/// itemLength, so a formatted number can be longer than its digit count.
		/// </summary>
		int phoneCellMinDigits = 9, phoneCellMaxDigits = 18;

		//Mobile phone country of origin
		//added incase normalize phone is bypassed and default USA code is not set.
		string _mobilePhoneCountryCode="USA";
		#endregion
    }
}
