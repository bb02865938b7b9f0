namespace Velneto.RetailPlatform.Gui.WinForm
{
	public class SetupPriceField : KioskUserControlBase
	{
		private Velneto.RetailPlatform.Gui.WinForm.TransparentPanel background;
		private Velneto.RetailPlatform.Gui.WinForm.TextField field;
		private System.ComponentModel.Container components = null;

		public SetupPriceField()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.background = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
			this.field = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.SuspendLayout();
			// 
			// background
			// 
			this.background.LocalizedCoordsLanguage = "";
			this.background.Location = new System.Drawing.Point(0, 0);
			this.background.Name = "background";
			this.background.Size = new System.Drawing.Size(272, 64);
			this.background.TabIndex = 1;
			// 
			// field
			// 
			this.field.DatabaseKey = "BORDER_PANEL_TEXTFIELD";
			this.field.ForeColor = System.Drawing.Color.White;
			this.field.Location = new System.Drawing.Point(48, 8);
			this.field.Name = "field";
			this.field.Size = new System.Drawing.Size(200, 40);
			this.field.TabIndex = 0;
			this.field.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.field.TextAlignLocked = false;
			this.field.TextDatabaseKey = null;
			this.field.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FieldText;
			this.field.TextMargin = 5;
			this.field.TextOpacity = 255;
			this.field.TextTrimming = System.Drawing.StringTrimming.Word;
			this.field.TextUseParentText = true;
			// 
			// SetupPriceField
			// 
			this.Controls.Add(this.field);
			this.Controls.Add(this.background);
			this.Name = "SetupPriceField";
			this.Size = new System.Drawing.Size(248, 48);
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code	
	}
}
