using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    public interface IUserSuppliedCTSTextHelper : IUserSuppliedTextHelper
    {
        /// <summary/>
        ICTSFileReadWrite CtsFileReadWrite { get; set; }
        /// <summary/>
        CTSFile CTSFileInMemory { get; set; }

        /// <summary>
        /// only one of (ctsFileName, CTSFileInMemory) or defaultUserSupplyTextValues needs to be non null
        /// </summary>
        /// <param name="ctsFileName"></param>
        /// <param name="defaultUserSupplyTextValues"></param>
        void AlterUserSuppliedCTSTextHelper(string ctsFileName, Dictionary<string, string> defaultUserSupplyTextValues);
    }
}
