namespace Velneto.PM.Views.ImageEdit
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Velneto.PM.GUIComponents;

	using Microsoft.ApplicationBlocks.UIProcess;
	
	/*
	 * This is sort of a hack.  The class contains properties that are needed across all forms
	 * that are used to edit an image.
	*/
	public class KioskEditFormBase : Velneto.PM.GUIComponents.KpkFormBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		protected bool _changesMade = false;

		public KioskEditFormBase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		public KioskEditFormBase(ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion  

		protected override bool VerifyPrevious()
		{
			if( _changesMade )
			{
				KioskMessageBox MB = new KioskMessageBox();
				MB.TextColor = Color.White;
				MB.LabelDatabaseKeys = "Common.Previous,FormBatchSelectTN.BackupNo";
				MB.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
				MB.MessageDatabaseKey = "Dialog.Edit.BackupMessage";
				((DialogBaseForm)MB).BackgroundDatabaseKey = "Dialog.Background.Question";
				MB.ShowDialog();

				if( MB.ButtonPressed == 0 )
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			return true;
		}
	}


}
