/*
 * Drives the error screen shown when creating an order fails for some products in the kiosk cart.
 * InitializeKioskFormView takes the "mike" object from the task session and collects its products
 * in error. It throws unless each one reduces to bad user input, and keeps that error with the
 * product list. GetMessageArgs then uses them to count bad items for the screen text, and
 * ThinkAndNavigate uses them to strip those items before passing navigation to a
 * FormDialogController. InitializeKioskFormView must run first, because the other two dereference
 * the product array it fills.
 */
namespace Velneto.PM.Views.Checkout
{
	using System;
	using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.RetailPlatform.Logging;
	using Velneto.PM.Common.Session;
    using Velneto.PM.MIKEObjects;
    using Velneto.RetailPlatform.ShoppingCart.Conversion;
    using Velneto.PM.CommonForms;
    using Velneto.PM.AppObjects;
    using Velneto.RetailPlatform.ShoppingCart;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.Device;
    using Velneto.RetailPlatform.DeviceManager;
    using Velneto.RetailPlatform.AlarmHelper;
    using Velneto.RetailPlatform.Alarm;
    using Velneto.PM.ShoppingCart;
    using Velneto.RetailPlatform.CommonDefs;

    /// <summary>
    /// Controller for the Create Order Error screen.
    /// </summary>
    public class CreateOrderErrorController : KioskFormController, FormDialog.IController
	{
        protected ISession ssn;
        protected MIKE mike;
        /// <summary>
        /// Products reported in error by the last InitializeKioskFormView; null until it runs.
        /// </summary>
        private IProductInstance[] _badProducts = null;

        protected FormDialogController _helper;
        protected LoggingHelper _logger;
        /// <summary>
        /// Error of the last product examined in InitializeKioskFormView. It stays ConversionOK
        /// when no product is in error, and GetMessageArgs then reports the plain product count,
        /// which is zero.
        /// </summary>
        private ConversionErrorType _err = ConversionErrorType.ConversionOK;

		public CreateOrderErrorController(Navigator navigator)
			: base(navigator)
		{
            // After bad products are removed, this helper finishes the button handling.
            _helper = new FormDialogController(navigator);
        }

		/// <summary>
		/// Initialize the controller. 
		/// </summary>
		/// <returns>
		/// The <see cref="ViewChange"/> for the next View has to be returned.
		/// </returns>
		public ViewChange InitializeKioskFormView()
		{
			//get order level session and mike object
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            mike = (MIKE)session.GetBusinessObject("mike");

            _badProducts = mike.ProductsInError();
            ConversionErrorType aProductError = ConversionErrorType.ConversionOK;
            _err = ConversionErrorType.ConversionOK;

            // Throws on the first product whose error is neither BadUserInput nor
            // ConversionErrorProductOverall, and nothing here catches it.
            foreach (IProductInstance prod in _badProducts)
            {
                _err = prod.LastErrorForProduct;
                Logger.LogErr("ProductID {0} Destination {1} Error {2}", prod.ProductID, prod.ProductDestination, _err);

                if (_err == ConversionErrorType.ConversionErrorProductOverall)
                {
                    // The continue inside the switch moves on to the next input. The break after
                    // the switch ends the scan, so only the first input with a non-permissible
                    // error is logged.
                    for (int inputIndex = 0; inputIndex < prod.NumberOfItemsInProduct; ++inputIndex)
                    {
                        aProductError = prod.GetLastConversionErrorForInput(inputIndex);
                        switch (aProductError)
                        {
                            case ConversionErrorType.ConversionOK:
                            case ConversionErrorType.BadUserInput:
                            case ConversionErrorType.ConversionNotDone:
                            case ConversionErrorType.ConversionCancelled:
                                {
                                    // no logging needed;
                                    // the above are documented in help as permissible.
                                    continue;
                                }
                            default:
                                {
                                    Logger.LogErr("Input index {0} Error {1}", inputIndex, aProductError);
                                    break;
                                }
                        }

                        break;
                    } // for

                    // An overall product error is always treated as bad user input, whatever its
                    // inputs showed, so it never triggers the throw below.
                    _err = ConversionErrorType.BadUserInput;
                }

                if (_err != ConversionErrorType.BadUserInput)
                {
                    throw new Exception("CreateOrderErrorController: conversion error other than BadUserInput, " + _err.ToString());
                }
            }

            return ViewChange.CreateNewView;
        }

        public string[] GetMessageArgs()
        {
            string[] args = new string[1];

            int numBadProds = 0;

            // Reached only when no product was in error, because InitializeKioskFormView otherwise
            // leaves _err as BadUserInput or throws.
            if (_err != ConversionErrorType.BadUserInput)
            {
                numBadProds = _badProducts.Length;
            }
            else
            {
                // Counts inputs, not products. For example, one overall-error product with three
                // inputs, two of them BadUserInput, gives 2.
                foreach (IProductInstance prod in _badProducts)
                {
                    if (prod.LastErrorForProduct == ConversionErrorType.ConversionErrorProductOverall)
                    {
                        for (int inputIndex = 0; inputIndex < prod.NumberOfItemsInProduct; ++inputIndex)
                        {

                            if (prod.GetLastConversionErrorForInput(inputIndex) == ConversionErrorType.BadUserInput)
                            {
                                Logger.LogErr("Input index {0} for product with ID {1} has an error of type BadUserInput", inputIndex, prod.Identifier.InstanceID);
                                numBadProds++;
                            }
                        }
                    }
                }

                // For example, two products flagged BadUserInput only at product level give 0
                // here, so 2 is reported.
                if (numBadProds <= 0)
                {
                    // we know one of the lines has an error, report that
                    numBadProds = _badProducts.Length;
                }
            }

            // The count is placed into one of two media text strings, picked by whether pricing is
            // enabled.
            if (PricingHelper.PricingEnabled)
            {
                args[0] = MediaSupport.Instance.GetTextStringSubst("CreateOrderError.ErrorProcessingPricing", new string[] { numBadProds.ToString() });
            }
            else
            {
                args[0] = MediaSupport.Instance.GetTextStringSubst("CreateOrderError.ErrorProcessing", new string[] { numBadProds.ToString() });
            }

            return args;
        }

        #region Think And Navigate

        /// <summary>
        /// Handle click of first button.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="buttonpressed"></param>
        public new void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            // Because new hides the base method, calls made through a KioskFormController
            // reference do not reach this one. An exception stops the remaining removals but is
            // only logged, and navigation still goes ahead.
            try
            {
                foreach (IProductInstance prod in _badProducts)
                {

                    // Here we know the product or products that are
                    // causing the failures, so disc products only drop
                    // their inputs in error and other products are removed.
                    if (prod.ProductMediaType == "CD" || prod.ProductMediaType == "DVD")
                    {
                        prod.RemoveInputsInErrorFromProduct();
                    }
                    else
                    {
                        // SetRetailPrice ignores the quantity parameter,
                        // so zero it explicitly here.
                        prod.Quantity = 0;
                        mike.RemoveProduct(prod);
                    }
                }
            }
            catch (Exception x)
            {
                Logger.LogErr("Exception removing bad products/inputs: " + x.ToString());
            }

            _helper.ThinkAndNavigate(settings, buttonpressed);
        }

        #endregion Think And Navigate

        #region Private Properties

        /// <summary>
        /// Get the LoggingHelper instance.
        /// </summary>
        protected LoggingHelper Logger
        {
            get
            {
                // Created on first use and reused afterwards.
                if (_logger == null)
                {
                    _logger = new LoggingHelper("CreateOrderErrorController");
                }
                return _logger;
            }
        }

        #endregion Private Properties

    } //CreateOrderErrorController 

}
