/*
 * Describes an item from the IPR connector. SourceInfo holds the item's id, item type, title and
 * description behind virtual properties. ImageInfo adds the image's original format and a
 * three-entry resolution array (below low res, low res, high res), along with download file
 * details. An ImageInfo is built either from an explicit title and description, or from an IPhoto
 * whose title and description are copied and which is then kept by reference. Both classes are
 * serializable, but the IPhoto reference is left out.
 */
using System;
using Velneto.RetailPlatform.IPRConnector;

namespace Velneto.RetailPlatform.Device.IPR
{
    [Serializable]
    public class SourceInfo : IIPRSourceInfo
    {
        private String _IPRid;
        private IPRItemType _IPRItemType;
        private String _title;
        private String _description;

        /// <summary>
        /// An empty source with item type Unknown and a null id, title and description, to be
        /// filled in through the setters.
        /// </summary>
        public SourceInfo() : this(null, IPRItemType.Unknown, null, null){}
        public SourceInfo(String IPRid, IPRItemType itemType, String title, String description)
        {
            _IPRid = IPRid;
            _IPRItemType = itemType;
            _title = title;
            _description = description;
        }

        public virtual String IPRid
        {
            get { return _IPRid; }
            set { _IPRid = value; }
        }

        public virtual IPRItemType ItemType
        {
           get { return _IPRItemType; }
           set { _IPRItemType = value;  }
        }

        public virtual String Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public virtual String Description
        {
            get {return _description;}
            set {_description = value; }
        }
    }

    [Serializable]
    public class ImageInfo : SourceInfo, IIPRImageInfo3
    {
        private String _originalFormat;
        private ResolutionInfo[] _arrRes = new ResolutionInfo[3];
        /// <summary>
        /// This field is not written when the object is serialized, so a deserialized ImageInfo has
        /// a null IPRPhoto while keeping the Title and Description copied from it.
        /// </summary>
        [NonSerialized]
        private IPhoto _iprPhoto;

        public ImageInfo(String IPRid, 
                         IPRItemType itemType, 
                         String title, 
                         String description, 
                         String originalFormat, 
                         ResolutionInfo[] arrRes) : 
           base(IPRid, itemType, title, description)
        {
            _originalFormat = originalFormat;

            // The array must have exactly three entries, one per resolution level. For example, a
            // two-entry array throws ArgumentOutOfRangeException with a message naming length 2,
            // and no ImageInfo is returned.
            if (arrRes == null)
            {
                throw(new ArgumentNullException("arrRes", "ImageInfo ctor must have a non-null resolution array"));
            }
            else if (arrRes.Length != 3)
            {
                throw(new ArgumentOutOfRangeException("arrRes", "ImageInfo ctor was given a resolution array whose length was " + arrRes.Length.ToString() + " not 3"));
            }
            else
            {
                // The caller's array is kept, not copied, so later changes to its entries show
                // through ArrRes.
                _arrRes = arrRes;
            }
        }

        /// <summary>
        /// Chains to the constructor above with the photo's Title and Description, so a null
        /// iprPhoto throws NullReferenceException before the resolution checks run. The photo
        /// itself is stored only after those checks pass.
        /// </summary>
        public ImageInfo(String IPRid,
                         IPRItemType itemType,
                         Velneto.RetailPlatform.IPRConnector.IPhoto iprPhoto,
                         String originalFormat,
                         ResolutionInfo[] arrRes) :
            this(IPRid, itemType, iprPhoto.Title, iprPhoto.Description, originalFormat, arrRes)
        {
            IPRPhoto = iprPhoto;
        }

        public String OriginalFormat
        {
            get { return _originalFormat; }
            set { _originalFormat = value;  }
        }

        /// <summary>
        /// An array of length 3 representing image resolutions below low res, low res, and high res.  
        /// </summary>
        public ResolutionInfo[] ArrRes
        {
            get { return _arrRes; }
            set {
                if (_arrRes == null)
                {
                    throw (new ArgumentNullException("arrRes", "ArrRes set property must have a non-null resolution array value"));
                }
                else if (_arrRes.Length != 3)
                {
                    throw (new ArgumentOutOfRangeException("arrRes", "ArrRes set property was given a resolution array value whose length was " + _arrRes.Length.ToString() + " not 3"));
                }
                else
                {
                    _arrRes = value;
                }
            }
        }

        public Int64 FileSizeBytes { get;set;}

        public IPhoto IPRPhoto
        {
            get { return _iprPhoto; }
            set { _iprPhoto = value; }
        }

        public string CachedDownloadFileNameID { get; set; }

        public string CachedHiResDownloadFilename { get; set; }

        public string FileExtension { get; set; }
    }
}
