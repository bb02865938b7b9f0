/*
 * Turns a receipt printer status into the dialog's message arguments. It picks a localization key
 * per status, looks up that key's text, and puts the text into the {0} slot of the caller's
 * message. The result is always an array with one element.
 */
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ReceiptPrinting;

namespace Velneto.PM.Views.Checkout
{
    public class ReceiptErrorMessageMapper
    {
        public ReceiptErrorMessageMapper()
        {
        }

        public static string[] GetMessageArgs(string baseMessage, ReceiptPrinterDeviceStatus status)
        {
            // A single slot, matching the one placeholder the base message is formatted with.
            string[] args = new string[1];
            // Always overwritten, because the default branch catches every status not listed.
            string message = "unknown";

            switch (status)
            {
                case ReceiptPrinterDeviceStatus.TooHot:
                    {
                        message = "ReceiptError.TooHot";
                        break;
                    }
                case ReceiptPrinterDeviceStatus.CommunicationError:
                    {
                        message = "ReceiptError.Communication";
                        break;
                    }
                case ReceiptPrinterDeviceStatus.OpenPrintHead:
                    {
                        message = "ReceiptError.OpenPrintHead";
                        break;
                    }
                case ReceiptPrinterDeviceStatus.OutOfPaper:
                // Paper too thick shares the out-of-paper text.
                case ReceiptPrinterDeviceStatus.PaperTooThick:
                    {
                        message = "ReceiptError.OutOfPaper";
                        break;
                    }
                case ReceiptPrinterDeviceStatus.LowPaper:
                    {
                        message = "ReceiptError.LowPaper";
                        break;
                    }
                case ReceiptPrinterDeviceStatus.ReceiptPresenterError:
                    {
                        message = "ReceiptError.Presenter";
                        break;
                    }
                case ReceiptPrinterDeviceStatus.Cutter:
                    {
                        message = "ReceiptError.Cutter";
                        break;
                    }
                case ReceiptPrinterDeviceStatus.PaperJam:
                    {
                        message = "ReceiptError.PaperJam";
                        break;
                    }
                // NoReceiptAdded, and any status not listed, get the generic unknown-error text.
                case ReceiptPrinterDeviceStatus.NoReceiptAdded:
                default:
                    {
                        message = "ReceiptError.Unknown";
                        break;
                    }
            }

            // With baseMessage "{0}", the result is just the localized status text. A message with
            // a placeholder above {0} makes string.Format throw.
            args[0] = string.Format(baseMessage, MediaSupport.Instance.GetTextString(message));

            return args;
        }
    }
}
