/*
 * A fixed 204 by 230 panel that shows a localized title and a message over a background image, all
 * laid out in InitializeComponent. Callers change only the message, through the write-only Message
 * property.
 */
namespace Velneto.PM.Views.MainScreen
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Velneto.RetailPlatform.Logging;
	using Velneto.RetailPlatform.Gui.WinForm;
	using Velneto.RetailPlatform.Device;

	/// <summary>
	/// Summary description for CurrentOrderIndicator.
	/// </summary>
	public class CurrentOrderIndicator : KioskUserControlBase, ITopLevelKioskWindow
    {
        #region Fields

		/// <summary>
		/// Docked to fill the control and added to Controls last, so it sits behind the two labels
		/// in the z-order.
		/// </summary>
		private ImageBox background;
		private TransparentLabel title;
		private TransparentLabel message;

	    /// <summary>
	    /// Required designer variable.
	    /// </summary>
	    private System.ComponentModel.Container components = null;

        #endregion // Fields

        #region Constructors

		public CurrentOrderIndicator() 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

	    /// <summary>
	    /// Clean up any resources being used.
	    /// </summary>
	    protected override void Dispose(bool disposing) 
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #endregion // Constructors

        #region Properties
 
	    /// <summary>
	    /// Gets or sets the message displaying to the user.
	    /// </summary>
	    public string Message 
		{
			set 
			{
				// Writes straight into the message label. There is no getter, so the current text
				// can only be read from the label itself.
				message.Text = value;
			}
		}

        #endregion // Properties
  
        #region Methodes

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.background = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.title = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.message = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// background
			// 
			this.background.DatabaseKey = "FormKioskMainMenu.CurrentOrderPlatform";
			this.background.Dock = System.Windows.Forms.DockStyle.Fill;
			this.background.Location = new System.Drawing.Point(0, 0);
			this.background.Name = "background";
			this.background.Size = new System.Drawing.Size(204, 230);
			this.background.TabIndex = 0;
			// 
			// title
			// 
			this.title.DatabaseKey = "FormKioskMainMenu.CurrentOrderTitle";
			this.title.Font = new System.Drawing.Font("Arial", 10F);
			this.title.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TC_WINDOW_DYNAMIC_IMAGE_TITLE;
			this.title.ForeColor = System.Drawing.Color.White;
			this.title.Location = new System.Drawing.Point(16, 0);
			this.title.Name = "title";
			this.title.Size = new System.Drawing.Size(176, 56);
			this.title.TabIndex = 1;
			this.title.Text = "transparentLabel1";
			this.title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.title.TextAlignLocked = false;
			this.title.TextColorKey = null;
			this.title.TextDatabaseKey = "FormKioskMainMenu.CurrentOrderTitle";
			this.title.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TC_WINDOW_DYNAMIC_IMAGE_TITLE;
			this.title.TextMargin = 0;
			this.title.TextOpacity = ((System.Byte)(255));
			this.title.TextTrimming = System.Drawing.StringTrimming.Word;
			this.title.TextUseParentText = true;
			this.title.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// message
			// 
			this.message.DatabaseKey = "";
			this.message.Font = new System.Drawing.Font("Arial", 10F);
			this.message.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TC_WINDOW_DYNAMIC_IMAGE_BODY;
			this.message.ForeColor = System.Drawing.Color.White;
			this.message.Location = new System.Drawing.Point(16, 56);
			this.message.Name = "message";
			this.message.Size = new System.Drawing.Size(176, 152);
			this.message.TabIndex = 2;
			this.message.Text = "message";
			this.message.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.message.TextAlignLocked = false;
			this.message.TextColorKey = null;
			this.message.TextDatabaseKey = "";
			this.message.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TC_WINDOW_DYNAMIC_IMAGE_BODY;
			this.message.TextMargin = 0;
			this.message.TextOpacity = ((System.Byte)(255));
			this.message.TextTrimming = System.Drawing.StringTrimming.Word;
			this.message.TextUseParentText = true;
			this.message.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// CurrentOrderIndicator
			// 
			this.Controls.Add(this.message);
			this.Controls.Add(this.title);
			this.Controls.Add(this.background);
			this.Name = "CurrentOrderIndicator";
			this.Size = new System.Drawing.Size(204, 230);
			this.ResumeLayout(false);

        }
		#endregion
  
        #endregion // Methodes
	}
}
