namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// A static class holding tint settings
    /// </summary>
    public static class TintSettings
    {
        /// <summary>
        /// ColorTintSettings key on disc to save tint palette
        /// </summary>
        public const string TINT_PALETTE_KEY = @"TintSettingsPrivate\TintPalette";

        /// <summary>
        /// ColorTintSettings key on disc to load/save current picture tint palette selection
        /// </summary>
        public const string PICTURE_TINT_SETTINGS = @"TintSettingsPrivate\PictureTintSettings";

        /// <summary>
        /// ColorTintSettings key on disc to load/save current texture tint palette selection
        /// </summary>
        public const string TEXTURE_TINT_SETTINGS = @"TintSettingsPrivate\TextureTintSettings";

        /// <summary>
        /// ColorTintSettings key on disc to load/save current solid color texture tint palette selection
        /// </summary>
        public const string SOLID_COLOR_TEXTURE_TINT_SETTINGS = @"TintSettingsPrivate\SolidColorTextureTintSettings";
    }
}
