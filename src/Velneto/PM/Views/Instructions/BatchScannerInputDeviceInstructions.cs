/*
 * Shows the batch-scanner instructions screen of the kiosk and takes all of its decisions from a
 * controller reached through IController. In debug mode with no controller attached, a
 * DummyController is used, which hides the label, shows no warning and never navigates.
 * InitializeKioskFormView runs the base setup and then returns the controller's navigation choice.
 * KioskViewActivated sets the label's visibility and fills in the maximum picture count. It can
 * also queue the damaged-print dialog with BeginInvoke, so the modal dialog opens only after
 * activation, including the base call, has finished.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Summary description for BatchScannerInputDeviceInstructions.
    /// </summary>
    public class BatchScannerInputDeviceInstructions : FormFileInputDeviceInstructions
    {

        #region Designer-generated Code
        #region View Controller Variables and Methods

        #region Controller Variables and Methods

        /// <summary>
        /// Signature used to post DamagedPrintWarning back onto the form's UI thread.
        /// </summary>
        private delegate void DamagedPrintsWarningDelegate();
        
        /// <summary>
        /// The three members the view reads from its controller; InitializeKioskFormView and
        /// KioskViewActivated are the only callers.
        /// </summary>
        public interface IController
        {
            bool ShowMaxCDPictureInfo { get;}
            ViewChange ThinkAndNavigate();
            bool ShowDamagedPrintWarning { get; }
        }

        /// <summary>
        /// Controller used only when no real controller is attached and DebugMode is on; every
        /// answer keeps the view passive.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            #region IController Members

            public bool ShowMaxCDPictureInfo
            {
                get { return false; }
            }

            public ViewChange ThinkAndNavigate()
            {
                return ViewChange.NoChange;
            }

            public bool ShowDamagedPrintWarning
            {
                get {return false;}
            }

            #endregion
        }

        /// <summary>
        /// Created on first need and reused on later reads of MyController.
        /// </summary>
        private DummyController _dummy;

        /// <summary>
        /// Returns the attached Controller cast with "as"; only when Controller is null and
        /// DebugMode is set does it hand back the shared DummyController instead.
        /// </summary>
        IController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                    {
                        // No navigator is supplied, which matches a controller that never
                        // navigates.
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }

                return (Controller as IController);
            }
        }
        #endregion // Controller Variables and Methods

        #endregion //View Controller Variables and Methods
        #endregion Designer-generated Code

        #region Variables

        private TransparentLabel InstructionsLabel;
        /// <summary>
        /// Media support instance used for looking up substituted text strings.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;
        #endregion Variables

        #region Constructor/Destructor

        public BatchScannerInputDeviceInstructions(ViewSettings settings)
            : base(settings)
        {
            #region Designer-generated Code

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            #endregion Designer-generated Code
        }
        #endregion Constructor/Destructor

        #region Designer-generated Code
        /// <summary>
        /// This method is called by the Form Appearance Framework to initialize the view.
        /// </summary>
        /// <returns></returns>
        public override ViewChange InitializeKioskFormView()
        {
            base.InitializeKioskFormView();
            // The framework acts on the returned ViewChange; the dummy's NoChange keeps this view
            // on screen.
            return MyController.ThinkAndNavigate();
        }

        /// <summary>
        /// This method is called when the Kiosk FAF decides that the view is visible and should activate itself.
        /// </summary>
        public override void KioskViewActivated()
        {
            // If the Controller says to display the preferences max based on what is selected and runtime
            InstructionsLabel.Visible = MyController.ShowMaxCDPictureInfo;
            // Visibility was set from the controller just above, so the count is computed only
            // when it will be shown.
            if (InstructionsLabel.Visible)
            {
                // set picture controllers and get max value to display
                SetupPictureCD cdSettings = new SetupPictureCD();
                // Total pictures across all CDs, for example MaxCDs 2 and MaxPictures 100 give
                // 200, which is put into the text in place of its placeholder.
                int maxPictures = cdSettings.MaxCDs * cdSettings.MaxPictures;
                string text = _mm.GetTextStringSubst(
                    "FileInputDeviceInstructions.BatchScannerInstructions",
                    new string[] { maxPictures.ToString() });
                // InitializeComponent set a text key on the label; it is cleared here before the
                // substituted string is assigned.
                InstructionsLabel.TextDatabaseKey = null;
                InstructionsLabel.Text = text;
            }

            if (MyController.ShowDamagedPrintWarning)
            {
                // Queued rather than called, so the modal dialog does not block KioskViewActivated
                // or the base activation that follows.
                this.BeginInvoke(new DamagedPrintsWarningDelegate(DamagedPrintWarning));
            }

            base.KioskViewActivated();
        }
        #endregion Designer-generated Code

        #region Methods
        /// <summary>
        /// Shows a modal alert with one Continue button; if called from another thread it re-enters
        /// itself on the UI thread through a blocking Invoke.
        /// </summary>
        private void DamagedPrintWarning()
        {
            if (InvokeRequired)
            {
                Invoke(new DamagedPrintsWarningDelegate(DamagedPrintWarning), null);
            }
            else
            {
                KioskMessageBox dlg = new KioskMessageBox();
                dlg.TextColor = System.Drawing.Color.White;

                dlg.LabelDatabaseKeys = "Common.OK";
                dlg.ButtonDatabaseKeys = "Dialog.Button.Continue";
                dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                dlg.MessageText = MediaSupport.Instance.GetTextString("FormBatchScannerInput.OriginalPictureWarning");
                // Blocks until dismissed; the button pressed is not read.
                dlg.ShowDialog();
            }
        }
        #endregion Methods

        #region Designer-generated Code
        /// <summary>
        /// Lays out the single instructions label at 768,336 inside the 1024 by 768 client area.
        /// </summary>
        private void InitializeComponent()
        {
            this.InstructionsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // InstructionsLabel
            // 
            this.InstructionsLabel.DatabaseKey = "FileInputDeviceInstructions.BatchScannerInstructions";
            this.InstructionsLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InstructionsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.InstructionsLabel.ForeColor = System.Drawing.Color.White;
            this.InstructionsLabel.Location = new System.Drawing.Point(768, 336);
            this.InstructionsLabel.Name = "InstructionsLabel";
            this.InstructionsLabel.Size = new System.Drawing.Size(232, 120);
            this.InstructionsLabel.TabIndex = 101;
            this.InstructionsLabel.Text = "transparentLabel1";
            this.InstructionsLabel.TextAlignLocked = false;
            this.InstructionsLabel.TextColorKey = null;
            this.InstructionsLabel.TextDatabaseKey = "FileInputDeviceInstructions.BatchScannerInstructions";
            this.InstructionsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.InstructionsLabel.TextMargin = 0;
            this.InstructionsLabel.TextOpacity = 255;
            this.InstructionsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.InstructionsLabel.TextUseParentText = true;
            this.InstructionsLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // BatchScannerInputDeviceInstructions
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.InstructionsLabel);
            this.Name = "BatchScannerInputDeviceInstructions";
            this.Controls.SetChildIndex(this.InstructionsLabel, 0);
            this.ResumeLayout(false);

        }
        #endregion Designer-generated Code


    }
}
