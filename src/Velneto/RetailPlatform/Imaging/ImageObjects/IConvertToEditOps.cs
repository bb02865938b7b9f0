/*
 * Declares one method that returns an array of ROX.EditOp values.
 */
namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public interface IConvertToEditOps
    {
        ROX.EditOp[] GetEditOps();
    }
}
