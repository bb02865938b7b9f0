/*
 * Contract for upload operations: write-only logger, per-file permission check, async action
 * returning success.
 */
using System;
using System.Threading.Tasks;

namespace Velneto.RetailPlatform.WebApp
{
    public interface IFileOperation
    {
        Action<int, string> Logger { set; }
        bool OperationPermitted(string fileName);
        Task<bool> DoOperationAsync(string navigationUrl, IUploadFileItem item);
    }
}
