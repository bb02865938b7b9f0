/*
 * Kiosk setup screen that lets an operator type an IP address on an on-screen keyboard, checks
 * whether it answers by running ping.exe twice, and shows the result in a status label. The ping
 * button's click handler drives the whole flow: keyboard dialog, address parsing, launching ping
 * with redirected output, scanning that output for "TTL=", and setting the status label's
 * DatabaseKey to a substituted text string. When the view is activated it notifies its controller
 * through the nested IController contract and clears the old status. In debug mode with no
 * controller attached, a nested controller with empty methods is used instead.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Net;

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.Views.Network
{
	/// <summary>
	///	Dialog form used to check whether an IP address can be reached on the network.
	/// </summary>
	public class FormSetupNetworkIpSetting : SetupKioskFormBase, IKioskActionSettings, IKioskViewTransition
	{
		#region Form Controls
		/// <summary> Title Image for this form </summary>
		private TextPictureBox widePlatform;
		/// <summary>Ping button</summary>
		private ImageButton _pingIPButton;
		/// <summary>Label for  button</summary>
		private TransparentLabel  _pingIPLabel;
		/// <summary>Label for status</summary>
		private TransparentLabel _stateLabel;
		#endregion
		/// <summary>Standard components class</summary>

		private System.ComponentModel.Container components = null;
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		private ImageBox textPictureBox2;

		/// <summary>
		/// Controller with empty methods whose ShouldShowForm returns Nochange; MyController
		/// creates it only in debug mode when no real controller is attached.
		/// </summary>
		public class DummyController : KioskFormController, IController
		{
			public DummyController(Navigator navigator) : base(navigator)
			{
			}
			public void EnteringForm()
			{
			}
			
			public ViewChange ShouldShowForm()
			{
				return ViewChange.Nochange;
			}
		}

		private DummyController _dummy = null;
        /// <summary>
        /// Media support singleton, used here to look up localized text strings for the status
        /// label.
        /// </summary>
        private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;


		/// <summary>
		/// Returns the attached controller cast to IController, or null if it does not implement
		/// it. Only when no controller is attached and DebugMode is set does it lazily create one
		/// DummyController with a null navigator and reuse it afterwards.
		/// </summary>
		private IController MyController
		{
			get
			{
				if ((null == this.Controller) && (this.DebugMode))
				{
					if(null == _dummy)
						_dummy = new DummyController(null);
					return _dummy;
				}
				else
				{
					return this.Controller as IController;
				}
			}
		}

		/// <summary>Default constructor</summary>
		public FormSetupNetworkIpSetting(ViewSettings viewSettings) : base(viewSettings)
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSetupNetworkIpSetting");
		}

		/// <summary> Clean up any resources being used </summary>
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

	/// <summary>Required method for designer support</summary>
	private void InitializeComponent()
	{
            this.widePlatform = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
            this._pingIPButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._pingIPLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._stateLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.textPictureBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // widePlatform
            // 
            this.widePlatform.DatabaseKey = "Common.WidePlatform";
            this.widePlatform.Location = new System.Drawing.Point(5, 82);
            this.widePlatform.Name = "widePlatform";
            this.widePlatform.Size = new System.Drawing.Size(818, 677);
            this.widePlatform.TabIndex = 0;
            this.widePlatform.TabStop = false;
            // 
            // _pingIPButton
            // 
            this._pingIPButton.DatabaseKey = "Setup.PingIP";
            this._pingIPButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Large;
            this._pingIPButton.Hilighted = false;
            this._pingIPButton.Location = new System.Drawing.Point(349, 185);
            this._pingIPButton.Name = "_pingIPButton";
            this._pingIPButton.Size = new System.Drawing.Size(128, 128);
            this._pingIPButton.TabIndex = 0;
            this._pingIPButton.Text = "imageButton1";
            this._pingIPButton.TextAlignLocked = false;
            this._pingIPButton.TextColorKey = null;
            this._pingIPButton.TextDatabaseKey = null;
            this._pingIPButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Large;
            this._pingIPButton.TextMargin = 0;
            this._pingIPButton.TextOpacity = ((byte)(255));
            this._pingIPButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._pingIPButton.TextUseParentText = false;
            this._pingIPButton.Trimming = System.Drawing.StringTrimming.Word;
            this._pingIPButton.Click += new System.EventHandler(this.TestButton_Click);
            // 
            // _pingIPLabel
            // 
            this._pingIPLabel.DatabaseKey = "FormSetupNetworkIpSetting.PingLabel";
            this._pingIPLabel.Font = new System.Drawing.Font("Arial", 13F);
            this._pingIPLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Large;
            this._pingIPLabel.ForeColor = System.Drawing.Color.White;
            this._pingIPLabel.Location = new System.Drawing.Point(320, 320);
            this._pingIPLabel.Name = "_pingIPLabel";
            this._pingIPLabel.Size = new System.Drawing.Size(190, 60);
            this._pingIPLabel.TabIndex = 1;
            this._pingIPLabel.Text = "transparentLabel1";
            this._pingIPLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this._pingIPLabel.TextAlignLocked = false;
            this._pingIPLabel.TextColorKey = null;
            this._pingIPLabel.TextDatabaseKey = "FormSetupNetworkIpSetting.PingLabel";
            this._pingIPLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Large;
            this._pingIPLabel.TextMargin = 0;
            this._pingIPLabel.TextOpacity = ((byte)(255));
            this._pingIPLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._pingIPLabel.TextUseParentText = true;
            this._pingIPLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _stateLabel
            // 
            this._stateLabel.DatabaseKey = "";
            this._stateLabel.Font = new System.Drawing.Font("Arial", 13F);
            this._stateLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Large;
            this._stateLabel.ForeColor = System.Drawing.Color.White;
            this._stateLabel.Location = new System.Drawing.Point(98, 400);
            this._stateLabel.Name = "_stateLabel";
            this._stateLabel.Size = new System.Drawing.Size(632, 60);
            this._stateLabel.TabIndex = 2;
            this._stateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._stateLabel.TextAlignLocked = false;
            this._stateLabel.TextColorKey = null;
            this._stateLabel.TextDatabaseKey = "";
            this._stateLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Large;
            this._stateLabel.TextMargin = 0;
            this._stateLabel.TextOpacity = ((byte)(255));
            this._stateLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._stateLabel.TextUseParentText = true;
            this._stateLabel.Trimming = System.Drawing.StringTrimming.Word;
            this._stateLabel.Text = "";
            // 
            // textPictureBox2
            // 
            this.textPictureBox2.DatabaseKey = "Pricing.LayoutPanel2";
            this.textPictureBox2.Location = new System.Drawing.Point(84, 386);
            this.textPictureBox2.Name = "textPictureBox2";
            this.textPictureBox2.Size = new System.Drawing.Size(660, 274);
            this.textPictureBox2.TabIndex = 8;
            // 
            // FormSetupNetworkIpSetting
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this._stateLabel);
            this.Controls.Add(this.textPictureBox2);
            this.Controls.Add(this._pingIPLabel);
            this.Controls.Add(this._pingIPButton);
            this.Controls.Add(this.widePlatform);
            this.MessageTextKey = "FormSetupNetworkIpSetting.Message";
            this.Name = "FormSetupNetworkIpSetting";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupNetworkIpSetting";
            this.Controls.SetChildIndex(this.widePlatform, 0);
            this.Controls.SetChildIndex(this._pingIPButton, 0);
            this.Controls.SetChildIndex(this._pingIPLabel, 0);
            this.Controls.SetChildIndex(this.textPictureBox2, 0);
            this.Controls.SetChildIndex(this._stateLabel, 0);
            this.ResumeLayout(false);

        }
	#endregion


        #region IKioskActionSettings
        /// <summary>
        /// ActionVisible returns false; the graphic and text keys are still supplied because
        /// IKioskActionSettings requires them.
        /// </summary>
        public bool ActionVisible{get {return false;}}
        public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }
        public string ActionTextKey { get { return "ICE_SAVE"; } }
        #endregion IKioskActionSettings

		#region Base Class Override Methods
		public override void  HandleAction()
		{
			base.HandleAction();
		}

		
		override protected bool VerifyStartOver()
		{
			return true;
		}
		#endregion

		/// <summary>
		/// Notifies the controller, then clears the status text so a previous ping result is not
		/// carried over when the view is entered again.
		/// </summary>
		public void KioskViewActivated()
		{
			MyController.EnteringForm();
            _stateLabel.DatabaseKey = "";
            _stateLabel.Update();
		}
       

        private void TestButton_Click(object sender, EventArgs e)
        {
            IpAddressKeyboard f = new IpAddressKeyboard();
            if (DialogResult.OK == f.ShowDialog())
            {
                string ipAddress = f.GetPlainText();
                // Shows an interim "checking" message. Update forces the label to repaint now,
                // because the ping below blocks this thread until it finishes.
                _stateLabel.DatabaseKey = _mm.GetTextString("FormSetupNetworkIpSetting.Checking") + " " + ipAddress;
                _stateLabel.Update();
                try
                {
                    IPAddress parsedAddress;
                    // Text that IPAddress.TryParse cannot read, such as "abc", never reaches ping;
                    // it gets the IpNotFound message with the typed text substituted in.
                    if (!IPAddress.TryParse(ipAddress, out parsedAddress))
                    {
                        string[] invalidArgs = { ipAddress };
                        this._stateLabel.DatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormSetupNetworkIpSetting.IpNotFound", invalidArgs);
                        _stateLabel.Update();
                        return;
                    }

                    Process p = new Process();
                    // "-n 2" sends two echo requests. The parsed address is re-formatted through
                    // ToString, so only a parsed address ends up on the command line.
                    ProcessStartInfo psinfo = new ProcessStartInfo("ping.exe", " -n 2 " + parsedAddress.ToString());
                    // Standard output can only be redirected when UseShellExecute is false;
                    // CreateNoWindow keeps the console hidden.
                    psinfo.UseShellExecute = false;
                    psinfo.RedirectStandardOutput = true;
                    psinfo.WindowStyle = ProcessWindowStyle.Maximized;
                    psinfo.CreateNoWindow = true;


                    p.StartInfo = psinfo;
                    if (p.Start())
                    {
                        System.IO.StreamReader myOutPut = p.StandardOutput;
                        // ReadToEnd blocks until ping closes its output, so both requests have
                        // finished before the result is checked.
                        string consoleOutput = myOutPut.ReadToEnd();
                        p.Dispose();
                        string[] args = { ipAddress };
                        if (consoleOutput.IndexOf("TTL=") != -1)
                        {
                            this._stateLabel.DatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormSetupNetworkIpSetting.IpFound", args);
                        }
                        else
                        {
                            this._stateLabel.DatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormSetupNetworkIpSetting.IpNotFound", args);
                        }
                        _stateLabel.Update();
                    }
                }
                catch (IOException)
                {
                }
            }
        }


        /// <summary>
        /// Contract the form needs from its controller. Both FormSetupNetworkIpSettingController
        /// and DummyController implement it.
        /// </summary>
        public interface IController
		{
            void EnteringForm();
		}
	}
}
