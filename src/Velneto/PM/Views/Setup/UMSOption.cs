/*
 * Option carrying a Name. Clone makes a shallow copy that shares any referenced members.
 */
using System;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Setup
{
    public class UMSOption : Option, ICloneable
    {
        public string Name;


        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
