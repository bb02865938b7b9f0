using System;
using System.ComponentModel;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Device;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Products
{
	/// <summary>
	/// Photo Book Form in which the user is prompted to select specific categories for their PhotoBook cover design. 
	/// </summary>
	public class FormPBCover : Form12Buttons, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition
	{
		private string[] _categories;
		private string catString;
		private string _MediaState;
		private string _Instructions;
		#region Controller Code

		#region Controller Interface

		public interface IPBCoverController
		{
			ViewChange ShouldShowForm();
			void ButtonSelected(int coverIndex, bool nav);
		} // interface IPBCoverController

		#endregion Controller Interface
      
		private IPBCoverController MyController
		{
			get
			{
				return this.Controller as IPBCoverController;
			}
		} // property MyController

		#endregion Controller Code

		#region Construction and Destruction

		public FormPBCover( ViewSettings viewSettings ) : base( viewSettings )
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			_logger = new LoggingHelper("FormPBCover");
            //Pull the category from the state engine categories paramter, or set to null if it doesn't exist
			try
			{
				catString = viewSettings.Navigator.GetAttribute("Categories","");
				if(catString.Equals(""))
				{
					_categories = null;
				}
				else
				{
					_categories = catString.Split(',');
				}
			}
			catch(Exception xe) // If the attribute doesn't exist then set to null.
			{
				_logger.LogInfo( "getting categories from State "+xe.ToString() );
				if(catString == null)
				{
					_categories = null;
				}
			}
            
			_MediaState = viewSettings.Navigator.GetAttribute("MediaState","");
			try
			{
				_Instructions = "FormPBCover.Instructions";
				string key = viewSettings.Navigator.GetAttribute("MessageTextKey","");
				if(key!=null && key.Length > 0) 
				{
					_Instructions = key;
				}
			}
			catch
			{
				_Instructions = "FormPBCover.Instructions";
			}
             
		} // method FormPBCover

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		} // method Dispose


		#endregion Construction and Destruction


		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FormPBCover
			// 
			this.ButtonPlatformVisible = false;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = new System.Drawing.Size( 1024, 768 );
			this.Name = "FormPBCover";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FormPBCover";
			this.ResumeLayout( false );
		} // method InitializeComponent

		public override void KioskViewActivated()
		{
			ViewBusy = true;
			base.KioskViewActivated();

			MessageTextKey = _Instructions;

			ViewBusy = false;
		} // method KioskViewActivated


		#region KioskForm implementation

		public override ViewChange InitializeKioskFormView()
		{
			return MyController.ShouldShowForm();
		} // method InitializeKioskFormView

		#endregion KioskForm implementation

	} // class FormPBCover
} // namespace Velneto.PM.Views.Products
