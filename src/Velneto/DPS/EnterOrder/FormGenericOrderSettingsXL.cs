/*
 * Shows order settings as rows of toggle buttons inside a scroll box, with the layout mirrored for
 * right-to-left languages. The constructor turns the view's ViewMode attribute into an input
 * source. Each activation passes that source to the controller before the view reads the title and
 * settings list from it. RefreshView rebuilds every row from the controller's SettingsList. A
 * toggle click sends its header and option name to the controller and then rebuilds again, while
 * save and cancel only forward to the controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.EnterOrder {
  public class FormGenericOrderSettingsXL : FormDPSBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskLanguageChangeHandler {
    protected LoggingHelper     _log;
    /// <summary>
    /// Stays Unknown when the parameterless constructor is used or ViewMode matches no case; it is
    /// handed to the controller on every activation and reactivation.
    /// </summary>
    protected InputSource       _inputsource = InputSource.Unknown;

    /// <summary>
    /// A setting with more options than this wraps onto extra scroll-box rows, each holding at most
    /// this many toggles.
    /// </summary>
    private const int MAX_SELECTIONS_PER_LINE = 4;

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private TransparentLabel lblCancel;
    private ImageButton      btnCancel;
    protected SmoothScrollBox smoothScrollBox1;
    protected TransparentLabel lblTitle;
    protected TransparentLabel lblSettings;
    protected TransparentLabel lblOptions;
    protected ImageButton btnSave;
    protected TransparentLabel lblSave;
    private BorderPanel bpVertLine;

    public FormGenericOrderSettingsXL( ViewSettings viewSettings ) : base( viewSettings ) {
      string viewMode = viewSettings.Navigator.GetAttribute("ViewMode","");
      _log = new LoggingHelper( "FormGeneric Order Settings: "+viewMode );

      switch(viewMode) {
        case "Digital":
          _inputsource = InputSource.Digital;
          break;
        case "Archive":
          _inputsource = InputSource.Archive;
          break;
        case "BatchScan":
          _inputsource = InputSource.BatchScan;
          break;
        case "Network":
          _inputsource = InputSource.Network;
          break;
        case "Project":
          _inputsource = InputSource.Project;
          break;
        default: // used when this form is a base class
          _inputsource = InputSource.Unknown;
          break;
      }

      InitializeComponent();
    }

    /// <summary>
    /// Leaves _inputsource at Unknown, so the controller is told Unknown on activation.
    /// </summary>
    public FormGenericOrderSettingsXL(){
      _log = new LoggingHelper("FormGenericOrderSettingsXL");
      InitializeComponent();
    }

    /// <summary>
    /// Every caller assumes Controller implements this interface; otherwise the cast yields null.
    /// </summary>
    private FormGenericOrderSettings.IController MyController {
      get {
        return Controller as FormGenericOrderSettings.IController;
      }
    }

    // override the normal behaviour for OnViewActivated
    public virtual void KioskViewActivated() {
      // The controller must learn the input source first, because FormTitle here and SettingsList
      // in RefreshView are read from it afterwards.
      MyController.EnteringForm(_inputsource);
      lblTitle.DatabaseKey = MyController.FormTitle;

      base.ViewActivated();
      RefreshView();
    }

    // This gets called whenever we come back to this screen from somewhere else
    public override void KioskViewReActivated() {
      MyController.RenteringForm(_inputsource);
      RefreshView();
    }

    // Only here because this derives from an abstract class
    public override void KioskViewSuspended() {
      base.KioskViewReActivated();
    }

    public void LanguageChanged() {
      RefreshView();
    }

    /// <summary>
    /// This is where we re-create a clean form and set all the controls
    /// </summary>
    protected virtual void RefreshView() {
      try {
        
        // The vertical divider moves to the other side of the scroll box so it stays between
        // headers and options when the layout is mirrored.
        if (Languages.RightToLeft) {
          bpVertLine.Location = new Point(1540, 190);
        }
        else {
          bpVertLine.Location = new Point(340, 190);
        }

        // Clears the old rows so that repeated refreshes after clicks or language changes do not
        // stack duplicates.
        smoothScrollBox1.RemoveAllRows();
        List<SettingsListItem> settingsList = MyController.SettingsList;
        for (int settingsListIndex = 0; settingsListIndex < settingsList.Count; settingsListIndex++) {
          SettingsListItem item1 = settingsList[settingsListIndex];
          if (item1 != null) {
            int numberOfRows = 1;
            // Rounds up: 9 options give 9/4 = 2 rows plus 1 for the remainder, so 3 rows. 4
            // options give 1 row, and 0 options still give 1 row holding only the header.
            if (item1.Settings.Count > MAX_SELECTIONS_PER_LINE) {
              numberOfRows = item1.Settings.Count / MAX_SELECTIONS_PER_LINE;
              if (item1.Settings.Count % MAX_SELECTIONS_PER_LINE > 0) {
                numberOfRows++;
              }
            }
            var RowItems = new List<ArrayList>();
            for (int row = 0; row < numberOfRows; row++) {
              var controlsInRow = new ArrayList();

              TransparentLabel header = new TransparentLabel();
              header.Size = new Size(270, 48); 
              header.FontCategory = TextCategory.Step;
              header.TextAlign = ContentAlignment.MiddleLeft;

              // Only the first row shows the header; continuation rows get a blank label of the
              // same size so their toggles line up in the same columns.
              if (row == 0) {
                header.DatabaseKey = item1.Header;
              }
              else {
                header.DatabaseKey = null;
                header.Text =  " ";
              }
              // In left-to-right layout the header leads the row; in right-to-left layout it is
              // appended after the options.
              if (!Languages.RightToLeft) {
                controlsInRow.Add(header);
              }

              // load the row up with up to MAX_SELECTIONS_PER_LINE settings
              var firstColumnInRow = row * MAX_SELECTIONS_PER_LINE;
              var lastColumnInRow = firstColumnInRow + MAX_SELECTIONS_PER_LINE - 1;

              // Only the left-to-right layout trims the last row to the real option count. The
              // right-to-left layout keeps four columns and pads the missing ones with blanks, so
              // its options stay right-aligned.
              if (!Languages.RightToLeft) {
                if (lastColumnInRow >= item1.Settings.Count) {
                  lastColumnInRow = item1.Settings.Count - 1;
                }
              }

              for (int option = firstColumnInRow; option <= lastColumnInRow; option++) {
                Setting setting = null;
                if (Languages.RightToLeft) {
                  // Right-to-left trace with 6 options, row 1: columns 4 to 7, and 6 - 4 = 2
                  // options remain. Columns 4 and 5 give 3 and 2, both at least 2, so they become
                  // blanks. Column 6 maps to index 1 + 4 = 5 and column 7 to index 4, which puts
                  // option 4 at the right edge.
                  if ((lastColumnInRow - option) >= (item1.Settings.Count - (MAX_SELECTIONS_PER_LINE * row))) {
                    TransparentLabel blankControl = new TransparentLabel();
                    blankControl.Size = new Size(48, 48);
                    blankControl.Text = "";
                    controlsInRow.Add(blankControl);

                    TransparentLabel label22 = new TransparentLabel(); 
                    label22.Size = new Size(300, 48); 
                    label22.Text ="";
                    controlsInRow.Add(label22);
                    continue;
                  }
                  // Reverses the column order within the row so the first option of the row is
                  // placed rightmost.
                  setting = item1.Settings[(lastColumnInRow - option) + (MAX_SELECTIONS_PER_LINE * row)] as Setting;
                }
                else  {
                  setting = item1.Settings[option] as Setting;
                }
                if (setting != null) {
                  ImageToggleButton button = new ImageToggleButton(); 
                  button.Size = new Size(48, 48); 
                  button.DatabaseKey = "CommonFormXL.radioButton";
                  button.Checked = setting.Checked;
                  button.Enabled = setting.Enabled;
                  // Joins the header and option name with a hyphen; checkbox_Click splits this
                  // string at the first hyphen.
                  button.Tag = item1.Header + "-" + setting.Name;
                  button.Click += new EventHandler(checkbox_Click);

                  TransparentLabel settingTxt = new TransparentLabel();
                  settingTxt.TextColorKey = "Text.Value";
                  settingTxt.Size = new Size(300, 48);
                  settingTxt.TextAlign = ContentAlignment.MiddleLeft;
                  settingTxt.FontCategory = TextCategory.ListSetting;
                  settingTxt.DatabaseKey = setting.Name;

                  if (!Languages.RightToLeft) {
                    controlsInRow.Add(button);
                    controlsInRow.Add(settingTxt);
                  }
                  else {
                    controlsInRow.Add(settingTxt);
                    controlsInRow.Add(button);
                  }
                }
              }

              if (Languages.RightToLeft) {
                controlsInRow.Add(header);
              }

              RowItems.Add(controlsInRow);
            }

            // Rows are passed to the scroll box from last to first, and all of them carry the same
            // settings-list index.
            for (int ctr = RowItems.Count - 1; ctr >= 0; ctr--) {
              smoothScrollBox1.AddControls(RowItems[ctr], settingsListIndex);
            }
          }
        }
      }
      catch (Exception ex) {
        // A failure part way through leaves the rows built so far in place; the exception is only
        // logged.
        _log.LogErr("Exception caught trying to fill in order settings. " + ex.Message + ex.StackTrace);
      }
    }

    protected virtual void checkbox_Click(object sender, System.EventArgs e) {
      Control ctrl = sender as Control;
      if (ctrl == null) {
        return;
      }
      // For a tag of "Size-Large", setting_name becomes "Size" and option_name becomes "Large".
      var combined_string = ctrl.Tag.ToString();
      var setting_name = combined_string.Substring(0, combined_string.IndexOf("-"));
      var option_name = combined_string.Substring(combined_string.IndexOf("-") +1);
      MyController.ControlClicked(setting_name, option_name);
      // Rebuilding picks up the Checked and Enabled states as the controller has changed them
      // after the click.
      RefreshView();
    }

    private void btnSave_Click(object sender, System.EventArgs e) {
      // Save and cancel only forward to the controller; the form does not refresh itself here.
      MyController.SaveClicked();
    }

    private void btnCancel_Click(object sender, System.EventArgs e) {
      MyController.CancelClicked();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      // Designer components are disposed only on an explicit Dispose, not when called from a
      // finalizer.
      if( disposing ) {
        if(components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.lblCancel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.btnCancel = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.lblSave = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.btnSave = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.smoothScrollBox1 = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
      this.lblTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.lblSettings = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.lblOptions = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.bpVertLine = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
      this.SuspendLayout();
      // 
      // lblCancel
      // 
      this.lblCancel.DatabaseKey = "CommonForm.Button.Cancel";
      this.lblCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListSetting;
      this.lblCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblCancel.IdentifierForControl = null;
      this.lblCancel.Location = new System.Drawing.Point(1626, 986);
      this.lblCancel.Name = "lblCancel";
      this.lblCancel.Size = new System.Drawing.Size(116, 50);
      this.lblCancel.StaticContentControl = true;
      this.lblCancel.TabIndex = 93;
      this.lblCancel.Text = "Done";
      this.lblCancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.lblCancel.TextAlignLocked = false;
      this.lblCancel.TextColorKey = null;
      this.lblCancel.TextDatabaseKey = "CommonForm.Button.Cancel";
      this.lblCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListSetting;
      this.lblCancel.TextMargin = 0;
      this.lblCancel.TextOpacity = ((byte)(255));
      this.lblCancel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblCancel.TextUseParentText = true;
      this.lblCancel.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // btnCancel
      // 
      this.btnCancel.DatabaseKey = "CommonFormXL.CancelSmallGold";
      this.btnCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButton;
      this.btnCancel.Hilighted = false;
      this.btnCancel.IdentifierForControl = null;
      this.btnCancel.Location = new System.Drawing.Point(1660, 928);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.SecureLogging = false;
      this.btnCancel.Size = new System.Drawing.Size(48, 48);
      this.btnCancel.StaticContentControl = true;
      this.btnCancel.TabIndex = 92;
      this.btnCancel.Text = "Done";
      this.btnCancel.TextAlignLocked = false;
      this.btnCancel.TextColorKey = null;
      this.btnCancel.TextDatabaseKey = null;
      this.btnCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButton;
      this.btnCancel.TextMargin = 0;
      this.btnCancel.TextOpacity = ((byte)(255));
      this.btnCancel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnCancel.TextUseParentText = false;
      this.btnCancel.Trimming = System.Drawing.StringTrimming.Word;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // lblSave
      // 
      this.lblSave.DatabaseKey = "CommonForm.Button.Save";
      this.lblSave.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblSave.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListSetting;
      this.lblSave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblSave.IdentifierForControl = null;
      this.lblSave.Location = new System.Drawing.Point(1754, 986);
      this.lblSave.Name = "lblSave";
      this.lblSave.Size = new System.Drawing.Size(116, 50);
      this.lblSave.StaticContentControl = true;
      this.lblSave.TabIndex = 91;
      this.lblSave.Text = "Done";
      this.lblSave.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.lblSave.TextAlignLocked = false;
      this.lblSave.TextColorKey = null;
      this.lblSave.TextDatabaseKey = "CommonForm.Button.Save";
      this.lblSave.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListSetting;
      this.lblSave.TextMargin = 0;
      this.lblSave.TextOpacity = ((byte)(255));
      this.lblSave.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblSave.TextUseParentText = true;
      this.lblSave.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // btnSave
      // 
      this.btnSave.DatabaseKey = "CommonFormXL.btnSave";
      this.btnSave.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButton;
      this.btnSave.Hilighted = false;
      this.btnSave.IdentifierForControl = null;
      this.btnSave.Location = new System.Drawing.Point(1764, 880);
      this.btnSave.Name = "btnSave";
      this.btnSave.SecureLogging = false;
      this.btnSave.Size = new System.Drawing.Size(96, 96);
      this.btnSave.StaticContentControl = true;
      this.btnSave.TabIndex = 90;
      this.btnSave.Text = "Done";
      this.btnSave.TextAlignLocked = false;
      this.btnSave.TextColorKey = null;
      this.btnSave.TextDatabaseKey = null;
      this.btnSave.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButton;
      this.btnSave.TextMargin = 0;
      this.btnSave.TextOpacity = ((byte)(255));
      this.btnSave.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnSave.TextUseParentText = false;
      this.btnSave.Trimming = System.Drawing.StringTrimming.Word;
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      // 
      // smoothScrollBox1
      // 
      this.smoothScrollBox1.AllowDeselection = true;
      this.smoothScrollBox1.AllowScrollWrap = false;
      this.smoothScrollBox1.AllowSlideScrolling = false;
      this.smoothScrollBox1.BackgroundImageKey = "CommonForm.scrollBoxBackground";
      this.smoothScrollBox1.BorderAroundScrollList = 1;
      this.smoothScrollBox1.BorderBetweenControls = 10;
      this.smoothScrollBox1.BorderBetweenRows = 16;
      this.smoothScrollBox1.BorderSize = 1;
      this.smoothScrollBox1.DownButtonImageKey = "CommonFormXL.btnScrollDown";
      this.smoothScrollBox1.EnhanceSlideScrollingControl = 0;
      this.smoothScrollBox1.HideScrollBar = false;
      this.smoothScrollBox1.HorizontalBuffer = 10;
      this.smoothScrollBox1.ImageKeyBackground = "CommonForm.scrollBoxBackground";
      this.smoothScrollBox1.ImageKeyDivider = "CommonForm.scrollBoxLine";
      this.smoothScrollBox1.ImageKeyDownButton = "CommonFormXL.btnScrollDown";
      this.smoothScrollBox1.ImageKeyScrollBar = "CommonForm.scrollBar";
      this.smoothScrollBox1.ImageKeyScrollKnob = "CommonFormXL.btnScrollTracker";
      this.smoothScrollBox1.ImageKeySelectionBox = "FormManageFilmProcessorLogXL.DisplayFieldCyan";
      this.smoothScrollBox1.ImageKeyUpButton = "CommonFormXL.btnScrollUp";
      this.smoothScrollBox1.LeftMargin = 0;
      this.smoothScrollBox1.Location = new System.Drawing.Point(60, 190);
      this.smoothScrollBox1.Name = "smoothScrollBox1";
      this.smoothScrollBox1.NumberOfSelectedRow = -1;
      this.smoothScrollBox1.PauseLayoutRedrawing = false;
      this.smoothScrollBox1.PauseUpdating = false;
      this.smoothScrollBox1.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
      this.smoothScrollBox1.ScrollBarImageKey = "CommonForm.scrollBar";
      this.smoothScrollBox1.ScrollingAmount = 1;
      this.smoothScrollBox1.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
      this.smoothScrollBox1.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Up;
      this.smoothScrollBox1.ScrollingSpeed = 0;
      this.smoothScrollBox1.ScrollingSteps = 5;
      this.smoothScrollBox1.ScrollKnobImageKey = "CommonFormXL.btnScrollTracker";
      this.smoothScrollBox1.SelectedRow = -1;
      this.smoothScrollBox1.SelectionAlwaysVisible = false;
      this.smoothScrollBox1.ShowSelectedRow = false;
      this.smoothScrollBox1.Size = new System.Drawing.Size(1800, 640);
      this.smoothScrollBox1.TabIndex = 94;
      this.smoothScrollBox1.TopMargin = 0;
      this.smoothScrollBox1.TopRowAlwaysSelected = false;
      this.smoothScrollBox1.UpButtonImageKey = "CommonFormXL.btnScrollUp";
      this.smoothScrollBox1.UseDeselection = true;
      this.smoothScrollBox1.UseDividers = true;
      this.smoothScrollBox1.UseScrollWrap = false;
      this.smoothScrollBox1.UseSelectedRow = false;
      this.smoothScrollBox1.UseSelectionAlwaysVisible = false;
      this.smoothScrollBox1.UseSlideScrolling = false;
      this.smoothScrollBox1.UseSnapToGrid = true;
      this.smoothScrollBox1.UseTopRowAlwaysSelected = false;
      this.smoothScrollBox1.UseVerticalDivider = true;
      this.smoothScrollBox1.VerticalBuffer = 16;
      this.smoothScrollBox1.VerticalDividerImageKey = "CommonForm.scrollBoxLine";
      // 
      // lblTitle
      // 
      this.lblTitle.DatabaseKey = "FormOrderSettings.Digital";
      this.lblTitle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Step;
      this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblTitle.IdentifierForControl = null;
      this.lblTitle.Location = new System.Drawing.Point(60, 110);
      this.lblTitle.Name = "lblTitle";
      this.lblTitle.Size = new System.Drawing.Size(1800, 20);
      this.lblTitle.StaticContentControl = true;
      this.lblTitle.TabIndex = 95;
      this.lblTitle.Text = "Done";
      this.lblTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      this.lblTitle.TextAlignLocked = false;
      this.lblTitle.TextColorKey = null;
      this.lblTitle.TextDatabaseKey = "FormOrderSettings.Digital";
      this.lblTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Step;
      this.lblTitle.TextMargin = 0;
      this.lblTitle.TextOpacity = ((byte)(255));
      this.lblTitle.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblTitle.TextUseParentText = true;
      this.lblTitle.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblSettings
      // 
      this.lblSettings.DatabaseKey = "FormOrderSettings.Settings";
      this.lblSettings.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblSettings.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Step;
      this.lblSettings.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblSettings.IdentifierForControl = null;
      this.lblSettings.Location = new System.Drawing.Point(60, 160);
      this.lblSettings.Name = "lblSettings";
      this.lblSettings.Size = new System.Drawing.Size(270, 20);
      this.lblSettings.StaticContentControl = true;
      this.lblSettings.TabIndex = 96;
      this.lblSettings.Text = "Done";
      this.lblSettings.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      this.lblSettings.TextAlignLocked = false;
      this.lblSettings.TextColorKey = null;
      this.lblSettings.TextDatabaseKey = "FormOrderSettings.Settings";
      this.lblSettings.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Step;
      this.lblSettings.TextMargin = 0;
      this.lblSettings.TextOpacity = ((byte)(255));
      this.lblSettings.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblSettings.TextUseParentText = true;
      this.lblSettings.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblOptions
      // 
      this.lblOptions.DatabaseKey = "FormOrderSettings.Options";
      this.lblOptions.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblOptions.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Step;
      this.lblOptions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblOptions.IdentifierForControl = null;
      this.lblOptions.Location = new System.Drawing.Point(340, 160);
      this.lblOptions.Name = "lblOptions";
      this.lblOptions.Size = new System.Drawing.Size(1483, 20);
      this.lblOptions.StaticContentControl = true;
      this.lblOptions.TabIndex = 97;
      this.lblOptions.Text = "Done";
      this.lblOptions.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      this.lblOptions.TextAlignLocked = false;
      this.lblOptions.TextColorKey = null;
      this.lblOptions.TextDatabaseKey = "FormOrderSettings.Options";
      this.lblOptions.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Step;
      this.lblOptions.TextMargin = 0;
      this.lblOptions.TextOpacity = ((byte)(255));
      this.lblOptions.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblOptions.TextUseParentText = true;
      this.lblOptions.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // bpVertLine
      // 
      this.bpVertLine.DatabaseKey = "CommonForm.vertLine";
      this.bpVertLine.Location = new System.Drawing.Point(340, 190);
      this.bpVertLine.Name = "bpVertLine";
      this.bpVertLine.Size = new System.Drawing.Size(1, 640);
      this.bpVertLine.TabIndex = 98;
      // 
      // FormGenericOrderSettingsXL
      // 
      this.ClientSize = new System.Drawing.Size(1920, 1080);
      this.Controls.Add(this.bpVertLine);
      this.Controls.Add(this.lblOptions);
      this.Controls.Add(this.lblSettings);
      this.Controls.Add(this.lblTitle);
      this.Controls.Add(this.smoothScrollBox1);
      this.Controls.Add(this.lblCancel);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.lblSave);
      this.Controls.Add(this.btnSave);
      this.DoubleBuffered = true;
      this.Name = "FormGenericOrderSettingsXL";
      this.Controls.SetChildIndex(this.btnSave, 0);
      this.Controls.SetChildIndex(this.lblSave, 0);
      this.Controls.SetChildIndex(this.btnCancel, 0);
      this.Controls.SetChildIndex(this.lblCancel, 0);
      this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
      this.Controls.SetChildIndex(this.lblTitle, 0);
      this.Controls.SetChildIndex(this.lblSettings, 0);
      this.Controls.SetChildIndex(this.lblOptions, 0);
      this.Controls.SetChildIndex(this.bpVertLine, 0);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
