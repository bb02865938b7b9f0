/*
 * Provides an admin screen for poster printing options: canvas and faux-canvas enablement, paper
 * cut mode, and supported paper and canvas sizes. The form keeps no setting of its own; it reads
 * and writes every value through the IController it is given. KioskViewActivated runs when the
 * view is shown. It calls EnteringForm, sets labels and the visibility that does not change while
 * the screen is open, then calls RefreshView. Each click handler writes to the controller and then
 * calls RefreshView. RefreshView rebuilds the checked states, the canvas rows and the Save
 * button's enabled state from the controller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Admin.PrintProductsSetup
{
    public partial class FormSetupPosterOptions : FormSetupBase, IKioskViewTransition
    {
        public FormSetupPosterOptions(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // The lookups and tag assignments below refer to controls created here, so they must
            // come after this call.
            InitializeComponent();

            _mediaRadios = new Dictionary<string, ImageToggleButton>();
            _mediaRadios[TagCanvas] = btnMediaCanvas;
            _mediaRadios[TagLuster] = btnMediaLuster;
            btnMediaCanvas.Tag = TagCanvas;
            btnMediaLuster.Tag = TagLuster;

            _paperCutRadios = new Dictionary<string, ImageToggleButton>();
            _paperCutRadios[TagSingle] = btnSingleCut;
            _paperCutRadios[TagDouble] = btnDoubleCut;

            // Groups every control of the cut-mode section so that DisplayPaperCutModeControls can
            // show or hide them together.
            _paperCutControls = new List<Control>();
            _paperCutControls.Add(btnSingleCut);
            _paperCutControls.Add(btnDoubleCut);
            _paperCutControls.Add(lblSingleCut);
            _paperCutControls.Add(lblDoubleCut);
            _paperCutControls.Add(lblPaperCutTitle);
            _paperCutControls.Add(imgSingleCut);
            _paperCutControls.Add(imgDoubleCut);
            
            // These tags are the strings btnPaperMode_Click sends as PosterPaperCutMode and the
            // strings SetPaperCutModeTo matches against. They must equal the controller's mode
            // values.
            btnDoubleCut.Tag = TagDouble;
            btnSingleCut.Tag = TagSingle;
        }

        public const string TagLuster = "poster_lusterpaper";
        public const string TagCanvas = "poster_canvas";
        public const string TagSingle = "Single";
        public const string TagDouble = "Double";

        #region Values for MediaCode1

        private const string Epson7800 = "Epson7800Poster";
        private const string Epson7880 = "Epson7880Poster";

        #endregion

        #region Fields
        /// <summary>
        /// The `as` cast yields null when Controller does not implement IController, and then each
        /// member access below throws NullReferenceException.
        /// </summary>
        IController MyController
        {
            get { return Controller as IController; }
        }
        Dictionary<string, ImageToggleButton> _mediaRadios;
        Dictionary<string, ImageToggleButton> _paperCutRadios;
        List<Control> _paperCutControls;
        #endregion

        public void KioskViewActivated()
        {
            // Called before any controller property is read on this screen.
            MyController.EnteringForm();

            // Label keys are chosen on every activation, so a metric or English setting changed
            // elsewhere takes effect the next time the screen is shown.
            lblSize24Paper.TextDatabaseKey = MediaSupport.Instance.GetMetricOrEnglishKey("FormSetupPosterOptions.lblSize24");
            lblSize42Paper.TextDatabaseKey = MediaSupport.Instance.GetMetricOrEnglishKey("FormSetupPosterOptions.lblSize42");
            lblSize24And42Paper.TextDatabaseKey = MediaSupport.Instance.GetMetricOrEnglishKey("FormSetupPosterOptions.lblSize24And42");

            lblSize24Canvas.TextDatabaseKey = MediaSupport.Instance.GetMetricOrEnglishKey("FormSetupPosterOptions.lblSize24");
            lblSize42Canvas.TextDatabaseKey = MediaSupport.Instance.GetMetricOrEnglishKey("FormSetupPosterOptions.lblSize42");
            lblSize24And42Canvas.TextDatabaseKey = MediaSupport.Instance.GetMetricOrEnglishKey("FormSetupPosterOptions.lblSize24And42");

            // The paper-size rows depend only on ShowSizeSelection and are set once here. The
            // canvas-size rows also depend on CanvasMediaOperation, which changes on click, so
            // RefreshView handles those.
            lblSelectPaperSize.Visible = MyController.ShowSizeSelection;
            lblPaper.Visible = MyController.ShowSizeSelection;
            btnSize24Paper.Visible = lblSize24Paper.Visible = MyController.ShowSizeSelection;
            btnSize42Paper.Visible = lblSize42Paper.Visible = MyController.ShowSizeSelection;
            btnSize24And42Paper.Visible = lblSize24And42Paper.Visible = MyController.ShowSizeSelection;

            DisplayPaperCutModeControls(MyController.Is78xxPosterAvailable);

            // The faux-canvas checkbox sits at y 59 and is 50 high, so it reaches y 109 and would
            // overlap the canvas row at y 86. Moving that row to 126 places it below. When faux
            // canvas is not possible, the faux row is hidden and the canvas row stays at 86.
            if (MyController.FauxCanvasMediaOperationPossible)
            {
                btnCanvasOperation.Location = new Point(btnCanvasOperation.Location.X, 126);
                lblEnableCanvas.Location = new Point(lblEnableCanvas.Location.X, 126);
            }

            // RefreshView does not set this checkbox, so this is the only place its state is
            // loaded from the controller.
            btnFauxCanvasOperation.Checked = MyController.FauxCanvasMediaOperation;
            btnFauxCanvasOperation.Visible = MyController.FauxCanvasMediaOperationPossible;
            lblEnableFauxCanvas.Visible = MyController.FauxCanvasMediaOperationPossible;

            RefreshView();
        }

        private void btnPaperMode_Click(object sender, EventArgs e)
        {
            // Both cut buttons share this handler, and the sender's Tag carries "Single" or
            // "Double" as set in the constructor.
            string tag = ((Control)sender).Tag.ToString();
            MyController.PosterPaperCutMode = tag;
            RefreshView();
        }

        private void btnCanvasOperation_Click(object sender, EventArgs e)
        {
            // The button's current Checked value becomes the controller setting. RefreshView then
            // updates the dependent controls, such as the canvas size rows and the enabled state
            // of the media radios.
            bool isChecked = ((ImageToggleButton)sender).Checked;
            MyController.CanvasMediaOperation = isChecked;
            RefreshView();
        }

        private void btnFauxCanvasOperation_Click(object sender, EventArgs e)
        {
            bool isChecked = ((ImageToggleButton)sender).Checked;
            MyController.FauxCanvasMediaOperation = isChecked;
            RefreshView();
        }

        private void btnSize24Paper_Click(object sender, EventArgs e)
        {
            // The three paper radios map onto two flags: 24 only is (true, false), 42 only is
            // (false, true) and both is (true, true). RefreshView decodes the same pairs.
            MyController.Size24Supported = true;
            MyController.Size42Supported = false;
            RefreshView();
        }

        private void btnSize42Paper_Click(object sender, EventArgs e)
        {
            MyController.Size24Supported = false;
            MyController.Size42Supported = true;
            RefreshView();
        }

        private void btnSize24And42Paper_Click(object sender, EventArgs e)
        {
            MyController.Size24Supported = true;
            MyController.Size42Supported = true;
            RefreshView();
        }

        private void btnSize24Canvas_Click(object sender, EventArgs e)
        {
            // This uses the same three-way mapping as the paper sizes, applied to the canvas
            // flags.
            MyController.CanvasSize24Supported = true;
            MyController.CanvasSize42Supported = false;
            RefreshView();
        }

        private void btnSize42Canvas_Click(object sender, EventArgs e)
        {
            MyController.CanvasSize24Supported = false;
            MyController.CanvasSize42Supported = true;
            RefreshView();
        }

        private void btnSize24And42Canvas_Click(object sender, EventArgs e)
        {
            MyController.CanvasSize24Supported = true;
            MyController.CanvasSize42Supported = true;
            RefreshView();
        }

        protected override void btnSave_Click(object sender, EventArgs e)
        {
            // Saving and cancelling are left entirely to the controller. The form does not refresh
            // here.
            MyController.SaveBtnClicked();
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            MyController.CancelBtnClicked();
        }

        private void SetPaperCutModeTo(string tag)
        {
            foreach(ImageToggleButton radio in _paperCutRadios.Values)
            {
                // Checks the radio whose tag equals the given mode and unchecks the other. A null
                // or unknown mode leaves both unchecked, because Equals returns false for each
                // radio.
                radio.Checked = (radio.Tag.ToString().Equals(tag));
            }
        }

        private void SetMediaCanvas(bool isEnabled)
        {
            // The checkbox and the media radios with their labels follow one flag, so the media
            // choice is enabled only while canvas operation is on.
            btnCanvasOperation.Checked = isEnabled;
            btnMediaCanvas.Enabled = lblMediaCanvas.Enabled =
            btnMediaLuster.Enabled = lblMediaLuster.Enabled = isEnabled;
        }

        private void DisplayPaperCutModeControls(bool displayValue)
        {
            foreach(Control controlToDisplay in _paperCutControls)
            {
                controlToDisplay.Visible = displayValue;
            }
        }

        private void RefreshView()
        {
            // Canvas size rows need both size selection and canvas operation. For example, turning
            // canvas off hides all three rows even when ShowSizeSelection is true.
            lblCanvas.Visible = MyController.ShowSizeSelection && MyController.CanvasMediaOperation;

            btnSize24Canvas.Visible = lblSize24Canvas.Visible = MyController.ShowSizeSelection && MyController.CanvasMediaOperation;
            btnSize42Canvas.Visible = lblSize42Canvas.Visible = MyController.ShowSizeSelection && MyController.CanvasMediaOperation;
            btnSize24And42Canvas.Visible = lblSize24And42Canvas.Visible = MyController.ShowSizeSelection && MyController.CanvasMediaOperation;
 
            // Save becomes clickable only once the controller reports a change, and it is
            // recomputed after every click.
            btnSave.Enabled = MyController.SettingsChanged;

            SetMediaCanvas(MyController.CanvasMediaOperation);
            SetPaperCutModeTo(MyController.PosterPaperCutMode);

            // Any pair other than (false, true) or (true, true) falls to the last branch. This
            // includes (false, false), which shows the 24 radio as checked.
            if(!MyController.Size24Supported && MyController.Size42Supported)
            {
                btnSize42Paper.Checked = true;
                btnSize24Paper.Checked = false;
                btnSize24And42Paper.Checked = false;
            }
            else if(MyController.Size24Supported && MyController.Size42Supported)
            {
                btnSize24And42Paper.Checked = true;
                btnSize24Paper.Checked = false;
                btnSize42Paper.Checked = false;
            }
            else
            {
                btnSize24Paper.Checked = true;
                btnSize42Paper.Checked = false;
                btnSize24And42Paper.Checked = false;
            }


            // Decodes the canvas flags with the same rules as the paper block above.
            if(!MyController.CanvasSize24Supported && MyController.CanvasSize42Supported)
            {
                btnSize42Canvas.Checked = true;
                btnSize24Canvas.Checked = false;
                btnSize24And42Canvas.Checked = false;
            }
            else if(MyController.CanvasSize24Supported && MyController.CanvasSize42Supported)
            {
                btnSize24And42Canvas.Checked = true;
                btnSize24Canvas.Checked = false;
                btnSize42Canvas.Checked = false;
            }
            else
            {
                btnSize24Canvas.Checked = true;
                btnSize42Canvas.Checked = false;
                btnSize24And42Canvas.Checked = false;
            }
        }

    }

    public partial class FormSetupPosterOptions
    {
        /// <summary>
        /// Defines the settings and actions the form needs. Each setter is followed by RefreshView,
        /// which reads the getters back, including SettingsChanged.
        /// </summary>
        public interface IController
        {
            void EnteringForm();

            void SaveBtnClicked();
            void CancelBtnClicked();

            bool CanvasMediaOperation { get; set; }
            bool FauxCanvasMediaOperation { get; set; }
            bool FauxCanvasMediaOperationPossible { get; }
            string PosterPaperCutMode { get; set; }
            /// <summary>
            /// Decides whether the whole paper cut section is shown on activation.
            /// </summary>
            bool Is78xxPosterAvailable { get; }

            bool ShowSizeSelection { get; }

            bool Size24Supported { get; set; }

            bool Size42Supported { get; set; }

            bool CanvasSize24Supported { get; set; }

            bool CanvasSize42Supported { get; set; }

            bool SettingsChanged { get; }
        }
    }
}
