/*
 * Holds a matrix transform step for XmlSerializer, with the matrix itself carried as one
 * transformMatrix string that is copied as it is.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.Imaging.Common.CTS
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Matrix
    {
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string Label;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UNLOCK;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Userdata;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string transformMatrix;

        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value; it is left out on write only
        /// while it equals Yes.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(MatrixClipping.Yes)]
        public MatrixClipping clipping;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(MatrixOutColorSpace.Null)]
        public MatrixOutColorSpace outColorSpace = MatrixOutColorSpace.Null;
    }

}
