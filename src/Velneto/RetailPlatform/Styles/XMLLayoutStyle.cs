namespace Velneto.RetailPlatform.Styles
{

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class XMLLayoutStyle {
    
        private string descriptionField;
    
        private string styleIdField;
    
        private double horizontalGutterField;
    
        private double verticalGutterField;
    
        private double layoutMarginLeftField;
    
        private double layoutMarginTopField;
    
        private double layoutMarginRightField;
    
        private double layoutMarginBottomField;
    
        private int fullBleedTypeField;
    
        private bool randomTiltField;
    
        private double RandomTiltStartRangeField;
    
        private double RandomTiltEndRangeField;
    
        private int overlapTypeField;
    
        private bool captionsOverlayImageField;
    
        private int layoutAlgorithmField;
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string StyleId {
            get {
                return this.styleIdField;
            }
            set {
                this.styleIdField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double HorizontalGutter {
            get {
                return this.horizontalGutterField;
            }
            set {
                this.horizontalGutterField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double VerticalGutter {
            get {
                return this.verticalGutterField;
            }
            set {
                this.verticalGutterField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double LayoutMarginLeft {
            get {
                return this.layoutMarginLeftField;
            }
            set {
                this.layoutMarginLeftField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double LayoutMarginTop {
            get {
                return this.layoutMarginTopField;
            }
            set {
                this.layoutMarginTopField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double LayoutMarginRight {
            get {
                return this.layoutMarginRightField;
            }
            set {
                this.layoutMarginRightField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double LayoutMarginBottom {
            get {
                return this.layoutMarginBottomField;
            }
            set {
                this.layoutMarginBottomField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int FullBleedType {
            get {
                return this.fullBleedTypeField;
            }
            set {
                this.fullBleedTypeField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool RandomTilt {
            get {
                return this.randomTiltField;
            }
            set {
                this.randomTiltField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double RandomTiltEndRange {
            get {
                return this.RandomTiltEndRangeField;
            }
            set {
                this.RandomTiltEndRangeField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double RandomTiltStartRange {
            get {
                return this.RandomTiltStartRangeField;
            }
            set {
                this.RandomTiltStartRangeField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int OverlapType {
            get {
                return this.overlapTypeField;
            }
            set {
                this.overlapTypeField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool CaptionsOverlayImage {
            get {
                return this.captionsOverlayImageField;
            }
            set {
                this.captionsOverlayImageField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int LayoutAlgorithm {
            get {
                return this.layoutAlgorithmField;
            }
            set {
                this.layoutAlgorithmField = value;
            }
        }
    }
}
