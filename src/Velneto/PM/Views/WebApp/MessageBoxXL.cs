/*
 * Shows a borderless, screen-centred modal dialog whose background, message text and row of image
 * buttons are rebuilt from a configuration object. Setting Configuration removes old buttons,
 * picks the background key from the type, adds one button per entry sized and placed by the layout
 * helpers, and shortens the label when buttons exist. A button click stores that button's index in
 * SelectedButton and closes the form, so callers read SelectedButton after ShowDialogXL returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
namespace Velneto.PM.Views.WebApp
{
  public class MessageBoxXL : Form, IMessageBoxXL
  {
    #region Protected Members
    protected const int _LABEL_WITH_BUTTONS_HEIGHT=250;
    protected const int _LABEL_WITHOUT_BUTTONS_HEIGHT=327;
    protected const int _BUTTON_HORIZONTAL_MIN_MARGIN = 125;
    protected const int _BUTTON_HORZONTAL_PADDING = 75;
    protected const int _BUTTON_LOCATION_TOP = 302;
    protected const int _BUTTON_DEFAULT_WIDTH = 150;
    protected const int _BUTTON_MAX_WIDTH = 250;
    protected const int _BUTTON_HEIGHT = 150;

    /// <summary>
    /// Gets the Button Width
    /// </summary>
    /// <param name="buttonCount">Number of Buttons</param>
    /// <returns>Button WIdth</returns>
    protected virtual int GetButtonWidth(int buttonCount) {
      // Subtracts two minimum margins and the gaps between buttons from the client width, then
      // splits the rest evenly and caps each button at 250. With width 1330 and 4 buttons:
      // 1330-250-225=855, and 855/4 rounds to 214.
      int minTotalMargin = _BUTTON_HORIZONTAL_MIN_MARGIN * 2;
      int totalPadding = (buttonCount - 1) * _BUTTON_HORZONTAL_PADDING;
      int remainingWidth = this.ClientSize.Width - minTotalMargin - totalPadding;

      // When margins and gaps use up the whole width, the default width of 150 is used even though
      // the row may then overflow.
      if (remainingWidth < 1) {
        return _BUTTON_DEFAULT_WIDTH;
      }

      int buttonWidth = (int) Math.Round(remainingWidth/(double)buttonCount);

      if (buttonWidth >= _BUTTON_MAX_WIDTH) {
        return _BUTTON_MAX_WIDTH;
      }

      return buttonWidth;
    }

    /// <summary>
    /// Gets the button Horizontal margin
    /// </summary>
    /// <param name="buttonCount">The number of Buttons</param>
    /// <returns>The Margin</returns>
    protected virtual int GetButtonMargin(int buttonCount) {
      // Centres the row by halving the space left after the buttons and gaps, but never below 125.
      // With 4 buttons of 214: 1330-(225+856)=249, which rounds (to even) to 124 and is raised to
      // 125.
      int totalPadding = (buttonCount - 1) * _BUTTON_HORZONTAL_PADDING;

      int totalWidth = (GetButtonWidth(buttonCount) * buttonCount);

      int remainingWidth = this.ClientSize.Width - (totalPadding + totalWidth);

      if (remainingWidth < _BUTTON_HORIZONTAL_MIN_MARGIN) {
        return _BUTTON_HORIZONTAL_MIN_MARGIN;
      }

      int margin = (int) Math.Round(remainingWidth/2.0);

      if (_BUTTON_HORIZONTAL_MIN_MARGIN >= margin) {
        return _BUTTON_HORIZONTAL_MIN_MARGIN;
      }

      return margin;
    }

    /// <summary>
    /// Gets the button location for the given button index based on total button count.
    /// </summary>
    /// <param name="buttonCount">Number of Buttons</param>
    /// <param name="buttonIndex">Button </param>
    /// <returns></returns>
    protected virtual Point GetButtonLocation(int buttonCount, int buttonIndex) {
      int buttonWidthPadded = GetButtonWidth(buttonCount) + _BUTTON_HORZONTAL_PADDING;
      // x is the margin plus index times (width + gap), and y is fixed. With 3 buttons of 250 the
      // margin is 215, so index 2 sits at 215+2*325=865.
      return new Point(GetButtonMargin(buttonCount) + (buttonWidthPadded * buttonIndex), _BUTTON_LOCATION_TOP);
    }

    protected virtual void Button_Click(object sender, EventArgs e) {
      ImageButtonWithLabel pictureButton = sender as ImageButtonWithLabel;

      if (null == pictureButton)
        return;

      if (this.IsDisposed) {
        return;
      }

      // Tag holds the button index set in the Configuration setter. Close ends the ShowDialog
      // call.
      SelectedButton = (int) pictureButton.Tag;
      Close();
    }
    #endregion Protected Members

    #region Constructor
    
    public MessageBoxXL() {
      InitializeComponent();
      ShowInTaskbar = false;
    }

    #endregion
    #region Public Members

    public class MessageBoxConfiguration {
      public enum MessageBoxType {
        Information,
        Question,
      }

      public MessageBoxType Type { get; set; }

      public MessageBoxTextConfiguration Message { get; set; }

      public IEnumerable<MessageBoxButtonConfiguration> Buttons { get; set; }

      public MessageBoxConfiguration() {
        Type = MessageBoxType.Information;
      }
    }

    public class MessageBoxTextConfiguration {
      public string TextKey { get; set; }
      public string TextFormat { get; set; }
      public IEnumerable<string> FormatObjects { get; set; }

      /// <summary>
      /// TextFormat takes precedence over TextKey, and format arguments are applied only when there
      /// is at least one. A key is resolved through MediaSupport, and with neither set the type
      /// name is returned.
      /// </summary>
      public override string ToString() {
        string text = null;

        if (null != TextFormat) {
          text = TextFormat;

          if ((null != FormatObjects) && (0 < FormatObjects.Count())) {
            string tmpTextFormat = TextFormat;
            object[] formatObjects = FormatObjects.ToArray();

            text = string.Format(tmpTextFormat, formatObjects);
          }
        } else if (null != TextKey) {
          if ((null == FormatObjects) || (FormatObjects.Count() < 1)) {
            text = MediaSupport.Instance.GetTextString(TextKey);
          } else {
            text = MediaSupport.Instance.GetTextStringSubst(TextKey, FormatObjects.ToArray());
          }
        } else {
          text = base.ToString();
        }

        return (text);
      }
    }

    public class MessageBoxButtonConfiguration {
      public string GraphicKey { get; set; }
      public MessageBoxTextConfiguration Label { get; set; }
    }

    /// <summary>
    /// Gets or sets the configuration of the MessageBoxXL form
    /// </summary>
    public MessageBoxConfiguration Configuration {
      get {
        return _configuration;
      }
      set {
        _configuration = value;
        // update ui
        this.SuspendLayout();

        // clear previous state
        this._label.Text = string.Empty;

        // ToList takes a snapshot so controls can be removed while iterating. The handler is
        // detached before each button is dropped.
        foreach (ImageButtonWithLabel imageButton in this.Controls.OfType<ImageButtonWithLabel>().ToList()) {
          imageButton.Click -= this.Button_Click;
          this.Controls.Remove(imageButton);
        }

        if (null != _configuration) {
          if (MessageBoxConfiguration.MessageBoxType.Question == _configuration.Type) {
            _background.DatabaseKey = "Dialog.Background.Question";
          } else {
            _background.DatabaseKey = "BORDER_PANEL_DLG_INFO";
          }

          // The label keeps 327 pixels without buttons and shrinks to 250 with them, so it ends
          // above the button row at y 302.
          int labelHeight = _LABEL_WITHOUT_BUTTONS_HEIGHT;

          if ((null != _configuration.Buttons) && (0 < _configuration.Buttons.Count())) {
            labelHeight = _LABEL_WITH_BUTTONS_HEIGHT;
            int numberOfButtons = _configuration.Buttons.Count();
            for (int buttonIndex = 0; buttonIndex < numberOfButtons; buttonIndex++) {
              MessageBoxButtonConfiguration buttonConfig = _configuration.Buttons.ElementAt(buttonIndex);

              ImageButtonWithLabel imageButton = new ImageButtonWithLabel();
              // The index stored in Tag is what Button_Click reports as SelectedButton.
              imageButton.Tag = buttonIndex;
              imageButton.DatabaseKey = buttonConfig.GraphicKey;
              imageButton.TextFontCategory = TextCategory.ButtonAlternateOpacity;
              imageButton.TextUseParentText = true;
              // Each button entry must have a non-null Label, because ToString is called on it
              // directly.
              imageButton.Text = buttonConfig.Label.ToString();
              imageButton.Size = new Size(GetButtonWidth(numberOfButtons), _BUTTON_HEIGHT);
              imageButton.Location = GetButtonLocation(numberOfButtons, buttonIndex);
              imageButton.Name = buttonIndex.ToString();
              imageButton.Click += this.Button_Click;
              this.Controls.Add(imageButton);
              // Buttons added after the background would sit behind it in z-order, so each one is
              // brought to the front.
              imageButton.BringToFront();
            }
          }

          // Without a Message, the label keeps its previous size and stays empty after being
          // cleared above.
          if (null != _configuration.Message) {
            _label.Size = new Size(_label.Width, labelHeight);
            this._label.Text = _configuration.Message.ToString();
          }
        }

        this.ResumeLayout();
        // Refresh forces an immediate repaint after layout resumes, so the new background and text
        // appear at once.
        this.Refresh();
      }
    }
    /// <summary>
    /// /Gets the selected button index
    /// </summary>
    public int? SelectedButton { get; set; }

    /// <summary>
    /// This will call DIalog
    /// </summary>
    /// <param name="owner"></param>
    public void ShowDialogXL(IWin32Window owner) {
      this.ShowDialog(owner);
    }

    #endregion Public Members

    #region Private Members
    /// <summary>
    /// This stays null until Configuration is set, and the getter returns it as it is.
    /// </summary>
    private MessageBoxConfiguration _configuration = null;
    private BorderPanel _background;
    private TransparentLabel _label;
    #endregion Private Members
    #region Designer Code
    /// <summary>
    /// The client size of 1330×452 is the basis for the layout constants. The label is added before
    /// the background so that it sits above the background in z-order.
    /// </summary>
    private void InitializeComponent() {
      this._background = new BorderPanel();
      this._label = new TransparentLabel();
      this.SuspendLayout();
      // 
      // _background
      // 
      this._background.DatabaseKey = "BORDER_PANEL_DLG_INFO";
      this._background.Location = new System.Drawing.Point(0, 0);
      this._background.Name = "_background";
      this._background.Size = new System.Drawing.Size(1330, 452);
      this._background.TabIndex = 0;
      this._background.TabStop = false;
      // 
      // _label
      // 
      this._label.DatabaseKey = null;
      this._label.Font = new System.Drawing.Font("Arial", 10F);
      this._label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenHeading1;
      this._label.ForeColor = System.Drawing.Color.White;
      this._label.IdentifierForControl = null;
      this._label.Location = new System.Drawing.Point(_BUTTON_HORIZONTAL_MIN_MARGIN, 50);
      this._label.Name = "_label";
      this._label.Size = new System.Drawing.Size(1080, 270);
      this._label.StaticContentControl = true;
      this._label.TabIndex = 1;
      this._label.Text = "label";
      this._label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this._label.TextAlignLocked = false;
      this._label.TextColorKey = null;
      this._label.TextDatabaseKey = null;
      this._label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenHeading1;
      this._label.TextMargin = 0;
      this._label.TextOpacity = 255;
      this._label.TextTrimming = System.Drawing.StringTrimming.Word;
      this._label.TextUseParentText = true;
      this._label.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // MessageBoxXL
      // 
      this.ClientSize = new System.Drawing.Size(1330, 452);
      this.Controls.Add(this._label);
      this.Controls.Add(this._background);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "MessageBoxXL";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.ResumeLayout(false);

    }
    #endregion Designer Code
  }
}
