using System;

namespace Velneto.RetailPlatform.ContentService
{
    // ContentPropertyValue: A class (providing a data structure) used internally for holding
    // ContentPropertyValues so as to allow a ContentInfo to have two or more ContentProperty values
    // for a single property. (This can occur if there is a roll-offs active for the property.)
    internal class ContentPropertyValue
    {
        public Int32 ContentInfoId;
        public String PropertyValue;
        public Nullable<Int32> RollOffDayOfYear;
    }
}
