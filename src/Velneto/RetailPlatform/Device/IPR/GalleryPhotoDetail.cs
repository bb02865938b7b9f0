using Velneto.RetailPlatform.GalleryWrapper;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.Device.IPR
{
    //Photo detail struct: a gallery photo and the image source made for it
    public class GalleryPhotoDetail
    {
        public IGalleryPhoto _entry;
        public IPRImageSource _source;

        public GalleryPhotoDetail(IGalleryPhoto entry)
        {
            _entry = entry;
        }
    }
}
