using System.Xml.Serialization;
using Velneto.RetailPlatform.Device;

using System.Collections;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// defines support for dpof operations
    /// </summary>
    public interface IDPOFSupport
    {
        /// <summary>
        /// method defines whether or not a print order exists.
        /// </summary>
        /// <param name="fileCaptureDevice"></param>
        /// <returns></returns>
        bool PrintOrderExists(IFileCaptureDevice fileCaptureDevice);
        /// <summary>
        /// parse dpof file into dictionary
        /// </summary>
        /// <returns></returns>
        Hashtable GetPrintOrder();
    }
}
