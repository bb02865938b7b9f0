/*
 * Copies an IPhotoAlbum into a serializable object and rebuilds an album from that copy. The
 * constructor copies the album's fields and, only when the source is the concrete connector
 * PhotoAlbum, wraps each of its photos as a Photo. CreatePhotoAlbum creates an instance of the
 * type named by OriginalType and copies the fields back when it is that concrete type. In every
 * case it then passes the result to the base class's SetPrivateFields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.IPRConnector;

namespace Velneto.RetailPlatform.IprIpc
{
    [Serializable]
    public class PhotoAlbum : SerializableReplacement
    {
        public PhotoAlbum()
        {
        }

        public PhotoAlbum(IPhotoAlbum source) : base(source)
        {
            CreationTime = source.CreationTime;
            Description = source.Description;
            ID = source.ID;
            MediaCount = source.MediaCount;
            OwnerID = source.OwnerID;
            OwnerName = source.OwnerName;
            Title = source.Title;

            // Other IPhotoAlbum implementations leave Photos null.
            if (source is Velneto.RetailPlatform.IPRConnector.PhotoAlbum)
            {
                Photos = (source as Velneto.RetailPlatform.IPRConnector.PhotoAlbum).Photos.ConvertAll(item => new Photo((IPhoto)item));
            }
        }

        public IPhotoAlbum CreatePhotoAlbum()
        {
            // If OriginalType does not resolve, Type.GetType returns null and CreateInstance
            // throws. The named type needs a parameterless constructor.
            IPhotoAlbum album = (IPhotoAlbum)Activator.CreateInstance(Type.GetType(OriginalType));
            if (album is Velneto.RetailPlatform.IPRConnector.PhotoAlbum)
            {
                Velneto.RetailPlatform.IPRConnector.PhotoAlbum obj = album as Velneto.RetailPlatform.IPRConnector.PhotoAlbum;
                obj.CreationTime = CreationTime;
                obj.Description = Description;
                obj.ID = ID;
                obj.MediaCount = MediaCount;
                obj.OwnerID = OwnerID;
                obj.OwnerName = OwnerName;
                obj.Title = Title;

                // A null or empty list skips AddPhotos.
                if (Photos != null && 0 < Photos.Count)
                {
                    obj.AddPhotos(Photos.ConvertAll(item => item.CreatePhoto()).ToArray());
                }
            }
            SetPrivateFields(album);
            return album;
        }

        public List<Photo> Photos { get; set; }

        public DateTime CreationTime { get; set; }

        public string Description { get; set; }

        public string ID { get; set; }

        public int MediaCount { get; set; }

        public string OwnerID { get; set; }

        public string OwnerName { get; set; }

        public string Title { get; set; }
    }
}
