/*
 * Shows a full-screen kiosk dialog that lets the user choose how many of the most recent images to
 * transfer from the device fetched as "PTPDEVICE", or all of them. ImageCount must be set before
 * KioskViewActivated, which reads it. That method reads up to three transfer amounts from
 * configuration and counts those below the device's image count. It then shows one button per such
 * amount, plus an all-images button right after them; DisplayDates can later add anchored text
 * under the same buttons. A number button click stores that button's number in ImageTransferCount,
 * reports an analytics event and closes the form, leaving UserChoice empty, while Cancel or a
 * device disconnect sets UserChoice to "Cancel" and closes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.CommonForms
{
	/// <summary>
	/// FormSelectImageNumberXL class.
	/// </summary>
	public class FormSelectImageNumberXL : System.Windows.Forms.Form
	{
        /// <summary>
        /// Background Image
        /// </summary>
        private ImageBox imageBox1;

        /// <summary>
        /// Select Transfer Option Label.
        /// </summary>
        private TransparentLabel SelectTransferOption;

        /// <summary>
        /// Controller for all the userProcess.
        /// </summary>
        DummyController _dummy;

        /// <summary>
        /// Contains the Image Count Options for most recent Images to Transfer 
        /// </summary>
        private List<string> theAmounts;

        /// <summary>
        /// Number of images on the device.
        /// </summary>
        private int numberOfImagesOnDevice;

        /// <summary> 
        /// Media Support variable
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;

        /// <summary>
        /// Holds the user selection
        /// </summary>
        private string theUserChoice = "";

        /// <summary>
        /// Contains the dates as strings in user preferred format to be displayed on screen 
        /// </summary>
        private List<String> theDates = new List<String>();

        /// <summary>
        /// Viewsettings variable
        /// </summary>
        ViewSettings mViewSettings;

        /// <summary>
        /// Holds number of options available to choose from based on number of images on the device 
        /// </summary>
        private int counter;

        /// <summary>
        /// Holds number of images to be transferred
        /// </summary>
        private int numberOfImagesToTransfer;

        /// <summary>
        /// Determines if "ALL" options should be available or only "ALL" option
        /// </summary>
        private bool allPhotosOption;

        /// <summary>
        /// Most Recent FirstRecentButton ImageButtonWithAnchoredLabel
        /// </summary>
        private ImageButtonWithAnchoredLabel FirstRecentButton;

        /// <summary>
        /// Most Recent SecondRecentButton ImageButtonWithAnchoredLabel
        /// </summary>
        private ImageButtonWithAnchoredLabel SecondRecentButton;

        /// <summary>
        /// Most RecentThirdRecentButton ImageButtonWithAnchoredLabel
        /// </summary>
        private ImageButtonWithAnchoredLabel ThirdRecentButton;

        /// <summary>
        /// AllPhotosButton ImageButtonWithAnchoredLabel
        /// </summary>
        private ImageButtonWithAnchoredLabel AllPhotosButton;

        /// <summary>
        /// Close button; its click and a device disconnect both set UserChoice to "Cancel" without
        /// touching ImageTransferCount.
        /// </summary>
        private ImageButtonWithLabel CancelX;

        /// <summary>
        /// This TetheredInputDevice contains the PTP device interface in order to get the PTPdevice.
        /// </summary>
        private ITetheredCaptureDevice _tetheredInputDevice;

        /// <summary>
        /// Holds all the buttons
        /// </summary>
        private List<ImageButtonWithAnchoredLabel> theButtons = new List<ImageButtonWithAnchoredLabel>();

        /// <summary>
        /// Gets or sets image count
        /// </summary>
		public int ImageCount
		{
			// Gets or sets the image count
			get
			{
                // Backs the count that KioskViewActivated compares against the configured amounts
                // and that the all-images button shows, so it must be set before that call.
                return numberOfImagesOnDevice;
			}

			// Gets or sets the image count
			set
			{
                numberOfImagesOnDevice = value;
			}
		}

        /// <summary>
        /// Gets or sets OnlyAllPhotosOption 
        /// </summary>
        public bool OnlyAllPhotosOption
        {
            get
            {
                // KioskViewActivated sets this to true when the device holds fewer images than the
                // first configured amount; nothing in this class sets it back to false.
                return allPhotosOption;
            }
            set
            {
                allPhotosOption = value;
            }
        }
        

        /// <summary>
        /// Gets or sets the UserChoice 
        /// </summary>
        public string UserChoice
        {
            get
            {
                // Stays empty after a number button is chosen and becomes "Cancel" on Cancel or
                // disconnect, which is how the two outcomes differ.
                return theUserChoice;
            }
            set
            {
                theUserChoice = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of images the user chose to transfer 
        /// </summary>
        public int ImageTransferCount
        {
            get
            {
                // Filled only by a number button click, from that button's Text; after Cancel it
                // keeps its prior value, 0 unless set.
                return numberOfImagesToTransfer;
            }
            set
            {
                numberOfImagesToTransfer = value;
            }
        }
        
        /// <summary>
        /// Gets or sets a list of image counts to be 
        /// </summary>
        public List<string> Amounts
        {
            get
            {
                // KioskViewActivated replaces this with the configured list, so a value set before
                // that call is overwritten.
                return theAmounts;
            }
            set
            {
                theAmounts = value;
            }
        
        }

        /// <summary>
        /// Gets or sets the list of dates in user preferred format as we want to show those to the user 
        /// </summary>
        public List<string> Dates
        {
            get
            {
                // DisplayButtonText appends the amount strings of the shown count buttons here
                // without clearing the list first.
                return theDates;
            }
            set
            {
                theDates = value;
            }
        }


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Application, view and category names sent with every number button's analytics event.
        /// </summary>
        protected const string A_APP = "TetheringDialog";
        protected const string A_VIEW = "FormSelectImageNumberXL";
        protected const string A_CATEGORY = "MostRecentImagesSelection";
        protected IAnalytics _analytics;

		/// <summary>
		/// Constructor to show label.
		/// </summary>
		public FormSelectImageNumberXL()
		{
            // Both constructors fetch the device and build the analytics tracker before
            // InitializeComponent; the kiosk number falls back to "unknown" when the setting is
            // missing.
            _tetheredInputDevice = (ITetheredCaptureDevice)DeviceManager.Instance.GetDevice("PTPDEVICE");
            _analytics = new GoogleAnalytics(
                "KPK", 
                Cfg.GetString("RetailerSettingsValues\\Kiosk", "Knumber", "unknown"));

			//
			// Required for Win Form Designer support
			InitializeComponent();

            //keep on top
            this.BringToFront();
		}

        /// <summary>
        /// Handler for when the view is displayed.
        /// Updates the screen with the view information.
        /// </summary>
        public void KioskViewActivated()
        {
            // Wire up the event handler for ptp device disconnect
            _tetheredInputDevice.Disconnected -= new System.EventHandler(_tetheredInputDevice_Disconnected);
            // Because the same handler is removed just above, repeated activations keep a single
            // subscription and one cancel per disconnect.
            _tetheredInputDevice.Disconnected += new System.EventHandler(_tetheredInputDevice_Disconnected);
            
            // Registration order makes index i of theButtons the i-th count button, with the
            // all-images button following the last shown one.
            CreateButtonList();

            //Get options for transfer from the config file and create a list
            string strTransferOptions = Cfg.GetString("PTPCaptureDeviceValues", "TransferImageAmounts", "100,250,500");//Retrieve the list of strings from the config file as string and split them into a list 

            // Entries stay strings and are parsed with Convert.ToInt32 below; a blank or
            // non-numeric entry, such as one left by a trailing comma, makes that parse throw
            // FormatException.
            theAmounts = strTransferOptions.Split(',').ToList();
            if (theAmounts.Count > 3) // Only the first 3 options are needed
                theAmounts.RemoveRange(3, theAmounts.Count - 3);


            //From the list check how many values are less than the number of images 
            for (int i = 0; i < theAmounts.Count; i++)
            {
                // Counts amounts strictly below the device count. With the default 100,250,500 and
                // 300 images, 100 and 250 count and 500 does not, so counter is 2; with exactly
                // 100 images, 100 is not counted and counter is 0. DisplayButtonText shows the
                // first counter entries, so the shown amounts are the ones below the device count
                // only when the configured list is ascending.
                if (this.numberOfImagesOnDevice > Convert.ToInt32(theAmounts[i]))
                    counter++;
            }
            // Only the first amount is tested; with the defaults and 50 images this sets the flag
            // and counter is 0, so only the all-images button shows.
            if (numberOfImagesOnDevice < Convert.ToInt32(theAmounts[0]))
                allPhotosOption = true;

            // counter is at most 3, which keeps the all-images index within the four registered
            // buttons.
            DisplayButtonText(counter); //Result means total options - used for button text
        }

        //Create a list of buttons 
        public void CreateButtonList()
        {
            //Hide all the buttons at the beginning
            FirstRecentButton.Visible = false;
            // Buttons stay hidden unless DisplayButtonText picks them, so with counter 2
            // AllPhotosButton never shows.
            SecondRecentButton.Visible = false;
            ThirdRecentButton.Visible = false;
            AllPhotosButton.Visible = false;

            theButtons.Add(FirstRecentButton);
            theButtons.Add(SecondRecentButton);
            theButtons.Add(ThirdRecentButton);
            theButtons.Add(AllPhotosButton);
        }

        //Display the number of options to the user based on dates to be shown
        public void DisplayButtonText(int numbutton)
        {
            // A one-element argument array is reused for each substitution; after the loop it
            // holds the last amount shown, or null when numbutton is 0, and is passed to the
            // all-images text as well.
            string[] argsToPass = new string[1]; //Array to hold the options

            //Choosing photos count
            for (int i = 0; i < numbutton; i++)
            {
                // numbutton must not exceed theAmounts.Count, since each index reads an amount.
                argsToPass[0] = theAmounts[i];
                //txt element will have the recent count in digits
                theButtons[i].TextDatabaseKey = MediaSupport.Instance.GetTextStringSubst("FormSelectImageNumberXL.MostRecentPhotos", argsToPass);
                theButtons[i].Visible = true;
                // Text holds the bare number that the click handlers parse back into
                // ImageTransferCount, while TextDatabaseKey above holds the substitution result.
                theButtons[i].Text = argsToPass[0];
                // Appends the amount string, as shown on the button, to theDates (the Dates
                // property).
                theDates.Add(argsToPass[0]);
            }

            // The button right after the last count button becomes the all-images option:
            // ThirdRecentButton with counter 2, AllPhotosButton with 3, FirstRecentButton with 0.
            theButtons[numbutton].TextDatabaseKey = MediaSupport.Instance.GetTextStringSubst("FormSelectImageNumberXL.AllPhotos",  argsToPass);
            theButtons[numbutton].Visible = true;
            // The device count becomes the Text, so choosing this button sets ImageTransferCount
            // to ImageCount.
            theButtons[numbutton].Text = this.ImageCount.ToString();

            
        }

        //Display Dates on the optional screen 
        public void DisplayDates(List<string> dates)
        {
            // Uses counter from KioskViewActivated, so this must run after that method; dates
            // needs at least counter entries or indexing throws ArgumentOutOfRangeException.
            for (int i = 0; i < counter; i++)
            {
                // The localized "DateTime.Since" text is used as a composite format string with
                // dates[i] as argument 0.
                theButtons[i].AnchoredTextDatabaseKey = String.Format(_mm.GetTextString("DateTime.Since"), dates[i]);
            }

            // Puts the device count in parentheses under the all-images button, at the same index
            // DisplayButtonText used.
            theButtons[counter].AnchoredText = "(" + System.Convert.ToString(ImageCount) + ")";
            theButtons[counter].AnchoredTextUseParentText = true;
        }


        /// <summary>
        /// Constructor to show label and set size of form.
        /// </summary>
        /// <param name="windowSize">Total window size.</param>
        public FormSelectImageNumberXL(Size windowSize)
        {
            _tetheredInputDevice = (ITetheredCaptureDevice)DeviceManager.Instance.GetDevice("PTPDEVICE");
            _analytics = new GoogleAnalytics(
                "KPK", 
                Cfg.GetString("RetailerSettingsValues\\Kiosk", "Knumber", "unknown"));

            //
            // Required for Win Form Designer support
            InitializeComponent();
            // Stretches the background and client area to the given size; the buttons keep their
            // fixed designer positions.
            imageBox1.Size = new Size(windowSize.Width, windowSize.Height);
            this.ClientSize = new Size(windowSize.Width, windowSize.Height);
            //keep on top
            this.BringToFront();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
        {
            // unsubscribe from the ptp device    
            if (_tetheredInputDevice != null)
                _tetheredInputDevice.Disconnected -= new System.EventHandler(_tetheredInputDevice_Disconnected);
            
            // The device handler is removed above, before this check, so it is dropped on either
            // path; child objects are disposed only when disposing is true.
            if( disposing )
			{
                if (imageBox1 != null)
                {
                    imageBox1.Dispose();
                    // Nulling the field lets the null check skip a second dispose if Dispose runs
                    // again.
                    imageBox1 = null;
                }
                
                if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CancelX = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.AllPhotosButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithAnchoredLabel();
            this.ThirdRecentButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithAnchoredLabel();
            this.SecondRecentButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithAnchoredLabel();
            this.FirstRecentButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithAnchoredLabel();
            this.SelectTransferOption = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // CancelX
            // 
            this.CancelX.ButtonClickTogglesHighlight = true;
            this.CancelX.ButtonGfxMode = Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel.GraphicsStretchMethod.ScaleToFit;
            this.CancelX.ButtonSize = new System.Drawing.Size(40, 50);
            this.CancelX.Checked = false;
            this.CancelX.DatabaseKey = "Common.Transfer.Cancel";
            this.CancelX.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT;
            this.CancelX.Hilighted = false;
            this.CancelX.IdentifierForControl = null;
            this.CancelX.Location = new System.Drawing.Point(742, 20);
            this.CancelX.Name = "CancelX";
            this.CancelX.SecureLogging = false;
            this.CancelX.Size = new System.Drawing.Size(236, 37);
            this.CancelX.StaticContentControl = true;
            this.CancelX.TabIndex = 88;
            this.CancelX.Text = null;
            this.CancelX.TextAlignLocked = false;
            this.CancelX.TextColorKey = null;
            this.CancelX.TextDatabaseKey = "Common.Close";
            this.CancelX.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT;
            this.CancelX.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.CancelX.TextMargin = 6;
            this.CancelX.TextOpacity = 255;
            this.CancelX.TextTrimming = System.Drawing.StringTrimming.Word;
            this.CancelX.TextUseParentText = false;
            this.CancelX.Trimming = System.Drawing.StringTrimming.Word;
            this.CancelX.UseVisualStyleBackColor = true;
            this.CancelX.Click += new System.EventHandler(this.CancelX_Click_1);
            // 
            // AllPhotosButton
            // 
            this.AllPhotosButton.AnchoredText = null;
            this.AllPhotosButton.AnchoredTextColorKey = "Transfer.Foreground";
            this.AllPhotosButton.AnchoredTextDatabaseKey = "";
            this.AllPhotosButton.AnchoredTextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT_BOLD20;
            this.AllPhotosButton.AnchoredTextUseParentText = false;
            this.AllPhotosButton.BackColor = System.Drawing.SystemColors.Control;
            this.AllPhotosButton.ButtonSize = new System.Drawing.Size(600, 107);
            this.AllPhotosButton.Checked = false;
            this.AllPhotosButton.DatabaseKey = "FormSelectImageNumberXL.Transfer";
            this.AllPhotosButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AllPhotosButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT_BOLD25;
            this.AllPhotosButton.Hilighted = false;
            this.AllPhotosButton.IdentifierForControl = null;
            this.AllPhotosButton.Location = new System.Drawing.Point(198, 501);
            this.AllPhotosButton.Name = "AllPhotosButton";
            this.AllPhotosButton.SecureLogging = false;
            this.AllPhotosButton.Size = new System.Drawing.Size(600, 107);
            this.AllPhotosButton.StaticContentControl = true;
            this.AllPhotosButton.TabIndex = 87;
            this.AllPhotosButton.Text = "okButton";
            this.AllPhotosButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.AllPhotosButton.TextAlignLocked = false;
            this.AllPhotosButton.TextColorKey = "Transfer.Foreground";
            this.AllPhotosButton.TextDatabaseKey = "";
            this.AllPhotosButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT_BOLD25;
            this.AllPhotosButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.AllPhotosButton.TextMargin = 0;
            this.AllPhotosButton.TextOpacity = 255;
            this.AllPhotosButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AllPhotosButton.TextUseParentText = false;
            this.AllPhotosButton.Trimming = System.Drawing.StringTrimming.Word;
            this.AllPhotosButton.UseVisualStyleBackColor = false;
            this.AllPhotosButton.Click += new System.EventHandler(this.AllPhotosButton_Click);
            // 
            // ThirdRecentButton
            // 
            this.ThirdRecentButton.AnchoredText = null;
            this.ThirdRecentButton.AnchoredTextColorKey = "Transfer.Foreground";
            this.ThirdRecentButton.AnchoredTextDatabaseKey = "";
            this.ThirdRecentButton.AnchoredTextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT_BOLD20;
            this.ThirdRecentButton.AnchoredTextUseParentText = false;
            this.ThirdRecentButton.BackColor = System.Drawing.SystemColors.Control;
            this.ThirdRecentButton.ButtonSize = new System.Drawing.Size(600, 107);
            this.ThirdRecentButton.Checked = false;
            this.ThirdRecentButton.DatabaseKey = "FormSelectImageNumberXL.Transfer";
            this.ThirdRecentButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ThirdRecentButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT_BOLD25;
            this.ThirdRecentButton.Hilighted = false;
            this.ThirdRecentButton.IdentifierForControl = null;
            this.ThirdRecentButton.Location = new System.Drawing.Point(198, 374);
            this.ThirdRecentButton.Name = "ThirdRecentButton";
            this.ThirdRecentButton.SecureLogging = false;
            this.ThirdRecentButton.Size = new System.Drawing.Size(600, 107);
            this.ThirdRecentButton.StaticContentControl = true;
            this.ThirdRecentButton.TabIndex = 86;
            this.ThirdRecentButton.Text = "okButton";
            this.ThirdRecentButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ThirdRecentButton.TextAlignLocked = false;
            this.ThirdRecentButton.TextColorKey = "Transfer.Foreground";
            this.ThirdRecentButton.TextDatabaseKey = "";
            this.ThirdRecentButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT_BOLD25;
            this.ThirdRecentButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ThirdRecentButton.TextMargin = 0;
            this.ThirdRecentButton.TextOpacity = 255;
            this.ThirdRecentButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ThirdRecentButton.TextUseParentText = false;
            this.ThirdRecentButton.Trimming = System.Drawing.StringTrimming.Word;
            this.ThirdRecentButton.UseVisualStyleBackColor = false;
            this.ThirdRecentButton.Click += new System.EventHandler(this.ThirdRecentButton_Click);
            // 
            // SecondRecentButton
            // 
            this.SecondRecentButton.AnchoredText = null;
            this.SecondRecentButton.AnchoredTextColorKey = "Transfer.Foreground";
            this.SecondRecentButton.AnchoredTextDatabaseKey = "";
            this.SecondRecentButton.AnchoredTextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT_BOLD20;
            this.SecondRecentButton.AnchoredTextUseParentText = false;
            this.SecondRecentButton.BackColor = System.Drawing.SystemColors.Control;
            this.SecondRecentButton.ButtonSize = new System.Drawing.Size(600, 107);
            this.SecondRecentButton.Checked = false;
            this.SecondRecentButton.DatabaseKey = "FormSelectImageNumberXL.Transfer";
            this.SecondRecentButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SecondRecentButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT_BOLD25;
            this.SecondRecentButton.Hilighted = false;
            this.SecondRecentButton.IdentifierForControl = null;
            this.SecondRecentButton.Location = new System.Drawing.Point(198, 247);
            this.SecondRecentButton.Name = "SecondRecentButton";
            this.SecondRecentButton.SecureLogging = false;
            this.SecondRecentButton.Size = new System.Drawing.Size(600, 107);
            this.SecondRecentButton.StaticContentControl = true;
            this.SecondRecentButton.TabIndex = 85;
            this.SecondRecentButton.Text = "okButton";
            this.SecondRecentButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.SecondRecentButton.TextAlignLocked = false;
            this.SecondRecentButton.TextColorKey = "Transfer.Foreground";
            this.SecondRecentButton.TextDatabaseKey = "";
            this.SecondRecentButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT_BOLD25;
            this.SecondRecentButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.SecondRecentButton.TextMargin = 0;
            this.SecondRecentButton.TextOpacity = 255;
            this.SecondRecentButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SecondRecentButton.TextUseParentText = false;
            this.SecondRecentButton.Trimming = System.Drawing.StringTrimming.Word;
            this.SecondRecentButton.UseVisualStyleBackColor = false;
            this.SecondRecentButton.Click += new System.EventHandler(this.SecondRecentButton_Click);
            // 
            // FirstRecentButton
            // 
            this.FirstRecentButton.AnchoredText = null;
            this.FirstRecentButton.AnchoredTextColorKey = "Transfer.Foreground";
            this.FirstRecentButton.AnchoredTextDatabaseKey = "";
            this.FirstRecentButton.AnchoredTextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT_BOLD20;
            this.FirstRecentButton.AnchoredTextUseParentText = false;
            this.FirstRecentButton.BackColor = System.Drawing.SystemColors.Control;
            this.FirstRecentButton.ButtonSize = new System.Drawing.Size(600, 107);
            this.FirstRecentButton.Checked = false;
            this.FirstRecentButton.DatabaseKey = "FormSelectImageNumberXL.Transfer";
            this.FirstRecentButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FirstRecentButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT_BOLD25;
            this.FirstRecentButton.Hilighted = false;
            this.FirstRecentButton.IdentifierForControl = null;
            this.FirstRecentButton.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.FirstRecentButton.Location = new System.Drawing.Point(198, 120);
            this.FirstRecentButton.Name = "FirstRecentButton";
            this.FirstRecentButton.SecureLogging = false;
            this.FirstRecentButton.Size = new System.Drawing.Size(600, 107);
            this.FirstRecentButton.StaticContentControl = true;
            this.FirstRecentButton.TabIndex = 81;
            this.FirstRecentButton.Text = "okButton";
            this.FirstRecentButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.FirstRecentButton.TextAlignLocked = false;
            this.FirstRecentButton.TextColorKey = "Transfer.Foreground";
            this.FirstRecentButton.TextDatabaseKey = "";
            this.FirstRecentButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT_BOLD25;
            this.FirstRecentButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.FirstRecentButton.TextMargin = 0;
            this.FirstRecentButton.TextOpacity = 255;
            this.FirstRecentButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.FirstRecentButton.TextUseParentText = false;
            this.FirstRecentButton.Trimming = System.Drawing.StringTrimming.Word;
            this.FirstRecentButton.UseVisualStyleBackColor = false;
            this.FirstRecentButton.Click += new System.EventHandler(this.FirstRecentButton_Click);
            // 
            // SelectTransferOption
            // 
            this.SelectTransferOption.DatabaseKey = "FormSelectImageNumberXL.SelectTransferOption";
            this.SelectTransferOption.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SelectTransferOption.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT_BOLD;
            this.SelectTransferOption.ForeColor = System.Drawing.Color.White;
            this.SelectTransferOption.IdentifierForControl = null;
            this.SelectTransferOption.Location = new System.Drawing.Point(277, 20);
            this.SelectTransferOption.Name = "SelectTransferOption";
            this.SelectTransferOption.Size = new System.Drawing.Size(437, 89);
            this.SelectTransferOption.StaticContentControl = true;
            this.SelectTransferOption.TabIndex = 60;
            this.SelectTransferOption.Tag = "\\0";
            this.SelectTransferOption.Text = "label";
            this.SelectTransferOption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SelectTransferOption.TextAlignLocked = true;
            this.SelectTransferOption.TextColorKey = null;
            this.SelectTransferOption.TextDatabaseKey = "FormSelectImageNumberXL.SelectTransferOption";
            this.SelectTransferOption.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KPKFONT_BOLD;
            this.SelectTransferOption.TextMargin = 0;
            this.SelectTransferOption.TextOpacity = 255;
            this.SelectTransferOption.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SelectTransferOption.TextUseParentText = true;
            this.SelectTransferOption.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "FormSelectImageNumberXL.SelectImageNumberBackground";
            this.imageBox1.IdentifierForControl = "FormSelectImageNumberXL.SelectImageNumberBackground";
            this.imageBox1.Location = new System.Drawing.Point(0, -1);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(996, 674);
            this.imageBox1.StaticContentControl = false;
            this.imageBox1.TabIndex = 2;
            // 
            // FormSelectImageNumberXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(996, 651);
            this.ControlBox = false;
            this.Controls.Add(this.CancelX);
            this.Controls.Add(this.AllPhotosButton);
            this.Controls.Add(this.ThirdRecentButton);
            this.Controls.Add(this.SecondRecentButton);
            this.Controls.Add(this.FirstRecentButton);
            this.Controls.Add(this.SelectTransferOption);
            this.Controls.Add(this.imageBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectImageNumberXL";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PleaseWaitBox";
            this.ResumeLayout(false);

        }
		#endregion
        #region Event Handlers


        /// <summary>
        /// handle the ptp device disconnect event.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event args.</param>
        private void _tetheredInputDevice_Disconnected(object sender, EventArgs e)
        {
            //On Disconnect click on Cancel button so that user will be taken back to printorder screen where he will see the popup.
            CancelX_Click_1(sender, e);
        }

        /// <summary>
        /// Each number button handler logs its TextDatabaseKey as the event label, parses its Text
        /// to an int and closes the form. Text is the amount or device count set in
        /// DisplayButtonText, and hidden buttons receive no clicks, so a clickable button already
        /// holds a number.
        /// </summary>
        private void FirstRecentButton_Click(object sender, System.EventArgs e)
        {
            _analytics.TrackEvent(
                A_APP,
                A_VIEW,
                A_CATEGORY,
                "MostRecentImagesButtonSelected",
                this.FirstRecentButton.TextDatabaseKey);

            this.ImageTransferCount = System.Convert.ToInt32(FirstRecentButton.Text); //Set the image transfer count to the first value in the list
            // Closing without setting UserChoice leaves it empty, which marks a number choice
            // rather than a cancel.
            this.Close();
        }

        /// <summary>
        /// Same flow as the first button, for index 1 of theButtons.
        /// </summary>
        private void SecondRecentButton_Click(object sender, System.EventArgs e)
        {
            _analytics.TrackEvent(
                A_APP,
                A_VIEW,
                A_CATEGORY,
                "MostRecentImagesButtonSelected",
                this.SecondRecentButton.TextDatabaseKey);

            this.ImageTransferCount = System.Convert.ToInt32(SecondRecentButton.Text); //Set the image transfer count to the second value in the list
            this.Close();
        }

        /// <summary>
        /// Same flow, for index 2; with counter 2 this button is the all-images option and its Text
        /// is ImageCount.
        /// </summary>
        private void ThirdRecentButton_Click(object sender, System.EventArgs e)
        {
            _analytics.TrackEvent(
                A_APP,
                A_VIEW,
                A_CATEGORY,
                "MostRecentImagesButtonSelected",
                this.ThirdRecentButton.TextDatabaseKey);

            this.ImageTransferCount = System.Convert.ToInt32(ThirdRecentButton.Text); //Set the image transfer count to the third value in the list
            this.Close();
        }

        /// <summary>
        /// This button becomes visible only when counter is 3, and then its Text is ImageCount.
        /// </summary>
        private void AllPhotosButton_Click(object sender, System.EventArgs e)
        {
            _analytics.TrackEvent(
                A_APP,
                A_VIEW,
                A_CATEGORY,
                "MostRecentImagesButtonSelected",
                this.AllPhotosButton.TextDatabaseKey);

            this.ImageTransferCount = System.Convert.ToInt32(AllPhotosButton.Text); //Set the image transfer count to maximum files on the device
            this.Close();
        }
        #endregion Event Handlers


        /// <summary>
        /// Handle the clicking of the Cancel button.
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Event parameters.</param>
        private void CancelX_Click_1(object sender, System.EventArgs e)
        {
            // Also reached from the disconnect handler; ImageTransferCount is left unchanged.
            UserChoice = "Cancel";
            this.Close();
        }
    }
}
