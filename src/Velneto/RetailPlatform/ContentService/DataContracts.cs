using System;
using System.Runtime.Serialization;

namespace Velneto.RetailPlatform.ContentService
{
    #region AssetInfo

    /// <summary>
    /// A simple class for representing an AssetInfo as an object.  It has the same
    /// method as the AssetInfo in the schema, but makes it easier to serialize
    /// the data using IIS.
    /// </summary>
    [DataContract]
    public class AssetInfo
    {
        [DataMember]
        public AssetType Type { get; set; }

        [DataMember]
        public string URL { get; set; }

        [DataMember]
        public int Bytes { get; set; }

        [DataMember]
        public string LocalFilename { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Checksum { get; set; }

        /// <summary>
        /// Compares all fields so that .Contains() works.
        /// </summary>
        /// <param name="obj">Object to check</param>
        /// <returns>Are these the same</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is AssetInfo))
            {
                return false;
            }
            AssetInfo o = (AssetInfo)obj;
            bool t = this.Type == o.Type;
            t = t && this.URL == o.URL;
            t = t && this.Bytes == o.Bytes;
            t = t && this.LocalFilename == o.LocalFilename;
            t = t && this.Description == o.Description;
            t = t && this.Checksum == o.Checksum;
            return t;
        }

        /// <summary>
        /// Hash code over all fields, consistent with Equals.
        /// </summary>
        /// <returns>The hash code</returns>
        public override int GetHashCode()
        {
            int t = 7;
            t = 31 * t + this.Type.GetHashCode();
            t = 31 * t + ((this.URL == null) ? 0 : this.URL.GetHashCode());
            t = 31 * t + this.Bytes.GetHashCode();
            t = 31 * t + ((this.LocalFilename == null) ? 0 : this.LocalFilename.GetHashCode());
            t = 31 * t + ((this.Description == null) ? 0 : this.Description.GetHashCode());
            t = 31 * t + ((this.Checksum == null) ? 0 : this.Checksum.GetHashCode());
            return t;
        }

        /// <summary>
        /// Info to output to the screen
        /// </summary>
        /// <returns>A string description of this object.</returns>
        public override string ToString()
        {
            string t = "AssetInfo(" + this.GetHashCode().ToString() + "): ";
            t += "Type=" + Enum.GetName(typeof(AssetType), this.Type);
            t += ", URL=" + ((this.URL == null) ? "<null>" : this.URL);
            t += ", Bytes=" + this.Bytes;
            t += ", LocalFilename=" + ((this.LocalFilename == null) ? "<null>" : this.LocalFilename);
            t += ", Description=" + ((this.Description == null) ? "<null>" : this.Description);
            t += ", Checksum=" + this.Checksum;
            return t;
        }
    }
    #endregion

}
