using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// This class is used as the generic for a callback method involving Render requests.
    /// </summary>
    public class MyCreativePageRenderRequest : RenderRequest
    {
        private int _imageIndex;
        private int _creativePageIndex;
        private CreativePageInfo _creativePageInfo;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="appName"></param>
        /// <param name="renderable"></param>
        /// <param name="doneHandler"></param>
        /// <param name="maxSize"></param>
        public MyCreativePageRenderRequest(string appName, IRenderable renderable, RenderDoneHandler doneHandler, uint maxSize)
            : base(appName, renderable, doneHandler, maxSize)
        {
        }

        /// <summary>
        /// For information purposes only.  This indicates which picture the page is in.
        /// </summary>
        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        /// <summary>
        /// For information purposes only.  This indicates which page the index is on.
        /// </summary>
        public int CreativePageIndex
        {
            get { return _creativePageIndex; }
            set { _creativePageIndex = value; }
        }

        /// <summary>
        /// This is the CreativePageInfo object that specifies the rendered background.
        /// </summary>
        public CreativePageInfo CreativePage
        {
            get { return _creativePageInfo; }
            set { _creativePageInfo = value; }
        }
    }
}
