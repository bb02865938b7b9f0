/*
 * A kiosk edit screen for cropping, zooming and picking a canvas wrap style. It hosts two WPF
 * controls inside WinForms element hosts: a crop editor and a described-choice selector. Both
 * controls are bound to the controller, which holds the print and frame size, the bitmaps, the
 * region of interest and the wrap style. On activation the form notifies the controller, builds
 * the controls once, syncs the six move/zoom buttons and then defers revealing the content. The
 * buttons drive the editor by fixed steps, and the editor's PropertyChanged events feed enable
 * states back to them.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using System.ComponentModel;
using System.Drawing;
using Velneto.RetailPlatform.Input;
using Velneto.PM.AppObjects;
using Velneto.PM.Views;

namespace Velneto.PM.Views.ImageEdit
{
    [CLSCompliant(false)]
    public partial class FormEditCanvasZoomCropWrapChoiceXL : KioskEditFormBaseXL, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// Created lazily on first activation and reused after that; SetupButtons reads it, so
        /// SetupCropViewer has to run before SetupButtons.
        /// </summary>
        private CanvasWrapCropEditor cropEditor;
        private GUIComponents.DescribedChoiceSelector wrapStyleSelector;

        /// <summary>
        /// Uses an "as" cast, so this is null when Controller does not implement this interface,
        /// and every use below would then throw.
        /// </summary>
        public FormEditCanvasZoomCropWrapChoice.IController MyController
        {
            get { return Controller as FormEditCanvasZoomCropWrapChoice.IController; }
        }

        /// <summary>
        /// Step size passed to MoveRoi, positive or negated per direction; right/down add it,
        /// left/up subtract it.
        /// </summary>
        private double CropMovePercent = 0.02;
        /// <summary>
        /// The same value goes to both ZoomIn and ZoomOut, so one zoom in followed by one zoom out
        /// uses equal steps.
        /// </summary>
        private double ZoomCropPercent = 0.06;
        private Velneto.RetailPlatform.Logging.LoggingHelper m_log;
        private IMediaSupport _mm = MediaSupport.Instance;
        private bool m_bPlayAudio = true;
        /// <summary>
        /// Stays null when the navigator attribute is missing or does not parse, which leaves the
        /// crop editor's own default untouched.
        /// </summary>
        private bool? _adjustRoiForWrapStyleChange = null;

        public FormEditCanvasZoomCropWrapChoiceXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            // Hides the hosts and label before anything else runs; they stay hidden until the
            // deferred HidePleaseWait in KioskViewActivated.
            this.ShowPleaseWait();

            m_log = new LoggingHelper("EditCanvasZoomCropWrapChoice");

            m_log.LogInfo("EditCanvasZoomCropWrapChoice form created");

            // Only the exact, case-sensitive string "false" turns audio off; "False", "no" or any
            // other value leaves it on.
            string playAudio = viewSettings.Navigator.GetAttribute("PlayAudio", "");
            if (playAudio != null && playAudio.Length > 0)
            {
                if (playAudio.Equals("false"))
                    m_bPlayAudio = false;
            }

            // bool.TryParse accepts "true" or "false" in any letter case; a value such as "yes"
            // fails to parse and leaves the field null.
            var adjustRoiForSizeVariant = viewSettings.Navigator.GetAttribute("AdjustRoiForWrapStyleChange", "");
            bool adjustRoiForSizeVariantDeclared;
            if (!string.IsNullOrWhiteSpace(adjustRoiForSizeVariant) &&
                bool.TryParse(adjustRoiForSizeVariant, out adjustRoiForSizeVariantDeclared))
            {
                _adjustRoiForWrapStyleChange = adjustRoiForSizeVariantDeclared;
            }

            IMediaSupport mm = MediaSupport.Instance;
            // The hint label takes its font, colour and text from the shared media settings rather
            // than from designer values.
            this.shadingHintLabel.Font = mm.GetFontForCategory(TextCategory.FormEditLabels);
            this.shadingHintLabel.ForeColor = mm.GetColor("Common.DialogText");
            this.shadingHintLabel.Text = mm.GetTextString("CanvasWrapOption.ShadingMessage");

        }
        #region IKioskActionSettings Members

        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Common.Done";
            }
        }

        #endregion

        /// <summary>
        /// Update forces an immediate repaint so the hidden state is drawn before the setup work in
        /// activation begins.
        /// </summary>
        protected void ShowPleaseWait()
        {
            this.elementHost.Visible = false;
            this.elementHostChoices.Visible = false;
            this.shadingHintLabel.Visible = false;

            this.Update();
        }

        protected void HidePleaseWait()
        {
            this.elementHost.Visible = true;
            this.elementHostChoices.Visible = true;
            this.shadingHintLabel.Visible = true; 
            (this).Update();
        }
        
         
        /// <summary>
        /// Order matters: the controller is notified first, the crop editor must exist before
        /// SetupButtons reads it, and a null event argument makes SetupButtons refresh all six
        /// buttons.
        /// </summary>
        public override void KioskViewActivated()
        {
            MyController.EnteringForm();

            this.rotateButton.Visible = MyController.ShowRotateButton;
            this.SetupCropViewer();
            this.SetupWrapStyleSelector();
            this.SetupButtons(this, null);
            
            // Use a callback to hide the wait messages, give the crop editor a chance to update and refresh the image.
            var action = new Action(() => {
                HidePleaseWait();
            });
            // BeginInvoke queues the reveal on the message loop, so it runs only after this
            // handler returns and the bound editor has had a chance to update.
            this.BeginInvoke(action);
        }

        /// <summary>
        /// Hiding the hosts here means the next activation starts hidden again, matching the state
        /// set in the constructor.
        /// </summary>
        public override void KioskViewRemoved()
        {
            this.elementHost.Visible = false;
            this.elementHostChoices.Visible = false;
            this.shadingHintLabel.Visible = false;
            MyController.LeavingForm();
        }

        private void SetupCropViewer()
        {
            // Guarded so bindings and the PropertyChanged handler are attached only once, even
            // though activation can repeat.
            if (this.cropEditor == null)
            {
                this.cropEditor = new CanvasWrapCropEditor();
                this.cropEditor.DataContext = MyController;

                // Set before the bindings are attached so the flag is already in place when the
                // first Roi and WrapStyle values arrive.
                if (_adjustRoiForWrapStyleChange.HasValue)
                {
                    this.cropEditor.AdjustRoiForWrapStyleChange = _adjustRoiForWrapStyleChange.Value;
                }

                this.elementHost.Child = this.cropEditor;

                // Data Bind external Visual States
                this.cropEditor.SetBinding(CanvasWrapCropEditor.PrintSizeProperty, CreateControllerBinding("PrintSize", BindingMode.TwoWay));
                // Size, Roi and WrapStyle bind TwoWay so edits made in the editor flow back to the
                // controller; the three bitmaps bind OneWay because the editor only displays them.
                this.cropEditor.SetBinding(CanvasWrapCropEditor.FrameSizeProperty, CreateControllerBinding("FrameSize", BindingMode.TwoWay));

                this.cropEditor.SetBinding(CanvasWrapCropEditor.SubjectBitmapProperty, CreateControllerBinding("SubjectBitmap", BindingMode.OneWay));
                this.cropEditor.SetBinding(CanvasWrapCropEditor.OverlayBitmapProperty, CreateControllerBinding("OverlayBitmap", BindingMode.OneWay));
                this.cropEditor.SetBinding(CanvasWrapCropEditor.ProductOverlayBitmapProperty, CreateControllerBinding("ProductOverlayBitmap", BindingMode.OneWay));

                // Data bind state values
                this.cropEditor.SetBinding(CanvasWrapCropEditor.RoiProperty, CreateControllerBinding("Roi", BindingMode.TwoWay));
                this.cropEditor.SetBinding(CanvasWrapCropEditor.WrapStyleProperty, CreateControllerBinding("WrapStyle", BindingMode.TwoWay));

                // Update button states whenever the roi updates
                this.cropEditor.PropertyChanged += SetupButtons;
            } 
        }

        private void SetupWrapStyleSelector()
        {
            if (this.wrapStyleSelector == null)
            {
                // A Grid is used as the host child so the selector's margin can position it inside
                // the host.
                Grid layoutGrid = new Grid();
                this.elementHostChoices.Child = layoutGrid;

                this.wrapStyleSelector = new GUIComponents.DescribedChoiceSelector();
                this.wrapStyleSelector.DataContext = this.MyController;
                this.wrapStyleSelector.TitleTextKey = "CanvasWrapOptions.Title";
                this.wrapStyleSelector.Margin = new System.Windows.Thickness(20, 40, 80, 0);
                layoutGrid.Children.Add(this.wrapStyleSelector);

                // Data Bind external Visual States
                this.wrapStyleSelector.SetBinding(GUIComponents.DescribedChoiceSelector.DescribedChoicesProperty, CreateControllerBinding("WrapStyleChoices", BindingMode.TwoWay));
                // Both the choice list and the selected id are TwoWay, so a pick in the selector
                // updates SelectedWrapStyleId on the controller.
                this.wrapStyleSelector.SetBinding(GUIComponents.DescribedChoiceSelector.SelectedChoiceIdProperty, CreateControllerBinding("SelectedWrapStyleId", BindingMode.TwoWay));
            }
        }

        /// <summary>
        /// Sets the source explicitly to the controller instead of relying on DataContext; the path
        /// is the plain property name, and the mode defaults to TwoWay.
        /// </summary>
        private Binding CreateControllerBinding(string propertyName, BindingMode bindingMode = BindingMode.TwoWay)
        {
            Binding b = new Binding(propertyName);
            b.Mode = bindingMode;
            b.Source = MyController;

            return b;
        }

        /// <summary>
        /// A null event argument refreshes every button; otherwise only the button named by the
        /// property is updated, and any other property name is ignored.
        /// </summary>
        private void SetupButtons(object sender, PropertyChangedEventArgs e)
        {
            if (e == null)
            {
                // Called manually when form is activated - update all buttons
                this.moveLeft.Enabled = this.cropEditor.CanMoveLeft;
                this.moveRight.Enabled = this.cropEditor.CanMoveRight;
                this.moveUp.Enabled = this.cropEditor.CanMoveUp;
                this.moveDown.Enabled = this.cropEditor.CanMoveDown;

                this.zoomIn.Enabled = this.cropEditor.CanZoomIn;
                this.zoomOut.Enabled = this.cropEditor.CanZoomOut;
            }
            else
            {
                // Update individual button based on the wpf property change
                switch (e.PropertyName)
                {
                    case "CanMoveLeft":
                        this.moveLeft.Enabled = this.cropEditor.CanMoveLeft;
                        break;

                    case "CanMoveRight":
                        this.moveRight.Enabled = this.cropEditor.CanMoveRight;
                        break;

                    case "CanMoveUp":
                        this.moveUp.Enabled = this.cropEditor.CanMoveUp;
                        break;

                    case "CanMoveDown":
                        this.moveDown.Enabled = this.cropEditor.CanMoveDown;
                        break;

                    case "CanZoomIn":
                        this.zoomIn.Enabled = this.cropEditor.CanZoomIn;
                        break;

                    case "CanZoomOut":
                        this.zoomOut.Enabled = this.cropEditor.CanZoomOut;
                        break;
                }
            }
        }

        /// <summary>
        /// Returning false keeps the queue manager button hidden on this screen.
        /// </summary>
        public override bool QueueManagerButtonVisible
        {
            get { return false; }
        }

        private void zoomIn_Click(object sender, EventArgs e)
        {
            this.cropEditor.ZoomIn(ZoomCropPercent);
        }

        private void zoomOut_Click(object sender, EventArgs e)
        {
            this.cropEditor.ZoomOut(ZoomCropPercent);
        }

        private void moveUp_Click(object sender, EventArgs e)
        {
            // Example: one press calls MoveRoi(0, -0.02), a move on the vertical axis only,
            // opposite in sign to the move-down step.
            this.cropEditor.MoveRoi(0, -CropMovePercent);
        }

        private void moveLeft_Click(object sender, EventArgs e)
        {
            this.cropEditor.MoveRoi(-CropMovePercent, 0);
        }

        private void moveDown_Click(object sender, EventArgs e)
        {
            this.cropEditor.MoveRoi(0, CropMovePercent);
        }

        private void moveRight_Click(object sender, EventArgs e)
        {
            this.cropEditor.MoveRoi(CropMovePercent, 0);
        }

        private void rotateButton_Click(object sender, EventArgs e)
        {
            // Only the editor is asked to rotate; the rotate button itself is shown or hidden from
            // ShowRotateButton on activation.
            this.cropEditor.Rotate(); 
        }

        public override void HandlePrevious()
        {
            // Copies the controller's ChangesMade into the inherited field before base handling
            // runs, so the base class sees the current value.
            _changesMade = MyController.ChangesMade;

            base.HandlePrevious();
        }
    }
}
