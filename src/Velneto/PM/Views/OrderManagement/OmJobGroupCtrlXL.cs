/*
 * Shows one order as a row in an order-management list and turns touches on that row into events
 * for the view that owns it. The designer-built child controls sit on a background image box that
 * fills the whole row. Public properties pass text, database keys and visibility straight through
 * to those children. Selection swaps the background key and the labels' color key together, and
 * privacy hides the customer ID and thumbnail behind a lock icon. A touch on a private, unselected
 * row opens a PIN keyboard: a correct PIN clears privacy and raises the touch events, and too many
 * wrong PINs raise the delete event instead.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;

using Velneto.PM.GUIComponentsXL;
using Velneto.PM.OrderManagementSupport;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.Views.OrderManagement
{
	public class OmJobGroupCtrlXL : Velneto.RetailPlatform.Gui.WinForm.KioskUserControlBase, Velneto.RetailPlatform.Gui.WinForm.ITopLevelKioskWindow
	{
		#region Fields

		/// <summary>
		/// Height used by both layouts in GrowOrderNumberLabel; the customer ID label copies the
		/// order number label's size, so both stay 50 high either way.
		/// </summary>
		private const int ORDER_NUMBER_HEIGHT = 50;
		private bool _isSelected = false;
		/// <summary>
		/// Only stored and returned by LabelColorMapKey; IsSelected builds its own color key and
		/// does not read this field.
		/// </summary>
		private string _labelColorMapKey = "OmJobGroup.TextColor.NotSelected";
		/// <summary>
		/// Index built into the background key by IsSelected; for example, 2 with selection on
		/// gives "OmJobGroup2.Background.Selected". ToggleSelected sets it, and the default of 1
		/// matches the designer's initial background key.
		/// </summary>
		private int m_idx = 1;
		/// <summary>
		/// Used only to build the substituted warning text for the PIN keyboard.
		/// </summary>
		private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton _orderDetailsButton;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox _orderLockedIcon;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _customerIDLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _orderNumberLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _orderStatusLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _orderIDLabel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _orderDateLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton _errorDetailsButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _orderOutputDetailsLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox _background;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox _orderOutput1Icon;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox _orderOutput2Icon;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox _orderOutput3Icon;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox _orderOutput4Icon;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox _orderOutput5Icon;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox _orderOutput6Icon;
		private Velneto.RetailPlatform.Gui.WinForm.ImaViewer _thumbnailViewer;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox _orderOutput7Icon;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox _orderOutput8Icon;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox _orderOutput9Icon;

		private System.ComponentModel.Container components = null;
		private bool _isPrivate;
		/// <summary>
		/// Wrong PINs entered since the last correct one; LaunchPinKeyboard raises OmJobDelete once
		/// this reaches _incorrectPinChecks, which defaults to 5.
		/// </summary>
		private int _incorrectPins = 0;
		private int _incorrectPinChecks = 5;
		/// <summary>
		/// Set when privacy hides a visible thumbnail, so that clearing privacy can show the
		/// thumbnail again.
		/// </summary>
		private bool _wasThumbnailVisible = false;
		/// <summary>
		/// Set when the details button starts a PIN prompt; after a correct PIN the details click
		/// is replayed.
		/// </summary>
		private bool _orderDetailsNeedsOpen = false;
		#endregion

		#region Constructor

		/// <summary>
		/// SetComponentLevelVisibility runs after InitializeComponent, so the row's own Visible
		/// flag reflects the children the designer created.
		/// </summary>
		public OmJobGroupCtrlXL()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// explicitly set component-level Visiblity flag
			SetComponentLevelVisibility();
   
			// Each transparent label and both image buttons subscribe to the background's
			// ImageChanged. A background key change, for example from IsSelected, then reaches the
			// controls drawn over it.
			_background.ImageChanged += _customerIDLabel.UnderlyingImageChangedHandler;
			_background.ImageChanged += _orderNumberLabel.UnderlyingImageChangedHandler;
			_background.ImageChanged += _orderStatusLabel.UnderlyingImageChangedHandler;
			_background.ImageChanged += _orderIDLabel.UnderlyingImageChangedHandler;
			_background.ImageChanged += _orderDateLabel.UnderlyingImageChangedHandler;
			_background.ImageChanged += _orderOutputDetailsLabel.UnderlyingImageChangedHandler;
			_background.ImageChanged += _orderDetailsButton.UnderlyingImageChangedHandler;
			_background.ImageChanged += _errorDetailsButton.UnderlyingImageChangedHandler;
		}
		
		#endregion

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region InitializeComponent

		/// <summary>
		/// The background is docked Fill and added to Controls last, which places it under every
		/// other child. The lock icon and the thumbnail viewer share the same 98x98 spot at (236,
		/// 6), so IsPrivate shows one in place of the other. Labels, the lock icon, the thumbnail
		/// and the background route Click to _someControl_Click; the output icons have no click
		/// handler.
		/// </summary>
		private void InitializeComponent() 
		{
            this._customerIDLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._orderStatusLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._orderDateLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._orderDetailsButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._orderLockedIcon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._errorDetailsButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._thumbnailViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this._orderOutputDetailsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._orderOutput1Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._orderOutput2Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._orderOutput3Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._orderIDLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._orderNumberLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._background = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._orderOutput4Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._orderOutput5Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._orderOutput6Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._orderOutput7Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._orderOutput8Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._orderOutput9Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // _customerIDLabel
            // 
            this._customerIDLabel.DatabaseKey = "";
            this._customerIDLabel.Font = new System.Drawing.Font("Arial", 10F);
            this._customerIDLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyText;
            this._customerIDLabel.ForeColor = System.Drawing.Color.White;
            this._customerIDLabel.IdentifierForControl = null;
            this._customerIDLabel.Location = new System.Drawing.Point(348, 4);
            this._customerIDLabel.Name = "_customerIDLabel";
            this._customerIDLabel.Size = new System.Drawing.Size(164, 50);
            this._customerIDLabel.StaticContentControl = true;
            this._customerIDLabel.TabIndex = 0;
            this._customerIDLabel.Text = "_customerIDLabel";
            this._customerIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._customerIDLabel.TextAlignLocked = false;
            this._customerIDLabel.TextColorKey = "OmJobGroup.TextColor.NotSelected";
            this._customerIDLabel.TextDatabaseKey = "";
            this._customerIDLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyText;
            this._customerIDLabel.TextMargin = 0;
            this._customerIDLabel.TextOpacity = ((byte)(255));
            this._customerIDLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._customerIDLabel.TextUseParentText = true;
            this._customerIDLabel.Trimming = System.Drawing.StringTrimming.Word;
            this._customerIDLabel.Click += new System.EventHandler(this._someControl_Click);
            // 
            // _orderStatusLabel
            // 
            this._orderStatusLabel.DatabaseKey = null;
            this._orderStatusLabel.Font = new System.Drawing.Font("Arial", 10F);
            this._orderStatusLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyText;
            this._orderStatusLabel.ForeColor = System.Drawing.Color.White;
            this._orderStatusLabel.IdentifierForControl = null;
            this._orderStatusLabel.Location = new System.Drawing.Point(518, 4);
            this._orderStatusLabel.Name = "_orderStatusLabel";
            this._orderStatusLabel.Size = new System.Drawing.Size(237, 39);
            this._orderStatusLabel.StaticContentControl = true;
            this._orderStatusLabel.TabIndex = 3;
            this._orderStatusLabel.Text = "_orderStatus";
            this._orderStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._orderStatusLabel.TextAlignLocked = false;
            this._orderStatusLabel.TextColorKey = "OmJobGroup.TextColor.NotSelected";
            this._orderStatusLabel.TextDatabaseKey = null;
            this._orderStatusLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyText;
            this._orderStatusLabel.TextMargin = 0;
            this._orderStatusLabel.TextOpacity = ((byte)(255));
            this._orderStatusLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._orderStatusLabel.TextUseParentText = true;
            this._orderStatusLabel.Trimming = System.Drawing.StringTrimming.Word;
            this._orderStatusLabel.Click += new System.EventHandler(this._someControl_Click);
            // 
            // _orderDateLabel
            // 
            this._orderDateLabel.DatabaseKey = null;
            this._orderDateLabel.Font = new System.Drawing.Font("Arial", 10F);
            this._orderDateLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this._orderDateLabel.ForeColor = System.Drawing.Color.White;
            this._orderDateLabel.IdentifierForControl = null;
            this._orderDateLabel.Location = new System.Drawing.Point(759, 4);
            this._orderDateLabel.Name = "_orderDateLabel";
            this._orderDateLabel.Size = new System.Drawing.Size(191, 83);
            this._orderDateLabel.StaticContentControl = true;
            this._orderDateLabel.TabIndex = 4;
            this._orderDateLabel.Text = "_orderDate";
            this._orderDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._orderDateLabel.TextAlignLocked = false;
            this._orderDateLabel.TextColorKey = "OmJobGroup.TextColor.NotSelected";
            this._orderDateLabel.TextDatabaseKey = null;
            this._orderDateLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this._orderDateLabel.TextMargin = 0;
            this._orderDateLabel.TextOpacity = ((byte)(255));
            this._orderDateLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._orderDateLabel.TextUseParentText = true;
            this._orderDateLabel.Trimming = System.Drawing.StringTrimming.Word;
            this._orderDateLabel.Click += new System.EventHandler(this._someControl_Click);
            // 
            // _orderDetailsButton
            // 
            this._orderDetailsButton.DatabaseKey = "OmJobGroup.OrderDetails";
            this._orderDetailsButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BottomControl;
            this._orderDetailsButton.Hilighted = false;
            this._orderDetailsButton.IdentifierForControl = null;
            this._orderDetailsButton.Location = new System.Drawing.Point(13, 10);
            this._orderDetailsButton.Name = "_orderDetailsButton";
            this._orderDetailsButton.SecureLogging = false;
            this._orderDetailsButton.Size = new System.Drawing.Size(111, 91);
            this._orderDetailsButton.StaticContentControl = true;
            this._orderDetailsButton.TabIndex = 5;
            this._orderDetailsButton.Text = null;
            this._orderDetailsButton.TextAlignLocked = false;
            this._orderDetailsButton.TextColorKey = null;
            this._orderDetailsButton.TextDatabaseKey = null;
            this._orderDetailsButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BottomControl;
            this._orderDetailsButton.TextMargin = 0;
            this._orderDetailsButton.TextOpacity = ((byte)(255));
            this._orderDetailsButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._orderDetailsButton.TextUseParentText = false;
            this._orderDetailsButton.Trimming = System.Drawing.StringTrimming.Word;
            this._orderDetailsButton.Click += new System.EventHandler(this._orderDetailsButton_Click);
            // 
            // _orderLockedIcon
            // 
            this._orderLockedIcon.DatabaseKey = "OmJobGroupXL.CompletedOrderPrivate";
            this._orderLockedIcon.IdentifierForControl = "OmJobGroupXL.CompletedOrderPrivate";
            this._orderLockedIcon.Location = new System.Drawing.Point(236, 6);
            this._orderLockedIcon.Name = "_orderLockedIcon";
            this._orderLockedIcon.Size = new System.Drawing.Size(98, 98);
            this._orderLockedIcon.StaticContentControl = false;
            this._orderLockedIcon.TabIndex = 29;
            this._orderLockedIcon.Visible = false;
            this._orderLockedIcon.Click += new System.EventHandler(this._someControl_Click);
            // 
            // _errorDetailsButton
            // 
            this._errorDetailsButton.DatabaseKey = "OmJobGroup.OrderError";
            this._errorDetailsButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BottomControl;
            this._errorDetailsButton.Hilighted = false;
            this._errorDetailsButton.IdentifierForControl = null;
            this._errorDetailsButton.Location = new System.Drawing.Point(617, 66);
            this._errorDetailsButton.Name = "_errorDetailsButton";
            this._errorDetailsButton.SecureLogging = false;
            this._errorDetailsButton.Size = new System.Drawing.Size(45, 44);
            this._errorDetailsButton.StaticContentControl = true;
            this._errorDetailsButton.TabIndex = 7;
            this._errorDetailsButton.Text = null;
            this._errorDetailsButton.TextAlignLocked = false;
            this._errorDetailsButton.TextColorKey = null;
            this._errorDetailsButton.TextDatabaseKey = null;
            this._errorDetailsButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BottomControl;
            this._errorDetailsButton.TextMargin = 0;
            this._errorDetailsButton.TextOpacity = ((byte)(255));
            this._errorDetailsButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._errorDetailsButton.TextUseParentText = false;
            this._errorDetailsButton.Trimming = System.Drawing.StringTrimming.Word;
            this._errorDetailsButton.Click += new System.EventHandler(this._errorDetailsButton_Click);
            // 
            // _thumbnailViewer
            // 
            this._thumbnailViewer.BackColor = System.Drawing.Color.LightGray;
            this._thumbnailViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._thumbnailViewer.ForeColor = System.Drawing.Color.LightGray;
            this._thumbnailViewer.Location = new System.Drawing.Point(236, 6);
            this._thumbnailViewer.Name = "_thumbnailViewer";
            this._thumbnailViewer.Size = new System.Drawing.Size(98, 98);
            this._thumbnailViewer.TabIndex = 8;
            this._thumbnailViewer.Click += new System.EventHandler(this._someControl_Click);
            // 
            // _orderOutputDetailsLabel
            // 
            this._orderOutputDetailsLabel.DatabaseKey = null;
            this._orderOutputDetailsLabel.Font = new System.Drawing.Font("Arial", 10F);
            this._orderOutputDetailsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyText;
            this._orderOutputDetailsLabel.ForeColor = System.Drawing.Color.White;
            this._orderOutputDetailsLabel.IdentifierForControl = null;
            this._orderOutputDetailsLabel.Location = new System.Drawing.Point(961, 4);
            this._orderOutputDetailsLabel.Name = "_orderOutputDetailsLabel";
            this._orderOutputDetailsLabel.Size = new System.Drawing.Size(230, 51);
            this._orderOutputDetailsLabel.StaticContentControl = true;
            this._orderOutputDetailsLabel.TabIndex = 16;
            this._orderOutputDetailsLabel.Text = "_orderOutputDetailsLabel";
            this._orderOutputDetailsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._orderOutputDetailsLabel.TextAlignLocked = false;
            this._orderOutputDetailsLabel.TextColorKey = "OmJobGroup.TextColor.NotSelected";
            this._orderOutputDetailsLabel.TextDatabaseKey = null;
            this._orderOutputDetailsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyText;
            this._orderOutputDetailsLabel.TextMargin = 0;
            this._orderOutputDetailsLabel.TextOpacity = ((byte)(255));
            this._orderOutputDetailsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._orderOutputDetailsLabel.TextUseParentText = true;
            this._orderOutputDetailsLabel.Trimming = System.Drawing.StringTrimming.Word;
            this._orderOutputDetailsLabel.Click += new System.EventHandler(this._someControl_Click);
            // 
            // _orderOutput1Icon
            // 
            this._orderOutput1Icon.DatabaseKey = "OmJobGroup.OutputIcon.Thermal";
            this._orderOutput1Icon.IdentifierForControl = "OmJobGroup.OutputIcon.Thermal";
            this._orderOutput1Icon.Location = new System.Drawing.Point(969, 67);
            this._orderOutput1Icon.Name = "_orderOutput1Icon";
            this._orderOutput1Icon.Size = new System.Drawing.Size(20, 20);
            this._orderOutput1Icon.StaticContentControl = false;
            this._orderOutput1Icon.TabIndex = 9;
            // 
            // _orderOutput2Icon
            // 
            this._orderOutput2Icon.DatabaseKey = "OmJobGroup.OutputIcon.Lab";
            this._orderOutput2Icon.IdentifierForControl = "OmJobGroup.OutputIcon.Lab";
            this._orderOutput2Icon.Location = new System.Drawing.Point(998, 67);
            this._orderOutput2Icon.Name = "_orderOutput2Icon";
            this._orderOutput2Icon.Size = new System.Drawing.Size(20, 20);
            this._orderOutput2Icon.StaticContentControl = false;
            this._orderOutput2Icon.TabIndex = 11;
            // 
            // _orderOutput3Icon
            // 
            this._orderOutput3Icon.DatabaseKey = "OmJobGroup.OutputIcon.CD";
            this._orderOutput3Icon.IdentifierForControl = "OmJobGroup.OutputIcon.CD";
            this._orderOutput3Icon.Location = new System.Drawing.Point(1027, 67);
            this._orderOutput3Icon.Name = "_orderOutput3Icon";
            this._orderOutput3Icon.Size = new System.Drawing.Size(20, 20);
            this._orderOutput3Icon.StaticContentControl = false;
            this._orderOutput3Icon.TabIndex = 15;
            // 
            // _orderIDLabel
            // 
            this._orderIDLabel.DatabaseKey = null;
            this._orderIDLabel.Font = new System.Drawing.Font("Arial", 10F);
            this._orderIDLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyText;
            this._orderIDLabel.ForeColor = System.Drawing.Color.White;
            this._orderIDLabel.IdentifierForControl = null;
            this._orderIDLabel.Location = new System.Drawing.Point(518, 43);
            this._orderIDLabel.Name = "_orderIDLabel";
            this._orderIDLabel.Size = new System.Drawing.Size(237, 23);
            this._orderIDLabel.StaticContentControl = true;
            this._orderIDLabel.TabIndex = 13;
            this._orderIDLabel.Text = "_orderIDLabel";
            this._orderIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._orderIDLabel.TextAlignLocked = false;
            this._orderIDLabel.TextColorKey = "OmJobGroup.TextColor.NotSelected";
            this._orderIDLabel.TextDatabaseKey = null;
            this._orderIDLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyText;
            this._orderIDLabel.TextMargin = 0;
            this._orderIDLabel.TextOpacity = ((byte)(255));
            this._orderIDLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._orderIDLabel.TextUseParentText = true;
            this._orderIDLabel.Trimming = System.Drawing.StringTrimming.Word;
            this._orderIDLabel.Click += new System.EventHandler(this._someControl_Click);
            // 
            // _orderNumberLabel
            // 
            this._orderNumberLabel.DatabaseKey = "";
            this._orderNumberLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._orderNumberLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyText;
            this._orderNumberLabel.ForeColor = System.Drawing.Color.LightGray;
            this._orderNumberLabel.IdentifierForControl = null;
            this._orderNumberLabel.Location = new System.Drawing.Point(348, 57);
            this._orderNumberLabel.Name = "_orderNumberLabel";
            this._orderNumberLabel.Size = new System.Drawing.Size(164, 50);
            this._orderNumberLabel.StaticContentControl = true;
            this._orderNumberLabel.TabIndex = 14;
            this._orderNumberLabel.Text = "_orderNumberLabel";
            this._orderNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._orderNumberLabel.TextAlignLocked = false;
            this._orderNumberLabel.TextColorKey = "OmJobGroup.TextColor.NotSelected";
            this._orderNumberLabel.TextDatabaseKey = "";
            this._orderNumberLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyText;
            this._orderNumberLabel.TextMargin = 0;
            this._orderNumberLabel.TextOpacity = ((byte)(255));
            this._orderNumberLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._orderNumberLabel.TextUseParentText = true;
            this._orderNumberLabel.Trimming = System.Drawing.StringTrimming.Word;
            this._orderNumberLabel.Click += new System.EventHandler(this._someControl_Click);
            // 
            // _background
            // 
            this._background.BackColor = System.Drawing.SystemColors.Control;
            this._background.DatabaseKey = "OmJobGroup1.Background.NotSelected";
            this._background.Dock = System.Windows.Forms.DockStyle.Fill;
            this._background.IdentifierForControl = "OmJobGroup1.Background.NotSelected";
            this._background.Location = new System.Drawing.Point(0, 0);
            this._background.Name = "_background";
            this._background.Size = new System.Drawing.Size(1222, 111);
            this._background.StaticContentControl = false;
            this._background.TabIndex = 17;
            this._background.Click += new System.EventHandler(this._someControl_Click);
            // 
            // _orderOutput4Icon
            // 
            this._orderOutput4Icon.DatabaseKey = "OmJobGroup.OutputIcon.Floppy";
            this._orderOutput4Icon.IdentifierForControl = "OmJobGroup.OutputIcon.Floppy";
            this._orderOutput4Icon.Location = new System.Drawing.Point(1056, 67);
            this._orderOutput4Icon.Name = "_orderOutput4Icon";
            this._orderOutput4Icon.Size = new System.Drawing.Size(20, 20);
            this._orderOutput4Icon.StaticContentControl = false;
            this._orderOutput4Icon.TabIndex = 18;
            // 
            // _orderOutput5Icon
            // 
            this._orderOutput5Icon.DatabaseKey = "OmJobGroup.OutputIcon.HD";
            this._orderOutput5Icon.IdentifierForControl = "OmJobGroup.OutputIcon.HD";
            this._orderOutput5Icon.Location = new System.Drawing.Point(1085, 67);
            this._orderOutput5Icon.Name = "_orderOutput5Icon";
            this._orderOutput5Icon.Size = new System.Drawing.Size(20, 20);
            this._orderOutput5Icon.StaticContentControl = false;
            this._orderOutput5Icon.TabIndex = 19;
            // 
            // _orderOutput6Icon
            // 
            this._orderOutput6Icon.DatabaseKey = "OmJobGroup.OutputIcon.DVD";
            this._orderOutput6Icon.IdentifierForControl = "OmJobGroup.OutputIcon.DVD";
            this._orderOutput6Icon.Location = new System.Drawing.Point(1114, 67);
            this._orderOutput6Icon.Name = "_orderOutput6Icon";
            this._orderOutput6Icon.Size = new System.Drawing.Size(20, 20);
            this._orderOutput6Icon.StaticContentControl = false;
            this._orderOutput6Icon.TabIndex = 20;
            // 
            // _orderOutput7Icon
            // 
            this._orderOutput7Icon.DatabaseKey = "OmJobGroup.OutputIcon.APEX";
            this._orderOutput7Icon.IdentifierForControl = "OmJobGroup.OutputIcon.APEX";
            this._orderOutput7Icon.Location = new System.Drawing.Point(1143, 67);
            this._orderOutput7Icon.Name = "_orderOutput7Icon";
            this._orderOutput7Icon.Size = new System.Drawing.Size(20, 20);
            this._orderOutput7Icon.StaticContentControl = false;
            this._orderOutput7Icon.TabIndex = 21;
            // 
            // _orderOutput8Icon
            // 
            this._orderOutput8Icon.DatabaseKey = "OmJobGroup.OutputIcon.Hub";
            this._orderOutput8Icon.IdentifierForControl = "OmJobGroup.OutputIcon.Hub";
            this._orderOutput8Icon.Location = new System.Drawing.Point(1169, 67);
            this._orderOutput8Icon.Name = "_orderOutput8Icon";
            this._orderOutput8Icon.Size = new System.Drawing.Size(20, 20);
            this._orderOutput8Icon.StaticContentControl = false;
            this._orderOutput8Icon.TabIndex = 22;
            // 
            // _orderOutput9Icon
            // 
            this._orderOutput9Icon.DatabaseKey = "OmJobGroup.OutputIcon.USB";
            this._orderOutput9Icon.IdentifierForControl = "OmJobGroup.OutputIcon.USB";
            this._orderOutput9Icon.Location = new System.Drawing.Point(1169, 67);
            this._orderOutput9Icon.Name = "_orderOutput9Icon";
            this._orderOutput9Icon.Size = new System.Drawing.Size(20, 20);
            this._orderOutput9Icon.StaticContentControl = false;
            this._orderOutput9Icon.TabIndex = 23;
            // 
            // OmJobGroupCtrlXL
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._orderOutput9Icon);
            this.Controls.Add(this._orderOutput8Icon);
            this.Controls.Add(this._orderOutput7Icon);
            this.Controls.Add(this._orderOutput6Icon);
            this.Controls.Add(this._orderOutput5Icon);
            this.Controls.Add(this._customerIDLabel);
            this.Controls.Add(this._orderDateLabel);
            this.Controls.Add(this._orderOutput4Icon);
            this.Controls.Add(this._orderNumberLabel);
            this.Controls.Add(this._orderIDLabel);
            this.Controls.Add(this._orderOutput3Icon);
            this.Controls.Add(this._orderOutput2Icon);
            this.Controls.Add(this._orderOutput1Icon);
            this.Controls.Add(this._orderOutputDetailsLabel);
            this.Controls.Add(this._thumbnailViewer);
            this.Controls.Add(this._orderLockedIcon);
            this.Controls.Add(this._errorDetailsButton);
            this.Controls.Add(this._orderDetailsButton);
            this.Controls.Add(this._orderStatusLabel);
            this.Controls.Add(this._background);
            this.Name = "OmJobGroupCtrlXL";
            this.Size = new System.Drawing.Size(1222, 111);
            this.ResumeLayout(false);

        }

		#endregion

		#region Events

		/// <summary>
		/// Every event is raised with this control as sender and null EventArgs.
		/// </summary>
		public event EventHandler OmJobGroupTouched;   // CTRL was touched...
		public event EventHandler OmJobGroupDetailsTouched;	 // view or dunes was touched...
		public event EventHandler OmJobGroupErrorTouched;	 // error button was touched...
		public event EventHandler OmJobDelete;		// Delete the order
		public event EventHandler OmJobPrivacyChanged; // Privacy has been turned off

		#endregion

		#region Public Properties

		/// <summary>
		/// Unlike the other visibility setters, this one also recomputes the visibility of the
		/// whole row from its children.
		/// </summary>
		[Description("The Visibility of the Order Details Button")]
		public bool OrderDetailsButtonVisible
		{
			set
			{
				_orderDetailsButton.Visible = value;
				SetComponentLevelVisibility();
			}
			get
			{
				return _orderDetailsButton.Visible;
			}
		}

		#region ThumbnailViewer

		[Description("The Visibility of the ThumbnailViewer ImxViewer")]
		public bool ThumbnailViewerVisible
		{
			set
			{
				_thumbnailViewer.Visible = value;
			}
			get
			{
				return _thumbnailViewer.Visible;
			}
		}
		[Description("The image to display in the image cell.  Set to null for render failure message.")]
		public Image ThumbnailViewerPicture
		{
			set
			{
				_thumbnailViewer.PreRenderedImageSource = value;
			}
		}
		[Description("Return the ImaViewer is the client wants to do \"raw\" stuff with it.")]
		public ImaViewer ThumbnailViewer
		{
			get { return _thumbnailViewer; }
		}

		#endregion

		#region CustomerIDLabel

		[Description("Text for the CustomerID label (no Database lookup")]
		public string CustomerIDLabelText
		{
			set
			{
				_customerIDLabel.Text = value;
			}
			get
			{
				return _customerIDLabel.Text;
			}
		}
		[Description("The Visibility of the CustomerID Label")]
		public bool CustomerIDLabelVisible
		{
			set
			{
				_customerIDLabel.Visible =value;
			}
			get
			{
				return _customerIDLabel.Visible;
			}
		}

		#endregion

		#region OrderNumberLabel

		[Description("Text for the Order Number label (no Database lookup")]
		public string OrderNumberLabelText
		{
			set
			{
				_orderNumberLabel.Text = value;
			}
			get
			{
				return _orderNumberLabel.Text;
			}
		}
		[Description("The Visibility of the OrderNumber Label")]
		public bool OrderNumberLabelVisible
		{
			set
			{
				_orderNumberLabel.Visible = value;
			}
			get
			{
				return _orderNumberLabel.Visible;
			}
		}
		/// <summary>
		/// When true, both name labels move to x=240 and widen to 276, over the lock icon and
		/// thumbnail area. When false, they return to the designer position x=348 and width 164.
		/// The customer ID label always takes the order number label's size.
		/// </summary>
		[Description("Expand the OrderNumber field and make it larger")]
		public bool GrowOrderNumberLabel
		{
			set
			{
				if (value)
				{
                    _orderNumberLabel.Location = new System.Drawing.Point(240, 57);
                    _orderNumberLabel.Size = new System.Drawing.Size(276, ORDER_NUMBER_HEIGHT);
                    _customerIDLabel.Location = new System.Drawing.Point(240, 4);
					_customerIDLabel.Size = _orderNumberLabel.Size;
				}
				else
				{
					_orderNumberLabel.Location = new Point(348, 57);
                    _orderNumberLabel.Size = new System.Drawing.Size(164, ORDER_NUMBER_HEIGHT);
					_customerIDLabel.Location = new Point(348, 4);
					_customerIDLabel.Size = _orderNumberLabel.Size;
				}
			}
		}

		#endregion

		#region OrderStatusLabel

		/// <summary>
		/// Writes a database key for the label to look up, whereas the customer ID and order number
		/// setters write Text directly.
		/// </summary>
		[Description("Database tag for the Order Status label")]
		public string OrderStatusLabelTag
		{
			set
			{
				_orderStatusLabel.TextDatabaseKey = value;
			}
			get
			{
				return _orderStatusLabel.TextDatabaseKey;
			}
		}
		[Description("The Visibility of the OrderStatus Label")]
		public bool OrderStatusLabelVisible
		{
			set
			{
				_orderStatusLabel.Visible  =value;
			}
			get
			{
				return _orderStatusLabel.Visible;
			}
		}

		#endregion

		#region OrderIDLabel

		/// <summary>
		/// Stores the value in TextDatabaseKey rather than Text, the same as the order date and
		/// output details setters.
		/// </summary>
		[Description("Text for the Order ID label (no Database lookup")]
		public string OrderIDLabelText
		{
			set
			{
				_orderIDLabel.TextDatabaseKey = value;
			}
			get
			{
				return _orderIDLabel.TextDatabaseKey;
			}
		}
		[Description("The Visibility of the OrderID Label")]
		public bool OrderIDLabelVisible
		{
			set
			{
				_orderIDLabel.Visible  =value;
			}
			get
			{
				return this._orderIDLabel.Visible;
			}
		}

		#endregion

		#region ErrorDetailsButton

		[Description("The Visibility of the Error Details Button")]
		public bool ErrorDetailsButtonVisible
		{
			set
			{
				_errorDetailsButton.Visible = value;
			}
			get
			{
				return _errorDetailsButton.Visible;
			}
		}

		#endregion

		#region OrderDateLabel

		[Description("Text for the Order Data label (no Database lookup")]
		public string OrderDateLabelText
		{
			set
			{
				_orderDateLabel.TextDatabaseKey = value;
			}
			get
			{
				return _orderDateLabel.TextDatabaseKey;
			}
		}
		[Description("The Visibility of the Order Date Label")]
		public bool OrderDateLabelVisible
		{
			set
			{
				_orderDateLabel.Visible = value;
			}
			get
			{
				return _orderDateLabel.Visible;
			}
		}

		#endregion

		#region OrderOutput1Icon

		[Description("The Visibility of the Order Output #1 Icon")]
		public bool OrderOutput1IconVisible
		{
			set
			{
				_orderOutput1Icon.Visible = value;
			}
			get
			{
				return _orderOutput1Icon.Visible;
			}
		}

		#endregion

		#region OrderOutput2Icon

		[Description("The Visibility of the Order Output #2 Icon")]
		public bool OrderOutput2IconVisible
		{
			set
			{
				_orderOutput2Icon.Visible = value;
			}
			get
			{
				return _orderOutput2Icon.Visible;
			}
		}

		#endregion

		#region OrderOutput3Icon

		[Description("The Visibility of the Order Output #3 Icon")]
		public bool OrderOutput3IconVisible
		{
			set
			{
				_orderOutput3Icon.Visible = value;
			}
			get
			{
				return _orderOutput3Icon.Visible;
			}
		}

		#endregion

		#region OrderOutput4Icon

		[Description("The Visibility of the Order Output #4 Icon")]
		public bool OrderOutput4IconVisible
		{
			set
			{
				_orderOutput4Icon.Visible = value;
			}
			get
			{
				return _orderOutput4Icon.Visible;
			}
		}

		#endregion

		#region OrderOutput5Icon

		[Description("The Visibility of the Order Output #5 Icon")]
		public bool OrderOutput5IconVisible
		{
			set
			{
				_orderOutput5Icon.Visible = value;
			}
			get
			{
				return _orderOutput5Icon.Visible;
			}
		}

		#endregion

		#region OrderOutput6Icon

		[Description("The Visibility of the Order Output #6 Icon")]
		public bool OrderOutput6IconVisible
		{
			set
			{
				_orderOutput6Icon.Visible = value;
			}
			get
			{
				return _orderOutput6Icon.Visible;
			}
		}

		#endregion

		#region OrderOutput7Icon

		[Description("The Visibility of the Order Output #7 Icon")]
		public bool OrderOutput7IconVisible
		{
			set
			{
				_orderOutput7Icon.Visible = value;
			}
			get
			{
				return _orderOutput7Icon.Visible;
			}
		}

		#endregion

		#region OrderOutput8Icon

		[Description("The Visibility of the Order Output #8 Icon")]
		public bool OrderOutput8IconVisible
		{
			set
			{
				_orderOutput8Icon.Visible = value;
			}
			get
			{
				return _orderOutput8Icon.Visible;
			}
		}

		#endregion

		#region OrderOutput9Icon
		[Description("The Visibility of the Order Output #9 Icon")]
		public bool OrderOutput9IconVisible
		{
			set
			{
				_orderOutput9Icon.Visible = value;
			}
			get
			{
				return _orderOutput9Icon.Visible;
			}
		}

		#endregion

		#region OrderOutputDetailsLabel
		[Description("Text for the Output Details label (no Database lookup")]
		public string OrderOutputDetailsLabelText
		{
			set
			{
				// The key is stored before measuring so that the measurement uses the new text. A
				// null value skips measuring and leaves the font category as it is.
				_orderOutputDetailsLabel.TextDatabaseKey = value;
				if (value !=null)
				{
					// Switch to a smaller font when the text does not fit the label.
                    System.Drawing.Graphics graphics = _orderOutputDetailsLabel.CreateGraphics();
                    // The label width is the wrap limit, so the height shows how many wrapped
                    // lines the text needs.
                    System.Drawing.SizeF textSize = graphics.MeasureString(_orderOutputDetailsLabel.TextDatabaseKey, _orderOutputDetailsLabel.TextFont, _orderOutputDetailsLabel.Width);

					// If the text is taller than the label (51 pixels from the designer), the
					// smaller DetailProduct category is used. No branch here sets it back, so a
					// later, shorter value keeps that font.
					if (textSize.Height > _orderOutputDetailsLabel.Height)
					{
						_orderOutputDetailsLabel.FontCategory = TextCategory.DetailProduct;
					}
					graphics.Dispose();
				}
			}
			get
			{
				return _orderOutputDetailsLabel.TextDatabaseKey;
			}
		}
		[Description("The Visibility of the Order Output Details Label")]
		public bool OrderOutputDetailsLabelVisible
		{
			set
			{
				_orderOutputDetailsLabel.Visible = value;
			}
			get
			{
				return _orderOutputDetailsLabel.Visible;
			}
		}

		#endregion

		#region Colors and Bitmaps

		[Description("Get/Set the background image box database key.")]
		public string BackgroundBitmapKey
		{
			set
			{
				_background.DatabaseKey = value;
			}
			get
			{
				return _background.DatabaseKey;
			}
		}

		[Description("Get/Set the label color map key. See Velneto.PM.Media.xml")]
		public string LabelColorMapKey
		{
			set
			{
				_labelColorMapKey = value;
			}
			get
			{
				return _labelColorMapKey;
			}
		}
		[Description("Change background bitmap and label color map based on selection state.")]
		public bool IsSelected
		{
			// All six labels share one color key, and the background key carries m_idx. For
			// example, m_idx 3 and value true give "OmJobGroup.TextColor.Selected" and
			// "OmJobGroup3.Background.Selected".
			set
			{
				_isSelected = value;

				string colorKey = "OmJobGroup.TextColor.NotSelected";
				string bitmapKey = "OmJobGroup" + m_idx + ".Background.NotSelected";

				if (value)
				{
					colorKey = "OmJobGroup.TextColor.Selected";
					bitmapKey = "OmJobGroup" + m_idx + ".Background.Selected";
				}
			
				_customerIDLabel.TextColorKey = colorKey;
				_orderNumberLabel.TextColorKey = colorKey;
				_orderStatusLabel.TextColorKey = colorKey;
				_orderIDLabel.TextColorKey = colorKey;
				_orderDateLabel.TextColorKey = colorKey;
				_orderOutputDetailsLabel.TextColorKey = colorKey;

				_background.DatabaseKey = bitmapKey;
			}
			get
			{
				return _isSelected;
			}
		}

		// used for "XL", there is no colorKey passed, it is deternined by 
		// which component the customer touch.
		public void ToggleSelected(int idx, bool isSelected)
		{
			// The index has to be set first, because the IsSelected setter reads m_idx to build
			// the background key.
			m_idx = idx;
			IsSelected = isSelected;
		}

		#endregion

		#endregion

		#region Private Methods
		/// <summary>
		/// Successively examines visible child controls and determines whether
		/// or not the UserControl should be explicitly made visible or not.
		/// </summary>
		private void SetComponentLevelVisibility()
		{
			// explicitly set visibility as (true or false) if at least one child control is visible
			//
			bool componentIsVisible = false;
			// The row becomes visible if at least one child reports Visible; with no children, it
			// is hidden.
			for(int i = 0; i < this.Controls.Count; i++)
			{
				IEnumerator myEnumerator = this.Controls.GetEnumerator();
				while ( myEnumerator.MoveNext()) 
				{
					if ( ((Control)myEnumerator.Current).Visible == true)
					{
						componentIsVisible = true;
						break;   // second loop
					}
				}
			}
			this.Visible = componentIsVisible;
		}

		private void _someControl_Click(object sender, EventArgs e)
		{
			// Only a private row that is not yet selected asks for the PIN. A selected or
			// non-private row raises the touch event at once.
			if ( (IsPrivate == true) && (IsSelected == false) )
			{
				//Launch the pin keyboard
				LaunchPinKeyboard();
			} 
			else
			{
				RaiseOmJobGroupTouched();
			}
		}

		/// <summary>
		/// Shows a modal PIN keyboard. After any wrong PIN, it includes a warning built from the
		/// wrong count and the limit (for example "2" and "5"). A correct PIN resets the count,
		/// clears privacy, raises the privacy and touch events, and replays a pending details
		/// click. A wrong PIN below the limit calls this method again; the wrong PIN that brings
		/// the count to the limit raises OmJobDelete with no further prompt. Cancel raises the
		/// touch event, and other dialog results do nothing.
		/// </summary>
		private void LaunchPinKeyboard()
		{
			PasswordKeyboardXL kb = new PasswordKeyboardXL();
			kb.setTitle("Keyboard.CompletedOrderPinPrompt");
			DialogResult rslt;
			if (_incorrectPins > 0)
			{
				string strWarning = _mm.GetTextStringSubst(
					"Keyboard.CompletedOrderPinPrompt.Warning",
					new string[]{ _incorrectPins.ToString(), IncorrectPinChecks.ToString() });
				kb.setWarningText(strWarning);
			}
			rslt = kb.ShowDialog();
			if (rslt == DialogResult.OK)
			{
				string tmpPIN = kb.GetPlainText();
				// CompletedOrderPrivacyPin must be set before a private row is touched, because
				// Equals is called on it.
				if (CompletedOrderPrivacyPin.Equals(tmpPIN))
				{
					// Privacy is cleared before the events are raised, so handlers already see the
					// row as unlocked.
					IsPrivate = false;
					_incorrectPins = 0;
					RaiseOmJobPrivacyChanged();
					RaiseOmJobGroupTouched();
					if (_orderDetailsNeedsOpen)
					{
						_orderDetailsNeedsOpen = false;
						// IsPrivate is now false, so this call raises OmJobGroupDetailsTouched.
						_orderDetailsButton_Click(null, null);
					}
				}
				else
				{
					_incorrectPins++;
					if (_incorrectPins >= IncorrectPinChecks)
					{
						RaiseOmJobDelete();
					}
					else
					{
						kb = null;
						LaunchPinKeyboard();
					}
				}
			}
			else if (rslt == DialogResult.Cancel)
			{
				RaiseOmJobGroupTouched();
			}

			kb = null;
		}

		/// <summary>
		/// Exposes the running wrong-PIN count so callers can read or preset it before the next
		/// prompt.
		/// </summary>
		public int IncorrectPins
		{
			set
			{
				_incorrectPins = value;
			}
			get
			{
				return _incorrectPins;
			}
		}

		/// <summary>
		/// Setting true shows the lock icon and hides the customer ID and the thumbnail, and
		/// remembers whether the thumbnail was showing. Setting false hides the lock, shows the
		/// customer ID, and brings the thumbnail back only when it was remembered as shown.
		/// </summary>
		public bool IsPrivate
		{
			set
			{
				_isPrivate = value;
				if (_isPrivate)
				{
					_orderLockedIcon.Visible = true;
					if (ThumbnailViewerVisible)
					{
						_wasThumbnailVisible = true;
					}
					CustomerIDLabelVisible = false;
					ThumbnailViewerVisible = false;
				}
				else
				{
					_orderLockedIcon.Visible = false;
					CustomerIDLabelVisible = true;
					if (_wasThumbnailVisible)
					{
						ThumbnailViewerVisible = true;
					}
				}
			}
			get
			{
				return _isPrivate;
			}
		}

		public int  OrderId { get; set; }

		public string CompletedOrderPrivacyPin { get; set; }

		/// <summary>
		/// The wrong-PIN count at which LaunchPinKeyboard raises OmJobDelete, and the limit shown
		/// in the warning text.
		/// </summary>
		public int IncorrectPinChecks
		{
			set	{ _incorrectPinChecks = value;}
			get { return _incorrectPinChecks;}
		}

		/// <summary>
		/// Each Raise method checks for subscribers first, because invoking a null event would
		/// throw.
		/// </summary>
		private void RaiseOmJobDelete()
		{
			if (OmJobDelete!=null)
			{
				// Invokes the delegates. 
				OmJobDelete(this, null);
			}
		}

		private void RaiseOmJobPrivacyChanged()
		{
			if (OmJobPrivacyChanged!=null)
			{
				// Invokes the delegates.
				OmJobPrivacyChanged (this, null);
			}
		}

		private void RaiseOmJobGroupTouched()
		{
			if (OmJobGroupTouched!=null)
			{
				// Invokes the delegates.
				OmJobGroupTouched (this, null);
			}
		}
		private void RaiseOmJobGroupDetailsTouched()
		{
			if (OmJobGroupDetailsTouched!=null)
			{
				// Invokes the delegates. 
				OmJobGroupDetailsTouched (this, null);
			}
		}
		private void RaiseOmJobGroupErrorTouched()
		{
			if (OmJobGroupErrorTouched!=null)
			{
				// Invokes the delegates. 
				OmJobGroupErrorTouched (this, null);
			}
		}

		/// <summary>
		/// Left empty, so the control paints no background of its own; the docked background image
		/// box covers the whole area.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		#region Event Handlers

		/// <summary>
		/// On a private row that is already selected, this raises only the general touch event, not
		/// the details event. On a private row that is not selected, it flags the details click so
		/// LaunchPinKeyboard can replay it after a correct PIN.
		/// </summary>
		private void _orderDetailsButton_Click(object sender, EventArgs e)
		{
			if (IsPrivate == true)
			{
				if (IsSelected == true)
				{
					//was already selected
					RaiseOmJobGroupTouched();
				}
				else
				{
					_orderDetailsNeedsOpen = true;
					//Launch the pin keyboard
					LaunchPinKeyboard();
				}
			}
			else
			{
				RaiseOmJobGroupDetailsTouched();
			}
		}

		/// <summary>
		/// The error button raises its event without checking privacy or selection.
		/// </summary>
		private void _errorDetailsButton_Click(object sender, EventArgs e)
		{
			RaiseOmJobGroupErrorTouched();
		}
		#endregion
		#endregion

	}
}
