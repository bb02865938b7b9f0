/*
 * Stands in for an IPhoto during serialization and rebuilds it afterwards. The constructor copies
 * the scalar properties and the base records the source type. When the source is the concrete
 * connector Photo, it also turns the resource list into PhotoResource proxies. It stores every
 * other private field except _images. CreatePhoto creates the recorded type, copies the properties
 * back and writes the rebuilt resources straight into _images, then restores the stored private
 * fields.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.IPRConnector;
using System.Reflection;

namespace Velneto.RetailPlatform.IprIpc
{
    [Serializable]
    public class Photo : SerializableReplacement
    {
        public Photo()
        {
        }

        public Photo(IPhoto source) : base(source)
        {
            CaptureTime = source.CaptureTime;
            CreationTime = source.CreationTime;
            Description = source.Description;
            ID = source.ID;
            OriginalHeight = source.OriginalHeight;
            OriginalWidth = source.OriginalWidth;
            OwnerID = source.OwnerID;
            ResourceCount = source.ResourceCount;
            Title = source.Title;

            // For any other IPhoto implementation, Resources stays null. CreatePhoto reads it only
            // under the same check, made on an object of the same recorded type.
            if (source is Velneto.RetailPlatform.IPRConnector.Photo)
            {
                Resources = (source as Velneto.RetailPlatform.IPRConnector.Photo).Resources.ConvertAll(item => new PhotoResource((IPhotoResource)item));
            }
            // _images is skipped because CreatePhoto rebuilds it from Resources. Otherwise
            // SetPrivateFields, which runs afterwards, would overwrite that rebuilt list.
            GetPrivateFields(source, "_images");
        }

        public IPhoto CreatePhoto()
        {
            IPhoto photo = (IPhoto)Activator.CreateInstance(Type.GetType(OriginalType));
            if (photo is Velneto.RetailPlatform.IPRConnector.Photo)
            {
                Velneto.RetailPlatform.IPRConnector.Photo obj = photo as Velneto.RetailPlatform.IPRConnector.Photo;
                obj.CaptureTime = CaptureTime;
                obj.CreationTime = CreationTime;
                obj.Description = Description;
                obj.ID = ID;
                obj.OriginalHeight = OriginalHeight;
                obj.OriginalWidth = OriginalWidth;
                obj.OwnerID = OwnerID;
                obj.Title = Title;
                FieldInfo field = photo.GetType().GetField("_images", BindingFlags.Instance | BindingFlags.NonPublic);
                // The private field is written through reflection, and each PhotoResource proxy
                // supplies its recreated resource through CreatePhotoResource.
                field.SetValue(photo, Resources.ConvertAll<IMediaResource>(item => item.CreatePhotoResource()));
            }
            SetPrivateFields(photo);
            return photo;
        }

        public DateTime CreationTime { get; set; }

        public string Description { get; set; }

        public string ID { get; set; }

        public string OwnerID { get; set; }

        public int ResourceCount { get; set; }

        public string Title { get; set; }

        public List<PhotoResource> Resources { get; set; }

        public DateTime CaptureTime { get; set; }

        public int OriginalHeight { get; set; }

        public int OriginalWidth { get; set; }
    }
}
