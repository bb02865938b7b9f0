namespace Velneto.PM.SaveLoadSettings {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class RBMPricingFormat {
        
        private RBMPricingFormatPriceableItem[] priceableItemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PriceableItem")]
        public RBMPricingFormatPriceableItem[] PriceableItem {
            get {
                return this.priceableItemField;
            }
            set {
                this.priceableItemField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class RBMPricingFormatPriceableItem {
        
        private string descriptionField;
        
        private string categoryField;
        
        private string uPCField;
        
        private RBMPricingFormatPriceableItemBand[] bandField;
        
        private string pIDField;
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }
        
        /// <remarks/>
        public string UPC {
            get {
                return this.uPCField;
            }
            set {
                this.uPCField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Band")]
        public RBMPricingFormatPriceableItemBand[] Band {
            get {
                return this.bandField;
            }
            set {
                this.bandField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PID {
            get {
                return this.pIDField;
            }
            set {
                this.pIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class RBMPricingFormatPriceableItemBand {
        
        private string maxField;
        
        private decimal flatFeeField;
        
        private decimal unitPriceField;
        
        private string nameField;
        
        public RBMPricingFormatPriceableItemBand() {
            this.maxField = "unlimited";
            this.flatFeeField = 0.00M;
            this.unitPriceField = 0.00M;
        }
        
        /// <remarks/>
        public string Max {
            get {
                return this.maxField;
            }
            set {
                this.maxField = value;
            }
        }
        
        /// <remarks/>
        public decimal FlatFee {
            get {
                return this.flatFeeField;
            }
            set {
                this.flatFeeField = value;
            }
        }
        
        /// <remarks/>
        public decimal UnitPrice {
            get {
                return this.unitPriceField;
            }
            set {
                this.unitPriceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
}
