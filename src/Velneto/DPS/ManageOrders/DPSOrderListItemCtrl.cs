/*
 * Draws one order row of the manage-orders list and keeps its fulfillment columns in step with
 * what callers set. Per column, the icon state, exception, label and output text are stored in
 * parallel arrays. Each of the three setters saves its value and calls UpdateIcon, which rebuilds
 * that column's text and colour from all four arrays. OrderView switches the row between the
 * active-queue layout (icons) and the customer layout (phone and status). The left and right
 * scroll states decide together whether the single scroll button shows and which way it points.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.ManageOrders
{
	/// <summary>
	/// One row of the manage-orders list (FormManageOrdersBase shows nine): the order's number, customer, phone,
	/// date, status and priority, its details button, and in the active queue one fulfillment icon (state and label)
	/// and output location per visible fulfillment column, with the scroll buttons that lead to columns off screen.
	/// </summary>
	public class DPSOrderListItemCtrl : KioskUserControlBase
	{
		public const int NUMCOLUMNS = 7;

		public ImageButton btnDetails;
		public ImageButton btnScroll;
		protected TransparentLabel lblOrderNumber;
		protected TransparentLabel lblCustomerName;
		protected TransparentLabel lblPhone;
		protected TransparentLabel lblDate;
		protected TransparentLabel lblStatus;
		protected TransparentLabel lblPriority;
		/// <summary>
		/// These five arrays are indexed by column 0 to NUMCOLUMNS-1, so a column's state,
		/// exception, label and output text are read together by UpdateIcon.
		/// </summary>
		protected TransparentLabel[] m_arrIcons = new TransparentLabel[NUMCOLUMNS];
		private DPSFulfillmentIconStates[] m_arrIconStates = new DPSFulfillmentIconStates[NUMCOLUMNS];
		private DPSExceptionStatus[] m_arrExceptions = new DPSExceptionStatus[NUMCOLUMNS];
		private string[] m_arrIconLabels = new string[NUMCOLUMNS];
		private string[] m_arrOutputTexts = new string[NUMCOLUMNS];
		private bool m_bHilighted;
		private DPSOrderView m_eOrderView = DPSOrderView.ActiveQ;
		private DPSScrollToStates m_eLeftScrollState = DPSScrollToStates.DontShow;
		private DPSScrollToStates m_eRightScrollState = DPSScrollToStates.DontShow;

		public event EventHandler OnDetailButtonClick;
		public event ScrollButtonEventHandler OnScrollButtonClick;

		public DPSOrderListItemCtrl()
		{
			// under the column headers of the queue screens (the row stands at x 22 of the screen)
			lblOrderNumber = AddLabel(42, 62);
			lblDate = AddLabel(108, 93);
			lblPriority = AddLabel(204, 73);
			lblCustomerName = AddLabel(280, 218);
			lblPhone = AddLabel(501, 218);
			lblStatus = AddLabel(722, 130);
			for (int i = 0; i < NUMCOLUMNS; i++)
			{
				// Columns are spaced 74 apart: column 2 starts at 385 + 2*74 = 533.
				m_arrIcons[i] = AddLabel(385 + i * 74, 68);
				m_arrIcons[i].Visible = false;
			}
			btnDetails = new ImageButton();
			btnDetails.Name = "btnDetails";
			btnDetails.TextDatabaseKey = "FormManageOrders.btnDetails";
			btnDetails.DatabaseKey = "FormManageOrders.btnDetails";
			btnDetails.Bounds = new Rectangle(860, 4, 76, 36);
			// The handler is checked for null so a click with no subscriber does nothing.
			btnDetails.Click += delegate(object sender, EventArgs e) { if (OnDetailButtonClick != null) OnDetailButtonClick(this, e); };
			btnScroll = new ImageButton();
			btnScroll.Name = "btnScroll";
			btnScroll.Bounds = new Rectangle(700, 4, 40, 36);
			btnScroll.Visible = false;
			btnScroll.Click += delegate(object sender, EventArgs e)
			{
				// The argument is true exactly when the left state is not a scroll target, which
				// is when UpdateScrollButton shows ">".
				if (OnScrollButtonClick != null)
					OnScrollButtonClick(this, new ScrollButtonEventArgs(!IsScrollTarget(m_eLeftScrollState)));
			};
			Controls.Add(btnDetails);
			Controls.Add(btnScroll);
			Size = new Size(940, 45);
		}

		private TransparentLabel AddLabel(int x, int width)
		{
			TransparentLabel label = new TransparentLabel();
			label.Bounds = new Rectangle(x, 4, width, 36);
			// Clicks on a label are raised as the row's own Click, so any part of the row reacts
			// like the row itself.
			label.Click += delegate(object sender, EventArgs e) { OnClick(e); };
			Controls.Add(label);
			return label;
		}

		public bool Hilighted
		{
			get { return m_bHilighted; }
			set
			{
				m_bHilighted = value;
				BackColor = value ? Color.FromArgb(255, 230, 150) : Color.FromArgb(190, 190, 190);
			}
		}

		public string OrderNumber { get { return lblOrderNumber.Text; } set { lblOrderNumber.Text = value; } }
		public string CustomerName { get { return lblCustomerName.Text; } set { lblCustomerName.Text = value; } }
		public string Phone { get { return lblPhone.Text; } set { lblPhone.Text = value; } }
		public string Date { get { return lblDate.Text; } set { lblDate.Text = value; } }
		public string Status { get { return lblStatus.Text; } set { lblStatus.Text = value; } }
		public string Priority { get { return lblPriority.Text; } set { lblPriority.Text = value; } }
		public bool EnableDetailsBtn { get { return btnDetails.Enabled; } set { btnDetails.Enabled = value; } }

		/// <summary>The queue the row shows: the active queue shows the fulfillment icons in place of the customer's details.</summary>
		public DPSOrderView OrderView
		{
			get { return m_eOrderView; }
			set
			{
				m_eOrderView = value;
				bool active = value == DPSOrderView.ActiveQ;
				// The icons start at x 385, so the customer name (x 280) is cut to 100 wide
				// (ending at 380) to stay clear of them, and phone and status are hidden beneath
				// them.
				lblCustomerName.Width = active ? 100 : 218;
				lblPhone.Visible = lblStatus.Visible = !active;
				foreach (TransparentLabel icon in m_arrIcons)
					icon.Visible = active;
			}
		}

		public DPSScrollToStates LeftScrollState
		{
			get { return m_eLeftScrollState; }
			set { m_eLeftScrollState = value; UpdateScrollButton(); }
		}

		public DPSScrollToStates RightScrollState
		{
			get { return m_eRightScrollState; }
			set { m_eRightScrollState = value; UpdateScrollButton(); }
		}

		private void UpdateScrollButton()
		{
			// One button serves both directions: if both states are scroll targets, the left one
			// wins and the button shows "<".
			btnScroll.Visible = IsScrollTarget(m_eLeftScrollState) || IsScrollTarget(m_eRightScrollState);
			btnScroll.Text = IsScrollTarget(m_eLeftScrollState) ? "<" : ">";
		}

		private static bool IsScrollTarget(DPSScrollToStates state)
		{
			// DontShow and NoScroll both mean there is nowhere to scroll, so either hides the
			// button for that side.
			return state != DPSScrollToStates.DontShow && state != DPSScrollToStates.NoScroll;
		}

		public void SetIconState(int nColumn, DPSFulfillmentIconStates state, DPSExceptionStatus exception)
		{
			// Column numbers outside 0 to NUMCOLUMNS-1 are ignored without any error.
			if (nColumn < 0 || nColumn >= NUMCOLUMNS) return;
			m_arrIconStates[nColumn] = state;
			m_arrExceptions[nColumn] = exception;
			UpdateIcon(nColumn);
		}

		public void SetIconLabel(int nColumn, string label)
		{
			if (nColumn < 0 || nColumn >= NUMCOLUMNS) return;
			m_arrIconLabels[nColumn] = label;
			UpdateIcon(nColumn);
		}

		public void SetOutputText(int nColumn, string text)
		{
			if (nColumn < 0 || nColumn >= NUMCOLUMNS) return;
			m_arrOutputTexts[nColumn] = text;
			UpdateIcon(nColumn);
		}

		/// <summary>The text that stands for the step's icon (FormManageOrders.Step...): none for a column the order has no step in.</summary>
		private static string StateText(DPSFulfillmentIconStates state)
		{
			if (state == DPSFulfillmentIconStates.StepNone)
				return "";
			// The array is indexed by the state's numeric value, so its order has to match
			// DPSFulfillmentIconStates.
			string[] keys = { "", "StepScheduled", "StepQueued", "StepActive", "StepPaused", "StepComplete", "StepNotScheduled", "StepStopped", "StepWaitRelease", "StepOrderPaused" };
			return MediaSupport.Instance.GetTextString("FormManageOrders." + keys[(int)state]);
		}

		private void UpdateIcon(int nColumn)
		{
			// A non-empty label set through SetIconLabel replaces the state text. Otherwise, with
			// no label and state StepQueued, the text is the StepQueued string, and any output
			// text is appended on a second line.
			string text = string.IsNullOrEmpty(m_arrIconLabels[nColumn]) ? StateText(m_arrIconStates[nColumn]) : m_arrIconLabels[nColumn];
			if (!string.IsNullOrEmpty(m_arrOutputTexts[nColumn]))
				text += "\n" + m_arrOutputTexts[nColumn];
			m_arrIcons[nColumn].Text = text;
			// An error colours the column dark red and a warning dark orange. Any other exception
			// status falls back to the row's own ForeColor.
			m_arrIcons[nColumn].ForeColor = m_arrExceptions[nColumn] == DPSExceptionStatus.OrderError ? Color.DarkRed
				: m_arrExceptions[nColumn] == DPSExceptionStatus.OrderWarning ? Color.DarkOrange : ForeColor;
		}
	}
}
