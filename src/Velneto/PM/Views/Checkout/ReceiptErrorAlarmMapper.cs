/*
 * Translates receipt printer problems into alarm id strings, plus a flag telling whether the
 * condition is an error. The string overload turns a message key into a ReceiptPrinterDeviceStatus
 * and then defers to the status overload, so both share one table and one default.
 */
using Velneto.RetailPlatform.ReceiptPrinting;

namespace Velneto.PM.Views.Checkout
{
   public class ReceiptErrorAlarmMapper
   {
      public ReceiptErrorAlarmMapper()
      {
      }

      // Map a receipt error to an alarm id
      public static string MapToAlarm(ReceiptPrinterDeviceStatus status, out bool isError)
      {
         // These defaults apply to any status without its own case, including the four listed at
         // the end and any unlisted values, giving the general id with isError true.
         string mapping = "11-51"; // General error
         isError = true;

         switch (status)
         {
            case (ReceiptPrinterDeviceStatus.Error_Timeout):
               mapping = "11-57";
               break;
            case (ReceiptPrinterDeviceStatus.Error_Communication):
               mapping = "11-52";
               break;
            case (ReceiptPrinterDeviceStatus.Error_HeadOpen):
               mapping = "11-55";
               break;
            case (ReceiptPrinterDeviceStatus.OutOfPaper):
            // Both out-of-paper statuses share one alarm id.
            case (ReceiptPrinterDeviceStatus.Error_OutOfPaper):
               mapping = "11-56";
               break;
            // Low paper and presenter problems are the only mappings reported as non-errors.
            case (ReceiptPrinterDeviceStatus.Error_LowPaper):
               mapping = "11-91";
               isError = false;
               break;
            case (ReceiptPrinterDeviceStatus.Error_Presenter):
               mapping = "11-92";
               isError = false;
               break;
            case (ReceiptPrinterDeviceStatus.Error_Cutter):
               mapping = "11-53";
               break;
            case (ReceiptPrinterDeviceStatus.Error_Printing):
               mapping = "11-9";
               break;
            case (ReceiptPrinterDeviceStatus.Invalid):
            case (ReceiptPrinterDeviceStatus.Disconnected):
            case (ReceiptPrinterDeviceStatus.InterfaceWarning):
            case (ReceiptPrinterDeviceStatus.Error_Unknown):
               break;
         }

         return (mapping);
      }

      // map receipt printer key to an alarm id
      public static string MapToAlarm(string messageKey, out bool isError)
      {
         ReceiptPrinterDeviceStatus rpmstatus = ReceiptPrinterDeviceStatus.Error_Unknown;
         // This value is always overwritten by the call at the end, which sets isError from the
         // mapped status.
         isError = false;
         // Keys are matched exactly and case-sensitively, and an unknown or null key keeps
         // Error_Unknown; for example, "ReceiptError.Foo" yields "11-51" with isError true, while
         // "ReceiptError.LowPaper" yields "11-91" with isError false.
         switch (messageKey)
         {
            case ("ReceiptError.OutOfPaper"):
               rpmstatus = ReceiptPrinterDeviceStatus.OutOfPaper;
               break;
            case ("ReceiptError.Unknown"):
               rpmstatus = ReceiptPrinterDeviceStatus.Error_Unknown;
               break;
            case ("ReceiptError.Communication"):
               rpmstatus = ReceiptPrinterDeviceStatus.Error_Communication;
               break;
            case ("ReceiptError.Cutter"):
               rpmstatus = ReceiptPrinterDeviceStatus.Error_Cutter;
               break;
            case ("ReceiptError.OpenPrintHead"):
               rpmstatus = ReceiptPrinterDeviceStatus.Error_HeadOpen;
               break;
            // TooHot is reported through the timeout status, so it receives the timeout alarm id.
            case ("ReceiptError.TooHot"):
               rpmstatus = ReceiptPrinterDeviceStatus.Error_Timeout;
               break;
            case ("ReceiptError.LowPaper"):
               rpmstatus = ReceiptPrinterDeviceStatus.Error_LowPaper;
               break;
            // A paper jam maps to the printing-error status and its alarm id.
            case ("ReceiptError.PaperJam"):
               rpmstatus = ReceiptPrinterDeviceStatus.Error_Printing;
               break;
            case ("ReceiptError.Presenter"):
               rpmstatus = ReceiptPrinterDeviceStatus.Error_Presenter;
               break;
         }

         return (MapToAlarm(rpmstatus, out isError));
      }
   }
}
