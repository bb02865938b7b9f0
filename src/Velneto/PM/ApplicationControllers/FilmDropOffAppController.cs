/*
 * Controls the film drop-off app. CheckOther blocks the app once any product is selected in the
 * MIKE object of the task session fetched with Guid.Empty. It allows the app when that session,
 * that object or any selection is missing, and SetStateValues adds nothing to the base behaviour.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;

namespace Velneto.PM.ApplicationControllers
{
    /// <summary>
    /// Summary description for FilmDropOffAppController.
    /// </summary>
    [System.CLSCompliant(false)]
    public class FilmDropOffAppController : ApplicationControllerBase
    {
        
        public FilmDropOffAppController()
        {
		}
            
        #region "public methods"
        #endregion

        #region "protected overloads"
        /// <summary>
        /// This function is called when the application is started.
        /// </summary>
        /// <param name="state">The state reference that is to be modified.</param>
        protected override void SetStateValues(State state)
        {
		    base.SetStateValues(state);
		}

        protected override bool CheckOther()
        {
            // Guid.Empty is passed as the task id, the same lookup the other controllers here use
            // in CheckOther.
            ISession originalSession = SessionManager.Instance.GetTaskSession(Guid.Empty);
	        if (originalSession == null)
            {
                return true;
            }

            MIKE mike = originalSession.GetBusinessObject("mike") as MIKE;
            if (mike == null)
            {
                return true;
            }

            // Any product type counts: a null or zero-length array allows the app, while one or
            // more selected products of any kind returns false.
            IProductInstance[] products = mike.GetSelectedProducts();
            if (products != null
                && products.Length > 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region "public properties"
        #endregion

        #region "private|internal methods"
        #endregion
    }
}
