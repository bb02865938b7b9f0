namespace Velneto.PM.Views.MainScreen
{
    using System;
	using Velneto.RetailPlatform.Logging;
    using Microsoft.ApplicationBlocks.UIProcess;
	using Velneto.PM.CommonForms;
    using Velneto.PM.KioskMenuManagement;
	using Velneto.RetailPlatform.DestinationSupport;

	/// <summary>
	/// Builds the root kiosk menu while the please-wait form is shown.
	/// </summary>
	public class FormPleaseWaitGetRootMenuController : FormPleaseWaitControllerBase
    {
        #region Constructors

		public FormPleaseWaitGetRootMenuController(
                Navigator navigator
            ) : base(navigator)
		{
		}

        #endregion // Constructors

        #region Methodes

		protected override void DoTask(object sender, EventArgs args)
		{
            try
            {
                //don't update destinations database during the menu build
                DestinationMgr.Mgr.KeepCache = true;

                KioskMenuManager.Mgr.MakeMenu(KioskMenuManager.Mgr.RootMenu);
            }
            catch (Exception ex)
            {
				LoggingHelper logger = new LoggingHelper("GetRootMenu");
                logger.LogErr("Exception thrown calling KioskMenuManager.Mgr.MakeMenu(root): " + ex.ToString());
            }
            finally
            {
                //allow updates again and update the database now
                DestinationMgr.Mgr.KeepCache = false;
            }
		}
  
        #endregion // Methodes
	}
}
