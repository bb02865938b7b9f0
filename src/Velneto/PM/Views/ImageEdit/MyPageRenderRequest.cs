/*
 * Two RenderRequest subclasses hand their constructor arguments straight to the base and add
 * settable fields for an image index and a page index. The first also holds a PageInfo, and the
 * second a background flag. Neither class checks or uses these values.
 */
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.ImageEdit
{
    public class MyPageRenderRequest : RenderRequest
    {
        private int _imageIndex;
        private int _pageIndex;
        private PageInfo _page;

        /// <summary>
        /// Sets none of the added fields, so the indexes start at 0 and Page stays null until a
        /// caller assigns them.
        /// </summary>
        public MyPageRenderRequest(string appName, IRenderable renderable, RenderRequest.RenderDoneHandler doneHandler, uint maxSize)
            : base(appName, renderable, doneHandler, maxSize)
        {
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        public int PageIndex
        {
            get { return _pageIndex; }
            set { _pageIndex = value; }
        }

        public PageInfo Page
        {
            get { return _page; }
            set { _page = value; }
        }
    }

    public class MyPageRenderRequest2 : RenderRequest
    {
        private int _imageIndex;
        private int _pageIndex;
        /// <summary>
        /// Starts true, so a request counts as background unless a caller sets IsBackground to
        /// false.
        /// </summary>
        private bool _isBackground = true;

        public MyPageRenderRequest2(string appName, IRenderable renderable, RenderRequest.RenderDoneHandler doneHandler, uint maxSize)
            : base(appName, renderable, doneHandler, maxSize)
        {
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        public int PageIndex
        {
            get { return _pageIndex; }
            set { _pageIndex = value; }
        }

        public bool IsBackground
        {
            get { return _isBackground; }
            set { _isBackground = value; }
        }
    }
}
