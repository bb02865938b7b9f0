namespace Velneto.RetailPlatform.LocalContentManager.SOAContentRef {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DatumType", Namespace="BriveVia")]
    public enum DatumType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bool = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Date = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Decimal = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Double = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Data = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Int = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ROI = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        String = 7,
    }
}
