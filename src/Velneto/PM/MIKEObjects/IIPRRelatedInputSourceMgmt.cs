/*
 * Declares a single contract operation that replaces image sources with a supplied list and
 * returns a bool.
 */
using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.MIKEObjects
{
    public interface IIPRRelatedInputSourceMgmt
    {
        bool ReplaceIPRImageSources(List<IIPRImageSource> newSources);
    }
}
