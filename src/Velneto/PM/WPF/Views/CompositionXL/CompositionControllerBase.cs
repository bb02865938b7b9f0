using System;
using System.Collections;
using System.ComponentModel;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.MITETEC.Helpers;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Base of the XL composition controllers (photo book, calendar, collage, content based): the view model of a
    /// WPF composition screen. Its Previous and Action commands, the header and button overridables, the busy
    /// indicator, the message box the view shows, the task's product settings, and PropertyChanged (the task's
    /// MIKE in CompositionControllerBase.Mike.cs).
    /// </summary>
    public partial class CompositionControllerBase : BralarenFormController, INotifyPropertyChanged
    {
        protected LoggingHelper hq = new LoggingHelper("CompositionControllerBase");
        protected LoggingHelper _logger = new LoggingHelper("CompositionControllerBase");
        /// <summary>The screen's own log (its controller names it).</summary>
        protected LoggingHelper _log;

        /// <summary>The part of a collage layout style's ID that marks a designer layout (its own layout choice follows).</summary>
        protected const string DESIGNER_LAYOUT_ID = "Designer";

        protected string _applicationName;
        protected string _productId;
        protected string _defaultProductID;
        protected string _productDestination;
        protected string _mediaType;

        private Hashtable _sessionState;
        private string _busyMessage;
        private bool _viewBusy;
        private bool _indeterminateProgress;
        private int _progressValue;

        public CompositionControllerBase(Navigator navigator)
            : base(navigator)
        {
            PreviousCommand = new DelegateCommand(o => HandlePrevious(), o => PreviousEnabled);
            ActionCommand = new DelegateCommand(o => HandleAction(), o => ActionEnabled);
        }

        public RpDelegateCommand PreviousCommand { get; set; }
        public RpDelegateCommand ActionCommand { get; set; }

        #region Overridables
        public virtual bool ActionChevronVisible { get { return true; } }
        public virtual bool ActionVisible { get { return true; } }
        public virtual bool PreviousVisible { get { return true; } }
        public virtual bool HeaderVisible { get { return true; } }
        public virtual bool ActionEnabled { get { return true; } }
        public virtual bool PreviousEnabled { get { return true; } }
        public virtual string ActionTextKey { get { return "Common.Next"; } }
        public virtual string PreviousTextKey { get { return "Common.Previous"; } }
        public virtual string HeaderText { get { return PreselectedProductHelper.GetProductInfo(State); } }

        /// <summary>The product being composed: the task's current, preselected or default product.</summary>
        protected virtual string ProductIdentifier
        {
            get
            {
                if (string.IsNullOrEmpty(_productId))
                {
                    if (State.Contains("CURRENTPRODUCTID"))
                        _productId = State["CURRENTPRODUCTID"].ToString();
                    else if (State.Contains("PreselectedProduct"))
                        _productId = State["PreselectedProduct"].ToString();
                    else if (State.Contains("default-product"))
                        _productId = State["default-product"].ToString();
                }
                return _productId;
            }
        }

        /// <summary>Called before the screen navigates away; cleanOutProduct drops the product being composed.</summary>
        protected virtual void PrepareToNavigate(bool cleanOutProduct = true)
        {
        }

        /// <summary>Records the composition so far for the crash recovery.</summary>
        protected virtual void UpdateCrashRecoveryData()
        {
            if (CrashCheckpointSupport.Instance.CreateCrashCheckpointsEnabled)
            {
                CrashCheckpointSupport.Instance.CreateCrashCheckpoint();
            }
        }
        #endregion

        #region Task data

        /// <summary>The application (workflow) name of the task.</summary>
        protected string ApplicationName
        {
            get
            {
                if (string.IsNullOrEmpty(_applicationName) && State != null && State.Contains("application-name"))
                    _applicationName = State["application-name"].ToString();
                return _applicationName;
            }
        }

        /// <summary>The task session's "session-state" table.</summary>
        protected Hashtable SessionState
        {
            get
            {
                if (_sessionState == null)
                {
                    ISession mySession = SessionManager.Instance.GetTaskSession(State.TaskId);
                    _sessionState = (Hashtable)mySession.GetBusinessObject("session-state");
                }
                return _sessionState;
            }
        }

        #endregion

        #region Busy indicator and messages

        public event ShowMessageBoxHandler ShowMessageBox;

        /// <summary>Has the view show the message box.</summary>
        protected void ShowMessage(MessageBoxModel model)
        {
            ShowMessageBox?.Invoke(model);
        }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value;
                RaisePropertyChanged("BusyMessage");
            }
        }

        public bool ViewBusy
        {
            get { return _viewBusy; }
            set
            {
                _viewBusy = value;
                RaisePropertyChanged("ViewBusy");
            }
        }

        public bool IndeterminateProgress
        {
            get { return _indeterminateProgress; }
            set
            {
                _indeterminateProgress = value;
                RaisePropertyChanged("IndeterminateProgress");
            }
        }

        public int ProgressValue
        {
            get { return _progressValue; }
            set
            {
                _progressValue = value;
                RaisePropertyChanged("ProgressValue");
            }
        }

        public void ShowProgress()
        {
            BusyMessage = MediaSupport.Instance.GetTextString("Dialog.PleaseWait");
            IndeterminateProgress = true;
            ViewBusy = true;
        }

        public void HideProgress()
        {
            IndeterminateProgress = false;
            ViewBusy = false;
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propName)
        {
            WpfGuiUtils.ThreadSafeRaisePropertyChanged(this, PropertyChanged, propName);
        }
    }
}
