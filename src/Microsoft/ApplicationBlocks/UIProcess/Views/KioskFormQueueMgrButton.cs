/*
 * Kiosk user control that shows the fulfillment queue's state as an image button with a caption
 * over a background image. At construction it reads the current state from the FulfillmentMonitor
 * singleton, then follows that object's QueueStateChange event. Every change to the queue state,
 * Hidden or VisibleWhenIdle goes through SetVisibility, which swaps the database keys of the
 * button and label and recomputes Visible. Clicks on the inner button are raised again as
 * QueueManagerButtonClick.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Microsoft.ApplicationBlocks.UIProcess.Views;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Microsoft.ApplicationBlocks.UIProcess.Views
{
    public class KioskFormQueueMgrButton : KioskUserControlBase, IDisposable
    {
        /// <summary>
        /// When true, the control stays invisible in every queue state.
        /// </summary>
        private bool _hidden = false;
        /// <summary>
        /// Read only in the idle state; the other states ignore it.
        /// </summary>
        private bool _visibleWhenIdle = true;
        /// <summary>
        /// Holds idle until the constructor copies the monitor's real state.
        /// </summary>
        private QueueState _queueState = QueueState.idle;
        private ImageBox imageBox1;
        private ImageButton imageButton1;
        private TransparentLabel transparentLabel1;
        private System.ComponentModel.Container components = null;

        public KioskFormQueueMgrButton()
        {
            InitializeComponent();

            // This runs after InitializeComponent because the setter calls SetVisibility, which
            // writes to imageButton1 and transparentLabel1; the handler is attached afterwards so
            // later changes are followed.
            QueueState = FulfillmentMonitor.Instance.QueueState;
            FulfillmentMonitor.Instance.QueueStateChange += new EventHandler(QueueStateChange);
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
                // The singleton's event holds a delegate that points at this control, so without
                // this removal the monitor would keep the control reachable and keep calling it. A
                // new delegate with the same target and method compares equal, so this removes the
                // one added in the constructor.
                FulfillmentMonitor.Instance.QueueStateChange -= new EventHandler(QueueStateChange);
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageButton1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "ICE_QUEUE_STATUS_AREA";
            this.imageBox1.Location = new System.Drawing.Point(0, 0);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(107, 137);
            this.imageBox1.TabIndex = 0;
            this.imageBox1.TabStop = false;
            // 
            // imageButton1
            // 
            this.imageButton1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Navigation;
            this.imageButton1.AudioKey = "QUEUE_MGR_BUTTON";
            this.imageButton1.DatabaseKey = "ICE_QUEUE_IDLE";
            this.imageButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.imageButton1.Hilighted = false;
            this.imageButton1.Location = new System.Drawing.Point(20, 16);
            this.imageButton1.Name = "imageButton1";
            this.imageButton1.Size = new System.Drawing.Size(75, 75);
            this.imageButton1.TabIndex = 1;
            this.imageButton1.Text = "imageButton1";
            this.imageButton1.TextAlignLocked = false;
            this.imageButton1.TextColorKey = null;
            this.imageButton1.TextDatabaseKey = null;
            this.imageButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.imageButton1.TextMargin = 0;
            this.imageButton1.TextOpacity = ((short)(255));
            this.imageButton1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButton1.TextUseParentText = false;
            this.imageButton1.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButton1.Click += new System.EventHandler(this.imageButton1_Click);
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "ICE_QUEUE_IDLE_LBL";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Bold;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.Location = new System.Drawing.Point(10, 96);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(95, 32);
            this.transparentLabel1.TabIndex = 2;
            this.transparentLabel1.Text = "Idle";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = "Common.ButtonLabel";
            this.transparentLabel1.TextDatabaseKey = "ICE_QUEUE_IDLE_LBL";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Bold;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = ((short)(255));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.imageButton1);
            this.Controls.Add(this.imageBox1);
            this.Name = "KioskFormQueueMgrButton";
            this.Size = new System.Drawing.Size(107, 137);
            this.ResumeLayout(false);
        }
        #endregion

        public bool Hidden
        {
            get
            {
                return _hidden;
            }
            set
            {
                _hidden = value;
                SetVisibility();
            }
        }

        public bool VisibleWhenIdle
        {
            get
            {
                return _visibleWhenIdle;
            }
            set
            {
                _visibleWhenIdle = value;
                SetVisibility();
            }
        }

        /// <summary>
        /// Private setter used by the constructor and the event handler; each assignment applies
        /// the keys and visibility again, even when the state has not changed.
        /// </summary>
        private QueueState QueueState
        {
            get
            {
                return _queueState;
            }
            set
            {
                _queueState = value;
                SetVisibility();
            }
        }

        /// <summary>
        /// Ignores the event arguments and reads the state from the monitor again.
        /// </summary>
        private void QueueStateChange(object sender, EventArgs e)
        {
            QueueState = FulfillmentMonitor.Instance.QueueState;
        }

        private void SetVisibility()
        {
            // Example: with _hidden false and _visibleWhenIdle false, idle gives Visible false,
            // while active, error or down give true; with _hidden true, all four states give
            // false.
            switch (_queueState)
            {
                case QueueState.active:
                    transparentLabel1.DatabaseKey = "ICE_QUEUE_ACTIVE_LBL";
                    imageButton1.DatabaseKey = "ICE_QUEUE_ACTIVE";
                    Visible = !_hidden;
                    break;
                case QueueState.idle:
                    transparentLabel1.DatabaseKey = "ICE_QUEUE_IDLE_LBL";
                    imageButton1.DatabaseKey = "ICE_QUEUE_IDLE";
                    Visible = !_hidden && _visibleWhenIdle;
                    break;
                case QueueState.error:
                    transparentLabel1.DatabaseKey = "ICE_QUEUE_ERROR_LBL";
                    imageButton1.DatabaseKey = "ICE_QUEUE_ERROR";
                    Visible = !_hidden;
                    break;
                case QueueState.down:
                    transparentLabel1.DatabaseKey = "ICE_QUEUE_DOWN_LBL";
                    imageButton1.DatabaseKey = "ICE_QUEUE_DOWN";
                    Visible = !_hidden;
                    break;
            }
        }

        private void StateChange(object sender, EventArgs args)
        {
            if (QueueState == QueueState.idle)
                QueueState = QueueState.active;
            else if (QueueState == QueueState.active)
                QueueState = QueueState.error;
            else if (QueueState == QueueState.error)
                QueueState = QueueState.down;
            else
                QueueState = QueueState.idle;
        }

        /// <summary>
        /// Raised with the inner button as sender, not this control.
        /// </summary>
        public event EventHandler QueueManagerButtonClick;

        private void imageButton1_Click(object sender, EventArgs e)
        {
            // The null check skips raising the event when nobody has subscribed.
            if (QueueManagerButtonClick != null)
                QueueManagerButtonClick(sender, e);
        }

        /// <summary>
        /// Calling Dispose through IDisposable runs only this removal of the handler, not the
        /// Dispose(bool) override above.
        /// </summary>
        void IDisposable.Dispose()
        {
            FulfillmentMonitor.Instance.QueueStateChange -= new EventHandler(QueueStateChange);
        }
    }
}
