using System.Collections.Generic;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.PhotoBook
{
    /// <summary>
    /// This interface distributes inputs across pages.
    /// </summary>
    /// <remarks>
    /// This is typically used to set the number of inputs per page.
    /// </remarks>
    public interface IDistributeInputsAcrossPages
    {
        /// <summary>
        /// This method distributes the input List and returns
        /// a distribution that is compliant with: 
        /// 1) Max Number of inputs
        /// 2) An Ideal Number of inputs per page
        /// 3) A preferred min and max number of pages.
        /// </summary>
        List<List<IProductCompoundInput>> DoWork(int maxNumberOfInputsAllowedPerPage,
            int? idealNumberOfInputsPerPage, int suggestedMinNumPages, int suggestedMaxNumPages, List<IProductCompoundInput> inputs);
    }
}
