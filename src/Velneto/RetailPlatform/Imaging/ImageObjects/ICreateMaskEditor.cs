using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    //----------------------------------------------------------------------------------------------
    public interface ICreateMaskEditor
    {
        //----------------------------------------------------------------------------------------------
        IDoMaskEdits CreateMaskEditor(IRenderable renderable);
    }
}
