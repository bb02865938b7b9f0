namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("DBCF1F8E-CB1D-4332-913E-70B902AFE6B1"), Flags]
    public enum ProductInputFlags
    {
        None = 0,
        PRODUCT_INPUT_INDEX_PRINT = INCLUDE_IN_INDEX_PRINT,     // the ISI order converter's name (049)
        INCLUDE_IN_INDEX_PRINT = 0x1,
        INCLUDE_IN_SLIDE_SHOW = 0x2,
        IS_VELNETO_GENERATED = 0x4,
        INCLUDE_IN_DVD_PLAYABLE_CONTENT = 0x8,
        IS_LICENSED_CONTENT = 0x10,
        // the CD/DVD inputs of the ISI order converter (049)
        Driver = 0x20,
        DriverCaption = 0x40,
        Audio = 0x80,
        Movie = 0x100,
        MovieCaption = 0x200,
        // the movie DVD's inputs (107 MovieDVDProductInstance)
        Artifact = 0x400,       // the input is the source of the artifact (the made movie)
        AltSrcPath = 0x800,     // the input uses an alternate source path
        // the DPS archive DVD's inputs (158 ShoppingCartHelper)
        PerCopy = 0x1000        // the input goes on each copy of the product
    }
}
