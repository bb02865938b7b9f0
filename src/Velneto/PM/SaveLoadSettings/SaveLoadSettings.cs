#pragma warning disable 1591

namespace Velneto.PM.SaveLoadSettings {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute("SaveLoadSettings")]
    [System.Xml.Serialization.XmlRootAttribute("SaveLoadSettings", IsNullable=false)]
    public partial class SaveLoadSettingsConfig {
        /// <summary>
        /// Each listed element name maps to one class, and all children are read into this one
        /// array in document order, so callers tell the kinds apart by testing each item's runtime
        /// type; for &lt;SettingsGroup/&gt; followed by &lt;VerifyGroup/&gt;, Items[0] is a
        /// SettingsGroupType and Items[1] is a VerifyGroupType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("VerifiableSettingsGroup", typeof(VerifiableSettingsGroupType))]
        [System.Xml.Serialization.XmlElementAttribute("ImportExportSettingsTypeDef", typeof(ImporterExporterType))]
        [System.Xml.Serialization.XmlElementAttribute("SettingEditorTypeDef", typeof(EditorType))]
        [System.Xml.Serialization.XmlElementAttribute("HelperTypeDef", typeof(HelperType))]
        [System.Xml.Serialization.XmlElementAttribute("SettingsGroup", typeof(SettingsGroupType))]
        [System.Xml.Serialization.XmlElementAttribute("VerifyGroup", typeof(VerifyGroupType))]
        public object[] Items;
    }

    [System.Xml.Serialization.XmlTypeAttribute("ImportExportSettingsTypeDef")]
    public partial class ImporterExporterType {
        /// <summary>
        /// Name, Assembly and Class are read from XML attributes of the same names; EditorType and
        /// HelperType repeat this shape but stay separate classes, so the element name that was
        /// read decides which type an item gets.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name;

        [System.Xml.Serialization.XmlAttributeAttribute( )]
        public string Assembly;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Class;
    }

    [System.Xml.Serialization.XmlTypeAttribute("SettingEditorTypeDef")]
    public partial class EditorType {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name;

        [System.Xml.Serialization.XmlAttributeAttribute( )]
        public string Assembly;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Class;
    }

    [System.Xml.Serialization.XmlTypeAttribute("HelperTypeDef")]
    public partial class HelperType {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name;

        [System.Xml.Serialization.XmlAttributeAttribute( )]
        public string Assembly;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Class;
    }

    public partial class GroupType {
        /// <summary>
        /// GroupType has no XmlType name of its own; in the root Items list its fields are read
        /// only through SettingsGroupType and VerifiableSettingsGroupType, which inherit them.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(DataType = "string", AttributeName = "Name")]
        public string Name;

        [System.Xml.Serialization.XmlAttribute(DataType = "string" , AttributeName="SettingEditor")]
        public string SettingEditor;

        [System.Xml.Serialization.XmlAttribute(DataType = "string" , AttributeName="UIName")]
        public string UIName;

        [System.Xml.Serialization.XmlAttribute(DataType = "string" , AttributeName="RequiredEnabler")]
        public string RequiredEnabler;

        /// <summary>
        /// The field name is lower-case but the XML attribute is SettingHelper, because
        /// AttributeName, not the field name, sets the name that is matched.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(DataType = "string" , AttributeName="SettingHelper")]
        public string settingHelper;

        [System.Xml.Serialization.XmlAttribute(DataType = "string" , AttributeName="HelpBeforeAfter")]
        public string HelpBeforeAfter;

        /// <summary>
        /// Setting children become SettingType instances in this array in document order, while
        /// LoadCommand children go to LoadCommands, so the two kinds stay apart even when
        /// interleaved in the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Setting", typeof(SettingType))]
        public object[] Settings;

        [System.Xml.Serialization.XmlElementAttribute("LoadCommand", typeof(LoadCommandType))]
        public object[] LoadCommands;

        /// <summary>
        /// ImportOrder and LoadOrder are plain strings, so any numeric ordering needs parsing;
        /// compared as text, "10" sorts before "2".
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(DataType = "string", AttributeName = "ImportOrder")]
        public string importOrder;

        [System.Xml.Serialization.XmlAttribute(DataType = "string", AttributeName = "LoadOrder")]
        public string LoadOrder;
    }

    [System.Xml.Serialization.XmlTypeAttribute("SettingsGroup")]
    public partial class SettingsGroupType : GroupType {
        /// <summary>
        /// DisplayOrder, AvailableMode and Folder give no explicit names, so their XML attribute
        /// names equal the field names.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DisplayOrder;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AvailableMode;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Folder;
    }

    [System.Xml.Serialization.XmlTypeAttribute("Setting")]
    public partial class SettingType {
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string", AttributeName = "Name")]
        public string Name;

        /// <summary>
        /// The XML attribute is CollectionName while the field is Collection; in the same way, the
        /// Destination attribute maps to destFilename below.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string", AttributeName = "CollectionName")]
        public string Collection;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string", AttributeName = "Filter")]
        public string Filter;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string", AttributeName = "Key")]
        public string Key;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string", AttributeName = "Value")]
        public string Value;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string" , AttributeName="ImportExportObj")]
        public string ImportExportObj;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string", AttributeName = "Option")]
        public string Option;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string" , AttributeName="SettingsEditor")]
        public string SettingsEditor;

        /// <summary>
        /// Version is held as text, so comparing dotted values as strings puts "1.10" before "1.9".
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string" , AttributeName="Version")]
        public string Version;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string" , AttributeName="PersonalityType")]
        public string PersonalityType;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string" , AttributeName="KARSType")]
        public string KARSType;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string" , AttributeName="KARSValue")]
        public string KARSValue;

        /// <summary>
        /// RequiredEnabler is declared separately on GroupType, SettingType and LoadCommandType,
        /// and each is read only from its own element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string" , AttributeName="RequiredEnabler")]
        public string RequiredEnabler;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string", AttributeName = "Destination")]
        public string destFilename;

    }

    [System.Xml.Serialization.XmlTypeAttribute("VerifyGroup")]
    public partial class VerifyGroupType {
        /// <summary>
        /// Otherwise is an attribute on the VerifyGroup element itself, alongside the Name
        /// attribute declared last in this class.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(DataType = "string", AttributeName = "Otherwise")]
        public string Otherwise;

        /// <summary>
        /// PassIf, FailIf and AskIf are each declared as a single object field rather than an
        /// array, so each holds one VerifyType block whose ListOfChecks carries the VerifyEnabler
        /// entries.
        /// </summary>
        [System.Xml.Serialization.XmlElement("PassIf", typeof(VerifyType))]
        public object PassIfList;

        [System.Xml.Serialization.XmlElement("FailIf", typeof(VerifyType))]
        public object FailIfList;

        [System.Xml.Serialization.XmlElement("AskIf", typeof(VerifyType))]
        public object AskIfList;

        [System.Xml.Serialization.XmlAttribute(DataType = "string", AttributeName = "Name")]
        public string Name;
    }

        public partial class VerifyType {

        /// <summary>
        /// Each VerifyEnabler child becomes a VerifyEnablerType in document order; VerifyType has
        /// no XmlType attribute, and in this model it is reached only through the PassIf, FailIf
        /// and AskIf element names.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("VerifyEnabler", typeof(VerifyEnablerType))]
        public object[] ListOfChecks;

    }

    [System.Xml.Serialization.XmlTypeAttribute("VerifyEnabler")]
    public partial class VerifyEnablerType {

        /// <summary>
        /// CDContains and SystemContains are independent optional strings, and an element that
        /// omits one leaves that field null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string", AttributeName = "CDContains")]
        public string CDContains;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string", AttributeName = "SystemContains")]
        public string SystemContains;
    }

    [System.Xml.Serialization.XmlTypeAttribute("LoadCommand")]
    public partial class LoadCommandType {

        /// <summary>
        /// BeforeProgram/BeforeArgs and AfterProgram/AfterArgs form two separate pairs, and each
        /// argument list is held as a single unparsed string.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string" , AttributeName="BeforeProgram")]
        public string BeforeProgram;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string" , AttributeName="BeforeArgs")]
        public string BeforeArgs;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string" , AttributeName="AfterProgram")]
        public string AfterProgram;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string" , AttributeName="AfterArgs")]
        public string AfterArgs;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "string" , AttributeName="RequiredEnabler")]
        public string RequiredEnabler;
    }

    [System.Xml.Serialization.XmlTypeAttribute("VerifiableSettingsGroupType")]
    public partial class VerifiableSettingsGroupType : GroupType {}

    [System.Xml.Serialization.XmlTypeAttribute("KARSLoadSettings")]
    [System.Xml.Serialization.XmlRootAttribute("KARSLoadSettings", IsNullable = false)]
    public partial class KARSSettingsConfig {

        /// <summary>
        /// Only KARSOverride elements are mapped, so this root's Items array holds nothing but
        /// KARSOverrideType objects, and other child elements are not read into it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("KARSOverride", typeof(KARSOverrideType))]
        public object[] Items;
    }

    [System.Xml.Serialization.XmlTypeAttribute("KARSOverride")]
    public partial class KARSOverrideType {

        /// <summary>
        /// SettingsGroup and SettingName are plain strings; nothing in these classes links them to
        /// a GroupType or SettingType, so any such link is made outside this model.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SettingsGroup;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SettingName;

        /// <summary>
        /// Load is kept as text, so a value such as "true" is not converted to a bool here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Load;

        /// <summary>
        /// Value is named explicitly, but the name matches the field, so the XML attribute is still
        /// Value.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(DataType = "string", AttributeName = "Value")]
        public string Value;
    }
}
#pragma warning restore 1591
