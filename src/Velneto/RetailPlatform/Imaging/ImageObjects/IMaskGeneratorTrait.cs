namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// provides a mask that would not otherwise be available
    /// </summary>
	public interface IMaskGeneratorTrait : Velneto.RetailPlatform.Input.ITrait,
		Velneto.RetailPlatform.ShoppingCart.Conversion.ISummarize,
		ICreateMaskEditor
    {
        /// <summary>
        /// implemented by the trait to specify what the mask should do.
        /// </summary>
        /// <param name="agg">the operation prepared to be customized</param>
        void InitMaskComposeAgg(IMXDIWMASKCOMPOSEAGGLib.IImxMaskComposeAgg agg);
    }
}
