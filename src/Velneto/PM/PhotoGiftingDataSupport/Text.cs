using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Velneto.PM.PhotoGiftingDataSupport
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [GeneratedCode("xsd", "2.0.50727.42")]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class Text
    {
        private TextKey[] keyField;
        private string versionField;

        public Text()
        {
            versionField = "1.0";
        }

        [XmlElement("Key")]
        public TextKey[] Key
        {
            get
            {
                return keyField;
            }
            set
            {
                keyField = value;
            }
        }

        [XmlAttribute]
        public string Version
        {
            get
            {
                return versionField;
            }
            set
            {
                versionField = value;
            }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [GeneratedCode("xsd", "2.0.50727.42")]
    [XmlType(AnonymousType = true)]
    public class TextKey
    {
        private TextKeyLanguages[] languagesField;
        private string nameField;

        [XmlElement("Languages")]
        public TextKeyLanguages[] Languages
        {
            get
            {
                return languagesField;
            }
            set
            {
                languagesField = value;
            }
        }

        [XmlAttribute]
        public string Name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.42")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class TextKeyLanguages
    {
        private string nameField;
        private string valueField;

        [XmlAttribute]
        public string Name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }

        [XmlText]
        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }
}
