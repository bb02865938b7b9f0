using System;
using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.PM.KioskMenuManagement;
using Microsoft.ApplicationBlocks.UIProcess;
 
namespace Velneto.PM.ApplicationControllers
{
    [System.CLSCompliant(false)]
    public class PhotoGiftingAppController : ApplicationControllerBase
    {

        #region methods 
        /// <summary>
        /// determines whether a content is available on the kiosk's content disk
        /// </summary>
        /// <returns> if Photo Gifting Catalog is installed</returns>
        protected override bool CheckContent()
        {

            if (File.Exists(PathAccessor.Qualify("{PhotoGiftingCatalog}")))
                return base.CheckContent();
            else
            {
                _log.LogInfo("Photo Gifting Catalog is not installed");
                return false;
            }
            //else block
        }   //protected override bool CheckContent

        /// <summary>
        /// It always allows Photo Gifting App run kiosk.
        /// </summary>
        /// <returns>true if the requisite internal conditions are met, otherwise false</returns>
        protected override bool CheckOther()
        {
            return true;
        }
        #endregion methods

        #region protected base class property overrides
        protected override void SetStateValues(State state)
        {
            base.SetStateValues(state);

            // Set the destination and task variable.
            state["Destination"] = "EIA";
        }   // SetStateValues(State state)
        #endregion protected base class property overrides
    }//class PhotoGiftingAppController
}
