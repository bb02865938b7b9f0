/*
 * Declares a contract to export a scan data file and import it back by its manifest path.
 */
namespace Velneto.RetailPlatform.MultiheadHelper
{
    public interface ISecureScanDataTransferSupport
    {
        bool ExportScanData(string pathToScanDataFileToEncrypt, string outputPath, out string scanDataManifestFilePath);

        bool ImportScanData(string scanDataManifestFilePath, out string importedScanDataFilePath);
    }
}
