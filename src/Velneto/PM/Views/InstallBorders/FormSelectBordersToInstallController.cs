/*
 * Controller for the screen where borders are chosen for installation, built on
 * SelectBordersFormBaseController. CheckBorderInstance loads the border collection from
 * BorderInstanceObject and shows an alert if there is none. The two disk-space checks store
 * canInstall and diskSpacePercentage for the form to read. DoBeforeAction writes the collection
 * back to BorderInstanceObject so the next screen receives it.
 */
using System.Drawing;
using System.Windows.Forms;

using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using lh = Velneto.RetailPlatform.Logging.LoggingHelper;

namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// Summary description for FormSelectBordersToInstallController.
	/// </summary>
	public class FormSelectBordersToInstallController : SelectBordersFormBaseController
	{
		public FormSelectBordersToInstallController(Navigator navigator): base(navigator)
		{
		}

		/// <summary>
		/// Check if user has changed anything.
		/// </summary>
		/// <returns></returns>
		public override bool hasDataChanged()
		{
			// With no collection loaded, nothing counts as changed; otherwise any border whose
			// Quantity is not zero counts as a change.
			if (null == mBorderInstances)
				return (false);

			foreach (BorderBase borderI in mBorderInstances)
				if (borderI.Quantity != 0)
					return (true);
			return (false);
		}

		/// <summary>
		/// Save border id array for next screen.
		/// </summary>
		/// <returns></returns>
		public override bool DoBeforeAction()
		{
			// pass BorderInstance object to page of CDIn.
			BorderInstanceObject.SetBorderCollections(mBorderInstances);
			return (true);
		}

		public override bool CheckBordersSelected()
		{
			DiskSpaceUsageCheck diskSpace = new DiskSpaceUsageCheck ();
			int orderQuantity = 0;
			// Only the first clicked border's Quantity is used as the order quantity; with no
			// clicked array it stays 0.
			if (null != mClickedBorderInstances)
				orderQuantity = mClickedBorderInstances[0].Quantity;
			// The disk-check result is kept in canInstall rather than returned, so this method
			// returns true whatever the check decides.
			canInstall = diskSpace.CheckCanInstall(0,orderQuantity,mClickedBorderInstances);
			diskSpacePercentage = diskSpace.DiskSpacePercentage; 
			return (true);
		}

		public override bool CheckBordersAll()
		{
			DiskSpaceUsageCheck diskSpace = new DiskSpaceUsageCheck ();
			// Unlike CheckBordersSelected, this check is first set up with the whole loaded
			// collection and then asked whether everything fits.
			diskSpace.InitDiskSpaceUsageCheck(mBorderInstances);
			canInstall = diskSpace.CheckCanInstall(0);
			diskSpacePercentage = diskSpace.DiskSpacePercentage; 
			return canInstall;
		}

		/*
		 * CheckBorderInstance()
		 * 1) retrieve the BorderInstance objects
		 * 2) if no BorderInstance is found, show a Dialog and return
		 * 
		 */
		public override void CheckBorderInstance()
		{
			this.mBorderInstances = BorderInstanceObject.GetBorderCollections();
			// A missing or an empty collection leads to an alert dialog whose texts are looked up
			// by the database keys set below.
			if (null == mBorderInstances || mBorderInstances.Count == 0)
			{
				KioskMessageBox msgBox = new KioskMessageBox();
				msgBox.TextColor = Color.White;
				msgBox.LabelDatabaseKeys = "Common.OK";
				msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
				msgBox.MessageDatabaseKey = "FormSelectBordersToInstall.NoCurrentLangBordersOnCDDialog";
				msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				msgBox.ShowDialog();
				return;
			}
		}
	}
}
