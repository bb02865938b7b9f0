namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// This enum describes the different categories of images in the Collage Design
    /// background category.
    /// </summary>
    public enum DesignBackgroundCategory
    {
        /// <summary>
        /// CurrentTheme.
        /// </summary>
        CurrentTheme,

        /// <summary>
        /// AllDesigns.
        /// </summary>
        AllDesigns,

        /// <summary>
        /// BabiesChildren.
        /// </summary>
        BabiesChildren,

        /// <summary>
        /// Birthday.
        /// </summary>
        Birthday,

        /// <summary>
        /// Everyday.
        /// </summary>
        Everyday,

        /// <summary>
        /// Graduation.
        /// </summary>
        Graduation,

        /// <summary>
        /// HolidaysSeasonal.
        /// </summary>
        HolidaysSeasonal,

        /// <summary>
        /// Pets.
        /// </summary>
        Pets,

        /// <summary>
        /// Sports.
        /// </summary>
        Sports,

        /// <summary>
        /// Travel.
        /// </summary>
        Travel,

        /// <summary>
        /// Wedding.
        /// </summary>
        Wedding,

        // the category helper's name of all designs
        ALL_DESIGNS = AllDesigns
    };
}
