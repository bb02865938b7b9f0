/*
 * Reads the Categories, MediaState and MessageTextKey attributes from the navigator when the form
 * is built. On initialization it passes the categories and media state to the controller and
 * returns the controller's ShouldShowForm result as the view change. On activation it shows the
 * instructions message key. When no controller is attached and DebugMode is on, a lazily created
 * MyDummyController is used instead, and it always answers ShowNextView.
 */
#region

using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;

#endregion

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// Summary description for FormPackages.
    /// </summary>
    public class FormPackages : Form12Buttons, IKioskViewTransition
    {
        #region Members

        private string[] _categories;
        private string catString;
        private string _MediaState;
        private string _Instructions;
        /// <summary>
        /// Created on first use by MyController and kept, so every debug-mode call sees the same
        /// instance.
        /// </summary>
        private MyDummyController _dummy;
        
        #endregion Members

        private IPackagesController MyController
        {
            get
            {
                // The dummy is only used when Controller is null and DebugMode is on. Otherwise
                // the as cast returns null for a controller that does not implement
                // IPackagesController.
                if (Controller == null && DebugMode)
                {
                    if(_dummy== null)
                        _dummy = new MyDummyController(null);
                    return _dummy as IPackagesController;
                }
                return Controller as IPackagesController;
            }
        }

        public FormPackages(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //			
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _logger = new RetailPlatform.Logging.LoggingHelper("FormPackages");
            try
            {
                // The attribute is a comma-separated list: "a,b" gives {"a","b"}, and an empty
                // value leaves _categories null.
                catString = viewSettings.Navigator.GetAttribute("Categories", string.Empty);
                if (catString.Equals(""))
                    _categories = null;
                else
                    _categories = catString.Split(',');
            }
            catch (System.Exception ex)
            {
                _logger.LogInfo("getting categories from State " + ex.ToString() );
                // If the lookup threw before catString was assigned, categories stay null.
                if (catString == null)
                    _categories = null;
            }
            _MediaState = viewSettings.Navigator.GetAttribute("MediaState", string.Empty);

            try
            {
                // The default key is set before the lookup, so it remains when the attribute is
                // empty or the lookup throws.
                _Instructions = "FormPackages.Instructions";
                string _paraTag = viewSettings.Navigator.GetAttribute("MessageTextKey", string.Empty);
                if (_paraTag != null && _paraTag.Length > 0)
                {
                    _Instructions = _paraTag;
                }
            }
            catch
            {
                _Instructions = "FormPackages.Instructions";
            }
        }

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {

            SuspendLayout();
            // 
            // FormPackages
            // 
            ButtonPlatformVisible = false;
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(1024, 768);
            Name = "FormPackages";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "FormPackages";
            ResumeLayout(false);

        }

        public override void KioskViewActivated()
        {
            // ViewBusy stays true across base activation and the message key assignment, and is
            // cleared only after both.
            ViewBusy = true;
            base.KioskViewActivated();
            MessageTextKey = _Instructions;
            ViewBusy = false;
        }

        public override ViewChange InitializeKioskFormView()
        {
            // Categories and media state are assigned before ShouldShowForm is called.
            MyController.Categories = _categories;
            MyController.MediaState = _MediaState;
            return MyController.ShouldShowForm();
        }


        #endregion Overrides

        /// <summary>
        /// Write-only inputs taken from the template, plus the decision whether this form is
        /// displayed.
        /// </summary>
        public interface IPackagesController
        {
            /// <summary>
            /// Sets the categories from the template.
            /// </summary>
            string[] Categories
            {
                set;
            }

            /// <summary>
            /// Sets the media state from the template.
            /// </summary>
            string MediaState
            {
                set;
            }

            /// <summary>
            /// Determines if the form should be displayed...
            /// </summary>
            ViewChange ShouldShowForm();
        }

        public class MyDummyController : KioskFormController, IPackagesController
        {
            #region IPackagesController Members

            public MyDummyController(Navigator navigator)
                : base(navigator)
            {
            }

            public void EnteringForm()
            {
            }

            /// <summary>
            /// Always returns ShowNextView, whatever categories or media state were set.
            /// </summary>
            public Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowForm()
            {
                return Microsoft.ApplicationBlocks.UIProcess.ViewChange.ShowNextView;
            }

            /// <summary>
            /// Both setters discard the assigned value.
            /// </summary>
            public string[] Categories
            {
                set { }
            }

            public string MediaState
            {
                set { }
            }
            #endregion
        }
    }
} // Namespace Velneto.PM.Views.Products
