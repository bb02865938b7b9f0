namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    /// <summary>
    /// What a part's CTS file is being written for (see SpecialtyProductPart.TypeForSetupCTSFile):
    /// a preview, the order, or a customer asset that is kept with the customer project.
    /// </summary>
    public enum TypeOfCTSFileSetup
    {
        ForPreview,
        ForOrder,
        ForCustomerAssetCreation
    }
}
