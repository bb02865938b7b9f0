/*
 * Kiosk screen that shows the order-release web page in a Chromium control with Reload and Done
 * buttons. Button clicks and kiosk view lifecycle calls are passed to a lazily created
 * OrderReleaseFormCommon that wraps the browser and the controller. Activation and reactivation
 * both go to ViewActivated, while suspension and removal both go to ViewRemoved. The action,
 * previous and start-over navigation buttons are all reported hidden and have no keys.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.KioskMarketplace
{
    public class OrderReleaseForm : KioskFormBase, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings
    {
		private IContainer components;

		protected ChromiumWebControl _browser;

		protected ImageButtonWithLabel _reload;

		protected ImageButtonWithLabel _close;

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this._browser = new Velneto.RetailPlatform.Gui.Web.ChromiumWebControl();
			this._reload = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this._close = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.SuspendLayout();
			// 
			// _browser
			// 
			this._browser.BackColor = System.Drawing.Color.Black;
			this._browser.Location = new System.Drawing.Point(20, 88);
			this._browser.Name = "_browser";
			this._browser.Size = new System.Drawing.Size(984, 575);
			this._browser.TabIndex = 191;
			// 
			// _reload
			// 
			this._reload.ButtonSize = new Size( 77, 77 );
			this._reload.Checked = false;
			this._reload.DatabaseKey = "OrderRelease.Reload";
			this._reload.FontCategory = ( Velneto.RetailPlatform.Media.TextCategory )( 18 );
			this._reload.Hilighted = false;
			this._reload.IdentifierForControl = null;
			this._reload.ImageKey = "(none)";
			this._reload.Location = new System.Drawing.Point(854, 658);
			this._reload.Name = "_reload";
			this._reload.SecureLogging = false;
			this._reload.Size = new System.Drawing.Size(150, 150);
			this._reload.StaticContentControl = true;
			this._reload.TabIndex = 192;
			this._reload.Text = null;
			this._reload.TextAlignLocked = false;
			this._reload.TextColorKey = null;
			this._reload.TextDatabaseKey = "OrderRelease.Reload";
			this._reload.TextFontCategory = ( Velneto.RetailPlatform.Media.TextCategory )( 18 );
			this._reload.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._reload.TextMargin = 0;
			this._reload.TextOpacity = 255;
			this._reload.TextTrimming = System.Drawing.StringTrimming.Word;
			this._reload.TextUseParentText = false;
			this._reload.Trimming = System.Drawing.StringTrimming.Word;
			this._reload.Click += new System.EventHandler(this._reload_Click);
			// 
			// _close
			// 
			this._close.ButtonSize = new Size( 77, 77 );
			this._close.Checked = false;
			this._close.DatabaseKey = "OrderRelease.Cancel";
			this._close.FontCategory = ( Velneto.RetailPlatform.Media.TextCategory )( 18 );
			this._close.Hilighted = false;
			this._close.IdentifierForControl = null;
			this._close.ImageKey = "(none)";
			this._close.Location = new System.Drawing.Point(698, 658);
			this._close.Name = "_close";
			this._close.SecureLogging = false;
			this._close.Size = new System.Drawing.Size(150, 150);
			this._close.StaticContentControl = true;
			this._close.TabIndex = 193;
			this._close.Text = null;
			this._close.TextAlignLocked = false;
			this._close.TextColorKey = null;
			this._close.TextDatabaseKey = "Common.Done";
			this._close.TextFontCategory = ( Velneto.RetailPlatform.Media.TextCategory )( 18 );
			this._close.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._close.TextMargin = 0;
			this._close.TextOpacity = 255;
			this._close.TextTrimming = System.Drawing.StringTrimming.Word;
			this._close.TextUseParentText = false;
			this._close.Trimming = System.Drawing.StringTrimming.Word;
			this._close.Click += new System.EventHandler(this._close_Click);
			// 
			// OrderReleaseForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this._browser);
			this.Controls.Add(this._close);
			this.Controls.Add(this._reload);
			this.Name = "OrderReleaseForm";
			this.Text = "OrderReleaseForm2";
			this.Controls.SetChildIndex(this._reload, 0);
			this.Controls.SetChildIndex(this._close, 0);
			this.Controls.SetChildIndex(this._browser, 0);
			this.ResumeLayout(false);
		}
		public OrderReleaseForm( ViewSettings viewSettings )
		: base( viewSettings )
		{
			this.ButtonPlatformVisible = false;
			this.InitializeComponent();
		}
		
		OrderReleaseFormCommon _common = null;

		/// <summary>
		/// Created on first use, after InitializeComponent has set _browser. The "as" cast passes
		/// null when Controller is not an IOrderReleaseController.
		/// </summary>
		protected OrderReleaseFormCommon Common 
		{
			get
			{
				if( _common == null )
				{
					_common = new OrderReleaseFormCommon( this._browser, this.Controller as IOrderReleaseController );
				}
				return _common;
			}
		}
		
		protected virtual void _reload_Click( object sender, System.EventArgs e )
		{
			Common.Reload();			
		}
		
		protected virtual void _close_Click( object sender, System.EventArgs e )
		{
			Common.Close();
		}
		
		public override ViewChange InitializeKioskFormView()
		{
			// Common is prepared before the base class produces the view change that is returned.
			Common.ViewInitialize();
			return base.InitializeKioskFormView();
		}
		
        public void KioskViewActivated()
		{
			Common.ViewActivated();
		}
		
		public void KioskViewReActivated()
		{
			Common.ViewActivated();
		}
		
		public void KioskViewSuspended()
		{
			Common.ViewRemoved();
		}
		
		public void KioskViewRemoved()
		{
			Common.ViewRemoved();
		}		
		
		public string ActionGraphicKey
		{
			get { return null; }
		}
		
		public string ActionTextKey
		{
			get  	{ 	return null;	}			
		}		
		
		public bool ActionVisible
		{
			get	{	return false;	}			
			}

		public override string PreviousBtnKey
		{
			get  		{ 	return null;	}			
		}		
		
		public override string PreviousTextKey
		{
			get  		{ 	return null;	}			
		}		
		
		public override bool PreviousVisible
		{
			get	{	return false;	}			
		}

		public override string StartOverBtnKey
		{
			get  	{ 	return null;	}			
		}		
			
		public override string StartOverTextKey
		{
			get  	{ 	return null;	}			
		}		
		
		public override bool StartOverVisible
		{
			get	{	return false;	}			
		}
    }
}
