using System;
using System.Drawing;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.ManageOrders
{
	/// <summary>
	/// One row of the XL (1920x1080) manage-orders list (FormManageOrdersBaseXL shows nine): the row of
	/// DPSOrderListItemCtrl laid out under the XL queues' column headers, with the order's source (Net2Retail,
	/// active and network queues) and, in the completed queue, a private order whose customer is hidden until
	/// the order's PIN is entered.
	/// </summary>
	public class DPSOrderListItemCtrlXL : DPSOrderListItemCtrl
	{
		private const int ColumnWidth = 100;

		private TransparentLabel lblSource;
		private bool m_bPrivate;
		private DPSOrderView m_eOrderView = DPSOrderView.ActiveQ;

		public DPSOrderListItemCtrlXL()
		{
			lblSource = new TransparentLabel();
			lblSource.Click += delegate(object sender, EventArgs e) { OnClick(e); };
			Controls.Add(lblSource);
			// the row stands at x 62 of the screen: its columns lie under the queues' headers
			Place(lblOrderNumber, 68, 100);
			Place(lblDate, 169, 128);
			Place(lblPriority, 298, 100);
			btnDetails.Bounds = new Rectangle(1700, 8, 48, 48);
			btnScroll.Bounds = new Rectangle(748, 8, 40, 48);
			Size = new Size(1756, 64);
			OrderView = DPSOrderView.ActiveQ;
		}

		private static void Place(TransparentLabel label, int x, int width)
		{
			label.Bounds = new Rectangle(x, 4, width, 56);
		}

		/// <summary>The queue the row shows, each with its columns: the active queue its source, customer and fulfillment
		/// icons; the network queue its source, customer, phone and status; the others the customer, phone and the
		/// output locations.</summary>
		public new DPSOrderView OrderView
		{
			get { return m_eOrderView; }
			set
			{
				base.OrderView = value;
				m_eOrderView = value;
				bool active = value == DPSOrderView.ActiveQ;
				bool network = value == DPSOrderView.NetworkQ;
				lblSource.Visible = active || network;
				lblStatus.Visible = network;
				if (active)
				{
					Place(lblSource, 399, 199);
					Place(lblCustomerName, 599, 190);
				}
				else if (network)
				{
					Place(lblSource, 400, 268);
					Place(lblCustomerName, 670, 589);
					Place(lblPhone, 1260, 268);
					Place(lblStatus, 1529, 165);
				}
				else
				{
					Place(lblCustomerName, 399, 589);
					Place(lblPhone, 989, 268);
				}
				for (int i = 0; i < NUMCOLUMNS; i++)
				{
					Place(m_arrIcons[i], (active ? 792 : 1258) + i * ColumnWidth, ColumnWidth - 1);
					m_arrIcons[i].Visible = active || (!network && m_arrIcons[i].Right < btnDetails.Left);
				}
				ShowCustomer();
			}
		}

		/// <summary>Where the order came from (OrderInfoHelper.OrderSource).</summary>
		public string Net2RetailSource
		{
			get { return lblSource.Text; }
			set { lblSource.Text = value; }
		}

		/// <summary>A private completed order: its customer's name and phone stay hidden.</summary>
		public bool IsPrivate
		{
			get { return m_bPrivate; }
			set
			{
				m_bPrivate = value;
				ShowCustomer();
			}
		}

		private void ShowCustomer()
		{
			lblCustomerName.Visible = !m_bPrivate;
			lblPhone.Visible = !m_bPrivate && m_eOrderView != DPSOrderView.ActiveQ;
		}
	}
}
