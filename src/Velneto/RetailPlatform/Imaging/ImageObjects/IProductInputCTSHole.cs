namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    public interface IProductInputCTSHole : IProductInputManualHole
    {
        /// <summary/>
        string InputLayerLabel { get; }
    }
}
