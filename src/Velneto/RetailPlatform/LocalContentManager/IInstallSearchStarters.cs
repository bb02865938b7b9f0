/*
 * Single-operation contract that downloads a package and reports success.
 */
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.LocalContentManager
{
    public interface IInstallSearchStarters
    {
        bool DownloadPackage();
    }
}
