namespace Velneto.DPS.DPS900LabelServiceRemoting
{
    /// <summary>The barcode symbologies of the DPS-900 label service's labels (LabelMakerHelper.SetBarcode).</summary>
    public enum BarCode
    {
        None,
        Interleaved25,
        Code128,
    }

    /// <summary>The extension of a label's barcode (LabelMakerHelper.SetBarcode).</summary>
    public enum BarCodeExtension
    {
        UPC_E1,
        UCC128,
    }

    /// <summary>The currencies the DPS-900 label service prints prices in (the pricing setup's currency names).</summary>
    public enum Currency
    {
        DOLLARS,
        EUROS,
        POUNDS_STERLING,
        UNITS,
    }
}
