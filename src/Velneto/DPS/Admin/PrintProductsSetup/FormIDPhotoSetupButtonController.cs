/*
 * Backs the menu button that opens the ID photo setup screen. The menu asks CanLaunchUIP whether
 * the button may start, and LaunchUIP then navigates to the name given through LaunchName, so that
 * name must be assigned before launching.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.PrintProductsSetup
{
   /// <summary>
   /// This controller determines if the ID photo setup menu button
   /// can be launched
   /// </summary>
   public class FormIDPhotoSetupButtonController : ControllerBase, ILaunchUIP, ILaunchNameAssignable
   {
      private LoggingHelper m_log;  
      
      //---------------------------------------------------------------
      
      public FormIDPhotoSetupButtonController(Navigator navigator)
         : base(navigator)
      {
         m_log = new LoggingHelper("FormIDPhotoSetupButtonController");
      }

      //---------------------------------------------------------------

      public virtual bool CanLaunchUIP()
      {
         bool bRet = false;// launch is disabled by default
         try
         {
            // Nothing is checked here, so the method returns true whenever it is called; the false
            // default and the logged catch only take effect if this body can throw.
            bRet = true;
         }
         catch (Exception ex)
         {
            m_log.LogErr("CanLaunchUIP: " + ex.ToString());
         }
         return bRet;
      }

      //---------------------------------------------------------------

      public virtual void LaunchUIP()
      {
         Navigate(_launchName);
      }

      //---------------------------------------------------------------

      string _launchName;
      public string LaunchName
      {
         set { _launchName = value; }
      }
   }
}
