namespace Velneto.PM.AppObjects
{
    using System;

    /// <summary>
    /// This attribute is applied to and used by the JSON helper routines to determine how to name or 
    /// format the output JSON string as well as what to do with null valued variables.
    /// 
    /// For Naming: If the PropertyName feilds is not set then the variable name will play the same role
    /// as the name to use for the pair. If the PropertyName feilds IS set then it will be the name
    /// used everywhere public (in the JSON string) but the actual variable/member name will be used to 
    /// match that name at deserialization time. ie: Indistinguishable enclosed class instances may 
    /// well work.
    /// 
    /// For formatting: If the UseToString attribute is set the serializer will use ToString to format 
    /// the data. Also the serializers will use ToString to format the data in any unknown class instance
    /// or primitive type (ie: enums) so this case is not usually needed.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class JsonPropertyAttribute : System.Attribute
    {
        public JsonPropertyAttribute()
        {
        }

        public JsonPropertyAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public bool Ignored { get; set; }

        public string PropertyName { get; set; }

        public bool UseToString { get; set; }
    }
}
