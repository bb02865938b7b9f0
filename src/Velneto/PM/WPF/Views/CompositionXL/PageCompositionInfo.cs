/*
 * Plain data holders describe a page's background and composition. PageBackgroundInfo carries the
 * theme, calendar-theme, texture, design and picture settings together, while the three narrower
 * classes each hold one subset with matching defaults. PageCompositionInfo pairs a background
 * description with a style description.
 */
using System;
using System.Drawing;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.CompositionXL
{
     /// <summary>
     /// Combines every field of the three narrower background classes, plus the calendar cover
     /// theme and a texture file path.
     /// </summary>
     [Serializable]
    public class PageBackgroundInfo
    {
        public ITheme Theme { get; set; }
        public ICalendarPageTheme CalendarCoverTheme { get; set; }
        public ICalendarMonthTheme CalendarMonthTheme{ get; set; }
        public ICalendarTheme CalendarTheme{ get; set; }
        public IBackground Background { get; set; }
        public string TextureBackgroundFilePath { get; set; }
        public InputSourceIdentifier PictureBackgroundID { get; set; }
        public ColorEffectType PictureEffect { get; set; }
        public Roi PictureRoi { get; set; }
        public BackgroundStyle BackgroundStyle { get; set; }
        public int BackgroundIndex { get; set; }
        public Color TextureTint { get; set; }
        public double Opacity { get; set; }
        public Color PictureTint { get; set; }

        public PageBackgroundInfo()
        {
            BackgroundStyle = BackgroundStyle.Design;
            // Starts at -1 rather than 0, so a new instance never matches any non-negative index.
            BackgroundIndex = -1;
            // Color.Transparent has alpha 0. The field's own default would be Color.Empty instead.
            TextureTint = Color.Transparent;
            // Set explicitly because a double field would otherwise default to 0.0, which is fully
            // transparent.
            Opacity = 1.0;
            PictureTint = Color.Transparent;
        }
    }

    /// <summary>
    /// Unlike PageBackgroundInfo and PageCompositionInfo, this class and the next two carry no
    /// [Serializable] attribute.
    /// </summary>
    public class PageTextureBackgroundInfo
    {
        public ITheme Theme { get; set; }
        public ICalendarMonthTheme CalendarMonthTheme{ get; set; }
        public ICalendarTheme CalendarTheme{ get; set; }
        public IBackground Background { get; set; }
        public int BackgroundIndex { get; set; }
        public Color TextureTint { get; set; }

        public PageTextureBackgroundInfo()
        {
            BackgroundIndex = -1;
            TextureTint = Color.Transparent;
        }
    }

    public class PageDesignBackgroundInfo
    {
        public ITheme Theme { get; set; }
        public ICalendarTheme CalendarTheme{ get; set; }
        public IBackground Background { get; set; }
        public int BackgroundIndex { get; set; }

        public PageDesignBackgroundInfo()
        {
            BackgroundIndex = -1;
        }
    }

    public class PagePictureBackgroundInfo
    {
        public InputSourceIdentifier PictureBackgroundID { get; set; }
        public ColorEffectType PictureEffect { get; set; }
        public Roi PictureRoi { get; set; }
        public double Opacity { get; set; }
        public Color PictureTint { get; set; }

         /// <summary>
         /// Uses the same picture defaults as PageBackgroundInfo: a transparent tint and full
         /// opacity.
         /// </summary>
         public PagePictureBackgroundInfo()
        {
            PictureTint = Color.Transparent;
            Opacity = 1.0;
        }
    }

    [Serializable]
    public class PageCompositionInfo
    {
        /// <summary>
        /// Both members start non-null, but their public setters still allow null to be assigned
        /// later.
        /// </summary>
        public PageCompositionInfo()
        {
            BackgroundInfo =  new PageBackgroundInfo();
            StyleInfo =  new PageStyleInfo();
        }

        public PageBackgroundInfo BackgroundInfo { get; set; }
        public PageStyleInfo StyleInfo { get; set; }
    }
}
