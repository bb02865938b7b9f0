using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.SOLROTIA.GUIComponents;
using Velneto.RetailPlatform.Media;
using FormDialog = Velneto.PM.CommonForms.FormDialog;

namespace Velneto.SOLROTIA.CommonForms
{
    public partial class FormDialogXL : FormSOLROTIABaseXL, IKioskActionSettings, IKioskViewTransition
    {
        private Color mTextColor = Color.White;
        private ViewSettings mViewSettings;
        private string mButtonKeys;
        private string mLabelKeys;
        private Timer mAutoDismissTimer = null;
        private int mAutoDismissSeconds;
        private LoggingHelper mLog = new LoggingHelper("FormDialog");
        private bool setupDone = false;
        private int mAutoDismissButtonIndex = -1;
        private ArrayList controlsAdded = new ArrayList();
        private DummyController _dummy = null;

        public FormDialogXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            mViewSettings = viewSettings;
            this.Name = mViewSettings.Name;
            this.Text = mViewSettings.Name;
            mButtonKeys = mViewSettings.Navigator.GetAttribute("ButtonDatabaseKeys", "");
            if (mButtonKeys == null || mButtonKeys.Length < 1)
            {
                mButtonKeys = "small yellow";
            }
            mLabelKeys = mViewSettings.Navigator.GetAttribute("LabelDatabaseKeys", "");
            if (mLabelKeys == null || mLabelKeys.Length < 1)
            {
                mLabelKeys = "okay";
            }

            string key;

            key = mViewSettings.Navigator.GetAttribute("MessageDatabaseKey", "");
            if (key != null && key.Length > 0)
            {
                messageLabel.DatabaseKey = key;
            }

            key = mViewSettings.Navigator.GetAttribute("BackgroundDatabaseKey", "");
            if (key != null && key.Length > 0)
            {
                ProgressBkgnd.DatabaseKey = key;
            }

            key = mViewSettings.Navigator.GetAttribute("TextColor", "");
            if (key != null && key.Length > 0)
            {
                mTextColor = Color.FromName(key);
            }
            this.messageLabel.ForeColor = mTextColor;

            key = mViewSettings.Navigator.GetAttribute("AutoDismissSeconds", "");
            if (key != null && key.Length > 0)
            {
                mAutoDismissSeconds = int.Parse(key);
            }

            key = mViewSettings.Navigator.GetAttribute("AutoDismissButtonIndex", "");
            if (key != null && key.Length > 0)
            {
                mAutoDismissButtonIndex = int.Parse(key);
            }
        }

        private FormDialog.IController MyController
        {
            get
            {
                if (base.Controller == null && base.DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy as FormDialog.IController;
                }
                else
                {
                    return base.Controller as FormDialog.IController;
                }
            }
        }

        private FormDialog.IController2 MyController2
        {
            get
            {
                if (base.Controller == null && base.DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy as FormDialog.IController2;
                }
                else
                {
                    return base.Controller as FormDialog.IController2;
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void RemoveAddedControls()
        {
            foreach (Control control in controlsAdded)
            {
                this.Controls.Remove(control);
                control.Dispose();
            }
            controlsAdded.Clear();
            setupDone = false;
        }

        private void SetupMessage()
        {
            string[] messageArgs = MyController.GetMessageArgs();
            if (messageArgs != null && messageArgs.Length > 0)
            {
                string key;

                key = mViewSettings.Navigator.GetAttribute("MessageDatabaseKey", "");
                if (key != null && key.Length > 0)
                {
                    messageLabel.DatabaseKey = key;
                }
                messageLabel.DatabaseKey = MediaSupport.Instance.GetTextStringSubst(messageLabel.DatabaseKey, messageArgs);
            }
        }

        private void SetupButtonsAndLabels()
        {
            if (mLabelKeys == null || mButtonKeys == null)
            {
                return;
            }

            Rectangle coords = MediaSupport.Instance.GetCoords("APEXMessageBox", "LabelSize");
            int colWidth = (coords.Width == 0) ? 116 : coords.Width;
            int labelHeight = (coords.Height == 0) ? 50 : coords.Height;

            coords = MediaSupport.Instance.GetCoords("APEXMessageBox", "ButtonSize");
            int buttonSize = (coords.Width == 0) ? 96 : coords.Width;

            string[] labels = mLabelKeys.Split(',');
            string[] buttons = mButtonKeys.Split(',');

            int count = Math.Min(labels.Length, buttons.Length);

            if (count == 0) { return; }

            int maxNumCols = this.Size.Width / colWidth;
            if (count > maxNumCols) { count = maxNumCols; }

            int controlToShowCount = 0;
            if (MyController2 == null)
            {
                controlToShowCount = count;
            }
            else
            {
                for (int ctrlIndex = 0; ctrlIndex < count; ctrlIndex++)
                {
                    if (MyController2.ShouldShowButton(ctrlIndex, labels[ctrlIndex]))
                    {
                        controlToShowCount++;
                    }
                }
            }
            int xCoordStart = 960 - colWidth * controlToShowCount / 2;// this.Size.Width / 2 will has problem when screen width was larger than 1920.
            int yCoordBottom = 592 + buttonSize + 10;
            int buttonMargin = (colWidth - buttonSize) / 2;

            RemoveAddedControls();

            for (int index = 0, controlCount = 0; index < count; index++)
            {
                if (MyController2 == null || MyController2.ShouldShowButton(index, labels[index]))
                {
                    ImageButton button = new ImageButton();
                    button.DatabaseKey = buttons[index];
                    button.Size = new Size(buttonSize, buttonSize);
                    button.Location = new Point(xCoordStart + controlCount * colWidth + buttonMargin, yCoordBottom - buttonSize - 10);
                    button.Tag = index;
                    button.Name = buttons[index];
                    button.Click += new EventHandler(button_Click);

                    TransparentLabel label = new TransparentLabel();
                    label.DatabaseKey = labels[index];
                    label.Size = new Size(colWidth, labelHeight);
                    label.Location = new Point(xCoordStart + controlCount * colWidth, yCoordBottom);
                    label.FontCategory = TextCategory.UltraSmallBold;
                    label.ForeColor = mTextColor;
                    label.TextAlign = ContentAlignment.TopCenter;
                    label.Visible = false;

                    this.Controls.Add(button);
                    controlsAdded.Add(button);

                    this.Controls.Add(label);
                    controlsAdded.Add(label);

                    button.BringToFront();
                    label.BringToFront();
                    label.Visible = true;

                    controlCount++;
                }
            }
        }

        private void button_Click(object sender, EventArgs e)
        {
            StopAutoDismissTimer();
            RemoveAddedControls();
            ImageButton buttonSender = sender as ImageButton;
            MyController.ThinkAndNavigate(mViewSettings, (int)buttonSender.Tag);
        }

        private void StopAutoDismissTimer()
        {
            if (mAutoDismissTimer == null)
            {
                return;
            }

            mAutoDismissTimer.Tick -= new EventHandler(AutoDismissTimer_Tick);
            mAutoDismissTimer.Enabled = false;
            mAutoDismissTimer = null;
        }

        private void StartAutoDismissTimer()
        {
            if (mAutoDismissSeconds == 0 || (mAutoDismissTimer != null && mAutoDismissTimer.Enabled))
            {
                return;
            }

            mAutoDismissTimer = new Timer();
            mAutoDismissTimer.Interval = mAutoDismissSeconds * 1000; //seconds to ms
            mAutoDismissTimer.Tick += new EventHandler(AutoDismissTimer_Tick);
            mAutoDismissTimer.Enabled = true;
        }

        private void AutoDismissTimer_Tick(object sender, EventArgs e)
        {
            StopAutoDismissTimer();
            RemoveAddedControls();
            MyController.ThinkAndNavigate(mViewSettings, mAutoDismissButtonIndex);
        }

        #region IKioskViewTransition Members

        public override ViewChange InitializeKioskFormView()
        {
            ViewChange result = MyController.InitializeKioskFormView();
            if (result == ViewChange.CancelTransition)
            {
                MyController.ThinkAndNavigate(mViewSettings, 0);
            }
            else
            {
                this.KioskViewActivated();
            }
            return result;
        }

        #endregion

        #region IKioskActionSettings Members

        public bool ActionVisible
        {
            get { return false; }
        }

        public string ActionGraphicKey
        {
            get { return ""; }
        }

        public string ActionTextKey
        {
            get { return ""; }
        }

        public void KioskViewActivated()
        {
            if (!setupDone)
            {
                SetupMessage();
                SetupButtonsAndLabels();
                StartAutoDismissTimer();
                setupDone = true;
            }
        }

        #endregion
    }
}
