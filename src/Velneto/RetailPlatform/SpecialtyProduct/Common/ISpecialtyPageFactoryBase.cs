using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Styles;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
  /// <summary>
  /// This interface is implementable  
  /// </summary>
  public interface ISpecialtyPageFactoryBase : ISpecialtyPartFactory
  {
    void SetProductDestinationTag(string newDestination, ISpecialtyProduct productToUpdate);

    /// <summary>
    /// Called by subsequent clients with existing pages so that heavyweight images can be removed and/or other housekeeping
    /// can be done.
    /// </summary>
    /// <param name="origPage"></param>
    /// <returns></returns>
    ISpecialtyPageInternal ReplaceWithFFPage(ISpecialtyPageInternal origPage);

    /// <summary>
    /// Called by subsequent clients with existing pages so that heavyweight images can be removed and/or other housekeeping
    /// can be done.
    /// </summary>
    /// <param name="origPage"></param>
    /// <returns>returns null if can't be done.  Throws InvalidOperationException if page and factory types differ.</returns>
    ISpecialtyPageInternal ReplaceWithAutoPage(ISpecialtyPageInternal origPage);

    Margin Margin { get; }
    DestinationDeviceMargin PrinterMargin { get; }
    string ProductDestinationTag { get; }

    /// <summary>
    /// This is the product identifier for printer/fulfillment routing, and not necessarily the page's identifier.
    /// Pages that are covers, for instance, are associated with a product id that their parent product config file
    /// defines for the covers (as opposed to the spine.)  This information is important for fulfillment.
    /// </summary>
    string PageProductIdentifier { get; }

    // the pages may need more then one input to fill a speads page.  e.g. To fill all page holes
    // for a given page type in a yearbook.
    int MaxNumInputsPerPage { get; set; }

    bool UseGDIForPreviewImages { get; set; }

    void OnSaving(IObjectStore store);
    void OnSaved(IObjectStore store);
    void OnLoaded(IObjectStore store);
  }
}
