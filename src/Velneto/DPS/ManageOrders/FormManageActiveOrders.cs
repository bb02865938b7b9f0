using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;


using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.DPS.Alarms;
using Velneto.DPS.AppObjects;

/// Disable the large sealed class CA1812 warning
#pragma warning disable 1812

namespace Velneto.DPS.ManageOrders
{
	/// <summary>
	/// A class representing the KIOSK's Active Orders (Production Queue) form.
	/// </summary>
	public class FormManageActiveOrders : FormManageOrdersBase, IKioskViewTransition, IKioskViewTransition2
	{
		#region	Private constants

		/// <summary>
		/// The name of the IEpxAlarm property that contains the order ID.
		/// </summary>
		private const string ALARM_ORDER_ID_NAME = "BOOrderId";
		/// <summary>
		/// The name of the IEpxAlarm property that contains the printer description.
		/// </summary>
		private const string ALARM_PRINTER_DESC_NAME = "PPDescription";
		/// <summary>
		/// The name of the IEpxAlarm property that contains the PFW's task name.
		/// </summary>
		private const string ALARM_PFW_TASK_NAME = "PFWTask";

		/// <summary>
		/// The number of columns that can be displayed at one time.
		/// </summary>
		const int m_nFulfillmentCols = 7;

		private const string _FINISH_PRINTS_ID = "14-102";
		private const string _REMOVE_PRINTS_ID = "14-101";
		private const string _FINISH_CD_ID = "13-1047";
		private const string _FINISH_DVD_ID = "21-1047";
		private const string _FINISH_ALLPRINTS_ID = "23-1";
		private const string _ORDER_CANCELLED_ID = "14-103";

		#endregion

		#region Public Constants

		/// <summary>
		/// Poster LP ID.
		/// </summary>
		public const string cPosterLP = "PosterLP";
		/// <summary>
		/// Canvas Poster LP ID (for EONG).
		/// </summary>
		public const string cCanvasPosterLP = "CanvasPosterLP";
		/// <summary>
		/// 42 inch Canvas Poster LP ID (for EONG).
		/// </summary>
		public const string c42InchCanvasPosterLP = "42InchCanvasPosterLP";

		#endregion

		/// <summary>
		/// A contained object for receiving UI events.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Move the selected order(s) to the top of the queue.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnTopQueue;
		/// <summary>
		/// Delete the selected order(s).
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDelete;
		/// <summary>
		/// A label for the Move To Top button.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblTopQueue;
		/// <summary>
		/// A label for the Delete button.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblDelete;
		/// <summary>
		/// A header button for the order name/phone number column. Clicking this button sorts the list by the order name or phone number.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnName;
		/// <summary>
		/// A header button for the order time column. Clicking this button sorts the list by the order time.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDate;
		/// <summary>
		/// A header button for the order ID column. Clicking this button sorts the list by the order ID.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnOrderNumber;
		/// <summary>
		/// A header button for the order priority column. Clicking this button sorts the list by the order priority.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnPriority;
		/// <summary>
		/// An button for releasing the output assigned to the 3rd fulfillment device's column, or for opening order details.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRelease3;
		/// <summary>
		/// An button for releasing the output assigned to the 4th fulfillment device's column, or for opening order details.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRelease4;
		/// <summary>
		/// An button for releasing the output assigned to the 5th fulfillment device's column, or for opening order details.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRelease5;
		/// <summary>
		/// An button for releasing the output assigned to the 6th fulfillment device's column, or for opening order details.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRelease6;
		/// <summary>
		/// An button for releasing the output assigned to the 1st fulfillment device's column, or for opening order details.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRelease1;
		/// <summary>
		/// An button for releasing the output assigned to the 2nd fulfillment device's column, or for opening order details.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRelease2;
		/// <summary>
		/// An button to re-print the order's customer label.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnPrintLabel;
		/// <summary>
		/// Label for Re-print label button.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblPrintLabel;
		/// <summary>
		/// An button for releasing the output assigned to the 7th fulfillment device's column, or for opening order details.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRelease7;
		/// <summary>
		/// Move the fulfillment columns and their headers left one column.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnScrollLeft;
		/// <summary>
		/// Move the fulfillment columns and their headers right one column.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnScrollRight;
		/// <summary>
		/// An ImageBox indicating that the window SHOULD provide horizontal scrolling. 
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox scrollbarH;
		/// <summary>
		/// An ImageButton which can be drug horizontally to show the current position of the fulfillment columns in relation to the list of all of them.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton scrollTrackerH;
		/// <summary>
		/// A label for the column whose release button is immediately to its right.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCol1;
		/// <summary>
		/// A label for the column whose release button is immediately to its right.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCol2;
		/// <summary>
		/// A label for the column whose release button is immediately to its right.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCol3;
		/// <summary>
		/// A label for the column whose release button is immediately to its right.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCol4;
		/// <summary>
		/// A label for the column whose release button is immediately to its right.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCol5;
		/// <summary>
		/// A label for the column whose release button is immediately to its right.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCol6;
		/// <summary>
		/// A label for the column whose release button is immediately to its right.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCol7;
		/// <summary>
		/// PCM sort button.
		/// </summary>
		private ImageButtonEx btnPCMSort;

		#region Private Data Members

		/// <summary>
		/// All of the buttons used to release or open orders in the fulfillment step columns.
		/// </summary>
		private ImageButton[] m_arrBtnRelease = null;
		/// <summary>
		/// All of the labels used to indicate the fulfillment step columns.
		/// </summary>
		private TransparentLabel[] m_arrLblColumns = null;

		/// <summary>
		/// The class used for the log4net support.
		/// </summary>
		private LoggingHelper m_log = null;

		private int m_nFirstColumn;

		private bool m_bCheckedForPausedOrders = false;

		#endregion

		#region Constructor, destructor, and Dispose methods

		/// <summary>
		/// Initializes a new instance of the FormManageActiveOrders class.
		/// </summary>
		public FormManageActiveOrders( ViewSettings viewSettings )
			: base( viewSettings )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_log = new LoggingHelper( "DPSFormManageActiveOrders" );

			listBG.DatabaseKey = "FormManageOrders.activeListBackground";

			try
			{
				m_nDisplayItems = 8;

				m_arrBtnRelease = new ImageButton[] { btnRelease1, btnRelease2, btnRelease3, btnRelease4, btnRelease5, btnRelease6, btnRelease7 };
				m_arrLblColumns = new TransparentLabel[] { lblCol1, lblCol2, lblCol3, lblCol4, lblCol5, lblCol6, lblCol7 };

				// Add a handler for gating print alarms.
				DPSAlarmForwarder.Instance.GatingAlarmReceived -= new AlarmObjectHandler( HandleGatingAlarm );
				DPSAlarmForwarder.Instance.GatingAlarmReceived += new AlarmObjectHandler( HandleGatingAlarm );
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred while constructing the order management form. {0}", ex.ToString() );
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">Whether this method was called by Dispose.</param>
		protected override void Dispose( bool disposing ) 
		{
			if ( disposing )
			{
				if ( null != components )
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
			this.btnTopQueue = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnDelete = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblTopQueue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblDelete = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnName = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnDate = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnPriority = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRelease3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRelease4 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRelease5 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRelease6 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRelease1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRelease2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnPrintLabel = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblPrintLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnRelease7 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnScrollLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnScrollRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.scrollbarH = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.scrollTrackerH = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblCol1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblCol2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblCol3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblCol4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblCol5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblCol6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblCol7 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnPCMSort = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
			this.SuspendLayout();
			// 
			// dpsOrderListItemCtrl1
			// 
			this.dpsOrderListItemCtrl1.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl1_OnScrollButtonClick);
			// 
			// dpsOrderListItemCtrl2
			// 
			this.dpsOrderListItemCtrl2.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl2_OnScrollButtonClick);
			// 
			// dpsOrderListItemCtrl3
			// 
			this.dpsOrderListItemCtrl3.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl3_OnScrollButtonClick);
			// 
			// dpsOrderListItemCtrl4
			// 
			this.dpsOrderListItemCtrl4.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl4_OnScrollButtonClick);
			// 
			// dpsOrderListItemCtrl5
			// 
			this.dpsOrderListItemCtrl5.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl5_OnScrollButtonClick);
			// 
			// dpsOrderListItemCtrl6
			// 
			this.dpsOrderListItemCtrl6.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl6_OnScrollButtonClick);
			// 
			// dpsOrderListItemCtrl7
			// 
			this.dpsOrderListItemCtrl7.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl7_OnScrollButtonClick);
			// 
			// dpsOrderListItemCtrl8
			// 
			this.dpsOrderListItemCtrl8.OnScrollButtonClick += new ScrollButtonEventHandler(this.dpsOrderListItemCtrl8_OnScrollButtonClick);
			// 
			// listBG
			// 
			this.listBG.DatabaseKey = "FormManageOrders.activeListBackground";
			// 
			// btnTopQueue
			// 
			this.btnTopQueue.BackColor = System.Drawing.Color.Transparent;
			this.btnTopQueue.DatabaseKey = "FormManageOrders.btnTopQueue";
			this.btnTopQueue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonFace;
			this.btnTopQueue.Hilighted = false;
			this.btnTopQueue.IdentifierForControl = null;
			this.btnTopQueue.Location = new System.Drawing.Point( 148, 630 );
			this.btnTopQueue.Name = "btnTopQueue";
			this.btnTopQueue.SecureLogging = false;
			this.btnTopQueue.Size = new System.Drawing.Size( 56, 56 );
			this.btnTopQueue.StaticContentControl = true;
			this.btnTopQueue.TabIndex = 186;
			this.btnTopQueue.Text = null;
			this.btnTopQueue.TextAlignLocked = false;
			this.btnTopQueue.TextColorKey = null;
			this.btnTopQueue.TextDatabaseKey = null;
			this.btnTopQueue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonFace;
			this.btnTopQueue.TextMargin = 0;
			this.btnTopQueue.TextOpacity = 255;
			this.btnTopQueue.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnTopQueue.TextUseParentText = false;
			this.btnTopQueue.Trimming = System.Drawing.StringTrimming.Word;
			this.btnTopQueue.UseVisualStyleBackColor = false;
			this.btnTopQueue.Click += new System.EventHandler( this.btnTopQueue_Click );
			// 
			// btnDelete
			// 
			this.btnDelete.BackColor = System.Drawing.Color.Transparent;
			this.btnDelete.DatabaseKey = "FormManageOrders.btnDelete";
			this.btnDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonFace;
			this.btnDelete.Hilighted = false;
			this.btnDelete.IdentifierForControl = null;
			this.btnDelete.Location = new System.Drawing.Point( 41, 630 );
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.SecureLogging = false;
			this.btnDelete.Size = new System.Drawing.Size( 56, 56 );
			this.btnDelete.StaticContentControl = true;
			this.btnDelete.TabIndex = 188;
			this.btnDelete.Text = null;
			this.btnDelete.TextAlignLocked = false;
			this.btnDelete.TextColorKey = null;
			this.btnDelete.TextDatabaseKey = null;
			this.btnDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonFace;
			this.btnDelete.TextMargin = 0;
			this.btnDelete.TextOpacity = 255;
			this.btnDelete.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnDelete.TextUseParentText = false;
			this.btnDelete.Trimming = System.Drawing.StringTrimming.Word;
			this.btnDelete.UseVisualStyleBackColor = false;
			this.btnDelete.Click += new System.EventHandler( this.btnDelete_Click );
			// 
			// lblTopQueue
			// 
			this.lblTopQueue.BackColor = System.Drawing.Color.Transparent;
			this.lblTopQueue.DatabaseKey = "FormManageOrders.lblTopQueue";
			this.lblTopQueue.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblTopQueue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblTopQueue.ForeColor = System.Drawing.Color.FromArgb( 72, 72, 72 );
			this.lblTopQueue.IdentifierForControl = null;
			this.lblTopQueue.Location = new System.Drawing.Point( 126, 689 );
			this.lblTopQueue.Name = "lblTopQueue";
			this.lblTopQueue.Size = new System.Drawing.Size( 100, 45 );
			this.lblTopQueue.StaticContentControl = true;
			this.lblTopQueue.TabIndex = 190;
			this.lblTopQueue.Text = "label";
			this.lblTopQueue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblTopQueue.TextAlignLocked = false;
			this.lblTopQueue.TextColorKey = "";
			this.lblTopQueue.TextDatabaseKey = "FormManageOrders.lblTopQueue";
			this.lblTopQueue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblTopQueue.TextMargin = 0;
			this.lblTopQueue.TextOpacity = 255;
			this.lblTopQueue.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblTopQueue.TextUseParentText = true;
			this.lblTopQueue.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblDelete
			// 
			this.lblDelete.BackColor = System.Drawing.Color.Transparent;
			this.lblDelete.DatabaseKey = "FormManageOrders.lblDelete";
			this.lblDelete.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblDelete.ForeColor = System.Drawing.Color.FromArgb( 72, 72, 72 );
			this.lblDelete.IdentifierForControl = null;
			this.lblDelete.Location = new System.Drawing.Point( 19, 689 );
			this.lblDelete.Name = "lblDelete";
			this.lblDelete.Size = new System.Drawing.Size( 100, 45 );
			this.lblDelete.StaticContentControl = true;
			this.lblDelete.TabIndex = 192;
			this.lblDelete.Text = "label";
			this.lblDelete.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblDelete.TextAlignLocked = false;
			this.lblDelete.TextColorKey = "";
			this.lblDelete.TextDatabaseKey = "FormManageOrders.lblDelete";
			this.lblDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblDelete.TextMargin = 0;
			this.lblDelete.TextOpacity = 255;
			this.lblDelete.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblDelete.TextUseParentText = true;
			this.lblDelete.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnName
			// 
			this.btnName.BackColor = System.Drawing.Color.Transparent;
			this.btnName.DatabaseKey = "FormManageOrders.btnColumn7Asc";
			this.btnName.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnName.ForeColor = System.Drawing.Color.FromArgb( 72, 72, 72 );
			this.btnName.Hilighted = false;
			this.btnName.IdentifierForControl = null;
			this.btnName.Location = new System.Drawing.Point( 302, 144 );
			this.btnName.Name = "btnName";
			this.btnName.SecureLogging = false;
			this.btnName.Size = new System.Drawing.Size( 100, 41 );
			this.btnName.StaticContentControl = true;
			this.btnName.TabIndex = 196;
			this.btnName.Text = null;
			this.btnName.TextAlignLocked = false;
			this.btnName.TextColorKey = null;
			this.btnName.TextDatabaseKey = "FormManageOrders.lblCustomer";
			this.btnName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnName.TextMargin = 0;
			this.btnName.TextOpacity = 255;
			this.btnName.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnName.TextUseParentText = false;
			this.btnName.Trimming = System.Drawing.StringTrimming.Word;
			this.btnName.UseVisualStyleBackColor = false;
			this.btnName.Click += new System.EventHandler( this.btnName_Click );
			// 
			// btnDate
			// 
			this.btnDate.BackColor = System.Drawing.Color.Transparent;
			this.btnDate.DatabaseKey = "FormManageOrders.btnColumn5Asc";
			this.btnDate.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnDate.ForeColor = System.Drawing.Color.FromArgb( 72, 72, 72 );
			this.btnDate.Hilighted = false;
			this.btnDate.IdentifierForControl = null;
			this.btnDate.Location = new System.Drawing.Point( 130, 144 );
			this.btnDate.Name = "btnDate";
			this.btnDate.SecureLogging = false;
			this.btnDate.Size = new System.Drawing.Size( 93, 41 );
			this.btnDate.StaticContentControl = true;
			this.btnDate.TabIndex = 199;
			this.btnDate.Text = null;
			this.btnDate.TextAlignLocked = false;
			this.btnDate.TextColorKey = null;
			this.btnDate.TextDatabaseKey = "FormManageOrders.lblDate";
			this.btnDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnDate.TextMargin = 0;
			this.btnDate.TextOpacity = 255;
			this.btnDate.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnDate.TextUseParentText = false;
			this.btnDate.Trimming = System.Drawing.StringTrimming.Word;
			this.btnDate.UseVisualStyleBackColor = false;
			this.btnDate.Click += new System.EventHandler( this.btnDate_Click );
			// 
			// btnOrderNumber
			// 
			this.btnOrderNumber.BackColor = System.Drawing.Color.Transparent;
			this.btnOrderNumber.DatabaseKey = "FormManageOrders.btnColumn4Asc";
			this.btnOrderNumber.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnOrderNumber.ForeColor = System.Drawing.Color.FromArgb( 72, 72, 72 );
			this.btnOrderNumber.Hilighted = false;
			this.btnOrderNumber.IdentifierForControl = null;
			this.btnOrderNumber.Location = new System.Drawing.Point( 64, 144 );
			this.btnOrderNumber.Name = "btnOrderNumber";
			this.btnOrderNumber.SecureLogging = false;
			this.btnOrderNumber.Size = new System.Drawing.Size( 62, 41 );
			this.btnOrderNumber.StaticContentControl = true;
			this.btnOrderNumber.TabIndex = 200;
			this.btnOrderNumber.Text = null;
			this.btnOrderNumber.TextAlignLocked = false;
			this.btnOrderNumber.TextColorKey = null;
			this.btnOrderNumber.TextDatabaseKey = "FormManageOrders.lblOrderNumber";
			this.btnOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnOrderNumber.TextMargin = 0;
			this.btnOrderNumber.TextOpacity = 255;
			this.btnOrderNumber.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnOrderNumber.TextUseParentText = false;
			this.btnOrderNumber.Trimming = System.Drawing.StringTrimming.Word;
			this.btnOrderNumber.UseVisualStyleBackColor = false;
			this.btnOrderNumber.Click += new System.EventHandler( this.btnOrderNumber_Click );
			// 
			// btnPriority
			// 
			this.btnPriority.BackColor = System.Drawing.Color.Transparent;
			this.btnPriority.DatabaseKey = "FormManageOrders.btnColumn6Asc";
			this.btnPriority.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnPriority.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnPriority.ForeColor = System.Drawing.Color.FromArgb( 72, 72, 72 );
			this.btnPriority.Hilighted = false;
			this.btnPriority.IdentifierForControl = null;
			this.btnPriority.Location = new System.Drawing.Point( 226, 144 );
			this.btnPriority.Name = "btnPriority";
			this.btnPriority.SecureLogging = false;
			this.btnPriority.Size = new System.Drawing.Size( 73, 41 );
			this.btnPriority.StaticContentControl = true;
			this.btnPriority.TabIndex = 212;
			this.btnPriority.Text = null;
			this.btnPriority.TextAlignLocked = false;
			this.btnPriority.TextColorKey = null;
			this.btnPriority.TextDatabaseKey = "FormManageOrders.lblPriority";
			this.btnPriority.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnPriority.TextMargin = 0;
			this.btnPriority.TextOpacity = 255;
			this.btnPriority.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnPriority.TextUseParentText = false;
			this.btnPriority.Trimming = System.Drawing.StringTrimming.Word;
			this.btnPriority.UseVisualStyleBackColor = false;
			this.btnPriority.Click += new System.EventHandler( this.btnPriority_Click );
			// 
			// btnRelease3
			// 
			this.btnRelease3.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease3.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease3.Font = new System.Drawing.Font( "Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnRelease3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnRelease3.Hilighted = false;
			this.btnRelease3.IdentifierForControl = null;
			this.btnRelease3.Location = new System.Drawing.Point( 554, 572 );
			this.btnRelease3.Name = "btnRelease3";
			this.btnRelease3.SecureLogging = false;
			this.btnRelease3.Size = new System.Drawing.Size( 68, 46 );
			this.btnRelease3.StaticContentControl = true;
			this.btnRelease3.TabIndex = 214;
			this.btnRelease3.Text = null;
			this.btnRelease3.TextAlignLocked = false;
			this.btnRelease3.TextColorKey = "Text.Value";
			this.btnRelease3.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnRelease3.TextMargin = 2;
			this.btnRelease3.TextOpacity = 255;
			this.btnRelease3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease3.TextUseParentText = false;
			this.btnRelease3.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease3.UseVisualStyleBackColor = false;
			this.btnRelease3.Click += new System.EventHandler( this.btnRelease3_Click );
			// 
			// btnRelease4
			// 
			this.btnRelease4.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease4.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease4.Font = new System.Drawing.Font( "Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnRelease4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnRelease4.Hilighted = false;
			this.btnRelease4.IdentifierForControl = null;
			this.btnRelease4.Location = new System.Drawing.Point( 627, 572 );
			this.btnRelease4.Name = "btnRelease4";
			this.btnRelease4.SecureLogging = false;
			this.btnRelease4.Size = new System.Drawing.Size( 68, 46 );
			this.btnRelease4.StaticContentControl = true;
			this.btnRelease4.TabIndex = 215;
			this.btnRelease4.Text = null;
			this.btnRelease4.TextAlignLocked = false;
			this.btnRelease4.TextColorKey = "Text.Value";
			this.btnRelease4.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnRelease4.TextMargin = 2;
			this.btnRelease4.TextOpacity = 255;
			this.btnRelease4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease4.TextUseParentText = false;
			this.btnRelease4.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease4.UseVisualStyleBackColor = false;
			this.btnRelease4.Click += new System.EventHandler( this.btnRelease4_Click );
			// 
			// btnRelease5
			// 
			this.btnRelease5.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease5.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease5.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnRelease5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnRelease5.Hilighted = false;
			this.btnRelease5.IdentifierForControl = null;
			this.btnRelease5.Location = new System.Drawing.Point( 700, 572 );
			this.btnRelease5.Name = "btnRelease5";
			this.btnRelease5.SecureLogging = false;
			this.btnRelease5.Size = new System.Drawing.Size( 68, 46 );
			this.btnRelease5.StaticContentControl = true;
			this.btnRelease5.TabIndex = 216;
			this.btnRelease5.Text = null;
			this.btnRelease5.TextAlignLocked = false;
			this.btnRelease5.TextColorKey = "Text.Value";
			this.btnRelease5.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnRelease5.TextMargin = 2;
			this.btnRelease5.TextOpacity = 255;
			this.btnRelease5.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease5.TextUseParentText = false;
			this.btnRelease5.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease5.UseVisualStyleBackColor = false;
			this.btnRelease5.Click += new System.EventHandler( this.btnRelease5_Click );
			// 
			// btnRelease6
			// 
			this.btnRelease6.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease6.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease6.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnRelease6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnRelease6.Hilighted = false;
			this.btnRelease6.IdentifierForControl = null;
			this.btnRelease6.Location = new System.Drawing.Point( 774, 572 );
			this.btnRelease6.Name = "btnRelease6";
			this.btnRelease6.SecureLogging = false;
			this.btnRelease6.Size = new System.Drawing.Size( 68, 46 );
			this.btnRelease6.StaticContentControl = true;
			this.btnRelease6.TabIndex = 217;
			this.btnRelease6.Text = null;
			this.btnRelease6.TextAlignLocked = false;
			this.btnRelease6.TextColorKey = "Text.Value";
			this.btnRelease6.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnRelease6.TextMargin = 2;
			this.btnRelease6.TextOpacity = 255;
			this.btnRelease6.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease6.TextUseParentText = false;
			this.btnRelease6.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease6.UseVisualStyleBackColor = false;
			this.btnRelease6.Click += new System.EventHandler( this.btnRelease6_Click );
			// 
			// btnRelease1
			// 
			this.btnRelease1.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease1.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease1.Font = new System.Drawing.Font( "Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnRelease1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnRelease1.Hilighted = false;
			this.btnRelease1.IdentifierForControl = null;
			this.btnRelease1.Location = new System.Drawing.Point( 406, 572 );
			this.btnRelease1.Name = "btnRelease1";
			this.btnRelease1.SecureLogging = false;
			this.btnRelease1.Size = new System.Drawing.Size( 68, 46 );
			this.btnRelease1.StaticContentControl = true;
			this.btnRelease1.TabIndex = 219;
			this.btnRelease1.Text = null;
			this.btnRelease1.TextAlignLocked = false;
			this.btnRelease1.TextColorKey = "Text.Value";
			this.btnRelease1.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnRelease1.TextMargin = 2;
			this.btnRelease1.TextOpacity = 255;
			this.btnRelease1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease1.TextUseParentText = false;
			this.btnRelease1.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease1.UseVisualStyleBackColor = false;
			this.btnRelease1.Click += new System.EventHandler( this.btnRelease1_Click );
			// 
			// btnRelease2
			// 
			this.btnRelease2.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease2.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease2.Font = new System.Drawing.Font( "Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnRelease2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnRelease2.Hilighted = false;
			this.btnRelease2.IdentifierForControl = null;
			this.btnRelease2.Location = new System.Drawing.Point( 480, 572 );
			this.btnRelease2.Name = "btnRelease2";
			this.btnRelease2.SecureLogging = false;
			this.btnRelease2.Size = new System.Drawing.Size( 68, 46 );
			this.btnRelease2.StaticContentControl = true;
			this.btnRelease2.TabIndex = 220;
			this.btnRelease2.Text = null;
			this.btnRelease2.TextAlignLocked = false;
			this.btnRelease2.TextColorKey = "Text.Value";
			this.btnRelease2.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnRelease2.TextMargin = 2;
			this.btnRelease2.TextOpacity = 255;
			this.btnRelease2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease2.TextUseParentText = false;
			this.btnRelease2.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease2.UseVisualStyleBackColor = false;
			this.btnRelease2.Click += new System.EventHandler( this.btnRelease2_Click );
			// 
			// btnPrintLabel
			// 
			this.btnPrintLabel.BackColor = System.Drawing.Color.Transparent;
			this.btnPrintLabel.DatabaseKey = "FormManageOrders.btnPrintLabel";
			this.btnPrintLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonFace;
			this.btnPrintLabel.Hilighted = false;
			this.btnPrintLabel.IdentifierForControl = null;
			this.btnPrintLabel.Location = new System.Drawing.Point( 255, 630 );
			this.btnPrintLabel.Name = "btnPrintLabel";
			this.btnPrintLabel.SecureLogging = false;
			this.btnPrintLabel.Size = new System.Drawing.Size( 56, 56 );
			this.btnPrintLabel.StaticContentControl = true;
			this.btnPrintLabel.TabIndex = 221;
			this.btnPrintLabel.Text = null;
			this.btnPrintLabel.TextAlignLocked = false;
			this.btnPrintLabel.TextColorKey = null;
			this.btnPrintLabel.TextDatabaseKey = null;
			this.btnPrintLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonFace;
			this.btnPrintLabel.TextMargin = 0;
			this.btnPrintLabel.TextOpacity = 255;
			this.btnPrintLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnPrintLabel.TextUseParentText = false;
			this.btnPrintLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.btnPrintLabel.UseVisualStyleBackColor = false;
			this.btnPrintLabel.Click += new System.EventHandler( this.btnPrintLabel_Click );
			// 
			// lblPrintLabel
			// 
			this.lblPrintLabel.BackColor = System.Drawing.Color.Transparent;
			this.lblPrintLabel.DatabaseKey = "FormManageOrders.lblPrintLabel";
			this.lblPrintLabel.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblPrintLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblPrintLabel.ForeColor = System.Drawing.Color.FromArgb( 72, 72, 72 );
			this.lblPrintLabel.IdentifierForControl = null;
			this.lblPrintLabel.Location = new System.Drawing.Point( 233, 689 );
			this.lblPrintLabel.Name = "lblPrintLabel";
			this.lblPrintLabel.Size = new System.Drawing.Size( 100, 45 );
			this.lblPrintLabel.StaticContentControl = true;
			this.lblPrintLabel.TabIndex = 222;
			this.lblPrintLabel.Text = "label";
			this.lblPrintLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblPrintLabel.TextAlignLocked = false;
			this.lblPrintLabel.TextColorKey = "";
			this.lblPrintLabel.TextDatabaseKey = "FormManageOrders.lblPrintLabel";
			this.lblPrintLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblPrintLabel.TextMargin = 0;
			this.lblPrintLabel.TextOpacity = 255;
			this.lblPrintLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblPrintLabel.TextUseParentText = true;
			this.lblPrintLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnRelease7
			// 
			this.btnRelease7.BackColor = System.Drawing.Color.Transparent;
			this.btnRelease7.DatabaseKey = "FormManageOrders.btnSmallRelease";
			this.btnRelease7.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.btnRelease7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnRelease7.Hilighted = false;
			this.btnRelease7.IdentifierForControl = null;
			this.btnRelease7.Location = new System.Drawing.Point( 848, 572 );
			this.btnRelease7.Name = "btnRelease7";
			this.btnRelease7.SecureLogging = false;
			this.btnRelease7.Size = new System.Drawing.Size( 68, 46 );
			this.btnRelease7.StaticContentControl = true;
			this.btnRelease7.TabIndex = 224;
			this.btnRelease7.Text = null;
			this.btnRelease7.TextAlignLocked = false;
			this.btnRelease7.TextColorKey = "Text.Value";
			this.btnRelease7.TextDatabaseKey = "FormManageOrders.lblRelease";
			this.btnRelease7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnRelease7.TextMargin = 2;
			this.btnRelease7.TextOpacity = 255;
			this.btnRelease7.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRelease7.TextUseParentText = false;
			this.btnRelease7.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRelease7.UseVisualStyleBackColor = false;
			this.btnRelease7.Click += new System.EventHandler( this.btnRelease7_Click );
			// 
			// btnScrollLeft
			// 
			this.btnScrollLeft.BackColor = System.Drawing.Color.Transparent;
			this.btnScrollLeft.DatabaseKey = "FormManageOrders.btnScrollLeft";
			this.btnScrollLeft.Enabled = false;
			this.btnScrollLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonFace;
			this.btnScrollLeft.Hilighted = false;
			this.btnScrollLeft.IdentifierForControl = null;
			this.btnScrollLeft.Location = new System.Drawing.Point( 407, 623 );
			this.btnScrollLeft.Name = "btnScrollLeft";
			this.btnScrollLeft.SecureLogging = false;
			this.btnScrollLeft.Size = new System.Drawing.Size( 51, 41 );
			this.btnScrollLeft.StaticContentControl = true;
			this.btnScrollLeft.TabIndex = 225;
			this.btnScrollLeft.Text = null;
			this.btnScrollLeft.TextAlignLocked = false;
			this.btnScrollLeft.TextColorKey = null;
			this.btnScrollLeft.TextDatabaseKey = null;
			this.btnScrollLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonFace;
			this.btnScrollLeft.TextMargin = 0;
			this.btnScrollLeft.TextOpacity = 255;
			this.btnScrollLeft.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnScrollLeft.TextUseParentText = false;
			this.btnScrollLeft.Trimming = System.Drawing.StringTrimming.Word;
			this.btnScrollLeft.UseVisualStyleBackColor = false;
			this.btnScrollLeft.Click += new System.EventHandler( this.btnScrollLeft_Click );
			// 
			// btnScrollRight
			// 
			this.btnScrollRight.BackColor = System.Drawing.Color.Transparent;
			this.btnScrollRight.DatabaseKey = "FormManageOrders.btnScrollRight";
			this.btnScrollRight.Enabled = false;
			this.btnScrollRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonFace;
			this.btnScrollRight.Hilighted = false;
			this.btnScrollRight.IdentifierForControl = null;
			this.btnScrollRight.Location = new System.Drawing.Point( 869, 623 );
			this.btnScrollRight.Name = "btnScrollRight";
			this.btnScrollRight.SecureLogging = false;
			this.btnScrollRight.Size = new System.Drawing.Size( 51, 41 );
			this.btnScrollRight.StaticContentControl = true;
			this.btnScrollRight.TabIndex = 226;
			this.btnScrollRight.Text = null;
			this.btnScrollRight.TextAlignLocked = false;
			this.btnScrollRight.TextColorKey = null;
			this.btnScrollRight.TextDatabaseKey = null;
			this.btnScrollRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonFace;
			this.btnScrollRight.TextMargin = 0;
			this.btnScrollRight.TextOpacity = 255;
			this.btnScrollRight.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnScrollRight.TextUseParentText = false;
			this.btnScrollRight.Trimming = System.Drawing.StringTrimming.Word;
			this.btnScrollRight.UseVisualStyleBackColor = false;
			this.btnScrollRight.Click += new System.EventHandler( this.btnScrollRight_Click );
			// 
			// scrollbarH
			// 
			this.scrollbarH.DatabaseKey = "FormManageOrders.scrollBarH";
			this.scrollbarH.Location = new System.Drawing.Point( 421, 628 );
			this.scrollbarH.Name = "scrollbarH";
			this.scrollbarH.Size = new System.Drawing.Size( 483, 31 );
			this.scrollbarH.TabIndex = 227;
			this.scrollbarH.Click += new System.EventHandler( this.scrollbarH_Click );
			// 
			// scrollTrackerH
			// 
			this.scrollTrackerH.BackColor = System.Drawing.Color.Transparent;
			this.scrollTrackerH.DatabaseKey = "FormManageOrders.btnScrollTrackerH";
			this.scrollTrackerH.Enabled = false;
			this.scrollTrackerH.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonFace;
			this.scrollTrackerH.Hilighted = false;
			this.scrollTrackerH.IdentifierForControl = null;
			this.scrollTrackerH.Location = new System.Drawing.Point( 455, 627 );
			this.scrollTrackerH.Name = "scrollTrackerH";
			this.scrollTrackerH.SecureLogging = false;
			this.scrollTrackerH.Size = new System.Drawing.Size( 63, 33 );
			this.scrollTrackerH.StaticContentControl = true;
			this.scrollTrackerH.TabIndex = 228;
			this.scrollTrackerH.Text = null;
			this.scrollTrackerH.TextAlignLocked = false;
			this.scrollTrackerH.TextColorKey = null;
			this.scrollTrackerH.TextDatabaseKey = null;
			this.scrollTrackerH.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonFace;
			this.scrollTrackerH.TextMargin = 0;
			this.scrollTrackerH.TextOpacity = 255;
			this.scrollTrackerH.TextTrimming = System.Drawing.StringTrimming.Word;
			this.scrollTrackerH.TextUseParentText = false;
			this.scrollTrackerH.Trimming = System.Drawing.StringTrimming.Word;
			this.scrollTrackerH.UseVisualStyleBackColor = false;
			this.scrollTrackerH.MouseDown += new System.Windows.Forms.MouseEventHandler( this.scrollTrackerH_MouseDown );
			this.scrollTrackerH.MouseMove += new System.Windows.Forms.MouseEventHandler( this.scrollTrackerH_MouseMove );
			this.scrollTrackerH.MouseUp += new System.Windows.Forms.MouseEventHandler( this.scrollTrackerH_MouseUp );
			// 
			// lblCol1
			// 
			this.lblCol1.BackColor = System.Drawing.Color.Transparent;
			this.lblCol1.DatabaseKey = "";
			this.lblCol1.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblCol1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblCol1.ForeColor = System.Drawing.Color.FromArgb( 72, 72, 72 );
			this.lblCol1.IdentifierForControl = null;
			this.lblCol1.Location = new System.Drawing.Point( 407, 147 );
			this.lblCol1.Name = "lblCol1";
			this.lblCol1.Size = new System.Drawing.Size( 68, 35 );
			this.lblCol1.StaticContentControl = true;
			this.lblCol1.TabIndex = 229;
			this.lblCol1.Text = "label";
			this.lblCol1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol1.TextAlignLocked = false;
			this.lblCol1.TextColorKey = null;
			this.lblCol1.TextDatabaseKey = "";
			this.lblCol1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblCol1.TextMargin = 0;
			this.lblCol1.TextOpacity = 255;
			this.lblCol1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol1.TextUseParentText = true;
			this.lblCol1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblCol2
			// 
			this.lblCol2.BackColor = System.Drawing.Color.Transparent;
			this.lblCol2.DatabaseKey = "";
			this.lblCol2.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblCol2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblCol2.ForeColor = System.Drawing.Color.FromArgb( 72, 72, 72 );
			this.lblCol2.IdentifierForControl = null;
			this.lblCol2.Location = new System.Drawing.Point( 480, 147 );
			this.lblCol2.Name = "lblCol2";
			this.lblCol2.Size = new System.Drawing.Size( 68, 35 );
			this.lblCol2.StaticContentControl = true;
			this.lblCol2.TabIndex = 230;
			this.lblCol2.Text = "label";
			this.lblCol2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol2.TextAlignLocked = false;
			this.lblCol2.TextColorKey = null;
			this.lblCol2.TextDatabaseKey = "";
			this.lblCol2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblCol2.TextMargin = 0;
			this.lblCol2.TextOpacity = 255;
			this.lblCol2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol2.TextUseParentText = true;
			this.lblCol2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblCol3
			// 
			this.lblCol3.BackColor = System.Drawing.Color.Transparent;
			this.lblCol3.DatabaseKey = "";
			this.lblCol3.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblCol3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblCol3.ForeColor = System.Drawing.Color.FromArgb( 72, 72, 72 );
			this.lblCol3.IdentifierForControl = null;
			this.lblCol3.Location = new System.Drawing.Point( 555, 147 );
			this.lblCol3.Name = "lblCol3";
			this.lblCol3.Size = new System.Drawing.Size( 68, 35 );
			this.lblCol3.StaticContentControl = true;
			this.lblCol3.TabIndex = 231;
			this.lblCol3.Text = "label";
			this.lblCol3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol3.TextAlignLocked = false;
			this.lblCol3.TextColorKey = null;
			this.lblCol3.TextDatabaseKey = "";
			this.lblCol3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblCol3.TextMargin = 0;
			this.lblCol3.TextOpacity = 255;
			this.lblCol3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol3.TextUseParentText = true;
			this.lblCol3.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblCol4
			// 
			this.lblCol4.BackColor = System.Drawing.Color.Transparent;
			this.lblCol4.DatabaseKey = "";
			this.lblCol4.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblCol4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblCol4.ForeColor = System.Drawing.Color.FromArgb( 72, 72, 72 );
			this.lblCol4.IdentifierForControl = null;
			this.lblCol4.Location = new System.Drawing.Point( 629, 147 );
			this.lblCol4.Name = "lblCol4";
			this.lblCol4.Size = new System.Drawing.Size( 68, 35 );
			this.lblCol4.StaticContentControl = true;
			this.lblCol4.TabIndex = 232;
			this.lblCol4.Text = "label";
			this.lblCol4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol4.TextAlignLocked = false;
			this.lblCol4.TextColorKey = null;
			this.lblCol4.TextDatabaseKey = "";
			this.lblCol4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblCol4.TextMargin = 0;
			this.lblCol4.TextOpacity = 255;
			this.lblCol4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol4.TextUseParentText = true;
			this.lblCol4.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblCol5
			// 
			this.lblCol5.BackColor = System.Drawing.Color.Transparent;
			this.lblCol5.DatabaseKey = "";
			this.lblCol5.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblCol5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblCol5.ForeColor = System.Drawing.Color.FromArgb( 72, 72, 72 );
			this.lblCol5.IdentifierForControl = null;
			this.lblCol5.Location = new System.Drawing.Point( 702, 147 );
			this.lblCol5.Name = "lblCol5";
			this.lblCol5.Size = new System.Drawing.Size( 68, 35 );
			this.lblCol5.StaticContentControl = true;
			this.lblCol5.TabIndex = 233;
			this.lblCol5.Text = "label";
			this.lblCol5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol5.TextAlignLocked = false;
			this.lblCol5.TextColorKey = null;
			this.lblCol5.TextDatabaseKey = "";
			this.lblCol5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblCol5.TextMargin = 0;
			this.lblCol5.TextOpacity = 255;
			this.lblCol5.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol5.TextUseParentText = true;
			this.lblCol5.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblCol6
			// 
			this.lblCol6.BackColor = System.Drawing.Color.Transparent;
			this.lblCol6.DatabaseKey = "";
			this.lblCol6.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblCol6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblCol6.ForeColor = System.Drawing.Color.FromArgb( 72, 72, 72 );
			this.lblCol6.IdentifierForControl = null;
			this.lblCol6.Location = new System.Drawing.Point( 775, 147 );
			this.lblCol6.Name = "lblCol6";
			this.lblCol6.Size = new System.Drawing.Size( 68, 35 );
			this.lblCol6.StaticContentControl = true;
			this.lblCol6.TabIndex = 234;
			this.lblCol6.Text = "label";
			this.lblCol6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol6.TextAlignLocked = false;
			this.lblCol6.TextColorKey = null;
			this.lblCol6.TextDatabaseKey = "";
			this.lblCol6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblCol6.TextMargin = 0;
			this.lblCol6.TextOpacity = 255;
			this.lblCol6.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol6.TextUseParentText = true;
			this.lblCol6.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblCol7
			// 
			this.lblCol7.BackColor = System.Drawing.Color.Transparent;
			this.lblCol7.DatabaseKey = "";
			this.lblCol7.Font = new System.Drawing.Font( "Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.lblCol7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblCol7.ForeColor = System.Drawing.Color.FromArgb( 72, 72, 72 );
			this.lblCol7.IdentifierForControl = null;
			this.lblCol7.Location = new System.Drawing.Point( 848, 147 );
			this.lblCol7.Name = "lblCol7";
			this.lblCol7.Size = new System.Drawing.Size( 68, 35 );
			this.lblCol7.StaticContentControl = true;
			this.lblCol7.TabIndex = 235;
			this.lblCol7.Text = "label";
			this.lblCol7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblCol7.TextAlignLocked = false;
			this.lblCol7.TextColorKey = null;
			this.lblCol7.TextDatabaseKey = "";
			this.lblCol7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.lblCol7.TextMargin = 0;
			this.lblCol7.TextOpacity = 255;
			this.lblCol7.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblCol7.TextUseParentText = true;
			this.lblCol7.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnPCMSort
			// 
			this.btnPCMSort.DatabaseKey = "FormManageOrders.btnColumnPCMAsc";
			this.btnPCMSort.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnPCMSort.Hilighted = false;
			this.btnPCMSort.IdentifierForControl = null;
			this.btnPCMSort.Location = new System.Drawing.Point( 22, 146 );
			this.btnPCMSort.Name = "btnPCMSort";
			this.btnPCMSort.SecureLogging = false;
			this.btnPCMSort.Size = new System.Drawing.Size( 40, 36 );
			this.btnPCMSort.StaticContentControl = true;
			this.btnPCMSort.TabIndex = 244;
			this.btnPCMSort.Text = "imageButtonEx1";
			this.btnPCMSort.TextAlignLocked = false;
			this.btnPCMSort.TextColorKey = null;
			this.btnPCMSort.TextDatabaseKey = "";
			this.btnPCMSort.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBodyRedText;
			this.btnPCMSort.TextMargin = 0;
			this.btnPCMSort.TextMargins = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.btnPCMSort.TextOpacity = 255;
			this.btnPCMSort.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnPCMSort.TextUseParentText = false;
			this.btnPCMSort.Trimming = System.Drawing.StringTrimming.Word;
			this.btnPCMSort.UseVisualStyleBackColor = true;
			this.btnPCMSort.Click += new System.EventHandler( this.btnPCMSort_Click );
			// 
			// FormManageActiveOrders
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.BackColor = System.Drawing.Color.FromArgb( 190, 190, 190 );
			this.ClientSize = new System.Drawing.Size( 1024, 768 );
			this.Controls.Add( this.btnPCMSort );
			this.Controls.Add( this.btnScrollRight );
			this.Controls.Add( this.scrollTrackerH );
			this.Controls.Add( this.btnScrollLeft );
			this.Controls.Add( this.lblCol7 );
			this.Controls.Add( this.lblCol6 );
			this.Controls.Add( this.lblCol5 );
			this.Controls.Add( this.lblCol4 );
			this.Controls.Add( this.lblCol3 );
			this.Controls.Add( this.lblCol2 );
			this.Controls.Add( this.lblCol1 );
			this.Controls.Add( this.scrollbarH );
			this.Controls.Add( this.btnRelease7 );
			this.Controls.Add( this.lblPrintLabel );
			this.Controls.Add( this.btnPrintLabel );
			this.Controls.Add( this.btnRelease2 );
			this.Controls.Add( this.btnRelease1 );
			this.Controls.Add( this.btnRelease6 );
			this.Controls.Add( this.btnRelease5 );
			this.Controls.Add( this.btnRelease4 );
			this.Controls.Add( this.btnRelease3 );
			this.Controls.Add( this.btnPriority );
			this.Controls.Add( this.lblTopQueue );
			this.Controls.Add( this.lblDelete );
			this.Controls.Add( this.btnDelete );
			this.Controls.Add( this.btnTopQueue );
			this.Controls.Add( this.btnOrderNumber );
			this.Controls.Add( this.btnDate );
			this.Controls.Add( this.btnName );
			this.Name = "FormManageActiveOrders";
			this.Controls.SetChildIndex( this.listBG, 0 );
			this.Controls.SetChildIndex( this.dpsOrderListItemCtrl1, 0 );
			this.Controls.SetChildIndex( this.dpsOrderListItemCtrl2, 0 );
			this.Controls.SetChildIndex( this.dpsOrderListItemCtrl3, 0 );
			this.Controls.SetChildIndex( this.dpsOrderListItemCtrl4, 0 );
			this.Controls.SetChildIndex( this.dpsOrderListItemCtrl5, 0 );
			this.Controls.SetChildIndex( this.dpsOrderListItemCtrl6, 0 );
			this.Controls.SetChildIndex( this.dpsOrderListItemCtrl7, 0 );
			this.Controls.SetChildIndex( this.dpsOrderListItemCtrl8, 0 );
			this.Controls.SetChildIndex( this.dpsOrderListItemCtrl9, 0 );
			this.Controls.SetChildIndex( this.scrollBar, 0 );
			this.Controls.SetChildIndex( this.btnActive, 0 );
			this.Controls.SetChildIndex( this.btnCompleteQ, 0 );
			this.Controls.SetChildIndex( this.scrollTracker, 0 );
			this.Controls.SetChildIndex( this.btnScrollUp, 0 );
			this.Controls.SetChildIndex( this.btnScrollDown, 0 );
			this.Controls.SetChildIndex( this.lblQueue, 0 );
			this.Controls.SetChildIndex( this.btnNetworkQ, 0 );
			this.Controls.SetChildIndex( this.btnPickupQ, 0 );
			this.Controls.SetChildIndex( this.btnName, 0 );
			this.Controls.SetChildIndex( this.btnDate, 0 );
			this.Controls.SetChildIndex( this.btnOrderNumber, 0 );
			this.Controls.SetChildIndex( this.btnTopQueue, 0 );
			this.Controls.SetChildIndex( this.btnDelete, 0 );
			this.Controls.SetChildIndex( this.lblDelete, 0 );
			this.Controls.SetChildIndex( this.lblTopQueue, 0 );
			this.Controls.SetChildIndex( this.btnPriority, 0 );
			this.Controls.SetChildIndex( this.btnRelease3, 0 );
			this.Controls.SetChildIndex( this.btnRelease4, 0 );
			this.Controls.SetChildIndex( this.btnRelease5, 0 );
			this.Controls.SetChildIndex( this.btnRelease6, 0 );
			this.Controls.SetChildIndex( this.btnRelease1, 0 );
			this.Controls.SetChildIndex( this.btnRelease2, 0 );
			this.Controls.SetChildIndex( this.btnPrintLabel, 0 );
			this.Controls.SetChildIndex( this.lblPrintLabel, 0 );
			this.Controls.SetChildIndex( this.btnRelease7, 0 );
			this.Controls.SetChildIndex( this.scrollbarH, 0 );
			this.Controls.SetChildIndex( this.lblCol1, 0 );
			this.Controls.SetChildIndex( this.lblCol2, 0 );
			this.Controls.SetChildIndex( this.lblCol3, 0 );
			this.Controls.SetChildIndex( this.lblCol4, 0 );
			this.Controls.SetChildIndex( this.lblCol5, 0 );
			this.Controls.SetChildIndex( this.lblCol6, 0 );
			this.Controls.SetChildIndex( this.lblCol7, 0 );
			this.Controls.SetChildIndex( this.btnScrollLeft, 0 );
			this.Controls.SetChildIndex( this.scrollTrackerH, 0 );
			this.Controls.SetChildIndex( this.btnScrollRight, 0 );
			this.Controls.SetChildIndex( this.fieldTime, 0 );
			this.Controls.SetChildIndex( this.fieldNextTime, 0 );
			this.Controls.SetChildIndex( this.lblNextDeliveryTime, 0 );
			this.Controls.SetChildIndex( this.txtCurrentTime, 0 );
			this.Controls.SetChildIndex( this.txtNextTime, 0 );
			this.Controls.SetChildIndex( this.lblTime, 0 );
			this.Controls.SetChildIndex( this.btnPCMSort, 0 );
			this.ResumeLayout( false );
		}
		#endregion

		#endregion



		#region Protected Methods

		/// <summary>
		/// Handle notification that this view has been activated.
		/// </summary>
		public override void KioskViewActivated() 
		{
			checkForPausedOrders();

			// indicate the order view
			MyController.OrderView = DPSOrderView.ActiveQ;
			
			// activate the view (for order changed events
			base.KioskViewActivated();
			ActivateView();
		}

		/// <summary>
		/// Handle the activation of this view.
		/// </summary>
		private void ActivateView()
		{
			try
			{
				if ( MyBaseController.IsApplicationInitialized )
				{
					// Get the column information since each fulfillment service could have been renamed.
					m_FulfillmentHelper.InitializeColumnInfo();

					m_nFirstColumn = 0;

					// hide all items, signalling the new order view, which will make them visible if necessary
					for ( int i = 0; i < m_nDisplayItems; i++ )
					{
						m_arrListItems[i].Visible = false;
						m_arrListItems[i].OrderView = DPSOrderView.ActiveQ;
					}

					// set visibility based on state
					btnPCMSort.Visible = (DPSOrderView.ActiveQ == MyController.OrderView) && SetupPCMHelper.EnablePromisedTime;

					// set name and user time field based on state
					if ( SetupPCMHelper.EnablePromisedTime )
					{
						btnDate.TextDatabaseKey = "FormManageOrders.lblPromisedTime";
						MyController.TimeField = DPSTimeFields.TimePickup;
					}
					else
					{
						btnDate.TextDatabaseKey = "FormManageOrders.lblDate";
						MyController.TimeField = DPSTimeFields.TimeSubmitted;
					}

					btnPrintLabel.Visible = MyController.ShowPrintLabelBtn();
					lblPrintLabel.Visible = MyController.ShowPrintLabelBtn();
					lblPrintLabel.DatabaseKey = MyController.PrintLabelBtnLabel();

					// enable components needed for scrolling only if the column count is greater than 7
					btnScrollLeft.Visible = m_nFulfillmentCols < m_FulfillmentHelper.NumberOfColumns;
					btnScrollRight.Visible = m_nFulfillmentCols < m_FulfillmentHelper.NumberOfColumns;
					scrollbarH.Visible = m_nFulfillmentCols < m_FulfillmentHelper.NumberOfColumns;
					scrollTrackerH.Visible = m_nFulfillmentCols < m_FulfillmentHelper.NumberOfColumns;
					scrollTrackerH.Enabled = m_nFulfillmentCols < m_FulfillmentHelper.NumberOfColumns;

					SetupColumns();
					PositionHTracker();

					RefreshView();
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred setting up the form for display. {0}", ex.ToString() );
			}
		}

		/// <summary>
		/// Handle notification that this view has been re-activated.
		/// </summary>
		public override void KioskViewReActivated() 
		{
			// indicate the order view
			MyController.OrderView = DPSOrderView.ActiveQ;

			// activate the view (for order changed events
			base.KioskViewReActivated();
			ActivateView();
		}

		#endregion

		#region Private event handlers from UI

		/// <summary>
		/// Sort by order ID.
		/// </summary>
		private void btnOrderNumber_Click(object sender, System.EventArgs e)
		{
			SortCollection( DPSSortFields.SortOrderNumber );
		}

		/// <summary>
		/// Sort by name or phone number (depends on the string referenced by the header button's database key).
		/// </summary>
		private void btnName_Click(object sender, System.EventArgs e)
		{
			// default sort field
			DPSSortFields sortField = DPSSortFields.SortName;
			try
			{
				string sortCustomerBy = Cfg.GetString( "DPSManageOrders", "SortCustomerBy", "name" );
				if ( 0 == String.Compare( sortCustomerBy, "phone", true ) )
				{
					sortField = DPSSortFields.SortPhoneNumber;
				}
			}
			catch( Exception ex )
			{
				m_log.LogErr( "Exception occurred while accessing configuration for the order sorting. {0}", ex.ToString() );
			}
			SortCollection( sortField );
		}

		/// <summary>
		/// Sort by the order time.
		/// </summary>
		private void btnDate_Click(object sender, System.EventArgs e)
		{
			SortCollection( DPSSortFields.SortTime );
		}

		/// <summary>
		/// Sort by the order priority.
		/// </summary>
		private void btnPriority_Click(object sender, System.EventArgs e)
		{
			SortCollection( DPSSortFields.SortPriority );
		}

		/// <summary>
		/// Toggle PCM sorting.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnPCMSort_Click( object sender, EventArgs e )
		{
			SortCollection( DPSSortFields.SortException );
		}
 

		/// <summary>
		/// Remove the selected order(s) from the system.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			DeleteActiveOrderButtonClicked();
		}

		/// <summary>
		/// Move the selected order(s) to the top of the queue.
		/// </summary>
		private void btnTopQueue_Click(object sender, System.EventArgs e)
		{
			TopQueueButtonClicked();
		}

		/// <summary>
		/// Reprint the label for the first selected order.
		/// </summary>
		private void btnPrintLabel_Click(object sender, System.EventArgs e)
		{
			PrintLabelButtonClicked();
		}

		/// <summary>
		/// Reprint the invoice for the first selected order.
		/// </summary>
		private void btnPrintInvoice_Click(object sender, System.EventArgs e)
		{
			PrintInvoiceButtonClicked();
		}

		/// <summary>
		/// Handle a select click on the first order's horizontal scroll button.
		/// </summary>
		private void dpsOrderListItemCtrl1_OnScrollButtonClick(object sender, ScrollButtonEventArgs e)
		{
			ListboxScrollBtnClicked( m_nFirstItem, e.ScrollRight );
		}

		/// <summary>
		/// Handle a select click on the 2nd order's horizontal scroll button.
		/// </summary>
		private void dpsOrderListItemCtrl2_OnScrollButtonClick(object sender, ScrollButtonEventArgs e)
		{
			ListboxScrollBtnClicked( m_nFirstItem + 1, e.ScrollRight );
		}

		/// <summary>
		/// Handle a select click on the 3rd order's horizontal scroll button.
		/// </summary>
		private void dpsOrderListItemCtrl3_OnScrollButtonClick(object sender, ScrollButtonEventArgs e)
		{
			ListboxScrollBtnClicked( m_nFirstItem + 2, e.ScrollRight );
		}

		/// <summary>
		/// Handle a select click on the 4th order's horizontal scroll button.
		/// </summary>
		private void dpsOrderListItemCtrl4_OnScrollButtonClick(object sender, ScrollButtonEventArgs e)
		{
			ListboxScrollBtnClicked( m_nFirstItem + 3, e.ScrollRight );
		}

		/// <summary>
		/// Handle a select click on the 5th order's horizontal scroll button.
		/// </summary>
		private void dpsOrderListItemCtrl5_OnScrollButtonClick(object sender, ScrollButtonEventArgs e)
		{
			ListboxScrollBtnClicked( m_nFirstItem + 4, e.ScrollRight );
		}

		/// <summary>
		/// Handle a select click on the 6th order's horizontal scroll button.
		/// </summary>
		private void dpsOrderListItemCtrl6_OnScrollButtonClick(object sender, ScrollButtonEventArgs e)
		{
			ListboxScrollBtnClicked( m_nFirstItem + 5, e.ScrollRight );
		}

		/// <summary>
		/// Handle a select click on the 7th order's horizontal scroll button.
		/// </summary>
		private void dpsOrderListItemCtrl7_OnScrollButtonClick(object sender, ScrollButtonEventArgs e)
		{
			ListboxScrollBtnClicked( m_nFirstItem + 6, e.ScrollRight );
		}

		/// <summary>
		/// Handle a select click on the 8th order's horizontal scroll button.
		/// </summary>
		private void dpsOrderListItemCtrl8_OnScrollButtonClick(object sender, ScrollButtonEventArgs e)
		{
			ListboxScrollBtnClicked( m_nFirstItem + 7, e.ScrollRight );
		}

		/// <summary>
		/// Select the order associated with the clicked horizontal scroll button and instruct the proper
		/// fulfillment column to move to its left or right, moving the desired fulfillment device into the
		/// limited viewable columns.
		/// </summary>
		/// <param name="nOrder">Zero-based index of the order to select.</param>
		/// <param name="bScrollRight">Whether or not to scroll the desired fulfillment column to the right or left.</param>
		private void ListboxScrollBtnClicked( int nOrder, bool bScrollRight )
		{
			SetOrderSelection( nOrder );

			// Page towards the fulfillment step that was requested
			if ( bScrollRight )
			{
				m_nFirstColumn = 7;
			}
			else
			{
				m_nFirstColumn = 0;
			}
			SetupColumns();
			PositionHTracker();
			RefreshView();
		}

		/// <summary>
		/// Page the fulfillment columns to the right.
		/// </summary>
		private void btnScrollRight_Click(object sender, System.EventArgs e)
		{
			if ( ( m_nFirstColumn + m_nFulfillmentCols ) >= m_FulfillmentHelper.NumberOfColumns )
			{
				btnScrollRight.Enabled = false;
				return;
			}

			++m_nFirstColumn;
			SetupColumns();
			PositionHTracker();
			RefreshView();
		}

		/// <summary>
		/// Page the fulfillment columns to the left.
		/// </summary>
		private void btnScrollLeft_Click(object sender, System.EventArgs e)
		{
			if ( m_nFirstColumn <= 0 )
			{
				btnScrollLeft.Enabled = false;
				return;
			}

			--m_nFirstColumn;
			if ( ( m_FulfillmentHelper.NumberOfColumns - m_nFirstColumn ) < m_nFulfillmentCols )
			{
				m_nFirstColumn = m_FulfillmentHelper.NumberOfColumns - m_nFulfillmentCols;
			}
			SetupColumns();
			PositionHTracker();
			RefreshView();
		}

		/// <summary>
		/// Initiate moving the horizontal scroll tracker.
		/// </summary>
		private void scrollTrackerH_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if ( m_nFulfillmentCols >= m_FulfillmentHelper.NumberOfColumns )
				{
					return;
				}
				m_nMouseX = System.Windows.Forms.Cursor.Position.X;
				m_bHScrolling = true;
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred while handling a mouse down event on the horizontal scroll tracker. {0}", ex.ToString() );
				m_bHScrolling = false;
			}
		}

		/// <summary>
		/// Terminate the ability to move the horizontal scroll tracker.
		/// </summary>
		private void scrollTrackerH_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ( !m_bHScrolling )
			{
				return;
			}
			
			try
			{
				m_nMouseX = 0;
				m_bHScrolling = false;

				// This is the first column that will be displayed given the current position of the tracker.
				int nNewFirstColumn = 0;

				int maxValidStartingColumn = m_FulfillmentHelper.NumberOfColumns - m_nFulfillmentCols + 1;
				int availableTrackerDistance = (btnScrollRight.Left - btnScrollLeft.Right) - scrollTrackerH.Width;
				if ( maxValidStartingColumn > 0 )
				{
					float fIntervalDistance = availableTrackerDistance / (float)maxValidStartingColumn;
					nNewFirstColumn = (int)( (scrollTrackerH.Left - btnScrollLeft.Right) / fIntervalDistance );
					if ( nNewFirstColumn > (m_FulfillmentHelper.NumberOfColumns - m_nFulfillmentCols) )
					{
						nNewFirstColumn = (m_FulfillmentHelper.NumberOfColumns - m_nFulfillmentCols);
					}
				}
				if ( nNewFirstColumn != m_nFirstColumn )
				{
					m_nFirstColumn = nNewFirstColumn;
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred while handling a mouse up event on the horizontal scroll tracker. {0}", ex.ToString() );
			}

			// Setup the location of the column headers and buttons.
			SetupColumns();
			// Place the tracker in the proper location.
			PositionHTracker();
			RefreshView();
		}

		/// <summary>
		/// Move the horizontal scroll tracker with the mouse.
		/// </summary>
		private void scrollTrackerH_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ( !m_bHScrolling )
			{
				return;
			}

			try
			{
				int newX = System.Windows.Forms.Cursor.Position.X;
				int delta = newX - m_nMouseX;

				if ( scrollTrackerH.Right + delta > btnScrollRight.Left )
				{
					// Cannot move the tracker outside the horizontal scroll bar.
					scrollTrackerH.Left = btnScrollRight.Left - scrollTrackerH.Width;
				}
				else if ( scrollTrackerH.Left + delta <= btnScrollLeft.Right )
				{
					// Cannot move the tracker outside the horizontal scroll bar.
					scrollTrackerH.Left = btnScrollLeft.Right + 1;
				}
				else
				{
					scrollTrackerH.Left += delta;
				}
				m_nMouseX = newX;
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred while handling a mouse move event on the horizontal scroll tracker. {0}", ex.ToString() );
				m_bHScrolling = false;
			}
		}

		/// <summary>
		/// Place the horizontal scroll tracker in its proper location based on the first fulfillment
		/// column index and the number of columns able to be viewable at once.
		/// </summary>
		private void PositionHTracker()
		{
			try
			{
				int nSteps = m_FulfillmentHelper.NumberOfColumns - m_nFulfillmentCols;
				if ( nSteps <= 0 )
				{
					// no scrolling is possible
					scrollTrackerH.Left = btnScrollLeft.Right + 1;
					return;
				}

				// Determine in pixels how much between each tracker placement.
				int nDistance = ( btnScrollRight.Left - btnScrollLeft.Right ) - scrollTrackerH.Width;
				float fIntervalDistance = nDistance / (float)nSteps;

				scrollTrackerH.Left = (int)( btnScrollLeft.Right + 1 + ( m_nFirstColumn * fIntervalDistance ) );
				if ( scrollTrackerH.Left >= ( btnScrollRight.Left - scrollTrackerH.Width ) )
				{
					// One last check to ensure the tracker is never overwritten by the right scroll button.
					scrollTrackerH.Left = btnScrollRight.Left - scrollTrackerH.Width + 1;
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred while positioning the horizontal scroll tracker. {0}", ex.ToString() );
			}
		}

		/// <summary>
		/// Handle the mouse click on the horizontal scroll bar by moving the fulfillment columns left or right.
		/// </summary>
		private void scrollbarH_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_nMouseX = 0;
				m_bHScrolling = false;

				// Where the click occurred.
				Point point = this.PointToClient( Cursor.Position );
				if ( ( point.X > btnScrollLeft.Right ) && ( point.X < scrollTrackerH.Left ) )
				{
					btnScrollLeft_Click( this, null );
					return;
				}

				if ( ( point.X > scrollTrackerH.Right ) && ( point.X < btnScrollRight.Left ) )
				{
					btnScrollRight_Click( this, null );
					return;
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred while handling a mouse click on the horizontal scroll bar. {0}", ex.ToString() );
			}
		}

		#region Release buttons

		/// <summary>
		/// Handle a click on the button in the first displayed fulfillment column.
		/// </summary>
		private void btnRelease1_Click(object sender, System.EventArgs e)
		{
			HandleReleaseButtonClick( 0 );
		}
		/// <summary>
		/// Handle a click on the button in the second displayed fulfillment column.
		/// </summary>
		private void btnRelease2_Click(object sender, System.EventArgs e)
		{
			HandleReleaseButtonClick( 1 );
		}
		/// <summary>
		/// Handle a click on the button in the third displayed fulfillment column.
		/// </summary>
		private void btnRelease3_Click(object sender, System.EventArgs e)
		{
			HandleReleaseButtonClick( 2 );
		}
		/// <summary>
		/// Handle a click on the button in the fourth displayed fulfillment column.
		/// </summary>
		private void btnRelease4_Click(object sender, System.EventArgs e)
		{
			HandleReleaseButtonClick( 3 );
		}
		/// <summary>
		/// Handle a click on the button in the fifth displayed fulfillment column.
		/// </summary>
		private void btnRelease5_Click(object sender, System.EventArgs e)
		{
			HandleReleaseButtonClick( 4 );
		}
		/// <summary>
		/// Handle a click on the button in the sixth displayed fulfillment column.
		/// </summary>
		private void btnRelease6_Click(object sender, System.EventArgs e)
		{
			HandleReleaseButtonClick( 5 );
		}
		/// <summary>
		/// Handle a click on the button in the seventh displayed fulfillment column.
		/// </summary>
		private void btnRelease7_Click(object sender, System.EventArgs e)
		{
			HandleReleaseButtonClick( 6 );
		}

		private void HandleReleaseButtonClick( int iColumn )
		{
			try
			{
				ColumnInfo columnInfo = m_FulfillmentHelper.GetColumnInfo( iColumn + m_nFirstColumn );
				if ( null == columnInfo )
				{
					return;
				}

				// check if we should just prompt for media size.
				if ( NeedConfirmButtonNotRelease( columnInfo ) )
				{
					// If so, present the media size dialog, disable poster release if modal dialog is cancelled 
					if ( MyController.PromptForMediaSize( columnInfo ) )
					{
						KioskMessageBox dlg_ = new KioskMessageBox();
						string ss24Info = MediaSupport.Instance.GetMetricOrEnglishKey( "FormManageOrders.24InchPaper" );
						string ss42Info = MediaSupport.Instance.GetMetricOrEnglishKey( "FormManageOrders.42InchPaper" );
						
						dlg_.TextColor = Color.FromArgb( 72, 72, 72 );
						dlg_.LabelDatabaseKeys = ss24Info + "," + ss42Info + ",Common.Cancel";
						dlg_.ButtonDatabaseKeys = "Dialog.Button.OK,Dialog.Button.OK,Dialog.Button.Cancel";
						dlg_.BackgroundDatabaseKey = "Dialog.Background.Question";
						dlg_.MessageDatabaseKey = "FormManageOrders.msgPaperSizePrompt";
						dlg_.ShowDialog();

						switch ( dlg_.ButtonPressed )
						{
							case 2:
								// abort
								return;
							case 0:
								// 24
								MyController.SetPosterMediaSize( PrinterConfigurationHelper.PosterRollWidth._24Inch, columnInfo );
								break;
							case 1:
								// 42
								MyController.SetPosterMediaSize( PrinterConfigurationHelper.PosterRollWidth._42Inch, columnInfo );
								break;
						}
					}

					// Handle 42-inch canvases
					if ( columnInfo.HasDestination( c42InchCanvasPosterLP ) )
					{
						MyController.SetPosterMediaSize( PrinterConfigurationHelper.PosterRollWidth._42Inch, columnInfo );
					}

					PosterLPHelper.SetLPReleasing( columnInfo.PosterLP, true );
					return;
				}

				// Find which order is currently selected.
				int nOrder = m_cSelected.GetSingleSelectedOrder();
				if ( nOrder < 0 )
				{
					return;
				}
				DPSOrderInfo order = MyController.GetOrderInfo( nOrder );

				switch ( columnInfo.ReleaseType )
				{
				case DPSReleaseTypes.ReleaseUsingGate:
					// need to enable all components of the PosterLP while releasing.
					PosterLPHelper.SetAllPosterLPsNotReleasing();
					ClearButtonAlarm( nOrder, columnInfo );
					break;
				case DPSReleaseTypes.ReleaseUsingTransition:
					// Order could be in the waitingApproval state instead of waitingRelease state, need to approve first to transition.
					if ( order.WaitingApproval )
					{
						MyController.ApproveOrder( nOrder );
					}
					else
					{
						MyController.TransitionOrder( nOrder, columnInfo );
					}
					break;
				case DPSReleaseTypes.CanvasPrintRelease:
					MyController.TransitionOrder( nOrder, columnInfo );
					break;
				case DPSReleaseTypes.ReleaseForEdit:
					MyController.EditOrder( nOrder );
					break;
				}
			}
			catch ( Exception e )
			{
				m_log.LogErr( "Exception occurred while determining whether to release an output device or approve the order for column {0}. {1}", iColumn.ToString(), e.ToString() );
			}
		}

		/// <summary>
		/// Tell the PFW to process the alarm or clear the alarm (will do nothing if the alarm is invalid).
		/// </summary>
		private void ClearButtonAlarm( int selectedOrder, ColumnInfo columnInfo )
		{
			if ( null == columnInfo )
			{
				return;
			}

			// see if the column release was a printer sw released button

			try
			{
				string colName = columnInfo.Name;
				if ( Cfg.GetBool( "DPSManageOrders", "EnablePrinterSwitch", false ) && colName == "LargePrints" )
				{
					KioskMessageBox dlg = new KioskMessageBox();
					dlg.TextColor = Color.FromArgb( 72, 72, 72 );
					dlg.LabelDatabaseKeys = "Common.OK";
					dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
					dlg.BackgroundDatabaseKey = "Dialog.Background.Alert"; // Question w no cancel
					dlg.MessageDatabaseKey = "FormManageOrders.msgSwitchPrinter";
					dlg.TopMost = true;
					dlg.ShowDialog();
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred while handling the possible printer switch message. {0}", ex.ToString() );
			}

			// Return the Alarm Task or clear the Alarm.
			try
			{
				DPSOrderInfo orderInfo = MyController.GetOrderInfo( selectedOrder );
				ALARMOBJECTSLib.IEpxAlarm desiredAlarm = null;

				string sAlarmName = columnInfo.ReleaseAlarm;
				if ( sAlarmName.Length <= 0 )
				{
					// this could be a return alarm or another alarm that must be processed in some special manner
					return;
				}

				foreach ( ALARMOBJECTSLib.IEpxAlarm alarm in MyController.Alarms )
				{
					if ( ( AlarmTask( alarm ).Length > 0 ) && ( !columnInfo.HasTask( AlarmTask( alarm ) ) ) )
					{
						// This alarm cannot be cleared by this column, do not examine its order IDs.
						continue;
					}

					if ( ( AlarmOrderID( alarm ) == orderInfo.OrderID ) && AlarmNumber( alarm ).Equals( sAlarmName ) )
					{
						// found the alarm to clear - settle for the first one found
						desiredAlarm = alarm;
						break;
					}
				}

				if ( null != desiredAlarm )
				{
					MyController.ClearAlarm( desiredAlarm );
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "An error occurred while clearing an alarm. {0}", ex.ToString() );
			}

			RefreshView();
		}

		#endregion

		#endregion

		#region Protected Methods

		/// <summary>
		/// Handle the OnInvalidated event by refreshing the displayed information.
		/// </summary>
		/// <param name="e"></param>
		private bool m_bRefreshingOnInvalidate; // Mono invalidates the form when the refresh hides a row

		protected override void OnInvalidated( System.Windows.Forms.InvalidateEventArgs e )
		{
			if ( !m_bRefreshingOnInvalidate )
			{
				m_bRefreshingOnInvalidate = true;
				try { RefreshView(); }
				finally { m_bRefreshingOnInvalidate = false; }
			}
			base.OnInvalidated( e );
		}

		#endregion

		#region Alarm handlers

		/// <summary>
		/// Get the alarm ID as a string given an IEpxAlarm.
		/// </summary>
		/// <param name="alarm">The alarm with the ID information.</param>
		/// <returns>the alarm's ID string.</returns>
		private string AlarmNumber( ALARMOBJECTSLib.IEpxAlarm alarm )
		{
			string sID = null;
			try
			{
				sID = (string)alarm.get_value( "number" );
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception while getting the alarm ID. {0}", ex.ToString() );
			}
			return sID;
		}

		/// <summary>
		/// Get the order ID held by an alarm as a string given an IEpxAlarm.
		/// </summary>
		/// <param name="alarm">The alarm with the order ID information.</param>
		/// <returns>the order ID contained by the alarm.</returns>
		private int AlarmOrderID( ALARMOBJECTSLib.IEpxAlarm alarm )
		{
			int nOrderID = -1;
			try
			{
				nOrderID = (int)alarm.get_value( ALARM_ORDER_ID_NAME );
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception while getting the alarm order ID. {0}", ex.ToString() );
			}
			return nOrderID;
		}

		/// <summary>
		/// Get the name of the pfw service (if any) that created the alarm.
		/// </summary>
		/// <param name="alarm">The alarm to check.</param>
		/// <returns>The name or an empty string.</returns>
		private string AlarmTask( ALARMOBJECTSLib.IEpxAlarm alarm )
		{
			// empty string means alarm not tied to any PFW task, thus valid for any column
			string sTask = "";
			try
			{
				sTask = (string)alarm.get_value( ALARM_PFW_TASK_NAME );
			}
			catch ( Exception )
			{
			}

			return sTask;
		}

		/// <summary>
		/// Get the description of the printer that created the alarm.
		/// </summary>
		/// <param name="alarm">The alarm to check.</param>
		/// <returns>The description or an empty string.</returns>
		private string AlarmPrinter( ALARMOBJECTSLib.IEpxAlarm alarm )
		{
			// return empty string if error to be consistent with AlarmTask return
			string sPrinter = "";
			try
			{
				sPrinter = (string)alarm.get_value( ALARM_PRINTER_DESC_NAME );
			}
			catch ( Exception ex )
			{
				m_log.LogWarn( "Exception while getting the alarm printer description. {0}", ex.ToString() );
			}

			return sPrinter;
		}

		#endregion



		/// <summary>
		/// Get the controller cast as the specific type needed by this class.
		/// </summary>
		private FormManageOrdersBase.IController MyController
		{
			get
			{
				return (FormManageOrdersBase.IController)base.Controller;
			}
		}




		/// <summary>
		/// Use the column information and the current column starting index to update the column headers and release buttons.
		/// </summary>
		private void SetupColumns()
		{
			try
			{
				for ( int i = 0; i < m_nFulfillmentCols; i++ )
				{
					m_arrLblColumns[i].Visible = false;
					m_arrBtnRelease[i].Visible = false;
					if ( ( i + m_nFirstColumn ) < m_FulfillmentHelper.NumberOfColumns )
					{
						ColumnInfo columnInfo = m_FulfillmentHelper.GetColumnInfo( i + m_nFirstColumn );
						if ( ( null != columnInfo ) && columnInfo.Enabled )
						{
							m_arrLblColumns[i].Visible = true;
							m_arrLblColumns[i].TextDatabaseKey = columnInfo.NeedsMetricTranslation ? MediaSupport.Instance.GetMetricOrEnglishKey( columnInfo.LabelKey ) : columnInfo.LabelKey;
							m_arrLblColumns[i].RefreshBackground();

							bool showRelease = columnInfo.RequiresRelease;
							if ( showRelease )
							{
								// If this column has outputs that need a release check if there is a printer at any
								// of the column's destinations that actually needs release.
								foreach ( KeyValuePair<string, bool> outputEntry in MyController.PrinterReleaseList )
								{
									if ( columnInfo.HasDestination( outputEntry.Key ) )
									{
										// If the printer doesn't need release remove visibility
										showRelease = !outputEntry.Value;
									}
								}
							}
							else
							{
								showRelease = NeedConfirmButtonNotRelease( columnInfo );
							}
							m_arrBtnRelease[i].Visible = showRelease;
							if ( showRelease )
							{
								// distinguish an "editable" col (ReleaseForEdit) depending on the order view
								switch ( columnInfo.ReleaseType )
								{
									case DPSReleaseTypes.ReleaseUsingGate:
										if ( NeedConfirmButtonNotRelease( columnInfo ) )
										{
											m_arrBtnRelease[i].DatabaseKey = "FormManageOrders.btnConfirmMedia";
											m_arrBtnRelease[i].TextDatabaseKey = columnInfo.NeedsMetricTranslation ? MediaSupport.Instance.GetMetricOrEnglishKey( columnInfo.ConfirmLabelKey ) : columnInfo.ConfirmLabelKey;
										}
										else
										{
											m_arrBtnRelease[i].DatabaseKey = "FormManageOrders.btnSmallRelease";
											m_arrBtnRelease[i].TextDatabaseKey = "FormManageOrders.lblRelease";
										}
										break;

									case DPSReleaseTypes.ReleaseForEdit:
										// Update button db key
										m_arrBtnRelease[i].DatabaseKey = "FormManageOrders.btnSmallRelease";
										m_arrBtnRelease[i].TextDatabaseKey = "FormManageOrders.lblEditOrder";
										break;
									default:
										// update buttons to show the packaging small release image all the time as per design specs.
										m_arrBtnRelease[i].DatabaseKey = "FormManageOrders.btnReleaseWithBarcode";

										// set to a space since the barcode image includes the RELEASE text already.
										m_arrBtnRelease[i].TextDatabaseKey = " ";

										// set the name of the package column to be used as the tag for dialog.
										m_arrBtnRelease[i].Name = "btnPackage" + i.ToString();
										break;
								}
							}
						}
					}
				}
			}
			catch ( Exception e )
			{
				m_log.LogErr( "Exception occurred while setting up the columns. {0}", e.ToString() );
			}
		}

		/// <summary>
		/// Update the button/label states and order positions.
		/// </summary>
		protected override void RefreshView()
		{
			if ( !m_bDisplayActive )
			{
				return;
			}

			// time how long the view refresh takes
			DateTime startTime = DateTime.Now;

			base.RefreshView();

			try
			{
				btnDelete.Enabled = m_cSelected.CountSelected > 0;

				int nSelectedOrder = m_cSelected.GetSingleSelectedOrder();
				if ( btnTopQueue.Visible )
				{
					btnTopQueue.Enabled = m_cSelected.CountSelected == 1;
				}
				if ( btnPrintLabel.Visible )
				{
					btnPrintLabel.Enabled = MyController.EnablePrintLabelBtn( nSelectedOrder );
				}
				for ( int i = 0; i < m_nFulfillmentCols; i++ )
				{
					m_arrBtnRelease[i].Enabled = ReleaseButtonEnabled( i );
				}

				btnOrderNumber.Hilighted = false;
				btnName.Hilighted = false;
				btnDate.Hilighted = false;
				btnPriority.Hilighted = false;
				btnPCMSort.Hilighted = false;

				switch ( MyController.SortField )
				{
					case DPSSortFields.SortOrderNumber:
						HilightButton( btnOrderNumber );
						break;

					case DPSSortFields.SortPriority:
						HilightButton( btnPriority );
						if ( m_bAscendingSort )
						{
							btnPriority.Name = "btnPriority_Ascending";
						}
						else
						{
							btnPriority.Name = "btnPriority_Descending";
						}
						break;

					case DPSSortFields.SortName:
						HilightButton( btnName );
						break;

					case DPSSortFields.SortPhoneNumber:
						HilightButton( btnName );
						break;

					case DPSSortFields.SortTime:
						HilightButton( btnDate );
						if ( m_bAscendingSort )
						{
							btnDate.Name = "btnDate_Ascending";
						}
						else
						{
							btnDate.Name = "btnDate_Descending";
						}
						break;

					case DPSSortFields.SortException:
						HilightButton( btnPCMSort );
						break;
				}

				btnScrollLeft.Enabled = ( m_nFirstColumn > 0 );
				btnScrollRight.Enabled = ( ( m_nFirstColumn + m_nFulfillmentCols ) < m_FulfillmentHelper.NumberOfColumns );

				for ( int i = 0; i < m_nDisplayItems; i++ )
				{
					if ( ( i + m_nFirstItem ) < MyController.GetOrderCount() )
					{
						DPSOrderInfo order = null;

						try
						{
							order = MyController.GetOrderInfo( i + m_nFirstItem );
							if ( null == order )
							{
								m_log.LogWarn( "Couldn't get order information for order number = {0}.", i + m_nFirstItem );
								continue;
							}

							if ( order.IsTaskActive( "ReadyPickup" ) )
							{
								// Don't show this order in the active orders queue. It is in
								// the middle of being staged for pickup.
								continue;
							}

							DPSScrollToStates leftState = DPSScrollToStates.DontShow;
							DPSScrollToStates rightState = DPSScrollToStates.DontShow;

							try
							{
								// Determine the fulfillment state of this order for each of its tasks
								// and update the column display appropriately.
								for ( int j = 0; j < m_FulfillmentHelper.NumberOfColumns; j++ )
								{
									ColumnInfo columnInfo = m_FulfillmentHelper.GetColumnInfo( j );

									bool bDVDCreationIssue = false;

									// determine if we have a possible unreleased DVD order
									GenericStatusInfo status = MyController.GetGenericStatus( order.OrderID, EPXORDERSTATUSLib.EpxGenericEventComponent.GenericNetworkTest );
									if ( ( null != status ) && ( EPXORDERSTATUSLib.EpxGenericEvents.GenericResultFail == status.GenericEvent ) )
									{
										bDVDCreationIssue = true;
									}

									// the started DVD order is a special case - we have to show progress despite the fact that this device
									// would be marked COMPLETE - we set the flag here so the IsTaskComplete will be true
									if ( order.OrderID == MyController.StartedDVDOrderID )
									{
										bDVDCreationIssue = true;
									}

									DPSFulfillmentIconStates state = DPSFulfillmentIconStates.TaskUnassigned;

									Hashtable columnTasks = order.Tasks;

									if ( IsColumnDestinationForOrder( order, columnInfo ) )
									{
										state = columnInfo.GetIconState( columnTasks, bDVDCreationIssue );
									}

									// If the session has gone to the waiting for release state then
									// check to see if the column the session is in is in a state that
									// can make it happen.
									if ( IsOrderWaitingRelease( order, columnInfo ) )
									{
										state = DPSFulfillmentIconStates.WaitingRelease;
									}

									// Keep track of states which show the paging arrows for when the
									// columns are moved left or right.
									if ( j < m_nFirstColumn )
									{
										if ( DPSScrollToStates.DontShow == leftState )
										{
											leftState = DPSScrollToStates.NoScroll;
										}
										if ( leftState == DPSScrollToStates.ScrollToRelease )
										{
											continue;
										}
										switch ( state )
										{
											case DPSFulfillmentIconStates.WaitingRelease:
												leftState = DPSScrollToStates.ScrollToRelease;
												break;

											case DPSFulfillmentIconStates.TaskComplete:
											case DPSFulfillmentIconStates.TaskActive:
											case DPSFulfillmentIconStates.TaskPaused:
											case DPSFulfillmentIconStates.TaskRetest:
											case DPSFulfillmentIconStates.TaskWaiting:
												leftState = DPSScrollToStates.ScrollToTask;
												break;
										}
										continue;
									}
									else if ( j >= ( m_nFirstColumn + m_nFulfillmentCols ) )
									{
										if ( DPSScrollToStates.DontShow == rightState )
										{
											rightState = DPSScrollToStates.NoScroll;
										}
										if ( rightState == DPSScrollToStates.ScrollToRelease )
										{
											continue;
										}
										switch ( state )
										{
											case DPSFulfillmentIconStates.WaitingRelease:
												rightState = DPSScrollToStates.ScrollToRelease;
												break;

											case DPSFulfillmentIconStates.TaskComplete:
											case DPSFulfillmentIconStates.TaskActive:
											case DPSFulfillmentIconStates.TaskPaused:
											case DPSFulfillmentIconStates.TaskRetest:
											case DPSFulfillmentIconStates.TaskWaiting:
												rightState = DPSScrollToStates.ScrollToTask;
												break;
										}
										continue;
									}

									// Check if the output device for the column is paused if the column state is TaskActive.
									if ( ( DPSFulfillmentIconStates.TaskActive == state ) && IsOutputPaused( order, columnInfo ) )
									{
										state = DPSFulfillmentIconStates.PausedDevice;
									}

									// Check for the inactive order state
									if ( ( order.OrderNotStarted ) && ( DPSFulfillmentIconStates.TaskWaiting == state ) )
									{
										string stateIcon = Cfg.GetString( "DPSManageOrders", "InactiveOrderIcon", "" );
										if ( stateIcon.Equals( "PausedOrder" ) )
										{
											state = DPSFulfillmentIconStates.PausedOrder;
										}
										else if ( stateIcon.Equals( "PausedDevice" ) )
										{
											state = DPSFulfillmentIconStates.PausedDevice;
										}
									}

									m_arrListItems[i].SetIconState( j - m_nFirstColumn, state, order.GetExceptionStatus( SetupPCMHelper.EnablePromisedTime ) );

									if ( IsColumnDestinationForOrder( order, columnInfo ) )
									{
										DisplayTaskLabel( i, order, j - m_nFirstColumn );
									}
									else
									{
										m_arrListItems[i].SetIconLabel( j - m_nFirstColumn, "" );
									}
								}

								// remove the icons for any columns that will never be used because
								// they are at the end of the columns that are visible, yet because
								// of scrolling need to appear off screen until scrolling occurs
								for ( int j = m_FulfillmentHelper.NumberOfColumns - m_nFirstColumn; j < m_nFulfillmentCols; j++ )
								{
									m_arrListItems[i].SetIconState( j, DPSFulfillmentIconStates.TaskUnassigned, DPSExceptionStatus.OrderOK );
									m_arrListItems[i].SetIconLabel( j, "" );
								}
							}
							catch ( Exception ex )
							{
								m_log.LogErr( "Exception occurred while determining the current tasks for order with id {0}. {1}", order.OrderID, ex.ToString() );
							}
							m_arrListItems[i].LeftScrollState = leftState;
							m_arrListItems[i].RightScrollState = rightState;

							m_arrListItems[i].Visible = true;
						}
						catch ( Exception ex )
						{
							m_log.LogErr( "An error occurred while getting the data for an order list item,  order id = {0}. {1}", (order != null ? (object)order.OrderNumber : i + m_nFirstItem), ex.ToString() );
						}
					}
				}
			}
			catch ( Exception e )
			{
				m_log.LogErr( "An error occurred while refreshing the manage orders form. {0}", e.ToString() );
			}

			TimeSpan seconds = DateTime.Now - startTime;
			Trace.WriteLine( string.Format( "Active Orders: RefreshView took {0} seconds.", seconds.TotalSeconds ) );
		}

		/// <summary>
		/// Update the progress information being displayed in light of pending progress updates. The display will be updated
		/// for up to m_nDisplayItems at a time as there is no sense in displaying the settings for sessions which are not
		/// currently being displayed.
		/// </summary>
		protected override void DisplayProgressUpdates()
		{
			try
			{
				for ( int i = 0; i < m_nDisplayItems; i++ )
				{
					if ( ( i + m_nFirstItem ) >= MyController.GetOrderCount() )
					{
						break;
					}
					DPSOrderInfo order = null;

					order = MyController.GetOrderInfo( i + m_nFirstItem );

					if ( null == order )
					{
						m_log.LogWarn( "Couldn't get order information for order number = {0}.", i + m_nFirstItem );
						continue;
					}

					if ( order.ProgressUpdated )
					{
						for ( int j = 0; j < m_nFulfillmentCols; j++ )
						{
							if ( ( j + m_nFirstColumn ) < m_FulfillmentHelper.NumberOfColumns )
							{
								DisplayTaskLabel( i, order, j );
							}
						}
					}
				}
				MyController.GetOrders().ProgressUpdated = false;
			}
			catch ( Exception e )
			{
				m_log.LogErr( "Exception occurred while updating the displayed progress. {0}", e.ToString() );
			}
		}

		private void DisplayTaskLabel( int nRow, DPSOrderInfo order, int nColumn )
		{
			try
			{
				ColumnInfo columnInfo = m_FulfillmentHelper.GetColumnInfo( nColumn + m_nFirstColumn );
				if ( !IsColumnDestinationForOrder( order, columnInfo ) )
				{
					// There is no destination to show the progress at.
					m_arrListItems[nRow].SetIconLabel( nColumn, "" );
					return;
				}

				string label = MyController.GetOutputLocation( order, columnInfo );
				if ( label.Length > 0 )
				{
					label += "\n";
				}
				if ( columnInfo.DisplayProgress && !IsOrderWaitingRelease( order, columnInfo ) )
				{
					for ( int z = 0; z < columnInfo.NumberOfTasks; z++ )
					{
						if ( order.Tasks.ContainsKey( ( (TaskInfo)columnInfo.Tasks[z] ).m_strTaskName ) )
						{
							DPSOrderTaskInfo epxTaskInfo = (DPSOrderTaskInfo)order.Tasks[( (TaskInfo)columnInfo.Tasks[z] ).m_strTaskName];
							if ( ( EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStateCompleted != epxTaskInfo.State ) &&
								( EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStateFailedPostProcess != epxTaskInfo.State ) )
							{
								string sProgress = "";
								if ( epxTaskInfo.UsingPercent && ( epxTaskInfo.PercentComplete > 0 ) )
								{
									sProgress = LocalizeProgressString( epxTaskInfo.PercentComplete );
								}
								else if ( !epxTaskInfo.UsingPercent && ( epxTaskInfo.PartsComplete > 0 ) && ( epxTaskInfo.PartsTotal > 0 ) )
								{
									sProgress = LocalizeProgressString( epxTaskInfo.PartsComplete, epxTaskInfo.PartsTotal );
								}

								if ( sProgress.Length > 0 )
								{
									label += sProgress;
									break;
								}
							}
						}
					}
				}
				m_arrListItems[nRow].SetIconLabel( nColumn, label );
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred while displaying the label for the icon in column {0} for order with ID {1}. {2}", nColumn.ToString(), order.OrderID.ToString(), ex.ToString() );
			}
		}

		/// <summary>
		/// Localize a progress string based on its content and a few configuration string database keys.
		/// </summary>
		/// <param name="nPercent">The text describing progress</param>
		/// <returns>returns the localized progress string.</returns>
		private string LocalizeProgressString( int nPercent )
		{
			string sLocalizedProgress = "";

			try
			{
				if ( ( nPercent > 0 ) && ( nPercent < 100 ) )
				{
					// Markup the string with the percent sign
					string sPercentFormatString = MediaSupport.Instance.GetTextString( "FormManageOrders.PercentSign" );
					sLocalizedProgress = nPercent.ToString() + sPercentFormatString;
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred while localizing a progress string. {0}", ex.ToString() );
				sLocalizedProgress = "";
			}

			return sLocalizedProgress;
		}

		/// <summary>
		/// Localize a progress string based on its content and a few configuration string database keys.
		/// </summary>
		/// <param name="nCompleted">The amount completed so far</param>
		/// <param name="nTotal">The total amount</param>
		/// <returns>returns the localized progress string.</returns>
		private string LocalizeProgressString( int nCompleted, int nTotal )
		{
			string sLocalizedProgress = "";

			try
			{
				if ( ( nCompleted > 0 ) && ( nCompleted < nTotal ) )
				{
					// Markup the string with the x of y format string
					string sXofYFormatString = MediaSupport.Instance.GetTextString( "FormManageOrders.XOutOfYFormat" );
					sLocalizedProgress = string.Format( sXofYFormatString, nCompleted.ToString(), nTotal.ToString() );
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred while localizing a progress string. {0}", ex.ToString() );
				sLocalizedProgress = "";
			}

			return sLocalizedProgress;
		}

		/// <summary>
		/// Determine if the supplied order may have any tasks on the supplied column's destination(s).
		/// </summary>
		/// <param name="order">The order to check for destinations.</param>
		/// <param name="columnInfo">The column holding the destination(s) to check.</param>
		/// <returns>A boolean informing whether or not the order may have tasks on the column.</returns>
		private bool IsColumnDestinationForOrder( DPSOrderInfo order, ColumnInfo columnInfo )
		{
			bool bMayBeInColumn = true;
			try
			{
				if ( columnInfo.NumberOfDestinations > 0 )
				{
					bMayBeInColumn = false;
					for ( int i = 0; i < order.Products.Count; i++ )
					{
						if ( columnInfo.HasDestination( ( (DPSProductInfo)order.Products[i] ).Destination ) )
						{
							bMayBeInColumn = true;
						}
					}
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred while determining whether or not this column has a destination that matches a destination for this order id = {0}. {1}", order, ex.ToString() );
			}
			return bMayBeInColumn;
		}

		/// <summary>
		/// Determine if the supplied order may have any tasks held up by having an output device paused that is one of the destinations
		/// in the supplied column's destinations.
		/// </summary>
		/// <param name="order">The order to check for destinations.</param>
		/// <param name="columnInfo">The column holding the destination(s) to check.</param>
		/// <returns>A boolean informing whether or not the order may have a paused task on the column.</returns>
		private bool IsOutputPaused( DPSOrderInfo order, ColumnInfo columnInfo )
		{
			try
			{
				for ( int i = 0; i < order.Products.Count; i++ )
				{
					DPSProductInfo productInfo = (DPSProductInfo)order.Products[i];
					if ( columnInfo.HasDestination( productInfo.Destination ) && MyController.IsOutputDevicePaused( productInfo.Destination ) )
					{
						return true;
					}
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred while determining the output device of an order with id {0}. {1}", order.OrderID, ex.ToString() );
			}
			return false;
		}

		/// <summary>
		/// Determine if the order is waiting on release by an external device.  This release can be hold and continue (Release Printing),
		/// or hold and finish (finish alarms).
		/// </summary>
		/// <param name="orderInfo">The order to check</param>
		/// <param name="columnInfo">The column being examined for a release.</param>
		/// <returns>whether or not the order is waiting on release.</returns>
		private bool IsOrderWaitingRelease( DPSOrderInfo orderInfo, ColumnInfo columnInfo )
		{
			if ( ( null == orderInfo ) || ( null == columnInfo ) )
			{
				return false;
			}

			try
			{
				if ( 0 >= MyController.Alarms.Count )
				{
					return false;
				}

				string printer;
				foreach ( ALARMOBJECTSLib.IEpxAlarm alarm in MyController.Alarms )
				{
					if ( orderInfo.OrderID == AlarmOrderID( alarm ) )
					{
						if ( AlarmTask( alarm ).Length > 0 )
						{
							if ( !columnInfo.HasTask( AlarmTask( alarm ) ) )
							{
								// This alarm cannot release via this column, do not examine its order IDs.
								continue;
							}
							else
							{
								// 	   Get the printer description
								printer = AlarmPrinter( alarm );
								//
								//	 	   If this printer does not have a Printer Release column in Active Orders 
								// 	   then don't return a releasable alarm
								//
								if( !MyController.PrinterNeedsRelease( printer ) )
								{
									return false;
								}
							}
						}

						if ( AlarmNumber( alarm ).Equals( columnInfo.ReleaseAlarm ) )
						{
							// Found the alarm that releases this column.
							return true;
						}
					}
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred while checking for a release alarms for order {0} in column {1}.  {2}", orderInfo.OrderID, columnInfo.Name, ex.ToString() );
			}
			return false;
		}

		/// <summary>
		/// Determine if the release button for the column contained in the m_arrBtnRelease array at iRelease index being displayed
		/// should be enabled and visible.  The button may have been for switching the poster media type ( or cancelling at which
		/// it may show the button after showing a request to compensate large canvases being printed on 42 inch paper),
		/// for the output of the PFW manual task, or for opening an order in the details view only - without doing any fulfillment
		/// task transitions.
		/// </summary>
		/// <param name="iRelease">The index of the button to check.</param>
		/// <returns>Whether or not the button should be enabled/visible.</returns>
		private bool ReleaseButtonEnabled( int iRelease )
		{
			try
			{
				ColumnInfo columnInfo = m_FulfillmentHelper.GetColumnInfo( iRelease + m_nFirstColumn );
				if ( null == columnInfo )
				{
					return false;
				}

				if ( NeedConfirmButtonNotRelease( columnInfo ) )
				{
					// Show the release button for poster column
					m_arrBtnRelease[iRelease].Visible = true;
					m_arrBtnRelease[iRelease].DatabaseKey = "FormManageOrders.btnConfirmMedia";
					m_arrBtnRelease[iRelease].TextDatabaseKey = columnInfo.NeedsMetricTranslation
						? MediaSupport.Instance.GetMetricOrEnglishKey(columnInfo.ConfirmLabelKey)
						: columnInfo.ConfirmLabelKey;
					bool bEnabled = true;

					for ( int c = 0; c < m_FulfillmentHelper.NumberOfColumns; c++ )
					{
						ColumnInfo curCol = m_FulfillmentHelper.GetColumnInfo( c );
						if ( ( null != curCol.PosterLP ) && ( curCol.PosterLP.Length > 0 ) )
						{
							for ( int i = 0; i < MyController.GetOrderCount(); i++ )
							{
								DPSOrderInfo order = MyController.GetOrderInfo( i );
								if ( null != order )
								{
									bool bQueued = false;
									bool bActive = false;

									GetOrderPrintingState( order, curCol, out bQueued, out bActive );
									if ( bActive )
									{
										bEnabled = false;
									}
								}
							}
						}
					}
					return bEnabled;
				}
				else
				{
					if ( "FormManageOrders.btnConfirmMedia" == m_arrBtnRelease[iRelease].DatabaseKey )
					{
						// we've transitioned from the poster release button to something else, restore the labels
						m_arrBtnRelease[iRelease].DatabaseKey = "FormManageOrders.btnSmallRelease";
						m_arrBtnRelease[iRelease].TextDatabaseKey = "FormManageOrders.lblRelease";

						// force all PosterLPs to be non-releasing since we don't want any hanging around
						PosterLPHelper.SetAllPosterLPsNotReleasing();

						// check if this column is released through a gate
						m_arrBtnRelease[iRelease].Visible = ( columnInfo.ReleaseType == DPSReleaseTypes.ReleaseUsingGate );
					}
				}

				// We need an order selected
				int selectedOrder = m_cSelected.GetSingleSelectedOrder();
				if ( selectedOrder < 0 )
				{
					return false;
				}
				DPSOrderInfo orderInfo = MyController.GetOrderInfo( selectedOrder );
				if ( null == orderInfo )
				{
					return false;
				}

				if ( !columnInfo.RequiresRelease )
				{
					return false;
				}

				// If the release relies on an alarm then see if the selected order has such
				// an alarm.
				if ( columnInfo.ReleaseAlarm.Length > 0 )
				{
					return IsOrderWaitingRelease( orderInfo, columnInfo );
				}

				// The release may be the result of a task which needs to be performed by an operator.
				if ( ( DPSReleaseTypes.ReleaseUsingTransition == columnInfo.ReleaseType ) && orderInfo.WaitingApproval )
				{
					return true;
				}

				LABMANAGERSERVICELib.RpLmFulfillmentStep stepFulfillment = LABMANAGERSERVICELib.RpLmFulfillmentStep.kRpLmFulfillmentStepNone;
				LABMANAGERSERVICELib.RpLmFulfillmentState stateFulfillment = LABMANAGERSERVICELib.RpLmFulfillmentState.kRpLmFulfillmentStateNone;
				if ( MyController.FindTransition( orderInfo, columnInfo, out stepFulfillment, out stateFulfillment ) )
				{
					return true;
				}

				// If the column has a task -"DLSFilmScanning", check its state
				if ( columnInfo.HasTask( "DLSFilmScanning" ) )
				{
					Hashtable tasks = orderInfo.Tasks;
					foreach ( DictionaryEntry datum in tasks )
					{
						DPSOrderTaskInfo epxTaskInfo = (DPSOrderTaskInfo)datum.Value;
						if ( epxTaskInfo.Name.Equals( "DLSFilmScanning" ) )
						{
							if ( ( EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStatePaused == epxTaskInfo.State ) ||
								( EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStateWaitingPost == epxTaskInfo.State ) ||
								( EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStateFailedPostProcess == epxTaskInfo.State ) )
							{
								return true;
							}
						}
					}
				}
			}
			catch ( Exception e )
			{
				m_log.LogErr( "An error occurred while determining whether or not to enable the Release button. {0}\nButton: {1}", e.ToString(), iRelease );
			}
			return false;
		}

		/// <summary>
		/// Determine if the supplied column should use the button being used for releasing output for displaying a button
		/// which informs the KIOSK operator about media confusion when a mix of 24 and 42 canvases are about to be printed.
		/// </summary>
		/// <param name="columnInfo">The column with the poster devices to check.</param>
		/// <returns>Whether or not this button is for displaying the poster paper confirm type prompts.</returns>
		private bool NeedConfirmButtonNotRelease( ColumnInfo columnInfo )
		{
			try
			{
				// Does this column consists of poster release
				if ( ( null == columnInfo.PosterLP ) || ( columnInfo.PosterLP.Length <= 0 ) )
				{
					return false;
				}

				// check if we can revert to the SMALL button based on printer config
				bool bShowConfirmButton = false;
				if ( PosterLPHelper.HowManyPosterColumns > 1 )
				{
					bShowConfirmButton = true;
				}
				if ( MyController.PromptForMediaSize( columnInfo ) )
				{
					bShowConfirmButton = true;
				}

				if ( !bShowConfirmButton )
				{
					return false;
				}

				// determine if we have some in printing
				bool hasQueued = false;
				bool hasActive = false;

				// Check which orders have posters yet to be printed.
				for ( int i = 0; i < MyController.GetOrderCount(); i++ )
				{
					// For waiting release and waiting approval orders check for poster tasks
					//		 Get the state of the printing task for this order
					DPSOrderInfo order = MyController.GetOrderInfo( i );
					if ( null != order )
					{
						bool bQueued = false;
						bool bActive = false;

						GetOrderPrintingState( order, columnInfo, out bQueued, out bActive );

						// If the print state is waiting on printer or in the queue then it is active.
						if ( bQueued )
						{
							hasQueued = true;
						}

						if ( bActive )
						{
							hasActive = true;
						}
					}
				}

				//
				// Should be button for media swap depending on whether there is an
				// order queued or active on the poster device
				//
				return hasQueued && ( !hasActive );
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred while determining whether or not a column needs a poster media confirm button. {0}", ex.ToString() );
			}
			return false;
		}

		/// <summary>
		/// Determine if the supplied order has a poster printing job which is actively about to print, or is currently printing/being prepared for printing.
		/// </summary>
		/// <param name="order">The order to check.</param>
		/// <param name="columnInfo">The column holding the tasks to check.</param>
		/// <param name="bQueued">Whether or not the order has a printing task which is in the queue - waiting on its turn to get printed.</param>
		/// <param name="bActive">Whether or not the order has a printing task which is actively printing/being prepared for printing, or is 
		/// actively still on the order and actively waiting to be released/approved.  A poster LP will not release while an order is queued,
		/// although it is possible for the poster LP to hold up printing jobs if there is an order waiting here and orders sequenced behind
		/// ones which need changes to the poster software's media view before they can be printed.</param>
		private void GetOrderPrintingState( DPSOrderInfo order, ColumnInfo columnInfo, out bool bQueued, out bool bActive )
		{
			bQueued = false;
			bActive = false;

			try
			{
				DPSOrderTaskInfo taskPrint = null;
				bool bActiveWaitTask = false;
				bool bInactiveWaitTask = false;

				for ( int j = 0; j < columnInfo.Tasks.Count; j++ )
				{
					TaskInfo pfwTask = (TaskInfo)columnInfo.Tasks[j];

					if ( order.Tasks.ContainsKey( pfwTask.m_strTaskName ) )
					{
						taskPrint = (DPSOrderTaskInfo)order.Tasks[pfwTask.m_strTaskName];
					}

					if ( null != taskPrint )
					{
						// Find any PrintAll task
						if ( taskPrint.Name.StartsWith( "PrintAll" ) )
						{
							switch ( taskPrint.State )
							{
								case EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStateWaiting:
									break;

								case EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStateWaitingOnThread:
									// This printing task has been acked up to the PFW by the OrderHoldWorker.
									// Regardless of whether or not this is the finishing release task or a prep
									// task, this order has something to do with releasing the poster device.
									bQueued = true;
									break;

								case EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStateActive:
									// While active the print task is printing or its preparing for initial printing.
									bActive = true;
									break;

								case EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStateCompleted:
									bActiveWaitTask = true;
									break;
							}
						} // find any print all task
						else if ( taskPrint.Name.StartsWith( "Wait" ) )
						{
							switch ( taskPrint.State )
							{
								case EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStateWaitingOnThread:
									bActive = true;
									break;

								case EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStateActive:
									bActive = true;
									break;

								case EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStateWaiting:
									bInactiveWaitTask = true;
									break;
							} // find any wait task
						}

					}
				}
				if ( bInactiveWaitTask )
				{
					// If the printing has completed while a wait task is still pending then the poster
					// device must be held up waiting for something else, such as other print jobs to
					// change its media size.
					if ( bActiveWaitTask )
					{
						bActive = true;
					}
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "Exception occurred while getting the state of the printing tasks for order with ID = {0}. {1}", order.OrderID, ex.ToString() );
			}
		}

		/// <summary>
		/// Handles the gating alarm - initializes the alarm or clears it if the alarm not meant to appear in Manage Orders.
		/// An alarm is kept only for orders in the active queue when its number is one of the finish alarms and also
		/// designates a column which requires release.  All other alarms are cleared automatically.
		/// </summary>
		/// <param name="alarmObject">The alarm to initialize.</param>
		private void HandleGatingAlarm( ALARMOBJECTSLib.IEpxAlarm alarmObject )
		{
			if ( null == alarmObject )
			{
				return;
			}

			bool orderInActiveQ = false;
			bool bAlarmNeedsFinish = false;
			bool bAlarmNeedsRelease = false;

			try
			{
				DPSOrderInfo ActiveOrder = MyController.GetActiveOrderInfoByID( AlarmOrderID( alarmObject ) );
				if ( null != ActiveOrder )
				{
					orderInActiveQ = true;
				}
				string sAlarmNum = AlarmNumber( alarmObject );

				// If print data finishes, or all prints are finished, or a CD or DVD order just finished
				if ( ( _FINISH_PRINTS_ID.Equals( sAlarmNum ) ) || ( _FINISH_CD_ID.Equals( sAlarmNum ) ) || ( _FINISH_DVD_ID.Equals( sAlarmNum ) ) || ( _FINISH_ALLPRINTS_ID.Equals( sAlarmNum ) ) )
				{
					bAlarmNeedsFinish = true;
				}

				ColumnInfo alarmColumn = null;

				for ( int i = 0; i < m_FulfillmentHelper.NumberOfColumns; i++ )
				{
					ColumnInfo columnInfo = m_FulfillmentHelper.GetColumnInfo( i );

					if ( columnInfo.ReleaseAlarm == sAlarmNum )
					{
						// If the alarm has a specific task, make sure the task is found in the specified column or skip this column
						if ( AlarmTask( alarmObject ).Length > 0 )
						{
							if ( !columnInfo.HasTask( AlarmTask( alarmObject ) ) )
							{
								// This alarm is designated to transition this task. Do not assume it can release fulfillment from this
								// column if it does not have this alarm.
								continue;
							}

							string printer = AlarmPrinter( alarmObject );
							// If this printer does not have a Printer Release column in Active Orders 
							// then don't return a releasable alarm
							if( !MyController.PrinterNeedsRelease( printer ) )
							{
								// this alarm is not releasable from Active Orders
								// so leave it alone
								break;
							}
						}

						// Found the column this alarm's number is designated to release.
						alarmColumn = columnInfo;
						break;
					}
				}

				// if we found a column designated by this alarm to release fulfillment and that colum requires release for this order,
				// remember this alarm indicated it needs release
				if ( ( null != alarmColumn ) && ( alarmColumn.RequiresRelease ) )
				{
					// We don't need to check if the column requires release for a certain order.  GetReleaseAlarmCount checks the order.
					bAlarmNeedsRelease = true;
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "An error occurred while determining whether or not to hold the alarm. {0}", ex.ToString() );
			}

			try
			{
				if ( orderInActiveQ && bAlarmNeedsRelease && bAlarmNeedsFinish )
				{
					// show the alarm, allowing UI to be changed before it is removed, either by scripting, or the button press
					MyController.Alarms.Add( alarmObject );
					Trace.WriteLine( string.Format( "HandleGatingAlarm - Alarm added: Alarm number {0}, order ID {1}, task {2}", AlarmNumber( alarmObject ), AlarmOrderID( alarmObject ).ToString(), AlarmTask( alarmObject ) ) );
					m_log.LogInfo( "HandleGatingAlarm - Alarm added: Alarm number {0}, order ID {1}, task {2}", AlarmNumber( alarmObject ), AlarmOrderID( alarmObject ).ToString(), AlarmTask( alarmObject ) );
				}
				else
				{
					// Tell the PFW to continue or just clear the alarm.
					MyController.ClearAlarm( alarmObject );
					Trace.WriteLine( string.Format( "HandleGatingAlarm - Alarm cleared automatically: Alarm number {0}, order ID {1}, task {2}.", AlarmNumber( alarmObject ), AlarmOrderID( alarmObject ).ToString(), AlarmTask( alarmObject ) ) );
					m_log.LogInfo( "HandleGatingAlarm - Alarm cleared automatically: Alarm number {0}, order ID {1}, task {2}.", AlarmNumber( alarmObject ), AlarmOrderID( alarmObject ).ToString(), AlarmTask( alarmObject ) );
					alarmObject = null;
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "An error occurred while handling a print gate alarm. {0}", ex.ToString() );
			}

			// now will be a good time to update the order state display since the alarm list has changed
			RefreshView();
		}
		/// if requested by config setting, check for any paused orders that should be resumed at startup
		private void checkForPausedOrders()
		{
			try
			{
				if ( !m_bCheckedForPausedOrders &&
					Cfg.GetBool( "DPSManageOrders", "ResumePausedAtStarup", false ) )
				{
					// set flag indicating we've check for paused orders at startup
					m_bCheckedForPausedOrders = true;

					// check for paused orders and resume any that aren't waiting for something
					OrderStatusHelper.Instance.CheckResumePausedOrders();
				}
			}
			catch ( Exception ex )
			{
				m_log.LogErr( "checkForPausedOrders: {0}", ex.ToString() );
			}
		}
	}
}

/// Reinstate the CA1812 warning
#pragma warning restore 1812
