namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    //--------------------------------------------------------------------------------------------
    public enum ArchivableProcessEditsMode
    {
        //--------------------------------------------------------------------------------------------
        None,

        //--------------------------------------------------------------------------------------------
        Display,

        //--------------------------------------------------------------------------------------------
        Upload,

        // the callers' names for a rendition shown before checkout (ImageHelper.Render, the biometric ID preview)
        PreCartCheckout = Display,
        Preview = Display
    }
}
