using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess.Exceptions;
using Microsoft.ApplicationBlocks.UIProcess.Views;
using Velneto.RetailPlatform.Logging;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Form Container - it basically has controls and has container
	/// </summary>
	[CLSCompliant(false)]
	public class KioskFormContainer : Form, 
											   ITopLevelKioskWindow,
                                               ICoordinateLocalizerParent
	{
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_SCREENSAVE = 0xF140;

        protected KioskFormController _controller;
        private Hashtable _container;
        private Hashtable _viewSettingscontainer;
        private Control _current;
        private bool _taskEnding;
        private KioskFormNavigationPanel _navPanel;
        protected VersionLabelCtrl versionLabel;
        protected ImageBox backgroundImageBox;
        protected ImageBox logoImageBox;
        protected ImageBox messageImageBox;
        protected ImageBox buttonPlatform;
        private static EventHandler _timeoutEventHandler;

        public KioskFormContainer()
        {
            this.SetStyle(ControlStyles.Opaque, true);

            this.Visible = false;
            InitializeComponent();

			// Create the navigation panel.
			this.NavGuiCreateNavigationGui();

             CoordHelper.LocalizeCoords(this);

            CoordHelper.LocalizeCoords(CoordinateLocalizationName, "backgroundImageBox", this);

            // set the visibility so that it doesn't show up 
            // when the container shows up for the first time
            this.Controls.Remove(messageImageBox);
            this.backgroundImageBox.Controls.Add(this.messageImageBox);
            this.Controls.Remove(logoImageBox);
            this.backgroundImageBox.Controls.Add(this.logoImageBox);
            this.Controls.Remove(buttonPlatform);
            this.backgroundImageBox.Controls.Add(buttonPlatform);

			// set the button handlers to call existing events
			this.NavGuiPreviousClickHandler = new EventHandler(this.OnPrevious);
			this.NavGuiStartOverClickHandler = new EventHandler(this.OnStartOver);
			this.NavGuiActionClickHandler = new EventHandler(this.OnActionClick);

            // OnVisibleChange is handled by us
            this.VisibleChanged += new EventHandler(KioskFormContainer_VisibleChanged);
            Languages.Changed += new EventHandler(this.HandleLanguageChanged);

            if (_timeoutEventHandler == null) {
                _timeoutEventHandler = new EventHandler(IdleTimeout);
                KioskIdleTimeout.IdleTimeout += _timeoutEventHandler;
            }
            
            // set color key
            versionLabel.TextColorKey = "KioskFormContainer.Version";

            this.Activated += new EventHandler(KioskFormContainer_Activated);

            this.versionLabel.Width = this.versionLabel.PreferredWidth;
            this.versionLabel.RefreshBackground();

            KeyPreview = true;
        }
		
		/// <summary>
		/// create new KioskFormContainer that has the character of UIP
		/// </summary>
        /// <param name="viewSettings"></param>
        /// <param name="navigator"></param>
        public KioskFormContainer(ViewSettings[] viewSettings, 
                                  Navigator navigator):this()
		{
			_controller = new KioskFormController(navigator);
           
			_container = new Hashtable(viewSettings.Length);
            _viewSettingscontainer  = new Hashtable(viewSettings.Length);
			//instatiate objects to put into container
			foreach (ViewSettings setting in viewSettings)
			{
                if (!_viewSettingscontainer.Contains(setting.Name))
                {
                    _viewSettingscontainer.Add(setting.Name, setting);
                }
			}
            this.Closed += new EventHandler(KioskFormContainer_Closed);
		}

        #region Dispose method

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
				NavGuiDispose();

				// dispose off controls in the container
                if (_container != null)
                {
                    foreach (IDisposable control in _container.Values)
                    {
                        control.Dispose();
                    }
                }
                Languages.Changed -= new EventHandler(this.HandleLanguageChanged);
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Designer layout

        private void InitializeComponent()
        {
            this.versionLabel = new VersionLabelCtrl();
            this.backgroundImageBox = new ImageBox();
            this.logoImageBox = new ImageBox();
            this.messageImageBox = new ImageBox();
            this.buttonPlatform = new ImageBox();
            this.SuspendLayout();
            // 
            // versionLabel
            // 
            this.versionLabel.DatabaseKey = null;
            this.versionLabel.Font = new System.Drawing.Font("Arial", 8F);
            this.versionLabel.FontCategory = (TextCategory)15;
            this.versionLabel.ForeColor = System.Drawing.Color.White;
            this.versionLabel.Location = new System.Drawing.Point(9, 753);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(35, 16);
            this.versionLabel.TabIndex = 3;
            this.versionLabel.Text = "?";
            this.versionLabel.TextAlignLocked = true;
            this.versionLabel.TextDatabaseKey = null;
            this.versionLabel.TextFontCategory = (TextCategory)15;
            this.versionLabel.TextMargin = 0;
            this.versionLabel.TextOpacity = 255;
            this.versionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.versionLabel.TextUseParentText = true;
            this.versionLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // backgroundImageBox
            // 
            this.backgroundImageBox.DatabaseKey = "KioskFormBase.background";
            this.backgroundImageBox.Location = new System.Drawing.Point(0, 0);
            this.backgroundImageBox.Name = "backgroundImageBox";
            this.backgroundImageBox.Size = new System.Drawing.Size(1024, 768);
            this.backgroundImageBox.TabIndex = 4;
            this.backgroundImageBox.TabStop = false;
            // 
            // logoImageBox
            // 
            this.logoImageBox.DatabaseKey = "KioskFormBase.VelnetoLogo";
            this.logoImageBox.Location = new System.Drawing.Point(0, 0);
            this.logoImageBox.Name = "logoImageBox";
            this.logoImageBox.Size = new System.Drawing.Size(115, 36);
            this.logoImageBox.TabIndex = 5;
            this.logoImageBox.TabStop = false;
            // 
            // messageImageBox
            // 
            this.messageImageBox.DatabaseKey = "KioskFormBase.Instructions";
            this.messageImageBox.Location = new System.Drawing.Point(115, 0);
            this.messageImageBox.Name = "messageImageBox";
            this.messageImageBox.Size = new System.Drawing.Size(909, 84);
            this.messageImageBox.TabIndex = 6;
            this.messageImageBox.TabStop = false;
            // 
            // buttonPlatform
            // 
            this.buttonPlatform.DatabaseKey = "KioskFormBase.ButtonPlatform";
            this.buttonPlatform.Location = new System.Drawing.Point(711, 76);
            this.buttonPlatform.Name = "buttonPlatform";
            this.buttonPlatform.Size = new System.Drawing.Size(313, 568);
            this.buttonPlatform.TabIndex = 8;
            // 
            // KioskFormContainer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.buttonPlatform);
            this.Controls.Add(this.messageImageBox);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.logoImageBox);
            this.Controls.Add(this.backgroundImageBox);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "KioskFormContainer";
            this.ShowInTaskbar = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        #endregion

		#region !!! IKioskFormBase Implementation
		protected TaskEndOptions _endOptions = TaskEndOptions.EndTask;
		public TaskEndOptions TaskOptions 
		{
			get {return _endOptions;}
			set {_endOptions = value;}
		}

        public string SetBackground
        {
            set { backgroundImageBox.DatabaseKey = value; }
        }

		#endregion

        private void OnPrevious(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(OnPrevious), new object[] { sender, e });
                return;
            }
			IKioskPreviousHandler view = GetActiveView() as IKioskPreviousHandler;
            if (view != null)
            {
                view.HandlePrevious();
            }
        }

		private void OnStartOver(object sender, EventArgs e)
		{
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(OnStartOver), new object[] { sender, e });
                return;
            }
			IKioskStartOverHandler view = GetActiveView() as IKioskStartOverHandler;
			if (view != null)
			{
				view.HandleStartOver();
			}
		}

        /// <summary>
        /// Clear the state, mark the task as ended by timeout and close
        /// the container.
        /// </summary>
        private void ExitOnTimeout()
        {
            _controller.State.Clear();
            _endOptions = TaskEndOptions.EndTimeout;
            _endOptions.NavigationGraphName = _controller.Navigator.Name;

            Close();
        }       

        /// <summary>
        /// Invoke the view-specific action handler, if the current view has one.
        /// </summary>
        /// <param name="sender">button that was clicked/tapped</param>
        /// <param name="e">event arguments</param>
        private void OnActionClick(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(OnActionClick), new object[] { sender, e });
                return;
            }
			IKioskActionHandler view = GetActiveView() as IKioskActionHandler;
			if (view != null)
			{
				view.HandleAction();
			}
        }

		#region Navigation GUI operations
		
		/// <summary>
        /// Create the navigation panel (and its controls).  This method is called
        /// in the constructor by default and it is useful as a separate method so that it can be
        /// overridden and only create what is needed by an application.
        /// </summary>
        protected virtual void NavGuiCreateNavigationGui()
        {
            _navPanel = new KioskFormNavigationPanel();
            // _navPanel
            // 
            this._navPanel.ActionBtnKey = "BTN_CART";
            this._navPanel.ActionTextKey = null;
            this._navPanel.ActionVisible = true;
            this._navPanel.ActionEnabled = true;
            this._navPanel.LocalizedCoordsLanguage = "";
            this._navPanel.Location = new System.Drawing.Point(718, 87);
            this._navPanel.Name = "_navPanel";
            this._navPanel.PreviousTextKey = null;
            this._navPanel.PreviousVisible = true;
            this._navPanel.Size = new System.Drawing.Size(306, 170);
            this._navPanel.StartOverTextKey = null;
            this._navPanel.StartOverVisible = true;
            this._navPanel.TabIndex = 7;
            this.Controls.Add(this._navPanel);

		}

		/// <summary>
		/// invlaidate the navigation gui
		/// </summary>
		protected virtual void NavGuiInvalidate()
		{
			_navPanel.Invalidate();
		}
		
		// Properties
		/// <summary>
        /// Sets navigation panel action button visiblity.
		/// </summary>
		protected virtual bool NavGuiActionVisible
		{
			set{_navPanel.ActionVisible=value;}
		}

		/// <summary>
        /// Sets navigation panel action button enabled state.
		/// </summary>
        protected virtual bool NavGuiActionEnabled
        {
            set { _navPanel.ActionEnabled = value; }
        }

		/// <summary>
        /// Sets navigation panel action button text.
		/// </summary>
		protected virtual string NavGuiActionLabelKey
		{
			set{_navPanel.ActionTextKey=value;}
		}

		/// <summary>
        /// Sets navigation panel action button graphic.
		/// </summary>
		protected virtual string NavGuiActionGraphicKey
		{
			set{_navPanel.ActionBtnKey=value;}
		}

		/// <summary>
        /// Sets navigation panel startover button visibile.		
		/// </summary>
		protected virtual bool NavGuiStartOverVisible
		{
			set{_navPanel.StartOverVisible=value;}
		}

        /// <summary>
        /// Sets navigation panel previous button visiblity.
        /// </summary>
        protected virtual bool NavGuiPreviousVisible
        {
            set { _navPanel.PreviousVisible = value; }
        }

		/// <summary>
        /// Sets navigation panel startover button text.
		/// </summary>
		protected virtual string NavGuiStartOverLabelKey
		{
			set{_navPanel.StartOverTextKey=value;}
		}

		/// <summary>
        /// Sets navigation panel startover button graphic.
		/// </summary>
		protected virtual string NavGuiStartOverGraphicKey
		{
			set{_navPanel.StartOverBtnKey=value;}
		}

		/// <summary>
        /// Sets navigation panel previous button text.
		/// </summary>
		protected virtual string NavGuiPreviousLabelKey
		{
			set{_navPanel.PreviousTextKey=value;}
		}

		/// <summary>
        /// Sets navigation panel previous button graphic.
		/// </summary>
		protected virtual string NavGuiPreviousGraphicKey
		{
			set{_navPanel.PreviousBtnKey=value;}
		}

		/// <summary>
		/// nav gui visiblity
		/// </summary>
		protected virtual bool NavGuiVisible
		{
			set{_navPanel.Visible=value;}
		}

		
		/// <summary>
        /// Dispose the navigation gui ojbets.
		/// </summary>
		protected virtual void NavGuiDispose()
		{
			if (_navPanel != null)
		    {
				_navPanel.Dispose();
			}
		}

		/// <summary>
        /// Sets navigation panel previous button handler delegate.
		///
        /// This delegate is created by Hosting applications by supplying
        /// a system event handler method to the set accessor of this property.		
		/// 
        /// ex. HelpView.NavGuiPreviousClickHandler = new System.EventHandler(this.OnPrevious);
        /// </summary>
		protected virtual EventHandler NavGuiPreviousClickHandler
		{
			set{_navPanel.OnPrevious += value;}
		}

		/// <summary>
        /// Sets navigation panel startover button handler delegate.
		///
        /// This delegate is created by Hosting applications by supplying
        /// a system event handler method to the set accessor of this property.		
		/// 
        /// ex. HelpView.NavGuiStartOverClickHandler = new System.EventHandler(this.OnStartOver);
        /// </summary>
        protected virtual EventHandler NavGuiStartOverClickHandler
		{
			set{_navPanel.OnStartOver += value;}
		}

		/// <summary>
        /// Sets navigation panel action button handler delegate.
		///
        /// This delegate is created by Hosting applications by supplying
        /// a system event handler method to the set accessor of this property.		
		/// 
        /// ex. HelpView.NavGuiActionClickHandler = new System.EventHandler(this.OnActionClick);
        /// </summary>
        protected virtual EventHandler NavGuiActionClickHandler
		{
			set{_navPanel.OnAction += value;}
		}

		#endregion

        #region Logic step operations (activate, remove views)

        public Guid TaskId
        {
            get { return _controller.Navigator.CurrentState.TaskId; }
        }

        public IView GetActiveView()
        {
            return (IView) _current;
        }

        /// <summary>
        /// Activates the next View based on view name.
        /// </summary>
        /// <param name="viewName"></param>
        public virtual void Activate(string viewName)
        {
            // always display by default
            ViewChange viewChange = ViewChange.AcceptShow;
            Control control = (Control)_container[viewName];

            // do this work only when the form is ready and has it.
            IKioskInitializeView view = control as IKioskInitializeView;
            if (view != null)
            {
                viewChange = view.InitializeKioskFormView();
                // a view that redirected (navigated on) from InitializeKioskFormView declines to be shown
                if (_controller.Navigator.Redirecting)
                    viewChange = ViewChange.RejectShow;
                // do not show the view if the task is ending
                if (_taskEnding)
                {
                    viewChange = ViewChange.RejectShow;
                    Logger.LogWarn("Activate called but _taskEnding, rejecting show");
                    return;
                }
            }

            // is it okay to display the form
            if (viewChange == ViewChange.AcceptShow)
            {
                // initialize the container and kick start the process
                ActivateAcceptShowHook(viewName, control, _controller.State);

                if (!IsControlDisplayed(control))
                {
                    AddViewToContainer(control);
                }
                else
                {
                    ConfigureContainerGuiElements();
                    this.backgroundImageBox.Visible = false;
                }

                /// Task may have been ended in a hook function (see NavigateOnSmartCardInserted)
                if (_taskEnding)
                {
                    viewChange = ViewChange.RejectShow;
                    Logger.LogWarn("Activate called but _taskEnding, rejecting show");
                    return;
                }

                /// Activate the viewer only if it has not been activated
                if (!Visible)
                {
                    Visible = true;
                }
                else
                {
                    ConfigureInactivityTimeout(control);
                }
            }
        }

        public virtual void ActivateAcceptShowHook(string viewName, Control control, State state)
        {
            // nothing to do here
        }

        public int Count
        {
            get { return  _container.Count; }
        }

        public Hashtable GetCurrentViews()
        {
            return _container;
        }

        public Hashtable GetCurrentSettings()
        {
            return _viewSettingscontainer;
        }

        public virtual void ConfigureContainerGuiElements()
        {
            SetPreviousStartoverButtonVisibility();
            SetActionButtonVisiblity();
            SetVersionLabelVisibility();
        }
        
        /// <summary>
        /// Meant to be used if the form is hidden when we
        /// dont need to kill media but we do need to inform
        /// the form that it is no longer in front.
        /// </summary>
        internal void NoLongerInFront()
        {
            if (GetActiveView() is IKioskViewTransition2)
            {
                
                ((IKioskViewTransition2)GetActiveView()).KioskViewSuspended();
            }
        }

        /// <summary>
        /// Add a new control to the container.
        /// </summary>
        /// <param name="control"></param>
        protected virtual void AddViewToContainer(Control control)
        {
            // start busy cursor
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // Setup the background image box elements; their visibility
            // is taken from the settings of the current view.
            SetupBackgroundImageBox();
            this.backgroundImageBox.Visible = true;

            // Hides the instructional information until it gets reset.
            this.versionLabel.Visible = false;
            this.NavGuiVisible = false;

            // redraw all indicators so that they are not redrawn by views
            Update();

            IKioskViewTransition transition;
            // hide current view
            IKioskViewAutomationData viewData;
            if (_current != null)
            {
                this.Controls.Remove(_current);
                if (_current is IKioskViewTransition3)
                {
                    ((IKioskViewTransition3)_current).KioskViewRemoved();
                }

                viewData = _current as IKioskViewAutomationData;
                if (viewData != null)
                {
                    viewData.ClearViewAutomationData();
                    viewData.ViewBusy = false;
                }

            }
            _current = control;
            // activate new view
            if (!Visible)
            {
                Visible = true;
            }

            control.Size = this.Size;
            if (control is ICoordinateLocalizerParent)
            {
                CoordHelper.LocalizeCoords((ICoordinateLocalizerParent)control);
            }

            this.Controls.Add(control);
            control.SendToBack();
            Text = control.Name;
            control.Visible = false;   // Mono maps a view shown again only when its Visible changes
            control.Visible = true;

            transition = GetActiveView() as IKioskViewTransition;
            if (transition != null)
            {
                viewData = transition as IKioskViewAutomationData;
                if (viewData != null)
                {
                    viewData.ViewBusy = false;
                }
                transition.KioskViewActivated();
                IKioskActionSettings2 actionView = GetActiveView() as IKioskActionSettings2;
                if (actionView != null)
                {
                    actionView.KioskViewUpdateActionEnabled();
                }
            }

            if (IsControlDisplayed(control))
            {
                ConfigureContainerGuiElements();
            }

            // Preload the transparent text graphics.  This will prevent the delay
            // the first time the text is displayed in the show_transparent_text task.
            // The GuiUtils method will catch all exceptions and just return.  This is
            // because KioskDataExceptions are a valid result when fetching graphics.
            try { GuiUtils.PreloadTransparentControlGraphics(control); }
            catch { }

            this.versionLabel.RefreshBackground();

            // Toggle back to the container view
            this.backgroundImageBox.Visible = false;
            Cursor.Current = oldCursor;

            LoggingHelper.WritePerfLogEntry("view", control.Name);
        }

        /// <summary>
        /// Sets up the Background Image Box elements from the common formBase data
        /// of the current view.
        /// </summary>
        protected virtual void SetupBackgroundImageBox()
        {
            KioskFormBase myObj = GetActiveView() as KioskFormBase;

            if (myObj != null && myObj.ButtonPlatformVisible)
            {
                this.buttonPlatform.Visible = true;
            }
            else
            {
                this.buttonPlatform.Visible = false;
            }
            if (myObj != null && myObj.MessageVisible)
            {
                this.messageImageBox.Visible = true;
            }
            else
            {
                this.messageImageBox.Visible = false;
            }
            if (myObj != null && myObj.LogoVisible)
            {
                this.logoImageBox.Visible = true;
            }
            else
            {
                this.logoImageBox.Visible = false;
            }
        }

        private void SetupButtonGraphics()
        {
            // Sets the text and graphic for the nav buttons.
            IKioskNavigationPanelSettings navSettings = GetActiveView() as IKioskNavigationPanelSettings;
            if (navSettings != null)
            {
                NavGuiPreviousGraphicKey = navSettings.PreviousBtnKey;
                NavGuiPreviousLabelKey = navSettings.PreviousTextKey;
                NavGuiStartOverGraphicKey = navSettings.StartOverBtnKey;
                NavGuiStartOverLabelKey = navSettings.StartOverTextKey;
            }
        }

        private void SetPreviousStartoverButtonVisibility()
        {
            // Set the navigation button visibility and labels based on the current
            // view settings.
            IKioskNavigationPanelSettings navSettings = GetActiveView() as IKioskNavigationPanelSettings;
            if (navSettings != null)
            {
                // Check to see if any visibility settings are true and
                // only then setup the graphic keys.
                bool startOverVisible = navSettings.StartOverVisible;
                bool previousVisible = navSettings.PreviousVisible;
                NavGuiStartOverVisible = startOverVisible;
                NavGuiPreviousVisible = previousVisible;
                if (startOverVisible || previousVisible)
                {
                    SetupButtonGraphics();
                }
            }
            else
            {
                // Hide both buttons.
                NavGuiStartOverVisible = false;
                NavGuiPreviousVisible = false;
            }
        }

        private void SetActionButtonVisiblity()
        {
            // Set the Action button visibility, enabled and label based on the current
            // view settings.
            IKioskActionSettings view = GetActiveView() as IKioskActionSettings;
            if (view != null)
            {
                NavGuiActionVisible = view.ActionVisible;
                NavGuiActionEnabled = true;
                if (view.ActionVisible)
                {
                    // If visible then see if we need to setup the button text
                    // and graphic.
                    NavGuiActionLabelKey = view.ActionTextKey;
                    NavGuiActionGraphicKey = view.ActionGraphicKey;
                    IKioskActionSettings2 actionView = view as IKioskActionSettings2;
                    if (actionView != null && !actionView.ActionEnabled)
                    {
                        NavGuiActionEnabled = false;
                    }
                }
            }
            else
            {
                NavGuiActionVisible = false;
            }
        }

        private void SetVersionLabelVisibility()
        {
            // Set the version visibility based on the current view settings.
            IKioskVersionLabelSettings versionSettings = GetActiveView() as IKioskVersionLabelSettings;
            if (versionSettings != null)
            {
                bool versionLabel = versionSettings.VersionLabelVisible;
                this.versionLabel.Visible = versionLabel;
                if (versionLabel)
                {
                    this.versionLabel.RefreshBackground();
                }
            }
            else
            {
                // Not set, show by default.
                this.versionLabel.Visible = true;
                this.versionLabel.RefreshBackground();
            }
        }

        /// <summary>
        /// This method is used to detect whether the current control is being
        /// displayed on the form.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        private bool IsControlDisplayed(Control control)
        {
            bool isDisplayed = false;

            if (_current != null)
            {
                if (_current == control)
                    isDisplayed = true;
            }

            return isDisplayed;
        }

        Velneto.RetailPlatform.Logging.LoggingHelper _logger = null;
        private Velneto.RetailPlatform.Logging.LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                    _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("KioskFormContainer");
                return _logger;
            }
        }

        #endregion

        #region Container methods
        public void AddNewView(IView newView)
        {
            if (newView.GetType().IsSubclassOf(typeof(Form)))
            {
                // Changing border to None. 
                Form cont = (Form) newView;
                cont.TopLevel = false;
                cont.FormBorderStyle = FormBorderStyle.None;
            }

            Control view = (Control) newView;

            if (!view.Visible)
            {
                view.Visible = true;
            }
            _container.Add(newView.ViewName, view);
        }
 
        public void RemoveView(string viewName)
        {
            Control currentView = (Control) _container[viewName];
            if (currentView != null)
            {
                currentView.Dispose();
            }
            _container.Remove(viewName);
        }
        #endregion

        /// <summary>
        /// Listener for the Language changed event.
        /// </summary>
        protected virtual void HandleLanguageChanged(object obj, System.EventArgs args)
        {

            // relocalize the title bar coordinates (title bar is owned by Tasks).
            CoordHelper.LocalizeCoords(this);

             // relocalize nav coords.
            NavGuiInvalidate();

            // Next inform the current view that the lanaguage has changed.
            IKioskLanguageChangeHandler view = _current as IKioskLanguageChangeHandler;
            if (view != null)
            {
                try { view.LanguageChanged(); }
                catch (Exception) { }
            }

            // lastly repaint the entire window, this should happen on the next message
            this.Invalidate();
        }

        static KioskFormContainer _timeoutContainer = null;

        private void KioskFormContainer_Closed(object sender, EventArgs e)
        {
            if (_taskEnding)
            {
                return;
            }

            _taskEnding = true;
            UIPManager.OnCompletion(_controller.Navigator.CurrentState, _endOptions);
        }

        private static void IdleTimeout(object sender, EventArgs e) {
            if (_timeoutContainer == null) {
                return;
            }

            if (_timeoutContainer.InvokeRequired) {
                _timeoutContainer.Invoke(new EventHandler(IdleTimeout), new object[] { sender, e });
                return;
            }

            IKioskTimeoutHandler view = _timeoutContainer.GetActiveView() as IKioskTimeoutHandler;
            if (view != null) {
                view.HandleTimeout();
            }
        }

        private void KioskFormContainer_VisibleChanged(object sender, EventArgs e) {
            if (Visible) {
                ConfigureContainerGuiElements();
                ConfigureInactivityTimeout((Control)GetActiveView());
            }
        }

        protected void ConfigureInactivityTimeout(Control view) {
            KioskIdleTimeout.Enabled = false;

            _timeoutContainer = this;

            if (view == null) {
                Logger.LogDebug("IdleTimeout: Enabled=" + KioskIdleTimeout.Enabled.ToString() + " Interval=" + KioskIdleTimeout.Interval + " View was null");
                return;
            }

            string viewName = view.Text;
            int timeout = Cfg.GetInt("AttractLoop\\TimeoutByFormName", "Default", 300);

            if (Cfg.ValueExists("AttractLoop\\TimeoutByFormName", viewName)) {
                timeout = Cfg.GetInt("AttractLoop\\TimeoutByFormName", viewName, timeout);
            } else {
                try {
                    // Now check to see if we have a timeout for helper controls (Velneto Help, Affiliate).
                    string baseKeyName = "AttractLoop\\TimeoutByHelper\\";
                    if (Cfg.KeyExists(baseKeyName)) {
                        string[] controls = Cfg.GetSubKeyNames(baseKeyName);
                        foreach (string control in controls) {
                            try {
                                if (Cfg.GetBool(baseKeyName + control, "Enabled")) {
                                    // First, get the type 
                                    string typeString = Cfg.GetString(baseKeyName + control, "Type");
                                    IHelpControlIdleTimeouts cInfo = (IHelpControlIdleTimeouts) Activator.CreateInstance(Type.GetType(typeString));
                                    if (cInfo.UseMyTimeout) {
                                        timeout = Cfg.GetInt(baseKeyName + control, "TimeoutValue");
                                    }
                                }
                            } catch {
                            }
                        }
                    }
                } catch {
                }
            }

            if (timeout > 0) {
                KioskIdleTimeout.Interval = timeout * 1000;
                KioskIdleTimeout.Enabled = true;
            }

            view.Focus();
            Logger.LogDebug("IdleTimeout: Enabled=" + KioskIdleTimeout.Enabled.ToString() + " Interval=" + KioskIdleTimeout.Interval + " View=" + viewName);
        }

        private string _coordsLang = "";
        #region !!! ICoordinateLocalizerParent implementation
        /// <summary>
        /// language key used for coordinate localization on this form and its descendent controls.
        /// </summary>
        public string LocalizedCoordsLanguage
        {
            get
            {
                return _coordsLang;
            }

            set
            {
                _coordsLang = value;
            }
        }

        public string CoordinateLocalizationName
        {

            get { return this.GetType().Name; }
        }
        #endregion

        /// <summary>
        /// Traps and inhibits the paint of the background so we don't see 
        /// the actuall Windows desktop before we paint the real background.
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Do nothing
        }


        private Form CreateStateInspector()
        {
            Form f = null;
            ObjectTypeSettings settings = UIPConfiguration.Config.DefaultStateInspector;
            if (settings != null)
            {
                try
                {
                    IView v = GetActiveView();
                    object o = GenericFactory.Create(settings,
                        new object[] {v});
                    f = o as Form;
                }
                catch (Exception)
                {
                }
            }
            return f;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Home && (e.Modifiers & Keys.Shift) == Keys.Shift)
            {
                try
                {
                    Form dlg = CreateStateInspector();
                    if (dlg != null)
                    {
                        dlg.ShowDialog();
                        dlg.Dispose();
                        dlg = null;
                    }
                }
                catch (Exception exc)
                {
                    string s = exc.Message;
                }
            }
            base.OnKeyUp(e);
        }

        void KioskFormContainer_Activated(object sender, EventArgs e)
        {
            if (_timeoutContainer != this)
            {
                ConfigureInactivityTimeout(GetActiveView() as Control);
            }
        }

        public void ReactivateView()
        {
            if (GetActiveView() is IKioskViewTransition2)
            {
                
                ((IKioskViewTransition2)GetActiveView()).KioskViewReActivated();
            }
        }


        public void EndTask()
        {
            if (_taskEnding)
            {
                return;
            }
            _taskEnding = true;
            EndTaskHook(_current, _endOptions, _controller.State);
            if (_current != null && _current is IKioskViewTransition3) 
            {
                ((IKioskViewTransition3)_current).KioskViewRemoved();
                IKioskViewAutomationData viewData = _current as IKioskViewAutomationData;
                if (viewData != null)
                {
                    viewData.ClearViewAutomationData();
                }
            }

            UIPManager.OnCompletion(_controller.Navigator.CurrentState, _endOptions);
            Close();
        }

        public virtual void EndTaskHook(Control current,TaskEndOptions options, State state)
        {
            //nothing to do here
        }

	}
}
