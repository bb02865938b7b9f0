/*
 * Shows a please-wait screen while a controller's task runs, then moves on once the controller
 * raises DoneWaiting. KioskViewActivated hides the message, subscribes to DoneWaiting, starts a
 * one-shot timer and then calls the controller's EnteringForm. The message panel appears only if
 * the timer fires first, so a task that finishes within the delay never shows it.
 * FormPleaseWaitControllerBase runs DoTask on a background thread and raises DoneWaiting when the
 * task ends, whether it succeeded or failed. The form moves that event onto its UI thread before
 * calling HandleAction.
 */
namespace Velneto.PM.CommonForms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.RetailPlatform.Logging;

    public class FormPleaseWait : KioskFormBase, IKioskViewTransition
    {
        /// <summary>
        /// Raises DoneWaiting synchronously inside EnteringForm, so the form proceeds at once.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            #region IController Members

            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            public void EnteringForm()
            {
                if (DoneWaiting != null)
                    DoneWaiting(this, null);
            }

            public ViewChange ShouldShowForm()
            {
                return ViewChange.ShowView;
            }

            public event EventHandler DoneWaiting;
            #endregion
        }
        public interface IController
        {
            void EnteringForm();
            event EventHandler DoneWaiting;
        }
        private System.ComponentModel.Container components = null;
        private IController MyController
        {
            get
            {
                // Used only in debug mode when there is no controller; the dummy is created once
                // and then reused.
                if ((null == base.Controller) && base.DebugMode)
                {
                    if (null == this._dummy)
                    {
                        this._dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                return base.Controller as IController;
            }
        }
        private LoggingHelper _logger;
        private System.Windows.Forms.Timer _timer = new Timer();
        /// <summary>
        /// Milliseconds to wait before the message appears. The MessageDelay attribute replaces
        /// this value, and int.Parse throws if that attribute is not numeric.
        /// </summary>
        private int _interval = 2000;
        private string _messageKey = "Dialog.PleaseWait";

        private ImageBox imageBoxPanel;
        private TransparentLabel transparentLabelMessage;
        private DummyController _dummy = null;

        public FormPleaseWait(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            _logger = new LoggingHelper("FormPleaseWait");

            string value = viewSettings.Navigator.GetAttribute("MessageDelay", "");
            if ((null != value) && value.Length > 0)
            {
                _interval = int.Parse(value);
            }

            value = viewSettings.Navigator.GetAttribute("PopUpMessageKey", "");
            if ((null != value) && value.Length > 0)
            {
                _messageKey = value;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                MyController.DoneWaiting -= new EventHandler(MyController_DoneWaiting);
                if (null != _timer)
                {
                    _timer.Stop();
                    _timer.Tick -= new EventHandler(_timer_Tick);
                    _timer.Dispose();
                    _timer = null;
                }
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.imageBoxPanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabelMessage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // imageBoxPanel
            // 
            this.imageBoxPanel.DatabaseKey = "Common.PleaseWait";
            this.imageBoxPanel.Location = new System.Drawing.Point(179, 175);
            this.imageBoxPanel.Name = "imageBoxPanel";
            this.imageBoxPanel.Size = new System.Drawing.Size(666, 417);
            this.imageBoxPanel.TabIndex = 7;
            // 
            // transparentLabelMessage
            // 
            this.transparentLabelMessage.DatabaseKey = "Dialog.PleaseWait";
            this.transparentLabelMessage.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelMessage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.R10pt;
            this.transparentLabelMessage.ForeColor = System.Drawing.Color.White;
            this.transparentLabelMessage.Location = new System.Drawing.Point(260, 324);
            this.transparentLabelMessage.Name = "transparentLabelMessage";
            this.transparentLabelMessage.Size = new System.Drawing.Size(504, 120);
            this.transparentLabelMessage.TabIndex = 8;
            this.transparentLabelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelMessage.TextAlignLocked = false;
            this.transparentLabelMessage.TextColorKey = null;
            this.transparentLabelMessage.TextDatabaseKey = "Dialog.PleaseWait";
            this.transparentLabelMessage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.R10pt;
            this.transparentLabelMessage.TextMargin = 0;
            this.transparentLabelMessage.TextOpacity = 255;
            this.transparentLabelMessage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelMessage.TextUseParentText = true;
            this.transparentLabelMessage.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormPleaseWait
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabelMessage);
            this.Controls.Add(this.imageBoxPanel);
            this.Name = "FormPleaseWait";
            this.ShowInTaskbar = false;
            this.Text = "FormPleaseWait";
            this.Controls.SetChildIndex(this.imageBoxPanel, 0);
            this.Controls.SetChildIndex(this.transparentLabelMessage, 0);
            this.ResumeLayout(false);

        }
        #endregion

        public void KioskViewActivated()
        {
            transparentLabelMessage.Visible = false;
            imageBoxPanel.Visible = false;

            transparentLabelMessage.TextDatabaseKey = _messageKey;

            // do this here to avoid dup event listeners 
            MyController.DoneWaiting -= new EventHandler(MyController_DoneWaiting);
            MyController.DoneWaiting += new EventHandler(MyController_DoneWaiting);

            _timer.Interval = _interval;
            _timer.Tick -= new EventHandler(_timer_Tick);
            _timer.Tick += new EventHandler(_timer_Tick);
            _timer.Start();

            // Called last so that the DoneWaiting handler and the timer are already in place if
            // the controller finishes during this call.
            MyController.EnteringForm();
        }
        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }
        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }

        public override void HandleTimeout()
        {
            // don't allow timeout
        }

        public override bool QueueManagerButtonVisible
        {
            get
            {
                return false;
            }
        }

        public override bool QueueManagerButtonVisibleWhenIdle
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// One-shot behaviour: the timer stops and unhooks itself, then reveals the message.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();
            _timer.Tick -= new EventHandler(_timer_Tick);
            imageBoxPanel.Visible = true;
            transparentLabelMessage.Visible = true;
        }

        /// <summary>
        /// The base controller raises DoneWaiting from the thread that ran the task, so the call is
        /// re-posted to the UI thread. Stopping the timer prevents a late tick from showing the
        /// message after the form has moved on.
        /// </summary>
        private void MyController_DoneWaiting(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(MyController_DoneWaiting), new object[] { sender, e });
            }
            else
            {
                _timer.Tick -= new EventHandler(_timer_Tick);
                _timer.Stop();
                HandleAction();
            }
        }
    }

    [CLSCompliant(false)]
    public abstract class FormPleaseWaitControllerBase : KioskFormController, FormPleaseWait.IController
    {
        protected LoggingHelper _logger;

        public FormPleaseWaitControllerBase(Navigator navigator)
            : base(navigator)
        {
            // GetType returns the runtime type, so the logger is named after the derived
            // controller class.
            _logger = new LoggingHelper(base.GetType().Name);
        }

        #region IController Members

        public virtual void EnteringForm()
        {
            EventHandler taskMethod = new EventHandler(DoTask);
            AsyncCallback taskDone = new AsyncCallback(TaskDone);
            // The delegate itself is passed as the async state so that TaskDone can call EndInvoke
            // on it.
            taskMethod.BeginInvoke(this, null, taskDone, taskMethod);
        }

        protected abstract void DoTask(object sender, EventArgs args);

        protected virtual void TaskDone(IAsyncResult result)
        {
            // take care of async state
            EventHandler method = (EventHandler)result.AsyncState;
            try
            {
                // EndInvoke rethrows any exception from DoTask. That exception is logged, and
                // DoneWaiting is still raised so the form moves on.
                method.EndInvoke(result);
            }
            catch (Exception ex)
            {
                _logger.LogErr("TaskDone - the task failed: {0}", ex.ToString());
            }
            this.RaiseDoneWaiting();
        }

        public event EventHandler DoneWaiting;

        private void RaiseDoneWaiting()
        {
            if (DoneWaiting != null)
                DoneWaiting(this, null);
        }

        #endregion
    }
}
