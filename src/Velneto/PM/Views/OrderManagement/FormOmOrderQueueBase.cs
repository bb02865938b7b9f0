/*
 * Shows the controller's order list six orders per page on a kiosk form, lets the operator select
 * orders and run up to four task actions on them, and keeps the page current with a periodic
 * refresh timer. All order data, task button visibility and enablement, and the actions themselves
 * come from an IController taken from the form's Controller, or from a DummyController in debug
 * mode when there is none; the form itself keeps only paging and selection state.
 * KioskViewActivated must run first: it restores the page and selection from the controller, draws
 * the page and starts the timer. Every later page redraw goes through RefreshOrderData and
 * RefreshView. Selections are absolute list indices shared by paging, select and deselect, the
 * task handlers and the detail and error views. View XML attributes set the text and icon keys,
 * refresh interval, field lengths, confirmation and which panels show.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.OrderManagementSupport;
using Velneto.PM.GUIComponents;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.OrderManagement
{
	/// <summary>
	/// Kiosk form that other queue views can extend: _arrJobGroupList, the first task button and
	/// label and the first column label are protected, while everything else is driven through the
	/// IController contract.
	/// </summary>
	public class FormOmOrderQueueBase : Microsoft.ApplicationBlocks.UIProcess.KioskFormBase,IKioskViewTransition, IKioskActionSettings, INavigationPanelReflectionSettings
	{
		private System.ComponentModel.Container components = null;
		private static string myFormName = "FormOmOrderQueueBase";
		/// <summary>
		/// Created in the constructor before LoadFromViewXml, because that method logs any parse
		/// failure through it.
		/// </summary>
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		/// <summary>
		/// Number of order rows per page. It must equal the six OmJobGroupCtrl slots in
		/// _arrJobGroupList, since RefreshView indexes that array up to this value. It also sets
		/// the paging step and the start-page calculation.
		/// </summary>
		static int NUM_DISPLAY_PER_PAGE = 6;
		/// <summary>
		/// Default refresh interval in seconds, used unless the view XML gives
		/// RefreshTimeInSeconds.
		/// </summary>
		static int DEF_SEC_TO_REFRESH   = 10;
		/// <summary>
		/// Default text-database keys for the headings, column labels, task button labels and task
		/// icons; each can be overridden by a matching view XML attribute in LoadFromViewXml.
		/// </summary>
		static string DEF_QLIST_HEAD_TEXT_KEY = "FormOmOrderQueueBase.QueueListHeading";
		static string DEF_QLIST_COL1_TEXT_KEY = "FormOmOrderQueueBase.QueueListCol1Label";
		static string DEF_QLIST_COL2_TEXT_KEY = "FormOmOrderQueueBase.QueueListCol2Label";
		static string DEF_QLIST_COL3_TEXT_KEY = "FormOmOrderQueueBase.QueueListCol3Label";
		static string DEF_QLIST_COL4_TEXT_KEY = "FormOmOrderQueueBase.QueueListCol4Label";
		static string DEF_QLIST_COL5_TEXT_KEY = "FormOmOrderQueueBase.QueueListCol5Label";
		static string DEF_TLIST_HEAD_TEXT_KEY = "FormOmOrderQueueBase.TaskListHeading";
		static string DEF_TLIST_BUT1_TEXT_KEY = "FormOmOrderQueueBase.TaskListButton1Label";
		static string DEF_TLIST_BUT2_TEXT_KEY = "FormOmOrderQueueBase.TaskListButton2Label";
		static string DEF_TLIST_BUT3_TEXT_KEY = "FormOmOrderQueueBase.TaskListButton3Label";
		static string DEF_TLIST_BUT4_TEXT_KEY = "FormOmOrderQueueBase.TaskListButton4Label";
		static string DEF_TLIST_BUT1_ICON_KEY = "FormOmOrderQueueBase.Release";
		static string DEF_TLIST_BUT2_ICON_KEY = "FormOmOrderQueueBase.Delete";
		static string DEF_TLIST_BUT3_ICON_KEY = "FormOmOrderQueueBase.Hold";
		static string DEF_TLIST_BUT4_ICON_KEY = "FormOmOrderQueueBase.TimedRelease";
		/// <summary>
		/// Default keys for the range and selected-count texts; they are substitution templates
		/// filled with numbers by setOrderRangeLabel and setOrdersSelectedLabel.
		/// </summary>
		static string DEF_QLIST_RANGE_TEXT_KEY 	= "FormOmOrderQueueBase.OrderRange";
		static string DEF_QLIST_SELECTED_TEXT_KEY = "FormOmOrderQueueBase.OrdersSelected";

		/// <summary>
		/// Controller with fixed answers, used by MyController in debug mode when no real
		/// controller is attached. It reports zero orders, so every row slot stays hidden. It also
		/// returns a null current selection, so the form starts with an empty list.
		/// </summary>
		public class DummyController : KioskFormController, IController {

			public DummyController( Navigator navigator ) : base(navigator) { }
			public 				  void EnteringForm()        { }
			public ViewChange   ShouldShowForm()               { return ViewChange.Stay; }
			public                bool TaskButtonVisible(int buttonNumber ) { return true; }
			public                string TaskButtonAuditMessage(int buttonNumber, ArrayList selectedOrders)    { return ""; }
			public                void TaskButtonPressed(int buttonNumber, ArrayList selectedOrders){ }
			public override       void HandlePrevious()         { }
			public override       bool HandleStartOver()       { return true; }
			public                bool IsPreviousVisible()     { return true; }
			public                void ShowOrderDetails(int idx, ArrayList list) { }
			public                int GetOrderCount()          { return 0; }
			public                int GetOrderId(int idx) 	   { return 0; }
			public		    	  string GetFormattedOrderId(int idx) 	{return "1-0001"; } 
			public                bool AnyThermalProducts(int idx) { return true; }
			public                bool AnyLabProducts(int idx) { return true; }
			public                bool AnyCDProducts(int idx) { return true; }
			public                bool AnyDVDProducts(int idx) { return true; }
			public                bool AnyUSBProducts (int idx) { return true; }
			public                bool AnyFloppyProducts(int idx) { return true; }
			public                bool AnyHardDiskProducts(int idx) { return true; }
			public                bool AnyAPEXProducts(int idx) { return true; }
			public                bool AnyHubProducts(int idx) { return true; }	
			public		  string GetOutputTotalProdcutDetails(int idx) 	{return "FourBySiX"; } 
			public		     int GetOutputTotalProdcutCount(int idx) 	{return 1; } 
			public 	     DateTime GetOrderCreateDate(int idx) 			{ return new DateTime(); }
			public               string GetFormattedOrderCreateDate(int idx)	{ return "01/01/01"; }
			public		     string GetOrderNumber(int idx) 				{ return "1"; }
			public		     string GetOrderClaimNumber(int idx) 			{ return "1"; }
			public		     string GetOrderStatusTag(int idx) 				{ return "DonE"; }
			public		       bool IsOrderInError(int idx) 				{ return false; }
			public		     string GetErrorMessage(int idx) 				{ return "ErroR"; }
			public		     System.Drawing.Image  GetOrderThumbnail( int idx )	{return null; }
			public 		       bool IsOrderDetailsButtonVisible( ) 		{ return true; }
			public		       bool IsOrderSelectable(int idx)  { return true; }
			public		       void PrepToExitForStartOver() 	{ }
			public		       void PrepToExitForPrevious()		{ }
			public                  int GetCurrentIndex() 			{ return 0; }
			public         ArrayList  GetCurrentSelectedItems() 		{ return null; }
			public 		       bool TaskButtonEnabled(int buttonNumber, ArrayList selectedList, bool inclusive ) { return true; }
			public 		       bool IsCompletedOrderPrivate(int orderId) { return false; }
			public			 string GetCompletedOrderPin(int orderId) { return ""; }
			public                   int GetIncorrectPinChecks( ) 	{ return 5; }
			public                  void DeleteOrder(ArrayList orderIds) { }
		}
		/// <summary>
		/// Used as a marker: the delete handler asks for a cancel reason only when the controller
		/// implements this interface, tested by cast; this form never calls IsActiveQueueForm.
		/// </summary>
		public      interface IActiveQueueController
		{
			bool IsActiveQueueForm();
		}
		/// <summary>
		/// Contract between this form and its controller. Every idx is an absolute position in the
		/// controller's order list (slot plus m_nFirstItem), never a slot number. buttonNumber runs
		/// from 1 to 4, and the ArrayList arguments are the form's list of selected indices.
		/// </summary>
		public interface IController
		{
			void   EnteringForm();
			bool   TaskButtonVisible(int buttonNumber );
			string TaskButtonAuditMessage(int buttonNumber, ArrayList selectedOrders);
			void   TaskButtonPressed(int buttonNumber, ArrayList selectedOrders);
			void   HandlePrevious();
			bool   HandleStartOver();
			bool   IsPreviousVisible( );
			bool   IsOrderDetailsButtonVisible( );
			void   ShowOrderDetails( int idx, ArrayList list );
			int    GetOrderCount();
			int    GetOrderId(int idx);
			string GetFormattedOrderId(int idx);
			bool   AnyThermalProducts( int idx );
			bool   AnyLabProducts( int idx );
			bool   AnyCDProducts( int idx );
			bool   AnyDVDProducts( int idx );
			bool   AnyUSBProducts( int idx );
			bool   AnyFloppyProducts( int idx );
			bool   AnyHardDiskProducts(int idx);
			bool   AnyAPEXProducts(int idx);
			bool   AnyHubProducts(int idx);
			string GetOutputTotalProdcutDetails( int idx );
			int    GetOutputTotalProdcutCount( int idx );
			DateTime GetOrderCreateDate( int idx );
			string   GetFormattedOrderCreateDate( int idx );
			string GetOrderNumber( int idx );
			string GetOrderClaimNumber( int idx );
			string GetOrderStatusTag( int idx );
			bool   IsOrderInError( int idx );
			string GetErrorMessage( int idx );
			Image  GetOrderThumbnail( int idx );
			bool   IsOrderSelectable( int idx );
			void   PrepToExitForStartOver( );
			void   PrepToExitForPrevious( );
			int    GetCurrentIndex( );
			ArrayList GetCurrentSelectedItems();
			bool   TaskButtonEnabled(int buttonNumber, ArrayList selectedList, bool inclusive );
			bool   IsCompletedOrderPrivate( int orderid );
			string GetCompletedOrderPin( int orderId );
			int    GetIncorrectPinChecks();
			void   DeleteOrder( ArrayList orderIds );
		}

		/// <summary>
		/// Resolves the controller on every call. With no Controller in DebugMode it lazily builds
		/// one shared DummyController with a null navigator. Otherwise it casts Controller, which
		/// yields null when the controller is missing or does not implement IController, and any
		/// member call then throws.
		/// </summary>
		private IController MyController
		{
			get
			{
				if ( ( Controller == null) && DebugMode )
				{
					if ( _dummy == null )
						_dummy = new DummyController(null);
					return _dummy;
				}
				else
				{
					return Controller as IController;
				}
			}
		}

		/// <summary>
		/// Maximum characters kept of the claim number and order number, because FmtStr truncates
		/// to these; ClaimIdMaxLen and OrderNumMaxLen in the view XML override them.
		/// </summary>
		private int m_claimIdLen = 22;
		private int m_orderNumLen = 22;
		/// <summary>
		/// Length above which the order number label is told to grow, checked only on rows without
		/// a thumbnail. The text is already cut to m_orderNumLen, so with the default of 22 it
		/// never exceeds 30; growth only occurs if OrderNumMaxLen is set above 30.
		/// </summary>
		private int m_orderNumLenNeedsGrow = 30;
		/// <summary>
		/// Refresh period in seconds. Zero makes the timer getter build a timer with no Tick
		/// handler, so no periodic refresh happens.
		/// </summary>
		private int _refreshTimerInSeconds = DEF_SEC_TO_REFRESH;
		private string _refreshTimerViewXmlName = "RefreshTimeInSeconds";
		/// <summary>
		/// When true, task 2 runs without the yes/no confirmation on its plain path; set by a
		/// Task2ConfirmDisabled value of y or yes.
		/// </summary>
		private bool _task2ConfirmDisabled = false;
		private string _task2ConfirmDisabledViewXmlName = "Task2ConfirmDisabled";
		/// <summary>
		/// Message key for the task 2 confirmation, replaced by Task2ConfirmTextKey only while
		/// confirmation stays enabled.
		/// </summary>
		private string _task2ConfirmTextKey = "FormOmOrderQueueBase.DeleteOrderConfirm";
		private string _task2ConfirmTextKeyViewXmlName = "Task2ConfirmTextKey";
		private string _cursorBusyDuringUpdateViewXmlName = "CursorBusyDuringUpdate";
		/// <summary>
		/// Whether RefreshOrderData shows the wait cursor during a redraw; only n or no in
		/// CursorBusyDuringUpdate turns it off.
		/// </summary>
		private bool _cursorBusyDuringUpdate = true;
		private ProductNameHelper ProdNameHelper = new ProductNameHelper();
                /// <summary>
                /// Please-wait dialog shown by the first task button, owned here and disposed
                /// through MyPleaseWait.
                /// </summary>
                private Velneto.PM.CommonForms.PleaseWaitDialog      _pleaseWaitBox         = null;

		/// <summary>
		/// Backing field for RefreshTimer; null means no timer exists and the getter will create
		/// one.
		/// </summary>
		private System.Windows.Forms.Timer _refreshTimer = null;
		/// <summary>
		/// The six row controls in screen order; slot i shows list index m_nFirstItem + i.
		/// </summary>
		protected OmJobGroupCtrl [] _arrJobGroupList;
		/// <summary>
		/// Absolute list indices of the selected orders. It stays null until KioskViewActivated
		/// assigns it, so no refresh or selection code may run before that. jobGroupSelectionToggle
		/// keeps the list sorted ascending.
		/// </summary>
		private ArrayList m_selectedIdxs;
		private string _qlistSelectedOrdersKey = DEF_QLIST_SELECTED_TEXT_KEY;
		private string _qlistOrdersRangeKey = DEF_QLIST_RANGE_TEXT_KEY;
		/// <summary>
		/// List index shown in the first slot. Every assignment keeps it a multiple of
		/// NUM_DISPLAY_PER_PAGE, for example 0, 6 or 12.
		/// </summary>
		private int    m_nFirstItem;
		/// <summary>
		/// Read from TasksBoxVisible and SelectButtonsVisible, and applied in KioskViewActivated.
		/// </summary>
		private bool   _tasksBoxVisible = true;
		private bool   _selectButtonsVisible = true;
		private DummyController _dummy = null;

		private ImageButton PagePrevButton;
		private ImageButton PageNextButton;

		private TransparentLabel PagePrevButtonLabel ;
		private TransparentLabel PageNextButtonLabel;
		private ImageButton _selectAll_button;
		private ImageButton _deselectAll_Button;
		private TransparentLabel _selectAllButtonLabel;
		private TransparentLabel _deselectAllButtonLabel;
		private ImageBox _queueListBox;
		private ImageBox _tasksBox;

		protected ImageButton _tasksButton1Button;
		private ImageButton _tasksButton2Button;
		private ImageButton _tasksButton3Button;
		private ImageButton _tasksButton4Button;

		private TransparentLabel _ordersRangeLabel;
		private TransparentLabel _ordersSelectedLabel;
		private TransparentLabel _tasksHeadingLabel;

		protected TransparentLabel _queueListColumn1Label;
		private TransparentLabel _queueListColumn2Label;
		private TransparentLabel _queueListColumn3Label;
		private TransparentLabel _queueListColumn4Label;
		private TransparentLabel _queueListColumn5Label;
		private TransparentLabel _queueListHeadingLabel;
		private OmJobGroupCtrl omJobGroupCtrl1;
		private OmJobGroupCtrl omJobGroupCtrl2;
		private OmJobGroupCtrl omJobGroupCtrl3;
		private OmJobGroupCtrl omJobGroupCtrl4;
		private OmJobGroupCtrl omJobGroupCtrl5;
		private OmJobGroupCtrl omJobGroupCtrl6;
		private ImageBox imageBox1;
		protected TransparentLabel _tasksButton1Label;
		private TransparentLabel _tasksButton2Label;
		private TransparentLabel _tasksButton3Label;
		private TransparentLabel _tasksButton4Label;
		private ImageBox _horizLine_imageBox;

		/// <summary>
		/// InitializeComponent must run first. The six row controls have to exist before they go
		/// into _arrJobGroupList, and the labels and buttons have to exist before LoadFromViewXml
		/// assigns their keys.
		/// </summary>
		public FormOmOrderQueueBase(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
			_logger = new LoggingHelper(myFormName );
			_arrJobGroupList = new OmJobGroupCtrl []{ omJobGroupCtrl1, omJobGroupCtrl2, omJobGroupCtrl3, omJobGroupCtrl4, omJobGroupCtrl5, omJobGroupCtrl6 };
			LoadFromViewXml( viewSettings );
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Applies view XML overrides in two stages. Text and icon keys are set first, outside the
		/// try block, each falling back to its default key when the attribute is missing or empty.
		/// The numeric and flag attributes follow inside one try: a bad value such as a
		/// RefreshTimeInSeconds of ten written in words makes int.Parse throw. A warning is then
		/// logged, and every attribute after the bad one keeps its initial value.
		/// </summary>
		private void LoadFromViewXml( ViewSettings viewSettings )
		{
			SetStringTextFromViewXml( viewSettings, ref _qlistOrdersRangeKey,    "QueueListRangeTextKey",     DEF_QLIST_RANGE_TEXT_KEY );
			SetStringTextFromViewXml( viewSettings, ref _qlistSelectedOrdersKey, "QueueListSelectedTextKey",  DEF_QLIST_SELECTED_TEXT_KEY );

			SetLabelTextFromViewXml ( viewSettings, _queueListHeadingLabel,   "QueueListHeadingTextKey",   DEF_QLIST_HEAD_TEXT_KEY);
			SetLabelTextFromViewXml ( viewSettings, _queueListColumn1Label,   "QueueListCol1TextKey",      DEF_QLIST_COL1_TEXT_KEY);
			SetLabelTextFromViewXml ( viewSettings, _queueListColumn2Label,   "QueueListCol2TextKey",      DEF_QLIST_COL2_TEXT_KEY);
			SetLabelTextFromViewXml ( viewSettings, _queueListColumn3Label,   "QueueListCol3TextKey",      DEF_QLIST_COL3_TEXT_KEY);
			SetLabelTextFromViewXml ( viewSettings, _queueListColumn4Label,   "QueueListCol4TextKey",      DEF_QLIST_COL4_TEXT_KEY);
			SetLabelTextFromViewXml ( viewSettings, _queueListColumn5Label,   "QueueListCol5TextKey",      DEF_QLIST_COL5_TEXT_KEY);
			SetLabelTextFromViewXml ( viewSettings, _tasksHeadingLabel,   "TaskListHeadingTextKey",   DEF_TLIST_HEAD_TEXT_KEY);
			SetLabelTextFromViewXml ( viewSettings, _tasksButton1Label,   "TaskListButton1TextKey",   DEF_TLIST_BUT1_TEXT_KEY);
			SetLabelTextFromViewXml ( viewSettings, _tasksButton2Label,   "TaskListButton2TextKey",   DEF_TLIST_BUT2_TEXT_KEY);
			SetLabelTextFromViewXml ( viewSettings, _tasksButton3Label,   "TaskListButton3TextKey",   DEF_TLIST_BUT3_TEXT_KEY);
			SetLabelTextFromViewXml ( viewSettings, _tasksButton4Label,   "TaskListButton4TextKey",   DEF_TLIST_BUT4_TEXT_KEY);

			// Only icon keys are set here: the text attribute and its default are passed as null,
			// so SetButtonFromViewXml leaves the buttons' text keys untouched.
			SetButtonFromViewXml (viewSettings, _tasksButton1Button, "TaskListButton1IconKey",   DEF_TLIST_BUT1_ICON_KEY, null, null );
			SetButtonFromViewXml (viewSettings, _tasksButton2Button, "TaskListButton2IconKey",   DEF_TLIST_BUT2_ICON_KEY, null, null );
			SetButtonFromViewXml (viewSettings, _tasksButton3Button, "TaskListButton3IconKey",   DEF_TLIST_BUT3_ICON_KEY, null, null );
			SetButtonFromViewXml (viewSettings, _tasksButton4Button, "TaskListButton4IconKey",   DEF_TLIST_BUT4_ICON_KEY, null, null );

		    try
			{
				string sTemp = viewSettings.Navigator.GetAttribute( _refreshTimerViewXmlName, "" );
				if ( (sTemp != null) && (sTemp.Length > 0) )
					_refreshTimerInSeconds = int.Parse( sTemp );

				sTemp = viewSettings.Navigator.GetAttribute( "ClaimIdMaxLen", "" );
				if ( (sTemp != null) && (sTemp.Length > 0) )
					m_claimIdLen = int.Parse( sTemp );

				sTemp = viewSettings.Navigator.GetAttribute( "OrderNumMaxLen", "" );
				if ( (sTemp != null) && (sTemp.Length > 0) )
					m_orderNumLen = int.Parse( sTemp );

				sTemp = viewSettings.Navigator.GetAttribute( _task2ConfirmDisabledViewXmlName, "" );
				if ( (sTemp != null) && (sTemp.Length > 0) )
				{
					// The comparison ignores case through ToLower; any other value leaves
					// confirmation enabled.
					if ( sTemp.ToLower().Equals("y") || sTemp.ToLower().Equals("yes" ) )
						_task2ConfirmDisabled = true;
				}

				// The custom confirmation text is read only when the confirmation will actually be
				// shown.
				if (!_task2ConfirmDisabled)
				{
					sTemp = viewSettings.Navigator.GetAttribute( _task2ConfirmTextKeyViewXmlName, "" );
					if ( (sTemp != null) && (sTemp.Length > 0) )
						_task2ConfirmTextKey = sTemp;
				}

				 _cursorBusyDuringUpdate = true; // The default value
				sTemp = viewSettings.Navigator.GetAttribute( _cursorBusyDuringUpdateViewXmlName, "" );
				if ( (sTemp != null) && (sTemp.Length > 0) )
				{
					if ( sTemp.ToLower().Equals("n") || sTemp.ToLower().Equals("no" ) )
						_cursorBusyDuringUpdate = false;
				}

				// Reset to true before reading, so that only n, no, f or false in any case hides
				// the tasks box; the select buttons below follow the same rule.
				_tasksBoxVisible = true;
				sTemp = viewSettings.Navigator.GetAttribute( "TasksBoxVisible", "" );
				if ( (sTemp != null) && (sTemp.Length > 0) )
				{
					if ( sTemp.ToLower().Equals("n") || sTemp.ToLower().Equals("no" ) || sTemp.ToLower().Equals("f")|| sTemp.ToLower().Equals("false" ) )
						_tasksBoxVisible = false;
				}

				_selectButtonsVisible = true;
				sTemp = viewSettings.Navigator.GetAttribute( "SelectButtonsVisible", "" );
				if ( (sTemp != null) && (sTemp.Length > 0) )
				{
					if ( sTemp.ToLower().Equals("n") || sTemp.ToLower().Equals("no" ) || sTemp.ToLower().Equals("f")|| sTemp.ToLower().Equals("false" ) )
						_selectButtonsVisible = false;
				}
			}
			catch (Exception ex)
			{
				_logger.LogWarn("Problem getting values from ViewXml. Exception={0}", ex.ToString() );
			}
		}

		/// <summary>
		/// Sets the label's text key from the attribute, or from defVal when the attribute is null
		/// or empty.
		/// </summary>
		private void SetLabelTextFromViewXml( ViewSettings vs, TransparentLabel obj, string viewAttr, string defVal )
		{
			string str = vs.Navigator.GetAttribute( viewAttr, "" );
			if ( (str != null) && (str.Length > 0) )
				obj.TextDatabaseKey = str;
			else
				obj.TextDatabaseKey = defVal;
		}

		/// <summary>
		/// Same fallback rule as SetLabelTextFromViewXml, but it writes the chosen key into a
		/// string field through ref.
		/// </summary>
		private void SetStringTextFromViewXml( ViewSettings vs, ref string obj, string viewAttr, string defVal )
		{
			string str = vs.Navigator.GetAttribute( viewAttr, "" );
			if ( (str != null) && (str.Length > 0) )
				obj = str;
			else
				obj = defVal;
		}

		/// <summary>
		/// Sets the icon key with the same fallback rule, and sets the text key only when
		/// viewAttrText is non-null.
		/// </summary>
		private void SetButtonFromViewXml (ViewSettings vs, ImageButton obj, string viewAttrIcon, string defValIcon, string viewAttrText, string defValText )
		{
			string str = vs.Navigator.GetAttribute( viewAttrIcon, "" );
			if ( (str != null) && (str.Length > 0) )
				obj.DatabaseKey = str;
			else
				obj.DatabaseKey = defValIcon;

			if ( viewAttrText != null )
			{
				str = vs.Navigator.GetAttribute( viewAttrText, "" );
				if ( (str != null) && (str.Length > 0) )
					obj.TextDatabaseKey = str;
				else
					obj.TextDatabaseKey = defValText;
			}
		}

		/// <summary>
		/// Each task button and its label share the controller's visibility answer for that button
		/// number.
		/// </summary>
		private void SetTaskButtonVisibility()
		{
			_tasksButton4Button.Visible = _tasksButton4Label.Visible = MyController.TaskButtonVisible(4);
			_tasksButton3Button.Visible = _tasksButton3Label.Visible = MyController.TaskButtonVisible(3);
			_tasksButton2Button.Visible = _tasksButton2Label.Visible = MyController.TaskButtonVisible(2);
			_tasksButton1Button.Visible = _tasksButton1Label.Visible = MyController.TaskButtonVisible(1);
		}

		/// <summary>
		/// The running timer is disposed before the redraw, then RefreshTimer is read again, which
		/// builds and starts a fresh timer. So the next tick comes a full interval after this
		/// refresh ends, not after the previous tick. If the form is hidden, the timer stays
		/// disposed until KioskViewActivated starts a new one.
		/// </summary>
		private void _refreshTimer_Tick(object myObject, EventArgs myEventArgs)
		{
			RefreshTimer = null;		// kill the timer while working
			if (Visible)
			{
				RefreshOrderData();
				RefreshTimer.Start();
			}
			else
			{
				_logger.LogWarn("Refresh Timer fired when the form was not visible" );
			}
		}
		/// <summary>
		/// Lazily creates a WinForms timer on first read, with Interval = 1000 ×
		/// _refreshTimerInSeconds (10 s gives 10000 ms). The tick handler is attached only when the
		/// period is non-zero. The lock serializes creation and teardown on this form instance.
		/// </summary>
		private System.Windows.Forms.Timer RefreshTimer
		{
			get
			{
				lock (this)
				{
					if ( _refreshTimer == null )
					{
						_refreshTimer = new System.Windows.Forms.Timer();
						if (_refreshTimerInSeconds != 0)
						{
							_refreshTimer.Interval = 1000 * _refreshTimerInSeconds;     // Specify interval between timer events. (milliseconds)
							_refreshTimer.Tick += new System.EventHandler(this._refreshTimer_Tick);
						}
					}
					return _refreshTimer;
				}
			}
			// Only assigning null has any effect: it stops the timer, unhooks the handler,
			// disposes it and clears the field, so the next read builds a new timer. Assigning a
			// timer is ignored, and errors are logged instead of thrown.
			set
			{
				try
				{
					lock (this)
					{
						if ( (value == null) && ( _refreshTimer != null ) )
						{
							_refreshTimer.Stop();
							_refreshTimer.Tick -= new System.EventHandler(this._refreshTimer_Tick);
							_refreshTimer.Dispose();
							_refreshTimer = null;
						}
					}
				}
				catch (Exception exc)
				{
					_logger.LogErr("Error in Set/RefreshTimer:{0}", exc.ToString() );
				}
			}
		}
		/// <summary>
		/// Wraps RefreshView with the wait cursor when _cursorBusyDuringUpdate is set, saving and
		/// restoring the previous cursor.
		/// </summary>
		private void RefreshOrderData()
		{
			Cursor csSave = Cursor.Current;
			if ( _cursorBusyDuringUpdate )
				Cursor.Current = Cursors.WaitCursor;

			RefreshView();

			if ( _cursorBusyDuringUpdate )
				Cursor.Current = csSave;
		}

		/// <summary>
		/// Redraws the six slots from the controller: slot i shows list index m_nFirstItem + i, or
		/// is hidden past the order count. Each row is read inside its own try, so a failing order
		/// is logged and the other rows still draw. If the first item is then at or past the end,
		/// it moves back one page, clamped to 0, and the view redraws. For example, 12 orders with
		/// m_nFirstItem 12 redraw from 6.
		/// </summary>
		private void RefreshView()
		{
			// Kept outside the try so the catch can log the id of the order being drawn.
			int orderId = 0;

			for (int i = 0; i < NUM_DISPLAY_PER_PAGE; i++ )
			{
				int listIdx = i+ m_nFirstItem;
				OmJobGroupCtrl omObj = _arrJobGroupList[i];

				if ( listIdx >= MyController.GetOrderCount() )
				{
					omObj.Visible = false;
				}
				else
				{
					omObj.Visible = true;

					try
					{
						// Get Order-specific information
						orderId = MyController.GetOrderId( listIdx );
						// Rows whose id is zero or negative hide the id label.
						omObj.OrderIDLabelVisible = orderId > 0;
						string omOrderIdAsText				= MyController.GetFormattedOrderId( listIdx );
						string omOrderCreateDate 			= MyController.GetFormattedOrderCreateDate( listIdx );
						string omOrderNum 					= MyController.GetOrderNumber( listIdx );
						string omOrderClaimNum				= MyController.GetOrderClaimNumber( listIdx );
						string orderStatus 					= MyController.GetOrderStatusTag( listIdx );
						bool   isOrderInError 				= MyController.IsOrderInError( listIdx );

						// Slot numbers passed to ToggleSelected are 1-based; the highlight follows
						// whether this absolute index is in the selection.
						bool isSelectedIdx = m_selectedIdxs.Contains(listIdx);
						omObj.ToggleSelected( i+1, isSelectedIdx );
						omObj.OrderIDLabelText 				= omOrderIdAsText;
						// Order and claim numbers are cut to their configured lengths, and a null
						// or empty value shows as an empty string.
						omObj.OrderNumberLabelText			= FmtStr( omOrderNum,      m_orderNumLen );
						omObj.CustomerIDLabelText 			= FmtStr( omOrderClaimNum, m_claimIdLen );
						omObj.OrderDateLabelText 			= omOrderCreateDate;
						// Output icon slots 1 to 8 receive thermal, lab, CD, floppy, hard disk,
						// DVD, APEX and hub, in that order.
						omObj.OrderOutput1IconVisible    	= MyController.AnyThermalProducts( listIdx );
						omObj.OrderOutput2IconVisible    	= MyController.AnyLabProducts     ( listIdx );
						omObj.OrderOutput3IconVisible    	= MyController.AnyCDProducts      ( listIdx );
						omObj.OrderOutput4IconVisible    	= MyController.AnyFloppyProducts  ( listIdx );
						omObj.OrderOutput5IconVisible    	= MyController.AnyHardDiskProducts( listIdx );
						omObj.OrderOutput6IconVisible    	= MyController.AnyDVDProducts     ( listIdx );
						omObj.OrderOutput7IconVisible    	= MyController.AnyAPEXProducts    ( listIdx );
						omObj.OrderOutput8IconVisible    	= MyController.AnyHubProducts     ( listIdx );
						int omTotalProdCount 				= MyController.GetOutputTotalProdcutCount( listIdx );
						string omTotalProdDetails 			= MyController.GetOutputTotalProdcutDetails(listIdx);

						// A count of zero with no details shows a single space. Otherwise the text
						// is the count, a dash and the localized name for the details' metric key,
						// such as 3 - followed by that name.
						omObj.OrderOutputDetailsLabelText 	= (omTotalProdCount == 0 && (omTotalProdDetails == null || omTotalProdDetails.Length == 0)) ? " ": ( omTotalProdCount + " - " + MediaSupport.Instance.GetTextString( ProdNameHelper.ProductMetricNameKey( omTotalProdDetails )));
						// The details button appears only for orders with products, and only when
						// the controller allows it.
						if ( omTotalProdCount > 0 )
							omObj.OrderDetailsButtonVisible	= MyController.IsOrderDetailsButtonVisible( );
						else
							omObj.OrderDetailsButtonVisible	= false;
						// Error rows show the error button instead of letting the status label
						// grow.
						omObj.GrowOrderStatusLabel 			= !isOrderInError;
						omObj.ErrorDetailsButtonVisible 	= isOrderInError;
						omObj.OrderStatusLabelTag 			= orderStatus;

						// A thumbnail turns on the viewer; without one, the viewer is hidden and
						// the order number label may grow instead.
						Image img                   		    = MyController.GetOrderThumbnail(listIdx);
						omObj.ThumbnailViewerVisible = false;
						if ( img != null )
						{
							omObj.ThumbnailViewerVisible = true;
							omObj.ThumbnailViewer.PreRenderedImageSource = img;
						}
						else
						{
							omObj.GrowOrderNumberLabel = false;
							if ( omObj.OrderNumberLabelText.Length > m_orderNumLenNeedsGrow )
							omObj.GrowOrderNumberLabel = true;
						}
					}
					catch(Exception ex)
					{
						_logger.LogErr("An error occurred while getting the data for an order list item,  order id = {0}. {1}", orderId, ex.ToString());
					}
				}
			}
			setPagingButtonVisibility();
			setOrderRangeLabel();
			setOrdersSelectedLabel();

			if ( 0 < m_nFirstItem  &&  m_nFirstItem >= MyController.GetOrderCount() )	// last selected job was deleted, move to previous page
			{
				m_nFirstItem -= NUM_DISPLAY_PER_PAGE;
				m_nFirstItem = 0 > m_nFirstItem  ?  0  :  m_nFirstItem;
				RefreshView();
			}
		}


		/// <summary>
		/// Returns "" for null or empty input, the string itself when shorter than max, and
		/// otherwise its first max characters; a 25-character number with max 22 keeps characters 1
		/// to 22.
		/// </summary>
		private string FmtStr( string s, int max )
		{
			if ( (s == null) || (s.Length == 0) )
				return "";
			if ( s.Length < max )
				return s;
			return s.Substring(0,max);
		}

		/// <summary>
		/// With six orders or fewer, both paging buttons and their labels are hidden. Otherwise
		/// both are shown and enabled, because paging wraps around at either end.
		/// </summary>
		private void setPagingButtonVisibility()
		{
			if  ( MyController.GetOrderCount() <= NUM_DISPLAY_PER_PAGE )
			{
				PageNextButton.Visible = PageNextButtonLabel.Visible = false;
				PagePrevButton.Visible = PagePrevButtonLabel.Visible = false;
			}
			else
			{
				PageNextButton.Enabled = PageNextButtonLabel.Enabled =
					PagePrevButton.Enabled = PagePrevButtonLabel.Enabled = true;
				PageNextButton.Visible = PageNextButtonLabel.Visible =
					PagePrevButton.Visible = PagePrevButtonLabel.Visible = true;
			}
		}

		/// <summary>
		/// Writes the selected count into the selection text template. Then it asks the controller
		/// again whether each visible task button is enabled for the current selection, with
		/// inclusive set to true; hidden buttons are left as they are.
		/// </summary>
		private void setOrdersSelectedLabel()
		{
			int nos = m_selectedIdxs.Count;
			string str = MediaSupport.Instance.GetTextStringSubst( _qlistSelectedOrdersKey, new string[]{ nos.ToString() } );
			_ordersSelectedLabel.Text = str;

			if ( MyController.TaskButtonVisible(1) )
				_tasksButton1Button.Enabled = MyController.TaskButtonEnabled(1, m_selectedIdxs, true);

			if ( MyController.TaskButtonVisible(2) )
				_tasksButton2Button.Enabled = MyController.TaskButtonEnabled(2, m_selectedIdxs, true);

			if ( MyController.TaskButtonVisible(3) )
				_tasksButton3Button.Enabled = MyController.TaskButtonEnabled(3, m_selectedIdxs, true);

			if ( MyController.TaskButtonVisible(4) )
				_tasksButton4Button.Enabled = MyController.TaskButtonEnabled(4, m_selectedIdxs, true);
		}

		/// <summary>
		/// Fills the range template with first, last and total. from is m_nFirstItem + 1 and to is
		/// capped at the total, so 14 orders with first item 12 give 13, 14, 14. No orders give 0,
		/// 0, 0.
		/// </summary>
		private void setOrderRangeLabel()
		{
			int total = MyController.GetOrderCount();
			int from = 0;
			int to = 0;
			if ( total > 0 )
			{
				from = m_nFirstItem + 1;
				if ( m_nFirstItem + NUM_DISPLAY_PER_PAGE > total )
					to = total;
				else
					to = m_nFirstItem + NUM_DISPLAY_PER_PAGE;
			}
			string str = MediaSupport.Instance.GetTextStringSubst( _qlistOrdersRangeKey,
				new string[]{ from.ToString(), to.ToString(), total.ToString() });
			_ordersRangeLabel.Text = str;
		}

		/// <summary>
		/// Shows a yes/no box for the message key and returns false only when button index 1 is
		/// pressed; any other result counts as yes. Auto-dismiss after 30 seconds is set to button
		/// index 1, the index that maps to false.
		/// </summary>
		private bool YesNoIsYes( string tag )
		{
			bool result = true;
			KioskMessageBox msgBox = new KioskMessageBox();
			msgBox.TextColor				= Color.White;
			msgBox.LabelDatabaseKeys		= "Common.Yes,Common.No";
			msgBox.ButtonDatabaseKeys		= "Dialog.Button.OK,Common.SmallRedCancel";
			msgBox.MessageDatabaseKey		= tag;
			msgBox.BackgroundDatabaseKey	= "Dialog.Background.Question";
			msgBox.AutoDismissButtonIndex	= 1;
			msgBox.AutoDismissSeconds		= 30;
			msgBox.ShowDialog( );
			result = (msgBox.ButtonPressed == 1) ? false : true;
			return result;
		}

		/// <summary>
		/// Runs the numbered task on the current selection, then clears the selection and redraws.
		/// The same ArrayList object is passed and then cleared, so the controller must finish with
		/// it, or copy it, before returning.
		/// </summary>
		private void _taskButtonPressed( int idx )
		{
			MyController.TaskButtonPressed( idx, m_selectedIdxs );
			_deselectAll_Button_Click(null, null );
			RefreshOrderData();
		}

		/// <summary>
		/// Task 1 does nothing with an empty selection. A non-empty audit message from the
		/// controller is confirmed first with the yes/no box. On yes, the please-wait dialog opens,
		/// the task runs, and a 500 ms pause keeps the dialog up before the finally block closes
		/// it; the block closes it even if the task throws.
		/// </summary>
		private void _tasksButton1Button_Click(object sender, System.EventArgs e)
		{
			try
			{
				bool continuePressed = true;
				if ( m_selectedIdxs.Count > 0 )
				{
					string audit = MyController.TaskButtonAuditMessage(1, m_selectedIdxs);
					if ( (audit != null ) && ( audit.Length > 0) )
						continuePressed = YesNoIsYes(audit);

					if ( continuePressed )
					{
						MyPleaseWait = "Dialog.PleaseWait";

						_taskButtonPressed(1);
						System.Threading.Thread.Sleep(500);
					}
				}
			}
			finally // paranoia but required
			{
				MyPleaseWait = null;
			}
		}

		/// <summary>
		/// Task 2 has two paths. A reason dialog replaces the plain confirmation when cancel
		/// reasons are enabled, the controller implements IActiveQueueController and at least one
		/// selected order is an N2R order per OmUtil.isN2ROrder. Otherwise the task runs after the
		/// yes/no confirmation, unless that is disabled.
		/// </summary>
		private void _tasksButton2Button_Click(object sender, System.EventArgs e)
		{
			bool orderTypeContainsN2R = false;

			OrderCancelReason orderReason = new OrderCancelReason();
			// Check if there are any N2R orders in the selected list
			if( orderReason.AskForOrderCancelledReasonEnabled && ( MyController as IActiveQueueController) != null) {
				foreach(int  i in m_selectedIdxs  ) {
					if(OmUtil.isN2ROrder(MyController.GetOrderId(i))) {
						orderTypeContainsN2R = true;
					}
				}
			}


			if(orderReason.AskForOrderCancelledReasonEnabled  && ( MyController as IActiveQueueController) != null && orderTypeContainsN2R )
			{
				DialogSelectCancelReasonKBD msgBox = new DialogSelectCancelReasonKBD();
				msgBox.TextColor				= Color.FromArgb( 72, 72, 72 );
				msgBox.LabelDatabaseKeys		= "FormManageOrders.lblNoDelete,Common.Continue";
				msgBox.ButtonDatabaseKeys		= "Dialog.Button.No,Dialog.Button.Yes";
				msgBox.BackgroundDatabaseKey	= "Dialog.Background.Alert";

				msgBox.MessageDatabaseKey       = "FormManageOrders.msgConfirmDeleteWithReason";

				msgBox.TopMost = true;
				msgBox.ShowDialog( );
				int reasonCode = 5;
				string reasonText = "";
				// Button 0 of the reason dialog abandons the action with nothing changed.
				if(msgBox.ButtonPressed == 0)
				{
					return;
				}
				else {
					// Reason code 5 requires free text. With blank text, the operator is told to
					// enter some and the whole handler starts again, re-checking the selection and
					// reopening the dialog.
					if (msgBox.GetReasonCode() == 5 && string.IsNullOrWhiteSpace(msgBox.GetReasonText()))
					{
						KioskMessageBox msgBox1				= new KioskMessageBox();
						msgBox1.TextColor					= Color.FromArgb( 72, 72, 72 );
						msgBox1.LabelDatabaseKeys			= "Common.Continue";
						msgBox1.ButtonDatabaseKeys			= "Dialog.Button.OK";
						msgBox1.BackgroundDatabaseKey		= "Dialog.Background.Question";
						msgBox1.MessageDatabaseKey          = "FormManageOrders.msgMustEnterReason";
						msgBox1.ShowDialog( );
						this._tasksButton2Button_Click(sender, e);
						return;
					}
					else
					{
						reasonCode = msgBox.GetReasonCode();
						reasonText = msgBox.GetReasonText();

						string sep = "";
						string orderIds = "";

						// The chosen reason code and text are recorded for each selected order id,
						// and then task 2 runs without the plain confirmation.
						foreach( int i in m_selectedIdxs )
						{
							orderReason.SetReasonCodeAndDescForOption( MyController.GetOrderId(i), reasonCode, reasonText, out sep, out orderIds );

						}

						_taskButtonPressed(2);
						return;
					}
				}
			}

			if ( _task2ConfirmDisabled || YesNoIsYes( _task2ConfirmTextKey ) )
				_taskButtonPressed(2);
		}

		/// <summary>
		/// Tasks 3 and 4 run at once on the current selection, which may be empty; no confirmation
		/// is asked.
		/// </summary>
		private void _tasksButton3Button_Click(object sender, System.EventArgs e)
		{
			_taskButtonPressed(3);
		}

		private void _tasksButton4Button_Click(object sender, System.EventArgs e)
		{
			_taskButtonPressed(4);
		}

		/// <summary>
		/// Write-only property. A non-null value opens a new please-wait dialog with that text in
		/// the emphasis font, and null hides and disposes any open dialog.
		/// </summary>
		private string MyPleaseWait
		{
			set
			{
				if ( value == null )
				{
					if ( _pleaseWaitBox != null )
					{
						// Turning off the Visible flag is important because detecting Visible==false is part of how we know if
						// a KioskMessageBox is running modal or not.
						// We still have to dispose it because KioskMessageBox(s) and their decendents are just busters
						// for holding on to System resources.
						_pleaseWaitBox.Visible = false;
						_pleaseWaitBox.Dispose();
						_pleaseWaitBox = null;
					}
				}
				else
				{
					_pleaseWaitBox = new PleaseWaitDialog();
					_pleaseWaitBox.SetLabelText( value );
					_pleaseWaitBox.SetLabelFontCategory( TextCategory.MainEmphasis );
					_pleaseWaitBox.Visible = true;
					_pleaseWaitBox.Update();  // quick update of handles being setup, and the visiblity flag
				}
			}
		}


		/// <summary>
		/// Steps back one page; from the first page it wraps to the last page, so 14 orders give
		/// ((14 − 1) / 6) × 6 = 12.
		/// </summary>
		private void PagePrevButton_Click(object sender, System.EventArgs e)
		{
			m_nFirstItem -= NUM_DISPLAY_PER_PAGE;
			if ( m_nFirstItem < 0 )
			{
				m_nFirstItem = ((MyController.GetOrderCount()-1) / NUM_DISPLAY_PER_PAGE) * NUM_DISPLAY_PER_PAGE;
			}
			RefreshOrderData();
		}

		/// <summary>
		/// Steps forward one page, wrapping to the first page when the next start would reach the
		/// order count; 12 orders with first item 6 go back to 0.
		/// </summary>
		private void PageNextButton_Click(object sender, System.EventArgs e)
		{
			if ( m_nFirstItem + NUM_DISPLAY_PER_PAGE >= MyController.GetOrderCount() )
			{
				m_nFirstItem = 0;
			}
			else
			{
				m_nFirstItem += NUM_DISPLAY_PER_PAGE;
			}
			RefreshOrderData();
		}

		/// <summary>
		/// Rebuilds the selection in ascending order from every selectable order on all pages. Then
		/// it updates only the visible slots' highlights and refreshes the count and task buttons,
		/// without a full redraw.
		/// </summary>
		private void _selectAll_button_Click(object sender, System.EventArgs e)
		{
			m_selectedIdxs.Clear();
			int count = MyController.GetOrderCount();
			for ( int idx=0; idx < count; idx++ )
				if ( MyController.IsOrderSelectable(idx) )
					m_selectedIdxs.Add( idx );

			int max = count < NUM_DISPLAY_PER_PAGE ? count : NUM_DISPLAY_PER_PAGE;
			for ( int i=0; i < max; i++ )
				_arrJobGroupList[i].ToggleSelected( i+1, MyController.IsOrderSelectable(i+m_nFirstItem) );

			setOrdersSelectedLabel();
		}

		/// <summary>
		/// Clears the selection and removes the highlight from all six slots. _taskButtonPressed
		/// also calls it after a task runs, with null sender and args.
		/// </summary>
		private void _deselectAll_Button_Click(object sender, System.EventArgs e)
		{
			m_selectedIdxs.Clear();
			for ( int i=0; i < NUM_DISPLAY_PER_PAGE; i++ )
				_arrJobGroupList[i].ToggleSelected( i+1, false );
			setOrdersSelectedLabel();
		}

		/// <summary>
		/// Each row control's touch, details and error events map to its 0-based slot number.
		/// </summary>
		private void _omJobGroupCtrl1_Touched(object sender, System.EventArgs e) { jobGroupSelectionToggle(0); }
		private void _omJobGroupCtrl2_Touched(object sender, System.EventArgs e) { jobGroupSelectionToggle(1); }
		private void _omJobGroupCtrl3_Touched(object sender, System.EventArgs e) { jobGroupSelectionToggle(2); }
		private void _omJobGroupCtrl4_Touched(object sender, System.EventArgs e) { jobGroupSelectionToggle(3); }
		private void _omJobGroupCtrl5_Touched(object sender, System.EventArgs e) { jobGroupSelectionToggle(4); }
		private void _omJobGroupCtrl6_Touched(object sender, System.EventArgs e) { jobGroupSelectionToggle(5); }
		private void _omJobGroupCtrlDetails1_Touched(object sender, System.EventArgs e)	{ jobGroupDetails(0); }
		private void _omJobGroupCtrlDetails2_Touched(object sender, System.EventArgs e)	{ jobGroupDetails(1); }
		private void _omJobGroupCtrlDetails3_Touched(object sender, System.EventArgs e)	{ jobGroupDetails(2); }
		private void _omJobGroupCtrlDetails4_Touched(object sender, System.EventArgs e)	{ jobGroupDetails(3); }
		private void _omJobGroupCtrlDetails5_Touched(object sender, System.EventArgs e)	{ jobGroupDetails(4); }
		private void _omJobGroupCtrlDetails6_Touched(object sender, System.EventArgs e)	{ jobGroupDetails(5); }
		private void _omJobGroupCtrlError1_Touched	(object sender, System.EventArgs e)	{ jobGroupError  (0); }
		private void _omJobGroupCtrlError2_Touched	(object sender, System.EventArgs e)	{ jobGroupError  (1); }
		private void _omJobGroupCtrlError3_Touched	(object sender, System.EventArgs e)	{ jobGroupError  (2); }
		private void _omJobGroupCtrlError4_Touched	(object sender, System.EventArgs e)	{ jobGroupError  (3); }
		private void _omJobGroupCtrlError5_Touched	(object sender, System.EventArgs e)	{ jobGroupError  (4); }
		private void _omJobGroupCtrlError6_Touched	(object sender, System.EventArgs e)	{ jobGroupError  (5); }

		/// <summary>
		/// Toggles one slot. The highlight turns on only if it was off and the order is selectable.
		/// The selection drops the absolute index if present, or adds it when selectable and
		/// re-sorts, so the list stays ascending. An unselectable order already in the list can
		/// still be removed.
		/// </summary>
		private void jobGroupSelectionToggle( int idx )
		{
			_arrJobGroupList[idx].ToggleSelected( idx+1, !_arrJobGroupList[idx].IsSelected && MyController.IsOrderSelectable(idx+m_nFirstItem ) );
			if (m_selectedIdxs.Contains( idx + m_nFirstItem ))
			{
				m_selectedIdxs.Remove( idx + m_nFirstItem );
			}
			else if ( MyController.IsOrderSelectable(idx+m_nFirstItem) )
			{
				m_selectedIdxs.Add( idx + m_nFirstItem );
				m_selectedIdxs.Sort();
			}
			setOrdersSelectedLabel();
		}

		/// <summary>
		/// Stops the refresh, then has the controller show the details of the absolute index with
		/// the selection passed along; the timer starts again on the next KioskViewActivated.
		/// </summary>
		private void jobGroupDetails( int idx )
		{
			RefreshTimer = null;	// kill timer while busy
			MyController.ShowOrderDetails( idx+m_nFirstItem, m_selectedIdxs );
		}

		/// <summary>
		/// Shows the controller's error message key for the order in a modal box; a null or empty
		/// key shows nothing.
		/// </summary>
		private void jobGroupError( int idx )
		{
			string msgTag = MyController.GetErrorMessage( idx+m_nFirstItem );
			if ( (msgTag != null) && ( msgTag.Length > 0) )
			{
				KioskMessageBox msgBox = new KioskMessageBox();
				msgBox.TextColor				= Color.White;
				msgBox.ButtonDatabaseKeys		= "Common.SmallDone";
				msgBox.LabelDatabaseKeys		= "Common.OK";
				msgBox.MessageDatabaseKey		= msgTag;
				msgBox.BackgroundDatabaseKey    = "Dialog.Background.Alert";
				msgBox.ShowDialog();
			}
		}

		#region Designer code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._selectAll_button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this._deselectAll_Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this._queueListBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this._tasksBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.PagePrevButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.PageNextButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this._tasksButton2Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this._tasksButton1Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this._tasksButton4Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this._tasksButton3Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.PagePrevButtonLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.PageNextButtonLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._selectAllButtonLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._deselectAllButtonLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._ordersRangeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._ordersSelectedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._tasksHeadingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._queueListColumn1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._queueListColumn2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._queueListColumn3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._queueListColumn4Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._queueListColumn5Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._queueListHeadingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.omJobGroupCtrl1 = new Velneto.PM.Views.OrderManagement.OmJobGroupCtrl();
			this.omJobGroupCtrl2 = new Velneto.PM.Views.OrderManagement.OmJobGroupCtrl();
			this.omJobGroupCtrl3 = new Velneto.PM.Views.OrderManagement.OmJobGroupCtrl();
			this.omJobGroupCtrl4 = new Velneto.PM.Views.OrderManagement.OmJobGroupCtrl();
			this.omJobGroupCtrl5 = new Velneto.PM.Views.OrderManagement.OmJobGroupCtrl();
			this.omJobGroupCtrl6 = new Velneto.PM.Views.OrderManagement.OmJobGroupCtrl();
			this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this._tasksButton1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._tasksButton2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._tasksButton3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._tasksButton4Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._horizLine_imageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// _selectAll_button
			// 
			this._selectAll_button.DatabaseKey = "FormBatchSelectTN.SelectAll";
			this._selectAll_button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._selectAll_button.Hilighted = false;
			this._selectAll_button.IdentifierForControl = null;
			this._selectAll_button.Location = new System.Drawing.Point(832, 258);
			this._selectAll_button.Name = "_selectAll_button";
			this._selectAll_button.Size = new System.Drawing.Size(79, 79);
			this._selectAll_button.StaticContentControl = true;
			this._selectAll_button.TabIndex = 7;
			this._selectAll_button.Text = "_selectAll_button";
			this._selectAll_button.TextAlignLocked = false;
			this._selectAll_button.TextColorKey = null;
			this._selectAll_button.TextDatabaseKey = null;
			this._selectAll_button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._selectAll_button.TextMargin = 0;
			this._selectAll_button.TextOpacity = ((byte)(255));
			this._selectAll_button.TextTrimming = System.Drawing.StringTrimming.Word;
			this._selectAll_button.TextUseParentText = false;
			this._selectAll_button.Trimming = System.Drawing.StringTrimming.Word;
			this._selectAll_button.Click += new System.EventHandler(this._selectAll_button_Click);
			// 
			// _deselectAll_Button
			// 
			this._deselectAll_Button.DatabaseKey = "FormBatchSelectTN.deSelectAll";
			this._deselectAll_Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._deselectAll_Button.Hilighted = false;
			this._deselectAll_Button.IdentifierForControl = null;
			this._deselectAll_Button.Location = new System.Drawing.Point(936, 258);
			this._deselectAll_Button.Name = "_deselectAll_Button";
			this._deselectAll_Button.Size = new System.Drawing.Size(79, 79);
			this._deselectAll_Button.StaticContentControl = true;
			this._deselectAll_Button.TabIndex = 8;
			this._deselectAll_Button.Text = "_deselectAll_Button";
			this._deselectAll_Button.TextAlignLocked = false;
			this._deselectAll_Button.TextColorKey = null;
			this._deselectAll_Button.TextDatabaseKey = null;
			this._deselectAll_Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._deselectAll_Button.TextMargin = 0;
			this._deselectAll_Button.TextOpacity = ((byte)(255));
			this._deselectAll_Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this._deselectAll_Button.TextUseParentText = false;
			this._deselectAll_Button.Trimming = System.Drawing.StringTrimming.Word;
			this._deselectAll_Button.Click += new System.EventHandler(this._deselectAll_Button_Click);
			// 
			// _queueListBox
			// 
			this._queueListBox.DatabaseKey = "Setup.PanelWide";
			this._queueListBox.Location = new System.Drawing.Point(2, 82);
			this._queueListBox.Name = "_queueListBox";
			this._queueListBox.Size = new System.Drawing.Size(818, 677);
			this._queueListBox.TabIndex = 9;
			// 
			// _tasksBox
			// 
			this._tasksBox.DatabaseKey = "Setup.6ButtonThinPlatform";
			this._tasksBox.Location = new System.Drawing.Point(820, 241);
			this._tasksBox.Name = "_tasksBox";
			this._tasksBox.Size = new System.Drawing.Size(204, 441);
			this._tasksBox.TabIndex = 10;
			// 
			// PagePrevButton
			// 
			this.PagePrevButton.DatabaseKey = "Common.LongArrowPrev";
			this.PagePrevButton.Enabled = false;
			this.PagePrevButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.PagePrevButton.Hilighted = false;
			this.PagePrevButton.IdentifierForControl = null;
			this.PagePrevButton.Location = new System.Drawing.Point(80, 696);
			this.PagePrevButton.Name = "PagePrevButton";
			this.PagePrevButton.Size = new System.Drawing.Size(76, 59);
			this.PagePrevButton.StaticContentControl = true;
			this.PagePrevButton.TabIndex = 11;
			this.PagePrevButton.Text = null;
			this.PagePrevButton.TextAlignLocked = false;
			this.PagePrevButton.TextColorKey = null;
			this.PagePrevButton.TextDatabaseKey = null;
			this.PagePrevButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.PagePrevButton.TextMargin = 0;
			this.PagePrevButton.TextOpacity = ((byte)(255));
			this.PagePrevButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.PagePrevButton.TextUseParentText = false;
			this.PagePrevButton.Trimming = System.Drawing.StringTrimming.Word;
			this.PagePrevButton.Click += new System.EventHandler(this.PagePrevButton_Click);
			// 
			// PageNextButton
			// 
			this.PageNextButton.DatabaseKey = "Common.LongArrowNext";
			this.PageNextButton.Enabled = false;
			this.PageNextButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.PageNextButton.Hilighted = false;
			this.PageNextButton.IdentifierForControl = null;
			this.PageNextButton.Location = new System.Drawing.Point(680, 696);
			this.PageNextButton.Name = "PageNextButton";
			this.PageNextButton.Size = new System.Drawing.Size(76, 59);
			this.PageNextButton.StaticContentControl = true;
			this.PageNextButton.TabIndex = 12;
			this.PageNextButton.Text = null;
			this.PageNextButton.TextAlignLocked = false;
			this.PageNextButton.TextColorKey = null;
			this.PageNextButton.TextDatabaseKey = "";
			this.PageNextButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this.PageNextButton.TextMargin = 0;
			this.PageNextButton.TextOpacity = ((byte)(255));
			this.PageNextButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.PageNextButton.TextUseParentText = false;
			this.PageNextButton.Trimming = System.Drawing.StringTrimming.Word;
			this.PageNextButton.Click += new System.EventHandler(this.PageNextButton_Click);
			// 
			// _tasksButton2Button
			// 
			this._tasksButton2Button.DatabaseKey = "FormOmOrderQueueBase.Delete";
			this._tasksButton2Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._tasksButton2Button.Hilighted = false;
			this._tasksButton2Button.IdentifierForControl = null;
			this._tasksButton2Button.Location = new System.Drawing.Point(936, 408);
			this._tasksButton2Button.Name = "_tasksButton2Button";
			this._tasksButton2Button.Size = new System.Drawing.Size(79, 79);
			this._tasksButton2Button.StaticContentControl = true;
			this._tasksButton2Button.TabIndex = 14;
			this._tasksButton2Button.Text = null;
			this._tasksButton2Button.TextAlignLocked = false;
			this._tasksButton2Button.TextColorKey = null;
			this._tasksButton2Button.TextDatabaseKey = "";
			this._tasksButton2Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._tasksButton2Button.TextMargin = 0;
			this._tasksButton2Button.TextOpacity = ((byte)(255));
			this._tasksButton2Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this._tasksButton2Button.TextUseParentText = false;
			this._tasksButton2Button.Trimming = System.Drawing.StringTrimming.Word;
			this._tasksButton2Button.Click += new System.EventHandler(this._tasksButton2Button_Click);
			// 
			// _tasksButton1Button
			// 
			this._tasksButton1Button.DatabaseKey = "FormOmOrderQueueBase.Release";
			this._tasksButton1Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._tasksButton1Button.Hilighted = false;
			this._tasksButton1Button.IdentifierForControl = null;
			this._tasksButton1Button.Location = new System.Drawing.Point(832, 408);
			this._tasksButton1Button.Name = "_tasksButton1Button";
			this._tasksButton1Button.Size = new System.Drawing.Size(79, 79);
			this._tasksButton1Button.StaticContentControl = true;
			this._tasksButton1Button.TabIndex = 15;
			this._tasksButton1Button.Text = null;
			this._tasksButton1Button.TextAlignLocked = false;
			this._tasksButton1Button.TextColorKey = null;
			this._tasksButton1Button.TextDatabaseKey = "";
			this._tasksButton1Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._tasksButton1Button.TextMargin = 0;
			this._tasksButton1Button.TextOpacity = ((byte)(255));
			this._tasksButton1Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this._tasksButton1Button.TextUseParentText = false;
			this._tasksButton1Button.Trimming = System.Drawing.StringTrimming.Word;
			this._tasksButton1Button.Click += new System.EventHandler(this._tasksButton1Button_Click);
			// 
			// _tasksButton4Button
			// 
			this._tasksButton4Button.DatabaseKey = "FormOmOrderQueueBase.TimedRelease";
			this._tasksButton4Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._tasksButton4Button.Hilighted = false;
			this._tasksButton4Button.IdentifierForControl = null;
			this._tasksButton4Button.Location = new System.Drawing.Point(936, 536);
			this._tasksButton4Button.Name = "_tasksButton4Button";
			this._tasksButton4Button.Size = new System.Drawing.Size(79, 79);
			this._tasksButton4Button.StaticContentControl = true;
			this._tasksButton4Button.TabIndex = 17;
			this._tasksButton4Button.Text = null;
			this._tasksButton4Button.TextAlignLocked = false;
			this._tasksButton4Button.TextColorKey = null;
			this._tasksButton4Button.TextDatabaseKey = "";
			this._tasksButton4Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._tasksButton4Button.TextMargin = 0;
			this._tasksButton4Button.TextOpacity = ((byte)(255));
			this._tasksButton4Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this._tasksButton4Button.TextUseParentText = false;
			this._tasksButton4Button.Trimming = System.Drawing.StringTrimming.Word;
			this._tasksButton4Button.Click += new System.EventHandler(this._tasksButton4Button_Click);
			// 
			// _tasksButton3Button
			// 
			this._tasksButton3Button.DatabaseKey = "FormOmOrderQueueBase.Hold";
			this._tasksButton3Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._tasksButton3Button.Hilighted = false;
			this._tasksButton3Button.IdentifierForControl = null;
			this._tasksButton3Button.Location = new System.Drawing.Point(832, 536);
			this._tasksButton3Button.Name = "_tasksButton3Button";
			this._tasksButton3Button.Size = new System.Drawing.Size(79, 79);
			this._tasksButton3Button.StaticContentControl = true;
			this._tasksButton3Button.TabIndex = 16;
			this._tasksButton3Button.Text = null;
			this._tasksButton3Button.TextAlignLocked = false;
			this._tasksButton3Button.TextColorKey = null;
			this._tasksButton3Button.TextDatabaseKey = "";
			this._tasksButton3Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._tasksButton3Button.TextMargin = 0;
			this._tasksButton3Button.TextOpacity = ((byte)(255));
			this._tasksButton3Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this._tasksButton3Button.TextUseParentText = false;
			this._tasksButton3Button.Trimming = System.Drawing.StringTrimming.Word;
			this._tasksButton3Button.Click += new System.EventHandler(this._tasksButton3Button_Click);
			// 
			// PagePrevButtonLabel
			// 
			this.PagePrevButtonLabel.DatabaseKey = "Common.PreviousPage";
			this.PagePrevButtonLabel.Enabled = false;
			this.PagePrevButtonLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.PagePrevButtonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this.PagePrevButtonLabel.ForeColor = System.Drawing.Color.White;
			this.PagePrevButtonLabel.IdentifierForControl = null;
			this.PagePrevButtonLabel.Location = new System.Drawing.Point(160, 704);
			this.PagePrevButtonLabel.Name = "PagePrevButtonLabel";
			this.PagePrevButtonLabel.Size = new System.Drawing.Size(64, 32);
			this.PagePrevButtonLabel.StaticContentControl = true;
			this.PagePrevButtonLabel.TabIndex = 18;
			this.PagePrevButtonLabel.Text = "PagePrevButtonLabel";
			this.PagePrevButtonLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.PagePrevButtonLabel.TextAlignLocked = false;
			this.PagePrevButtonLabel.TextColorKey = null;
			this.PagePrevButtonLabel.TextDatabaseKey = "Common.PreviousPage";
			this.PagePrevButtonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this.PagePrevButtonLabel.TextMargin = 0;
			this.PagePrevButtonLabel.TextOpacity = ((byte)(255));
			this.PagePrevButtonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.PagePrevButtonLabel.TextUseParentText = true;
			this.PagePrevButtonLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// PageNextButtonLabel
			// 
			this.PageNextButtonLabel.DatabaseKey = "Common.NextPage";
			this.PageNextButtonLabel.Enabled = false;
			this.PageNextButtonLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.PageNextButtonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this.PageNextButtonLabel.ForeColor = System.Drawing.Color.White;
			this.PageNextButtonLabel.IdentifierForControl = null;
			this.PageNextButtonLabel.Location = new System.Drawing.Point(610, 704);
			this.PageNextButtonLabel.Name = "PageNextButtonLabel";
			this.PageNextButtonLabel.Size = new System.Drawing.Size(64, 32);
			this.PageNextButtonLabel.StaticContentControl = true;
			this.PageNextButtonLabel.TabIndex = 19;
			this.PageNextButtonLabel.Text = "PageNextButtonLabel";
			this.PageNextButtonLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.PageNextButtonLabel.TextAlignLocked = false;
			this.PageNextButtonLabel.TextColorKey = null;
			this.PageNextButtonLabel.TextDatabaseKey = "Common.NextPage";
			this.PageNextButtonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this.PageNextButtonLabel.TextMargin = 0;
			this.PageNextButtonLabel.TextOpacity = ((byte)(255));
			this.PageNextButtonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.PageNextButtonLabel.TextUseParentText = true;
			this.PageNextButtonLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _selectAllButtonLabel
			// 
			this._selectAllButtonLabel.DatabaseKey = "Common.SelectAll";
			this._selectAllButtonLabel.Font = new System.Drawing.Font("Arial", 10F);
			this._selectAllButtonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._selectAllButtonLabel.ForeColor = System.Drawing.Color.White;
			this._selectAllButtonLabel.IdentifierForControl = null;
			this._selectAllButtonLabel.Location = new System.Drawing.Point(835, 334);
			this._selectAllButtonLabel.Name = "_selectAllButtonLabel";
			this._selectAllButtonLabel.Size = new System.Drawing.Size(75, 40);
			this._selectAllButtonLabel.StaticContentControl = true;
			this._selectAllButtonLabel.TabIndex = 20;
			this._selectAllButtonLabel.Text = "_selectAllButtonLabel";
			this._selectAllButtonLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this._selectAllButtonLabel.TextAlignLocked = false;
			this._selectAllButtonLabel.TextColorKey = null;
			this._selectAllButtonLabel.TextDatabaseKey = "Common.SelectAll";
			this._selectAllButtonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._selectAllButtonLabel.TextMargin = 0;
			this._selectAllButtonLabel.TextOpacity = ((byte)(255));
			this._selectAllButtonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._selectAllButtonLabel.TextUseParentText = true;
			this._selectAllButtonLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _deselectAllButtonLabel
			// 
			this._deselectAllButtonLabel.DatabaseKey = "Common.DeselectAll";
			this._deselectAllButtonLabel.Font = new System.Drawing.Font("Arial", 10F);
			this._deselectAllButtonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._deselectAllButtonLabel.ForeColor = System.Drawing.Color.White;
			this._deselectAllButtonLabel.IdentifierForControl = null;
			this._deselectAllButtonLabel.Location = new System.Drawing.Point(936, 334);
			this._deselectAllButtonLabel.Name = "_deselectAllButtonLabel";
			this._deselectAllButtonLabel.Size = new System.Drawing.Size(83, 50);
			this._deselectAllButtonLabel.StaticContentControl = true;
			this._deselectAllButtonLabel.TabIndex = 21;
			this._deselectAllButtonLabel.Text = "_deselectAllButtonLabel";
			this._deselectAllButtonLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this._deselectAllButtonLabel.TextAlignLocked = false;
			this._deselectAllButtonLabel.TextColorKey = null;
			this._deselectAllButtonLabel.TextDatabaseKey = "Common.DeselectAll";
			this._deselectAllButtonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._deselectAllButtonLabel.TextMargin = 0;
			this._deselectAllButtonLabel.TextOpacity = ((byte)(255));
			this._deselectAllButtonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._deselectAllButtonLabel.TextUseParentText = true;
			this._deselectAllButtonLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _ordersRangeLabel
			// 
			this._ordersRangeLabel.DatabaseKey = null;
			this._ordersRangeLabel.Font = new System.Drawing.Font("Arial", 10F);
			this._ordersRangeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._ordersRangeLabel.ForeColor = System.Drawing.Color.White;
			this._ordersRangeLabel.IdentifierForControl = null;
			this._ordersRangeLabel.Location = new System.Drawing.Point(280, 700);
			this._ordersRangeLabel.Name = "_ordersRangeLabel";
			this._ordersRangeLabel.Size = new System.Drawing.Size(269, 24);
			this._ordersRangeLabel.StaticContentControl = true;
			this._ordersRangeLabel.TabIndex = 28;
			this._ordersRangeLabel.Text = "_ordersRangeLabel";
			this._ordersRangeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._ordersRangeLabel.TextAlignLocked = false;
			this._ordersRangeLabel.TextColorKey = null;
			this._ordersRangeLabel.TextDatabaseKey = null;
			this._ordersRangeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._ordersRangeLabel.TextMargin = 0;
			this._ordersRangeLabel.TextOpacity = ((byte)(255));
			this._ordersRangeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._ordersRangeLabel.TextUseParentText = true;
			this._ordersRangeLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _ordersSelectedLabel
			// 
			this._ordersSelectedLabel.DatabaseKey = null;
			this._ordersSelectedLabel.Font = new System.Drawing.Font("Arial", 10F);
			this._ordersSelectedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._ordersSelectedLabel.ForeColor = System.Drawing.Color.White;
			this._ordersSelectedLabel.IdentifierForControl = null;
			this._ordersSelectedLabel.Location = new System.Drawing.Point(280, 728);
			this._ordersSelectedLabel.Name = "_ordersSelectedLabel";
			this._ordersSelectedLabel.Size = new System.Drawing.Size(279, 23);
			this._ordersSelectedLabel.StaticContentControl = true;
			this._ordersSelectedLabel.TabIndex = 29;
			this._ordersSelectedLabel.Text = "_ordersSelectedLabel";
			this._ordersSelectedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._ordersSelectedLabel.TextAlignLocked = false;
			this._ordersSelectedLabel.TextColorKey = null;
			this._ordersSelectedLabel.TextDatabaseKey = null;
			this._ordersSelectedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._ordersSelectedLabel.TextMargin = 0;
			this._ordersSelectedLabel.TextOpacity = ((byte)(255));
			this._ordersSelectedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._ordersSelectedLabel.TextUseParentText = true;
			this._ordersSelectedLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _tasksHeadingLabel
			// 
			this._tasksHeadingLabel.DatabaseKey = null;
			this._tasksHeadingLabel.Font = new System.Drawing.Font("Arial", 10F);
			this._tasksHeadingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._tasksHeadingLabel.ForeColor = System.Drawing.Color.White;
			this._tasksHeadingLabel.IdentifierForControl = null;
			this._tasksHeadingLabel.Location = new System.Drawing.Point(830, 384);
			this._tasksHeadingLabel.Name = "_tasksHeadingLabel";
			this._tasksHeadingLabel.Size = new System.Drawing.Size(194, 23);
			this._tasksHeadingLabel.StaticContentControl = true;
			this._tasksHeadingLabel.TabIndex = 30;
			this._tasksHeadingLabel.Text = "_tasksHeadingLabel";
			this._tasksHeadingLabel.TextAlignLocked = false;
			this._tasksHeadingLabel.TextColorKey = null;
			this._tasksHeadingLabel.TextDatabaseKey = null;
			this._tasksHeadingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._tasksHeadingLabel.TextMargin = 0;
			this._tasksHeadingLabel.TextOpacity = ((byte)(255));
			this._tasksHeadingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._tasksHeadingLabel.TextUseParentText = true;
			this._tasksHeadingLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _queueListColumn1Label
			// 
			this._queueListColumn1Label.DatabaseKey = null;
			this._queueListColumn1Label.Font = new System.Drawing.Font("Arial", 10F);
			this._queueListColumn1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._queueListColumn1Label.ForeColor = System.Drawing.Color.White;
			this._queueListColumn1Label.IdentifierForControl = null;
			this._queueListColumn1Label.Location = new System.Drawing.Point(32, 139);
			this._queueListColumn1Label.Name = "_queueListColumn1Label";
			this._queueListColumn1Label.Size = new System.Drawing.Size(91, 30);
			this._queueListColumn1Label.StaticContentControl = true;
			this._queueListColumn1Label.TabIndex = 31;
			this._queueListColumn1Label.Text = "_queueListColumn1Label";
			this._queueListColumn1Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._queueListColumn1Label.TextAlignLocked = false;
			this._queueListColumn1Label.TextColorKey = null;
			this._queueListColumn1Label.TextDatabaseKey = null;
			this._queueListColumn1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._queueListColumn1Label.TextMargin = 0;
			this._queueListColumn1Label.TextOpacity = ((byte)(255));
			this._queueListColumn1Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._queueListColumn1Label.TextUseParentText = true;
			this._queueListColumn1Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _queueListColumn2Label
			// 
			this._queueListColumn2Label.DatabaseKey = null;
			this._queueListColumn2Label.Font = new System.Drawing.Font("Arial", 10F);
			this._queueListColumn2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._queueListColumn2Label.ForeColor = System.Drawing.Color.White;
			this._queueListColumn2Label.IdentifierForControl = null;
			this._queueListColumn2Label.Location = new System.Drawing.Point(155, 139);
			this._queueListColumn2Label.Name = "_queueListColumn2Label";
			this._queueListColumn2Label.Size = new System.Drawing.Size(174, 30);
			this._queueListColumn2Label.StaticContentControl = true;
			this._queueListColumn2Label.TabIndex = 32;
			this._queueListColumn2Label.Text = "_queueListColumn2Label";
			this._queueListColumn2Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._queueListColumn2Label.TextAlignLocked = false;
			this._queueListColumn2Label.TextColorKey = null;
			this._queueListColumn2Label.TextDatabaseKey = null;
			this._queueListColumn2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._queueListColumn2Label.TextMargin = 0;
			this._queueListColumn2Label.TextOpacity = ((byte)(255));
			this._queueListColumn2Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._queueListColumn2Label.TextUseParentText = true;
			this._queueListColumn2Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _queueListColumn3Label
			// 
			this._queueListColumn3Label.DatabaseKey = null;
			this._queueListColumn3Label.Font = new System.Drawing.Font("Arial", 10F);
			this._queueListColumn3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._queueListColumn3Label.ForeColor = System.Drawing.Color.White;
			this._queueListColumn3Label.IdentifierForControl = null;
			this._queueListColumn3Label.Location = new System.Drawing.Point(364, 139);
			this._queueListColumn3Label.Name = "_queueListColumn3Label";
			this._queueListColumn3Label.Size = new System.Drawing.Size(112, 30);
			this._queueListColumn3Label.StaticContentControl = true;
			this._queueListColumn3Label.TabIndex = 33;
			this._queueListColumn3Label.Text = "_queueListColumn3Label";
			this._queueListColumn3Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._queueListColumn3Label.TextAlignLocked = false;
			this._queueListColumn3Label.TextColorKey = null;
			this._queueListColumn3Label.TextDatabaseKey = null;
			this._queueListColumn3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._queueListColumn3Label.TextMargin = 0;
			this._queueListColumn3Label.TextOpacity = ((byte)(255));
			this._queueListColumn3Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._queueListColumn3Label.TextUseParentText = true;
			this._queueListColumn3Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _queueListColumn4Label
			// 
			this._queueListColumn4Label.DatabaseKey = null;
			this._queueListColumn4Label.Font = new System.Drawing.Font("Arial", 10F);
			this._queueListColumn4Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._queueListColumn4Label.ForeColor = System.Drawing.Color.White;
			this._queueListColumn4Label.IdentifierForControl = null;
			this._queueListColumn4Label.Location = new System.Drawing.Point(509, 139);
			this._queueListColumn4Label.Name = "_queueListColumn4Label";
			this._queueListColumn4Label.Size = new System.Drawing.Size(113, 30);
			this._queueListColumn4Label.StaticContentControl = true;
			this._queueListColumn4Label.TabIndex = 34;
			this._queueListColumn4Label.Text = "_queueListColumn4Label";
			this._queueListColumn4Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._queueListColumn4Label.TextAlignLocked = false;
			this._queueListColumn4Label.TextColorKey = null;
			this._queueListColumn4Label.TextDatabaseKey = null;
			this._queueListColumn4Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._queueListColumn4Label.TextMargin = 0;
			this._queueListColumn4Label.TextOpacity = ((byte)(255));
			this._queueListColumn4Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._queueListColumn4Label.TextUseParentText = true;
			this._queueListColumn4Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _queueListColumn5Label
			// 
			this._queueListColumn5Label.DatabaseKey = null;
			this._queueListColumn5Label.Font = new System.Drawing.Font("Arial", 10F);
			this._queueListColumn5Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._queueListColumn5Label.ForeColor = System.Drawing.Color.White;
			this._queueListColumn5Label.IdentifierForControl = null;
			this._queueListColumn5Label.Location = new System.Drawing.Point(648, 139);
			this._queueListColumn5Label.Name = "_queueListColumn5Label";
			this._queueListColumn5Label.Size = new System.Drawing.Size(136, 30);
			this._queueListColumn5Label.StaticContentControl = true;
			this._queueListColumn5Label.TabIndex = 35;
			this._queueListColumn5Label.Text = "_queueListColumn5Label";
			this._queueListColumn5Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._queueListColumn5Label.TextAlignLocked = false;
			this._queueListColumn5Label.TextColorKey = null;
			this._queueListColumn5Label.TextDatabaseKey = null;
			this._queueListColumn5Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
			this._queueListColumn5Label.TextMargin = 0;
			this._queueListColumn5Label.TextOpacity = ((byte)(255));
			this._queueListColumn5Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._queueListColumn5Label.TextUseParentText = true;
			this._queueListColumn5Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _queueListHeadingLabel
			// 
			this._queueListHeadingLabel.DatabaseKey = null;
			this._queueListHeadingLabel.Font = new System.Drawing.Font("Arial", 10F);
			this._queueListHeadingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainTitle;
			this._queueListHeadingLabel.ForeColor = System.Drawing.Color.White;
			this._queueListHeadingLabel.IdentifierForControl = null;
			this._queueListHeadingLabel.Location = new System.Drawing.Point(23, 92);
			this._queueListHeadingLabel.Name = "_queueListHeadingLabel";
			this._queueListHeadingLabel.Size = new System.Drawing.Size(780, 31);
			this._queueListHeadingLabel.StaticContentControl = true;
			this._queueListHeadingLabel.TabIndex = 36;
			this._queueListHeadingLabel.Text = "_queueListHeadingLabel";
			this._queueListHeadingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._queueListHeadingLabel.TextAlignLocked = false;
			this._queueListHeadingLabel.TextColorKey = null;
			this._queueListHeadingLabel.TextDatabaseKey = null;
			this._queueListHeadingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainTitle;
			this._queueListHeadingLabel.TextMargin = 0;
			this._queueListHeadingLabel.TextOpacity = ((byte)(255));
			this._queueListHeadingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._queueListHeadingLabel.TextUseParentText = true;
			this._queueListHeadingLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// omJobGroupCtrl1
			// 
			this.omJobGroupCtrl1.BackColor = System.Drawing.SystemColors.Control;
			this.omJobGroupCtrl1.BackgroundBitmapKey = "OmJobGroup1.Background.NotSelected";
			this.omJobGroupCtrl1.CustomerIDLabelText = "";
			this.omJobGroupCtrl1.CustomerIDLabelVisible = true;
			this.omJobGroupCtrl1.ErrorDetailsButtonVisible = false;
			this.omJobGroupCtrl1.IsSelected = false;
			this.omJobGroupCtrl1.LabelColorMapKey = "OmJobGroup.TextColor.NotSelected";
			this.omJobGroupCtrl1.LocalizedCoordsLanguage = "";
			this.omJobGroupCtrl1.Location = new System.Drawing.Point(30, 181);
			this.omJobGroupCtrl1.Name = "omJobGroupCtrl1";
			this.omJobGroupCtrl1.OrderDateLabelText = null;
			this.omJobGroupCtrl1.OrderDateLabelVisible = true;
			this.omJobGroupCtrl1.OrderDetailsButtonVisible = false;
			this.omJobGroupCtrl1.OrderIDLabelText = null;
			this.omJobGroupCtrl1.OrderIDLabelVisible = true;
			this.omJobGroupCtrl1.OrderNumberLabelText = "";
			this.omJobGroupCtrl1.OrderNumberLabelVisible = true;
			this.omJobGroupCtrl1.OrderOutput1IconVisible = false;
			this.omJobGroupCtrl1.OrderOutput2IconVisible = false;
			this.omJobGroupCtrl1.OrderOutput3IconVisible = false;
			this.omJobGroupCtrl1.OrderOutput4IconVisible = false;
			this.omJobGroupCtrl1.OrderOutput5IconVisible = false;
			this.omJobGroupCtrl1.OrderOutput6IconVisible = false;
			this.omJobGroupCtrl1.OrderOutput7IconVisible = false;
			this.omJobGroupCtrl1.OrderOutput8IconVisible = false;
			this.omJobGroupCtrl1.OrderOutputDetailsLabelText = null;
			this.omJobGroupCtrl1.OrderOutputDetailsLabelVisible = true;
			this.omJobGroupCtrl1.OrderStatusLabelTag = null;
			this.omJobGroupCtrl1.OrderStatusLabelVisible = true;
			this.omJobGroupCtrl1.Size = new System.Drawing.Size(777, 82);
			this.omJobGroupCtrl1.TabIndex = 38;
			this.omJobGroupCtrl1.ThumbnailViewerVisible = false;
			this.omJobGroupCtrl1.OmJobGroupDetailsTouched += new System.EventHandler(this._omJobGroupCtrlDetails1_Touched);
			this.omJobGroupCtrl1.OmJobGroupTouched += new System.EventHandler(this._omJobGroupCtrl1_Touched);
			this.omJobGroupCtrl1.OmJobGroupErrorTouched += new System.EventHandler(this._omJobGroupCtrlError1_Touched);
			// 
			// omJobGroupCtrl2
			// 
			this.omJobGroupCtrl2.BackColor = System.Drawing.SystemColors.Control;
			this.omJobGroupCtrl2.BackgroundBitmapKey = "OmJobGroup1.Background.NotSelected";
			this.omJobGroupCtrl2.CustomerIDLabelText = "";
			this.omJobGroupCtrl2.CustomerIDLabelVisible = true;
			this.omJobGroupCtrl2.ErrorDetailsButtonVisible = false;
			this.omJobGroupCtrl2.IsSelected = false;
			this.omJobGroupCtrl2.LabelColorMapKey = "OmJobGroup.TextColor.NotSelected";
			this.omJobGroupCtrl2.LocalizedCoordsLanguage = "";
			this.omJobGroupCtrl2.Location = new System.Drawing.Point(30, 266);
			this.omJobGroupCtrl2.Name = "omJobGroupCtrl2";
			this.omJobGroupCtrl2.OrderDateLabelText = null;
			this.omJobGroupCtrl2.OrderDateLabelVisible = true;
			this.omJobGroupCtrl2.OrderDetailsButtonVisible = false;
			this.omJobGroupCtrl2.OrderIDLabelText = null;
			this.omJobGroupCtrl2.OrderIDLabelVisible = true;
			this.omJobGroupCtrl2.OrderNumberLabelText = "";
			this.omJobGroupCtrl2.OrderNumberLabelVisible = true;
			this.omJobGroupCtrl2.OrderOutput1IconVisible = false;
			this.omJobGroupCtrl2.OrderOutput2IconVisible = false;
			this.omJobGroupCtrl2.OrderOutput3IconVisible = false;
			this.omJobGroupCtrl2.OrderOutput4IconVisible = false;
			this.omJobGroupCtrl2.OrderOutput5IconVisible = false;
			this.omJobGroupCtrl2.OrderOutput6IconVisible = false;
			this.omJobGroupCtrl2.OrderOutput7IconVisible = false;
			this.omJobGroupCtrl1.OrderOutput8IconVisible = false;
			this.omJobGroupCtrl2.OrderOutputDetailsLabelText = null;
			this.omJobGroupCtrl2.OrderOutputDetailsLabelVisible = true;
			this.omJobGroupCtrl2.OrderStatusLabelTag = null;
			this.omJobGroupCtrl2.OrderStatusLabelVisible = true;
			this.omJobGroupCtrl2.Size = new System.Drawing.Size(777, 82);
			this.omJobGroupCtrl2.TabIndex = 39;
			this.omJobGroupCtrl2.ThumbnailViewerVisible = false;
			this.omJobGroupCtrl2.OmJobGroupDetailsTouched += new System.EventHandler(this._omJobGroupCtrlDetails2_Touched);
			this.omJobGroupCtrl2.OmJobGroupTouched += new System.EventHandler(this._omJobGroupCtrl2_Touched);
			this.omJobGroupCtrl2.OmJobGroupErrorTouched += new System.EventHandler(this._omJobGroupCtrlError2_Touched);
			// 
			// omJobGroupCtrl3
			// 
			this.omJobGroupCtrl3.BackColor = System.Drawing.SystemColors.Control;
			this.omJobGroupCtrl3.BackgroundBitmapKey = "OmJobGroup1.Background.NotSelected";
			this.omJobGroupCtrl3.CustomerIDLabelText = "";
			this.omJobGroupCtrl3.CustomerIDLabelVisible = true;
			this.omJobGroupCtrl3.ErrorDetailsButtonVisible = false;
			this.omJobGroupCtrl3.IsSelected = false;
			this.omJobGroupCtrl3.LabelColorMapKey = "OmJobGroup.TextColor.NotSelected";
			this.omJobGroupCtrl3.LocalizedCoordsLanguage = "";
			this.omJobGroupCtrl3.Location = new System.Drawing.Point(30, 351);
			this.omJobGroupCtrl3.Name = "omJobGroupCtrl3";
			this.omJobGroupCtrl3.OrderDateLabelText = null;
			this.omJobGroupCtrl3.OrderDateLabelVisible = true;
			this.omJobGroupCtrl3.OrderDetailsButtonVisible = false;
			this.omJobGroupCtrl3.OrderIDLabelText = null;
			this.omJobGroupCtrl3.OrderIDLabelVisible = true;
			this.omJobGroupCtrl3.OrderNumberLabelText = "";
			this.omJobGroupCtrl3.OrderNumberLabelVisible = true;
			this.omJobGroupCtrl3.OrderOutput1IconVisible = false;
			this.omJobGroupCtrl3.OrderOutput2IconVisible = false;
			this.omJobGroupCtrl3.OrderOutput3IconVisible = false;
			this.omJobGroupCtrl3.OrderOutput4IconVisible = false;
			this.omJobGroupCtrl3.OrderOutput5IconVisible = false;
			this.omJobGroupCtrl3.OrderOutput6IconVisible = false;
			this.omJobGroupCtrl3.OrderOutput7IconVisible = false;
			this.omJobGroupCtrl1.OrderOutput8IconVisible = false;
			this.omJobGroupCtrl3.OrderOutputDetailsLabelText = null;
			this.omJobGroupCtrl3.OrderOutputDetailsLabelVisible = true;
			this.omJobGroupCtrl3.OrderStatusLabelTag = null;
			this.omJobGroupCtrl3.OrderStatusLabelVisible = true;
			this.omJobGroupCtrl3.Size = new System.Drawing.Size(777, 82);
			this.omJobGroupCtrl3.TabIndex = 40;
			this.omJobGroupCtrl3.ThumbnailViewerVisible = false;
			this.omJobGroupCtrl3.OmJobGroupDetailsTouched += new System.EventHandler(this._omJobGroupCtrlDetails3_Touched);
			this.omJobGroupCtrl3.OmJobGroupTouched += new System.EventHandler(this._omJobGroupCtrl3_Touched);
			this.omJobGroupCtrl3.OmJobGroupErrorTouched += new System.EventHandler(this._omJobGroupCtrlError3_Touched);
			// 
			// omJobGroupCtrl4
			// 
			this.omJobGroupCtrl4.BackColor = System.Drawing.SystemColors.Control;
			this.omJobGroupCtrl4.BackgroundBitmapKey = "OmJobGroup1.Background.NotSelected";
			this.omJobGroupCtrl4.CustomerIDLabelText = "";
			this.omJobGroupCtrl4.CustomerIDLabelVisible = true;
			this.omJobGroupCtrl4.ErrorDetailsButtonVisible = false;
			this.omJobGroupCtrl4.IsSelected = false;
			this.omJobGroupCtrl4.LabelColorMapKey = "OmJobGroup.TextColor.NotSelected";
			this.omJobGroupCtrl4.LocalizedCoordsLanguage = "";
			this.omJobGroupCtrl4.Location = new System.Drawing.Point(30, 436);
			this.omJobGroupCtrl4.Name = "omJobGroupCtrl4";
			this.omJobGroupCtrl4.OrderDateLabelText = null;
			this.omJobGroupCtrl4.OrderDateLabelVisible = true;
			this.omJobGroupCtrl4.OrderDetailsButtonVisible = false;
			this.omJobGroupCtrl4.OrderIDLabelText = null;
			this.omJobGroupCtrl4.OrderIDLabelVisible = true;
			this.omJobGroupCtrl4.OrderNumberLabelText = "";
			this.omJobGroupCtrl4.OrderNumberLabelVisible = true;
			this.omJobGroupCtrl4.OrderOutput1IconVisible = false;
			this.omJobGroupCtrl4.OrderOutput2IconVisible = false;
			this.omJobGroupCtrl4.OrderOutput3IconVisible = false;
			this.omJobGroupCtrl4.OrderOutput4IconVisible = false;
			this.omJobGroupCtrl4.OrderOutput5IconVisible = false;
			this.omJobGroupCtrl4.OrderOutput6IconVisible = false;
			this.omJobGroupCtrl4.OrderOutput7IconVisible = false;
			this.omJobGroupCtrl1.OrderOutput8IconVisible = false;
			this.omJobGroupCtrl4.OrderOutputDetailsLabelText = null;
			this.omJobGroupCtrl4.OrderOutputDetailsLabelVisible = true;
			this.omJobGroupCtrl4.OrderStatusLabelTag = null;
			this.omJobGroupCtrl4.OrderStatusLabelVisible = true;
			this.omJobGroupCtrl4.Size = new System.Drawing.Size(777, 82);
			this.omJobGroupCtrl4.TabIndex = 41;
			this.omJobGroupCtrl4.ThumbnailViewerVisible = false;
			this.omJobGroupCtrl4.OmJobGroupDetailsTouched += new System.EventHandler(this._omJobGroupCtrlDetails4_Touched);
			this.omJobGroupCtrl4.OmJobGroupTouched += new System.EventHandler(this._omJobGroupCtrl4_Touched);
			this.omJobGroupCtrl4.OmJobGroupErrorTouched += new System.EventHandler(this._omJobGroupCtrlError4_Touched);
			// 
			// omJobGroupCtrl5
			// 
			this.omJobGroupCtrl5.BackColor = System.Drawing.SystemColors.Control;
			this.omJobGroupCtrl5.BackgroundBitmapKey = "OmJobGroup1.Background.NotSelected";
			this.omJobGroupCtrl5.CustomerIDLabelText = "";
			this.omJobGroupCtrl5.CustomerIDLabelVisible = true;
			this.omJobGroupCtrl5.ErrorDetailsButtonVisible = false;
			this.omJobGroupCtrl5.IsSelected = false;
			this.omJobGroupCtrl5.LabelColorMapKey = "OmJobGroup.TextColor.NotSelected";
			this.omJobGroupCtrl5.LocalizedCoordsLanguage = "";
			this.omJobGroupCtrl5.Location = new System.Drawing.Point(30, 520);
			this.omJobGroupCtrl5.Name = "omJobGroupCtrl5";
			this.omJobGroupCtrl5.OrderDateLabelText = null;
			this.omJobGroupCtrl5.OrderDateLabelVisible = true;
			this.omJobGroupCtrl5.OrderDetailsButtonVisible = false;
			this.omJobGroupCtrl5.OrderIDLabelText = null;
			this.omJobGroupCtrl5.OrderIDLabelVisible = true;
			this.omJobGroupCtrl5.OrderNumberLabelText = "";
			this.omJobGroupCtrl5.OrderNumberLabelVisible = true;
			this.omJobGroupCtrl5.OrderOutput1IconVisible = false;
			this.omJobGroupCtrl5.OrderOutput2IconVisible = false;
			this.omJobGroupCtrl5.OrderOutput3IconVisible = false;
			this.omJobGroupCtrl5.OrderOutput4IconVisible = false;
			this.omJobGroupCtrl5.OrderOutput5IconVisible = false;
			this.omJobGroupCtrl5.OrderOutput6IconVisible = false;
			this.omJobGroupCtrl5.OrderOutput7IconVisible = false;
			this.omJobGroupCtrl1.OrderOutput8IconVisible = false;
			this.omJobGroupCtrl5.OrderOutputDetailsLabelText = null;
			this.omJobGroupCtrl5.OrderOutputDetailsLabelVisible = true;
			this.omJobGroupCtrl5.OrderStatusLabelTag = null;
			this.omJobGroupCtrl5.OrderStatusLabelVisible = true;
			this.omJobGroupCtrl5.Size = new System.Drawing.Size(777, 82);
			this.omJobGroupCtrl5.TabIndex = 42;
			this.omJobGroupCtrl5.ThumbnailViewerVisible = false;
			this.omJobGroupCtrl5.OmJobGroupDetailsTouched += new System.EventHandler(this._omJobGroupCtrlDetails5_Touched);
			this.omJobGroupCtrl5.OmJobGroupTouched += new System.EventHandler(this._omJobGroupCtrl5_Touched);
			this.omJobGroupCtrl5.OmJobGroupErrorTouched += new System.EventHandler(this._omJobGroupCtrlError5_Touched);
			// 
			// omJobGroupCtrl6
			// 
			this.omJobGroupCtrl6.BackColor = System.Drawing.SystemColors.Control;
			this.omJobGroupCtrl6.BackgroundBitmapKey = "OmJobGroup1.Background.NotSelected";
			this.omJobGroupCtrl6.CustomerIDLabelText = "";
			this.omJobGroupCtrl6.CustomerIDLabelVisible = true;
			this.omJobGroupCtrl6.ErrorDetailsButtonVisible = false;
			this.omJobGroupCtrl6.IsSelected = false;
			this.omJobGroupCtrl6.LabelColorMapKey = "OmJobGroup.TextColor.NotSelected";
			this.omJobGroupCtrl6.LocalizedCoordsLanguage = "";
			this.omJobGroupCtrl6.Location = new System.Drawing.Point(30, 608);
			this.omJobGroupCtrl6.Name = "omJobGroupCtrl6";
			this.omJobGroupCtrl6.OrderDateLabelText = null;
			this.omJobGroupCtrl6.OrderDateLabelVisible = true;
			this.omJobGroupCtrl6.OrderDetailsButtonVisible = false;
			this.omJobGroupCtrl6.OrderIDLabelText = null;
			this.omJobGroupCtrl6.OrderIDLabelVisible = true;
			this.omJobGroupCtrl6.OrderNumberLabelText = "";
			this.omJobGroupCtrl6.OrderNumberLabelVisible = true;
			this.omJobGroupCtrl6.OrderOutput1IconVisible = false;
			this.omJobGroupCtrl6.OrderOutput2IconVisible = false;
			this.omJobGroupCtrl6.OrderOutput3IconVisible = false;
			this.omJobGroupCtrl6.OrderOutput4IconVisible = false;
			this.omJobGroupCtrl6.OrderOutput5IconVisible = false;
			this.omJobGroupCtrl6.OrderOutput6IconVisible = false;
			this.omJobGroupCtrl6.OrderOutput7IconVisible = false;
			this.omJobGroupCtrl1.OrderOutput8IconVisible = false;
			this.omJobGroupCtrl6.OrderOutputDetailsLabelText = null;
			this.omJobGroupCtrl6.OrderOutputDetailsLabelVisible = true;
			this.omJobGroupCtrl6.OrderStatusLabelTag = null;
			this.omJobGroupCtrl6.OrderStatusLabelVisible = true;
			this.omJobGroupCtrl6.Size = new System.Drawing.Size(777, 82);
			this.omJobGroupCtrl6.TabIndex = 43;
			this.omJobGroupCtrl6.ThumbnailViewerVisible = false;
			this.omJobGroupCtrl6.OmJobGroupDetailsTouched += new System.EventHandler(this._omJobGroupCtrlDetails6_Touched);
			this.omJobGroupCtrl6.OmJobGroupTouched += new System.EventHandler(this._omJobGroupCtrl6_Touched);
			this.omJobGroupCtrl6.OmJobGroupErrorTouched += new System.EventHandler(this._omJobGroupCtrlError6_Touched);
			// 
			// imageBox1
			// 
			this.imageBox1.DatabaseKey = "Setup.5ColumnTitles";
			this.imageBox1.Location = new System.Drawing.Point(18, 128);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(786, 52);
			this.imageBox1.TabIndex = 44;
			// 
			// _tasksButton1Label
			// 
			this._tasksButton1Label.DatabaseKey = null;
			this._tasksButton1Label.Font = new System.Drawing.Font("Arial", 10F);
			this._tasksButton1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._tasksButton1Label.ForeColor = System.Drawing.Color.White;
			this._tasksButton1Label.IdentifierForControl = null;
			this._tasksButton1Label.Location = new System.Drawing.Point(834, 486);
			this._tasksButton1Label.Name = "_tasksButton1Label";
			this._tasksButton1Label.Size = new System.Drawing.Size(75, 48);
			this._tasksButton1Label.StaticContentControl = true;
			this._tasksButton1Label.TabIndex = 46;
			this._tasksButton1Label.Text = "_tasksButton1Label";
			this._tasksButton1Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this._tasksButton1Label.TextAlignLocked = false;
			this._tasksButton1Label.TextColorKey = null;
			this._tasksButton1Label.TextDatabaseKey = null;
			this._tasksButton1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._tasksButton1Label.TextMargin = 0;
			this._tasksButton1Label.TextOpacity = ((byte)(255));
			this._tasksButton1Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._tasksButton1Label.TextUseParentText = true;
			this._tasksButton1Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _tasksButton2Label
			// 
			this._tasksButton2Label.DatabaseKey = null;
			this._tasksButton2Label.Font = new System.Drawing.Font("Arial", 10F);
			this._tasksButton2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._tasksButton2Label.ForeColor = System.Drawing.Color.White;
			this._tasksButton2Label.IdentifierForControl = null;
			this._tasksButton2Label.Location = new System.Drawing.Point(938, 486);
			this._tasksButton2Label.Name = "_tasksButton2Label";
			this._tasksButton2Label.Size = new System.Drawing.Size(75, 48);
			this._tasksButton2Label.StaticContentControl = true;
			this._tasksButton2Label.TabIndex = 47;
			this._tasksButton2Label.Text = "_tasksButton2Label";
			this._tasksButton2Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this._tasksButton2Label.TextAlignLocked = false;
			this._tasksButton2Label.TextColorKey = null;
			this._tasksButton2Label.TextDatabaseKey = null;
			this._tasksButton2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._tasksButton2Label.TextMargin = 0;
			this._tasksButton2Label.TextOpacity = ((byte)(255));
			this._tasksButton2Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._tasksButton2Label.TextUseParentText = true;
			this._tasksButton2Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _tasksButton3Label
			// 
			this._tasksButton3Label.DatabaseKey = null;
			this._tasksButton3Label.Font = new System.Drawing.Font("Arial", 10F);
			this._tasksButton3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._tasksButton3Label.ForeColor = System.Drawing.Color.White;
			this._tasksButton3Label.IdentifierForControl = null;
			this._tasksButton3Label.Location = new System.Drawing.Point(832, 616);
			this._tasksButton3Label.Name = "_tasksButton3Label";
			this._tasksButton3Label.Size = new System.Drawing.Size(75, 48);
			this._tasksButton3Label.StaticContentControl = true;
			this._tasksButton3Label.TabIndex = 48;
			this._tasksButton3Label.Text = "_tasksButton3Label";
			this._tasksButton3Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this._tasksButton3Label.TextAlignLocked = false;
			this._tasksButton3Label.TextColorKey = null;
			this._tasksButton3Label.TextDatabaseKey = null;
			this._tasksButton3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._tasksButton3Label.TextMargin = 0;
			this._tasksButton3Label.TextOpacity = ((byte)(255));
			this._tasksButton3Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._tasksButton3Label.TextUseParentText = true;
			this._tasksButton3Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _tasksButton4Label
			// 
			this._tasksButton4Label.DatabaseKey = null;
			this._tasksButton4Label.Font = new System.Drawing.Font("Arial", 10F);
			this._tasksButton4Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._tasksButton4Label.ForeColor = System.Drawing.Color.White;
			this._tasksButton4Label.IdentifierForControl = null;
			this._tasksButton4Label.Location = new System.Drawing.Point(938, 616);
			this._tasksButton4Label.Name = "_tasksButton4Label";
			this._tasksButton4Label.Size = new System.Drawing.Size(75, 48);
			this._tasksButton4Label.StaticContentControl = true;
			this._tasksButton4Label.TabIndex = 49;
			this._tasksButton4Label.Text = "_tasksButton4Label";
			this._tasksButton4Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this._tasksButton4Label.TextAlignLocked = false;
			this._tasksButton4Label.TextColorKey = null;
			this._tasksButton4Label.TextDatabaseKey = null;
			this._tasksButton4Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this._tasksButton4Label.TextMargin = 0;
			this._tasksButton4Label.TextOpacity = ((byte)(255));
			this._tasksButton4Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this._tasksButton4Label.TextUseParentText = true;
			this._tasksButton4Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// _horizLine_imageBox
			// 
			this._horizLine_imageBox.DatabaseKey = "Setup.HorizontalLine";
			this._horizLine_imageBox.Location = new System.Drawing.Point(830, 379);
			this._horizLine_imageBox.Name = "_horizLine_imageBox";
			this._horizLine_imageBox.Size = new System.Drawing.Size(187, 3);
			this._horizLine_imageBox.TabIndex = 50;
			// 
			// FormOmOrderQueueBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ButtonPlatformVisible = false;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this._tasksButton3Label);
			this.Controls.Add(this._horizLine_imageBox);
			this.Controls.Add(this._ordersRangeLabel);
			this.Controls.Add(this._tasksButton4Label);
			this.Controls.Add(this._tasksButton2Label);
			this.Controls.Add(this._tasksButton1Label);
			this.Controls.Add(this._deselectAllButtonLabel);
			this.Controls.Add(this._deselectAll_Button);
			this.Controls.Add(this._queueListColumn5Label);
			this.Controls.Add(this._queueListColumn4Label);
			this.Controls.Add(this._queueListColumn3Label);
			this.Controls.Add(this._queueListColumn2Label);
			this.Controls.Add(this._queueListColumn1Label);
			this.Controls.Add(this.imageBox1);
			this.Controls.Add(this.omJobGroupCtrl6);
			this.Controls.Add(this.omJobGroupCtrl5);
			this.Controls.Add(this.omJobGroupCtrl4);
			this.Controls.Add(this.omJobGroupCtrl3);
			this.Controls.Add(this.omJobGroupCtrl2);
			this.Controls.Add(this.omJobGroupCtrl1);
			this.Controls.Add(this._selectAll_button);
			this.Controls.Add(this._queueListHeadingLabel);
			this.Controls.Add(this._tasksHeadingLabel);
			this.Controls.Add(this._ordersSelectedLabel);
			this.Controls.Add(this._selectAllButtonLabel);
			this.Controls.Add(this.PageNextButtonLabel);
			this.Controls.Add(this.PagePrevButtonLabel);
			this.Controls.Add(this._tasksButton4Button);
			this.Controls.Add(this._tasksButton1Button);
			this.Controls.Add(this._tasksButton3Button);
			this.Controls.Add(this._tasksButton2Button);
			this.Controls.Add(this.PageNextButton);
			this.Controls.Add(this.PagePrevButton);
			this.Controls.Add(this._tasksBox);
			this.Controls.Add(this._queueListBox);
			this.Name = this.Text;
			this.ShowInTaskbar = false;
			this.Text = "FormOmOrderQueueBase";
			this.Controls.SetChildIndex(this._queueListBox, 0);
			this.Controls.SetChildIndex(this._tasksBox, 0);
			this.Controls.SetChildIndex(this.PagePrevButton, 0);
			this.Controls.SetChildIndex(this.PageNextButton, 0);
			this.Controls.SetChildIndex(this._tasksButton2Button, 0);
			this.Controls.SetChildIndex(this._tasksButton3Button, 0);
			this.Controls.SetChildIndex(this._tasksButton1Button, 0);
			this.Controls.SetChildIndex(this._tasksButton4Button, 0);
			this.Controls.SetChildIndex(this.PagePrevButtonLabel, 0);
			this.Controls.SetChildIndex(this.PageNextButtonLabel, 0);
			this.Controls.SetChildIndex(this._selectAllButtonLabel, 0);
			this.Controls.SetChildIndex(this._ordersSelectedLabel, 0);
			this.Controls.SetChildIndex(this._tasksHeadingLabel, 0);
			this.Controls.SetChildIndex(this._queueListHeadingLabel, 0);
			this.Controls.SetChildIndex(this._selectAll_button, 0);
			this.Controls.SetChildIndex(this.omJobGroupCtrl1, 0);
			this.Controls.SetChildIndex(this.omJobGroupCtrl2, 0);
			this.Controls.SetChildIndex(this.omJobGroupCtrl3, 0);
			this.Controls.SetChildIndex(this.omJobGroupCtrl4, 0);
			this.Controls.SetChildIndex(this.omJobGroupCtrl5, 0);
			this.Controls.SetChildIndex(this.omJobGroupCtrl6, 0);
			this.Controls.SetChildIndex(this.imageBox1, 0);
			this.Controls.SetChildIndex(this._queueListColumn1Label, 0);
			this.Controls.SetChildIndex(this._queueListColumn2Label, 0);
			this.Controls.SetChildIndex(this._queueListColumn3Label, 0);
			this.Controls.SetChildIndex(this._queueListColumn4Label, 0);
			this.Controls.SetChildIndex(this._queueListColumn5Label, 0);
			this.Controls.SetChildIndex(this._deselectAll_Button, 0);
			this.Controls.SetChildIndex(this._deselectAllButtonLabel, 0);
			this.Controls.SetChildIndex(this._tasksButton1Label, 0);
			this.Controls.SetChildIndex(this._tasksButton2Label, 0);
			this.Controls.SetChildIndex(this._tasksButton4Label, 0);
			this.Controls.SetChildIndex(this._ordersRangeLabel, 0);
			this.Controls.SetChildIndex(this._horizLine_imageBox, 0);
			this.Controls.SetChildIndex(this._tasksButton3Label, 0);
			this.ResumeLayout(false);

		}
		#endregion


		#region KIOSK STUFF

		/// <summary>
		/// Entry point each time the view is shown. The controller is told first so its answers are
		/// current, and then panel visibility is applied. Next, the start page is chosen to contain
		/// the controller's current index (13 gives page 13 / 6 = 2, first item 12). Last, the
		/// selection is restored, the page drawn and the timer started.
		/// </summary>
		public void KioskViewActivated()
		{
			MyController.EnteringForm();
			SetTaskButtonVisibility();
			_tasksBox.Visible			  = _horizLine_imageBox.Visible		    = _tasksBoxVisible;
			_selectAll_button.Visible	   = _selectAllButtonLabel.Visible	   = _selectButtonsVisible;
			_deselectAll_Button.Visible	  = _deselectAllButtonLabel.Visible	  = _selectButtonsVisible;
			_ordersSelectedLabel.Visible							   		  = _selectButtonsVisible;

			// The MyController.GetCurrentIndex() allows to set the start page correctly so that
			// the list of orders actually starts with the page that contains the selected index.
			if ( MyController.GetCurrentIndex() > 0 )
			{
				int whichPage = MyController.GetCurrentIndex() / NUM_DISPLAY_PER_PAGE;
				m_nFirstItem = whichPage * NUM_DISPLAY_PER_PAGE;
			}
			else
			{
				m_nFirstItem = 0;
			}

			// The controller's list is used directly, not copied, so later selection changes and
			// clears act on that same object; when it returns null, a new empty list is used.
			if ( MyController.GetCurrentSelectedItems() == null )
				m_selectedIdxs = new ArrayList();
			else
				m_selectedIdxs = MyController.GetCurrentSelectedItems();

			RefreshOrderData();
			RefreshTimer.Start();
		}
		// PageTransition
		public bool ActionVisible
		{
			// The action button is reported hidden, though the action keys below still answer if
			// asked.
			get
			{
				return false;
			}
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
				return "PM2K_CONTINUE_LBL";
			}
		}

		// PageTransition2
		protected override bool VerifyStartOver()
		{
			// Start-over and previous both go ahead without any confirmation.
			return true;
		}

		protected override bool VerifyPrevious()
		{
			return true;
		}

		/// <summary>
		/// The Previous slot is shown as a Done button (see PreviousBtnKey). Pressing it stops the
		/// timer, lets the controller prepare for start-over and then takes the base start-over
		/// path.
		/// </summary>
		public override void HandlePrevious()
		{
			RefreshTimer	= null;
			MyController.PrepToExitForStartOver();
			base.HandleStartOver();
		}
		/// <summary>
		/// The StartOver slot carries the Previous graphic and text and shows when the controller
		/// says so. Pressing it stops the timer, prepares the controller for going back and takes
		/// the base previous path, always returning true.
		/// </summary>
		public override bool HandleStartOver()
		{
			RefreshTimer	= null;
			MyController.PrepToExitForPrevious();
			base.HandlePrevious( );
			return true;
		}
		/// <summary>
		/// A timeout leaves the form the same way as Done: the timer stops, the controller prepares
		/// for start-over and the base start-over runs.
		/// </summary>
		public override void HandleTimeout()
		{
			RefreshTimer	= null;
			MyController.PrepToExitForStartOver();
			base.HandleStartOver();
		}

		public override bool PreviousVisible
		{
			get
			{
				return true;	 // According to gui prototype
			}
		}
		public override string	PreviousBtnKey
		{
			get
			{
				return "Common.SmallDone";
			}
		}
		public override string PreviousTextKey
		{
			get
			{
				return "Common.Done";
			}
		}
		public override bool  StartOverVisible
		{
			get
			{
				return MyController.IsPreviousVisible();
			}
		}
		public override string  StartOverBtnKey
		{
			get
			{
				return  "Navigate.Previous";
			}
		}
		public override string StartOverTextKey
		{
			get
			{
				return "ICE_BTN_PREVIOUS";
			}
		}
		// INavigationPanelReflectionSettings
		public string PreviousReflectionKey
		{
			// Only the Previous slot, shown as Done, has a reflection graphic; the action and
			// start-over reflections return null.
			get
			{
				return "Common.SmallYellowReflection";
			}
		}

		public string ActionReflectionKey
		{
			get
			{
				return null;
			}
		}

		public string StartOverReflectionKey
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// The queue manager button is hidden on this form whether or not the kiosk is idle.
		/// </summary>
		public override bool QueueManagerButtonVisible
		{
			get
			{
				return false;
			}
		}

		public override bool QueueManagerButtonVisibleWhenIdle
		{
			get
			{
				return false;
			}
		}



		#endregion
	}
}
