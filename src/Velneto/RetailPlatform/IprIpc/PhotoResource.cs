/*
 * Carries a photo resource across the process boundary as a serializable copy and rebuilds it on
 * the other side. The constructor copies the public properties from an IPhotoResource, then the
 * private fields through the base class. CreatePhotoResource makes an instance of the recorded
 * OriginalType and sets the properties back only when that type is the IPRConnector PhotoResource.
 * It then restores the private fields.
 */
using System;
using Velneto.RetailPlatform.IPRConnector;

namespace Velneto.RetailPlatform.IprIpc
{
    [Serializable]
    public class PhotoResource : SerializableReplacement
    {
        public PhotoResource()
        {
        }

        public PhotoResource(IPhotoResource source) : base(source)
        {
            Body = source.Body;
            Height = source.Height;
            ID = source.ID;
            IsFilteredOut = source.IsFilteredOut;
            MimeType = source.MimeType;
            RequestedImageSize = source.RequestedImageSize;
            // The cast narrows the source's SizeBytes to fit this int property.
            SizeBytes = (int)source.SizeBytes;
            URL = source.URL;
            Width = source.Width;

            GetPrivateFields(source);
        }

        public IPhotoResource CreatePhotoResource()
        {
            // OriginalType must resolve through Type.GetType to a type with a public parameterless
            // constructor; otherwise this line throws.
            IPhotoResource resource = (IPhotoResource)Activator.CreateInstance(Type.GetType(OriginalType));
            if (resource is Velneto.RetailPlatform.IPRConnector.PhotoResource)
            {
                Velneto.RetailPlatform.IPRConnector.PhotoResource obj = resource as Velneto.RetailPlatform.IPRConnector.PhotoResource;
                obj.Height = Height;
                obj.ID = ID;
                obj.IsFilteredOut = IsFilteredOut;
                obj.MimeType = MimeType;
                obj.RequestedImageSize = RequestedImageSize;
                obj.SizeBytes = SizeBytes;
                obj.URL = URL;
                obj.Width = Width;
            }
            SetPrivateFields(resource);
            return resource;
        }

        public string Body { get; set; }

        public string ID { get; set; }

        public bool IsFilteredOut { get; set; }

        public string MimeType { get; set; }

        public int SizeBytes { get; set; }

        public string URL { get; set; }

        public int Height { get; set; }

        public string RequestedImageSize { get; set; }

        public int Width { get; set; }
    }
}
