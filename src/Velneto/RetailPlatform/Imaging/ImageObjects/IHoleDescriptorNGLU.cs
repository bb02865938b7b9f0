namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public interface IHoleDescriptorNGLU : IHoleDescriptorBase
    {
        //-----------------------------------------------------------------------------------
        // If this View is associated with a particular region on the Cart Item, register the region ID.
        // Example:
        //      Order is for multi-piMage prints. PM-860 requires each image (BO, View, and InputHole) to have a unique ID. 
        //      This ID is used when retrieving the Inputs inside the ImageInputHole.
        //      e.g. Document/COSMOS_Base/DEVELOPER/Input/1/1/6/0125734F95FB490F808F718CC2DA123F   1 => InputKey(InputHole), 1 => InputKey(FileSource)
        string RegionID { get; set; }
        //-----------------------------------------------------------------------------------
    }
}
