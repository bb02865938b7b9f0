using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Misc
{
	public class FormLiability : KioskFormBase, IKioskViewTransition
	{
		public interface IController
		{
			void LiabilityAgreed();
			void LiabilityDisagreed();
			ViewChange InitializeKioskFormView();
		}

		#region Generated Designer Stuff
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnAgree;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDisagreed;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox scroll;
		private System.ComponentModel.Container components = null;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel liabilityTextLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel agreeLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel disagreeLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox1;
		#endregion

		private LoggingHelper m_EventLogger;

		public FormLiability(ViewSettings viewSettings) : base(viewSettings)
		{
			m_EventLogger = new LoggingHelper("FormLiability");
			InitializeComponent();

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnAgree = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnDisagreed = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.scroll = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.liabilityTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.agreeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.disagreeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// btnAgree
			// 
			this.btnAgree.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Button;
			this.btnAgree.DatabaseKey = "FormLiability.Agree";
			this.btnAgree.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnAgree.Hilighted = false;
			this.btnAgree.Location = new System.Drawing.Point(657, 385);
			this.btnAgree.Name = "btnAgree";
			this.btnAgree.Size = new System.Drawing.Size(104, 104);
			this.btnAgree.TabIndex = 1;
			this.btnAgree.TabStop = false;
			this.btnAgree.Text = "Yea!";
			this.btnAgree.TextAlignLocked = false;
			this.btnAgree.TextColorKey = null;
			this.btnAgree.TextDatabaseKey = null;
			this.btnAgree.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnAgree.TextMargin = 0;
			this.btnAgree.TextOpacity = 255;
			this.btnAgree.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnAgree.TextUseParentText = false;
			this.btnAgree.Trimming = System.Drawing.StringTrimming.Word;
			this.btnAgree.Click += new System.EventHandler(this.btnAgree_Click);
			// 
			// btnDisagreed
			// 
			this.btnDisagreed.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Button;
			this.btnDisagreed.DatabaseKey = "FormLiability.Disagree";
			this.btnDisagreed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnDisagreed.Hilighted = false;
			this.btnDisagreed.Location = new System.Drawing.Point(657, 547);
			this.btnDisagreed.Name = "btnDisagreed";
			this.btnDisagreed.Size = new System.Drawing.Size(104, 104);
			this.btnDisagreed.TabIndex = 2;
			this.btnDisagreed.TabStop = false;
			this.btnDisagreed.Text = "Negative!";
			this.btnDisagreed.TextAlignLocked = false;
			this.btnDisagreed.TextColorKey = null;
			this.btnDisagreed.TextDatabaseKey = null;
			this.btnDisagreed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnDisagreed.TextMargin = 0;
			this.btnDisagreed.TextOpacity = 255;
			this.btnDisagreed.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnDisagreed.TextUseParentText = false;
			this.btnDisagreed.Trimming = System.Drawing.StringTrimming.Word;
			this.btnDisagreed.Click += new System.EventHandler(this.btnDisagreed_Click);
			// 
			// scroll
			// 
			this.scroll.DatabaseKey = "LIABILITY_BACKGROUND";
			this.scroll.Location = new System.Drawing.Point(132, 128);
			this.scroll.Name = "scroll";
			this.scroll.Size = new System.Drawing.Size(474, 592);
			this.scroll.TabIndex = 3;
			this.scroll.TabStop = false;
			// 
			// liabilityTextLabel
			// 
			this.liabilityTextLabel.DatabaseKey = "FormLiability.Text";
			this.liabilityTextLabel.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.liabilityTextLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Bold18;
			this.liabilityTextLabel.ForeColor = System.Drawing.Color.White;
			this.liabilityTextLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.liabilityTextLabel.Location = new System.Drawing.Point(219, 211);
			this.liabilityTextLabel.Name = "liabilityTextLabel";
			this.liabilityTextLabel.Size = new System.Drawing.Size(305, 405);
			this.liabilityTextLabel.TabIndex = 7;
			this.liabilityTextLabel.Text = "transparentLabel1";
			this.liabilityTextLabel.TextAlignLocked = false;
			this.liabilityTextLabel.TextColorKey = null;
			this.liabilityTextLabel.TextDatabaseKey = "FormLiability.Text";
			this.liabilityTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Bold18;
			this.liabilityTextLabel.TextMargin = 0;
			this.liabilityTextLabel.TextOpacity = 255;
			this.liabilityTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.liabilityTextLabel.TextUseParentText = true;
			this.liabilityTextLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// agreeLabel
			// 
			this.agreeLabel.DatabaseKey = "Common.Accept";
			this.agreeLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.agreeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
			this.agreeLabel.ForeColor = System.Drawing.Color.White;
			this.agreeLabel.Location = new System.Drawing.Point(640, 488);
			this.agreeLabel.Name = "agreeLabel";
			this.agreeLabel.Size = new System.Drawing.Size(137, 46);
			this.agreeLabel.TabIndex = 19;
			this.agreeLabel.Text = "transparentLabel1";
			this.agreeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.agreeLabel.TextAlignLocked = false;
			this.agreeLabel.TextColorKey = null;
			this.agreeLabel.TextDatabaseKey = "Common.Accept";
			this.agreeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
			this.agreeLabel.TextMargin = 0;
			this.agreeLabel.TextOpacity = 255;
			this.agreeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.agreeLabel.TextUseParentText = true;
			this.agreeLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// disagreeLabel
			// 
			this.disagreeLabel.DatabaseKey = "Common.DoNotAccept";
			this.disagreeLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.disagreeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
			this.disagreeLabel.ForeColor = System.Drawing.Color.White;
			this.disagreeLabel.Location = new System.Drawing.Point(640, 656);
			this.disagreeLabel.Name = "disagreeLabel";
			this.disagreeLabel.Size = new System.Drawing.Size(137, 46);
			this.disagreeLabel.TabIndex = 20;
			this.disagreeLabel.Text = "transparentLabel1";
			this.disagreeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.disagreeLabel.TextAlignLocked = false;
			this.disagreeLabel.TextColorKey = null;
			this.disagreeLabel.TextDatabaseKey = "Common.DoNotAccept";
			this.disagreeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
			this.disagreeLabel.TextMargin = 0;
			this.disagreeLabel.TextOpacity = 255;
			this.disagreeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.disagreeLabel.TextUseParentText = true;
			this.disagreeLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imageBox1
			// 
			this.imageBox1.DatabaseKey = "Common.WidePlatform";
			this.imageBox1.Location = new System.Drawing.Point(5, 82);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(818, 677);
			this.imageBox1.TabIndex = 21;
			// 
			// FormLiability
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ButtonPlatformVisible = false;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.disagreeLabel);
			this.Controls.Add(this.agreeLabel);
			this.Controls.Add(this.liabilityTextLabel);
			this.Controls.Add(this.scroll);
			this.Controls.Add(this.btnAgree);
			this.Controls.Add(this.btnDisagreed);
			this.Controls.Add(this.imageBox1);
			this.Name = "FormLiability";
			this.Text = "FormLiability";
			this.Controls.SetChildIndex(this.imageBox1, 0);
			this.Controls.SetChildIndex(this.btnDisagreed, 0);
			this.Controls.SetChildIndex(this.btnAgree, 0);
			this.Controls.SetChildIndex(this.scroll, 0);
			this.Controls.SetChildIndex(this.liabilityTextLabel, 0);
			this.Controls.SetChildIndex(this.agreeLabel, 0);
			this.Controls.SetChildIndex(this.disagreeLabel, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region IKioskViewTransition Members

		public void KioskViewActivated()
		{
			PlayAudio();
		}

		#endregion

		IController MyController
		{
			get { return Controller as IController; }
		}

		public override ViewChange InitializeKioskFormView()
		{
			ViewChange viewChange = MyController.InitializeKioskFormView();
			return viewChange;
		}


		private void btnAgree_Click(object sender, System.EventArgs e)
		{
			m_EventLogger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, btnAgree.Name);
			MyController.LiabilityAgreed();
		}

		private void btnDisagreed_Click(object sender, System.EventArgs e)
		{
			m_EventLogger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, btnDisagreed.Name);
			MyController.LiabilityDisagreed();
		}
	}
}
