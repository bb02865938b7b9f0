/*
 * Contract with two operations over a transform list, identifying and initializing transforms,
 * each given the source resolution and an exclusions string.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
    using System;
    using Velneto.RetailPlatform.Imaging.Common;

    public interface IInitTransforms
    {
        void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, String editExclusions);
        void InitTransforms(ITransformList xformList, ImageSize sourceRes, String editExclusions);
    }
}
