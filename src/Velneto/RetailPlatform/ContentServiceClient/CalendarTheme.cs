using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.ContentServiceClient
{
    /// <summary>
    /// A calendar theme of the content service: its covers and its months, each a page with its layout spec and
    /// background, as the content service client fills them from the theme's assets (GetCalendarTheme).
    /// </summary>
    [Serializable()]
    public class CalendarTheme : ContentInfo, ICalendarTheme
    {
        private readonly List<ICalendarMonthTheme> mMonths = new List<ICalendarMonthTheme>();
        private int mBackgroundIndex;

        public CalendarTheme()
        {
        }

        public CalendarTheme(string language, Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo contentInfo)
            : base(language, contentInfo)
        {
        }

        /// <summary>The metadata (text placement) of the theme's backgrounds.</summary>
        public string MetaDataPath { get; set; }

        public ICalendarPageTheme FrontCover { get; set; }

        public ICalendarPageTheme BackCover { get; set; }

        public List<ICalendarMonthTheme> Months
        {
            get { return mMonths; }
        }

        /// <summary>The index of the theme's next background (the front cover's is 0).</summary>
        public int NextBackgroundIndex
        {
            get { return ++mBackgroundIndex; }
        }

        /// <summary>
        /// A calendar loaded from an order (the ordering workflow) gets its theme back from the ROX theme: the ROX theme
        /// carries no more than the theme object itself (the calendar's pages keep their own CTS files).
        /// </summary>
        public void LoadFromROXObject(ROX.CalendarTheme obj, ROX.Order order, ROX.SessionData sessionData, Velneto.RetailPlatform.ShoppingCart.Conversion.ITrackLoadProgress tracker)
        {
            obj.RetailObject = this;
            if (tracker != null)
            {
                tracker.ObjectLoaded();
            }
        }
    }

    /// <summary>A page of a calendar theme: its layout spec file and its background.</summary>
    [Serializable()]
    public class CalendarPageTheme : ICalendarPageTheme
    {
        public CalendarPageTheme(string language, string backgroundId, string backgroundName, string specFileName,
            string backgroundImagePath, string backgroundMetadataPath)
        {
            SpecFileName = specFileName;
            if (backgroundId != null || backgroundImagePath != null)
                Background = new Background(language, backgroundId, backgroundName, backgroundImagePath, backgroundMetadataPath);
        }

        public string SpecFileName { get; private set; }

        public IBackground Background { get; private set; }
    }

    /// <summary>A month of a calendar theme: its picture page and its grid page.</summary>
    [Serializable()]
    public class CalendarMonthTheme : ICalendarMonthTheme
    {
        public CalendarMonthTheme()
        {
        }

        public CalendarMonthTheme(ICalendarPageTheme contentPage, ICalendarPageTheme gridPage)
        {
            ContentPage = contentPage;
            GridPage = gridPage;
        }

        public ICalendarPageTheme ContentPage { get; private set; }

        public ICalendarPageTheme GridPage { get; private set; }

        /// <summary>The picture and the grid are on pages of their own.</summary>
        public bool Duplex
        {
            get { return ContentPage != null && GridPage != null; }
        }
    }
}
