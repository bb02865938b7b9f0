using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    //--------------------------------------------------------------------------------------------
    public interface IArchivableProcessEdits
    {
        //--------------------------------------------------------------------------------------------
        IRenderable ProcessEdits(          ArchivableProcessEditsMode    processEditsMode, 
                                     out   ArchivableProcessEditsRenderInfo renderInfo, 
                                     out   ArchivableProcessEditsImageInfo imageInfo);
    }
}
