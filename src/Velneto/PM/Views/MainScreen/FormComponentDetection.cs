/*
 * Shows a start-up screen that reports hardware detection progress from its controller. The
 * controller raises ComponentDetectionEvent for a group started, a list of missing devices, or all
 * devices found, and the form updates its status label and list box to match. The form only shows
 * when the controller says so. Activation subscribes to the event and starts detection, and the
 * proceed button asks the controller to go on without the missing devices. Once everything is
 * found, the form unsubscribes and moves on through HandleAction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.MainScreen
{
	/// <summary>
	/// Enhanced component detection (user mode UM_ENHANCED_COMPONENT_DETECTION): shown at start-up when
	/// hardware is missing. The controller looks for the printers and scanners again and again and tells
	/// the view what it is checking and which devices are still missing; the view goes on ("action")
	/// once all are found, or when the user chooses to go on without them.
	/// </summary>
	public class FormComponentDetection : KioskFormBase, IKioskViewTransition
	{
		public enum ComponentDetectionEventType
		{
			GroupStarted,
			GroupComplete,
			MissingDevicesList,
			AllDevicesFound
		}

		public class ComponentDetectionEventArgs : EventArgs
		{
			private ComponentDetectionEventType _eventType;
			private string _deviceNameText = "";

			public ComponentDetectionEventArgs(ComponentDetectionEventType eventType)
			{
				_eventType = eventType;
			}

			public ComponentDetectionEventType EventType
			{
				get { return _eventType; }
			}

			/// <summary>
			/// The device group checked ("printers", "scanners"), or the missing devices (comma list).
			/// </summary>
			public string DeviceNameText
			{
				get { return _deviceNameText; }
				// Null is stored as an empty string, so the handler can split or concatenate the
				// text without a null check.
				set { _deviceNameText = value == null ? "" : value; }
			}
		}

		public delegate void ComponentDetectionEventHandler(object sender, ComponentDetectionEventArgs e);

		public interface IController
		{
			ViewChange InitializeKioskFormView();
			bool ShouldShowForm { get; }
			void BeginDetection();
			void ProceedWithoutMissingDevices();
			event ComponentDetectionEventHandler ComponentDetectionEvent;
		}

		private TransparentLabel _statusLabel;
		private ListBox _missingList;
		private ImageButton _proceedButton;
		private TransparentLabel _proceedLabel;
		private bool _finished;

		public FormComponentDetection(ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeComponent();
		}

		private IController MyController
		{
			get { return Controller as IController; }
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			_statusLabel = new TransparentLabel();
			_statusLabel.Name = "statusLabel";
			_statusLabel.Bounds = new Rectangle(112, 150, 800, 60);
			_statusLabel.TextAlign = ContentAlignment.MiddleCenter;
			_statusLabel.ForeColor = Color.White;
			_statusLabel.FontCategory = TextCategory.FONTCAT_MESSAGE;
			_missingList = new ListBox();
			_missingList.Name = "missingList";
			_missingList.Bounds = new Rectangle(212, 230, 600, 260);
			_missingList.Font = new Font("Arial", 14F);
			_missingList.TabStop = false;
			_proceedButton = new ImageButton();
			_proceedButton.Name = "proceedButton";
			_proceedButton.DatabaseKey = "FormComponentDetection.Proceed";
			_proceedButton.Bounds = new Rectangle(452, 520, 120, 90);
			_proceedButton.Click += new EventHandler(proceedButton_Click);
			_proceedLabel = new TransparentLabel();
			_proceedLabel.Name = "proceedLabel";
			_proceedLabel.TextDatabaseKey = "FormComponentDetection.ProceedLabel";
			_proceedLabel.Bounds = new Rectangle(362, 615, 300, 40);
			_proceedLabel.TextAlign = ContentAlignment.TopCenter;
			_proceedLabel.ForeColor = Color.White;
			Controls.Add(_statusLabel);
			Controls.Add(_missingList);
			Controls.Add(_proceedButton);
			Controls.Add(_proceedLabel);
			ClientSize = new Size(1024, 768);
			Name = "FormComponentDetection";
			ResumeLayout(false);
		}

		public override ViewChange InitializeKioskFormView()
		{
			// When the controller has nothing to show, the view rejects being shown and the
			// controller's own initialization is skipped.
			if (!MyController.ShouldShowForm)
			{
				return ViewChange.RejectShow;
			}
			return MyController.InitializeKioskFormView();
		}

		public void KioskViewActivated()
		{
			// The flag is reset on every activation. The handler is added on each activation and
			// is removed only by the all-found event.
			_finished = false;
			MyController.ComponentDetectionEvent += new ComponentDetectionEventHandler(controller_ComponentDetectionEvent);
			MyController.BeginDetection();
		}

		private void proceedButton_Click(object sender, EventArgs e)
		{
			MyController.ProceedWithoutMissingDevices();
		}

		private void controller_ComponentDetectionEvent(object sender, ComponentDetectionEventArgs e)
		{
			// Events may arrive on another thread. They are re-posted to the UI thread with
			// BeginInvoke and handled there, without blocking the caller.
			if (InvokeRequired)
			{
				BeginInvoke(new ComponentDetectionEventHandler(controller_ComponentDetectionEvent), new object[] { sender, e });
				return;
			}
			switch (e.EventType)
			{
				case ComponentDetectionEventType.GroupStarted:
					_statusLabel.TextDatabaseKey = "FormComponentDetection.Checking." + e.DeviceNameText;
					break;
				case ComponentDetectionEventType.GroupComplete:
					break;
				case ComponentDetectionEventType.MissingDevicesList:
					_missingList.Items.Clear();
					// The list is rebuilt from scratch on each event, and blank entries are
					// trimmed away: "Printer1, ,Scanner" gives the two entries Printer1 and
					// Scanner.
					foreach (string device in e.DeviceNameText.Split(','))
					{
						if (device.Trim().Length > 0)
						{
							_missingList.Items.Add(device.Trim());
						}
					}
					_statusLabel.TextDatabaseKey = "FormComponentDetection.Missing";
					break;
				case ComponentDetectionEventType.AllDevicesFound:
					// The flag makes the exit happen only once, even if the event arrives twice.
					// Removing a new delegate for the same method detaches the one added on
					// activation.
					if (!_finished)
					{
						_finished = true;
						MyController.ComponentDetectionEvent -= new ComponentDetectionEventHandler(controller_ComponentDetectionEvent);
						HandleAction();
					}
					break;
			}
		}
	}
}
