/*
 * Adds an overload that sets up a file copy for a compound product input.
 */
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.MIKEObjects
{
    public interface IInputSourceMgmt2 : IInputSourceMgmt
    {
        void SetupToCopyFileForSource(IProductCompoundInput inputSource);
    }
}
