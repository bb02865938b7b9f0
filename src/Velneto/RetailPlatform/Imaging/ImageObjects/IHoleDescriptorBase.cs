namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    //-----------------------------------------------------------------------------------
    public interface IHoleDescriptorBase
    {
        //-----------------------------------------------------------------------------------
        // Put this here for simplificity (don't want to
        // create whole new interface level just for this)
        double RotationAngle { get; set; }

        //-----------------------------------------------------------------------------------
        // true if the client set the rotation angle, false if the client did not.
        bool ClientSetTheRotationAngle { get; set; }
    }
}
