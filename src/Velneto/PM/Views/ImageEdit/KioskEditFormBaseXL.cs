/*
 * Provides the base for edit steps: a _changesMade flag that derived forms set when they alter the
 * image, and a VerifyPrevious override that asks for confirmation before going back only while
 * that flag is set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.ImageEdit
{
	public class KioskEditFormBaseXL : Velneto.PM.GUIComponents.KpkFormBaseXL
	{
		private System.ComponentModel.IContainer components;
		protected bool _changesMade = false;

		public KioskEditFormBaseXL() : base() 
		{
			InitializeComponent();
		}
		public KioskEditFormBaseXL(ViewSettings viewSettings) : base(viewSettings) 
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// With changes pending, a confirmation dialog is shown, and going back is allowed only if
		/// the first button (index 0) was pressed. With no changes, it returns true without showing
		/// a dialog.
		/// </summary>
		protected override bool VerifyPrevious()
		{
			if (_changesMade)
			{
				Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL dlg = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();

				dlg.TextColor = Color.White;
				dlg.LabelDatabaseKeys = "Common.Previous,FormBatchSelectTN.BackupNo";
				dlg.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
				dlg.MessageDatabaseKey = "Dialog.Edit.BackupMessage";
				dlg.BackgroundDatabaseKey = "Dialog.Background.Question";
				
				dlg.ShowDialog();
								
				return (dlg.ButtonPressed == 0);

			}
			else
				return true;
		}

	}
}
