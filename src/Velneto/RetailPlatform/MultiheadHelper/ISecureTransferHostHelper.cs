/*
 * A host-side contract for a per-ID enablement check, file import and cleanup, each returning a
 * bool.
 */
namespace Velneto.RetailPlatform.MultiheadHelper
{
    public interface ISecureTransferHostHelper
    {
        bool IsSecureTranferEnabledOnHost(int boID);

        bool ImportSecureTransferFiles(int boId);

        bool CleanUpHostSecureTransferFiles(int boID);
    }
}
