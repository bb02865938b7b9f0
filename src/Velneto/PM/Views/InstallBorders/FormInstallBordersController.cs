/*
 * Controls a border-installation form. Its three navigation methods each pass a fixed key to the
 * inherited Navigate call to choose the next view. The SlotNumber property reads and writes a slot
 * value through the shared MultiHeadSettingHelper. EnteringForm must run before SlotNumber is
 * used, because the helper field is assigned only there and stays null until then.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;


namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// Summary description for FormInstallBordersController.
	/// </summary>
	public class FormInstallBordersController : Velneto.PM.GUIComponents.SetupKioskFormController, FormInstallBorders.IController
	{
		private LoggingHelper _logger;
        	private MultiHeadSettingHelper _mhsh;
		public FormInstallBordersController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : 
			base(navigator)
		{
			_logger = new LoggingHelper("FormInstallBordersController");
		}

		/// <summary>
		/// Caches the helper's shared Instance, which the SlotNumber getter and setter both depend
		/// on.
		/// </summary>
		public virtual void EnteringForm()
		{
		    	_mhsh = MultiHeadSettingHelper.Instance;
		}

		public void NavigateToSelectInstall()
		{
			this.Navigate("selectborderstoinstall");
		}
		public void NavigateToAllInstall()
		{
			this.Navigate("continue");
		}

		public void NavigateToMultiHeadInstall()
		{
			this.Navigate("MultiHeadInstall");
		}

		/// <summary>
		/// The helper stores the slot as a uint, so each get or set converts by cast.
		/// </summary>
		public int SlotNumber{ 
		    get{ return (int)_mhsh.getSlotNumberValue(); } 
		    set{ _mhsh.setSlotNumberValue((uint)value); }
		}
        	    
		public override void HandleAction()
		{
            		base.HandleAction();
		}

  		
	}
}
