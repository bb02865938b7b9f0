/*
 * Declares the contract the upsell form expects from its controller, reached through MyController
 * as a cast of Controller. On activation the form calls EnteringForm, takes the upsell ID from
 * NextActiveUpsell and passes that ID back to most other calls here.
 */
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.OrderSummary
{
    public partial class FormOrderSummaryUpsell
    {
        public interface IController
        {
            ViewChange ShouldShowForm();
            void EnteringForm();
            void ExitingForm();
            void MoreShoppingPressed();
            bool PreviousVisible { get; }
            string NextActiveUpsell();
            void DoActiveUpsell(string upsell);
            void PromoButtonPressed(string appToLaunch);
            bool IsAutoPop(string autopopUpsellID);
            void RemoveAutoPopProduct();
            void PrepForMakeMyOwn(string upsell);
            void PrepProductForEdit(string upsell);
            void FinalizeForOrder(string upsell);
            /// <summary>
            /// The form subscribes right before each GetPreviewImage call and unsubscribes inside
            /// its handler.
            /// </summary>
            event FormOrderSummaryUpsell.PreviewReadyHandler PreviewReady; // reference to the delagate FormOrderSummaryUpsell.PreviewReadyHandler
            bool VerifySuboptimal(string autopopUpsellID);
            bool MakeAutoPopProduct(string autopopUpsellID);
            bool ShowSongs { get; }
            /// <summary>
            /// The form sets this to 0 before the first preview and increments it after each one,
            /// requesting another while it stays below NumPages.
            /// </summary>
            int CurrentPage { get; set; }
            void GetPreviewImage();
            /// <summary>
            /// The form passes indexes 0 to 2, one for each song button.
            /// </summary>
            string GetSongDBKey(int index);
            string ProductDescription(string upsellID);
            void CleanUpPreviewHandler();
            void GetAutoPopProductInfo(string upsellID, out string theName, out string thePrice);
            bool IsMultiPage { get; }
            int NumPages { get; }
            void MakePromoProduct(string upsell, int choice);
            string GetSong(int index);
        }
    }
}
