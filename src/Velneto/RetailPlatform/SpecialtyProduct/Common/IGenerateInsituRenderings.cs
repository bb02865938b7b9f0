/*
 * Declares how callers get sized images from a rendering file and a named rendering, either for
 * the product or for suggested moments whose inputs come from GetInputsForSuggestedMoments.
 */
using System.Drawing;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    public interface IGenerateInsituRenderings
    {
        Image GetInsituImageForProduct(string inSituCtsFilename, string renderingName, int sizeLongDimension);
        IProductCompoundInput[] GetInputsForSuggestedMoments(int? count);
        Image GetInsituImageForSuggestedMoment(string inSituCtsFilename, string renderingName, int sizeLongDimension, IProductCompoundInput input, string displayName = null);
    }
}
