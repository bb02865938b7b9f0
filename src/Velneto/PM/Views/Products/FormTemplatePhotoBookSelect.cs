/*
 * Hands a category list and a media state read from the flow configuration to its controller and
 * lets the controller decide whether the view is shown. The constructor reads both attributes
 * once. InitializeKioskFormView passes them on and returns the controller's verdict, and
 * activation tells the controller that the form is being entered. The action button is reported as
 * hidden, and a dummy controller replaces a missing one in debug mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.ShoppingCart;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// Summary description for FormTemplatePhotoBookSelect.
    /// </summary>
    public class FormTemplatePhotoBookSelect : KioskFormBase, IKioskViewTransition, IKioskActionSettings
    {


        /// <summary>
        /// The form only writes Categories and MediaState and never reads them back.
        /// </summary>
        public interface IController
        {

            void EnteringForm();
            ViewChange ShouldShowForm();
            string[] Categories
            {
                set;
            }
            string MediaState
            {
                set;
            }

        }


        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger;
        private string[] _categories;
        private string _catString;
        private string _MediaState;
        #region controller related

        private DummyController _dummy;
        public class DummyController : KioskFormController, IController
        {
            public DummyController(Navigator navigator) : base(navigator) { }
            #region IController Members
            public void EnteringForm() { }
            public string[] Categories { set { } }
            public string MediaState { set { } }
            public ViewChange ShouldShowForm() { return ViewChange.Noop; }
            #endregion
        }
        /// <summary>
        /// Uses the attached controller, which yields null if it lacks IController. Only when no
        /// controller exists and debug mode is on is a single dummy created and reused.
        /// </summary>
        private IController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy;
                }
                return Controller as IController;
            }
        }

        #endregion

        public FormTemplatePhotoBookSelect(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            _logger = new LoggingHelper("FormTemplatePhotoBookSelect");
            try
            {
                _catString = viewSettings.Navigator.GetAttribute("Categories", "");
                // An empty attribute maps to null rather than to a one-element array holding an
                // empty string; "A,B" becomes two entries.
                if(_catString.Equals(""))
                {
                    _categories =null;
                }
                else
                {
                    _categories =_catString.Split(',');
                }
                _logger.LogInfo("::FormKCPhotoSelect() - _categories - " + _categories);
            }
            catch (Exception ex)
            {
                _logger.LogInfo("getting categories from State " + ex.ToString());
                // If the attribute read itself threw, _catString was never assigned, so the
                // categories stay null and construction continues.
                if(_catString == null)
                {
                    _categories=null;
                }
                _logger.LogInfo("::FormKCPhotoSelect() - _categories is null");
            }
            // MediaState is read outside the try block, so a failure here is not caught by this
            // constructor.
            _MediaState = viewSettings.Navigator.GetAttribute("MediaState", "");
            _logger.LogInfo("::FormKCPhotoSelect() - _MediaState - " + _MediaState);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The component container is released only on an explicit dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);

            this.ButtonPlatformVisible = false;
            this.MessageTextKey = "FormKCPhotoSelect.Message";
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Name = "FormKCPhotoSelect";
            this.ShowInTaskbar = false;
            this.Text = "FormKCPhotoSelect";
        }
        #endregion

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            MyController.EnteringForm();
        }

        /// <summary>
        /// Both values are set before ShouldShowForm is called, so its answer can depend on them,
        /// and the returned ViewChange goes straight back to the caller.
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {
            MyController.Categories = _categories;
            MyController.MediaState = _MediaState;
            return MyController.ShouldShowForm();
        }

        #endregion

        #region IKioskActionSettings

        /// <summary>
        /// The action is always reported hidden, while the graphic and text keys are returned
        /// regardless.
        /// </summary>
        public bool ActionVisible
        {
            get { return false; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "PM2K_CONTINUE_LBL"; }
        }

        #endregion
    }
}
