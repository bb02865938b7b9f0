using System;

using Velneto.RetailPlatform.NGLU;

namespace Velneto.RetailPlatform.Calendar
{
    /// <summary>
    /// A calendar page that holds both the month's pictures, laid out by the NGLU layout selector, and its grid, in
    /// a grid style and on a grid background of the customer's choice (recorded on the page for fulfilment and for a
    /// restore from checkpoint).
    /// </summary>
    [Serializable]
    public class CalendarHybridPage : CalendarNGLUPage
    {
        private string mGridStyleId;
        private string mGridBackgroundType;

        public CalendarHybridPage(string pageProductIdentifier, INGLULayoutSelector ngluLayoutSelector, int pageIndex,
            string folder)
            : base(pageProductIdentifier, ngluLayoutSelector, pageIndex, folder)
        {
        }

        /// <summary>The identifier of the grid's style.</summary>
        public string GridStyleId
        {
            get { return mGridStyleId; }
            set
            {
                mGridStyleId = value;
                Dirty = true;
            }
        }

        /// <summary>The kind of background the grid stands on.</summary>
        public string GridBackgroundType
        {
            get { return mGridBackgroundType; }
            set
            {
                mGridBackgroundType = value;
                Dirty = true;
            }
        }
    }
}
