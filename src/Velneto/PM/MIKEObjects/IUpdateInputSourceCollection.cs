using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;


namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// We can use this interface to replace a list of InputSources held by any instance (Session is the only instance consuming this currently)
    /// Note: This is INTERNAL ONLY. Convenience interface for clients.
    /// </summary>
    internal interface IUpdateInputSourceCollection
    {
        /// <summary>
        /// replace the inputsources in the list.
        /// </summary>
        /// <param name="newIPRImageSources"></param>
        List<IInputSource> UpdateIPRImageSources(List<IIPRImageSource> newIPRImageSources);

        /// <summary>
        /// replace the sources in the list.
        /// </summary>
        /// <param name="newISourceObjs"></param>
        /// <returns></returns>
        List<IInputSource> UpdateSources(List<ISource> newISourceObjs);
    }
}
