/*
 * Builds PhotoAlbum objects from album XML and holds the photos later added to them.
 * CreatePhotoAlbumsFromXML loads the document and passes each album element's outer XML to
 * CreatePhotoAlbumFromXML. That method reads the id, title, description, owner fields, creation
 * time and reported photo count. MediaCount starts at -1, takes the XML's number_of_photos, and is
 * then overwritten with the real list size whenever photos are added or removed. Enumerating an
 * album walks its Photos list.
 */
using Velneto.RetailPlatform.InternetConnector;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Velneto.RetailPlatform.IPRConnector
{
    /// <summary>
    /// This class is a PhotoAlbum that is based on IPR's image
    /// resource.
    /// </summary>
    public class PhotoAlbum : IPhotoAlbum2
    {
        #region constructor
        /// <summary>
        /// -1 remains until XML supplies a count or photos are added or removed.
        /// </summary>
        public PhotoAlbum()
        {
            MediaCount = -1;
        }
        #endregion constructor

        #region private methods
        /// <summary>
        /// Parses one album element and returns null only when its XML fails to load. A missing
        /// creation_time leaves CreationTime at its default.
        /// </summary>
        private static PhotoAlbum CreatePhotoAlbumFromXML(string xml)
        {
            XmlDocument xml_doc = new XmlDocument();

            try
            {
                xml_doc.LoadXml(xml);
            }
            catch (Exception ex)
            {
                Logger.LogError("PhotoAlbum", "CreatePhotoAlbumFromXML", "exception loading XmlDocument.{0}{0}{1}{0}{0}{2}", Environment.NewLine, xml, ex);
                return (null);
            }

            PhotoAlbum photo_album = new PhotoAlbum();

            XmlElement xml_element = xml_doc.DocumentElement;

            //capture the creation date/time
            DateTime creation_time;

            if (true == XmlTransformer.GetDateTime(xml_element, "creation_time", out creation_time))
            {
                photo_album.CreationTime = creation_time;
            }

            photo_album.Description = XmlTransformer.GetSingleNodeInnerText(xml_element, "description");

            //capture the id of the photo album
            photo_album.ID = XmlTransformer.GetSingleNodeInnerText(xml_element, "id");

            string resource_value = XmlTransformer.GetSingleNodeInnerText(xml_element, "number_of_photos");

            // A non-empty number_of_photos must be a valid Int32; otherwise Convert.ToInt32 throws
            // FormatException or OverflowException, and nothing here catches it.
            if (false == string.IsNullOrEmpty(resource_value))
            {
                photo_album.MediaCount = Convert.ToInt32(resource_value);
            }

            //get the id of the photo album's owner
            photo_album.OwnerID = XmlTransformer.GetSingleNodeInnerText(xml_element, "owner_id");

            photo_album.OwnerName = XmlTransformer.GetSingleNodeInnerText(xml_element, "owner_name");

            photo_album.Title = XmlTransformer.GetSingleNodeInnerText(xml_element, "title");

            return (photo_album);
        }
        #endregion private methods

        #region static public methods
        /// <summary>
        /// Returns null if the XML won't load. Otherwise it returns every album element, at any
        /// depth, that loaded, which may be none; FlickrVirtualAlbums takes index 0 of the result
        /// for its one-album document.
        /// </summary>
        public static PhotoAlbum[] CreatePhotoAlbumsFromXML(string xml)
        {
            XmlDocument xml_doc = new XmlDocument();

            try
            {
                xml_doc.LoadXml(xml);
            }
            catch (Exception ex)
            {
                Logger.LogError("PhotoAlbum", "CreatePhotoAlbumsFromXML", "failed to create the album collection document from XML. Albums will not be created.{0}{0}{1}{0}{2}", Environment.NewLine, xml, ex);
                return (null);
            }

            List<PhotoAlbum> photo_albums = new List<PhotoAlbum>();

            foreach (XmlElement album_element in xml_doc.DocumentElement.SelectNodes("//album"))
            {
                PhotoAlbum photo_album = CreatePhotoAlbumFromXML(album_element.OuterXml);

                if (null == photo_album)
                {
                    Logger.LogWarning("PhotoAlbum", "CreatePhotoAlbumsFromXML", "failed to create an album from XML.{0}{1}", Environment.NewLine, album_element.InnerText);
                }
                else
                {
                    photo_albums.Add(photo_album);
                }
            }

            return (photo_albums.ToArray());
        }
        #endregion static public methods

        #region interface IPhotoAlbum implementation
        /// <summary>
        /// Created on first use by the Photos getter, so every member goes through Photos instead
        /// of reading the field.
        /// </summary>
        private List<IMedia> _photos;

        public List<IMedia> Photos
        {
            get
            {
                if (null == _photos)
                {
                    _photos = new List<IMedia>();
                }

                return (_photos);
            }
        }

        /// <summary>
        /// MediaCount becomes the list size after adding. For example, an album that reported 40
        /// photos from XML and then has 10 photos added reports 10.
        /// </summary>
        public void AddPhotos(IPhoto[] photos)
        {
            foreach (IPhoto p in photos)
            {
                this.Photos.Add(p);
            }

            MediaCount = this.Photos.Count;
        }

        /// <summary>
        /// Empties the list and sets MediaCount to 0, replacing any count that came from XML.
        /// </summary>
        public void RemovePhotos()
        {
            this.Photos.Clear();
            MediaCount = this.Photos.Count;
        }

        /// <summary>
        /// The foreach casts each item to IPhoto, so an IMedia that is not an IPhoto throws
        /// InvalidCastException.
        /// </summary>
        public void AddPhotos(List<IMedia> photos)
        {
            foreach (IPhoto p in photos)
            {
                this.Photos.Add(p);
            }

            MediaCount = this.Photos.Count;
        }

        public string ID { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public DateTime CreationTime { get; set; }

        public int MediaCount { get; set; }

        public string OwnerID { get; set; }

        public string OwnerName { get; set; }

        public IEnumerator<IMedia> GetEnumerator()
        {
            return (Photos.GetEnumerator());
        }
        #endregion interface IPhotoAlbum implementation

        /// <summary>
        /// The non-generic enumerator forwards to the generic one, so both walk the same Photos
        /// list.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return (this.GetEnumerator());
        }
    }
}
