/*
 * Declares a KPK-side contract: an enabled flag, per-ID file export and cleanup, and a general
 * resource cleanup.
 */
namespace Velneto.RetailPlatform.MultiheadHelper
{
    public interface ISecureTransferHelper
    {
        bool IsSecureTransferEnabledOnKPK { get; }

        bool ExportSecureTransferFiles(int boId);

        bool CleanUpKPKSecureTransferFiles(int boID);

        bool CleanUpKPKResources();
    }
}
