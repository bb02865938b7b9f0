/*
 * Shows the current product items as a two-column scrolling grid of thumbnails in a side panel,
 * and lets the user drag a thumbnail onto page areas that the controller owns. Each constructor
 * stores the item list and controller, builds the designer controls, reads the button settings
 * from configuration and sets up pseudo rows on the SmoothScrollBox. The scroll box then calls
 * back into this form through GetControl, ImageRenderable, ImageReady and the other provider
 * methods as cells are needed. Pressing a still-image cell opens a DragWindow, and WasLetGo routes
 * the drop to the controller; the addingPicture flag blocks new drags until then. Video cells
 * expand in place instead and pass frame extraction requests to the controller.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Collections.Generic;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.MIKEObjects;
using static Velneto.RetailPlatform.Config.UserModeSettings;
using System.Runtime.InteropServices;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.ImageEdit
{
  /// <summary>
  /// The form passes itself to the scroll box as the provider of cells and images, and passes
  /// itself to the drag window as the drop target.
  /// </summary>
  public class FormMorePicturesPanel : KioskPanelBase, IProvideScrollingControls, IDragWindowTarget, IProvideIRenderables4, IProvideIRenderables3, IProvideIRenderables2, IProvideIRenderables
  {
    private bool _isEditing;

    #region Class Declarations
    private IContainer components;
    /// <summary>
    /// These four lists run in parallel: after CreateButtonLists, index i of the label, database
    /// and user-mode lists holds the configured values for _buttonNames[i].
    /// </summary>
    private System.Collections.ArrayList _buttonNames = new System.Collections.ArrayList();
    private System.Collections.ArrayList _buttonLabelNames = new System.Collections.ArrayList();
    private System.Collections.ArrayList _buttonDatabaseNames = new System.Collections.ArrayList();
    private System.Collections.ArrayList _buttonUserModes = new System.Collections.ArrayList();
    private LoggingHelper _logger;
    private ImageButton[] panelButtons;
    private TransparentLabel[] panelLabels;
    private System.Windows.Forms.Timer timer1;
    private System.Windows.Forms.Timer timer2;
    private SmoothScrollBox _smoother;
    private ImageButton changeInput;
    private TransparentLabel changeInputLbl;
    private IMorePicturesPanel _controller;
    /// <summary>
    /// Indexed by product item index, the same value as each cell's Tag. SetupThumbnails sizes it
    /// to NumberOfThumbnails and GetControl fills it lazily, so slots the scroll box has not asked
    /// for yet stay null.
    /// </summary>
    private Velneto.PM.GUIComponents.TNScrollImageCellSimple[] _TNScrollImageCellSimples;
    /// <summary>
    /// Set once the scroller has been set up, so SetupThumbnails does not rebuild the cells.
    /// </summary>
    private bool _inited;
    private List<IProductItem> _currentProductItems;
    private DragWindow _dragWindow;
    /// <summary>
    /// Holds a point in screen coordinates, since WasLetGo converts it with PointToClient before
    /// hit-testing the scroller.
    /// </summary>
    private Point _dropPosition;
    /// <summary>
    /// True from the start of a drag until WasLetGo runs; MouseDown ignores presses while it is
    /// set, so only one drag window exists at a time.
    /// </summary>
    private bool addingPicture;
    #endregion

    #region Fucntions

    #region Dll Import

    [DllImport ( "user32.dll" )]
    private static extern bool GetCursorPos ( ref Point lpPoint );

    #endregion

    #region Constructors
    /// <summary>
    /// The order of steps matters: the item list must be stored before SetupThumbnails, because
    /// NumberOfThumbnails and GetControl read it, and InitializeComponent must run before
    /// CreateButtonLists and SetupThumbnails, which use changeInput, changeInputLbl and _smoother.
    /// </summary>
    public FormMorePicturesPanel ( IMorePicturesPanel controller, List<IProductItem> currentProductItems )
    {
      _currentProductItems = currentProductItems;
      _controller = controller;
      // The default button list holds one name, whose configuration CreateButtonLists applies to
      // the single changeInput button.
      _buttonNames.Add ( "ChangeLocation" );
      _logger = new LoggingHelper ( "FormMorePicturesPanel" );
      InitializeComponent ();
      // Replaces the designer location with one flush against the right edge of the primary
      // screen, 81 pixels from the top.
      Location = new Point ( Screen.PrimaryScreen.Bounds.Width - Width, 81 );
      CreateButtonLists ();
      SetupThumbnails ();
      setTitle = "EditPanel.MorePictures";
    }

    public FormMorePicturesPanel ( IMorePicturesPanel controller, List<IProductItem> currentProductItems, int startingScrollRow )
    {
      _currentProductItems = currentProductItems;
      _controller = controller;
      _buttonNames.Add ( "ChangeLocation" );
      _logger = new LoggingHelper ( "FormMorePicturesPanel" );
      InitializeComponent ();
      Location = new Point ( Screen.PrimaryScreen.Bounds.Width - Width, 81 );
      CreateButtonLists ();
      SetupThumbnails ();
      // Scrolling can only happen after SetupThumbnails, because the rows exist only after
      // UsePsuedoRows has run.
      _smoother.ScrollUntilRowAtTopSync ( startingScrollRow );
      setTitle = "EditPanel.MorePictures";
    }

    public FormMorePicturesPanel ( IMorePicturesPanel controller, System.Collections.ArrayList ButtonNames, List<IProductItem> currentProductItems )
    {
      _controller = controller;
      _currentProductItems = currentProductItems;
      // The caller's list is kept by reference, so CreateButtonLists reads the caller's names, and
      // any later change to that list shows through buttonNames.
      _buttonNames = ButtonNames;
      _logger = new LoggingHelper ( "FormMorePicturesPanel" );
      InitializeComponent ();
      Location = new Point ( Screen.PrimaryScreen.Bounds.Width - Width, 81 );
      CreateButtonLists ();
      SetupThumbnails ();
      setTitle = "EditPanel.MorePictures";
    }
    #endregion

    /// <summary>
    /// Event handlers are detached and the timers are stopped before anything is disposed, so no
    /// tick or cell event reaches a half-disposed form.
    /// </summary>
    protected override void Dispose ( bool disposing )
    {
      if ( disposing )
      {
        if ( null != changeInput )
        {
          changeInput.Click -= changeInput_Click;
        }
        if ( this.timer1 != null )
        {
          this.timer1.Stop ();
          this.timer1.Tick -= new EventHandler ( this.easeIn );
          this.timer1.Dispose ();
          this.timer1 = null;
        }
        if ( this.timer2 != null )
        {
          this.timer2.Stop ();
          this.timer2.Tick -= new EventHandler ( this.easeOut );
          this.timer2.Dispose ();
          this.timer2 = null;
        }


        if ( components != null )
        {
          components.Dispose ();
        }

        if ( null != _smoother )
        {
          // Cell handlers are detached and rows are removed only when the scroller still holds
          // controls.
          if ( _smoother.Controls.Count > 0 )
          {
            int imax = _TNScrollImageCellSimples.Length;
            for ( int i = 0; i < imax; i++ )
            {
              try
              {
                // Slots can be null because cells are created only when the scroll box asks for
                // them.
                if ( null != _TNScrollImageCellSimples[i] )
                {
                  _TNScrollImageCellSimples[i].ExtractVideoButtonClicked -= _TNScrollImageCellSimple_ExtractVideoButtonClicked;
                  _TNScrollImageCellSimples[i].MouseDown -= _TNScrollImageCellSimple_MouseDown;
                }
              }
              catch ( Exception e )
              {
                _logger.LogErr ( "Error unregistering events on smooth scroller controls : {0}", e.ToString () );
              }
            }
            // Runs after every handler has been detached, so the removed cells no longer refer
            // back to this form through events.
            _smoother.RemoveAllRows ( true );
            _smoother = null;
          }
        }
      }
      base.Dispose ( disposing );
    }

    /// <summary>
    /// Equals the item count, and 0 for an empty list; a null item list throws on Count.
    /// </summary>
    public int NumberOfThumbnails
    {
      get
      {
        if ( _currentProductItems.Count > 0 )
          return _currentProductItems.Count;
        else
          return 0;
      }
    }



    public bool IsEditing
    {
      get
      {
        return _isEditing;
      }
      set
      {
        _isEditing = value;
      }
    }




    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent ()
    {
      this.components = new System.ComponentModel.Container ();
      this.timer1 = new System.Windows.Forms.Timer ( this.components );
      this.timer2 = new System.Windows.Forms.Timer ( this.components );
      this._smoother = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox ();
      this.changeInput = new Velneto.RetailPlatform.Gui.WinForm.ImageButton ();
      this.changeInputLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ();
      this.SuspendLayout ();
      // 
      // timer1
      // 
      this.timer1.Interval = 5;
      // At a 5 ms interval, easeIn and easeOut each move the panel 30 pixels per tick.
      this.timer1.Tick += new System.EventHandler ( this.easeIn );
      // 
      // timer2
      // 
      this.timer2.Interval = 5;
      this.timer2.Tick += new System.EventHandler ( this.easeOut );
      // 
      // _smoother
      // 
      this._smoother.AllowDeselection = true;
      this._smoother.AllowScrollWrap = true;
      this._smoother.AllowSlideScrolling = false;
      this._smoother.BackgroundImageKey = "EditPanel.ScrollerBackground";
      this._smoother.BorderAroundScrollList = 0;
      this._smoother.BorderBetweenControls = 10;
      this._smoother.BorderBetweenRows = 4;
      this._smoother.BorderSize = 0;
      this._smoother.DownButtonImageKey = "Common.SmoothScrollDownButton";
      this._smoother.EnhanceSlideScrollingControl = 0;
      this._smoother.HideScrollBar = false;
      this._smoother.HorizontalBuffer = 10;
      this._smoother.ImageKeyBackground = "EditPanel.ScrollerBackground";
      this._smoother.ImageKeyDivider = "";
      this._smoother.ImageKeyDownButton = "Common.SmoothScrollDownButton";
      this._smoother.ImageKeyScrollBar = "FormNHCScrollBar.VerticalBackground";
      this._smoother.ImageKeyScrollKnob = "Common.SmoothScrollVerticalKnob";
      this._smoother.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
      this._smoother.ImageKeyUpButton = "Common.SmoothScrollUpButton";
      this._smoother.LeftMargin = 0;
      this._smoother.Location = new System.Drawing.Point ( 13, 130 );
      this._smoother.Name = "_smoother";
      this._smoother.NumberOfSelectedRow = -1;
      this._smoother.PauseLayoutRedrawing = false;
      this._smoother.PauseUpdating = false;
      this._smoother.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.NeverVisibleWithSlideScroller;
      this._smoother.ScrollBarImageKey = "FormNHCScrollBar.VerticalBackground";
      this._smoother.ScrollingAmount = 4;
      this._smoother.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.NeverVisibleWithSlideScroller;
      this._smoother.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Up;
      this._smoother.ScrollingSpeed = 10;
      this._smoother.ScrollingSteps = 10;
      this._smoother.ScrollKnobImageKey = "Common.SmoothScrollVerticalKnob";
      this._smoother.SelectedRow = -1;
      this._smoother.SelectionAlwaysVisible = false;
      this._smoother.ShowSelectedRow = false;
      this._smoother.Size = new System.Drawing.Size ( 302, 446 );
      this._smoother.TabIndex = 78;
      this._smoother.TopMargin = 0;
      this._smoother.TopRowAlwaysSelected = false;
      this._smoother.UpButtonImageKey = "Common.SmoothScrollUpButton";
      this._smoother.UseDeselection = true;
      this._smoother.UseDividers = false;
      this._smoother.UseScrollWrap = true;
      this._smoother.UseSelectedRow = false;
      this._smoother.UseSelectionAlwaysVisible = false;
      this._smoother.UseSlideScrolling = false;
      this._smoother.UseSnapToGrid = true;
      this._smoother.UseTopRowAlwaysSelected = false;
      this._smoother.UseVerticalDivider = false;
      this._smoother.VerticalBuffer = 4;
      this._smoother.VerticalDividerImageKey = "";
      // 
      // changeInput
      // 
      this.changeInput.AutoClickDelay = 250;
      this.changeInput.AutoClicksPerSecond = 4F;
      this.changeInput.DatabaseKey = "Common.ChangeLocation";
      this.changeInput.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HighlightButtonTextLabel;
      this.changeInput.Hilighted = false;
      this.changeInput.IdentifierForControl = null;
      this.changeInput.Location = new System.Drawing.Point ( 122, 580 );
      this.changeInput.Name = "changeInput";
      this.changeInput.SecureLogging = false;
      this.changeInput.Size = new System.Drawing.Size ( 79, 79 );
      this.changeInput.StaticContentControl = true;
      this.changeInput.TabIndex = 79;
      this.changeInput.Tag = "changeInput";
      this.changeInput.Text = "changeInput";
      this.changeInput.TextAlignLocked = false;
      this.changeInput.TextColorKey = null;
      this.changeInput.TextDatabaseKey = null;
      this.changeInput.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HighlightButtonTextLabel;
      this.changeInput.TextMargin = 0;
      this.changeInput.TextOpacity = 255;
      this.changeInput.TextTrimming = System.Drawing.StringTrimming.Word;
      this.changeInput.TextUseParentText = false;
      this.changeInput.Trimming = System.Drawing.StringTrimming.Word;
      this.changeInput.Click += new System.EventHandler ( this.changeInput_Click );
      // 
      // changeInputLbl
      // 
      this.changeInputLbl.DatabaseKey = "FormBorderComposition.ChangeInput";
      this.changeInputLbl.Font = new System.Drawing.Font ( "Arial", 10F, System.Drawing.FontStyle.Bold );
      this.changeInputLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.WhiteTextLabel;
      this.changeInputLbl.ForeColor = System.Drawing.Color.White;
      this.changeInputLbl.IdentifierForControl = null;
      this.changeInputLbl.Location = new System.Drawing.Point ( 12, 662 );
      this.changeInputLbl.Name = "changeInputLbl";
      this.changeInputLbl.Size = new System.Drawing.Size ( 299, 19 );
      this.changeInputLbl.StaticContentControl = true;
      this.changeInputLbl.TabIndex = 80;
      this.changeInputLbl.Text = "Zoom In";
      this.changeInputLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.changeInputLbl.TextAlignLocked = false;
      this.changeInputLbl.TextColorKey = null;
      this.changeInputLbl.TextDatabaseKey = "FormBorderComposition.ChangeInput";
      this.changeInputLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.WhiteTextLabel;
      this.changeInputLbl.TextMargin = 0;
      this.changeInputLbl.TextOpacity = 255;
      this.changeInputLbl.TextTrimming = System.Drawing.StringTrimming.Word;
      this.changeInputLbl.TextUseParentText = true;
      this.changeInputLbl.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // FormMorePicturesPanel
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size ( 5, 13 );
      this.BackColor = System.Drawing.Color.FromArgb ( ( (int)( ( (byte)( 224 ) ) ) ),
                     ( (int)( ( (byte)( 224 ) ) ) ), ( (int)( ( (byte)( 224 ) ) ) ) );
      this.ClientSize = new System.Drawing.Size ( 320, 689 );
      this.ControlBox = false;
      this.Controls.Add ( this.changeInput );
      this.Controls.Add ( this.changeInputLbl );
      this.Controls.Add ( this._smoother );
      this.Location = new System.Drawing.Point ( 704, 79 );
      this.Name = "FormMorePicturesPanel";
      this.Text = "FormEditsPanel";
      this.TopMost = true;
      this.Controls.SetChildIndex ( this._smoother, 0 );
      this.Controls.SetChildIndex ( this.changeInputLbl, 0 );
      this.Controls.SetChildIndex ( this.changeInput, 0 );
      this.ResumeLayout ( false );

    }
    #endregion

    private void changeInput_Click ( object sender, System.EventArgs e )
    {
      ImageButton changeInput = (ImageButton)sender;

      // Passes the button's Tag, which the designer sets to "changeInput", as the name of the
      // button that was pressed.
      _controller.morePicturesButtonClick ( changeInput.Tag.ToString () );
    }

    /// <summary>
    /// Hides the panel, clears the controller's visibility flag, then reports the close under the
    /// form's Name, which is "FormMorePicturesPanel".
    /// </summary>
    public override void okButton_Click ( object sender, EventArgs e )
    {
      Visible = false;
      _controller.MorePicturesPanelVisible = false;
      _controller.editPanelClosedNamed ( Name );
    }

    #region Easing Functions
    /// <summary>
    /// Slides the panel left 30 pixels per tick until its right edge meets the screen edge, and
    /// keeps it bottom-aligned. For example, with a 1024-pixel screen and a 330-pixel panel the
    /// target X is 694: at X 710 a step would give 680, which is past the target, so X snaps to
    /// 694, and the next tick stops timer1.
    /// </summary>
    public void easeIn ( Object sender, EventArgs e )
    {
      if ( this.Location.X > ( ( Screen.PrimaryScreen.Bounds.Width ) - this.Width ) )
      {
        if ( this.Location.X - 30 < ( Screen.PrimaryScreen.Bounds.Width - this.Width ) )
        {
          this.Location = new Point ( ( Screen.PrimaryScreen.Bounds.Width ) - this.Width, Screen.PrimaryScreen.Bounds.Height - this.Height );
        }
        else
        {
          this.Location = new Point ( this.Location.X - 30, Screen.PrimaryScreen.Bounds.Height - this.Height );
        }
      }
      else
        if ( Location.X <= ( Screen.PrimaryScreen.Bounds.Width - this.Width ) )
        {
          // close the timer
          timer1.Stop ();
        }
    }

    /// <summary>
    /// Slides the panel right 30 pixels per tick until it sits wholly off screen at X equal to the
    /// screen width, then stops timer2 and hides the form. For example, on a 1024-pixel screen X
    /// 1000 would step to 1030, so it snaps to 1024, and the next tick hides the panel.
    /// </summary>
    public void easeOut ( Object sender, EventArgs e )
    {
      if ( this.Location.X < ( Screen.PrimaryScreen.Bounds.Width ) )
      {
        if ( this.Location.X + 30 > Screen.PrimaryScreen.Bounds.Width )
        {
          this.Location = new Point ( ( Screen.PrimaryScreen.Bounds.Width ), Screen.PrimaryScreen.Bounds.Height - Height );
        }
        else
        {
          this.Location = new Point ( this.Location.X + 30, Screen.PrimaryScreen.Bounds.Height - Height );
        }
      }
      else
        if ( this.Location.X >= ( Screen.PrimaryScreen.Bounds.Width ) )
        {
          // close the timer
          timer2.Stop ();

          this.Visible = false;
        }
    }
    #endregion

    /// <summary>
    /// Reads three values for each button name from the configuration section
    /// "EditPanelButtons\name", with an empty string when a key is absent. Only entry 0 is applied,
    /// to the single button and label. The lists are appended to and never cleared, so each call
    /// adds another set of entries.
    /// </summary>
    private void CreateButtonLists ()
    {
      // The panel arrays hold only the one button and label built by the designer.
      panelLabels = new TransparentLabel[] { changeInputLbl };
      panelButtons = new ImageButton[] { changeInput };

      for ( int i = 0; i < _buttonNames.Count; i++ )
      {
        _buttonLabelNames.Add ( Velneto.RetailPlatform.Config.Cfg.GetString ( "EditPanelButtons\\" + _buttonNames[i].ToString (), "LabelTextKey", "" ) );
        _buttonDatabaseNames.Add ( Velneto.RetailPlatform.Config.Cfg.GetString ( "EditPanelButtons\\" + _buttonNames[i].ToString (), "DatabaseKey", "" ) );
        _buttonUserModes.Add ( Velneto.RetailPlatform.Config.Cfg.GetString ( "EditPanelButtons\\" + _buttonNames[i].ToString (), "UserMode", "" ) );
      }
      // With an empty name list, index 0 throws and the catch leaves the designer keys
      // "Common.ChangeLocation" and "FormBorderComposition.ChangeInput" in place.
      try
      {
        changeInput.DatabaseKey = this._buttonDatabaseNames[0].ToString ();
        changeInputLbl.TextDatabaseKey = this._buttonLabelNames[0].ToString ();
      }
      catch ( Exception )
      { }
    }

    /// <summary>
    /// Setting any of these lists after construction has no effect on changeInput, because
    /// CreateButtonLists has already copied entry 0 into the controls.
    /// </summary>
    public ArrayList buttonDatabaseNames
    {
      get
      {
        return _buttonDatabaseNames;
      }
      set
      {
        _buttonDatabaseNames = value;
      }
    }

    public ArrayList buttonUserModes
    {
      get
      {
        return _buttonUserModes;
      }
      set
      {
        _buttonUserModes = value;
      }
    }

    public ArrayList buttonLabelNames
    {
      get
      {
        return _buttonLabelNames;
      }
      set
      {
        _buttonLabelNames = value;
      }
    }

    public ArrayList buttonNames
    {
      get
      {
        return _buttonNames;
      }
      set
      {
        _buttonNames = value;
      }
    }

    #endregion

    /// <summary>
    /// Starts a drag for a still-image cell, or expands a video cell; all other presses are
    /// ignored.
    /// </summary>
    void _TNScrollImageCellSimple_MouseDown ( object sender, MouseEventArgs e )
    {
      // A null Tag marks the background rather than a thumbnail; presses during an active drag are
      // also ignored.
      if ( null == ( (TNScrollImageCellSimple)sender ).Tag ||
        this.addingPicture )
      {
        // Don't click any buttons when the background image is selected
        return;
      }

      // ImageReady clears Selectable when no image has arrived, so a still cell without a picture
      // cannot be dragged; video cells are still allowed through.
      if ( false == ( (TNScrollImageCellSimple)sender ).Selectable &&
        false == ( (TNScrollImageCellSimple)sender ).VideoMode )
      {
        return;
      }

      // Collapsing first leaves at most one video cell expanded. Pressing a cell that is already
      // expanded collapses it here, and the code below expands it again, so it stays open.
      CollapseAllVideoCells ();

      // The Tag is the product item index that GetControl assigned, and it doubles as the index
      // into _TNScrollImageCellSimples.
      var tagNum = (int)( (TNScrollImageCellSimple)sender ).Tag;

      if ( _TNScrollImageCellSimples[tagNum].VideoMode == true )
      {
        if ( _TNScrollImageCellSimples[tagNum].Expanded == false )
        {
          _TNScrollImageCellSimples[tagNum].Expanded = true;
        }
        // don't do anything else; video mode cells can only be expanded/contracted
        return;
      }
      try
      {
        // Set before the window is built, so any press that arrives during setup is rejected by
        // the check above.
        this.addingPicture = true;
        //Create drag window
        _dragWindow = new DragWindow ();

        _dragWindow.Opacity = 0.5;

        _dragWindow.Image = ( (TNScrollImageCellSimple)sender ).Picture;

        Point cursor = Cursor.Position; // user32's GetCursorPos is no library under Mono

        // Centres the window on the cursor. For example, with the cursor at (500, 400) and a 106
        // by 106 picture, the window is placed at (447, 347).
        _dragWindow.Location = new Point ( cursor.X - ( _dragWindow.Image.Width / 2 ),
                               cursor.Y - ( _dragWindow.Image.Height / 2 ) );
        // The item index travels with the window, so WasLetGo knows which item was dropped.
        _dragWindow.Tag = ( (TNScrollImageCellSimple)sender ).Tag;
        _dragWindow.TopMost = true;
        _dragWindow.Show ();

        _dragWindow.Width = ( (TNScrollImageCellSimple)sender ).Picture.Width;
        _dragWindow.Height = ( (TNScrollImageCellSimple)sender ).Picture.Height;

        _dragWindow.BringToFront ();
        // This form is the drag target, so it receives the drop point through Position and the
        // release through WasLetGo.
        _dragWindow.StartDragging ( this );
      }
      catch ( Exception ex )
      {
        _logger.LogErr ( "FormEditPagePanel: Error making the drag window for Top Left Image!"
          + ex + ex.StackTrace );
      }
    }

    /// <summary>
    /// Builds the pseudo-row layout with two thumbnails per row.
    /// </summary>
    private void SetupThumbnails ()
    {
      //if the thumbnails are already visable do not recreate them.
      if ( _inited )
      {
        return;
      }

      try
      {
        //Remove old cells
        _smoother.ResetControlList ( true );

        // Create the buttons that we will need to draw the thumbnails
        _TNScrollImageCellSimples = new Velneto.PM.GUIComponents.TNScrollImageCellSimple[NumberOfThumbnails];

        // Calculate the number of rows we will have after we add the pictures
        int numRows;
        // Rounds up so an odd count gets a final half row; 5 items give 5 / 2 + 1 = 3 rows, and 4
        // items give 2 rows.
        if ( NumberOfThumbnails % 2 == 0 )
        {
          numRows = NumberOfThumbnails / 2;
        }
        else
        {
          numRows = NumberOfThumbnails / 2 + 1;
        }

        // With no items, GetControl(0) indexes an empty list and throws; the catch logs the error
        // and _inited stays false.
        _smoother.UsePsuedoRows ( 0,
                                           numRows,
                                           2,
                                           GetControl ( 0 ),
                                           this,
                                           this );

        _inited = true;
      }
      catch ( Exception ex )
      {
        _logger.LogErr ( "Problem setting up the form's smooth scroller.", ex );
      }
    }

    /// <summary>
    /// The scroll box hands back a cell it no longer needs. The cell is disposed, but its slot in
    /// _TNScrollImageCellSimples is left as it is.
    /// </summary>
    public void DoneWithControl ( Control control, int controlnum )
    {
      control.Dispose ();
    }

    /// <summary>
    /// Builds the cell for product item controlnum. The Tag must be set before SetVideoMode,
    /// because SetVideoMode reads the Tag to query the controller.
    /// </summary>
    public Control GetControl ( int controlnum )
    {
      // Create an image cell
      Velneto.PM.GUIComponents.TNScrollImageCellSimple imageCellObject;
      imageCellObject = new Velneto.PM.GUIComponents.TNScrollImageCellSimple ();

      // Set the name of the image cell
      imageCellObject.Name = "imageCell" + controlnum.ToString ();

      // Set the requested image size
      imageCellObject.Size = new Size ( 106, 106 );

      imageCellObject.Filename = CurrentProductItems[controlnum].InputSource.Source.OriginalFileName;

      // Set the background image
      imageCellObject.setImageBoxBackground = "PhotoBook.ScrollerThumbnailBackgroundSimple";

      imageCellObject.MouseDown += _TNScrollImageCellSimple_MouseDown;

      imageCellObject.Tag = controlnum;

      imageCellObject.ExtractVideoButtonClicked += _TNScrollImageCellSimple_ExtractVideoButtonClicked;

      SetVideoMode ( imageCellObject );

      // Replaces any earlier cell stored for this index, so the array tracks the most recently
      // created cell.
      _TNScrollImageCellSimples[controlnum] = imageCellObject;
      return imageCellObject;
    }

    /// <summary>
    /// Sets the video properties through the IBatchSelectionImageCell3 view of the cell. For a
    /// video source, the selection is minimized when the UM_VIDEO_EXTRACTION_ENABLED user mode is
    /// hidden or disabled, and the controller decides whether the item is selectable, its time
    /// label and its extraction glyph. For any other source, the cell gets the non-video defaults.
    /// </summary>
    private void SetVideoMode ( TNScrollImageCellSimple simpleCell )
    {
      IBatchSelectionImageCell3 batchSelectionCell = simpleCell;
      if ( this._controller.IsVideoSource ( (int)simpleCell.Tag ) )
      {
        var videoExtractionSetting = new UserModeSetting ( "UM_VIDEO_EXTRACTION_ENABLED" );

        if ( ( videoExtractionSetting.Hidden == true ) ||
           ( videoExtractionSetting.IsEnabled ( "UM_VIDEO_EXTRACTION_ENABLED" ) == false ) )
        {
          batchSelectionCell.MinimizedSelection = true;
        }

        batchSelectionCell.ShowVideoTimeLabel = true;
        batchSelectionCell.VideoMode = true;
        batchSelectionCell.VideoSelectable = this._controller.IsVideoSelectable;
        batchSelectionCell.VideoTime = this._controller.VideoTime ( (int)simpleCell.Tag );
        batchSelectionCell.ShowVideoGlyph = this._controller.IsVideoFrameExtractionSupported ( (int)simpleCell.Tag );
      }
      else
      {
        batchSelectionCell.ShowVideoTimeLabel = false;
        batchSelectionCell.VideoMode = false;
        batchSelectionCell.VideoSelectable = true;
        batchSelectionCell.VideoTime = "";
        batchSelectionCell.ShowVideoGlyph = false;
      }
    }

    private void _TNScrollImageCellSimple_ImageCellTouched ( object sender, EventArgs e )
    {
    }

    /// <summary>
    /// Only visible video cells are collapsed; null slots and still cells are skipped.
    /// </summary>
    protected void CollapseAllVideoCells ()
    {
      if ( _TNScrollImageCellSimples != null )
      {
        var itemCount = _TNScrollImageCellSimples.Length;
        for ( int i = 0; i < itemCount; i++ )
        {
          if ( ( _TNScrollImageCellSimples[i] != null ) &&
            ( _TNScrollImageCellSimples[i].Visible ) &&
            ( _TNScrollImageCellSimples[i].VideoMode ) )
          {
            _TNScrollImageCellSimples[i].Expanded = false;
          }
        }
      }
    }

    /// <summary>
    /// Forwards the pressed cell's item index to the controller's frame extraction.
    /// </summary>
    private void _TNScrollImageCellSimple_ExtractVideoButtonClicked ( object sender, EventArgs e )
    {
      var theSender = (TNScrollImageCellSimple)sender;
      var selectedIndex = (int)theSender.Tag;

      this._controller.ExtractVideoThumbnailClicked ( selectedIndex );
    }

    /// <summary>
    /// Write-only; WasLetGo reads the last stored point and then resets it to (0, 0).
    /// </summary>
    public Point Position
    {
      set
      {
        _dropPosition = value;
      }
    }

    /// <summary>
    /// Handles the end of a drag. Video items are never added, so success stays true for them. For
    /// still items, the previewer bounds are checked first, then the scroller bounds, and last a
    /// drop back onto the same item's own cell in this panel, which also adds to the large preview.
    /// A drop anywhere else does nothing and raises no warning.
    /// </summary>
    public void WasLetGo ( DragWindow dw )
    {
      bool success = true;

      if ( _controller.IsVideoSource ( (int)dw.Tag ) == false )
      {
        ImaViewer ifc = new ImaViewer ();

        if ( _controller.previewerBounds.Contains ( _dropPosition ) )
        {
          success = _controller.AddNewPictureToPageLargePreview ( int.Parse ( dw.Tag.ToString () ), _dropPosition );
        }
        else
        {
          if ( _controller.scrollerBounds.Contains ( _dropPosition ) )
          {
            success = _controller.AddNewPictureToPageOnSmoothScroller ( int.Parse ( dw.Tag.ToString () ), _dropPosition );
          }
          else
          {
            // Converts the screen drop point into scroller coordinates for the hit test.
            Point newPos = _smoother.PointToClient ( _dropPosition );
            Control control = _smoother.GetControlAtPoint ( newPos );
            if ( null != control )
            {
              if ( control is TNScrollImageCellSimple )
              {
                var tag = control.Tag as int?;

                // "as int?" gives null for a missing or non-integer Tag, so only a cell showing
                // the dragged item counts.
                if ( ( tag.HasValue ) &&
                  ( tag.Value == int.Parse ( dw.Tag.ToString () ) ) )
                {
                  success = _controller.AddNewPictureToPageLargePreview ( int.Parse ( dw.Tag.ToString () ), _dropPosition );
                }
              }
            }
          }
        }
      }

      _dropPosition = new Point ( 0, 0 );

      if ( null != dw )
      {
        dw.Dispose ();
        dw = null;
      }

      // A false result from the controller is reported as the maximum-pictures-per-page warning.
      if ( false == success )
      {
        _controller.ShowMaxPicturesPerPageWarning ( this );
      }

      // Clearing the flag lets MouseDown start the next drag.
      this.addingPicture = false;
    }

    /// <summary>
    /// Static, so it serializes cell updates across every instance of this panel.
    /// </summary>
    private static object _renderLock = new object ();

    /// <summary>
    /// May be called off the UI thread. In that case it re-posts itself through BeginInvoke and
    /// returns, so the cell is updated on the UI thread. Any exception during the update is
    /// swallowed.
    /// </summary>
    public void ImageReady ( System.Drawing.Image img, Control control, int controlnum, int imagenum )
    {
      // Safe Invoke
      if ( InvokeRequired )
      {
        BeginInvoke ( new IProvideIRenderablesReadyHandler ( ImageReady ), new object[] { img, control, controlnum, imagenum } );
        return;
      }

      try
      {
        lock ( FormMorePicturesPanel._renderLock )
        {
          TNScrollImageCellSimple icIN = control as TNScrollImageCellSimple;

          if ( icIN != null )
          {
            icIN.Picture = img;

            // A null image marks the cell as not selectable, which MouseDown uses to block
            // dragging it.
            icIN.Selectable = img != null;

            // Video cells get their time label refreshed whenever an image arrives.
            if ( _controller.IsVideoSource ( controlnum ) )
            {
              icIN.VideoTime = this._controller.VideoTime ( controlnum );
            }
          }
        }
      }
      catch ( Exception )
      { }
    }

    /// <summary>
    /// Each cell shows a single image.
    /// </summary>
    public int NumberofRenders ( Control control, int controlnum )
    {
      return 1;
    }

    /// <summary>
    /// Prefers the item's rendered product image. Otherwise it falls back to the item's input
    /// source when the item is valid for output and the source implements IRenderable. Otherwise it
    /// returns null. An exception, such as an index out of range, is logged and also gives null.
    /// </summary>
    public Velneto.RetailPlatform.Input.IRenderable ImageRenderable ( Control control, int controlnum, int imagenum )
    {
      //See if this product item has a render
      IProductItem item;
      Velneto.RetailPlatform.Input.IRenderable renderable = null;
      try
      {
        renderable = CurrentProductItems[controlnum].RenderProductImage ();

        if ( null == renderable )
        {
          item = CurrentProductItems[controlnum];
          if ( null != item )
          {
            if ( item.ItemIsValidForOutput )
              renderable = item.InputSource.Source as Velneto.RetailPlatform.Input.IRenderable;
          }
        }
      }
      catch ( Exception )
      {
        _logger.LogErr ( "Error getting IRenderable : controlnum {0}, imagenum {1} ", controlnum, imagenum );
      }
      return renderable;
    }

    public List<IProductItem> CurrentProductItems
    {
      get
      {
        return _currentProductItems;
      }
    }

    /// <summary>
    /// Matches the 106 by 106 cell size set in GetControl.
    /// </summary>
    public int MaxDimension ( Control control, int controlnum, int imagenum )
    {
      return 106;
    }

    public Velneto.RetailPlatform.Imaging.Common.ImageSize ImageSize ( Control control, int controlnum, int imagenum )
    {
      return Velneto.RetailPlatform.Imaging.Common.ImageSize.Thumbnail;
    }

    public bool RenderImagesByControl ( Control control, int controlnum )
    {
      return true;
    }

    /// <summary>
    /// A fixed value of 2 returned to the renderer queue.
    /// </summary>
    public int NumOutstandingRendersToQueue ()
    {
      return 2;
    }
  }
}
