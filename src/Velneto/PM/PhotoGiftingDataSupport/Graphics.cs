using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Velneto.PM.PhotoGiftingDataSupport
{
    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.42")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class Graphics
    {
        private GraphicsKey[] keyField;
        private string versionField;

        public Graphics()
        {
            versionField = "1.0";
        }

        [XmlElement("Key")]
        public GraphicsKey[] Key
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
    [GeneratedCode("xsd", "2.0.50727.42")]
    [XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    public class GraphicsKey
    {
        private GraphicsKeyLanguages[] languagesField;
        private string nameField;

        [XmlElement("Languages")]
        public GraphicsKeyLanguages[] Languages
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
    [XmlType(AnonymousType = true)]
    [GeneratedCode("xsd", "2.0.50727.42")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class GraphicsKeyLanguages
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
