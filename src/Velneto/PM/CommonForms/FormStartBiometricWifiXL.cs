/*
 * Shows a kiosk help screen: a message, a help-text label and a collage image. The constructor
 * reads optional HelpMessageKey, HelpTextKey and HelpAudioKey attributes from the view settings.
 * On activation, any key left unset falls back to the controller's value, and then the audio
 * plays. Action, Previous and timeout all lead to start over.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

using Velneto.PM.GUIComponentsXL;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.CommonForms
{
	public class FormStartBiometricWifiXL : KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings, IKioskVersionLabelSettings
	{
		#region Fields

		private System.ComponentModel.Container components = null;

		private LoggingHelper _logger;

		private TransparentLabel helpTextLabel;

		private String _HelpMessageKey;
		private String _HelpTextKey;
		private String _HelpAudioKey;

		private DummyController _dummy;

		/// <summary>
		/// Returns null when Controller is not a FormStartBiometricWifi.IController, which includes
		/// a null Controller outside DebugMode; KioskViewActivated calls through this without a
		/// null check.
		/// </summary>
		private FormStartBiometricWifi.IController MyController
		{
			get
			{
				if (Controller == null && DebugMode)
				{
					//  We're debugging!  Return a dummy controller, because our real one is null!
					if (_dummy == null)
					{
						// Created on first use with no navigator and reused afterwards, so
						// repeated activations share one instance.
						_dummy = new DummyController(null);
					}
	
					return _dummy;
				}

				//KioskFormController is causing an exception when dictionary needs to be synched with extra values.
				if (Controller is FormStartBiometricWifi.IController)
				{
					return (FormStartBiometricWifi.IController)Controller;
				}
				return null;
			}
		}
		#endregion // Fields

		public FormStartBiometricWifiXL(ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeComponent();

			_logger = new LoggingHelper("FormStartBiometricWifiXL");

			try
			{
				// Get the HelpMessageKey from the XML.
				String attributeValue = viewSettings.Navigator.GetAttribute("HelpMessageKey", "");
				// A missing or empty attribute leaves the field null, so KioskViewActivated asks
				// the controller instead; for example HelpTextKey="" leads to GetHelpTextKey().
				if (attributeValue != null && attributeValue.Length > 0)
				{
					_HelpMessageKey = attributeValue;
				}

				attributeValue = viewSettings.Navigator.GetAttribute("HelpTextKey", "");
				if (attributeValue != null && attributeValue.Length > 0)
				{
					_HelpTextKey = attributeValue;
				}

				attributeValue = viewSettings.Navigator.GetAttribute("HelpAudioKey", "");
				if (attributeValue != null && attributeValue.Length > 0)
				{
					_HelpAudioKey = attributeValue;
				}

			}catch(Exception e)
			{
				// Any failure is only logged. Keys read before it are kept and later ones stay
				// null, falling back to the controller.
				_logger.LogWarn("Problem getting values from ViewXml. Exception={0}", e.ToString());
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// Runs whether or not disposing is true, so base cleanup is never skipped.
			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			this.helpTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// helpTextLabel
			// 
			this.helpTextLabel.DatabaseKey = null;
			this.helpTextLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.helpTextLabel.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(((Velneto.RetailPlatform.Media.TextCategory.Titles_Optional | Velneto.RetailPlatform.Media.TextCategory.Titles_Required) 
			| Velneto.RetailPlatform.Media.TextCategory.Body_Optional)));
			this.helpTextLabel.ForeColor = System.Drawing.Color.White;
			this.helpTextLabel.IdentifierForControl = null;
			this.helpTextLabel.Location = new System.Drawing.Point(174, 221);
			this.helpTextLabel.Name = "helpTextLabel";
			this.helpTextLabel.Size = new System.Drawing.Size(1123, 129);
			this.helpTextLabel.StaticContentControl = true;
			this.helpTextLabel.TabIndex = 8;
			this.helpTextLabel.Text = "helpTextLabel";
			this.helpTextLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.helpTextLabel.TextAlignLocked = false;
			this.helpTextLabel.TextColorKey = null;
			this.helpTextLabel.TextDatabaseKey = null;
			this.helpTextLabel.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(((Velneto.RetailPlatform.Media.TextCategory.Titles_Optional | Velneto.RetailPlatform.Media.TextCategory.Titles_Required) 
			| Velneto.RetailPlatform.Media.TextCategory.Body_Optional)));
			this.helpTextLabel.TextMargin = 0;
			this.helpTextLabel.TextOpacity = byte.MaxValue;
			this.helpTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.helpTextLabel.TextUseParentText = true;
			this.helpTextLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imageBox1
			// 
			this.imageBox1.DatabaseKey = "FormStartBiometricWifi.BiometricCollage";
			this.imageBox1.IdentifierForControl = "FormStartBiometricWifi.BiometricCollage";
			this.imageBox1.Location = new System.Drawing.Point(366, 361);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(760, 540);
			this.imageBox1.StaticContentControl = false;
			this.imageBox1.TabIndex = 9;
			// 
			// FormStartBiometricWifiXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.imageBox1);
			this.Controls.Add(this.helpTextLabel);
			this.MessageTextKey = "FormStartBiometricWifi.Message";
			this.Name = "FormStartBiometricWifiXL";
			this.ShowInTaskbar = false;
			this.Text = "FormStartBiometricWifiXL";
			this.Controls.SetChildIndex(this.helpTextLabel, 0);
			this.Controls.SetChildIndex(this.imageBox1, 0);
			this.ResumeLayout(false);
		}
		#region KioskFormBase Virtuals

		public override void HandleAction()
		{
			// The OK action does not advance to another view; it resets the flow through start
			// over.
			base.HandleStartOver();
		}

		public override void HandlePrevious()
		{
			// Previous also starts over, even though PreviousVisible hides that button.
			base.HandleStartOver();
		}

		protected override bool VerifyPrevious()
		{
			return base.VerifyPrevious();
		}

		public override bool HandleStartOver()
		{
			return base.HandleStartOver();
		}

		protected override bool VerifyStartOver()
		{
			// Always permits start over, so Action, Previous and timeout are never blocked here.
			return true;
		}

		public override void HandleTimeout()
		{
			// Goes through this class's HandleStartOver override, which currently just defers to
			// the base.
			HandleStartOver();
		}

		#endregion // KioskFormBase Virtuals

		#region Kiosk forms interface

		public void KioskViewActivated()
		{
			// The controller is notified before any key is chosen, ahead of the Get*Key calls
			// below.
			MyController.EnteringForm();

			// A key set from the view attributes takes precedence over the controller's key.
			MessageTextKey = (_HelpMessageKey == null) ? MyController.GetHelpMessageKey() : _HelpMessageKey;
			helpTextLabel.DatabaseKey = (_HelpTextKey == null) ? MyController.GetHelpTextKey() : _HelpTextKey;
			AudioKey = (_HelpAudioKey == null) ? MyController.GetHelpAudioKey() : _HelpAudioKey;
 
			// Called after AudioKey is assigned, so it uses the key chosen just above.
			PlayAudio();
		}
		#endregion

		#region IKioskActionSettings Members

		public bool ActionVisible
		{
			get { return true; }
		}

		public string ActionGraphicKey
		{
			get { return "Navigate.Action.Done"; }
		}

		public string ActionTextKey
		{
			get { return "Common.OK"; }
		}

		#endregion

		#region KioskForm Overrides

		public override bool PreviousVisible
		{
			get { return false; }
		}

		public override string PreviousTextKey
		{
			get { return String.Empty; }
		}

		public override string PreviousBtnKey
		{
			get { return null; }
		}

		public override bool StartOverVisible
		{
			get { return true; }
		}

		public override string StartOverTextKey
		{
			get { return null; }
		}

		public override string StartOverBtnKey
		{
			get { return null; }
		}

		#endregion

		#region DummyController

		public class DummyController : KioskFormController, FormStartBiometricWifi.IController
		{
			public DummyController(Navigator navigator)
				: base(navigator)
			{

			}

			public void EnteringForm()
			{
			}

			public String GetHelpMessageKey()
			{
				return "Read the message below for help.";
			}
			public String GetHelpTextKey()
			{
				return "Seize the day.";
			}

			public String GetBackgroundPanel()
			{
				return "Setup.Panel";
			}

			public String GetHelpAudioKey()
			{
				return "Crib.AppHelpAudio";
			}
			public ViewChange ShouldShowForm()
			{
				return ViewChange.None;
			}
		}
		#endregion

		public override bool QueueManagerButtonVisible
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// With the property above, the queue manager button shows during use but not while idle.
		/// </summary>
		public override bool QueueManagerButtonVisibleWhenIdle
		{
			get
			{
				return false;
			}
		}


		/// <summary>
		/// Virtual so a derived form can hide the version label.
		/// </summary>
		public virtual bool VersionLabelVisible
		{
			get { return true; }
		}

		private ImageBox imageBox1;
	}
}
