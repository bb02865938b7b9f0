using System;
using Velneto.RetailPlatform.Config;

using Velneto.PM.EnablerManagement;


namespace Velneto.PM.AppObjects
{
    public class PrintReleaseHelper
    {
        public PrintReleaseHelper()
        {
        }

        /// <summary>
        /// Abbreviate the order id for (possibly) a multi-host env.
        /// </summary>
        /// <param name="orderId">String Order ID</param>
        /// <returns></returns>
        public static string AbbreviateOrderId(string orderId)
        {
            string result = "";
            uint slot = 0;
            try
            {
                int boId = int.Parse(orderId);
                slot = ProductTally.BOFactory.GetSlotNumberFromBOId(boId);
            }
            catch (Exception)
            {
                slot = ProductTally.BOFactory.GetSlotNumberFromBOId(orderId);
            }

            string shortOrderId = "";
            if (orderId.Length < 4)
            {
                shortOrderId = orderId.PadLeft(4, '0');
            }
            else
            {
                shortOrderId = orderId.Substring(orderId.Length - 4);
            }

            if ((slot == 0) || (Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.HostSlot == slot))
            {
                result = String.Format(" {0}  ", shortOrderId);
            }
            else
            {
                string slotStr = slot.ToString().PadLeft(2, ' ');
                result = String.Format("{0}-{1}", slotStr, shortOrderId);
            }
            return result;
        }

        /// <summary>
        /// Given an orderId, determine if a Claim Ticket should be printed based on the order.
        /// This methodwill do it's own tally of the order.
        /// </summary>
        /// <param name="orderId">OrderId to be used to determine claim ticket printing.</param>
        /// <returns></returns>
        public static bool PrintClaimBarcode(int orderId)
        {
            return PrintClaimBarcode(orderId, null);
        }

        public static bool PrintClaimBarcode(ProductTally tally)
        {
            return PrintClaimBarcode(-1, tally);
        }

        /// <summary>
        /// Given an orderId, determine if a Claim Ticket should be printed based on the order.
        /// This methodwill do it's own tally of the order if tally param is null.
        /// </summary>
        /// <param name="orderId">OrderId to be used to determine claim ticket printing.</param>
        /// <returns></returns>
        public static bool PrintClaimBarcode(int orderId, ProductTally tally)
        {
            bool retVal = false;
            int kctCount = 0;

            try
            {
                if (tally == null)
                {
                    tally = new ProductTally();
                    tally.TallyOrder(orderId);
                }
                kctCount = tally.GetCount(ProductTally.ProductType.KioskClaimTicket, ProductTally.CountType.Unfulfilled);
            }
            catch (Exception)
            {
                kctCount = 1;    // Whatever happens, make sure receipt with Claim Ticket id is printed
            }

            if (kctCount > 0)
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Given an orderId, return the text to put on the claim ticket
        /// This method will do it's own tally of the order.
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static string ClaimInstructions(int orderId)
        {
            return ClaimInstructions(orderId, null);
        }

        public static string ClaimInstructions(ProductTally tally)
        {
            return ClaimInstructions(-1, tally);
        }

        /// <summary>
        /// Given an orderId, return the text to put on the claim ticket.
        /// This method will do it's own tally of the order if tally param is null.
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="tally"></param>
        /// <returns></returns>
        public static string ClaimInstructions(int orderId, ProductTally tally)
        {
            int kctCount = 0;

            try
            {
                if (tally == null)
                {
                    tally = new ProductTally();
                    tally.TallyOrder(orderId);
                }
                kctCount = tally.GetCount(ProductTally.ProductType.KioskClaimTicket, ProductTally.CountType.Unfulfilled);
            }
            catch (Exception)
            {
                kctCount = 1;    // Whatever happens, make sure receipt with Claim Ticket id is printed
            }

            if (kctCount > 0)
            {
                return ("Receipt.ClaimInstructions");
            }
            return "";
        }

        //  11.1 updated to include PAGEWIN-APEX check FIT 
        public static string ClaimOrderText()
        {
            // isDeviceEnabled will still return false if mesib is up but not authed.
            if (EnablerManager.IsDeviceEnabled("APEX") || ReceiptSettingHelper.ExternalOrderReleaseEnabled)
                return "Receipt.OrderID";


            return "Receipt.ClaimTicket";
        }

        /// <summary>
        /// Use the APEX Claim Barcode if it's in use.
        /// </summary>
        /// <returns></returns>
        public static bool PrintAPEXBarcode()
        {
            return MultiHeadSettingHelper.Instance.ApexBarCodeScannerInUse;
        }
    }

    /// <summary>
    /// Defines the choices for printing the claim ticket
    /// </summary>
    public sealed class PrintClaimTicketValues
    {
        //these options are serialized in the HOPConfig.xml file so don't change them!
        public const string DO_NOT_PRINT_CLAIM_TICKET = @"Do Not Print Claim Ticket";
        public const string PRINT_CLAIM_TICKET_ON_RECEIPT = @"Print Claim Ticket On Receipt";
        public const string PRINT_CLAIM_TICKET = @"Print Claim Ticket";

        private PrintClaimTicketValues() { }
        // Possible results
        // Do Not Print Claim Ticket
        // Print Claim Ticket On Receipt
        // Print Claim Ticket
    }


    public sealed class PrinterLocationValues
    {
        //these options are serialized in the PALConfig.xml file so don't change them!
        public const string UNDERNEATH = "Underneath";
        public const string SEPARATE_PRINT_TOWER = "Separate Print Tower";
        public const string SAME_CABINET = "Same Cabinet";
        public const string CUSTOM = "Custom";

        private PrinterLocationValues() { }
    }
}
