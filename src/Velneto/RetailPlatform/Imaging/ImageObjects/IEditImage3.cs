namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    //--------------------------------------------------------------------------------------------
    public interface IEditImage3
    {
        //--------------------------------------------------------------------------------------------
        IImageEditHelper DetachHelper(string editName);

        //--------------------------------------------------------------------------------------------
        void AttachHelper(IImageEditHelper helper);
    }
}
