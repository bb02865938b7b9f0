using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.Common.Session;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This interface defines "OrderAccessor", which bridges the boundaries
    /// between order business objects and the User Interface Process (Navigator).
    /// </summary>
	public interface IOrderAccessor
    {
        /// <summary>
        /// returns the associated IBusinessObj (order) object.
        /// </summary>
        IBusinessObj Order { get;}
        /// <summary>
        /// object to store the session information.
        /// </summary>
        ISession Session { get; set; }
        /// <summary>
        /// returns the full path to where the order assets folder exists.  Creates it if it does not already exist.
        /// </summary>
        string OrderAssetsFolderPath { get;}
        /// <summary>
        /// defines if new new UIP to process the order, or if nothing to do (ex: loaded back for modify existing order).
        /// </summary>
        bool ShouldStartOrder { get; }
        /// <summary>
        /// refresh the order object.
        /// </summary>
        bool RefreshOrder();
    }
}
