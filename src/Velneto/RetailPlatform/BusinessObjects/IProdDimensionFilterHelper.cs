using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
    [Guid("7751D010-18EF-44c1-90DE-69610818DF7A"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
    public interface IProdDimensionFilterHelper
    {
        string GetFilter();
    }
}
