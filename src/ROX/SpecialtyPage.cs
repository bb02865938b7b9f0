/*
 * Describes one specialty page of a product for XmlSerializer: its backgrounds, layout and page
 * numbers, locks, and the inputs and texts placed on it. Each value setting pairs with an
 * XmlIgnore'd ...Specified flag. The serializer writes the value only when that flag is true and
 * sets the flag when it reads the element. So PageIsLocked false with its flag false is left out,
 * rather than written as false.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) SpecialtyPage.
    /// </summary>
    [Serializable]
    public class SpecialtyPage : LabeledObject<SpecialtyPage>
    {
        public ContentBackground Background { get; set; }
        public double BackgroundOpacity { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool BackgroundOpacitySpecified { get; set; }
        public ContentBackground BackgroundOverride { get; set; }
        /// <summary>
        /// A ProductInputImage holds its own Artifact and ProductEdits, so SessionData.AddLoaded
        /// reaches those labeled objects through this property too.
        /// </summary>
        public ProductInputImage BackgroundUserImage { get; set; }
        public int BackgroundUserImageSelector { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool BackgroundUserImageSelectorSpecified { get; set; }
        public string CTSFileName { get; set; }
        public bool EnableBorders { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool EnableBordersSpecified { get; set; }
        public bool EnableDropShadows { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool EnableDropShadowsSpecified { get; set; }
        public HoleDescriptor[] HoleDescriptors { get; set; }
        public bool ImageCollectionIsLocked { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool ImageCollectionIsLockedSpecified { get; set; }
        public string LayoutIdentifier { get; set; }
        public bool PageIsLocked { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool PageIsLockedSpecified { get; set; }
        public int PageLayoutType { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool PageLayoutTypeSpecified { get; set; }
        public string PageProductIdentifier { get; set; }
        public int PageType { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool PageTypeSpecified { get; set; }
        public EditSet PostProductEdits { get; set; }
        /// <summary>
        /// AddLoaded walks each element of these arrays and the ROX properties of each element; a
        /// null array or null element is skipped.
        /// </summary>
        public ProductCompoundInput[] ProductCompoundInput { get; set; }
        public ProductInputImage[] ProductInputImage { get; set; }
        public UserSuppliedText[] UserSuppliedTextEntries { get; set; }
        public bool Yellable { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool YellableSpecified { get; set; }
        public bool ZOrderWasDone { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool ZOrderWasDoneSpecified { get; set; }
    }
}
