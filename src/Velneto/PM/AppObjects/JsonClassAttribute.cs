namespace Velneto.PM.AppObjects
{
    using System;

    /// <summary>
    /// This attribute is applied to and used by the JSON helper routines to determine what class members 
    /// or properties will be serialized into a JSON string. 
    /// 
    /// If this attribute is applied then this class will also inherit any INCLUDED members or properties from 
    /// its base classes. INCLUDED members or properties can be overridden with the IGNORE attribute. Normally 
    /// with no attribute applied every public member or property will be serialized INCLUDED.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class JsonClassAttribute : System.Attribute
    {
        public bool DoNotLowerCaseFirstLetter { get; set; }

        public bool SerializeNullValues { get; set; }
    }
}
