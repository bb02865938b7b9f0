using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics;
namespace BiometricIDServiceSchema
{
  [DataContract(Name="DocumentTypeItem", Namespace="BiometricIDServiceSchema")]
  [DebuggerStepThrough]
  [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
  public partial class DocumentTypeItem : System.Runtime.Serialization.IExtensibleDataObject
  {
    private ExtensionDataObject extensionDataField;
    
    private string DocumentTypeField;
    
    private string LocalizedDocumentNameField;
    
    private AgeBrackets AgeBracketsField;
    
    public ExtensionDataObject ExtensionData
    {
      get
      {
        return this.extensionDataField;
      }
      set
      {
        this.extensionDataField = value;
      }
    }
    
    [DataMember(IsRequired=true, EmitDefaultValue=false)]
    public string DocumentType
    {
      get
      {
        return this.DocumentTypeField;
      }
      set
      {
        this.DocumentTypeField = value;
      }
    }
    
    [DataMember(IsRequired=true, EmitDefaultValue=false)]
    public string LocalizedDocumentName
    {
      get
      {
        return this.LocalizedDocumentNameField;
      }
      set
      {
        this.LocalizedDocumentNameField = value;
      }
    }
    
    [DataMember(IsRequired=true, EmitDefaultValue=false, Order=2)]
    public AgeBrackets AgeBrackets
    {
      get
      {
        return this.AgeBracketsField;
      }
      set
      {
        this.AgeBracketsField = value;
      }
    }
  }
  
  [CollectionDataContract(Name="AgeBrackets", ItemName="AgeBracket", Namespace="BiometricIDServiceSchema")]
  [DebuggerStepThrough]
  [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
  public partial class AgeBrackets : List<string>
  {
  }
  
  [DataContract(Name="BiometricIDImage", Namespace="BiometricIDServiceSchema")]
  [DebuggerStepThrough]
  [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
  public partial class BiometricIDImage : System.Runtime.Serialization.IExtensibleDataObject
  {
    private ExtensionDataObject extensionDataField;
    
    private string BaseURIField;
    
    private string IdField;
    
    private bool AcceptableField;
    
    private FailedAcceptanceCriteria FailedAcceptanceCriteriaField;
    
    private string SourceImageResourceIdField;
    
    public ExtensionDataObject ExtensionData
    {
      get
      {
        return this.extensionDataField;
      }
      set
      {
        this.extensionDataField = value;
      }
    }
    
    [DataMember(EmitDefaultValue=false)]
    public string BaseURI
    {
      get
      {
        return this.BaseURIField;
      }
      set
      {
        this.BaseURIField = value;
      }
    }
    
    [DataMember(IsRequired=true, EmitDefaultValue=false)]
    public string Id
    {
      get
      {
        return this.IdField;
      }
      set
      {
        this.IdField = value;
      }
    }
    
    [DataMember(IsRequired=true, Order=2)]
    public bool Acceptable
    {
      get
      {
        return this.AcceptableField;
      }
      set
      {
        this.AcceptableField = value;
      }
    }
    
    [DataMember(EmitDefaultValue=false, Order=3)]
    public FailedAcceptanceCriteria FailedAcceptanceCriteria
    {
      get
      {
        return this.FailedAcceptanceCriteriaField;
      }
      set
      {
        this.FailedAcceptanceCriteriaField = value;
      }
    }
    
    [DataMember(IsRequired=true, EmitDefaultValue=false, Order=4)]
    public string SourceImageResourceId
    {
      get
      {
        return this.SourceImageResourceIdField;
      }
      set
      {
        this.SourceImageResourceIdField = value;
      }
    }
    
    [DataMember(EmitDefaultValue=false, Order=5)]
    public CropROI CropROI { get; set; }
    
    [DataMember(EmitDefaultValue=false, Order=6)]
    public CropROI CropOverrideROI { get; set; }
    
    [DataMember(EmitDefaultValue=false, Order=7)]
    public double TiltCorrectionAngle { get; set; }
  }
  
  [DataContract(Name="DocumentTypesItems", Namespace="BiometricIDServiceSchema")]
  [DebuggerStepThrough]
  [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
  public partial class DocumentTypesItems : System.Runtime.Serialization.IExtensibleDataObject
  {
    private ExtensionDataObject extensionDataField;
    
    private string CountryCodeField;
    
    private string LocalizedCountryNameField;
    
    private DocumentTypes DocumentTypesField;
    
    public ExtensionDataObject ExtensionData
    {
      get
      {
        return this.extensionDataField;
      }
      set
      {
        this.extensionDataField = value;
      }
    }
    
    [DataMember(IsRequired=true, EmitDefaultValue=false)]
    public string CountryCode
    {
      get
      {
        return this.CountryCodeField;
      }
      set
      {
        this.CountryCodeField = value;
      }
    }
    
    [DataMember(IsRequired=true, EmitDefaultValue=false)]
    public string LocalizedCountryName
    {
      get
      {
        return this.LocalizedCountryNameField;
      }
      set
      {
        this.LocalizedCountryNameField = value;
      }
    }
    
    [DataMember(IsRequired=true, EmitDefaultValue=false, Order=2)]
    public DocumentTypes DocumentTypes
    {
      get
      {
        return this.DocumentTypesField;
      }
      set
      {
        this.DocumentTypesField = value;
      }
    }
  }
  
  [CollectionDataContract(Name="AvailableDocumentTypes", ItemName="DocumentTypesItems", Namespace="BiometricIDServiceSchema")]
  [DebuggerStepThrough]
  [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
  public partial class AvailableDocumentTypes : List<DocumentTypesItems>
  {
  }

  [CollectionDataContract(Name="FailedAcceptanceCriteria", ItemName="FailedAcceptanceCriterion", Namespace="BiometricIDServiceSchema")]
  [DebuggerStepThrough]
  [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
  public partial class FailedAcceptanceCriteria : List<string>
  {
  }

  [CollectionDataContract(Name="DocumentTypes", ItemName="DocumentTypeItem", Namespace="BiometricIDServiceSchema")]
  [DebuggerStepThrough]
  [GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
  public partial class DocumentTypes : List<DocumentTypeItem>
  {
  }
}
