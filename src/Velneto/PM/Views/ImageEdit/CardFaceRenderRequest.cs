/*
 * Holds a render request together with the image index, card face index and greeting card face it
 * belongs to. These extra values are not constructor arguments; they are set through the
 * properties afterwards and can be read back from the request.
 */
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.GreetingCard;

namespace Velneto.PM.Views.ImageEdit
{
    public class CardFaceRenderRequest : RenderRequest
    {
        private int _imageIndex;
        private int _cardFaceIndex;
        private GreetingCardFace _cardFace;

        /// <summary>
        /// Passes every argument unchanged to RenderRequest. ImageIndex and CardFaceIndex start at
        /// zero and CardFace at null until they are set.
        /// </summary>
        public CardFaceRenderRequest(string appName, IRenderable renderable, RenderDoneHandler doneHandler, uint maxSize)
            : base(appName, renderable, doneHandler, maxSize)
        {
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        public int CardFaceIndex
        {
            get { return _cardFaceIndex; }
            set { _cardFaceIndex = value; }
        }

        public GreetingCardFace CardFace
        {
            get { return _cardFace; }
            set { _cardFace = value; }
        }
    }
}
