namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    public enum MaskFileType
    {
        /// <summary/>
        PNG
    }
}
