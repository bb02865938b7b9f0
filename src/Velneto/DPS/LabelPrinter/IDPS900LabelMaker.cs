namespace Velneto.DPS.LabelPrinter
{
    public interface IDPS900LabelMaker
    {
        /// <summary>
        /// Prints a test label
        /// </summary>
        void PrintTestLabel();

        /// <summary>
        /// Performs any printer initialization and stores the printer object for later use
        /// </summary>
        bool Init(Velneto.RetailPlatform.ZebraLabelPrinters.LP2824 printer);

        /// <summary>
        /// Used to enable the printing of tracking labels when the LabelMaker is constructed.
        /// </summary>
        bool TrackingBarcodeEnabled
        {
            set;
        }


        /// <summary>
        /// Method to print a label for the given order id.
        /// </summary>
        /// <returns>True if the label was sucessfully printed</returns>
        bool PrintTracking(int OrderId, out bool error);

        /// <summary>
        /// Method to print a label for the given order id.
        /// </summary>
        bool PrintReceipt(int OrderId, out bool error);

        /// <summary>
        /// Method to print an address label for the given order id.
        /// </summary>
        bool PrintAddressLabel(int OrderID, out bool error);

        /// <summary>
        /// Barcode type to use on print tracking label
        /// </summary>
        string BarcodeType
        {
            set;
        }

        /// <summary>
        /// Retailer ID to use for parsing the barcode
        /// </summary>
        string RetailerID
        {
            set;
        }

        /// <summary>
        /// Forces the LabelMaker to print unit prices on the receipt tracking labels when fulfilled at the Kiosk.
        /// </summary>
        bool IsUnitPriceEnabled
        {
            set;
        }

        /// <summary>
        /// Forces the LabelMaker to print a barcode on the receipt tracking labels when fulfilled in the Kiosk
        /// </summary>
        bool IsReceiptBarcodeEnabled
        {
            set;
        }

        /// <summary>
        /// Forces the LabelMaker to print at least one finishing tracking for orders fulfilled in the Kiosk
        /// </summary>
        bool IsFinishingLabelEnabled
        {
            set;
        }

        /// <summary>
        /// Forces the LabelMaker to print one address label
        /// </summary>
        bool IsAddressLabelEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Forces the Labelmaker to print a total bar code on the receipt
        /// </summary>
        bool IsOrderTotalBarcodeEnabled
        {
            set;
        }

        /// <summary>
        /// Sets the currency symbol to be used in receipts
        /// </summary>
        string Currency
        {
            set;
        }
    }
}
