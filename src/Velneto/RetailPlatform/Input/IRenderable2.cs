/*
 * Extends IRenderable with a chain request that also carries an untyped client data object.
 */
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.RetailPlatform.Input
{
    public interface IRenderable2 : IRenderable
    {
        ITransform GetChain2(string colorSpace, ImageSize res, string editExclusions, object clientData);
    }
}
