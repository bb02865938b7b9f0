using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.PrintProductsSetup
{
   /// <summary>
   /// This controller determines if the poster products setup menu button
   /// can be launched
   /// </summary>
   public class FormPosterProductsSetupButtonController : ControllerBase, ILaunchUIP, ILaunchNameAssignable
   {
      private LoggingHelper m_log;  public FormPosterProductsSetupButtonController(Navigator navigator)
         : base(navigator)
      {
         m_log = new LoggingHelper("FormPosterProductsSetupButtonController");
      }

      public virtual bool CanLaunchUIP()
      {
         bool bRet = false;// launch is disabled by default
         try
         {
            //We need at least one category to enable the setup screen
            if (ProductSetupHelper.Instance.GetCategories(true).Count > 0)
            {
               bRet = true;
            }
         }
         catch (Exception ex)
         {
            m_log.LogErr("CanLaunchUIP: " + ex.ToString());
         }
         return bRet;
      }

      public virtual void LaunchUIP()
      {
         Navigate(_launchName);
      }

      string _launchName;
      public string LaunchName
      {
         set { _launchName = value; }
      }
   }
}
