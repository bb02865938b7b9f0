/*
 * Turns photo XML into Photo objects that carry metadata and a list of size-specific resources.
 * CreatePhotos loads the document and hands the outer XML of each photo element to
 * CreatePhotoFromXML. That method reads the scalar fields, and for every resource child it calls
 * CreatePhotoResourceFromXmlElement to build a PhotoResource or a caller-given subclass. Load
 * failures for the whole document return null; a photo that fails to load is logged and skipped.
 * Fields that are missing or unparsable keep the values the constructor or the property defaults
 * give them.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Velneto.RetailPlatform.InternetConnector;
using System.IO;

namespace Velneto.RetailPlatform.IPRConnector
{
    public class Photo : IPhoto, IMedia2
    {
        #region constructor
        /// <summary>
        /// Width and height start at -1 and stay there when the XML has no parsable original_width
        /// or original_height.
        /// </summary>
        public Photo()
        {
            OriginalHeight = -1;
            OriginalWidth = -1;
            ID = null;
            Title = null;
            Description = null;
            OwnerID = null;
            FileExtension = null;
        }
        #endregion constructor

        #region private methods
        /// <summary>
        /// Reads url, height, id, mime_type, size and width from child elements under xpathBase,
        /// first making sure the prefix ends in a slash. For example, "resource" becomes
        /// "resource/url", while a null or empty prefix reads "url" straight from the element.
        /// Returns null when url is missing or empty. Height, Width and SizeBytes keep their
        /// PhotoResource defaults when their text does not parse.
        /// </summary>
        private static IPhotoResource CreatePhotoResourceFromXmlElement(XmlElement sourceElement, string xpathBase, Type resourceType)
        {
            string base_xpath = xpathBase;

            if (false == string.IsNullOrEmpty(xpathBase))
            {
                if (false == xpathBase.EndsWith("/"))
                {
                    base_xpath += "/";
                }
            }

            if (null == base_xpath)
            {
                base_xpath = string.Empty;
            }

            string url = XmlTransformer.GetSingleNodeInnerText(sourceElement, base_xpath + "url");

            if (string.IsNullOrEmpty(url))
            {
                //we need the URL to do anything, if we don't have it then stop
                return (null);
            }

            PhotoResource photo = null;
            // resourceType must be PhotoResource or a subclass with a public parameterless
            // constructor; otherwise Activator.CreateInstance or the cast throws.
            if(null != resourceType)
            {
                photo = (PhotoResource)Activator.CreateInstance(resourceType);
            }
            else
            {
                photo = new PhotoResource();
            }

            photo.URL = url;
            string resource_value = XmlTransformer.GetSingleNodeInnerText(sourceElement, base_xpath + "height");
            int int_value;

            if (false == string.IsNullOrEmpty(resource_value))
            {
                if (true == int.TryParse(resource_value, out int_value))
                {
                    photo.Height = int_value;
                }
            }

            photo.ID = XmlTransformer.GetSingleNodeInnerText(sourceElement, base_xpath + "id");

            photo.MimeType = XmlTransformer.GetSingleNodeInnerText(sourceElement, base_xpath + "mime_type");

            resource_value = XmlTransformer.GetSingleNodeInnerText(sourceElement, base_xpath + "size");
            long long_value;

            if (false == string.IsNullOrEmpty(resource_value))
            {
                if (true == long.TryParse(resource_value, out long_value))
                {
                    photo.SizeBytes = long_value;
                }
            }

            resource_value = XmlTransformer.GetSingleNodeInnerText(sourceElement, base_xpath + "width");
            int_value = 0;

            if (false == string.IsNullOrEmpty(resource_value))
            {
                if (true == int.TryParse(resource_value, out int_value))
                {
                    photo.Width = int_value;
                }
            }

            return (photo);
        }

        /// <summary>
        /// Parses one photo element's XML and returns null only when that XML fails to load, after
        /// logging both the XML and the exception.
        /// </summary>
        private static Photo CreatePhotoFromXML(string xml, Type resourceType)
        {
            XmlDocument xml_doc = new XmlDocument();

            try
            {
                xml_doc.LoadXml(xml);
            }
            catch (Exception ex)
            {
                Logger.LogError("Photo", "CreatePhotoFromXML", "exception loading XmlDocument.{0}{0}{1}{0}{0}{2}", Environment.NewLine, xml, ex);
                return (null);
            }

            Photo photo = new Photo();

            XmlElement xml_element = xml_doc.DocumentElement;

            //capture the creation date/time
            DateTime creation_time;

            // capture_time and creation_time are each optional; when GetDateTime returns false,
            // the matching property keeps DateTime's default.
            if (true == XmlTransformer.GetDateTime(xml_element, "capture_time", out creation_time))
            {
                photo.CaptureTime = creation_time;
            }

            //capture the photo's creation date/time
            if (XmlTransformer.GetDateTime(xml_element, "creation_time", out creation_time))
            {
                photo.CreationTime = creation_time;
            }

            photo.Description = XmlTransformer.GetSingleNodeInnerText(xml_element, "description");

            //capture the id of the photo
            photo.ID = XmlTransformer.GetSingleNodeInnerText(xml_element, "id");

            //get the original dimensions of the photo
            string resource_value = XmlTransformer.GetSingleNodeInnerText(xml_element, "original_width");
            int int_value;

            if (false == string.IsNullOrEmpty(resource_value))
            {
                if (true == int.TryParse(resource_value, out int_value))
                {
                    photo.OriginalWidth = int_value;
                }
            }

            resource_value = XmlTransformer.GetSingleNodeInnerText(xml_element, "original_height");

            if (false == string.IsNullOrEmpty(resource_value))
            {
                if (true == int.TryParse(resource_value, out int_value))
                {
                    photo.OriginalHeight = int_value;
                }
            }

            //get the id of the photo's owner
            photo.OwnerID = XmlTransformer.GetSingleNodeInnerText(xml_element, "owner_id");

            photo.Title = XmlTransformer.GetSingleNodeInnerText(xml_element, "title");

            // Splits the title into name and extension, so "beach.jpg" gives Title "beach" and
            // FileExtension ".jpg", while an empty title gives both as empty. If Path throws on
            // the title, both become empty.
            try
            {
                photo.FileExtension = string.IsNullOrEmpty(photo.Title) ? string.Empty : System.IO.Path.GetExtension(photo.Title);
                photo.Title = string.IsNullOrEmpty(photo.Title) ? string.Empty : System.IO.Path.GetFileNameWithoutExtension(photo.Title);
            }
            catch
            {
                photo.FileExtension = string.Empty;
                photo.Title = string.Empty;
            }

            //get the resource URLs
            foreach (XmlElement resource_element in xml_element.SelectNodes("resource"))
            {
                // Only direct resource children are read, each with an empty prefix so that its
                // own url, width and other fields are looked up; a resource without a url is
                // dropped.
                IPhotoResource photo_resource = CreatePhotoResourceFromXmlElement(resource_element, string.Empty, resourceType);

                if (null != photo_resource)
                {
                    photo.AddResource(photo_resource);
                }
            }

            return (photo);
        }
        #endregion private methods

        #region interface IPhoto implementation
        public string ID { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public DateTime CreationTime { get; set; }

        /// <summary>
        /// Holds resources in the order they were added. GetResource indexes into this list, and
        /// Resources returns this same list object, so a change made through either one is seen by
        /// the other.
        /// </summary>
        private List<IMediaResource> _images = new List<IMediaResource>();

        public int ResourceCount
        {
            get
            {
                if (null == _images)
                {
                    return (0);
                }

                return (_images.Count);
            }
        }

        public string OwnerID { get; set; }

        public void AddResource(IMediaResource resource)
        {
            if (null != _images)
            {
                _images.Add(resource);
            }
        }

        /// <summary>
        /// Throws IndexOutOfRangeException for an index below zero or at or beyond the count; for
        /// example, index 3 with 3 resources reports a maximum index of 2. The item is cast to
        /// IPhotoResource, so a stored resource of another IMediaResource type throws
        /// InvalidCastException.
        /// </summary>
        public IMediaResource GetResource(int index)
        {
            if (null == _images)
            {
                Logger.LogWarning("Photo", "GetResource", "there are no images, returning a null IPhotoResource.");
                return (null);
            }

            if (0 > index || index >= _images.Count)
            {
                throw (new IndexOutOfRangeException("Index value " + index + " is less than zero or greater than the maximum index of " + ((_images.Count - 1)).ToString() + "."));
            }

            return((IPhotoResource)_images[index]);
        }

	    public List<IMediaResource> Resources
	    {
		    get
		    {
			    return _images;
		    }
	    }

	    public int OriginalWidth { get; set; }

        public int OriginalHeight { get; set; }

        #endregion interface IPhoto implementation

        #region static public methods
        /// <summary>
        /// Uses plain PhotoResource for every resource.
        /// </summary>
        public static Photo[] CreatePhotos(string xml)
        {
            return CreatePhotos(xml, null);
        }

        /// <summary>
        /// Returns null if the XML won't load; otherwise it returns an array, which may be empty.
        /// The //photo query matches photo elements at any depth. Each one is reparsed from its
        /// OuterXml, so CreatePhotoFromXML sees it as a document root.
        /// </summary>
        public static Photo[] CreatePhotos(string xml, Type resourceType)
        {
            XmlDocument xml_doc = new XmlDocument();

            try
            {
                xml_doc.LoadXml(xml);
            }
            catch (Exception ex)
            {
                Logger.LogError("Photo", "CreatePhotos", "failed loading the XMLDocument, can't create photos.{0}{1}", Environment.NewLine, ex);
                return (null);
            }

            List<Photo> photos = new List<Photo>();

            foreach (XmlElement photo_element in xml_doc.DocumentElement.SelectNodes("//photo"))
            {
                Photo photo = CreatePhotoFromXML(photo_element.OuterXml, resourceType);

                if (null == photo)
                {
                    Logger.LogWarning("Photo", "CreatePhotos", "failed to create a photo from XML.{0}{1}", Environment.NewLine, photo_element.InnerText);
                }
                else
                {
                    photos.Add(photo);
                }
            }

            return (photos.ToArray());
        }
        #endregion static public methods

        public DateTime CaptureTime { get; set; }

        public string FileExtension { get; set; }
    }
}
