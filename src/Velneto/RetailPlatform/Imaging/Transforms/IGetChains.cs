/*
 * Contract for building a transform chain for a color space and resolution, with exclusion,
 * fulfillment and client data options.
 */
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    public interface IGetChains
    {
        ITransform FrameworkGetChain(string colorSpace, ImageSize res, string editExclusions, bool bFullChain, bool bKeepList, bool bForFulfillment, object clientData);
    }
}
