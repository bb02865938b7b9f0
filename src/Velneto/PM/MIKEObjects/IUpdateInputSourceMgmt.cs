using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// We can use this interface to replace an IIPRImageSource and ISource held by an instance so that they can be retrieved on
    /// "reload from database."  The only instance that implements this is Session
    /// </summary>
    public interface IUpdateInputSourceMgmt
    {
        /// <summary>
        /// replace the inputsources in the list.
        /// </summary>
        /// <param name="newSources"></param>
        bool ReplaceIPRImageSources(List<IIPRImageSource> newSources);

        /// <summary>
        /// replace the sources in the list.
        /// </summary>
        /// <param name="newSources"></param>
        /// <returns></returns>
        bool ReplaceSources(List<ISource> newSources);

    }
}
