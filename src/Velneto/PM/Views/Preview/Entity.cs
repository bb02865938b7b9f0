using System;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.PM.Views.Preview
{
    public enum OrientationEnum
    {
        Portrait = 0,
        Landscape
    }

    public enum MyPicturesThemeChoice 
    { 
        NotSelected,
        SoftColor,
        Sepia,
        BlackAndWhite,
        RETAIN_THEME,   // keep the product's theme (201 AutoPopPhotobookControllerHelper: the upsell edit of a photo book)
        // the theme screens' spellings (051 FormSelectTheme and its controller)
        None = NotSelected, NoThemeSelected = NotSelected, BlackWhite = BlackAndWhite,
        // the auto collage's picture backgrounds (068 FormAutoCollageCompositionController)
        colorBackground = SoftColor, bwBackground = BlackAndWhite, sepiaBackground = Sepia,
        FullColor = SoftColor,   // the photo book's colour theme (068 FormPhotoBookCompositionController)
    }

    public delegate void CaptureProgressEventHandler(object sender, EventArgs e);

    public delegate void ThumbNailReadyHandler(int index, Image img);

    /// <summary>
    /// Interface defines the object passed to the PreviewBatch.
	/// This abstraction was put in place not only to distinguish
	/// the control from the data but also to abstract the notion
	/// of either MIKE ProductInstance,OrderLineItem, or some other
	/// class that the object the owner wants to make available to manipulate
	/// a batch.  This interface is considered as if it were HTML across
	/// the border since it gets passed to a responsibilityless unit.
	/// But, in this case because the information is never purely HTML
	/// but is at a higher level of abstraction
	/// with the understanding that the client of the PreviewBatch
	/// will always know how to cast it back into something usable.
	/// This abstraction also allows the possibility that enlargements
	/// are part of the batch.
    /// </summary>
    [CLSCompliant(false)]
    public interface IBatchInformation : INeedToBeUpdatedForRestoredSession
    {
        int SelectedIndex
        {
            get;
            set;
        }

        int NumberOfProducts
        {
            get;
        }

        int AddEnlargement(int index, string productID); // obsolete

        int AddEnlargement(Velneto.PM.MIKEObjects.ProductInstanceIdentifier identifier, string productID, string destination, int serviceLevel);
        int AddNewDefaultProductEnlargement(Velneto.PM.MIKEObjects.ProductInstanceIdentifier identifier, string productID, string destination, int serviceLevel);

        PricingHelper PricingHelper
        { get; }

        string ApplicationName
        { get; }

        /// <summary>
		/// This method gets an indexed instance of the specified product in the
		/// batch. Useful for displaying product information or a product image;
		/// not so useful for making any modifications to the entity.
		/// </summary>
		/// <remarks></remarks>
		/// <return>an IRenderable object for products.
		/// </return>
        Velneto.RetailPlatform.Input.IRenderable GetIRenderable(int index);

        string GetProductSequenceID(int index);
        string GetProductFilename(int index);
        int GetProductQuantity(int index);
        void SetProductQuantity(int index, int quantity);
        bool GetProductResolutionWarning(int index);

        int NumberOfSources
        {
            get;
        }
        void MarkProductUnselectable(int index);

        Velneto.PM.MIKEObjects.IProductItem GetProductItem( int prodIndex, int itemIndex );

        bool EnlargementsSupported
        {
            get;
        }

        string GetProductProductID(int index);

        int ResolutionWarningCount();

        object GetObjectAtIndex(int index);
    }

    public interface IProvideInitialAndIncrementQuantities
    {
        int GetInitialQuantityForThumbnail(int index);
        int GetIncrementQuantityForThumbnail(int index);
    } // IProvideInitialAndIncrementQuantities;
}
