/*
 * Exposes the IImxAnselOperation that a managed transform wraps or contains.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
    using System;
    using IMXANSELOPERATIONCTRLLib;

    [CLSCompliant(false)]
    public interface IWrapAnselOperation
    {
        IImxAnselOperation GetAnselOperation();
    }
}
