/*
 * Controls a form that shows or hides installed borders. InitBorderBusinessObject loads the
 * installed borders, prepares them for show/hide and keeps the border instance list.
 * hasDataChanged compares each border's quantity with its original. DoBeforeAction saves the
 * show/hide status. CheckBordersAll runs a disk check and stores its verdict in canInstall, which
 * CheckBordersSelected then returns.
 */
using Velneto.PM.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.InstallBorders
{
	public class FormShowHideBordersController : SelectBordersFormBaseController
	{
	  	
		public FormShowHideBordersController(Navigator navigator) : base(navigator)
		{
		}

         	protected override void InitBorderBusinessObject()
		{
			// The steps run in order: load the installed borders, set up the show/hide collection,
			// then fetch the instance collections that hasDataChanged scans.
			_BorderObject = new InstallBorderObject();
			_BorderObject.GetInstalledBorders(true, null, null, null);
			_BorderObject.SetBorderCollectionForShowHide();
			mBorderInstances = BorderInstanceObject.GetBorderCollections(); 
		}

		public override bool DoBeforeAction()
		{
			bool success = _BorderObject.BorderUpdateShowHideStatus();
				
			return success;
		}

		public override bool hasDataChanged()
		{
			// Stops at the first border whose quantity differs from its original; an empty list
			// returns false.
			foreach (BorderBase myBorder in mBorderInstances)
			{
				if (myBorder.Quantity != myBorder.OriginalQuantity) 
					return true;
			}
			return false;
		}


		public override bool CheckBordersSelected()
		{
			// Returns the verdict last stored by CheckBordersAll without re-checking disk space.
			return canInstall;
		}

		public override bool CheckBordersAll()
		{
			DiskSpaceUsageCheck diskCheck = new DiskSpaceUsageCheck();
			diskCheck.InitDiskSpaceUsageCheck(null);
			
			// Checks with zero as the argument and keeps both the verdict and the usage percentage
			// in inherited fields.
			canInstall = diskCheck.CheckCanInstall(0);
			diskSpacePercentage = diskCheck.DiskSpacePercentage;

			return canInstall;
		}

	}

}
