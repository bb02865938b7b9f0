using System;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.ReceiptBlockBuilders;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Checkout
{
    /// <summary>
    /// Summary description for ControllerInvoice.
	/// Notes: This class was renamed from ControllerPrintReceipt, because
	/// it was using the invoice layout file to print the receipt on paper, instead of 
	/// the receipt layout file. I changed the name to FormInvoice, so that it is consistent 
	/// with what is actually being printed.
    /// </summary>
    public class ControllerInvoice : ControllerPrintReceipt, FormInvoice.IController
    {

        #region Fields

		private System.Timers.Timer _startTimer;

		private bool _errorPrinting;

		protected string NavContinue = "continue";
		protected string NavError    = "error";

		#endregion

		#region Constructor

        public ControllerInvoice(Navigator navigator) : base(navigator)
        {
			_logger = new LoggingHelper("ControllerInvoice");
        }

		#endregion

		#region Events

        public event FormInvoice.DatalessEventHandler InvoicePrinted;
        public event FormInvoice.DatalessEventHandler InvoiceError;

		#endregion

		#region Public Methods

        public virtual void EnteringForm()
		{
			// workaround to allow the rendering of the receipt form before printing begins

            _startTimer = new System.Timers.Timer();
            _startTimer.Interval = 500.0;
            _startTimer.Elapsed += new System.Timers.ElapsedEventHandler(_startTimer_Elapsed);
            _startTimer.Enabled = true;
        }

		public virtual string Movie
		{
			get
			{
				return null;
			}
		}

        public virtual string Instructions
        {
            get
            {
                return null;
            }
        }

        public virtual string DetailedInstructions
        {
            get
            {
                return null;
            }
        }

        public virtual string Audio
        {
            get
            {
                return null;
            }
        }

        public virtual void LeavingForm()
        {
            if (this._errorPrinting)
			{
				Navigate(NavError);
			}
			else
			{
				Navigate(NavContinue);
			}
        }

        public virtual bool ShouldShowForm
        {
            get
            {
                return(true);
            }
        }

		#endregion

		#region Protected Methods

        protected void RaiseInvoicePrinted()
        {
            if (InvoicePrinted != null)
            {
                InvoicePrinted();
            }
        }

        protected void RaiseInvoiceError()
        {
			// update flag to signal proper navigation when leaving form
			_errorPrinting = true;

			if (InvoiceError != null)
            {
                InvoiceError();
            }
        }

        protected virtual void PrintInvoice()
        {
			// clear flag for navigating on error
			_errorPrinting = false;

            bool invoiceCreated = false;

            try
            {
                invoiceCreated = (bool)State["InvoiceCreated"];
            }
            catch
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                
				IShoppingCart cart = (IShoppingCart)session.GetBusinessObject("shopping-cart");
                System.Collections.Hashtable sessionState = (System.Collections.Hashtable)session.GetBusinessObject("session-state");
                int currOrderId = (int)sessionState["CURRENTORDERID"];
                PricingHelper ph = (PricingHelper)session.GetBusinessObject("pricing-helper");


                System.Collections.Hashtable args = new System.Collections.Hashtable();

                args.Add("pricing-helper", ph);
				args.Add("shopping-cart", cart);
                args.Add("controller-state", State);
                args.Add("database-orderid", currOrderId);
				if(sessionState.Contains("PCMORDERID"))
				{
					args.Add("pcm-orderid", true);
				}
				
                args.Add("IncludeLineItemBarcode", false);
                args.Add("IncludeOrderTotalBarcode", false);

                if (BlockBuilderHelper.isYesVideoApp(State))
                {
                    this.MyReceiptPrinter.ReceiptLayoutDataStore = "BralarenYesVideoInvoiceLayoutFile";
                }
                else
                {
                    this.MyReceiptPrinter.ReceiptLayoutDataStore = "BralarenInvoiceLayoutFile";
                }
                
                //Always print just 1 copy of the order receipt
                this.MyReceiptPrinter.Copies = 1;
                
                //It would be better to wait on  _myReceiptPrinter.ReceiptCompleted event
                // but this has not proven to be elegant because it may already be signalled
                // and therefor never wake the control loop.
                bool printStarted = this.MyReceiptPrinter.CreateReceipt(args);
                if (!printStarted)
                {
                    RaiseInvoiceError();
                    return;
                }

                invoiceCreated = true;
                State["InvoiceCreated"] = true;

            }

            int totalSheetsToPrint = this.MyReceiptPrinter.Copies * this.MyReceiptPrinter.Pages;
            int sheetsPrinted = 0;
            try
            {
                sheetsPrinted = (int)State["InvoiceSheetsPrinted"];
            }
            catch (Exception)
            {
            }
            while (sheetsPrinted < totalSheetsToPrint)
            {

				if (IsPresenterOccupied())
				{
					RaiseInvoiceError();
					return;
				}

                if (PrintSheet((sheetsPrinted % this.MyReceiptPrinter.Pages), (sheetsPrinted / this.MyReceiptPrinter.Pages)))
                {
                    sheetsPrinted++;
                    State["InvoiceSheetsPrinted"] = sheetsPrinted;                    
                }
                else
                {
					RaiseInvoiceError();
					return;
                }
            }

            if (sheetsPrinted >= totalSheetsToPrint)
            {
                State["InvoicePrinted"] = true;
                RaiseInvoicePrinted();
            }
		}

		#endregion

		#region Private Methods

        private void _startTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (_startTimer != null)
            {
                if (_startTimer.Enabled == true)
                {
                    _startTimer.Elapsed -= new System.Timers.ElapsedEventHandler(_startTimer_Elapsed);
                    _startTimer.Enabled = false;
                    _startTimer.Dispose();
                    _startTimer = null;
                }
            }

            // print invoice after starting timer to all the time to render the receipt form
            // prior to printing (hack)
            PrintInvoice();

		}

		#endregion

	}
}
