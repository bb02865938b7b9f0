using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;

using Microsoft.ApplicationBlocks.UIProcess;


namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// This form is used for the WPF implementation of the Single Design load screen.
    /// </summary>
    public class FormLoadSingleDesignXL : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskVersionLabelSettings
    {
        /// <summary>
        /// This interface defines and serves as the access from the form to the controller.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            ViewChange ShouldShowForm();
        }

        private LoggingHelper _logger;
        private System.ComponentModel.IContainer _components;
        private System.Windows.Forms.Integration.ElementHost _elementHost;
        private LoadSingleDesignContainer _loadSingleDesignContainer;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the FormLoadSingleDesignXL class used by the designer.
        /// </summary>
        public FormLoadSingleDesignXL()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the FormLoadSingleDesignXL class using the settings provided.
        /// </summary>
        /// <param name="viewSettings">The settings for the view to use.</param>
        public FormLoadSingleDesignXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            _logger = new LoggingHelper("FormLoadSingleDesignXL");
        }

        #endregion

        /// <summary>
        /// Gets the controller.
        /// </summary>
        FormLoadSingleDesignXL.IController MyController { get { return Controller as FormLoadSingleDesignXL.IController; } }

        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        public override void KioskViewActivated()
        {
            _loadSingleDesignContainer.DataContext = this.Controller as FormLoadSingleDesignXLController;

            MyController.EnteringForm();
            // Disabling FormTitle for Single Design, since we are not supposed to show anything on the left side of the form
            ScreenTitleTextKey = "";
        }

        /// <summary>
        /// Defers StartOver handling to the base form.
        /// </summary>
        public override bool HandleStartOver()
        {
            return base.HandleStartOver();
        }

        public bool VersionLabelVisible
        {
            get
            {
                return false;
            }
        }

        public override ViewChange InitializeKioskFormView()
        {
            return MyController.ShouldShowForm();
        }

        private void DisposeElementHostControls()
        {
            try
            {
                if (_elementHost != null)
                {
                    FrameworkElement childFrameworkElement = _elementHost.Child as FrameworkElement;
                    if (childFrameworkElement != null)
                    {
                        SizeChangedEventHandler sizeChangedHandler = (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), _elementHost, @"childFrameworkElement_SizeChanged");
                        childFrameworkElement.SizeChanged -= sizeChangedHandler;
                    }
                    _elementHost.Child = null;
                    _elementHost.Dispose();
                    _elementHost.Parent = null;
                    _elementHost = null;
                }

                _loadSingleDesignContainer = null;
            }
            catch (Exception ex)
            {
                LoggingHelper logger = new LoggingHelper("FormPaperSelectionXL");
                logger.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._components != null)
                {
                    this._components.Dispose();
                }

                DisposeElementHostControls();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _components = new System.ComponentModel.Container();
            _elementHost = new System.Windows.Forms.Integration.ElementHost();
            _loadSingleDesignContainer = new LoadSingleDesignContainer();

            this.SuspendLayout();

            // 
            // elementHost
            // 
            this._elementHost.BackColor = System.Drawing.SystemColors.Control;
            this._elementHost.ForeColor = System.Drawing.SystemColors.ControlLight;
            this._elementHost.Location = new System.Drawing.Point(0, 90);
            this._elementHost.Name = "_elementHost";
            this._elementHost.Size = new System.Drawing.Size(1920, 1080 - 90);
            this._elementHost.TabIndex = 1;
            this._elementHost.Text = "";
            this._elementHost.Child = this._loadSingleDesignContainer;

            // 
            // FormLoadSingleDesignXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this._elementHost);
            this.Name = "FormLoadSingleDesignXL";
            this.Text = "FormLoadSingleDesignXL";
            this.Controls.SetChildIndex(this._elementHost, 0);

            this.ResumeLayout(false);
        }
    }
}
