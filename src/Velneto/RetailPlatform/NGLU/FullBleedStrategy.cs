namespace Velneto.RetailPlatform.NGLU
{
    using RetailPlatform.Styles;

    /// <summary>
    /// Sample json
    /// {
    /// "FullBleedStrategy": {
    /// "l": { "R0;R1" : { "a":"BlockHorizontalAlignments", "Rsz":"None", "RszNum":0 } , "R0;R1;R2;R3" : { "a":"BlockVerticalAlignments", "Rsz":"FirstLeft", "RszNum":0} },
    /// "s": { "R0;R1;R2" : { "a":"BlockHorizontalAlignments", "Rsz":"None", "RszNum":0 } , "R0;R1;R2;R3" : { "a":"BlockVerticalAlignments", "Rsz":"FirstLeft", "RszNum":0 } },
    /// "p": { "R0;R1" : { "a":"BlockHorizontalAlignments", "Rsz":"None", "RszNum":0 } , "R0;R1;None" : { "a":"BlockHorizontalAlignments", "Rsz":"FirstLeft", "RszNum":0 } }
    /// }
    /// }
    /// </summary>
    public class FullBleedStrategy
    {
        public string RegionsCombination { get; set; }

        public LayoutAlgorithm Algorithmn { get; set; }

        public ReSizeRegionEnum Resize { get; set; }

        public int ResizeNum { get; set; }

        public string Sequence { get; set; }                
    }
}
