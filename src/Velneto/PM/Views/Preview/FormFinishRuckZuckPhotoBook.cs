using System.Collections;
using System.Drawing;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// The finish screen of the RuckZuck photo book (its pages, its back cover, the number of books and their price),
    /// shown by FormFinishRuckZuckPhotoBookXL; FormFinishRuckZuckPhotobookController is its controller.
    /// </summary>
    public class FormFinishRuckZuckPhotoBook : KpkFormBase
    {
        /// <summary>What the screen asks its controller.</summary>
        public interface IController
        {
            /// <summary>The number of page thumbnails.</summary>
            int NumberOfThumbnails { get; }

            /// <summary>The number of prints ordered.</summary>
            int PrintsOrdered { get; }

            /// <summary>The number of pictures selected.</summary>
            int TotalSelectedImages { get; }

            /// <summary>The most prints an order may have.</summary>
            int MaximumPrintCount { get; }

            /// <summary>The pages' pictures (CachedImageInfo).</summary>
            ArrayList CachedImageList { get; }

            /// <summary>The picture of the book's back cover.</summary>
            Image GetBackCover();

            void EnteringForm();

            /// <summary>The number of books ordered.</summary>
            int ProductQuantity { get; set; }

            /// <summary>The most books an order may have.</summary>
            int MaxBooksPerOrder { get; }

            /// <summary>True when the kiosk prices its products.</summary>
            bool IsPricingEnabled { get; }

            /// <summary>The price of the books ordered.</summary>
            string OrderTotal { get; }

            /// <summary>True when the user changed something on the screen.</summary>
            bool ChangesMade { get; }
        }
    }
}
