/*
 * Provides a kiosk setup screen for a weekly schedule of automatic startup and shutdown times,
 * with one row per day. Each row shows two read-only time fields and a Modify button. The button
 * opens a dialog that is seeded from the controller's stored hour and minute values, and an OK
 * result writes those values back and redraws that row. A 12/24-hour radio pair switches the
 * controller's clock format and redraws all fourteen time fields. A master checkbox enables and
 * shows or hides every schedule control through UpdateVisibility. KioskViewActivated loads the
 * screen from the controller, HandleAction saves through it, and _modify_Click stores the chosen
 * day in properties that LauchDialogAutoShutdownStartup then reads.
 */
#region Using directives
using System.Windows.Forms;
using System.Drawing;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.PM.GUIComponents;
using System;

#endregion

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// Summary description for FormSetupAutoShutdownStartup.
    /// </summary>
    
    public class FormSetupAutoShutdownStartupXL : SetupKioskFormBaseXL, IKioskActionSettings, IKioskViewTransition, ICoordinateLocalizer
	{
		#region Private Data Members
		/// <summary>
		/// Designer container that Dispose releases only when it is not null.
		/// </summary>
		private System.ComponentModel.Container components;
        // Form Controls
        private ImageButtonWithLabel _autoShutdownOnToggleButton;
        /// <summary>
        /// Column headers above the day rows. They are shown or hidden with the master toggle in
        /// UpdateVisibility.
        /// </summary>
        private TransparentLabel _dayLabel;
        /// <summary>
        /// Heading over the startup-time column.
        /// </summary>
        private TransparentLabel _autoStartupLabel;
        /// <summary>
        /// Heading over the shutdown-time column.
        /// </summary>
        private TransparentLabel _autoShutdownLabel;
        /// <summary>
        /// Its TextDatabaseKey is passed to the dialog as the day name when Sunday is edited.
        /// </summary>
        private TransparentLabel _sundayLabel;

        /// <summary>
        /// The day's time fields are only written by code, from the controller's formatting
        /// methods. Users change times through the dialog, not by typing here.
        /// </summary>
        private TextField _sundayStartupField;
        private TextField _sundayShutdownField;

        /// <summary>
        /// Modify buttons are told apart in _modify_Click by their Name string. Renaming a button
        /// in the designer without updating that switch leaves it with no day selected, so no
        /// dialog opens.
        /// </summary>
        private ImageButtonWithLabel _sundayButton;

        /// <summary>
        /// Monday row label; its text key is the dialog title key for Monday.
        /// </summary>
        private TransparentLabel _mondayLabel;

        private TextField _mondayStartupField;
        private TextField _mondayShutdownField;
        private ImageButtonWithLabel _mondayButton;

        /// <summary>
        /// Tuesday row label; its text key is handed to the dialog when Tuesday is edited.
        /// </summary>
        private TransparentLabel _tuesdayLabel;

        private TextField _tuesdayStartupField;
        private TextField _tuesdayShutdownField;

        private ImageButtonWithLabel _tuesdayButton;

        /// <summary>
        /// Wednesday row label, used the same way as the other day labels.
        /// </summary>
        private TransparentLabel _wednesdayLabel;

        private TextField _wednesdayStartupField;
        private TextField _wednesdayShutdownField;

        private ImageButtonWithLabel _wednesdayButton;

        /// <summary>
        /// Thursday row label; its key reaches the dialog through DayOfWeekTextKey.
        /// </summary>
        private TransparentLabel _thursdayLabel;

        private TextField _thursdayStartupField;
        private TextField _thursdayShutdownField;
        private ImageButtonWithLabel _thursdayButton;

        /// <summary>
        /// Friday row label; its key is passed to the dialog when Friday is edited.
        /// </summary>
        private TransparentLabel _fridayLabel;

        private TextField _fridayStartupField;
        private TextField _fridayShutdownField;

        private ImageButtonWithLabel _fridayButton;

        /// <summary>
        /// Saturday row label, the last of the seven day rows.
        /// </summary>
        private TransparentLabel _saturdayLabel;

        private TextField _saturdayStartupField;
        private TextField _saturdayShutdownField;

        private ImageButtonWithLabel _saturdayButton;

        /// <summary>
        /// Heading for the clock format radio pair. It is hidden when auto shutdown is off.
        /// </summary>
        private TransparentLabel _clockLabel;

        /// <summary>
        /// 12-hour radio button. It is index 0 of _hourToggleButtons and so of the group's
        /// CheckedButtonIndex.
        /// </summary>
        private ImageToggleButton _twelveHourButton;
        private TransparentLabel _twelveHourLabel;
        /// <summary>
        /// 24-hour radio button, index 1 in the radio group.
        /// </summary>
        private ImageToggleButton _twentyFourHourButton;
        private TransparentLabel _twentyFourHourLabel;


		/// <summary>
		/// The order of this array defines the indexes that _hours_SelectionChanged switches on.
		/// </summary>
		private ImageToggleButton[] _hourToggleButtons;
        /// <summary>
        /// Keeps exactly one format button checked once Initialize runs with AlwaysOneChecked set.
        /// </summary>
        private RadioGroup _hourButtonGroup;

        /// <summary>
        /// Checkbox that maps to the controller's IsOutputOnlyEnabled flag. It is usable only while
        /// auto shutdown is on.
        /// </summary>
        private ImageButtonWithLabel _enableSleepMode;

		
		#endregion
	
		#region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="T:FormSetupAutoShutdownStartupXL"/> class.
        /// </summary>
        public FormSetupAutoShutdownStartupXL( ViewSettings viewSettings ) : base ( viewSettings )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // The order is significant: 12-hour must be first and 24-hour second, to match cases 0
            // and 1 in the selection handler. Swapping them would invert the format switch.
            _hourToggleButtons = new ImageToggleButton[] { _twelveHourButton, _twentyFourHourButton };

			// The group is built after InitializeComponent, because the buttons must already
			// exist.
			_hourButtonGroup = new RadioGroup( _hourToggleButtons );
			// Subscribed once for the form's lifetime. The handler reacts only when the chosen
			// format differs from the controller's current one.
			_hourButtonGroup.SelectionChanged += new EventHandler( _hours_SelectionChanged );
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Owned components are released only on an explicit Dispose, not from the finalizer
			// path.
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base class is called whether or not disposing is true.
			base.Dispose ( disposing );
		}

		#endregion

		#region Private Properties
		// Get Typed Controller
        private FormSetupAutoShutdownStartupController MyController { get { return (FormSetupAutoShutdownStartupController)Controller; } }		
		#endregion

		#region Overrides, Base Class Support
		
		/// <summary>
		/// Summary description for HandleAction.
		/// </summary>
		public override void HandleAction()
		{
			// Starts as false, so a missing controller is reported as a failed save and shows the
			// alert.
			bool bSaved = false;

			// SaveAllSettings returns whether the whole schedule was stored.
			if ( null != MyController )
				bSaved = MyController.SaveAllSettings();
			// On failure a modal alert is shown and the user must dismiss it before navigation
			// continues.
			if ( false == bSaved )
			{
				// Alert text, button and background are all resolved from database keys rather
				// than literal strings.
				KioskMessageBoxXL alert = new KioskMessageBoxXL();
                alert.TextColor = Color.White;
				alert.LabelDatabaseKeys = "Common.OK";
				alert.ButtonDatabaseKeys = "Dialog.Button.OK";
				alert.MessageDatabaseKey = "FormSetupAutoShutdown.CannotSaveJob";
				alert.BackgroundDatabaseKey = "Dialog.Background.Alert";
				// ShowDialog blocks until the user presses OK.
				alert.ShowDialog();
				// The dialog is disposed right after it closes, because a modal form is not
				// disposed automatically when closed.
				alert.Dispose();
				alert = null;
			}

            // Runs after both success and failure, so the base navigation happens even when the
            // save did not succeed.
            base.HandleAction();
		}

        /// <summary>
        /// Summary description for PromptForVerify.
        /// </summary>
        protected override bool PromptForVerify()
        {
            // Asks for confirmation only when a controller exists and reports unsaved changes.
            // Within this class, ChangesMade is set only when the time dialog returns OK.
            if ((null != MyController) && (true == MyController.ChangesMade))
                return true;
            else
                return false;
        }
		#endregion
		
	
		#region Control Event Handler Methods

        /// <summary>
        /// Fired by the master checkbox, whose ButtonClickTogglesHighlight flips Checked on each
        /// click.
        /// </summary>
        private void _autoShutdownOnToggleButton_Click( object sender, EventArgs e )
        {
            // Stores the new on/off state in the controller before the screen layout is refreshed.
            if ( null != MyController )
                MyController.IsAutoShutdownEnabled = _autoShutdownOnToggleButton.Checked;

            // Runs even without a controller, so the controls always follow the checkbox.
            UpdateVisibility();
        }

        /// <summary>
        /// General event handler for the Modify buttons to show the Auto Startup/Shutdown Days dialog.
        /// </summary>
        private void _modify_Click( object sender, EventArgs e )
        {
            // The sender is expected to be one of the seven day buttons. Its designer Name picks
            // the label key, the day and the two fields the dialog result will be drawn into.
            switch ( ( sender as ImageButtonWithLabel ).Name )
            {
                // For example, the Sunday button sets the key "Common.Day01", DayOfWeek.Sunday and
                // the two Sunday fields. The dialog then edits Sunday's four time values.
                case ( "_sundayButton" ):
                    DayOfWeekTextKey = _sundayLabel.TextDatabaseKey;
                    DayOfWeek = System.DayOfWeek.Sunday;
                    StartupField = _sundayStartupField;
                    ShutdownField = _sundayShutdownField;
                    break;

                case ( "_mondayButton" ):
                    DayOfWeekTextKey = _mondayLabel.TextDatabaseKey;
                    DayOfWeek = System.DayOfWeek.Monday;
                    StartupField = _mondayStartupField;
                    ShutdownField = _mondayShutdownField;
                    break;

                case ( "_tuesdayButton" ):
                    DayOfWeekTextKey = _tuesdayLabel.TextDatabaseKey;
                    DayOfWeek = System.DayOfWeek.Tuesday;
                    StartupField = _tuesdayStartupField;
                    ShutdownField = _tuesdayShutdownField;
                    break;

                case ( "_wednesdayButton" ):
                    DayOfWeekTextKey = _wednesdayLabel.TextDatabaseKey;
                    DayOfWeek = System.DayOfWeek.Wednesday;
                    StartupField = _wednesdayStartupField;
                    ShutdownField = _wednesdayShutdownField;
                    break;

                case ( "_thursdayButton" ):
                    DayOfWeekTextKey = _thursdayLabel.TextDatabaseKey;
                    DayOfWeek = System.DayOfWeek.Thursday;
                    StartupField = _thursdayStartupField;
                    ShutdownField = _thursdayShutdownField;
                    break;

                case ( "_fridayButton" ):
                    DayOfWeekTextKey = _fridayLabel.TextDatabaseKey;
                    DayOfWeek = System.DayOfWeek.Friday;
                    StartupField = _fridayStartupField;
                    ShutdownField = _fridayShutdownField;
                    break;

                case ( "_saturdayButton" ):
                    DayOfWeekTextKey = _saturdayLabel.TextDatabaseKey;
                    DayOfWeek = System.DayOfWeek.Saturday;
                    StartupField = _saturdayStartupField;
                    ShutdownField = _saturdayShutdownField;
                    break;

                // With an unknown name, the key and both fields become null so the launch guard
                // skips the dialog. DayOfWeek keeps whatever value it had before.
                default:
                    DayOfWeekTextKey = null;
                    StartupField = null;
                    ShutdownField = null;
                    break;
            }

            // Reads the four properties just set, so they must be assigned before this call.
            LauchDialogAutoShutdownStartup();
        }

        /// <summary>
        /// Gets or sets the DayOfWeek text key stored to avoid overheads.
        /// </summary>
        /// <value>The day of week text key.</value>
        private string DayOfWeekTextKey { get; set; }

        /// <summary>
        /// Gets or sets the day of the week stored to avoid overheads.
        /// </summary>
        /// <value>The day of week.</value>
        private System.DayOfWeek DayOfWeek { get; set; }

        /// <summary>
        /// Gets or sets the startup field stored to avoid overheads.
        /// </summary>
        /// <value>The startup field.</value>
        private TextField StartupField { get; set; }

        /// <summary>
        /// Gets or sets the shutdown field stored to avoid overheads.
        /// </summary>
        /// <value>The shutdown field.</value>
        private TextField ShutdownField { get; set; }

        /// <summary>
        /// Instantiates and launches the Dialog Auto Startup Shutdown and then handles the
        /// values set by the dialog.
        /// </summary>
        private void LauchDialogAutoShutdownStartup()
        {
            // Check that the controller is available and that the crucial defining fields are available
            if ( ( null != MyController ) && ( null != DayOfWeekTextKey ) && ( null != StartupField ) && ( null != ShutdownField ) )
            {
                // Retrieve stored time values and write into dialog

                // Instantiate and initialize the dialog
                DialogAutoShutdownStartupXL dialogAutoShutdownStartup = new DialogAutoShutdownStartupXL();

                // The day name is shown by the dialog through this key.
                dialogAutoShutdownStartup.DayOfWeekTextKey = DayOfWeekTextKey;
                // The dialog displays and edits times in the same clock format as this screen.
                dialogAutoShutdownStartup.IsTwelveHour = MyController.IsTwelveHour;
                // The four time parts are fetched separately per day, keyed by DayProperty.
                dialogAutoShutdownStartup.StartupHour = MyController.GetTimeValue( DayOfWeek, DayProperty.StartupHour );
                dialogAutoShutdownStartup.StartupMinute = MyController.GetTimeValue( DayOfWeek, DayProperty.StartupMinutes );
                dialogAutoShutdownStartup.ShutdownHour = MyController.GetTimeValue( DayOfWeek, DayProperty.ShutdownHour );
                dialogAutoShutdownStartup.ShutdownMinute = MyController.GetTimeValue( DayOfWeek, DayProperty.ShutdownMinutes );
                // Adjacent days' times are given to the dialog as minute counts. For example, 7:30
                // becomes 7*60+30 = 450.
                dialogAutoShutdownStartup.NextDayStartupTimeInMinutes = MyController.GetNextDayStartupMinutes( DayOfWeek );
                // The previous-day value passed here comes from GetPreviousDayStartupMinutes.
                dialogAutoShutdownStartup.PreviousDayShutdownTimeInMinutes = MyController.GetPreviousDayStartupMinutes( DayOfWeek );

                // Only OK commits. Cancel leaves the controller values, the dirty flag and the
                // fields unchanged.
                if ( dialogAutoShutdownStartup.ShowDialog() == DialogResult.OK )
                {
                    // Marks unsaved changes so PromptForVerify asks before leaving.
                    MyController.ChangesMade = true;
                    // The four values are stored before the display strings are built, because the
                    // string methods read the times back from the controller by day.
                    MyController.SetTimeValue( DayOfWeek, DayProperty.StartupHour, dialogAutoShutdownStartup.StartupHour );
                    MyController.SetTimeValue( DayOfWeek, DayProperty.StartupMinutes, dialogAutoShutdownStartup.StartupMinute );
                    MyController.SetTimeValue( DayOfWeek, DayProperty.ShutdownHour, dialogAutoShutdownStartup.ShutdownHour );
                    MyController.SetTimeValue( DayOfWeek, DayProperty.ShutdownMinutes, dialogAutoShutdownStartup.ShutdownMinute );

                    // Only this day's pair of fields is redrawn, in the current format. The second
                    // argument is true for the startup time and false for the shutdown time.
                    if ( MyController.IsTwelveHour )
                    {
                        // 12-hour rendering of the stored startup and shutdown times for the
                        // edited day.
                        StartupField.Text = MyController.GetTwelveHourString( DayOfWeek, true );
                        ShutdownField.Text = MyController.GetTwelveHourString( DayOfWeek, false );
                    }
                    else
                    {
                        // 24-hour rendering of the same two values.
                        StartupField.Text = MyController.GetTwentyFourHourString( DayOfWeek, true );
                        ShutdownField.Text = MyController.GetTwentyFourHourString( DayOfWeek, false );
                    }
                }

                // Get rid of the dialog
                dialogAutoShutdownStartup.Dispose();
                // The local is cleared after disposal; the dialog is recreated on each Modify
                // click.
                dialogAutoShutdownStartup = null;
            }
        }

		// Radio button group
		private void _hours_SelectionChanged( object sender, System.EventArgs e )
		{
			// A negative index means no button is checked, and nothing is changed.
			if ( _hourButtonGroup.CheckedButtonIndex >= 0 )
			{
				// 0 and 1 follow the order of _hourToggleButtons built in the constructor.
				switch ( _hourButtonGroup.CheckedButtonIndex )
				{
					case ( 0 ): // 12 Hours
                        {
                            // Acts only on a real change of format, so re-selecting the current
                            // format leaves the fields as they are.
                            if ( false == MyController.IsTwelveHour )
                            {
                                // The new format is stored first so that later dialogs and redraws
                                // use it. Then all seven startup fields and seven shutdown fields
                                // are re-rendered.
                                MyController.IsTwelveHour = true;

                                _sundayStartupField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Sunday, true );
                                _mondayStartupField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Monday, true );
                                _tuesdayStartupField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Tuesday, true );
                                _wednesdayStartupField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Wednesday, true );
                                _thursdayStartupField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Thursday, true );
                                _fridayStartupField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Friday, true );
                                _saturdayStartupField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Saturday, true );

                                _sundayShutdownField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Sunday, false );
                                _mondayShutdownField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Monday, false );
                                _tuesdayShutdownField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Tuesday, false );
                                _wednesdayShutdownField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Wednesday, false );
                                _thursdayShutdownField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Thursday, false );
                                _fridayShutdownField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Friday, false );
                                _saturdayShutdownField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Saturday, false );
                            }
                        }
						break;

					case ( 1 ): // 24 Hours
                        {
                            // Mirror of the 12-hour case: it switches only when the controller is
                            // currently in 12-hour mode.
                            if ( true == MyController.IsTwelveHour )
                            {
                                // Clears the 12-hour flag, then re-renders all fourteen fields in
                                // 24-hour form.
                                MyController.IsTwelveHour = false;

                                _sundayStartupField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Sunday, true );
                                _mondayStartupField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Monday, true );
                                _tuesdayStartupField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Tuesday, true );
                                _wednesdayStartupField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Wednesday, true );
                                _thursdayStartupField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Thursday, true );
                                _fridayStartupField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Friday, true );
                                _saturdayStartupField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Saturday, true );

                                _sundayShutdownField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Sunday, false );
                                _mondayShutdownField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Monday, false );
                                _tuesdayShutdownField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Tuesday, false );
                                _wednesdayShutdownField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Wednesday, false );
                                _thursdayShutdownField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Thursday, false );
                                _fridayShutdownField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Friday, false );
                                _saturdayShutdownField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Saturday, false );
                            }
						}
						break;
				}
			}
		}

        /// <summary>
        /// Copies the checkbox state straight into the controller, with no layout change.
        /// </summary>
        private void _enableSleepMode_Click( object sender, EventArgs e )
        {
            MyController.IsOutputOnlyEnabled = _enableSleepMode.Checked;
        }
		#endregion

		#region IKioskActionSettings Members

		///<inheritdoc /> 
		public bool ActionVisible 
		{
			// The action button is always shown on this screen.
			get { return true; }
		}

		///<inheritdoc />
		public string ActionGraphicKey 
		{
			// Graphic key for the action button.
			get { return "Navigate.Action.Done"; }
		}

		///<inheritdoc /> 
		public string ActionTextKey 
		{
			// Text key for the action button, which triggers HandleAction.
			get { return "Navigate.Save"; }
		}
		#endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// Called when the view becomes active. It loads the controls from the controller, applies
        /// visibility and finally initialises the radio group.
        /// </summary>
        public void KioskViewActivated()
        {
            // This flag is always true, so the nested check always passes and the 12-hour branch
            // always fills the fields.
            bool bAlwaysTrue = true;
            if ( null != MyController )
            {
                // EnteringForm is called before any value below is read from the controller.
                MyController.EnteringForm();

                // Reads the enabled state through getAutoShutdownEnabled, while the click handler
                // writes it through IsAutoShutdownEnabled.
                _autoShutdownOnToggleButton.Checked = MyController.getAutoShutdownEnabled();
                _enableSleepMode.Checked = MyController.IsOutputOnlyEnabled;

                if ( MyController.IsTwelveHour )
                {
                    if ( true == bAlwaysTrue )
                    {
                        // The radio button is checked directly here. The group is synchronised
                        // later by Initialize.
                        _twelveHourButton.Checked = true;

                        _sundayStartupField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Sunday, true );
                        _mondayStartupField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Monday, true );
                        _tuesdayStartupField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Tuesday, true );
                        _wednesdayStartupField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Wednesday, true );
                        _thursdayStartupField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Thursday, true );
                        _fridayStartupField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Friday, true );
                        _saturdayStartupField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Saturday, true );

                        _sundayShutdownField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Sunday, false );
                        _mondayShutdownField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Monday, false );
                        _tuesdayShutdownField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Tuesday, false );
                        _wednesdayShutdownField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Wednesday, false );
                        _thursdayShutdownField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Thursday, false );
                        _fridayShutdownField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Friday, false );
                        _saturdayShutdownField.Text = MyController.GetTwelveHourString( System.DayOfWeek.Saturday, false );
                    }
                }
                else
                {
                    // The 24-hour path checks the second radio button and fills all fields in
                    // 24-hour form.
                    _twentyFourHourButton.Checked = true;
                    _sundayStartupField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Sunday, true );
                    _mondayStartupField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Monday, true );
                    _tuesdayStartupField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Tuesday, true );
                    _wednesdayStartupField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Wednesday, true );
                    _thursdayStartupField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Thursday, true );
                    _fridayStartupField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Friday, true );
                    _saturdayStartupField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Saturday, true );

                    _sundayShutdownField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Sunday, false );
                    _mondayShutdownField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Monday, false );
                    _tuesdayShutdownField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Tuesday, false );
                    _wednesdayShutdownField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Wednesday, false );
                    _thursdayShutdownField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Thursday, false );
                    _fridayShutdownField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Friday, false );
                    _saturdayShutdownField.Text = MyController.GetTwentyFourHourString( System.DayOfWeek.Saturday, false );
                }
            }
            
            // Runs after the checkbox state is loaded so the layout matches it. With no
            // controller, the designer default of Checked set to true decides visibility.
            UpdateVisibility();

            // Setup group radio buttons
            _hourButtonGroup.AlwaysOneChecked = true;
            // Initialize comes after the Checked flags are set, so the group starts from the
            // format loaded from the controller.
            _hourButtonGroup.Initialize();

        }

        /// <summary>
        /// Every schedule control follows the master checkbox: with it off, the day buttons, format
        /// buttons and sleep checkbox are disabled and hidden together with all labels and fields.
        /// The master checkbox itself is left alone so it can be turned back on.
        /// </summary>
        private void UpdateVisibility()
        {
            // Enabled state is set first, for the interactive controls only.
            _enableSleepMode.Enabled = _autoShutdownOnToggleButton.Checked;
            _sundayButton.Enabled = _autoShutdownOnToggleButton.Checked;
            _mondayButton.Enabled = _autoShutdownOnToggleButton.Checked;
            _tuesdayButton.Enabled = _autoShutdownOnToggleButton.Checked;
            _wednesdayButton.Enabled = _autoShutdownOnToggleButton.Checked;
            _thursdayButton.Enabled = _autoShutdownOnToggleButton.Checked;
            _fridayButton.Enabled = _autoShutdownOnToggleButton.Checked;
            _saturdayButton.Enabled = _autoShutdownOnToggleButton.Checked;
            _twelveHourButton.Enabled = _autoShutdownOnToggleButton.Checked;
            _twentyFourHourButton.Enabled = _autoShutdownOnToggleButton.Checked;
            _enableSleepMode.Enabled = _autoShutdownOnToggleButton.Checked;

            // Visibility of the labels and time fields, which have no enabled state set here.
            _dayLabel.Visible = _autoShutdownOnToggleButton.Checked;
            _autoStartupLabel.Visible = _autoShutdownOnToggleButton.Checked;
            _autoShutdownLabel.Visible = _autoShutdownOnToggleButton.Checked;
            _sundayLabel.Visible = _autoShutdownOnToggleButton.Checked;
            _sundayStartupField.Visible = _autoShutdownOnToggleButton.Checked;
            _sundayShutdownField.Visible = _autoShutdownOnToggleButton.Checked;
            _mondayLabel.Visible = _autoShutdownOnToggleButton.Checked;
            _mondayStartupField.Visible = _autoShutdownOnToggleButton.Checked;
            _mondayShutdownField.Visible = _autoShutdownOnToggleButton.Checked;
            _tuesdayLabel.Visible = _autoShutdownOnToggleButton.Checked;
            _tuesdayStartupField.Visible = _autoShutdownOnToggleButton.Checked;
            _tuesdayShutdownField.Visible = _autoShutdownOnToggleButton.Checked;
            _wednesdayLabel.Visible = _autoShutdownOnToggleButton.Checked;
            _wednesdayStartupField.Visible = _autoShutdownOnToggleButton.Checked;
            _wednesdayShutdownField.Visible = _autoShutdownOnToggleButton.Checked;
            _thursdayLabel.Visible = _autoShutdownOnToggleButton.Checked;
            _thursdayStartupField.Visible = _autoShutdownOnToggleButton.Checked;
            _thursdayShutdownField.Visible = _autoShutdownOnToggleButton.Checked;
            _fridayLabel.Visible = _autoShutdownOnToggleButton.Checked;
            _fridayStartupField.Visible = _autoShutdownOnToggleButton.Checked;
            _fridayShutdownField.Visible = _autoShutdownOnToggleButton.Checked;
            _saturdayLabel.Visible = _autoShutdownOnToggleButton.Checked;
            _saturdayStartupField.Visible = _autoShutdownOnToggleButton.Checked;
            _saturdayShutdownField.Visible = _autoShutdownOnToggleButton.Checked;
            _clockLabel.Visible = _autoShutdownOnToggleButton.Checked;
            _twelveHourLabel.Visible = _autoShutdownOnToggleButton.Checked;
            _twentyFourHourLabel.Visible = _autoShutdownOnToggleButton.Checked;
            _enableSleepMode.Visible = _autoShutdownOnToggleButton.Checked;

            // Visibility of the interactive buttons, so hidden controls are also disabled.
            _sundayButton.Visible = _autoShutdownOnToggleButton.Checked;
            _mondayButton.Visible = _autoShutdownOnToggleButton.Checked;
            _tuesdayButton.Visible = _autoShutdownOnToggleButton.Checked;
            _wednesdayButton.Visible = _autoShutdownOnToggleButton.Checked;
            _thursdayButton.Visible = _autoShutdownOnToggleButton.Checked;
            _fridayButton.Visible = _autoShutdownOnToggleButton.Checked;
            _saturdayButton.Visible = _autoShutdownOnToggleButton.Checked;
            _twelveHourButton.Visible = _autoShutdownOnToggleButton.Checked;
            _twentyFourHourButton.Visible = _autoShutdownOnToggleButton.Checked;
            _enableSleepMode.Visible = _autoShutdownOnToggleButton.Checked;
        }
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._autoShutdownOnToggleButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this._dayLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._autoStartupLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._autoShutdownLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._sundayLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._sundayStartupField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._sundayShutdownField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._sundayButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this._mondayLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._mondayStartupField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._mondayShutdownField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._mondayButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this._tuesdayLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._tuesdayStartupField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._tuesdayShutdownField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._tuesdayButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this._wednesdayLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._wednesdayStartupField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._wednesdayShutdownField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._wednesdayButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this._thursdayLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._thursdayStartupField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._thursdayShutdownField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._thursdayButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this._fridayLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._fridayStartupField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._fridayShutdownField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._fridayButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this._saturdayLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._saturdayStartupField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._saturdayShutdownField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this._saturdayButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this._clockLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._twelveHourButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._twelveHourLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._twentyFourHourButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._twentyFourHourLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._enableSleepMode = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // _autoShutdownOnToggleButton
            // 
            this._autoShutdownOnToggleButton.ButtonClickTogglesHighlight = true;
            this._autoShutdownOnToggleButton.ButtonSize = new System.Drawing.Size( 32, 32 );
            this._autoShutdownOnToggleButton.Checked = true;
            this._autoShutdownOnToggleButton.Click += new System.EventHandler( this._autoShutdownOnToggleButton_Click );
            this._autoShutdownOnToggleButton.DatabaseKey = "Setup.CheckboxSmall";
            this._autoShutdownOnToggleButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Menus;
            this._autoShutdownOnToggleButton.Hilighted = true;
            this._autoShutdownOnToggleButton.IdentifierForControl = null;
            this._autoShutdownOnToggleButton.Location = new System.Drawing.Point( 50, 100 );
            this._autoShutdownOnToggleButton.Name = "_autoShutdownOnToggleButton";
            this._autoShutdownOnToggleButton.SecureLogging = false;
            this._autoShutdownOnToggleButton.Size = new System.Drawing.Size( 660, 70 );
            this._autoShutdownOnToggleButton.StaticContentControl = true;
            this._autoShutdownOnToggleButton.TabIndex = 2;
            this._autoShutdownOnToggleButton.Text = "_autoStartupOffToggleButton";
            this._autoShutdownOnToggleButton.TextAlignLocked = false;
            this._autoShutdownOnToggleButton.TextColorKey = "Form.SmallButtonLabel";
            this._autoShutdownOnToggleButton.TextDatabaseKey = "Setup.AutoShutdownStartup";
            this._autoShutdownOnToggleButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Menus;
            this._autoShutdownOnToggleButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._autoShutdownOnToggleButton.TextMargin = 24;
            this._autoShutdownOnToggleButton.TextOpacity = ( (byte)( 255 ) );
            this._autoShutdownOnToggleButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._autoShutdownOnToggleButton.TextUseParentText = false;
            this._autoShutdownOnToggleButton.Trimming = System.Drawing.StringTrimming.Word;
            this._autoShutdownOnToggleButton.UseVisualStyleBackColor = true;
            // 
            // _dayLabel
            // 
            this._dayLabel.DatabaseKey = "FormSetupDateTime.Day";
            this._dayLabel.Font = new System.Drawing.Font( "Arial", 13F, System.Drawing.FontStyle.Bold );
            this._dayLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this._dayLabel.ForeColor = System.Drawing.Color.White;
            this._dayLabel.IdentifierForControl = null;
            this._dayLabel.Location = new System.Drawing.Point( 110, 170 );
            this._dayLabel.Name = "_dayLabel";
            this._dayLabel.Size = new System.Drawing.Size( 200, 70 );
            this._dayLabel.StaticContentControl = true;
            this._dayLabel.TabIndex = 3;
            this._dayLabel.Text = "Day";
            this._dayLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._dayLabel.TextAlignLocked = false;
            this._dayLabel.TextColorKey = null;
            this._dayLabel.TextDatabaseKey = "FormSetupDateTime.Day";
            this._dayLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this._dayLabel.TextMargin = 0;
            this._dayLabel.TextOpacity = ( (byte)( 255 ) );
            this._dayLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._dayLabel.TextUseParentText = true;
            this._dayLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _autoStartupLabel
            // 
            this._autoStartupLabel.DatabaseKey = "FormSetupAutoShutdownStartupXL.AutoStartup";
            this._autoStartupLabel.Font = new System.Drawing.Font( "Arial", 10F );
            this._autoStartupLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this._autoStartupLabel.ForeColor = System.Drawing.Color.White;
            this._autoStartupLabel.IdentifierForControl = null;
            this._autoStartupLabel.Location = new System.Drawing.Point( 330, 170 );
            this._autoStartupLabel.Name = "_autoStartupLabel";
            this._autoStartupLabel.Size = new System.Drawing.Size( 200, 70 );
            this._autoStartupLabel.StaticContentControl = true;
            this._autoStartupLabel.TabIndex = 4;
            this._autoStartupLabel.Text = "Auto Startup";
            this._autoStartupLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._autoStartupLabel.TextAlignLocked = false;
            this._autoStartupLabel.TextColorKey = null;
            this._autoStartupLabel.TextDatabaseKey = "FormSetupAutoShutdownStartupXL.AutoStartup";
            this._autoStartupLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this._autoStartupLabel.TextMargin = 0;
            this._autoStartupLabel.TextOpacity = ( (byte)( 255 ) );
            this._autoStartupLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._autoStartupLabel.TextUseParentText = true;
            this._autoStartupLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _autoShutdownLabel
            // 
            this._autoShutdownLabel.DatabaseKey = "FormSetupAutoShutdownStartupXL.AutoShutdown";
            this._autoShutdownLabel.Font = new System.Drawing.Font( "Arial", 10F );
            this._autoShutdownLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this._autoShutdownLabel.ForeColor = System.Drawing.Color.White;
            this._autoShutdownLabel.IdentifierForControl = null;
            this._autoShutdownLabel.Location = new System.Drawing.Point( 570, 170 );
            this._autoShutdownLabel.Name = "_autoShutdownLabel";
            this._autoShutdownLabel.Size = new System.Drawing.Size( 200, 70 );
            this._autoShutdownLabel.StaticContentControl = true;
            this._autoShutdownLabel.TabIndex = 5;
            this._autoShutdownLabel.Text = "Auto Shutdown";
            this._autoShutdownLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._autoShutdownLabel.TextAlignLocked = false;
            this._autoShutdownLabel.TextColorKey = null;
            this._autoShutdownLabel.TextDatabaseKey = "FormSetupAutoShutdownStartupXL.AutoShutdown";
            this._autoShutdownLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this._autoShutdownLabel.TextMargin = 0;
            this._autoShutdownLabel.TextOpacity = ( (byte)( 255 ) );
            this._autoShutdownLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._autoShutdownLabel.TextUseParentText = true;
            this._autoShutdownLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _sundayLabel
            // 
            this._sundayLabel.DatabaseKey = "Common.Day01";
            this._sundayLabel.Font = new System.Drawing.Font( "Arial", 10F );
            this._sundayLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._sundayLabel.ForeColor = System.Drawing.Color.White;
            this._sundayLabel.IdentifierForControl = null;
            this._sundayLabel.Location = new System.Drawing.Point( 110, 258 );
            this._sundayLabel.Name = "_sundayLabel";
            this._sundayLabel.Size = new System.Drawing.Size( 200, 70 );
            this._sundayLabel.StaticContentControl = true;
            this._sundayLabel.TabIndex = 6;
            this._sundayLabel.Text = "Sunday";
            this._sundayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._sundayLabel.TextAlignLocked = false;
            this._sundayLabel.TextColorKey = null;
            this._sundayLabel.TextDatabaseKey = "Common.Day01";
            this._sundayLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._sundayLabel.TextMargin = 0;
            this._sundayLabel.TextOpacity = ( (byte)( 255 ) );
            this._sundayLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._sundayLabel.TextUseParentText = true;
            this._sundayLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _sundayStartupField
            // 
            this._sundayStartupField.CaretBackgroundColor = System.Drawing.Color.White;
            this._sundayStartupField.CaretColor = System.Drawing.Color.Black;
            this._sundayStartupField.CaretHeight = 20;
            this._sundayStartupField.CaretPosition = 0;
            this._sundayStartupField.CaretWidth = 2;
            this._sundayStartupField.DatabaseKey = "Setup.TextFieldSmallUp";
            this._sundayStartupField.ForeColor = System.Drawing.Color.White;
            this._sundayStartupField.Location = new System.Drawing.Point( 330, 273 );
            this._sundayStartupField.Name = "_sundayStartupField";
            this._sundayStartupField.Size = new System.Drawing.Size( 120, 40 );
            this._sundayStartupField.SpaceWidth = 6;
            this._sundayStartupField.TabIndex = 7;
            this._sundayStartupField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._sundayStartupField.TextAlignLocked = false;
            this._sundayStartupField.TextColorKey = null;
            this._sundayStartupField.TextDatabaseKey = null;
            this._sundayStartupField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._sundayStartupField.TextMargin = 5;
            this._sundayStartupField.TextOpacity = ( (byte)( 255 ) );
            this._sundayStartupField.TextTrimming = System.Drawing.StringTrimming.Word;
            this._sundayStartupField.TextUseParentText = true;
            // 
            // _sundayShutdownField
            // 
            this._sundayShutdownField.CaretBackgroundColor = System.Drawing.Color.White;
            this._sundayShutdownField.CaretColor = System.Drawing.Color.Black;
            this._sundayShutdownField.CaretHeight = 20;
            this._sundayShutdownField.CaretPosition = 0;
            this._sundayShutdownField.CaretWidth = 2;
            this._sundayShutdownField.DatabaseKey = "Setup.TextFieldSmallUp";
            this._sundayShutdownField.ForeColor = System.Drawing.Color.White;
            this._sundayShutdownField.Location = new System.Drawing.Point( 570, 273 );
            this._sundayShutdownField.Name = "_sundayShutdownField";
            this._sundayShutdownField.Size = new System.Drawing.Size( 120, 40 );
            this._sundayShutdownField.SpaceWidth = 6;
            this._sundayShutdownField.TabIndex = 8;
            this._sundayShutdownField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._sundayShutdownField.TextAlignLocked = false;
            this._sundayShutdownField.TextColorKey = null;
            this._sundayShutdownField.TextDatabaseKey = null;
            this._sundayShutdownField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._sundayShutdownField.TextMargin = 5;
            this._sundayShutdownField.TextOpacity = ( (byte)( 255 ) );
            this._sundayShutdownField.TextTrimming = System.Drawing.StringTrimming.Word;
            this._sundayShutdownField.TextUseParentText = true;
            // 
            // _sundayButton
            // 
            this._sundayButton.ButtonSize = new System.Drawing.Size( 79, 79 );
            this._sundayButton.Checked = false;
            this._sundayButton.Click += new System.EventHandler( this._modify_Click );
            this._sundayButton.DatabaseKey = "TN6ImageCell.EditsNoEnlargements";
            this._sundayButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._sundayButton.Hilighted = false;
            this._sundayButton.IdentifierForControl = null;
            this._sundayButton.Location = new System.Drawing.Point( 750, 257 );
            this._sundayButton.Name = "_sundayButton";
            this._sundayButton.SecureLogging = false;
            this._sundayButton.Size = new System.Drawing.Size( 79, 79 );
            this._sundayButton.StaticContentControl = true;
            this._sundayButton.TabIndex = 31;
            this._sundayButton.Text = "Modify...";
            this._sundayButton.TextAlignLocked = false;
            this._sundayButton.TextColorKey = null;
            this._sundayButton.TextDatabaseKey = null;
            this._sundayButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._sundayButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._sundayButton.TextMargin = 0;
            this._sundayButton.TextOpacity = ( (byte)( 255 ) );
            this._sundayButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._sundayButton.TextUseParentText = false;
            this._sundayButton.Trimming = System.Drawing.StringTrimming.Word;
            this._sundayButton.UseVisualStyleBackColor = true;
            // 
            // _mondayLabel
            // 
            this._mondayLabel.DatabaseKey = "Common.Day02";
            this._mondayLabel.Font = new System.Drawing.Font( "Arial", 10F );
            this._mondayLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._mondayLabel.ForeColor = System.Drawing.Color.White;
            this._mondayLabel.IdentifierForControl = null;
            this._mondayLabel.Location = new System.Drawing.Point( 110, 330 );
            this._mondayLabel.Name = "_mondayLabel";
            this._mondayLabel.Size = new System.Drawing.Size( 200, 70 );
            this._mondayLabel.StaticContentControl = true;
            this._mondayLabel.TabIndex = 9;
            this._mondayLabel.Text = "Monday";
            this._mondayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._mondayLabel.TextAlignLocked = false;
            this._mondayLabel.TextColorKey = null;
            this._mondayLabel.TextDatabaseKey = "Common.Day02";
            this._mondayLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._mondayLabel.TextMargin = 0;
            this._mondayLabel.TextOpacity = ( (byte)( 255 ) );
            this._mondayLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._mondayLabel.TextUseParentText = true;
            this._mondayLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _mondayStartupField
            // 
            this._mondayStartupField.CaretBackgroundColor = System.Drawing.Color.White;
            this._mondayStartupField.CaretColor = System.Drawing.Color.Black;
            this._mondayStartupField.CaretHeight = 20;
            this._mondayStartupField.CaretPosition = 0;
            this._mondayStartupField.CaretWidth = 2;
            this._mondayStartupField.DatabaseKey = "Setup.TextFieldSmallUp";
            this._mondayStartupField.ForeColor = System.Drawing.Color.White;
            this._mondayStartupField.Location = new System.Drawing.Point( 330, 345 );
            this._mondayStartupField.Name = "_mondayStartupField";
            this._mondayStartupField.Size = new System.Drawing.Size( 120, 40 );
            this._mondayStartupField.SpaceWidth = 6;
            this._mondayStartupField.TabIndex = 10;
            this._mondayStartupField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._mondayStartupField.TextAlignLocked = false;
            this._mondayStartupField.TextColorKey = null;
            this._mondayStartupField.TextDatabaseKey = null;
            this._mondayStartupField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._mondayStartupField.TextMargin = 5;
            this._mondayStartupField.TextOpacity = ( (byte)( 255 ) );
            this._mondayStartupField.TextTrimming = System.Drawing.StringTrimming.Word;
            this._mondayStartupField.TextUseParentText = true;
            // 
            // _mondayShutdownField
            // 
            this._mondayShutdownField.CaretBackgroundColor = System.Drawing.Color.White;
            this._mondayShutdownField.CaretColor = System.Drawing.Color.Black;
            this._mondayShutdownField.CaretHeight = 20;
            this._mondayShutdownField.CaretPosition = 0;
            this._mondayShutdownField.CaretWidth = 2;
            this._mondayShutdownField.DatabaseKey = "Setup.TextFieldSmallUp";
            this._mondayShutdownField.ForeColor = System.Drawing.Color.White;
            this._mondayShutdownField.Location = new System.Drawing.Point( 570, 345 );
            this._mondayShutdownField.Name = "_mondayShutdownField";
            this._mondayShutdownField.Size = new System.Drawing.Size( 120, 40 );
            this._mondayShutdownField.SpaceWidth = 6;
            this._mondayShutdownField.TabIndex = 11;
            this._mondayShutdownField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._mondayShutdownField.TextAlignLocked = false;
            this._mondayShutdownField.TextColorKey = null;
            this._mondayShutdownField.TextDatabaseKey = null;
            this._mondayShutdownField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._mondayShutdownField.TextMargin = 5;
            this._mondayShutdownField.TextOpacity = ( (byte)( 255 ) );
            this._mondayShutdownField.TextTrimming = System.Drawing.StringTrimming.Word;
            this._mondayShutdownField.TextUseParentText = true;
            // 
            // _mondayButton
            // 
            this._mondayButton.ButtonSize = new System.Drawing.Size( 79, 79 );
            this._mondayButton.Checked = false;
            this._mondayButton.Click += new System.EventHandler( this._modify_Click );
            this._mondayButton.DatabaseKey = "TN6ImageCell.EditsNoEnlargements";
            this._mondayButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._mondayButton.Hilighted = false;
            this._mondayButton.IdentifierForControl = null;
            this._mondayButton.Location = new System.Drawing.Point( 750, 329 );
            this._mondayButton.Name = "_mondayButton";
            this._mondayButton.SecureLogging = false;
            this._mondayButton.Size = new System.Drawing.Size( 79, 79 );
            this._mondayButton.StaticContentControl = true;
            this._mondayButton.TabIndex = 32;
            this._mondayButton.Text = "Modify...";
            this._mondayButton.TextAlignLocked = false;
            this._mondayButton.TextColorKey = null;
            this._mondayButton.TextDatabaseKey = null;
            this._mondayButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._mondayButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._mondayButton.TextMargin = 0;
            this._mondayButton.TextOpacity = ( (byte)( 255 ) );
            this._mondayButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._mondayButton.TextUseParentText = false;
            this._mondayButton.Trimming = System.Drawing.StringTrimming.Word;
            this._mondayButton.UseVisualStyleBackColor = true;
            // 
            // _tuesdayLabel
            // 
            this._tuesdayLabel.DatabaseKey = "Common.Day03";
            this._tuesdayLabel.Font = new System.Drawing.Font( "Arial", 10F );
            this._tuesdayLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._tuesdayLabel.ForeColor = System.Drawing.Color.White;
            this._tuesdayLabel.IdentifierForControl = null;
            this._tuesdayLabel.Location = new System.Drawing.Point( 110, 402 );
            this._tuesdayLabel.Name = "_tuesdayLabel";
            this._tuesdayLabel.Size = new System.Drawing.Size( 200, 70 );
            this._tuesdayLabel.StaticContentControl = true;
            this._tuesdayLabel.TabIndex = 12;
            this._tuesdayLabel.Text = "Tuesday";
            this._tuesdayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._tuesdayLabel.TextAlignLocked = false;
            this._tuesdayLabel.TextColorKey = null;
            this._tuesdayLabel.TextDatabaseKey = "Common.Day03";
            this._tuesdayLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._tuesdayLabel.TextMargin = 0;
            this._tuesdayLabel.TextOpacity = ( (byte)( 255 ) );
            this._tuesdayLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._tuesdayLabel.TextUseParentText = true;
            this._tuesdayLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _tuesdayStartupField
            // 
            this._tuesdayStartupField.CaretBackgroundColor = System.Drawing.Color.White;
            this._tuesdayStartupField.CaretColor = System.Drawing.Color.Black;
            this._tuesdayStartupField.CaretHeight = 20;
            this._tuesdayStartupField.CaretPosition = 0;
            this._tuesdayStartupField.CaretWidth = 2;
            this._tuesdayStartupField.DatabaseKey = "Setup.TextFieldSmallUp";
            this._tuesdayStartupField.ForeColor = System.Drawing.Color.White;
            this._tuesdayStartupField.Location = new System.Drawing.Point( 330, 417 );
            this._tuesdayStartupField.Name = "_tuesdayStartupField";
            this._tuesdayStartupField.Size = new System.Drawing.Size( 120, 40 );
            this._tuesdayStartupField.SpaceWidth = 6;
            this._tuesdayStartupField.TabIndex = 13;
            this._tuesdayStartupField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._tuesdayStartupField.TextAlignLocked = false;
            this._tuesdayStartupField.TextColorKey = null;
            this._tuesdayStartupField.TextDatabaseKey = null;
            this._tuesdayStartupField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._tuesdayStartupField.TextMargin = 5;
            this._tuesdayStartupField.TextOpacity = ( (byte)( 255 ) );
            this._tuesdayStartupField.TextTrimming = System.Drawing.StringTrimming.Word;
            this._tuesdayStartupField.TextUseParentText = true;
            // 
            // _tuesdayShutdownField
            // 
            this._tuesdayShutdownField.CaretBackgroundColor = System.Drawing.Color.White;
            this._tuesdayShutdownField.CaretColor = System.Drawing.Color.Black;
            this._tuesdayShutdownField.CaretHeight = 20;
            this._tuesdayShutdownField.CaretPosition = 0;
            this._tuesdayShutdownField.CaretWidth = 2;
            this._tuesdayShutdownField.DatabaseKey = "Setup.TextFieldSmallUp";
            this._tuesdayShutdownField.ForeColor = System.Drawing.Color.White;
            this._tuesdayShutdownField.Location = new System.Drawing.Point( 570, 417 );
            this._tuesdayShutdownField.Name = "_tuesdayShutdownField";
            this._tuesdayShutdownField.Size = new System.Drawing.Size( 120, 40 );
            this._tuesdayShutdownField.SpaceWidth = 6;
            this._tuesdayShutdownField.TabIndex = 14;
            this._tuesdayShutdownField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._tuesdayShutdownField.TextAlignLocked = false;
            this._tuesdayShutdownField.TextColorKey = null;
            this._tuesdayShutdownField.TextDatabaseKey = null;
            this._tuesdayShutdownField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._tuesdayShutdownField.TextMargin = 5;
            this._tuesdayShutdownField.TextOpacity = ( (byte)( 255 ) );
            this._tuesdayShutdownField.TextTrimming = System.Drawing.StringTrimming.Word;
            this._tuesdayShutdownField.TextUseParentText = true;
            // 
            // _tuesdayButton
            // 
            this._tuesdayButton.ButtonSize = new System.Drawing.Size( 79, 79 );
            this._tuesdayButton.Checked = false;
            this._tuesdayButton.Click += new System.EventHandler( this._modify_Click );
            this._tuesdayButton.DatabaseKey = "TN6ImageCell.EditsNoEnlargements";
            this._tuesdayButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._tuesdayButton.Hilighted = false;
            this._tuesdayButton.IdentifierForControl = null;
            this._tuesdayButton.Location = new System.Drawing.Point( 750, 401 );
            this._tuesdayButton.Name = "_tuesdayButton";
            this._tuesdayButton.SecureLogging = false;
            this._tuesdayButton.Size = new System.Drawing.Size( 79, 79 );
            this._tuesdayButton.StaticContentControl = true;
            this._tuesdayButton.TabIndex = 33;
            this._tuesdayButton.Text = "Modify...";
            this._tuesdayButton.TextAlignLocked = false;
            this._tuesdayButton.TextColorKey = null;
            this._tuesdayButton.TextDatabaseKey = null;
            this._tuesdayButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._tuesdayButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._tuesdayButton.TextMargin = 0;
            this._tuesdayButton.TextOpacity = ( (byte)( 255 ) );
            this._tuesdayButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._tuesdayButton.TextUseParentText = false;
            this._tuesdayButton.Trimming = System.Drawing.StringTrimming.Word;
            this._tuesdayButton.UseVisualStyleBackColor = true;
            // 
            // _wednesdayLabel
            // 
            this._wednesdayLabel.DatabaseKey = "Common.Day04";
            this._wednesdayLabel.Font = new System.Drawing.Font( "Arial", 10F );
            this._wednesdayLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._wednesdayLabel.ForeColor = System.Drawing.Color.White;
            this._wednesdayLabel.IdentifierForControl = null;
            this._wednesdayLabel.Location = new System.Drawing.Point( 110, 474 );
            this._wednesdayLabel.Name = "_wednesdayLabel";
            this._wednesdayLabel.Size = new System.Drawing.Size( 200, 70 );
            this._wednesdayLabel.StaticContentControl = true;
            this._wednesdayLabel.TabIndex = 15;
            this._wednesdayLabel.Text = "Wednesday";
            this._wednesdayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._wednesdayLabel.TextAlignLocked = false;
            this._wednesdayLabel.TextColorKey = null;
            this._wednesdayLabel.TextDatabaseKey = "Common.Day04";
            this._wednesdayLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._wednesdayLabel.TextMargin = 0;
            this._wednesdayLabel.TextOpacity = ( (byte)( 255 ) );
            this._wednesdayLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._wednesdayLabel.TextUseParentText = true;
            this._wednesdayLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _wednesdayStartupField
            // 
            this._wednesdayStartupField.CaretBackgroundColor = System.Drawing.Color.White;
            this._wednesdayStartupField.CaretColor = System.Drawing.Color.Black;
            this._wednesdayStartupField.CaretHeight = 20;
            this._wednesdayStartupField.CaretPosition = 0;
            this._wednesdayStartupField.CaretWidth = 2;
            this._wednesdayStartupField.DatabaseKey = "Setup.TextFieldSmallUp";
            this._wednesdayStartupField.ForeColor = System.Drawing.Color.White;
            this._wednesdayStartupField.Location = new System.Drawing.Point( 330, 489 );
            this._wednesdayStartupField.Name = "_wednesdayStartupField";
            this._wednesdayStartupField.Size = new System.Drawing.Size( 120, 40 );
            this._wednesdayStartupField.SpaceWidth = 6;
            this._wednesdayStartupField.TabIndex = 16;
            this._wednesdayStartupField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._wednesdayStartupField.TextAlignLocked = false;
            this._wednesdayStartupField.TextColorKey = null;
            this._wednesdayStartupField.TextDatabaseKey = null;
            this._wednesdayStartupField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._wednesdayStartupField.TextMargin = 5;
            this._wednesdayStartupField.TextOpacity = ( (byte)( 255 ) );
            this._wednesdayStartupField.TextTrimming = System.Drawing.StringTrimming.Word;
            this._wednesdayStartupField.TextUseParentText = true;
            // 
            // _wednesdayShutdownField
            // 
            this._wednesdayShutdownField.CaretBackgroundColor = System.Drawing.Color.White;
            this._wednesdayShutdownField.CaretColor = System.Drawing.Color.Black;
            this._wednesdayShutdownField.CaretHeight = 20;
            this._wednesdayShutdownField.CaretPosition = 0;
            this._wednesdayShutdownField.CaretWidth = 2;
            this._wednesdayShutdownField.DatabaseKey = "Setup.TextFieldSmallUp";
            this._wednesdayShutdownField.ForeColor = System.Drawing.Color.White;
            this._wednesdayShutdownField.Location = new System.Drawing.Point( 570, 489 );
            this._wednesdayShutdownField.Name = "_wednesdayShutdownField";
            this._wednesdayShutdownField.Size = new System.Drawing.Size( 120, 40 );
            this._wednesdayShutdownField.SpaceWidth = 6;
            this._wednesdayShutdownField.TabIndex = 17;
            this._wednesdayShutdownField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._wednesdayShutdownField.TextAlignLocked = false;
            this._wednesdayShutdownField.TextColorKey = null;
            this._wednesdayShutdownField.TextDatabaseKey = null;
            this._wednesdayShutdownField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._wednesdayShutdownField.TextMargin = 5;
            this._wednesdayShutdownField.TextOpacity = ( (byte)( 255 ) );
            this._wednesdayShutdownField.TextTrimming = System.Drawing.StringTrimming.Word;
            this._wednesdayShutdownField.TextUseParentText = true;
            // 
            // _wednesdayButton
            // 
            this._wednesdayButton.ButtonSize = new System.Drawing.Size( 79, 79 );
            this._wednesdayButton.Checked = false;
            this._wednesdayButton.Click += new System.EventHandler( this._modify_Click );
            this._wednesdayButton.DatabaseKey = "TN6ImageCell.EditsNoEnlargements";
            this._wednesdayButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._wednesdayButton.Hilighted = false;
            this._wednesdayButton.IdentifierForControl = null;
            this._wednesdayButton.Location = new System.Drawing.Point( 750, 473 );
            this._wednesdayButton.Name = "_wednesdayButton";
            this._wednesdayButton.SecureLogging = false;
            this._wednesdayButton.Size = new System.Drawing.Size( 79, 79 );
            this._wednesdayButton.StaticContentControl = true;
            this._wednesdayButton.TabIndex = 34;
            this._wednesdayButton.Text = "Modify...";
            this._wednesdayButton.TextAlignLocked = false;
            this._wednesdayButton.TextColorKey = null;
            this._wednesdayButton.TextDatabaseKey = null;
            this._wednesdayButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._wednesdayButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._wednesdayButton.TextMargin = 0;
            this._wednesdayButton.TextOpacity = ( (byte)( 255 ) );
            this._wednesdayButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._wednesdayButton.TextUseParentText = false;
            this._wednesdayButton.Trimming = System.Drawing.StringTrimming.Word;
            this._wednesdayButton.UseVisualStyleBackColor = true;
            // 
            // _thursdayLabel
            // 
            this._thursdayLabel.DatabaseKey = "Common.Day05";
            this._thursdayLabel.Font = new System.Drawing.Font( "Arial", 10F );
            this._thursdayLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._thursdayLabel.ForeColor = System.Drawing.Color.White;
            this._thursdayLabel.IdentifierForControl = null;
            this._thursdayLabel.Location = new System.Drawing.Point( 110, 546 );
            this._thursdayLabel.Name = "_thursdayLabel";
            this._thursdayLabel.Size = new System.Drawing.Size( 200, 70 );
            this._thursdayLabel.StaticContentControl = true;
            this._thursdayLabel.TabIndex = 18;
            this._thursdayLabel.Text = "Thursday";
            this._thursdayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._thursdayLabel.TextAlignLocked = false;
            this._thursdayLabel.TextColorKey = null;
            this._thursdayLabel.TextDatabaseKey = "Common.Day05";
            this._thursdayLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._thursdayLabel.TextMargin = 0;
            this._thursdayLabel.TextOpacity = ( (byte)( 255 ) );
            this._thursdayLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._thursdayLabel.TextUseParentText = true;
            this._thursdayLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _thursdayStartupField
            // 
            this._thursdayStartupField.CaretBackgroundColor = System.Drawing.Color.White;
            this._thursdayStartupField.CaretColor = System.Drawing.Color.Black;
            this._thursdayStartupField.CaretHeight = 20;
            this._thursdayStartupField.CaretPosition = 0;
            this._thursdayStartupField.CaretWidth = 2;
            this._thursdayStartupField.DatabaseKey = "Setup.TextFieldSmallUp";
            this._thursdayStartupField.ForeColor = System.Drawing.Color.White;
            this._thursdayStartupField.Location = new System.Drawing.Point( 330, 561 );
            this._thursdayStartupField.Name = "_thursdayStartupField";
            this._thursdayStartupField.Size = new System.Drawing.Size( 120, 40 );
            this._thursdayStartupField.SpaceWidth = 6;
            this._thursdayStartupField.TabIndex = 19;
            this._thursdayStartupField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._thursdayStartupField.TextAlignLocked = false;
            this._thursdayStartupField.TextColorKey = null;
            this._thursdayStartupField.TextDatabaseKey = null;
            this._thursdayStartupField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._thursdayStartupField.TextMargin = 5;
            this._thursdayStartupField.TextOpacity = ( (byte)( 255 ) );
            this._thursdayStartupField.TextTrimming = System.Drawing.StringTrimming.Word;
            this._thursdayStartupField.TextUseParentText = true;
            // 
            // _thursdayShutdownField
            // 
            this._thursdayShutdownField.CaretBackgroundColor = System.Drawing.Color.White;
            this._thursdayShutdownField.CaretColor = System.Drawing.Color.Black;
            this._thursdayShutdownField.CaretHeight = 20;
            this._thursdayShutdownField.CaretPosition = 0;
            this._thursdayShutdownField.CaretWidth = 2;
            this._thursdayShutdownField.DatabaseKey = "Setup.TextFieldSmallUp";
            this._thursdayShutdownField.ForeColor = System.Drawing.Color.White;
            this._thursdayShutdownField.Location = new System.Drawing.Point( 570, 561 );
            this._thursdayShutdownField.Name = "_thursdayShutdownField";
            this._thursdayShutdownField.Size = new System.Drawing.Size( 120, 40 );
            this._thursdayShutdownField.SpaceWidth = 6;
            this._thursdayShutdownField.TabIndex = 20;
            this._thursdayShutdownField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._thursdayShutdownField.TextAlignLocked = false;
            this._thursdayShutdownField.TextColorKey = null;
            this._thursdayShutdownField.TextDatabaseKey = null;
            this._thursdayShutdownField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._thursdayShutdownField.TextMargin = 5;
            this._thursdayShutdownField.TextOpacity = ( (byte)( 255 ) );
            this._thursdayShutdownField.TextTrimming = System.Drawing.StringTrimming.Word;
            this._thursdayShutdownField.TextUseParentText = true;
            // 
            // _thursdayButton
            // 
            this._thursdayButton.ButtonSize = new System.Drawing.Size( 79, 79 );
            this._thursdayButton.Checked = false;
            this._thursdayButton.Click += new System.EventHandler( this._modify_Click );
            this._thursdayButton.DatabaseKey = "TN6ImageCell.EditsNoEnlargements";
            this._thursdayButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._thursdayButton.Hilighted = false;
            this._thursdayButton.IdentifierForControl = null;
            this._thursdayButton.Location = new System.Drawing.Point( 750, 545 );
            this._thursdayButton.Name = "_thursdayButton";
            this._thursdayButton.SecureLogging = false;
            this._thursdayButton.Size = new System.Drawing.Size( 79, 79 );
            this._thursdayButton.StaticContentControl = true;
            this._thursdayButton.TabIndex = 35;
            this._thursdayButton.Text = "Modify...";
            this._thursdayButton.TextAlignLocked = false;
            this._thursdayButton.TextColorKey = null;
            this._thursdayButton.TextDatabaseKey = null;
            this._thursdayButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._thursdayButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._thursdayButton.TextMargin = 0;
            this._thursdayButton.TextOpacity = ( (byte)( 255 ) );
            this._thursdayButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._thursdayButton.TextUseParentText = false;
            this._thursdayButton.Trimming = System.Drawing.StringTrimming.Word;
            this._thursdayButton.UseVisualStyleBackColor = true;
            // 
            // _fridayLabel
            // 
            this._fridayLabel.DatabaseKey = "Common.Day06";
            this._fridayLabel.Font = new System.Drawing.Font( "Arial", 10F );
            this._fridayLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._fridayLabel.ForeColor = System.Drawing.Color.White;
            this._fridayLabel.IdentifierForControl = null;
            this._fridayLabel.Location = new System.Drawing.Point( 110, 618 );
            this._fridayLabel.Name = "_fridayLabel";
            this._fridayLabel.Size = new System.Drawing.Size( 200, 70 );
            this._fridayLabel.StaticContentControl = true;
            this._fridayLabel.TabIndex = 21;
            this._fridayLabel.Text = "Friday";
            this._fridayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._fridayLabel.TextAlignLocked = false;
            this._fridayLabel.TextColorKey = null;
            this._fridayLabel.TextDatabaseKey = "Common.Day06";
            this._fridayLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._fridayLabel.TextMargin = 0;
            this._fridayLabel.TextOpacity = ( (byte)( 255 ) );
            this._fridayLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._fridayLabel.TextUseParentText = true;
            this._fridayLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _fridayStartupField
            // 
            this._fridayStartupField.CaretBackgroundColor = System.Drawing.Color.White;
            this._fridayStartupField.CaretColor = System.Drawing.Color.Black;
            this._fridayStartupField.CaretHeight = 20;
            this._fridayStartupField.CaretPosition = 0;
            this._fridayStartupField.CaretWidth = 2;
            this._fridayStartupField.DatabaseKey = "Setup.TextFieldSmallUp";
            this._fridayStartupField.ForeColor = System.Drawing.Color.White;
            this._fridayStartupField.Location = new System.Drawing.Point( 330, 633 );
            this._fridayStartupField.Name = "_fridayStartupField";
            this._fridayStartupField.Size = new System.Drawing.Size( 120, 40 );
            this._fridayStartupField.SpaceWidth = 6;
            this._fridayStartupField.TabIndex = 22;
            this._fridayStartupField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._fridayStartupField.TextAlignLocked = false;
            this._fridayStartupField.TextColorKey = null;
            this._fridayStartupField.TextDatabaseKey = null;
            this._fridayStartupField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._fridayStartupField.TextMargin = 5;
            this._fridayStartupField.TextOpacity = ( (byte)( 255 ) );
            this._fridayStartupField.TextTrimming = System.Drawing.StringTrimming.Word;
            this._fridayStartupField.TextUseParentText = true;
            // 
            // _fridayShutdownField
            // 
            this._fridayShutdownField.CaretBackgroundColor = System.Drawing.Color.White;
            this._fridayShutdownField.CaretColor = System.Drawing.Color.Black;
            this._fridayShutdownField.CaretHeight = 20;
            this._fridayShutdownField.CaretPosition = 0;
            this._fridayShutdownField.CaretWidth = 2;
            this._fridayShutdownField.DatabaseKey = "Setup.TextFieldSmallUp";
            this._fridayShutdownField.ForeColor = System.Drawing.Color.White;
            this._fridayShutdownField.Location = new System.Drawing.Point( 570, 633 );
            this._fridayShutdownField.Name = "_fridayShutdownField";
            this._fridayShutdownField.Size = new System.Drawing.Size( 120, 40 );
            this._fridayShutdownField.SpaceWidth = 6;
            this._fridayShutdownField.TabIndex = 23;
            this._fridayShutdownField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._fridayShutdownField.TextAlignLocked = false;
            this._fridayShutdownField.TextColorKey = null;
            this._fridayShutdownField.TextDatabaseKey = null;
            this._fridayShutdownField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._fridayShutdownField.TextMargin = 5;
            this._fridayShutdownField.TextOpacity = ( (byte)( 255 ) );
            this._fridayShutdownField.TextTrimming = System.Drawing.StringTrimming.Word;
            this._fridayShutdownField.TextUseParentText = true;
            // 
            // _fridayButton
            // 
            this._fridayButton.ButtonSize = new System.Drawing.Size( 79, 79 );
            this._fridayButton.Checked = false;
            this._fridayButton.Click += new System.EventHandler( this._modify_Click );
            this._fridayButton.DatabaseKey = "TN6ImageCell.EditsNoEnlargements";
            this._fridayButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._fridayButton.Hilighted = false;
            this._fridayButton.IdentifierForControl = null;
            this._fridayButton.Location = new System.Drawing.Point( 750, 617 );
            this._fridayButton.Name = "_fridayButton";
            this._fridayButton.SecureLogging = false;
            this._fridayButton.Size = new System.Drawing.Size( 79, 79 );
            this._fridayButton.StaticContentControl = true;
            this._fridayButton.TabIndex = 36;
            this._fridayButton.Text = "Modify...";
            this._fridayButton.TextAlignLocked = false;
            this._fridayButton.TextColorKey = null;
            this._fridayButton.TextDatabaseKey = null;
            this._fridayButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._fridayButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._fridayButton.TextMargin = 0;
            this._fridayButton.TextOpacity = ( (byte)( 255 ) );
            this._fridayButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._fridayButton.TextUseParentText = false;
            this._fridayButton.Trimming = System.Drawing.StringTrimming.Word;
            this._fridayButton.UseVisualStyleBackColor = true;
            // 
            // _saturdayLabel
            // 
            this._saturdayLabel.DatabaseKey = "Common.Day07";
            this._saturdayLabel.Font = new System.Drawing.Font( "Arial", 10F );
            this._saturdayLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._saturdayLabel.ForeColor = System.Drawing.Color.White;
            this._saturdayLabel.IdentifierForControl = null;
            this._saturdayLabel.Location = new System.Drawing.Point( 110, 690 );
            this._saturdayLabel.Name = "_saturdayLabel";
            this._saturdayLabel.Size = new System.Drawing.Size( 200, 70 );
            this._saturdayLabel.StaticContentControl = true;
            this._saturdayLabel.TabIndex = 24;
            this._saturdayLabel.Text = "Saturday";
            this._saturdayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._saturdayLabel.TextAlignLocked = false;
            this._saturdayLabel.TextColorKey = null;
            this._saturdayLabel.TextDatabaseKey = "Common.Day07";
            this._saturdayLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._saturdayLabel.TextMargin = 0;
            this._saturdayLabel.TextOpacity = ( (byte)( 255 ) );
            this._saturdayLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._saturdayLabel.TextUseParentText = true;
            this._saturdayLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _saturdayStartupField
            // 
            this._saturdayStartupField.CaretBackgroundColor = System.Drawing.Color.White;
            this._saturdayStartupField.CaretColor = System.Drawing.Color.Black;
            this._saturdayStartupField.CaretHeight = 20;
            this._saturdayStartupField.CaretPosition = 0;
            this._saturdayStartupField.CaretWidth = 2;
            this._saturdayStartupField.DatabaseKey = "Setup.TextFieldSmallUp";
            this._saturdayStartupField.ForeColor = System.Drawing.Color.White;
            this._saturdayStartupField.Location = new System.Drawing.Point( 330, 705 );
            this._saturdayStartupField.Name = "_saturdayStartupField";
            this._saturdayStartupField.Size = new System.Drawing.Size( 120, 40 );
            this._saturdayStartupField.SpaceWidth = 6;
            this._saturdayStartupField.TabIndex = 25;
            this._saturdayStartupField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._saturdayStartupField.TextAlignLocked = false;
            this._saturdayStartupField.TextColorKey = null;
            this._saturdayStartupField.TextDatabaseKey = null;
            this._saturdayStartupField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._saturdayStartupField.TextMargin = 5;
            this._saturdayStartupField.TextOpacity = ( (byte)( 255 ) );
            this._saturdayStartupField.TextTrimming = System.Drawing.StringTrimming.Word;
            this._saturdayStartupField.TextUseParentText = true;
            // 
            // _saturdayShutdownField
            // 
            this._saturdayShutdownField.CaretBackgroundColor = System.Drawing.Color.White;
            this._saturdayShutdownField.CaretColor = System.Drawing.Color.Black;
            this._saturdayShutdownField.CaretHeight = 20;
            this._saturdayShutdownField.CaretPosition = 0;
            this._saturdayShutdownField.CaretWidth = 2;
            this._saturdayShutdownField.DatabaseKey = "Setup.TextFieldSmallUp";
            this._saturdayShutdownField.ForeColor = System.Drawing.Color.White;
            this._saturdayShutdownField.Location = new System.Drawing.Point( 570, 705 );
            this._saturdayShutdownField.Name = "_saturdayShutdownField";
            this._saturdayShutdownField.Size = new System.Drawing.Size( 120, 40 );
            this._saturdayShutdownField.SpaceWidth = 6;
            this._saturdayShutdownField.TabIndex = 26;
            this._saturdayShutdownField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._saturdayShutdownField.TextAlignLocked = false;
            this._saturdayShutdownField.TextColorKey = null;
            this._saturdayShutdownField.TextDatabaseKey = null;
            this._saturdayShutdownField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._saturdayShutdownField.TextMargin = 5;
            this._saturdayShutdownField.TextOpacity = ( (byte)( 255 ) );
            this._saturdayShutdownField.TextTrimming = System.Drawing.StringTrimming.Word;
            this._saturdayShutdownField.TextUseParentText = true;
            // 
            // _saturdayButton
            // 
            this._saturdayButton.ButtonSize = new System.Drawing.Size( 79, 79 );
            this._saturdayButton.Checked = false;
            this._saturdayButton.Click += new System.EventHandler( this._modify_Click );
            this._saturdayButton.DatabaseKey = "TN6ImageCell.EditsNoEnlargements";
            this._saturdayButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._saturdayButton.Hilighted = false;
            this._saturdayButton.IdentifierForControl = null;
            this._saturdayButton.Location = new System.Drawing.Point( 750, 689 );
            this._saturdayButton.Name = "_saturdayButton";
            this._saturdayButton.SecureLogging = false;
            this._saturdayButton.Size = new System.Drawing.Size( 79, 79 );
            this._saturdayButton.StaticContentControl = true;
            this._saturdayButton.TabIndex = 37;
            this._saturdayButton.Text = "Modify...";
            this._saturdayButton.TextAlignLocked = false;
            this._saturdayButton.TextColorKey = null;
            this._saturdayButton.TextDatabaseKey = null;
            this._saturdayButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._saturdayButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._saturdayButton.TextMargin = 0;
            this._saturdayButton.TextOpacity = ( (byte)( 255 ) );
            this._saturdayButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._saturdayButton.TextUseParentText = false;
            this._saturdayButton.Trimming = System.Drawing.StringTrimming.Word;
            this._saturdayButton.UseVisualStyleBackColor = true;
            // 
            // _clockLabel
            // 
            this._clockLabel.DatabaseKey = "FormSetupAutoShutdownStartupXL.Clock";
            this._clockLabel.Font = new System.Drawing.Font( "Arial", 10F );
            this._clockLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this._clockLabel.ForeColor = System.Drawing.Color.White;
            this._clockLabel.IdentifierForControl = null;
            this._clockLabel.Location = new System.Drawing.Point( 850, 270 );
            this._clockLabel.Name = "_clockLabel";
            this._clockLabel.Size = new System.Drawing.Size( 170, 50 );
            this._clockLabel.StaticContentControl = true;
            this._clockLabel.TabIndex = 27;
            this._clockLabel.Text = "Clock";
            this._clockLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._clockLabel.TextAlignLocked = false;
            this._clockLabel.TextColorKey = null;
            this._clockLabel.TextDatabaseKey = "FormSetupAutoShutdownStartupXL.Clock";
            this._clockLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this._clockLabel.TextMargin = 0;
            this._clockLabel.TextOpacity = ( (byte)( 255 ) );
            this._clockLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._clockLabel.TextUseParentText = true;
            this._clockLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _twelveHourButton
            // 
            this._twelveHourButton.Checked = false;
            this._twelveHourButton.DatabaseKey = "Common.Radio";
            this._twelveHourButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Buttons;
            this._twelveHourButton.Hilighted = false;
            this._twelveHourButton.IdentifierForControl = null;
            this._twelveHourButton.Location = new System.Drawing.Point( 850, 330 );
            this._twelveHourButton.Name = "_twelveHourButton";
            this._twelveHourButton.SecureLogging = false;
            this._twelveHourButton.Size = new System.Drawing.Size( 62, 62 );
            this._twelveHourButton.StaticContentControl = true;
            this._twelveHourButton.TabIndex = 28;
            this._twelveHourButton.Text = "Twelve Hour Button";
            this._twelveHourButton.TextAlignLocked = false;
            this._twelveHourButton.TextColorKey = null;
            this._twelveHourButton.TextDatabaseKey = null;
            this._twelveHourButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Buttons;
            this._twelveHourButton.TextMargin = 0;
            this._twelveHourButton.TextOpacity = ( (byte)( 255 ) );
            this._twelveHourButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._twelveHourButton.TextUseParentText = false;
            this._twelveHourButton.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _twelveHourLabel
            // 
            this._twelveHourLabel.DatabaseKey = "FormSetupAutoShutdownStartupXL.TwelveHour";
            this._twelveHourLabel.Font = new System.Drawing.Font( "Arial", 13F, System.Drawing.FontStyle.Bold );
            this._twelveHourLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._twelveHourLabel.ForeColor = System.Drawing.Color.White;
            this._twelveHourLabel.IdentifierForControl = null;
            this._twelveHourLabel.Location = new System.Drawing.Point( 920, 330 );
            this._twelveHourLabel.Name = "_twelveHourLabel";
            this._twelveHourLabel.Size = new System.Drawing.Size( 100, 62 );
            this._twelveHourLabel.StaticContentControl = true;
            this._twelveHourLabel.TabIndex = 31;
            this._twelveHourLabel.Text = "12 Hour";
            this._twelveHourLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._twelveHourLabel.TextAlignLocked = false;
            this._twelveHourLabel.TextColorKey = null;
            this._twelveHourLabel.TextDatabaseKey = "FormSetupAutoShutdownStartupXL.TwelveHour";
            this._twelveHourLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._twelveHourLabel.TextMargin = 0;
            this._twelveHourLabel.TextOpacity = ( (byte)( 255 ) );
            this._twelveHourLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._twelveHourLabel.TextUseParentText = true;
            this._twelveHourLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _twentyFourHourButton
            // 
            this._twentyFourHourButton.Checked = false;
            this._twentyFourHourButton.DatabaseKey = "Common.Radio";
            this._twentyFourHourButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Buttons;
            this._twentyFourHourButton.Hilighted = false;
            this._twentyFourHourButton.IdentifierForControl = null;
            this._twentyFourHourButton.Location = new System.Drawing.Point( 850, 410 );
            this._twentyFourHourButton.Name = "_twentyFourHourButton";
            this._twentyFourHourButton.SecureLogging = false;
            this._twentyFourHourButton.Size = new System.Drawing.Size( 62, 62 );
            this._twentyFourHourButton.StaticContentControl = true;
            this._twentyFourHourButton.TabIndex = 29;
            this._twentyFourHourButton.Text = "Twenty Four Hour Button";
            this._twentyFourHourButton.TextAlignLocked = false;
            this._twentyFourHourButton.TextColorKey = null;
            this._twentyFourHourButton.TextDatabaseKey = null;
            this._twentyFourHourButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Buttons;
            this._twentyFourHourButton.TextMargin = 0;
            this._twentyFourHourButton.TextOpacity = ( (byte)( 255 ) );
            this._twentyFourHourButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._twentyFourHourButton.TextUseParentText = false;
            this._twentyFourHourButton.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _twentyFourHourLabel
            // 
            this._twentyFourHourLabel.DatabaseKey = "FormSetupAutoShutdownStartupXL.TwentyFourHour";
            this._twentyFourHourLabel.Font = new System.Drawing.Font( "Arial", 13F, System.Drawing.FontStyle.Bold );
            this._twentyFourHourLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._twentyFourHourLabel.ForeColor = System.Drawing.Color.White;
            this._twentyFourHourLabel.IdentifierForControl = null;
            this._twentyFourHourLabel.Location = new System.Drawing.Point( 920, 410 );
            this._twentyFourHourLabel.Name = "_twentyFourHourLabel";
            this._twentyFourHourLabel.Size = new System.Drawing.Size( 100, 62 );
            this._twentyFourHourLabel.StaticContentControl = true;
            this._twentyFourHourLabel.TabIndex = 31;
            this._twentyFourHourLabel.Text = "24 Hour";
            this._twentyFourHourLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._twentyFourHourLabel.TextAlignLocked = false;
            this._twentyFourHourLabel.TextColorKey = null;
            this._twentyFourHourLabel.TextDatabaseKey = "FormSetupAutoShutdownStartupXL.TwentyFourHour";
            this._twentyFourHourLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Section;
            this._twentyFourHourLabel.TextMargin = 0;
            this._twentyFourHourLabel.TextOpacity = ( (byte)( 255 ) );
            this._twentyFourHourLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._twentyFourHourLabel.TextUseParentText = true;
            this._twentyFourHourLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _enableSleepMode
            // 
            this._enableSleepMode.ButtonClickTogglesHighlight = true;
            this._enableSleepMode.ButtonSize = new System.Drawing.Size( 32, 32 );
            this._enableSleepMode.Checked = true;
            this._enableSleepMode.Click += new System.EventHandler( this._enableSleepMode_Click );
            this._enableSleepMode.DatabaseKey = "Setup.CheckboxSmall";
            this._enableSleepMode.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Menus;
            this._enableSleepMode.Hilighted = true;
            this._enableSleepMode.IdentifierForControl = null;
            this._enableSleepMode.Location = new System.Drawing.Point( 850, 490 );
            this._enableSleepMode.Name = "_enableSleepMode";
            this._enableSleepMode.SecureLogging = false;
            this._enableSleepMode.Size = new System.Drawing.Size( 170, 70 );
            this._enableSleepMode.StaticContentControl = true;
            this._enableSleepMode.TabIndex = 30;
            this._enableSleepMode.Text = "_enableOutputOnly";
            this._enableSleepMode.TextAlignLocked = false;
            this._enableSleepMode.TextColorKey = "Form.SmallButtonLabel";
            this._enableSleepMode.TextDatabaseKey = "FormShutdown.EnableOutputOnly";
            this._enableSleepMode.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Menus;
            this._enableSleepMode.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._enableSleepMode.TextMargin = 24;
            this._enableSleepMode.TextOpacity = ( (byte)( 255 ) );
            this._enableSleepMode.TextTrimming = System.Drawing.StringTrimming.Word;
            this._enableSleepMode.TextUseParentText = false;
            this._enableSleepMode.Trimming = System.Drawing.StringTrimming.Word;
            this._enableSleepMode.UseVisualStyleBackColor = true;
            // 
            // FormSetupAutoShutdownStartupXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
            this.ClientSize = new System.Drawing.Size( 1920, 1080 );
            this.Controls.Add( this._enableSleepMode );
            this.Controls.Add( this._twentyFourHourLabel );
            this.Controls.Add( this._twentyFourHourButton );
            this.Controls.Add( this._twelveHourLabel );
            this.Controls.Add( this._twelveHourButton );
            this.Controls.Add( this._clockLabel );
            this.Controls.Add( this._saturdayButton );
            this.Controls.Add( this._saturdayShutdownField );
            this.Controls.Add( this._saturdayStartupField );
            this.Controls.Add( this._saturdayLabel );
            this.Controls.Add( this._fridayButton );
            this.Controls.Add( this._fridayShutdownField );
            this.Controls.Add( this._fridayStartupField );
            this.Controls.Add( this._fridayLabel );
            this.Controls.Add( this._thursdayButton );
            this.Controls.Add( this._thursdayShutdownField );
            this.Controls.Add( this._thursdayStartupField );
            this.Controls.Add( this._thursdayLabel );
            this.Controls.Add( this._wednesdayButton );
            this.Controls.Add( this._wednesdayShutdownField );
            this.Controls.Add( this._wednesdayStartupField );
            this.Controls.Add( this._wednesdayLabel );
            this.Controls.Add( this._tuesdayButton );
            this.Controls.Add( this._tuesdayShutdownField );
            this.Controls.Add( this._tuesdayStartupField );
            this.Controls.Add( this._tuesdayLabel );
            this.Controls.Add( this._mondayButton );
            this.Controls.Add( this._mondayShutdownField );
            this.Controls.Add( this._mondayStartupField );
            this.Controls.Add( this._mondayLabel );
            this.Controls.Add( this._sundayButton );
            this.Controls.Add( this._sundayShutdownField );
            this.Controls.Add( this._sundayStartupField );
            this.Controls.Add( this._sundayLabel );
            this.Controls.Add( this._autoShutdownLabel );
            this.Controls.Add( this._autoStartupLabel );
            this.Controls.Add( this._dayLabel );
            this.Controls.Add( this._autoShutdownOnToggleButton );
            this.MessageTextKey = "FormShutdown.Msg";
            this.Name = "FormSetupAutoShutdownStartupXL";
            this.Text = "FormSetupAutoShutdownStartupXL";
            this.Controls.SetChildIndex( this._autoShutdownOnToggleButton, 0 );
            this.Controls.SetChildIndex( this._dayLabel, 0 );
            this.Controls.SetChildIndex( this._autoStartupLabel, 0 );
            this.Controls.SetChildIndex( this._autoShutdownLabel, 0 );
            this.Controls.SetChildIndex( this._sundayLabel, 0 );
            this.Controls.SetChildIndex( this._sundayStartupField, 0 );
            this.Controls.SetChildIndex( this._sundayShutdownField, 0 );
            this.Controls.SetChildIndex( this._sundayButton, 0 );
            this.Controls.SetChildIndex( this._mondayLabel, 0 );
            this.Controls.SetChildIndex( this._mondayStartupField, 0 );
            this.Controls.SetChildIndex( this._mondayShutdownField, 0 );
            this.Controls.SetChildIndex( this._mondayButton, 0 );
            this.Controls.SetChildIndex( this._tuesdayLabel, 0 );
            this.Controls.SetChildIndex( this._tuesdayStartupField, 0 );
            this.Controls.SetChildIndex( this._tuesdayShutdownField, 0 );
            this.Controls.SetChildIndex( this._tuesdayButton, 0 );
            this.Controls.SetChildIndex( this._wednesdayLabel, 0 );
            this.Controls.SetChildIndex( this._wednesdayStartupField, 0 );
            this.Controls.SetChildIndex( this._wednesdayShutdownField, 0 );
            this.Controls.SetChildIndex( this._wednesdayButton, 0 );
            this.Controls.SetChildIndex( this._thursdayLabel, 0 );
            this.Controls.SetChildIndex( this._thursdayStartupField, 0 );
            this.Controls.SetChildIndex( this._thursdayShutdownField, 0 );
            this.Controls.SetChildIndex( this._thursdayButton, 0 );
            this.Controls.SetChildIndex( this._fridayLabel, 0 );
            this.Controls.SetChildIndex( this._fridayStartupField, 0 );
            this.Controls.SetChildIndex( this._fridayShutdownField, 0 );
            this.Controls.SetChildIndex( this._fridayButton, 0 );
            this.Controls.SetChildIndex( this._saturdayLabel, 0 );
            this.Controls.SetChildIndex( this._saturdayStartupField, 0 );
            this.Controls.SetChildIndex( this._saturdayShutdownField, 0 );
            this.Controls.SetChildIndex( this._saturdayButton, 0 );
            this.Controls.SetChildIndex( this._clockLabel, 0 );
            this.Controls.SetChildIndex( this._twelveHourButton, 0 );
            this.Controls.SetChildIndex( this._twelveHourLabel, 0 );
            this.Controls.SetChildIndex( this._twentyFourHourButton, 0 );
            this.Controls.SetChildIndex( this._twentyFourHourLabel, 0 );
            this.Controls.SetChildIndex( this._enableSleepMode, 0 );
            this.ResumeLayout( false );

		}
		#endregion
	}
}
