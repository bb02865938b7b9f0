/*
 * Declares the contract for a photo book, built on the paged specialty product,
 * metadata-on-image-items and customer-project conversion interfaces. It exposes page size, page
 * count and indexed page access, and layout entry points. It also defines editing operations that
 * insert, remove, move or replace pages and inputs. Most editing methods return an IPhotoBookPage,
 * so callers get a page object back from each edit.
 */
using System.Collections.Generic;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.CommonDefs;
using Config = Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Styles;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.ContentServiceClient;

namespace Velneto.RetailPlatform.PhotoBook
{
    // PhotoBook interface
    public interface IPhotoBook :
        ISpecialtyPagedProduct, IHaveMetadataOnImageItems, IConvertToCustomerProject
    {
        string BundleIdentifier { get; }

        double PageWidth { get; }

        double PageHeight { get; }

        bool HasUnusedInputs { get; }

        ITheme Theme { get; set; }

        int NumberOfPages { get; }

        IPhotoBookPage GetPage(int index);

        /// <summary>
        /// Goes the other way from GetPage: it maps an input to the index of the page holding it,
        /// which can then be passed to the index-based edit methods.
        /// </summary>
        int GetPageIndex(IProductCompoundInput input);

        List<string> PageStorageKeys { get; }

        void Layout();

        /// <summary>
        /// The page count is nullable, so a caller can request layout without fixing how many pages
        /// it should produce.
        /// </summary>
        void Layout( int? numberOfLayoutPages );

        void LayoutKeepPages();

        IPhotoBookPage InsertInput(int pageIndex, IProductCompoundInput input);

        /// <summary>
        /// Unlike the two-argument overload, this one also names a region within the target page.
        /// </summary>
        IPhotoBookPage InsertInput(int pageIndex, int regionIndex, IProductCompoundInput input);

        /// <summary>
        /// Because inputs is a params array, callers may pass any number of inputs, including none,
        /// or an existing array.
        /// </summary>
        IPhotoBookPage InsertPage(int pageIndex, params IProductCompoundInput[] inputs);

        IPhotoBookPage InsertPage(ILayoutStyle layoutStyle, int pageIndex, params IProductCompoundInput[] inputs);

        IPhotoBookPage InsertPages(int pageIndex, params IProductCompoundInput[] inputs);

        IPhotoBookPage InsertPages(ILayoutStyle layoutStyle, int pageIndex, params IProductCompoundInput[] inputs);

        bool RemovePage(int pageIndex);

        bool MovePage(int pageIndexFrom, int pageIndexTo);

        /// <summary>
        /// The HoleDescriptor array describes the inputs of the new free-form page, and the flag
        /// chooses whether inputs displaced from the page also leave the book.
        /// </summary>
        IPhotoBookPage ReplaceWithFreeFormPage(int pageIndex, bool bRemovedInputsAreRemovedFmBook, params HoleDescriptor[] inputDescriptors);

        IPhotoBookPage ReplaceWithAutoPage(int pageIndex);

        /// <summary>
        /// The page index defaults to null, so callers may omit it.
        /// </summary>
        IPhotoBookPage RemoveInputFromBook(IProductCompoundInput input, int? pageIndex = null);

        IPhotoBookPage RemoveInputFromBook(IProductCompoundInput input, bool bKeepBlankPageWhenRemoveLastInput, int? pageIndex = null);

        IPhotoBookPage RemoveInputFromPage(IProductCompoundInput input, int? pageIndex = null);

        IPhotoBookPage RemoveInputFromPage(IProductCompoundInput input, bool bKeepBlankPageWhenRemoveLastInput, int? pageIndex = null);

        void AddInputs(params IProductCompoundInput[] inputs);

        bool UseGDIForPreviewImages { get; set; }

        IPhotoBookPage GetSpecialPage(PhotoBookPageType pageType);

        string BookCoverIdentifier { get; set; }

        int IconicPageIndex { get; }
    }
}
