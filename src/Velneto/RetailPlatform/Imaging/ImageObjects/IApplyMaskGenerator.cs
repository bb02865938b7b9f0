namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    //----------------------------------------------------------------------------------------------
    public interface IApplyMaskGenerator
    {
        //----------------------------------------------------------------------------------------------
        void GenerateMask(IGenerateMask maskGenerator);
    }
}
