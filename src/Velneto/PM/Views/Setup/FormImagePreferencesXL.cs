/*
 * Lets the user choose a general image processing option, an ID photo processing option and two
 * auto red-eye checkboxes, and adjust five ID photo values: red, green, blue, brightness and
 * contrast. KioskViewActivated loads every value and limit from the controller and fills the
 * controls. The arrow buttons then change the working copies held in the form's fields and arrays.
 * HandleAction writes them all back to the controller and calls SaveAllSettings. PromptForVerify
 * uses the ChangesMade flag and the checkbox states to report whether anything differs from what
 * was loaded.
 */
using System.ComponentModel;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Setup
{
    public class FormImagePreferencesXL : SetupKioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
    {
        /// <summary>
        /// Text database keys for the two option lists, taken from the controller; the two
        /// selection indices below point into these arrays.
        /// </summary>
        private string[] arr_ImageProcessings;
        private string[] arr_IDImageProcessings;
        private TextField[] arr_ColorAdjustLable;
        private ImageButton[] arr_upColorAdjustButton;
        private ImageButton[] arr_downColorAdjustButton;

        /// <summary>
        /// Copies of the controller's color values, loaded on activation and written back on save;
        /// between those two points the working values live in arr_ColorAdjust.
        /// </summary>
        private int Blue;
        private int Red;
        private int Green;
        private int Brightness;
        private int Contrast;
        /// <summary>
        /// Limits from the controller's ID photo color adjust range; an arrow button is disabled
        /// once its value equals the matching limit.
        /// </summary>
        private int MaxNumber;
        private int MinNumber;
        /// <summary>
        /// Holds red, green, blue, brightness and contrast at indices 0 to 4, in the same order as
        /// the label and arrow button arrays built in the constructor.
        /// </summary>
        private int[] arr_ColorAdjust;
        private int ImageProcessingIndex;
        private int IDImageProcessingIndex;

        #region Windows Form Designer generated code.

        private BorderPanel HorizLine;
        private TransparentLabel ImageProcessingLable;
        private TransparentLabel ColorAdjustLable;
        private TransparentLabel RedLable;
        private TransparentLabel GreenLable;
        private TransparentLabel BlueLable;
        private TransparentLabel BrightnessLable;
        private TransparentLabel ContrastLable;
        private TextField RedNumber;
        private TextField GreenNumber;
        private TextField BlueNumber;
        private TextField BrightnessNumber;
        private TextField ContrastNumber;
        private ImageButton upRegButton;
        private ImageButton downRegButton;
        private ImageButton upGreenButton;
        private ImageButton downGreenButton;
        private ImageButton upBlueButton;
        private ImageButton downBlueButton;
        private ImageButton upBrightnessButton;
        private ImageButton downBrightnessButton;
        private ImageButton upContrastButton;
        private ImageButton downContrastButton;
        private ImageButtonWithLabel autoRedeyeCheckbox;
        private ImageButtonWithLabel IDautoRedeyeCheckbox;
        private TextField textImageProcessing;
        private ImageButton ipup;
        private ImageButton ipdown;

        private ImageButton IDipdown;
        private ImageButton IDipup;
        private TextField textIDImageProcessing;
        private BorderPanel help_Panel;
        private TextField helpDetails;
        private TextField helpHeader;

        #endregion

        /// <summary>
        /// Set by every setter and refresh, and cleared only at the end of KioskViewActivated, so
        /// it turns true after any user action on the options or color values.
        /// </summary>
        private bool ChangesMade;

        public FormImagePreferencesXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // These arrays must be built after InitializeComponent, because the controls are null
            // until it runs; their shared order lets one index pick a value, its label and its two
            // arrows.
            arr_ColorAdjust = new int[5];
            arr_ColorAdjustLable = new TextField[] { RedNumber, GreenNumber, BlueNumber, BrightnessNumber, ContrastNumber };
            arr_upColorAdjustButton = new ImageButton[] { upRegButton, upGreenButton, upBlueButton, upBrightnessButton, upContrastButton };
            arr_downColorAdjustButton = new ImageButton[] { downRegButton, downGreenButton, downBlueButton, downBrightnessButton, downContrastButton };
        }

        /// <summary>
        /// Uses an as cast, so it yields null when Controller is not a
        /// FormImagePreferences.IController.
        /// </summary>
        private FormImagePreferences.IController MyController
        {
            get
            {
                return Controller as FormImagePreferences.IController;
            }
        }

        #region IKioskActionSettings Members

        /// <summary>
        /// Return true to have the View show the action button.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Return the graphic id from the database to use to display the button face with that graphic.
        /// </summary>
        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        /// <summary>
        /// Returns the text id from the database to use to display the button face with that text.
        /// </summary>
        public string ActionTextKey
        {
            get
            {
                return "Navigate.Save";
            }

        }

        #endregion

        /// <summary>
        /// The up arrow moves to the previous entry in the list; EnableDisableArrows disables it at
        /// index 0.
        /// </summary>
        private void ipup_Click(object sender, System.EventArgs e)
        {
            setImageProcessing(ImageProcessingIndex - 1);
        }

        private void ipdown_Click(object sender, System.EventArgs e)
        {
            setImageProcessing(ImageProcessingIndex + 1);
        }

        /// <summary>
        /// Shows the chosen option's text key, stores the index and then refreshes both arrow sets;
        /// it depends on arr_ImageProcessings already being loaded.
        /// </summary>
        private void setImageProcessing(int index)
        {
            this.textImageProcessing.TextDatabaseKey = arr_ImageProcessings[index];
            ImageProcessingIndex = index;
            RefreshColorAdjustButtons();
            EnableDisableArrows();
            ChangesMade = true;
        }

        private void setImageProcessingID(int index)
        {
            this.textIDImageProcessing.TextDatabaseKey = arr_IDImageProcessings[index];
            IDImageProcessingIndex = index;
            RefreshColorAdjustButtons();
            EnableDisableArrows();
            ChangesMade = true;
        }

        /// <summary>
        /// Applies a step of +1 or -1 to one color value, shows the result and sets that value's
        /// arrows. A step of 0 only redraws, which is how KioskViewActivated fills the labels. For
        /// example, with MaxNumber 10 and a value of 9, one up click gives 10 and disables the up
        /// arrow.
        /// </summary>
        private void setColorAdjust(int index, int up_down)
        {
            ChangesMade = true;
            if (arr_ColorAdjust[index] <= MaxNumber || arr_ColorAdjust[index] >= MinNumber)
            {
                if (up_down == 1 || up_down == -1)
                {
                    arr_ColorAdjust[index] = arr_ColorAdjust[index] + up_down;
                }
            }
            if (arr_ColorAdjust[index] <= MaxNumber || arr_ColorAdjust[index] >= MinNumber)
            {
                arr_ColorAdjustLable[index].TextDatabaseKey = arr_ColorAdjust[index].ToString();
                arr_upColorAdjustButton[index].Enabled = arr_ColorAdjust[index] != MaxNumber;
                arr_downColorAdjustButton[index].Enabled = arr_ColorAdjust[index] != MinNumber;
            }
            else
            {
                arr_ColorAdjust[index] = 0;
                arr_ColorAdjustLable[index].TextDatabaseKey = arr_ColorAdjust[index].ToString();
            }
        }

        /// <summary>
        /// The color arrows are enabled only while the ID processing index equals 3 and the value
        /// has not reached its limit, so any other ID option locks the five values.
        /// </summary>
        private void RefreshColorAdjustButtons()
        {
            for (int i = 0; i < arr_upColorAdjustButton.Length; i++)
            {
                arr_upColorAdjustButton[i].Enabled = IDImageProcessingIndex == 3 && arr_ColorAdjust[i] != MaxNumber;
                arr_downColorAdjustButton[i].Enabled = IDImageProcessingIndex == 3 && arr_ColorAdjust[i] != MinNumber;
            }
            ChangesMade = true;
        }

        private void upRegButton_Click(object sender, System.EventArgs e)
        {
            setColorAdjust(0, 1);
        }

        private void downRegButton_Click(object sender, System.EventArgs e)
        {
            setColorAdjust(0, -1);
        }

        private void upGreenButton_Click(object sender, System.EventArgs e)
        {
            setColorAdjust(1, 1);
        }

        private void downGreenButton_Click(object sender, System.EventArgs e)
        {
            setColorAdjust(1, -1);
        }

        private void upBlueButton_Click(object sender, System.EventArgs e)
        {
            setColorAdjust(2, 1);
        }

        private void downBlueButton_Click(object sender, System.EventArgs e)
        {
            setColorAdjust(2, -1);
        }

        private void upBrightnessButton_Click(object sender, System.EventArgs e)
        {
            setColorAdjust(3, 1);
        }

        private void downBrightnessButton_Click(object sender, System.EventArgs e)
        {
            setColorAdjust(3, -1);
        }

        private void upContrastButton_Click(object sender, System.EventArgs e)
        {
            setColorAdjust(4, 1);
        }

        private void downContrastButton_Click(object sender, System.EventArgs e)
        {
            setColorAdjust(4, -1);
        }

        private void IDipup_Click(object sender, System.EventArgs e)
        {
            setImageProcessingID(IDImageProcessingIndex - 1);
        }

        private void IDipdown_Click(object sender, System.EventArgs e)
        {
            setImageProcessingID(IDImageProcessingIndex + 1);
        }

        #region IKioskViewTransition Members

        /// <summary>
        /// The order matters: the option arrays and arr_ColorAdjust must be filled before the two
        /// setters run, because those setters read the array lengths and the color values.
        /// </summary>
        public void KioskViewActivated()
        {
            this.Red = MyController.Red;
            this.Blue = MyController.Blue;
            this.Green = MyController.Green;
            this.Brightness = MyController.Brightness;
            this.Contrast = MyController.Contrast;
            MaxNumber = MyController.MaxNumberIDPhotoColorAdjust;
            MinNumber = MyController.MinNumberIDPhotoColorAdjust;
            arr_ImageProcessings = MyController.ImageProcessingOptions;
            arr_IDImageProcessings = MyController.IDImageProcessingOptions;
            arr_ColorAdjust = new int[] { this.Red, this.Green, this.Blue, this.Brightness, this.Contrast };
            setImageProcessing(MyController.ImageProcessingIndex);
            setImageProcessingID(MyController.IDImageProcessingIndex);
            this.autoRedeyeCheckbox.Checked = MyController.AutoRedeye;
            this.IDautoRedeyeCheckbox.Checked = MyController.IDAutoRedeye;
            // A step of 0 writes each loaded value into its label without changing it.
            for (int i = 0; i < arr_ColorAdjust.Length; i++)
            {
                setColorAdjust(i, 0);
            }
            // Applied again after the loop, because setColorAdjust sets the arrows from the limits
            // alone and would otherwise skip the index 3 check.
            RefreshColorAdjustButtons();
            // Cleared last, since the setters above set the flag while loading.
            ChangesMade = false;
        }

        /// <summary>
        /// Keeps each selection inside its list by disabling the up arrow at the first entry and
        /// the down arrow at the last; with three options, index 2 disables the down arrow.
        /// </summary>
        public void EnableDisableArrows()
        {
            ipup.Enabled = ImageProcessingIndex > 0;
            ipdown.Enabled = ImageProcessingIndex < arr_ImageProcessings.Length - 1;
            IDipup.Enabled = IDImageProcessingIndex > 0;
            IDipdown.Enabled = IDImageProcessingIndex < arr_IDImageProcessings.Length - 1;
        }

        /// <summary>
        /// The checkboxes do not set ChangesMade, so their states are compared with the
        /// controller's values directly.
        /// </summary>
        protected override bool PromptForVerify()
        {
            if (ChangesMade ||
                autoRedeyeCheckbox.Checked != MyController.AutoRedeye ||
                IDautoRedeyeCheckbox.Checked != MyController.IDAutoRedeye)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Each SetChildIndex call at the end moves a control to position 0, the front of the
        /// z-order, so helpHeader, the last one moved, ends up in front of help_Panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.HorizLine = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.ImageProcessingLable = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ColorAdjustLable = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.RedLable = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.GreenLable = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.BlueLable = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.BrightnessLable = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ContrastLable = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.RedNumber = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.GreenNumber = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.BlueNumber = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.BrightnessNumber = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.ContrastNumber = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.upRegButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.downRegButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.upGreenButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.downGreenButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.upBlueButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.downBlueButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.upBrightnessButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.downBrightnessButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.upContrastButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.downContrastButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.autoRedeyeCheckbox = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.textImageProcessing = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.ipup = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.ipdown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.IDipdown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.IDipup = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textIDImageProcessing = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.IDautoRedeyeCheckbox = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.help_Panel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.helpDetails = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.helpHeader = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.SuspendLayout();
            // 
            // HorizLine
            // 
            this.HorizLine.DatabaseKey = "Setup.HorizontalLine";
            this.HorizLine.Location = new System.Drawing.Point(33, 344);
            this.HorizLine.Name = "HorizLine";
            this.HorizLine.Size = new System.Drawing.Size(800, 3);
            this.HorizLine.TabIndex = 1;
            this.HorizLine.TabStop = false;
            // 
            // ImageProcessingLable
            // 
            this.ImageProcessingLable.DatabaseKey = "FormImagePreferences.ImageProcessing";
            this.ImageProcessingLable.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.ImageProcessingLable.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.ImageProcessingLable.ForeColor = System.Drawing.Color.White;
            this.ImageProcessingLable.IdentifierForControl = null;
            this.ImageProcessingLable.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ImageProcessingLable.Location = new System.Drawing.Point(34, 97);
            this.ImageProcessingLable.Name = "ImageProcessingLable";
            this.ImageProcessingLable.StaticContentControl = true;
            this.ImageProcessingLable.Size = new System.Drawing.Size(1248, 37);
            this.ImageProcessingLable.TabIndex = 0;
            this.ImageProcessingLable.Text = "ImageProcessingLable";
            this.ImageProcessingLable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ImageProcessingLable.TextAlignLocked = false;
            this.ImageProcessingLable.TextColorKey = null;
            this.ImageProcessingLable.TextDatabaseKey = "FormImagePreferences.ImageProcessing";
            this.ImageProcessingLable.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.ImageProcessingLable.TextMargin = 0;
            this.ImageProcessingLable.TextOpacity = 255;
            this.ImageProcessingLable.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ImageProcessingLable.TextUseParentText = true;
            this.ImageProcessingLable.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ColorAdjustLable
            // 
            this.ColorAdjustLable.DatabaseKey = "FormImagePreferences.IDPhotoAdjust";
            this.ColorAdjustLable.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.ColorAdjustLable.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.ColorAdjustLable.ForeColor = System.Drawing.Color.White;
            this.ColorAdjustLable.IdentifierForControl = null;
            this.ColorAdjustLable.Location = new System.Drawing.Point(34, 354);
            this.ColorAdjustLable.Name = "ColorAdjustLable";
            this.ColorAdjustLable.StaticContentControl = true;
            this.ColorAdjustLable.Size = new System.Drawing.Size(799, 32);
            this.ColorAdjustLable.TabIndex = 0;
            this.ColorAdjustLable.Text = "ColorAdjustLable";
            this.ColorAdjustLable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ColorAdjustLable.TextAlignLocked = false;
            this.ColorAdjustLable.TextColorKey = null;
            this.ColorAdjustLable.TextDatabaseKey = "FormImagePreferences.IDPhotoAdjust";
            this.ColorAdjustLable.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.ColorAdjustLable.TextMargin = 0;
            this.ColorAdjustLable.TextOpacity = 255;
            this.ColorAdjustLable.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ColorAdjustLable.TextUseParentText = true;
            this.ColorAdjustLable.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // RedLable
            // 
            this.RedLable.DatabaseKey = "FormImagePreferences.Red";
            this.RedLable.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.RedLable.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.RedLable.ForeColor = System.Drawing.Color.White;
            this.RedLable.IdentifierForControl = null;
            this.RedLable.Location = new System.Drawing.Point(16, 607);
            this.RedLable.Name = "RedLable";
            this.RedLable.StaticContentControl = true;
            this.RedLable.Size = new System.Drawing.Size(115, 44);
            this.RedLable.TabIndex = 0;
            this.RedLable.Text = "RedLable";
            this.RedLable.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.RedLable.TextAlignLocked = false;
            this.RedLable.TextColorKey = null;
            this.RedLable.TextDatabaseKey = "FormImagePreferences.Red";
            this.RedLable.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.RedLable.TextMargin = 0;
            this.RedLable.TextOpacity = 255;
            this.RedLable.TextTrimming = System.Drawing.StringTrimming.Word;
            this.RedLable.TextUseParentText = true;
            this.RedLable.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // GreenLable
            // 
            this.GreenLable.DatabaseKey = "FormImagePreferences.Green";
            this.GreenLable.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.GreenLable.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.GreenLable.ForeColor = System.Drawing.Color.White;
            this.GreenLable.IdentifierForControl = null;
            this.GreenLable.Location = new System.Drawing.Point(146, 607);
            this.GreenLable.Name = "GreenLable";
            this.GreenLable.StaticContentControl = true;
            this.GreenLable.Size = new System.Drawing.Size(115, 44);
            this.GreenLable.TabIndex = 0;
            this.GreenLable.Text = "GreenLable";
            this.GreenLable.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.GreenLable.TextAlignLocked = false;
            this.GreenLable.TextColorKey = null;
            this.GreenLable.TextDatabaseKey = "FormImagePreferences.Green";
            this.GreenLable.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.GreenLable.TextMargin = 0;
            this.GreenLable.TextOpacity = 255;
            this.GreenLable.TextTrimming = System.Drawing.StringTrimming.Word;
            this.GreenLable.TextUseParentText = true;
            this.GreenLable.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // BlueLable
            // 
            this.BlueLable.DatabaseKey = "FormImagePreferences.Blue";
            this.BlueLable.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.BlueLable.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.BlueLable.ForeColor = System.Drawing.Color.White;
            this.BlueLable.IdentifierForControl = null;
            this.BlueLable.Location = new System.Drawing.Point(276, 607);
            this.BlueLable.Name = "BlueLable";
            this.BlueLable.StaticContentControl = true;
            this.BlueLable.Size = new System.Drawing.Size(115, 44);
            this.BlueLable.TabIndex = 0;
            this.BlueLable.Text = "BlueLable";
            this.BlueLable.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BlueLable.TextAlignLocked = false;
            this.BlueLable.TextColorKey = null;
            this.BlueLable.TextDatabaseKey = "FormImagePreferences.Blue";
            this.BlueLable.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.BlueLable.TextMargin = 0;
            this.BlueLable.TextOpacity = 255;
            this.BlueLable.TextTrimming = System.Drawing.StringTrimming.Word;
            this.BlueLable.TextUseParentText = true;
            this.BlueLable.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // BrightnessLable
            // 
            this.BrightnessLable.DatabaseKey = "FormImagePreferences.Brightness";
            this.BrightnessLable.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.BrightnessLable.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.BrightnessLable.ForeColor = System.Drawing.Color.White;
            this.BrightnessLable.IdentifierForControl = null;
            this.BrightnessLable.Location = new System.Drawing.Point(450, 607);
            this.BrightnessLable.Name = "BrightnessLable";
            this.BrightnessLable.StaticContentControl = true;
            this.BrightnessLable.Size = new System.Drawing.Size(171, 44);
            this.BrightnessLable.TabIndex = 0;
            this.BrightnessLable.Text = "BrightnessLable";
            this.BrightnessLable.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BrightnessLable.TextAlignLocked = false;
            this.BrightnessLable.TextColorKey = null;
            this.BrightnessLable.TextDatabaseKey = "FormImagePreferences.Brightness";
            this.BrightnessLable.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.BrightnessLable.TextMargin = 0;
            this.BrightnessLable.TextOpacity = 255;
            this.BrightnessLable.TextTrimming = System.Drawing.StringTrimming.Word;
            this.BrightnessLable.TextUseParentText = true;
            this.BrightnessLable.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ContrastLable
            // 
            this.ContrastLable.DatabaseKey = "FormImagePreferences.Contrast";
            this.ContrastLable.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.ContrastLable.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.ContrastLable.ForeColor = System.Drawing.Color.White;
            this.ContrastLable.IdentifierForControl = null;
            this.ContrastLable.Location = new System.Drawing.Point(647, 607);
            this.ContrastLable.Name = "ContrastLable";
            this.ContrastLable.StaticContentControl = true;
            this.ContrastLable.Size = new System.Drawing.Size(149, 44);
            this.ContrastLable.TabIndex = 0;
            this.ContrastLable.Text = "ContrastLable";
            this.ContrastLable.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ContrastLable.TextAlignLocked = false;
            this.ContrastLable.TextColorKey = null;
            this.ContrastLable.TextDatabaseKey = "FormImagePreferences.Contrast";
            this.ContrastLable.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.ContrastLable.TextMargin = 0;
            this.ContrastLable.TextOpacity = 255;
            this.ContrastLable.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ContrastLable.TextUseParentText = true;
            this.ContrastLable.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // RedNumber
            // 
            this.RedNumber.CaretBackgroundColor = System.Drawing.Color.White;
            this.RedNumber.CaretColor = System.Drawing.Color.Black;
            this.RedNumber.CaretHeight = 20;
            this.RedNumber.CaretPosition = 0;
            this.RedNumber.CaretWidth = 2;
            this.RedNumber.DatabaseKey = "Setup.TextFieldSmallUp";
            this.RedNumber.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RedNumber.ForeColor = System.Drawing.Color.White;
            this.RedNumber.Location = new System.Drawing.Point(33, 703);
            this.RedNumber.Name = "RedNumber";
            this.RedNumber.SpaceWidth = 6;
            this.RedNumber.Size = new System.Drawing.Size(79, 43);
            this.RedNumber.TabIndex = 0;
            this.RedNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.RedNumber.TextAlignLocked = false;
            this.RedNumber.TextColorKey = null;
            this.RedNumber.TextDatabaseKey = "RedNumber";
            this.RedNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyCopy;
            this.RedNumber.TextMargin = 0;
            this.RedNumber.TextOpacity = 255;
            this.RedNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.RedNumber.TextUseParentText = true;
            // 
            // GreenNumber
            // 
            this.GreenNumber.CaretBackgroundColor = System.Drawing.Color.White;
            this.GreenNumber.CaretColor = System.Drawing.Color.Black;
            this.GreenNumber.CaretHeight = 20;
            this.GreenNumber.CaretPosition = 0;
            this.GreenNumber.CaretWidth = 2;
            this.GreenNumber.DatabaseKey = "Setup.TextFieldSmallUp";
            this.GreenNumber.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GreenNumber.ForeColor = System.Drawing.Color.White;
            this.GreenNumber.Location = new System.Drawing.Point(163, 703);
            this.GreenNumber.Name = "GreenNumber";
            this.GreenNumber.SpaceWidth = 6;
            this.GreenNumber.Size = new System.Drawing.Size(79, 43);
            this.GreenNumber.TabIndex = 0;
            this.GreenNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.GreenNumber.TextAlignLocked = false;
            this.GreenNumber.TextColorKey = null;
            this.GreenNumber.TextDatabaseKey = "GreenNumber";
            this.GreenNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyCopy;
            this.GreenNumber.TextMargin = 0;
            this.GreenNumber.TextOpacity = 255;
            this.GreenNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.GreenNumber.TextUseParentText = true;
            // 
            // BlueNumber
            // 
            this.BlueNumber.CaretBackgroundColor = System.Drawing.Color.White;
            this.BlueNumber.CaretColor = System.Drawing.Color.Black;
            this.BlueNumber.CaretHeight = 20;
            this.BlueNumber.CaretPosition = 0;
            this.BlueNumber.CaretWidth = 2;
            this.BlueNumber.DatabaseKey = "Setup.TextFieldSmallUp";
            this.BlueNumber.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BlueNumber.ForeColor = System.Drawing.Color.White;
            this.BlueNumber.Location = new System.Drawing.Point(293, 703);
            this.BlueNumber.Name = "BlueNumber";
            this.BlueNumber.SpaceWidth = 6;
            this.BlueNumber.Size = new System.Drawing.Size(79, 43);
            this.BlueNumber.TabIndex = 0;
            this.BlueNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BlueNumber.TextAlignLocked = false;
            this.BlueNumber.TextColorKey = null;
            this.BlueNumber.TextDatabaseKey = "BlueNumber";
            this.BlueNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyCopy;
            this.BlueNumber.TextMargin = 0;
            this.BlueNumber.TextOpacity = 255;
            this.BlueNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.BlueNumber.TextUseParentText = true;
            // 
            // BrightnessNumber
            // 
            this.BrightnessNumber.CaretBackgroundColor = System.Drawing.Color.White;
            this.BrightnessNumber.CaretColor = System.Drawing.Color.Black;
            this.BrightnessNumber.CaretHeight = 20;
            this.BrightnessNumber.CaretPosition = 0;
            this.BrightnessNumber.CaretWidth = 2;
            this.BrightnessNumber.DatabaseKey = "Setup.TextFieldSmallUp";
            this.BrightnessNumber.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BrightnessNumber.ForeColor = System.Drawing.Color.White;
            this.BrightnessNumber.Location = new System.Drawing.Point(491, 703);
            this.BrightnessNumber.Name = "BrightnessNumber";
            this.BrightnessNumber.SpaceWidth = 6;
            this.BrightnessNumber.Size = new System.Drawing.Size(79, 43);
            this.BrightnessNumber.TabIndex = 0;
            this.BrightnessNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BrightnessNumber.TextAlignLocked = false;
            this.BrightnessNumber.TextColorKey = null;
            this.BrightnessNumber.TextDatabaseKey = "BrightnessNumber";
            this.BrightnessNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyCopy;
            this.BrightnessNumber.TextMargin = 0;
            this.BrightnessNumber.TextOpacity = 255;
            this.BrightnessNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.BrightnessNumber.TextUseParentText = true;
            // 
            // ContrastNumber
            // 
            this.ContrastNumber.CaretBackgroundColor = System.Drawing.Color.White;
            this.ContrastNumber.CaretColor = System.Drawing.Color.Black;
            this.ContrastNumber.CaretHeight = 20;
            this.ContrastNumber.CaretPosition = 0;
            this.ContrastNumber.CaretWidth = 2;
            this.ContrastNumber.DatabaseKey = "Setup.TextFieldSmallUp";
            this.ContrastNumber.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ContrastNumber.ForeColor = System.Drawing.Color.White;
            this.ContrastNumber.Location = new System.Drawing.Point(680, 703);
            this.ContrastNumber.Name = "ContrastNumber";
            this.ContrastNumber.SpaceWidth = 6;
            this.ContrastNumber.Size = new System.Drawing.Size(79, 43);
            this.ContrastNumber.TabIndex = 0;
            this.ContrastNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ContrastNumber.TextAlignLocked = false;
            this.ContrastNumber.TextColorKey = null;
            this.ContrastNumber.TextDatabaseKey = "ContrastNumber";
            this.ContrastNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyCopy;
            this.ContrastNumber.TextMargin = 0;
            this.ContrastNumber.TextOpacity = 255;
            this.ContrastNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ContrastNumber.TextUseParentText = true;
            // 
            // upRegButton
            // 
            this.upRegButton.AutoClickEnabled = true;
            this.upRegButton.DatabaseKey = "Common.SmallArrowUp";
            this.upRegButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.upRegButton.Hilighted = false;
            this.upRegButton.IdentifierForControl = null;
            this.upRegButton.Location = new System.Drawing.Point(43, 655);
            this.upRegButton.Name = "upRegButton";
            this.upRegButton.SecureLogging = false;
            this.upRegButton.StaticContentControl = true;
            this.upRegButton.Size = new System.Drawing.Size(55, 46);
            this.upRegButton.TabIndex = 6;
            this.upRegButton.Text = "upRegButton";
            this.upRegButton.TextAlignLocked = false;
            this.upRegButton.TextColorKey = null;
            this.upRegButton.TextDatabaseKey = null;
            this.upRegButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.upRegButton.TextMargin = 0;
            this.upRegButton.TextOpacity = 255;
            this.upRegButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.upRegButton.TextUseParentText = false;
            this.upRegButton.Trimming = System.Drawing.StringTrimming.Word;
            this.upRegButton.Click += new System.EventHandler(this.upRegButton_Click);
            // 
            // downRegButton
            // 
            this.downRegButton.AutoClickEnabled = true;
            this.downRegButton.DatabaseKey = "Common.SmallArrowDown";
            this.downRegButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.downRegButton.Hilighted = false;
            this.downRegButton.IdentifierForControl = null;
            this.downRegButton.Location = new System.Drawing.Point(43, 743);
            this.downRegButton.Name = "downRegButton";
            this.downRegButton.SecureLogging = false;
            this.downRegButton.StaticContentControl = true;
            this.downRegButton.Size = new System.Drawing.Size(55, 46);
            this.downRegButton.TabIndex = 6;
            this.downRegButton.Text = "downRegButton";
            this.downRegButton.TextAlignLocked = false;
            this.downRegButton.TextColorKey = null;
            this.downRegButton.TextDatabaseKey = null;
            this.downRegButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.downRegButton.TextMargin = 0;
            this.downRegButton.TextOpacity = 255;
            this.downRegButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.downRegButton.TextUseParentText = false;
            this.downRegButton.Trimming = System.Drawing.StringTrimming.Word;
            this.downRegButton.Click += new System.EventHandler(this.downRegButton_Click);
            // 
            // upGreenButton
            // 
            this.upGreenButton.AutoClickEnabled = true;
            this.upGreenButton.DatabaseKey = "Common.SmallArrowUp";
            this.upGreenButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.upGreenButton.Hilighted = false;
            this.upGreenButton.IdentifierForControl = null;
            this.upGreenButton.Location = new System.Drawing.Point(174, 655);
            this.upGreenButton.Name = "upGreenButton";
            this.upGreenButton.SecureLogging = false;
            this.upGreenButton.StaticContentControl = true;
            this.upGreenButton.Size = new System.Drawing.Size(55, 46);
            this.upGreenButton.TabIndex = 6;
            this.upGreenButton.Text = "upGreenButton";
            this.upGreenButton.TextAlignLocked = false;
            this.upGreenButton.TextColorKey = null;
            this.upGreenButton.TextDatabaseKey = null;
            this.upGreenButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.upGreenButton.TextMargin = 0;
            this.upGreenButton.TextOpacity = 255;
            this.upGreenButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.upGreenButton.TextUseParentText = false;
            this.upGreenButton.Trimming = System.Drawing.StringTrimming.Word;
            this.upGreenButton.Click += new System.EventHandler(this.upGreenButton_Click);
            // 
            // downGreenButton
            // 
            this.downGreenButton.AutoClickEnabled = true;
            this.downGreenButton.DatabaseKey = "Common.SmallArrowDown";
            this.downGreenButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.downGreenButton.Hilighted = false;
            this.downGreenButton.IdentifierForControl = null;
            this.downGreenButton.Location = new System.Drawing.Point(174, 743);
            this.downGreenButton.Name = "downGreenButton";
            this.downGreenButton.SecureLogging = false;
            this.downGreenButton.StaticContentControl = true;
            this.downGreenButton.Size = new System.Drawing.Size(55, 46);
            this.downGreenButton.TabIndex = 6;
            this.downGreenButton.Text = "downGreenButton";
            this.downGreenButton.TextAlignLocked = false;
            this.downGreenButton.TextColorKey = null;
            this.downGreenButton.TextDatabaseKey = null;
            this.downGreenButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.downGreenButton.TextMargin = 0;
            this.downGreenButton.TextOpacity = 255;
            this.downGreenButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.downGreenButton.TextUseParentText = false;
            this.downGreenButton.Trimming = System.Drawing.StringTrimming.Word;
            this.downGreenButton.Click += new System.EventHandler(this.downGreenButton_Click);
            // 
            // upBlueButton
            // 
            this.upBlueButton.AutoClickEnabled = true;
            this.upBlueButton.DatabaseKey = "Common.SmallArrowUp";
            this.upBlueButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.upBlueButton.Hilighted = false;
            this.upBlueButton.IdentifierForControl = null;
            this.upBlueButton.Location = new System.Drawing.Point(304, 655);
            this.upBlueButton.Name = "upBlueButton";
            this.upBlueButton.SecureLogging = false;
            this.upBlueButton.StaticContentControl = true;
            this.upBlueButton.Size = new System.Drawing.Size(55, 46);
            this.upBlueButton.TabIndex = 6;
            this.upBlueButton.Text = "upBlueButton";
            this.upBlueButton.TextAlignLocked = false;
            this.upBlueButton.TextColorKey = null;
            this.upBlueButton.TextDatabaseKey = null;
            this.upBlueButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.upBlueButton.TextMargin = 0;
            this.upBlueButton.TextOpacity = 255;
            this.upBlueButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.upBlueButton.TextUseParentText = false;
            this.upBlueButton.Trimming = System.Drawing.StringTrimming.Word;
            this.upBlueButton.Click += new System.EventHandler(this.upBlueButton_Click);
            // 
            // downBlueButton
            // 
            this.downBlueButton.AutoClickEnabled = true;
            this.downBlueButton.DatabaseKey = "Common.SmallArrowDown";
            this.downBlueButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.downBlueButton.Hilighted = false;
            this.downBlueButton.IdentifierForControl = null;
            this.downBlueButton.Location = new System.Drawing.Point(304, 743);
            this.downBlueButton.Name = "downBlueButton";
            this.downBlueButton.SecureLogging = false;
            this.downBlueButton.StaticContentControl = true;
            this.downBlueButton.Size = new System.Drawing.Size(55, 46);
            this.downBlueButton.TabIndex = 6;
            this.downBlueButton.Text = "downBlueButton";
            this.downBlueButton.TextAlignLocked = false;
            this.downBlueButton.TextColorKey = null;
            this.downBlueButton.TextDatabaseKey = null;
            this.downBlueButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.downBlueButton.TextMargin = 0;
            this.downBlueButton.TextOpacity = 255;
            this.downBlueButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.downBlueButton.TextUseParentText = false;
            this.downBlueButton.Trimming = System.Drawing.StringTrimming.Word;
            this.downBlueButton.Click += new System.EventHandler(this.downBlueButton_Click);
            // 
            // upBrightnessButton
            // 
            this.upBrightnessButton.AutoClickEnabled = true;
            this.upBrightnessButton.DatabaseKey = "Common.SmallArrowUp";
            this.upBrightnessButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.upBrightnessButton.Hilighted = false;
            this.upBrightnessButton.IdentifierForControl = null;
            this.upBrightnessButton.Location = new System.Drawing.Point(501, 655);
            this.upBrightnessButton.Name = "upBrightnessButton";
            this.upBrightnessButton.SecureLogging = false;
            this.upBrightnessButton.StaticContentControl = true;
            this.upBrightnessButton.Size = new System.Drawing.Size(55, 46);
            this.upBrightnessButton.TabIndex = 6;
            this.upBrightnessButton.Text = "upBrightnessButton";
            this.upBrightnessButton.TextAlignLocked = false;
            this.upBrightnessButton.TextColorKey = null;
            this.upBrightnessButton.TextDatabaseKey = null;
            this.upBrightnessButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.upBrightnessButton.TextMargin = 0;
            this.upBrightnessButton.TextOpacity = 255;
            this.upBrightnessButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.upBrightnessButton.TextUseParentText = false;
            this.upBrightnessButton.Trimming = System.Drawing.StringTrimming.Word;
            this.upBrightnessButton.Click += new System.EventHandler(this.upBrightnessButton_Click);
            // 
            // downBrightnessButton
            // 
            this.downBrightnessButton.AutoClickEnabled = true;
            this.downBrightnessButton.DatabaseKey = "Common.SmallArrowDown";
            this.downBrightnessButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.downBrightnessButton.Hilighted = false;
            this.downBrightnessButton.IdentifierForControl = null;
            this.downBrightnessButton.Location = new System.Drawing.Point(501, 743);
            this.downBrightnessButton.Name = "downBrightnessButton";
            this.downBrightnessButton.SecureLogging = false;
            this.downBrightnessButton.StaticContentControl = true;
            this.downBrightnessButton.Size = new System.Drawing.Size(55, 46);
            this.downBrightnessButton.TabIndex = 6;
            this.downBrightnessButton.Text = "downBrightnessButton";
            this.downBrightnessButton.TextAlignLocked = false;
            this.downBrightnessButton.TextColorKey = null;
            this.downBrightnessButton.TextDatabaseKey = null;
            this.downBrightnessButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.downBrightnessButton.TextMargin = 0;
            this.downBrightnessButton.TextOpacity = 255;
            this.downBrightnessButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.downBrightnessButton.TextUseParentText = false;
            this.downBrightnessButton.Trimming = System.Drawing.StringTrimming.Word;
            this.downBrightnessButton.Click += new System.EventHandler(this.downBrightnessButton_Click);
            // 
            // upContrastButton
            // 
            this.upContrastButton.AutoClickEnabled = true;
            this.upContrastButton.DatabaseKey = "Common.SmallArrowUp";
            this.upContrastButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.upContrastButton.Hilighted = false;
            this.upContrastButton.IdentifierForControl = null;
            this.upContrastButton.Location = new System.Drawing.Point(691, 655);
            this.upContrastButton.Name = "upContrastButton";
            this.upContrastButton.SecureLogging = false;
            this.upContrastButton.StaticContentControl = true;
            this.upContrastButton.Size = new System.Drawing.Size(55, 46);
            this.upContrastButton.TabIndex = 6;
            this.upContrastButton.Text = "upContrastButton";
            this.upContrastButton.TextAlignLocked = false;
            this.upContrastButton.TextColorKey = null;
            this.upContrastButton.TextDatabaseKey = null;
            this.upContrastButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.upContrastButton.TextMargin = 0;
            this.upContrastButton.TextOpacity = 255;
            this.upContrastButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.upContrastButton.TextUseParentText = false;
            this.upContrastButton.Trimming = System.Drawing.StringTrimming.Word;
            this.upContrastButton.Click += new System.EventHandler(this.upContrastButton_Click);
            // 
            // downContrastButton
            // 
            this.downContrastButton.AutoClickEnabled = true;
            this.downContrastButton.DatabaseKey = "Common.SmallArrowDown";
            this.downContrastButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.downContrastButton.Hilighted = false;
            this.downContrastButton.IdentifierForControl = null;
            this.downContrastButton.Location = new System.Drawing.Point(691, 743);
            this.downContrastButton.Name = "downContrastButton";
            this.downContrastButton.SecureLogging = false;
            this.downContrastButton.StaticContentControl = true;
            this.downContrastButton.Size = new System.Drawing.Size(55, 46);
            this.downContrastButton.TabIndex = 6;
            this.downContrastButton.Text = "downContrastButton";
            this.downContrastButton.TextAlignLocked = false;
            this.downContrastButton.TextColorKey = null;
            this.downContrastButton.TextDatabaseKey = null;
            this.downContrastButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.downContrastButton.TextMargin = 0;
            this.downContrastButton.TextOpacity = 255;
            this.downContrastButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.downContrastButton.TextUseParentText = false;
            this.downContrastButton.Trimming = System.Drawing.StringTrimming.Word;
            this.downContrastButton.Click += new System.EventHandler(this.downContrastButton_Click);
            // 
            // autoRedeyeCheckbox
            // 
            this.autoRedeyeCheckbox.ButtonClickTogglesHighlight = true;
            this.autoRedeyeCheckbox.ButtonSize = new System.Drawing.Size(32, 32);
            this.autoRedeyeCheckbox.Checked = true;
            this.autoRedeyeCheckbox.DatabaseKey = "Setup.CheckboxSmall";
            this.autoRedeyeCheckbox.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.autoRedeyeCheckbox.Hilighted = true;
            this.autoRedeyeCheckbox.IdentifierForControl = null;
            this.autoRedeyeCheckbox.Location = new System.Drawing.Point(39, 267);
            this.autoRedeyeCheckbox.Name = "autoRedeyeCheckbox";
            this.autoRedeyeCheckbox.SecureLogging = false;
            this.autoRedeyeCheckbox.StaticContentControl = true;
            this.autoRedeyeCheckbox.Size = new System.Drawing.Size(582, 65);
            this.autoRedeyeCheckbox.TabIndex = 0x54;
            this.autoRedeyeCheckbox.Text = "autoRedeyeCheckbox";
            this.autoRedeyeCheckbox.TextAlignLocked = false;
            this.autoRedeyeCheckbox.TextColorKey = null;
            this.autoRedeyeCheckbox.TextDatabaseKey = "FormImagePreferences.AutoRedeye";
            this.autoRedeyeCheckbox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.autoRedeyeCheckbox.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.autoRedeyeCheckbox.TextMargin = 6;
            this.autoRedeyeCheckbox.TextOpacity = 255;
            this.autoRedeyeCheckbox.TextTrimming = System.Drawing.StringTrimming.Word;
            this.autoRedeyeCheckbox.TextUseParentText = false;
            this.autoRedeyeCheckbox.Trimming = System.Drawing.StringTrimming.Word;
            this.autoRedeyeCheckbox.UseVisualStyleBackColor = true;
            // 
            // textImageProcessing
            // 
            this.textImageProcessing.CaretBackgroundColor = System.Drawing.Color.White;
            this.textImageProcessing.CaretColor = System.Drawing.Color.Black;
            this.textImageProcessing.CaretHeight = 20;
            this.textImageProcessing.CaretPosition = 0;
            this.textImageProcessing.CaretWidth = 2;
            this.textImageProcessing.DatabaseKey = "Setup.TextFieldSmallUp";
            this.textImageProcessing.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textImageProcessing.ForeColor = System.Drawing.Color.White;
            this.textImageProcessing.Location = new System.Drawing.Point(114, 158);
            this.textImageProcessing.Name = "textImageProcessing";
            this.textImageProcessing.SpaceWidth = 6;
            this.textImageProcessing.Size = new System.Drawing.Size(456, 67);
            this.textImageProcessing.TabIndex = 19;
            this.textImageProcessing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.textImageProcessing.TextAlignLocked = false;
            this.textImageProcessing.TextColorKey = null;
            this.textImageProcessing.TextDatabaseKey = "";
            this.textImageProcessing.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyCopy;
            this.textImageProcessing.TextMargin = 0;
            this.textImageProcessing.TextOpacity = 255;
            this.textImageProcessing.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textImageProcessing.TextUseParentText = true;
            // 
            // ipup
            // 
            this.ipup.AutoClickEnabled = true;
            this.ipup.DatabaseKey = "Common.SmallArrowUp";
            this.ipup.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.ipup.Hilighted = false;
            this.ipup.IdentifierForControl = null;
            this.ipup.Location = new System.Drawing.Point(33, 142);
            this.ipup.Name = "ipup";
            this.ipup.SecureLogging = false;
            this.ipup.StaticContentControl = true;
            this.ipup.Size = new System.Drawing.Size(55, 46);
            this.ipup.TabIndex = 20;
            this.ipup.Text = "imageButton1";
            this.ipup.TextAlignLocked = false;
            this.ipup.TextColorKey = null;
            this.ipup.TextDatabaseKey = null;
            this.ipup.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.ipup.TextMargin = 0;
            this.ipup.TextOpacity = 255;
            this.ipup.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ipup.TextUseParentText = false;
            this.ipup.Trimming = System.Drawing.StringTrimming.Word;
            this.ipup.Click += new System.EventHandler(this.ipup_Click);
            // 
            // ipdown
            // 
            this.ipdown.AutoClickEnabled = true;
            this.ipdown.DatabaseKey = "Common.SmallArrowDown";
            this.ipdown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.ipdown.Hilighted = false;
            this.ipdown.IdentifierForControl = null;
            this.ipdown.Location = new System.Drawing.Point(33, 199);
            this.ipdown.Name = "ipdown";
            this.ipdown.SecureLogging = false;
            this.ipdown.StaticContentControl = true;
            this.ipdown.Size = new System.Drawing.Size(55, 46);
            this.ipdown.TabIndex = 21;
            this.ipdown.Text = "imageButton2";
            this.ipdown.TextAlignLocked = false;
            this.ipdown.TextColorKey = null;
            this.ipdown.TextDatabaseKey = null;
            this.ipdown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.ipdown.TextMargin = 0;
            this.ipdown.TextOpacity = 255;
            this.ipdown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ipdown.TextUseParentText = false;
            this.ipdown.Trimming = System.Drawing.StringTrimming.Word;
            this.ipdown.Click += new System.EventHandler(this.ipdown_Click);
            // 
            // IDipdown
            // 
            this.IDipdown.AutoClickEnabled = true;
            this.IDipdown.DatabaseKey = "Common.SmallArrowDown";
            this.IDipdown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.IDipdown.Hilighted = false;
            this.IDipdown.IdentifierForControl = null;
            this.IDipdown.Location = new System.Drawing.Point(33, 447);
            this.IDipdown.Name = "IDipdown";
            this.IDipdown.SecureLogging = false;
            this.IDipdown.StaticContentControl = true;
            this.IDipdown.Size = new System.Drawing.Size(55, 46);
            this.IDipdown.TabIndex = 26;
            this.IDipdown.Text = "imageButton3";
            this.IDipdown.TextAlignLocked = false;
            this.IDipdown.TextColorKey = null;
            this.IDipdown.TextDatabaseKey = null;
            this.IDipdown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.IDipdown.TextMargin = 0;
            this.IDipdown.TextOpacity = 255;
            this.IDipdown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.IDipdown.TextUseParentText = false;
            this.IDipdown.Trimming = System.Drawing.StringTrimming.Word;
            this.IDipdown.Click += new System.EventHandler(this.IDipdown_Click);
            // 
            // IDipup
            // 
            this.IDipup.AutoClickEnabled = true;
            this.IDipup.DatabaseKey = "Common.SmallArrowUp";
            this.IDipup.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.IDipup.Hilighted = false;
            this.IDipup.IdentifierForControl = null;
            this.IDipup.Location = new System.Drawing.Point(33, 398);
            this.IDipup.Name = "IDipup";
            this.IDipup.SecureLogging = false;
            this.IDipup.StaticContentControl = true;
            this.IDipup.Size = new System.Drawing.Size(55, 46);
            this.IDipup.TabIndex = 25;
            this.IDipup.Text = "imageButton4";
            this.IDipup.TextAlignLocked = false;
            this.IDipup.TextColorKey = null;
            this.IDipup.TextDatabaseKey = null;
            this.IDipup.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaSelectionButton;
            this.IDipup.TextMargin = 0;
            this.IDipup.TextOpacity = 255;
            this.IDipup.TextTrimming = System.Drawing.StringTrimming.Word;
            this.IDipup.TextUseParentText = false;
            this.IDipup.Trimming = System.Drawing.StringTrimming.Word;
            this.IDipup.Click += new System.EventHandler(this.IDipup_Click);
            // 
            // textIDImageProcessing
            // 
            this.textIDImageProcessing.CaretBackgroundColor = System.Drawing.Color.White;
            this.textIDImageProcessing.CaretColor = System.Drawing.Color.Black;
            this.textIDImageProcessing.CaretHeight = 20;
            this.textIDImageProcessing.CaretPosition = 0;
            this.textIDImageProcessing.CaretWidth = 2;
            this.textIDImageProcessing.DatabaseKey = "Setup.TextFieldSmallUp";
            this.textIDImageProcessing.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textIDImageProcessing.ForeColor = System.Drawing.Color.White;
            this.textIDImageProcessing.Location = new System.Drawing.Point(114, 420);
            this.textIDImageProcessing.Name = "textIDImageProcessing";
            this.textIDImageProcessing.SpaceWidth = 6;
            this.textIDImageProcessing.Size = new System.Drawing.Size(456, 43);
            this.textIDImageProcessing.TabIndex = 24;
            this.textIDImageProcessing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.textIDImageProcessing.TextAlignLocked = false;
            this.textIDImageProcessing.TextColorKey = null;
            this.textIDImageProcessing.TextDatabaseKey = "";
            this.textIDImageProcessing.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyCopy;
            this.textIDImageProcessing.TextMargin = 0;
            this.textIDImageProcessing.TextOpacity = 255;
            this.textIDImageProcessing.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textIDImageProcessing.TextUseParentText = true;
            // 
            // IDautoRedeyeCheckbox
            // 
            this.IDautoRedeyeCheckbox.ButtonClickTogglesHighlight = true;
            this.IDautoRedeyeCheckbox.ButtonSize = new System.Drawing.Size(32, 32);
            this.IDautoRedeyeCheckbox.Checked = true;
            this.IDautoRedeyeCheckbox.DatabaseKey = "Setup.CheckboxSmall";
            this.IDautoRedeyeCheckbox.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.IDautoRedeyeCheckbox.Hilighted = true;
            this.IDautoRedeyeCheckbox.IdentifierForControl = null;
            this.IDautoRedeyeCheckbox.Location = new System.Drawing.Point(39, 508);
            this.IDautoRedeyeCheckbox.Name = "IDautoRedeyeCheckbox";
            this.IDautoRedeyeCheckbox.SecureLogging = false;
            this.IDautoRedeyeCheckbox.StaticContentControl = true;
            this.IDautoRedeyeCheckbox.Size = new System.Drawing.Size(582, 65);
            this.IDautoRedeyeCheckbox.TabIndex = 0x54;
            this.IDautoRedeyeCheckbox.Text = "IDautoRedeyeCheckbox";
            this.IDautoRedeyeCheckbox.TextAlignLocked = false;
            this.IDautoRedeyeCheckbox.TextColorKey = null;
            this.IDautoRedeyeCheckbox.TextDatabaseKey = "FormImagePreferences.IDAutoRedeye";
            this.IDautoRedeyeCheckbox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardButton;
            this.IDautoRedeyeCheckbox.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.IDautoRedeyeCheckbox.TextMargin = 6;
            this.IDautoRedeyeCheckbox.TextOpacity = 255;
            this.IDautoRedeyeCheckbox.TextTrimming = System.Drawing.StringTrimming.Word;
            this.IDautoRedeyeCheckbox.TextUseParentText = false;
            this.IDautoRedeyeCheckbox.Trimming = System.Drawing.StringTrimming.Word;
            this.IDautoRedeyeCheckbox.UseVisualStyleBackColor = true;
            // 
            // help_Panel
            // 
            this.help_Panel.BackColor = System.Drawing.Color.Black;
            this.help_Panel.DatabaseKey = "OrderManagement.ProductInfo";
            this.help_Panel.ForeColor = System.Drawing.Color.Black;
            this.help_Panel.Location = new System.Drawing.Point(873, 363);
            this.help_Panel.Margin = new System.Windows.Forms.Padding(0);
            this.help_Panel.Name = "help_Panel";
            this.help_Panel.Size = new System.Drawing.Size(437, 448);
            this.help_Panel.TabIndex = 0x1b;
            // 
            // helpDetails
            //
            this.helpDetails.CaretBackgroundColor = System.Drawing.Color.White;
            this.helpDetails.CaretColor = System.Drawing.Color.Black;
            this.helpDetails.CaretHeight = 20;
            this.helpDetails.CaretPosition = 0;
            this.helpDetails.CaretWidth = 2;
            this.helpDetails.DatabaseKey = "Setup.TextFieldSmallUp";
            this.helpDetails.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpDetails.ForeColor = System.Drawing.Color.White;
            this.helpDetails.Location = new System.Drawing.Point(878, 426);
            this.helpDetails.Name = "helpDetails";
            this.helpDetails.Padding = new System.Windows.Forms.Padding(5);
            this.helpDetails.SpaceWidth = 6;
            this.helpDetails.Size = new System.Drawing.Size(426, 380);
            this.helpDetails.TabIndex = 24;
            this.helpDetails.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.helpDetails.TextAlignLocked = false;
            this.helpDetails.TextColorKey = null;
            this.helpDetails.TextDatabaseKey = "FormImagePreferences.Help";
            this.helpDetails.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyCopy;
            this.helpDetails.TextMargin = 5;
            this.helpDetails.TextOpacity = 255;
            this.helpDetails.TextTrimming = System.Drawing.StringTrimming.Word;
            this.helpDetails.TextUseParentText = true;

            // helpHeader
            this.helpHeader.CaretBackgroundColor = System.Drawing.Color.White;
            this.helpHeader.CaretColor = System.Drawing.Color.Black;
            this.helpHeader.CaretHeight = 20;
            this.helpHeader.CaretPosition = 0;
            this.helpHeader.CaretWidth = 2;
            this.helpHeader.DatabaseKey = "Setup.TextFieldSmallUp";
            this.helpHeader.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpHeader.ForeColor = System.Drawing.Color.White;
            this.helpHeader.Location = new System.Drawing.Point(878, 368);
            this.helpHeader.Name = "helpHeader";
            this.helpHeader.SpaceWidth = 6;
            this.helpHeader.Size = new System.Drawing.Size(426, 52);
            this.helpHeader.TabIndex = 24;
            this.helpHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.helpHeader.TextAlignLocked = false;
            this.helpHeader.TextColorKey = null;
            this.helpHeader.TextDatabaseKey = "FormImagePreferences.HelpHeader";
            this.helpHeader.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyCopy;
            this.helpHeader.TextMargin = 0;
            this.helpHeader.TextOpacity = 255;
            this.helpHeader.TextTrimming = System.Drawing.StringTrimming.Word;
            this.helpHeader.TextUseParentText = true;


            // 
            // FormImagePreferencesXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.helpHeader);
            this.Controls.Add(this.helpDetails);
            this.Controls.Add(this.help_Panel);
            this.Controls.Add(this.IDipdown);
            this.Controls.Add(this.IDipup);
            this.Controls.Add(this.textIDImageProcessing);
            this.Controls.Add(this.IDautoRedeyeCheckbox);
            this.Controls.Add(this.ipdown);
            this.Controls.Add(this.ipup);
            this.Controls.Add(this.textImageProcessing);
            this.Controls.Add(this.autoRedeyeCheckbox);
            this.Controls.Add(this.ColorAdjustLable);
            this.Controls.Add(this.downContrastButton);
            this.Controls.Add(this.upContrastButton);
            this.Controls.Add(this.downBrightnessButton);
            this.Controls.Add(this.upBrightnessButton);
            this.Controls.Add(this.downBlueButton);
            this.Controls.Add(this.upBlueButton);
            this.Controls.Add(this.downGreenButton);
            this.Controls.Add(this.upGreenButton);
            this.Controls.Add(this.downRegButton);
            this.Controls.Add(this.upRegButton);
            this.Controls.Add(this.BrightnessNumber);
            this.Controls.Add(this.GreenNumber);
            this.Controls.Add(this.BlueNumber);
            this.Controls.Add(this.RedNumber);
            this.Controls.Add(this.ContrastNumber);
            this.Controls.Add(this.BrightnessLable);
            this.Controls.Add(this.GreenLable);
            this.Controls.Add(this.BlueLable);
            this.Controls.Add(this.RedLable);
            this.Controls.Add(this.ImageProcessingLable);
            this.Controls.Add(this.ContrastLable);
            this.Controls.Add(this.HorizLine);
            this.MessageTextKey = "FormImagePreferences.Message";
            this.Name = "FormImagePreferencesXL";
            this.Text = "FormImagePreferencesXL";
            this.Controls.SetChildIndex(this.HorizLine, 0);
            this.Controls.SetChildIndex(this.ContrastLable, 0);
            this.Controls.SetChildIndex(this.ImageProcessingLable, 0);
            this.Controls.SetChildIndex(this.RedLable, 0);
            this.Controls.SetChildIndex(this.BlueLable, 0);
            this.Controls.SetChildIndex(this.GreenLable, 0);
            this.Controls.SetChildIndex(this.BrightnessLable, 0);
            this.Controls.SetChildIndex(this.ContrastNumber, 0);
            this.Controls.SetChildIndex(this.RedNumber, 0);
            this.Controls.SetChildIndex(this.BlueNumber, 0);
            this.Controls.SetChildIndex(this.GreenNumber, 0);
            this.Controls.SetChildIndex(this.BrightnessNumber, 0);
            this.Controls.SetChildIndex(this.upRegButton, 0);
            this.Controls.SetChildIndex(this.downRegButton, 0);
            this.Controls.SetChildIndex(this.upGreenButton, 0);
            this.Controls.SetChildIndex(this.downGreenButton, 0);
            this.Controls.SetChildIndex(this.upBlueButton, 0);
            this.Controls.SetChildIndex(this.downBlueButton, 0);
            this.Controls.SetChildIndex(this.upBrightnessButton, 0);
            this.Controls.SetChildIndex(this.downBrightnessButton, 0);
            this.Controls.SetChildIndex(this.upContrastButton, 0);
            this.Controls.SetChildIndex(this.downContrastButton, 0);
            this.Controls.SetChildIndex(this.ColorAdjustLable, 0);
            this.Controls.SetChildIndex(this.autoRedeyeCheckbox, 0);
            this.Controls.SetChildIndex(this.textImageProcessing, 0);
            this.Controls.SetChildIndex(this.ipup, 0);
            this.Controls.SetChildIndex(this.ipdown, 0);
            this.Controls.SetChildIndex(this.IDautoRedeyeCheckbox, 0);
            this.Controls.SetChildIndex(this.textIDImageProcessing, 0);
            this.Controls.SetChildIndex(this.IDipup, 0);
            this.Controls.SetChildIndex(this.IDipdown, 0);
            this.Controls.SetChildIndex(this.help_Panel, 0);
            this.Controls.SetChildIndex(this.helpDetails, 0);
            this.Controls.SetChildIndex(this.helpHeader, 0);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Handle action to take when the user presses the Done button.
        /// </summary>
        public override void HandleAction()
        {
            // Copies the working values into this form's fields and the controller in the red,
            // green, blue, brightness, contrast order of arr_ColorAdjust.
            MyController.ImageProcessingIndex = this.ImageProcessingIndex;
            MyController.IDImageProcessingIndex = this.IDImageProcessingIndex;
            this.Red = arr_ColorAdjust[0];
            this.Green = arr_ColorAdjust[1];
            this.Blue = arr_ColorAdjust[2];
            this.Brightness = arr_ColorAdjust[3];
            this.Contrast = arr_ColorAdjust[4];
            MyController.Red = this.Red;
            MyController.Green = this.Green;
            MyController.Blue = this.Blue;
            MyController.Brightness = this.Brightness;
            MyController.Contrast = this.Contrast;
            MyController.AutoRedeye = this.autoRedeyeCheckbox.Checked;
            MyController.IDAutoRedeye = this.IDautoRedeyeCheckbox.Checked;
            // All controller values are set before this call so that one save writes the whole
            // screen, and only then does the base class handle the action.
            MyController.SaveAllSettings();
            base.HandleAction();
        }
    }
}
