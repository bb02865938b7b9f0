namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    //--------------------------------------------------------------------------------------------
    public interface IEditImage2 : IEditImage
    {
        //--------------------------------------------------------------------------------------------
        void DeleteAllEdits();

        //--------------------------------------------------------------------------------------------
        void DeleteEdit(string editName);
    }
}
