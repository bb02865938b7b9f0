/*
 * Shows an alarm screen whose message and choice buttons come from a controller, which is the base
 * form's Controller cast to the nested interface. On load the controller prepares its UI data,
 * then the label is filled and one button is built per choice. Each button's Name holds its choice
 * index, which the click handler parses back and passes to the controller. After activation the
 * form listens for controller updates and rebuilds the label and buttons on each one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;

using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Alarm
{
    public class FormAlarmHandler : KioskFormBase, IKioskQueueManagerButtonHidden, IKioskViewTransition
    {
        private System.ComponentModel.Container components = null;

        private ImageButton helpBtn;
        private BorderPanel alarmHandlerBorderPanel;
        private TransparentLabel alarmMsgLabel;

        /// <summary>
        /// The base Controller must implement this contract, because MyController yields null
        /// otherwise and every call made through it would dereference null.
        /// </summary>
        public interface IAlarmHandlerController
        {
            ViewChange InitializeKioskFormView();
            string GetAlarmMessage();
            string[] GetAlarmChoices();
            object GetAdditionalInfoFromBag(string key);
            void SetSelectedAlarmChoice(int alarmChoiceIndex);
            void CloseAlarmHandler();
            void RegisterAlarmEvents();
            void InitAlarmUIDatabase();
            event EventHandler ControllerAlarmUpdated;
        }

        public FormAlarmHandler(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();

            m_EventLogger = new LoggingHelper("FormAlarmHandler");

            MessageText = "";
            MessageTextKey = "";
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Removes the subscription added in KioskViewActivated; a new delegate over the
                // same target and method matches the one that was added.
                if (this.MyController != null)
                {
                    this.MyController.ControllerAlarmUpdated -= new EventHandler(OnControllerAlarmUpdated);
                }
            }

            base.Dispose(disposing);
        }

        private IAlarmHandlerController MyController
        {
            get { return Controller as IAlarmHandlerController; }
        }

        #region variables

        /// <summary>
        /// Holds the generated choice buttons so an update can remove and dispose them; it stays
        /// null until a build finds at least one choice.
        /// </summary>
        private ImageButton[] _buttons;
        private string[] _alarmChoices;
        private LoggingHelper m_EventLogger = null;

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.alarmHandlerBorderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.alarmMsgLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.helpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // alarmHandlerBorderPanel
            // 
            this.alarmHandlerBorderPanel.DatabaseKey = "Alarm.Background.Alert";
            this.alarmHandlerBorderPanel.Location = new System.Drawing.Point(152, 160);
            this.alarmHandlerBorderPanel.Name = "alarmHandlerBorderPanel";
            this.alarmHandlerBorderPanel.Size = new System.Drawing.Size(720, 504);
            this.alarmHandlerBorderPanel.TabIndex = 4;
            // 
            // alarmMsgLabel
            // 
            this.alarmMsgLabel.DatabaseKey = null;
            this.alarmMsgLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.alarmMsgLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.alarmMsgLabel.ForeColor = System.Drawing.Color.White;
            this.alarmMsgLabel.Location = new System.Drawing.Point(216, 240);
            this.alarmMsgLabel.Name = "alarmMsgLabel";
            this.alarmMsgLabel.Size = new System.Drawing.Size(384, 256);
            this.alarmMsgLabel.TabIndex = 5;
            this.alarmMsgLabel.Text = "This is a alarm message.";
            this.alarmMsgLabel.TextMargin = 0;
            this.alarmMsgLabel.TextOpacity = 255;
            this.alarmMsgLabel.TextTrimming = System.Drawing.StringTrimming.None;
            this.alarmMsgLabel.TextUseParentText = true;
            this.alarmMsgLabel.Trimming = System.Drawing.StringTrimming.None;
            this.alarmMsgLabel.TextDatabaseKey = null;
            this.alarmMsgLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            // 
            // helpBtn
            // 
            this.helpBtn.DatabaseKey = "LONG_BLANK_BUTTON";
            this.helpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Buttons;
            this.helpBtn.ForeColor = System.Drawing.Color.White;
            this.helpBtn.Hilighted = false;
            this.helpBtn.Location = new System.Drawing.Point(672, 520);
            this.helpBtn.Name = "helpBtn";
            this.helpBtn.Size = new System.Drawing.Size(80, 80);
            this.helpBtn.TabIndex = 6;
            this.helpBtn.TextDatabaseKey = "COMMON_BUTTON_OK";
            this.helpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Buttons;
            this.helpBtn.TextMargin = 0;
            this.helpBtn.TextOpacity = 255;
            this.helpBtn.TextTrimming = System.Drawing.StringTrimming.None;
            this.helpBtn.TextUseParentText = false;
            this.helpBtn.Trimming = System.Drawing.StringTrimming.None;
            this.helpBtn.Visible = false;
            this.helpBtn.Click += new System.EventHandler(this.helpBtn_Click);
            // 
            // FormAlarmHandler
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.helpBtn);
            this.Controls.Add(this.alarmMsgLabel);
            this.Controls.Add(this.alarmHandlerBorderPanel);
            this.Name = "FormAlarmHandler";
            this.Text = "FormAlarmHandler";
            this.Load += new System.EventHandler(this.FormAlarmHandler_Load);
            this.Controls.SetChildIndex(this.alarmHandlerBorderPanel, 0);
            this.Controls.SetChildIndex(this.alarmMsgLabel, 0);
            this.Controls.SetChildIndex(this.helpBtn, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The controller's UI data is initialized before the message and choices are read.
        /// </summary>
        private void FormAlarmHandler_Load(object sender, EventArgs e)
        {
            this.MyController.InitAlarmUIDatabase();

            alarmMsgLabel.Text = this.MyController.GetAlarmMessage();
            CreateAlarmChoiceButtons();
        }

        private void alarmChoiceButton_Clicked(object sender, EventArgs e)
        {
            // A wait cursor is shown during the controller call, and the cursor saved here is
            // restored afterwards.
            Cursor tempCursor = Cursor.Current;

            Cursor.Current = Cursors.WaitCursor;
            ImageButton btn  = sender as ImageButton;
            string buttonName = btn.Name;

            // The button's Name was set to its index when it was built, so the button named "2"
            // selects choice 2.
            int btnIndex = Convert.ToInt32(buttonName);
            MyController.SetSelectedAlarmChoice(btnIndex);

            Cursor.Current = tempCursor;
        }

        /// <summary>
        /// This button becomes visible only when no choices exist, so it is the way out of an alarm
        /// that has nothing to choose.
        /// </summary>
        private void helpBtn_Click(object sender, EventArgs e)
        {
            MyController.CloseAlarmHandler();
        }

        private void CreateAlarmChoiceButtons()
        {
            _alarmChoices = MyController.GetAlarmChoices();

            int numButtons = 0;
            if ( _alarmChoices != null )
            {
                numButtons = _alarmChoices.GetLength(0);
            }
            // Null or empty choices: log, show the OK button and stop, leaving _buttons as it was.
            if (numButtons <= 0)
            {
                m_EventLogger.LogEvent(EventSeverity.Informational, "In CreateAlarmChoiceButtons() - No alarm choice availble for alarm object. ");
                helpBtn.Visible = true;
                return;
            }

            _buttons = new ImageButton[numButtons];
           
            // These defaults apply when media.dat returns an empty rectangle for a key.
            int x = 700;
            int y = 300;
            int rowGap = 100;
            int columnGap = 120;
            int width = 75;
            int height = 30;

            //get the alarm choice Rectangle from media.dat
            Rectangle rect = MediaSupport.Instance.GetCoords(this.Name, "AlarmChoiceRect");
            // An all-zero rectangle counts as missing, so the defaults stay.
            if (!rect.IsEmpty)
            {
                x = rect.X;
                y = rect.Y;
            }

            //get the alarm button gap from media.dat
            Rectangle rectGap = MediaSupport.Instance.GetCoords(this.Name, "AlarmBtnGap");
            // The gap rectangle is read as X for the column gap and Y for the row gap.
            if (!rectGap.IsEmpty)
            {
                columnGap = rectGap.X;
                rowGap = rectGap.Y;
            }

            //get the button label size from media.data
            Rectangle rectBtnSize = MediaSupport.Instance.GetCoords(this.Name, "AlarmBtnLabelSize");
            if (!rectBtnSize.IsEmpty)
            {
                width = rectBtnSize.Width;
                height = rectBtnSize.Height;
            }

            for (int i = 0; i < numButtons; i++)
            {
                ImageButton imgBtn = new ImageButton();
                imgBtn.Name = Convert.ToString(i);
                imgBtn.DatabaseKey = "LONG_BLANK_BUTTON";
               
                Image btnImg = MediaSupport.Instance.GetButtonGraphic(imgBtn.DatabaseKey, ButtonGraphicType.Normal);
                // Each button takes the size of its normal graphic.
                imgBtn.Size = btnImg.Size;

                int pointX = 0;
                int pointY = 0;

                // A positive row gap stacks the buttons vertically; otherwise they run in a row.
                // With the defaults (x=700, y=300, rowGap=100), button 2 lands at (700, 500). With
                // rowGap 0 and columnGap 120, it lands at (940, 300).
                if (rowGap > 0)
                {
                    pointX = x;
                    pointY = y + rowGap * i;
                }
                else
                {
                    pointX = x + columnGap * i;
                    pointY = y;
                }
                imgBtn.Location = new Point(pointX, pointY);
               
                imgBtn.TextUseParentText = true;
                imgBtn.TextDatabaseKey = "";
                imgBtn.Text = _alarmChoices[i];
                imgBtn.ForeColor = Color.White;
                imgBtn.FontCategory = TextCategory.Buttons;
                imgBtn.TextFontCategory = TextCategory.Buttons;
                imgBtn.Click += new EventHandler(alarmChoiceButton_Clicked);

                this.Controls.Add(imgBtn);
                // Brings the button above the border panel and label that the designer added.
                imgBtn.BringToFront();

                _buttons[i] = imgBtn;
            }
        }

        #region IKioskFormView overrides
        public override bool PreviousVisible { get { return false; } }
        public override bool StartOverVisible { get { return false; } }
        
        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// Makes the parent window topmost and brings it forward, so the alarm covers other
        /// windows.
        /// </summary>
        public void KioskViewActivated()
        {
            this.MyController.RegisterAlarmEvents();
            this.MyController.ControllerAlarmUpdated += new EventHandler(OnControllerAlarmUpdated);

            this.ParentForm.TopMost = true;
            this.ParentForm.BringToFront();
        }

        /// <summary>
        /// Old buttons are removed from Controls and disposed before the new set is built, so
        /// choices from a previous update never stay on screen.
        /// </summary>
        private void OnControllerAlarmUpdated(object sender, EventArgs e)
        {
            alarmMsgLabel.Text = this.MyController.GetAlarmMessage();
            if (_buttons != null)
            {
                foreach (ImageButton oldBtn in _buttons)
                {
                    this.Controls.Remove(oldBtn);
                    oldBtn.Dispose();
                }
                _buttons = null;
            }
            CreateAlarmChoiceButtons();
        }

        #endregion

        public override ViewChange InitializeKioskFormView()
        {
            return MyController.InitializeKioskFormView();
        }
    }
}
