/*
 * Runs the setup screen for three print options: whether they are enabled, which side the border
 * goes on, and whether a date is included. The option values live in the controller, not in the
 * buttons. Each click handler changes a controller flag, marks the form dirty and calls
 * RefreshForm, which sets the buttons from the controller and picks the sample image.
 * KioskViewActivated clears the dirty flag, asks the controller to load its state, then refreshes.
 * Save and Cancel tell the controller first, then run the base form's handling.
 */
using System;
using System.Windows.Forms;
using Velneto.DPS.Admin;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;


namespace Velneto.DPS.Admin.PrintProductsSetup
{
    public partial class FormDPrintSetup : FormSetupBase, IKioskViewTransition
    {
        #region Constructors

        public FormDPrintSetup(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The form reads and writes the three flags through this interface, and calls EnteringForm
        /// each time the view is activated, before the first refresh.
        /// </summary>
        public interface IController
        {
            bool EnableDPrints { get; set; }
            bool IncludeDate { get; set; }
            bool BorderonLeft { get; set; }

            void EnteringForm();
            void SaveClicked();
            void CancelClicked();
        }

        /// <summary>
        /// Returns null when the base Controller does not implement IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                return Controller as IController;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Flips the flag rather than reading the button's state, because RefreshForm sets Checked
        /// from the controller afterwards.
        /// </summary>
        private void btnEnableDPrints_Click(object sender, EventArgs e)
        {
            _dirty = true;
            MyController.EnableDPrints = !MyController.EnableDPrints;
            RefreshForm();
        }

        /// <summary>
        /// The radio pairs set a fixed value instead of toggling, so clicking the option already
        /// chosen still marks the form dirty.
        /// </summary>
        private void btnLocationLeft_Click(object sender, EventArgs e)
        {
            _dirty = true;
            MyController.BorderonLeft = true;
            RefreshForm();
        }
        private void btnLocationRight_Click(object sender, EventArgs e)
        {
            _dirty = true;
            MyController.BorderonLeft = false;
            RefreshForm();
        }

        private void btnDateYes_Click(object sender, EventArgs e)
        {
            _dirty = true;
            MyController.IncludeDate = true;
            RefreshForm();
        }

        private void btnDateNo_Click(object sender, EventArgs e)
        {
            _dirty = true;
            MyController.IncludeDate = false;
            RefreshForm();
        }

        /// <summary>
        /// The controller is told before the base handler runs.
        /// </summary>
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            MyController.CancelClicked();
            base.btnCancel_Click(sender, e);
        }

        protected override void btnSave_Click(object sender, EventArgs e)
        {
            MyController.SaveClicked();
            base.btnSave_Click(sender, e);
        }

        #endregion

        #region Methods

        public void KioskViewActivated()
        {
           // Keys are chosen again on every activation through GetMetricOrEnglishKey.
           _enable_Label.DatabaseKey = MediaSupport.Instance.GetMetricOrEnglishKey("DPrintSetup.Enable");
           lblTitle.DatabaseKey = MediaSupport.Instance.GetMetricOrEnglishKey("DPrintSetup.Title");
           // Reset before EnteringForm, so freshly loaded values start with Save disabled.
           _dirty = false;
           MyController.EnteringForm();

           RefreshForm();
        }

        private void RefreshForm()
        {
            // When disabled, the date and border buttons are only disabled; their Checked state
            // stays as last set.
            if (MyController.EnableDPrints == true)
            {
                btnEnableDPrints.Checked = true;
                btnDateYes.Enabled = true;
                btnDateNo.Enabled = true;
                btnLocationLeft.Enabled = true;
                btnLocationRight.Enabled = true;
                btnDateYes.Checked = MyController.IncludeDate;
                btnDateNo.Checked = !MyController.IncludeDate;
                btnLocationLeft.Checked = MyController.BorderonLeft;
                btnLocationRight.Checked = !MyController.BorderonLeft;
            }
            else
            {
                btnEnableDPrints.Checked = false;
                btnDateYes.Enabled = false;
                btnDateNo.Enabled = false;
                btnLocationLeft.Enabled = false;
                btnLocationRight.Enabled = false;
            }            

            // The eight branches cover every combination of the three flags. For example, enabled
            // with no date and border on the right gives RightNoDate; the same with printing
            // disabled gives RightNoDateDIM.
            if (MyController.EnableDPrints == true && MyController.IncludeDate == false && MyController.BorderonLeft == false)
            {
                imgSample.DatabaseKey = "DPrintSample.RightNoDate";
            }
            else if (MyController.EnableDPrints == true && MyController.IncludeDate == false && MyController.BorderonLeft == true)
            {
                imgSample.DatabaseKey = "DPrintSample.LeftNoDate";
            }
            else if (MyController.EnableDPrints == true && MyController.IncludeDate == true && MyController.BorderonLeft == false)
            {
                imgSample.DatabaseKey = "DPrintSample.RightDate";
            }
            else if (MyController.EnableDPrints == true && MyController.IncludeDate == true && MyController.BorderonLeft == true)
            {
                imgSample.DatabaseKey = "DPrintSample.LeftDate";
            }
            else if (MyController.EnableDPrints == false && MyController.IncludeDate == false && MyController.BorderonLeft == false)
            {
                imgSample.DatabaseKey = "DPrintSample.RightNoDateDIM";
            }
            else if (MyController.EnableDPrints == false && MyController.IncludeDate == false && MyController.BorderonLeft == true)
            {
                imgSample.DatabaseKey = "DPrintSample.LeftNoDateDIM";
            }
            else if (MyController.EnableDPrints == false && MyController.IncludeDate == true && MyController.BorderonLeft == false)
            {
                imgSample.DatabaseKey = "DPrintSample.RightDateDIM";
            }
            else if (MyController.EnableDPrints == false && MyController.IncludeDate == true && MyController.BorderonLeft == true)
            {
                imgSample.DatabaseKey = "DPrintSample.LeftDateDIM";
            }

            // Save stays disabled until some option is clicked after activation.
            btnSave.Enabled = _dirty;
        }

        #endregion

        /// <summary>
        /// Set by every option click and cleared only in KioskViewActivated.
        /// </summary>
        private bool _dirty;
    }
}
