/*
 * Declares a single method that swaps in a different ICollage object.
 */
namespace Velneto.PM.MIKEObjects
{
    public interface ICuratedCollageSupport
    {
        void ReplaceCollageObject(Velneto.RetailPlatform.Collage.ICollage newCollageObjToUse);
    }
}
