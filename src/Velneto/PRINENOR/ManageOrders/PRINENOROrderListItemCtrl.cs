/*
 * Builds one order-list row as a 1760x72 user control: order number, date and customer labels,
 * NUMCOLUMNS column labels set side by side at 100-pixel steps, and a Details button at the right.
 * Each column keeps its fulfillment state, exception status and free text in parallel arrays.
 * Every setter stores into them and then rebuilds that column's label through UpdateColumn, which
 * localizes the state, appends the text on a second line and colors the label by the exception. A
 * click on any label is raised as a click on the row, while only the Details button raises
 * OnDetailButtonClick.
 */
using System;
using System.Drawing;
using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PRINENOR.ManageOrders
{
    /// <summary>
    /// One row of the PRINENOR order lists (PRINENORFormManageOrdersBase shows nine, 1920x1080 screens): the order's
    /// number, date and customer under the screens' header buttons, then one label a fulfillment column under the
    /// column headers (x 688 + 100 a column on screen): the step's state (active queue) and the text the screen gives it
    /// (output location, progress); the Details button.
    /// </summary>
    public class PRINENOROrderListItemCtrl : KioskUserControlBase
    {
        /// <summary>
        /// This sets the length of all three per-column arrays, the label array and the
        /// constructor's loop.
        /// </summary>
        public const int NUMCOLUMNS = 11;

        public ImageButton btnDetails;
        private TransparentLabel lblOrderNumber;
        private TransparentLabel lblDate;
        private TransparentLabel lblCustomerName;
        private TransparentLabel[] _arrColumns = new TransparentLabel[NUMCOLUMNS];
        private DPSFulfillmentIconStates[] _arrStates = new DPSFulfillmentIconStates[NUMCOLUMNS];
        private DPSExceptionStatus[] _arrExceptions = new DPSExceptionStatus[NUMCOLUMNS];
        private string[] _arrLabels = new string[NUMCOLUMNS];
        private bool _bHilighted;
        private DPSOrderView _eOrderView = DPSOrderView.ActiveQ;

        public event EventHandler OnDetailButtonClick;

        public PRINENOROrderListItemCtrl()
        {
            lblOrderNumber = AddLabel("txtOrderNumber", 0, 200);
            lblDate = AddLabel("txtDate", 202, 200);
            // The customer label is 244 pixels wide so it ends at 648, which leaves a 10-pixel gap
            // before the first column at 658.
            lblCustomerName = AddLabel("txtCustomer", 404, 244);
            for (int n = 0; n < NUMCOLUMNS; n++)
                _arrColumns[n] = AddLabel("txtColumn" + (n + 1), 658 + n * 100, 100);
            btnDetails = new ImageButton();
            btnDetails.Name = "btnDetails";
            btnDetails.TextDatabaseKey = "FormManageOrders.btnDetails";
            btnDetails.Bounds = new Rectangle(1664, 10, 92, 52);
            // The handler checks for subscribers at click time and sends the row, not the button,
            // as sender, so a listener learns which row's details were asked for.
            btnDetails.Click += delegate(object sender, EventArgs e) { if (OnDetailButtonClick != null) OnDetailButtonClick(this, e); };
            Controls.Add(btnDetails);
            // The last column (n = 10) spans x 1658 to 1758 and lies under the button (1664 to
            // 1756), so the button is brought to the front after the labels are added.
            btnDetails.BringToFront();
            Size = new Size(1760, 72);
            // This goes through the property rather than the field so that the grey background is
            // applied at construction.
            Hilighted = false;
        }

        private TransparentLabel AddLabel(string name, int x, int width)
        {
            TransparentLabel label = new TransparentLabel();
            label.Name = name;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.FontCategory = label.TextFontCategory = TextCategory.KioskOrderListItem;
            label.Bounds = new Rectangle(x, 2, width, 68);
            // A label covers most of the row, so each label click is turned into the row's own
            // Click; otherwise clicks on text would not reach the row's listeners.
            label.Click += delegate(object sender, EventArgs e) { OnClick(e); };
            Controls.Add(label);
            return label;
        }

        public bool Hilighted
        {
            get { return _bHilighted; }
            set
            {
                _bHilighted = value;
                BackColor = value ? Color.FromArgb(255, 230, 150) : Color.FromArgb(225, 225, 225);
            }
        }

        public string OrderNumber { get { return lblOrderNumber.Text; } set { lblOrderNumber.Text = value; } }
        public string CustomerName { get { return lblCustomerName.Text; } set { lblCustomerName.Text = value; } }
        public string Date { get { return lblDate.Text; } set { lblDate.Text = value; } }
        public bool EnableDetailsBtn { get { return btnDetails.Enabled; } set { btnDetails.Enabled = value; } }

        /// <summary>The queue the row shows: only the active queue shows the steps' states.</summary>
        public DPSOrderView OrderView
        {
            get { return _eOrderView; }
            set
            {
                _eOrderView = value;
                // Changing the view clears every column's state and text but not its exception, so
                // a column keeps its color until SetIconState sets it again.
                for (int n = 0; n < NUMCOLUMNS; n++)
                {
                    _arrStates[n] = DPSFulfillmentIconStates.StepNone;
                    _arrLabels[n] = "";
                    UpdateColumn(n);
                }
            }
        }

        public void SetIconState(int nColumn, DPSFulfillmentIconStates state, DPSExceptionStatus exception)
        {
            // A column outside 0..NUMCOLUMNS-1 is ignored without error. SetColumnLabel below does
            // the same.
            if (nColumn < 0 || nColumn >= NUMCOLUMNS) return;
            _arrStates[nColumn] = state;
            _arrExceptions[nColumn] = exception;
            UpdateColumn(nColumn);
        }

        public void SetColumnLabel(int nColumn, string label)
        {
            if (nColumn < 0 || nColumn >= NUMCOLUMNS) return;
            _arrLabels[nColumn] = label;
            UpdateColumn(nColumn);
        }

        private void UpdateColumn(int nColumn)
        {
            // This array is indexed by the state's numeric value. Index 0 (empty key) and any
            // value outside 1..9 give no text, and a state whose value is 3 reads
            // FormManageOrders.StepActive.
            string[] keys = { "", "StepScheduled", "StepQueued", "StepActive", "StepPaused", "StepComplete", "StepNotScheduled", "StepStopped", "StepWaitRelease", "StepOrderPaused" };
            int state = (int)_arrStates[nColumn];
            string text = state > 0 && state < keys.Length ? MediaSupport.Instance.GetTextString("FormManageOrders." + keys[state]) : "";
            // Worked example: state text "A" and label "B" give "A\nB". With no state text the
            // label stands alone, and with no label only the state text shows.
            if (!string.IsNullOrEmpty(_arrLabels[nColumn]))
                text = text.Length > 0 ? text + "\n" + _arrLabels[nColumn] : _arrLabels[nColumn];
            _arrColumns[nColumn].Text = text;
            // An error takes precedence over a warning. Any other exception value gives the
            // default dark grey (72, 72, 72).
            _arrColumns[nColumn].ForeColor = _arrExceptions[nColumn] == DPSExceptionStatus.OrderError ? Color.DarkRed
                : _arrExceptions[nColumn] == DPSExceptionStatus.OrderWarning ? Color.DarkOrange : Color.FromArgb(72, 72, 72);
        }
    }
}
