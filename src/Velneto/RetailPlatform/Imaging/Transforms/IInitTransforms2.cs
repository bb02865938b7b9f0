/*
 * Mirrors the identify and initialize operations of IInitTransforms, adding an untyped client data
 * argument to each, but does not inherit that interface.
 */
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    using System;

    public interface IInitTransforms2
    {
        void IdentifyTransforms2(ITransformList xformList, ImageSize sourceRes, String editExclusions, Object clientData);
        void InitTransforms2(ITransformList xformList, ImageSize sourceRes, String editExclusions, Object clientData);
    }
}
