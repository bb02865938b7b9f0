namespace RESTBiometricIDService {
  using System;
  using System.Runtime.Serialization;
  
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [DataContractAttribute(Name="BiometricIDServiceError", Namespace="RESTBiometricIDService")]
  public partial class BiometricIDServiceError : object, IExtensibleDataObject {
    
    private ExtensionDataObject extensionDataField;
    
    private string ErrorCodeField;
    
    private string MessageField;
    
    private string ResourceIdField;
    
    private System.Uri RequestURIField;
    
    public ExtensionDataObject ExtensionData {
      get {
        return this.extensionDataField;
      }
      set {
        this.extensionDataField = value;
      }
    }

    [DataMemberAttribute(EmitDefaultValue=false)]
    public string ErrorCode {
      get {
        return this.ErrorCodeField;
      }
      set {
        this.ErrorCodeField = value;
      }
    }

    [DataMemberAttribute(EmitDefaultValue=false)]
    public string Message {
      get {
        return this.MessageField;
      }
      set {
        this.MessageField = value;
      }
    }

    [DataMemberAttribute(EmitDefaultValue=false)]
    public string ResourceId {
      get {
        return this.ResourceIdField;
      }
      set {
        this.ResourceIdField = value;
      }
    }

    [DataMemberAttribute(EmitDefaultValue=false, Order=3)]
    public System.Uri RequestURI {
      get {
        return this.RequestURIField;
      }
      set {
        this.RequestURIField = value;
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [DataContractAttribute(Name="BiometricIDServiceResponse", Namespace="RESTBiometricIDService")]
  public partial class BiometricIDServiceResponse : object, IExtensibleDataObject {
    
    private ExtensionDataObject extensionDataField;
    
    private BiometricIDServiceError ErrorField;

    private BiometricIDServiceSchema.AvailableDocumentTypes AvailableDocumentTypesField;
    
    private BiometricIDServiceSchema.BiometricIDImage BiometricIDImageField;
    
    private string IdField;
    
    private string OrderIdField;

    public ExtensionDataObject ExtensionData {
      get {
        return this.extensionDataField;
      }
      set {
        this.extensionDataField = value;
      }
    }
    
    [DataMemberAttribute()]
    public BiometricIDServiceError Error {
      get {
        return this.ErrorField;
      }
      set {
        this.ErrorField = value;
      }
    }

    [DataMemberAttribute(EmitDefaultValue=false, Order=1)]
    public BiometricIDServiceSchema.AvailableDocumentTypes AvailableDocumentTypes {
      get {
        return this.AvailableDocumentTypesField;
      }
      set {
        this.AvailableDocumentTypesField = value;
      }
    }
    
    [DataMemberAttribute(EmitDefaultValue=false, Order=2)]
    public BiometricIDServiceSchema.BiometricIDImage BiometricIDImage {
      get {
        return this.BiometricIDImageField;
      }
      set {
        this.BiometricIDImageField = value;
      }
    }
    
    [DataMemberAttribute(EmitDefaultValue=false, Order=3)]
    public string Id {
      get {
        return this.IdField;
      }
      set {
        this.IdField = value;
      }
    }
    
    [DataMemberAttribute(EmitDefaultValue=false, Order=4)]
    public string OrderId {
      get {
        return this.OrderIdField;
      }
      set {
        this.OrderIdField = value;
      }
    }
  }
}
