using System;

namespace Velneto.RetailPlatform.NGLU
{
    /// <summary>
    /// Base class of the NGLU plug-ins (image analysis and fit measurement plug-ins) that NGLUAlgorithm creates
    /// by the class names of its NGLUAlgorithm settings (a parameterless constructor).
    /// </summary>
    public class NGLUPlugin : INGLUPlugin
    {
        /// <summary>
        /// Initializes the plug-in
        /// </summary>
        /// <returns>true, if successful; otherwise, false</returns>
        public virtual bool Init()
        {
            return true;
        }
    }
}
