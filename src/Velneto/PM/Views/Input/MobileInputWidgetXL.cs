using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Input {
    /// <summary>
    /// Represents a widget used by the mobile input selector forms to show an image and select text when the composite
    /// widget is pressed.  This widget is located as the Users request image input capture path
    /// </summary>
    public class MobileInputWidgetXL : TransparentPanel
    {

        #region Public Members

        // Items to create
        public ImageButton button;
        public TransparentLabel name;
        public TransparentLabel specs;

        /// <summary>
        /// Builds the button, the name label and the spec label of the widget
        /// </summary>
        /// <param name="buttonkey">Database key of the button graphic</param>
        /// <param name="namekey">Name used for the controls and the text keys</param>
        /// <param name="Docflag">True to show the document spec text</param>
        public MobileInputWidgetXL(string buttonkey, string namekey, bool Docflag)
        {
            // Create the button
            this.button = new ImageButton();
            this.button.DatabaseKey = buttonkey;
            this.button.Location = new System.Drawing.Point(0, 0);
            this.button.Name = namekey;

            // Resize the container based on the graphic
            System.Drawing.Bitmap image = MediaSupport.Instance.GetButtonGraphic(buttonkey, ButtonGraphicType.Normal);
            if(image != null)
            {
                this.button.Size = image.Size;
            }

            // Make the button visible
            this.button.Visible = true;

            // Add it to the widget
            this.Controls.Add(this.button);

            // Create the text
            this.name = new TransparentLabel();
            this.name.TextDatabaseKey = "FormMobileInputSelect." + namekey;
            this.name.Location = new System.Drawing.Point(0, 430);
            this.name.Name = namekey + "NameLabel";
            this.name.Width = this.button.Width;
            this.name.Height = 64;
            this.name.TextFontCategory = TextCategory.ButtonListSelection;
            this.name.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.name.Visible = true;
            // Add it to the widget
            this.Controls.Add(this.name);

            // Create the second text
            this.specs = new TransparentLabel();
            if (Docflag)
            {
                this.specs.TextDatabaseKey = "FormMobileInputSelect." + namekey + ".SpecDocument"; 
            }
            else
            {
                string ummode4 = "UM_USE_7.0_WIFI_WORKFLOW";
                bool ummodeok = UserModeSettings.IsEnabled(ummode4);
                
                if (!ummodeok && namekey.Contains("WifiMobileInputButton"))
                {
                    this.specs.TextDatabaseKey = "FormMobileInputSelect." + namekey + ".SpecUpdated"; 
                }
                else
                {
                    this.specs.TextDatabaseKey = "FormMobileInputSelect." + namekey + ".Spec";
                }
            }

            this.specs.Location = new System.Drawing.Point(50, 498);
            this.specs.Name = namekey + "SpecLabel";
            this.specs.Width = this.button.Size.Width - 75;
            this.specs.Height = 225;
            this.specs.TextFontCategory = TextCategory.MobileInputSpecText;
            this.specs.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.specs.Visible = true;

            // Add it to the widget
            this.Controls.Add(this.specs);

            // This decides the actual touch target
            this.Size = new System.Drawing.Size(this.button.Width, 723);

        }
        #endregion
    }
}
