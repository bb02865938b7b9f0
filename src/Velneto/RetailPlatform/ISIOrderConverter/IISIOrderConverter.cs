/*
 * Converter contract whose single member backs up an order file and reports success.
 */
using RTypes = Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public interface IISIOrderConverter {

        bool BackupOrderFile(string orderFile);

    }
}
