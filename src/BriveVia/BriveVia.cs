namespace BriveVia {
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Calendar", Namespace="BriveVia")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public class Calendar : System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string baseURIField;
        
        private string idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string productDescriptionBaseURIField;
        
        private string productDescriptionIdField;
        
        private string calendarTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string contentBaseURIField;
        
        private string contentIdField;
        
        private string languageField;
        
        private int startingMonthField;
        
        private int startingYearField;
        
        private StartingDayType startingDayOfWeekField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Pages pagesField;
        
        private bool isDuplexField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> minNumberOfPagesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> maxNumberOfPagesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> numberOfPagesPerBaseProductField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> minNumberOfImagesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> maxNumberOfImagesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> idealNumberOfImagesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> numberOfImagesInProductField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> suggestedCaptionVisibilityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string titleField;
        
        private bool canSetTitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string subtitleField;
        
        private bool canSetSubtitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string authorField;
        
        private bool canSetAuthorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BorderProps defaultBorderPropsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ShadowProps defaultShadowPropsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BaseURI {
            get {
                return this.baseURIField;
            }
            set {
                this.baseURIField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ProductDescriptionBaseURI {
            get {
                return this.productDescriptionBaseURIField;
            }
            set {
                this.productDescriptionBaseURIField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string ProductDescriptionId {
            get {
                return this.productDescriptionIdField;
            }
            set {
                this.productDescriptionIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public string CalendarType {
            get {
                return this.calendarTypeField;
            }
            set {
                this.calendarTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string ContentBaseURI {
            get {
                return this.contentBaseURIField;
            }
            set {
                this.contentBaseURIField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=6)]
        public string ContentId {
            get {
                return this.contentIdField;
            }
            set {
                this.contentIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=7)]
        public string Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public int StartingMonth {
            get {
                return this.startingMonthField;
            }
            set {
                this.startingMonthField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public int StartingYear {
            get {
                return this.startingYearField;
            }
            set {
                this.startingYearField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public StartingDayType StartingDayOfWeek {
            get {
                return this.startingDayOfWeekField;
            }
            set {
                this.startingDayOfWeekField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public Pages Pages {
            get {
                return this.pagesField;
            }
            set {
                this.pagesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public bool IsDuplex {
            get {
                return this.isDuplexField;
            }
            set {
                this.isDuplexField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public System.Nullable<int> MinNumberOfPages {
            get {
                return this.minNumberOfPagesField;
            }
            set {
                this.minNumberOfPagesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=14)]
        public System.Nullable<int> MaxNumberOfPages {
            get {
                return this.maxNumberOfPagesField;
            }
            set {
                this.maxNumberOfPagesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public System.Nullable<int> NumberOfPagesPerBaseProduct {
            get {
                return this.numberOfPagesPerBaseProductField;
            }
            set {
                this.numberOfPagesPerBaseProductField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=16)]
        public System.Nullable<int> MinNumberOfImages {
            get {
                return this.minNumberOfImagesField;
            }
            set {
                this.minNumberOfImagesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public System.Nullable<int> MaxNumberOfImages {
            get {
                return this.maxNumberOfImagesField;
            }
            set {
                this.maxNumberOfImagesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=18)]
        public System.Nullable<int> IdealNumberOfImages {
            get {
                return this.idealNumberOfImagesField;
            }
            set {
                this.idealNumberOfImagesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=19)]
        public System.Nullable<int> NumberOfImagesInProduct {
            get {
                return this.numberOfImagesInProductField;
            }
            set {
                this.numberOfImagesInProductField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=20)]
        public System.Nullable<bool> SuggestedCaptionVisibility {
            get {
                return this.suggestedCaptionVisibilityField;
            }
            set {
                this.suggestedCaptionVisibilityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=22)]
        public bool CanSetTitle {
            get {
                return this.canSetTitleField;
            }
            set {
                this.canSetTitleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public string Subtitle {
            get {
                return this.subtitleField;
            }
            set {
                this.subtitleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=24)]
        public bool CanSetSubtitle {
            get {
                return this.canSetSubtitleField;
            }
            set {
                this.canSetSubtitleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=25)]
        public string Author {
            get {
                return this.authorField;
            }
            set {
                this.authorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=26)]
        public bool CanSetAuthor {
            get {
                return this.canSetAuthorField;
            }
            set {
                this.canSetAuthorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=27)]
        public BorderProps DefaultBorderProps {
            get {
                return this.defaultBorderPropsField;
            }
            set {
                this.defaultBorderPropsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=28)]
        public ShadowProps DefaultShadowProps {
            get {
                return this.defaultShadowPropsField;
            }
            set {
                this.defaultShadowPropsField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ShadowProps", Namespace="BriveVia")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public class ShadowProps : System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool enabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> widthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string colorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> opacityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> directionField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<double> Opacity {
            get {
                return this.opacityField;
            }
            set {
                this.opacityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Nullable<int> Direction {
            get {
                return this.directionField;
            }
            set {
                this.directionField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="Pages", Namespace="BriveVia", ItemName="Page")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public class Pages : System.Collections.Generic.List<Page> {
    }
    
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Page", Namespace="BriveVia")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public class Page : System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string baseURIField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string idField;
        
        private int sequenceNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string pageTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string layoutTypeField;
        
        private double widthField;
        
        private double heightField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ROI safeROIField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ROI autoLayoutROIField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string backgroundImageBaseURIField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string backgroundImageIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string themeBackgroundField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> minNumberOfImagesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> maxNumberOfImagesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BorderProps borderPropsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ShadowProps shadowPropsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Layers layersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Margin marginField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Layouts alternateLayoutsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BaseURI {
            get {
                return this.baseURIField;
            }
            set {
                this.baseURIField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int SequenceNumber {
            get {
                return this.sequenceNumberField;
            }
            set {
                this.sequenceNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string PageType {
            get {
                return this.pageTypeField;
            }
            set {
                this.pageTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string LayoutType {
            get {
                return this.layoutTypeField;
            }
            set {
                this.layoutTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public double Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public double Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public ROI SafeROI {
            get {
                return this.safeROIField;
            }
            set {
                this.safeROIField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public ROI AutoLayoutROI {
            get {
                return this.autoLayoutROIField;
            }
            set {
                this.autoLayoutROIField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string BackgroundImageBaseURI {
            get {
                return this.backgroundImageBaseURIField;
            }
            set {
                this.backgroundImageBaseURIField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string BackgroundImageId {
            get {
                return this.backgroundImageIdField;
            }
            set {
                this.backgroundImageIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string ThemeBackground {
            get {
                return this.themeBackgroundField;
            }
            set {
                this.themeBackgroundField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public System.Nullable<int> MinNumberOfImages {
            get {
                return this.minNumberOfImagesField;
            }
            set {
                this.minNumberOfImagesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public System.Nullable<int> MaxNumberOfImages {
            get {
                return this.maxNumberOfImagesField;
            }
            set {
                this.maxNumberOfImagesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public BorderProps BorderProps {
            get {
                return this.borderPropsField;
            }
            set {
                this.borderPropsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public ShadowProps ShadowProps {
            get {
                return this.shadowPropsField;
            }
            set {
                this.shadowPropsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public Layers Layers {
            get {
                return this.layersField;
            }
            set {
                this.layersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public Margin Margin {
            get {
                return this.marginField;
            }
            set {
                this.marginField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public Layouts AlternateLayouts {
            get {
                return this.alternateLayoutsField;
            }
            set {
                this.alternateLayoutsField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Margin", Namespace="BriveVia")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Margin : System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> topField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> leftField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> bottomField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> rightField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> Top {
            get {
                return this.topField;
            }
            set {
                this.topField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Nullable<double> Left {
            get {
                return this.leftField;
            }
            set {
                this.leftField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.Nullable<double> Bottom {
            get {
                return this.bottomField;
            }
            set {
                this.bottomField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<double> Right {
            get {
                return this.rightField;
            }
            set {
                this.rightField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="Layers", Namespace="BriveVia", ItemName="Layer")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public class Layers : System.Collections.Generic.List<Layer> {
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="Layouts", Namespace="BriveVia", ItemName="Layout")]
    public class Layouts : System.Collections.Generic.List<Layout> {
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Layer", Namespace="BriveVia")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Layer : System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string typeField;
        
        private ROI locationField;
        
        private float angleField;
        
        private bool pinnedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string contentBaseURIField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string contentIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Layers layersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Data dataField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public ROI Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public float Angle {
            get {
                return this.angleField;
            }
            set {
                this.angleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool Pinned {
            get {
                return this.pinnedField;
            }
            set {
                this.pinnedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string ContentBaseURI {
            get {
                return this.contentBaseURIField;
            }
            set {
                this.contentBaseURIField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string ContentId {
            get {
                return this.contentIdField;
            }
            set {
                this.contentIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public Layers Layers {
            get {
                return this.layersField;
            }
            set {
                this.layersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public Data Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="Data", Namespace="BriveVia", ItemName="Datum")]
    public class Data : System.Collections.Generic.List<Datum> {
    }
    
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Datum", Namespace="BriveVia")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Datum : System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private DatumType typeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BoolVal boolValField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DateVal dateValField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DecimalVal decimalValField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DoubleVal doubleValField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Data dataValField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private IntVal intValField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ROI rOIValField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private StringVal stringValField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public DatumType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public BoolVal BoolVal {
            get {
                return this.boolValField;
            }
            set {
                this.boolValField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public DateVal DateVal {
            get {
                return this.dateValField;
            }
            set {
                this.dateValField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public DecimalVal DecimalVal {
            get {
                return this.decimalValField;
            }
            set {
                this.decimalValField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public DoubleVal DoubleVal {
            get {
                return this.doubleValField;
            }
            set {
                this.doubleValField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public Data DataVal {
            get {
                return this.dataValField;
            }
            set {
                this.dataValField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public IntVal IntVal {
            get {
                return this.intValField;
            }
            set {
                this.intValField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public ROI ROIVal {
            get {
                return this.rOIValField;
            }
            set {
                this.rOIValField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public StringVal StringVal {
            get {
                return this.stringValField;
            }
            set {
                this.stringValField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DecimalVal", Namespace="BriveVia")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public class DecimalVal : System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private decimal valueField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public decimal Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DoubleVal", Namespace="BriveVia")]
    public class DoubleVal : System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private double valueField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="IntVal", Namespace="BriveVia")]
    public class IntVal : System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int valueField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
