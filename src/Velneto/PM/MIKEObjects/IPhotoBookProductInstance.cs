using System.Drawing;
using System.Collections.Generic;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.RalteVan;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// interface IPhotoBookProductInstance
    /// </summary>
    public interface IPhotoBookProductInstance : IMultiPageProductInstance4, IAdditionalFilesForProduct
    {
        bool Balanced { get;set;}
        void BalanceProductsOnPages();
        void BalanceProductsOnPages(bool keepBlankPages);
        /// <summary>Sorts the book's pictures (sortType: a PhotoBookSortType name) and balances them over its pages.</summary>
        void BalanceProductsOnPages(bool keepBlankPages, int numberOfImages, string sortType);
        Image GetPageImage(uint width, uint height);
        Image GetPageImage(int pageIndex,uint width, uint height);
        IPhotoBookPage GetPhotoBookPage();
        IPhotoBookPage GetTitlePage();
        IPhotoBookPage GetPhotoBookPage(int index);
        void AddTheme(ITheme theme); // only one theme at a time may be added
        IProductCompoundInput[] GetProductInputs();
        ISource[] GetSources();
        /// <summary>
        /// Get list of inputs that have not been copied yet
        /// </summary>
        /// <returns></returns>
        ISource[] GetUncopiedSources();
        void SortImages(string compareBy);


        /// <summary>
        /// Get a list of input identifiers for which the backing files cannot be deleted.
        /// This list should be sent always.
        /// </summary>
        /// <returns></returns>
        string[] GetDoNotDeleteList();

        IProductItem GetProductItemForUserInput(IProductCompoundInput ipc);
        void SetBookCover(string identifier);
        void CreatePhotobook();
        bool CreatePhotobookFromElviro(IRalteVan doc, string file);

        void AddBackgroundProductItem(IProductItem item, int pageIndex);
        /// <summary>
        /// Find out if the PhotoBook as a whole has page numbers enabled or not
        /// </summary>
        bool PrintPageNumber
        {
            get;
            set;
        }
        void RemoveProductItemFromBook(IProductItem item, bool keepPage);
        int IdealNumInputsPerPage { get; }
        bool HasTitlePage { get; }
        bool IsCoverPage(IPhotoBookPage page);
        bool HasPages(List<PhotoBookPageType> pageTypeList);
        IPhotoBookPage GetPageOfThisType(PhotoBookPageType typeToLookFor, out int pageIndex);
        bool BookHasUserSuppliedText();
        bool GetUserSuppliedTextForPage(IPhotoBookPage page, out List<string> TextNodes, out List<Roi> TextNodesRoi, out List<ITextBox> userSuppliedTextBox);
        bool SetUserSuppliedText(string textLabel, string textValue);
        void AddProductItemToPage(int pageIndex, IProductItem item, int regionIndex);
        int NumberOfStandardPages { get; }
        int IndexOfFirstNonCoverPage { get; }

        // the photo book the product instance makes (its page size, its layout selector)
        Velneto.RetailPlatform.PhotoBook.PhotoBook PhotoBook { get; }

    }
}
