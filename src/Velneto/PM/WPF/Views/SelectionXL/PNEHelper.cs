using System;
using System.Collections.Generic;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.CommonXL;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Interacts with the MIKE product management to update the ui
    /// </summary>
    public interface IPNEHelper
    {
        /// <summary>
        /// Handles Product creations
        /// </summary>
        Action<IProductInstance, int> ProductCreatedHandler { get; set; }
        
        /// <summary>
        /// Handles Product Deletions
        /// </summary>
        Action<IProductInstance, int> ProductDeletedHandler { get; set; }

        /// <summary>
        /// Adda a new product
        /// </summary>
        void AddNewProduct(string productID, IProductInstance baseProduct);

        /// <summary>
        /// Creates a request to Mike to copy the specified instance
        /// </summary>
        /// <param name="baseProduct"></param>
        void AddCopyOfProduct(IProductInstance baseProduct);

        /// <summary>
        /// Removes the requested product from mike
        /// </summary>
        /// <param name="productToRemove"></param>
        void RemoveProduct(IProductInstance productToRemove);

        //Virtual Photo Book
        /// <summary>
        /// Adds a photobook to mike
        /// </summary>
        /// <returns></returns>
        IProductInstance AddProductsForNewSelections();

        void SetupForNewSelectionsForProduct(string productID);

        string GetCurrentProductID();

        /// <summary>
        /// Get the set of distinct product types in my selected sets
        /// </summary>
        List<string> ProductTypesInSelectedSets { get; }

        /// <summary>
        /// Iterate over each product instance
        /// </summary>
        /// <param name="action"></param>
        void DoActionForEachProductInstance(Action<IProductInstance, int> action);

        void AddProductsForFolder(SelectionFolderViewModel folder, ICaptureDevice device);

        int AddExtractedProductsForSources(ISource[] sources, int videoSourceIdx, int videoVmIdx, bool addToCart);

        List<string> ProductIDSortOrder { get; }

        /// <summary>
        /// Input source collection name for the current vm
        /// </summary>
        string InputSourceCollectionName { get; }

        /// <summary>
        /// If there is a default size for the template - then set it
        /// </summary>
        void ChangeDefaultProductSize(string productID);
    }
}
