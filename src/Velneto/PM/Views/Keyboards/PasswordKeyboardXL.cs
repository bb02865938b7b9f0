/*
 * Password entry dialog built on the numeric keyboard: it overrides InitText and InitTitle to give
 * the base an empty starting text and a title value, and adds a red warning label that stays
 * hidden until setWarningText shows it.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponentsXL;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// A numeric keyboard dialog for entering a password.
    /// </summary>
    public class PasswordKeyboardXL : NumericKeyboardXL
    {
        private TransparentLabel _warningText;
        private IMediaSupport _mm = MediaSupport.Instance;
        private string myText = "";
        /// <summary>
        /// Default title value, returned by InitTitle until setTitle replaces it.
        /// </summary>
        private string myTitle = "Keyboard.PasswordText";

        /// <summary>
        /// Constructor
        /// </summary>
        public PasswordKeyboardXL()
        {
            InitializeComponent();
            // Keeps the initial text empty, so InitText gives the base keyboard no prefilled
            // value.
            myText = "";
        }

        public void setTitle(string title)
        {
            myTitle = title;
        }

        public void setWarningText(string text)
        {
            _warningText.Text = text;
            // Any text, even an empty string, makes the label visible, and no shown code hides it
            // again.
            _warningText.Visible = true;
        }

        public override string InitText()
        {
            // Nothing shown changes myText after construction, so this returns the empty string.
            return myText;
        }

        public override string InitTitle()
        {
            return myTitle;
        }

        #region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._warningText = new TransparentLabel();
            this.SuspendLayout();
            // 
            // _title
            // 
            this._title.Location = new System.Drawing.Point(158, 35);
            // 
            // _warningText
            // 
            this._warningText.DatabaseKey = null;
            this._warningText.Font = new System.Drawing.Font("Arial", 10F);
            this._warningText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this._warningText.ForeColor = Color.Red;
            this._warningText.IdentifierForControl = null;
            this._warningText.Location = new System.Drawing.Point(102, 136);
            this._warningText.Name = "_warningText";
            this._warningText.Size = new System.Drawing.Size(722, 66);
            this._warningText.StaticContentControl = true;
            this._warningText.TabIndex = 1;
            this._warningText.Text = "warningText";
            this._warningText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._warningText.TextAlignLocked = false;
            this._warningText.TextColorKey = "Common.VelnetoRed";
            this._warningText.TextDatabaseKey = null;
            this._warningText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this._warningText.TextMargin = 0;
            this._warningText.TextOpacity = 255;
            this._warningText.TextTrimming = System.Drawing.StringTrimming.Word;
            this._warningText.TextUseParentText = true;
            this._warningText.Trimming = System.Drawing.StringTrimming.Word;
            this._warningText.Visible = false;
            // 
            // PasswordKeyboardXL
            // 
            this.ClientSize = new System.Drawing.Size(917, 946);
            this.Controls.Add(this._warningText);
            this.Name = "PasswordKeyboardXL";
            this.Controls.SetChildIndex(this._title, 0);
            this.Controls.SetChildIndex(this._warningText, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
