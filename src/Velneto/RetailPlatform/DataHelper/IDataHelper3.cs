using System;
using Velneto.PM.AppObjects;

namespace Velneto.RetailPlatform.DataHelper
{
    /// <summary>
    /// A data helper (CD/DVD writer) that is released when its screen is done with it: Dispose lets go of the writer device.
    /// </summary>
    public interface IDataHelper3 : IDataHelper, IDisposable
    {
    }
}
