namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A start option of the collage start screen (express, guide me): its option, its picture, text and marketing
    /// text keys, and its automation name.
    /// </summary>
    public class CollageStartOptionViewModel
    {
        public CollageStartOption CollageStartOption { get; set; }

        public string ImageKey { get; set; }

        public string TextKey { get; set; }

        public string MarketingTextKey { get; set; }

        public string AutomationName { get; set; }
    }
}
