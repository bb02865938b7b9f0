/*
 * Decides whether the CD copies dialog appears and holds the copy count the customer edits.
 * InitializeKioskFormView takes the first CD product in the task's MIKE order that is allowed in
 * the cart, matches State["default-product"] and has a nonzero quantity. It caches that product's
 * CDs per copy and quantity, and takes the disc limit from the retailer CD helper or the picture
 * CD helper. The form then reads and sets ProductQuantity, and ThinkAndNavigate writes the final
 * count back to the cached product.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;

using Velneto.PM.Common.Session;

using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.Output.CD
{
    /// <summary>
    /// Controller for the dialog that lets the customer choose the number of CD copies.
    /// </summary>
    public class CDCopiesDialogController : KioskFormController, FormCDCopies.IController
    {
		private LoggingHelper _logger;
		private IProductInstance _cdProduct;
		private int _cdsPerCopy;
		private int _cdProductCopies;
		/// <summary>
		/// Stays 5 when no matching CD product is found or an exception occurs before the helper
		/// limit is read.
		/// </summary>
		private int _cdMaxQuantity = 5;
		private RetailerCDHelper _retailercdhelper;
		private SetupPictureCD _picturecdhelper;

		public CDCopiesDialogController( Navigator navigator ) : base ( navigator )
		{
            _logger = new LoggingHelper("CDCopiesDialogController");			            
		}
		
		public ViewChange InitializeKioskFormView()
		{
            try
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                MIKE mike = session.GetBusinessObject(@"mike") as MIKE;

                IProductInstance[] products = mike.GetProducts("", (string)State["application-name"]);
                string defaultProduct = State["default-product"].ToString();

                for (int i = 0; i < products.Length; i++)
                {
                    // The loop stops at the first product that passes all four tests, so any later
                    // match is ignored.
                    if ((products[i].AllowProductInShoppingCart) &&
                        (products[i] is ICDProductInstance) &&
                        (products[i].ProductID.Equals(defaultProduct)) &&  // only calling this for CD products currently
                        (products[i].Quantity > 0))  // only interested in products with a nonzero quantity
                    {
                        _cdProduct = products[i];
                        break;
                    }
                }

                if (_cdProduct != null)
                {
                    _cdsPerCopy = ((ICDProductInstance)_cdProduct).NumberOfCDsToBeCreated; 
					_cdProductCopies = _cdProduct.Quantity;							

					// Both helpers must exist before the RetailerCDAppUsed check below, since that
					// property calls into _retailercdhelper.
					_retailercdhelper = new RetailerCDHelper ();
					_picturecdhelper = new SetupPictureCD();
					
					if (RetailerCDAppUsed)	
					{
						_cdMaxQuantity = _retailercdhelper.MaxCDs;
					}
					else
					{
						_cdMaxQuantity = _picturecdhelper.MaxCDs;
					}
					
					
					// The dialog is shown only if one more disc still fits within the limit. With
					// 2 CDs per copy and a limit of 5: 1 copy gives 3 and shows, 2 copies gives
					// exactly 5 and shows, 3 copies gives 7 and is skipped.
					if ((_cdsPerCopy*_cdProductCopies ) + 1 <= _cdMaxQuantity)
                    {                        
                        return ViewChange.Show;
                    }
                    else
                    {                        
                        return ViewChange.DoNotShow;
                    }
                }
                else
                {
                    return ViewChange.DoNotShow;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception determining whether to show the dialog, exception message = " + ex.Message);
                // Any failure during the lookup hides the dialog rather than showing it with
                // incomplete values.
                return ViewChange.DoNotShow;
            }
		}

		/// <summary>
		/// Valid only after InitializeKioskFormView has created _retailercdhelper.
		/// </summary>
		private bool RetailerCDAppUsed
		{
			get
			{
				return _retailercdhelper.RetailerCDRequested (State.TaskId);
			}
		}
		
        public string[] GetMessageArgs()
        {
            // Reads the CD count from the product again instead of using _cdsPerCopy, so it needs
            // the _cdProduct found during initialization.
            string[] messageArgs = new string[1] { ((ICDProductInstance)_cdProduct).NumberOfCDsToBeCreated.ToString() };
            return messageArgs;
        }

        public bool ShouldShowButton(int index, string labelKey)
        {
            return true;
        }

        public virtual void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            // Whatever value the form last set through ProductQuantity becomes the order's
            // quantity, whichever button was pressed.
            _cdProduct.Quantity = _cdProductCopies;
            Navigate( "continue" );
        }

		public int ProductQuantity
		{
			get{ return _cdProductCopies; }
			set { _cdProductCopies = value; }
		}
		
		public int MaximumCopies
		{
			get{ return _cdMaxQuantity; }
		}

		public int CDsPerCopy
		{
			get{ return _cdsPerCopy; }
		}
    }
}
