using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// We can use this interface to replace a list of InputSources held by any instance
    /// </summary>
    internal interface IUpdateSourcesHeldByInstance
    {
        void UpdateIPRImageSources(List<IIPRImageSource> newIPRImageSources);
        void UpdateSources(List<ISource> newSources);
    }
}
