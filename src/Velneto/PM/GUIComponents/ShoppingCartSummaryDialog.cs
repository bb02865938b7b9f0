/*
 * Shows the pricing helper's line items as a scrollable, striped list with an optional order
 * total, inside a dialog that closes from its own button. The constructor refreshes the helper
 * with service-level sorting, builds the designer controls and then one row per line item inside
 * innerPanel. outerPanel clips innerPanel, and scrolling moves innerPanel's Y offset. The scroll
 * buttons and the track bar both move innerPanel, and its LocationChanged handler keeps the
 * buttons and the track bar knob in step with the offset. _innerPanelPositions holds the
 * row-aligned offsets that button clicks and track bar releases snap to.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.PM.ServicePrints;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// Summary description for ShoppingCartSummaryDialog.
    /// </summary>
    public class ShoppingCartSummaryDialog : DialogBaseForm
    {
        /// <summary>
        /// Row height in pixels, shared by the inner panel height, row placement, the snap offsets
        /// and the count of visible rows.
        /// </summary>
        private const int LineItemHeight = 63;
        /// <summary>
        /// Short carts are padded with empty rows so the stripes fill the view: 6 * 63 = 378, the
        /// designer height of outerPanel.
        /// </summary>
        private const int MinimumLineItems = 6;

        private System.ComponentModel.IContainer components;

        private Panel outerPanel;
        private Panel innerPanel;
        private ImageButton scrollDownButton;
        private ImageButton scrollUpButton;
        private ImageButtonWithLabel closeButton;
        private KioskTrackBarEx trackBar;
        private TransparentLabel itemLabel;
        private TransparentLabel quantityLabel;
        private TransparentLabel subtotalLabel;
        private ImageBox orderTotalField;
        private TransparentLabel orderTotalLabel;
        private TransparentLabel orderTotal;
        private Panel listHighlight;
        private TransparentLabel dialogTitleLabel;

        //Pricing items
        private PricingHelper _pricingHelper;
        /// <summary>
        /// While false, a charge line with a positive quantity shows an empty quantity cell (see
        /// GetLineItemQuantity).
        /// </summary>
        protected bool _includeChargeAsItemSold = false;

        /// <summary>
        /// Read by GetLineItemName to look up a service print, and cleared when the dialog closes.
        /// </summary>
        private State State { get; set; }
        
        /// <summary>
        /// Entry i is -(i * 63), the innerPanel Y that puts row i at the top of outerPanel, so the
        /// values descend: 0, -63, -126 and so on.
        /// </summary>
        private int[] _innerPanelPositions;

        public ShoppingCartSummaryDialog(PricingHelper ph, State state)
            : base()
        {
            State = state;
            _pricingHelper = ph;

            // The refresh runs with service-level sorting forced on, and the caller's flag is put
            // back afterward so the helper's setting is unchanged.
            bool sortByServiceLevel = ph.SortByServiceLevel;
            ph.SortByServiceLevel = true;
            ph.Refresh();
            ph.SortByServiceLevel = sortByServiceLevel;

            // Must run before the calls below, which read the sizes and locations of the controls
            // created here.
            InitializeComponent();

            //Code added for making the control round
            ApplyOuterPanelRegion(this.outerPanel, 12.0f);
            // Both panels already have their designer sizes here, so the rounded regions match
            // them.
            ApplyOuterPanelRegion(this.listHighlight, 14.0f);

            // Order matters: ConfigureInnerPanel sets innerPanel's size and the position array
            // that InitTrackBar reads, and resets the location that SetupScrollButtons checks.
            this.ConfigureInnerPanel();
            this.InitTrackBar();
            this.SetupScrollButtons();

            //Configure the total line item and set it
            if ( !PricingHelper.PricingEnabled )
            {
                subtotalLabel.Visible = false;
                orderTotalLabel.Visible = false;
                orderTotal.Visible = false;
                orderTotalField.Visible = false;
            }
            else
            {
                // TotalLabel returns the default key, or a minimum-charge name or key when the
                // helper reports a minimum-charge override.
                this.orderTotalLabel.TextDatabaseKey = this.TotalLabel;
                this.orderTotal.Text = PricingHelper.FormatAmount(_pricingHelper.Total);
            }
        }

        public string TotalLabel
        {
            get
            {
                // With no override this default key is returned. With an override, a non-empty
                // custom name wins, and an empty one falls back to the minimum-order key.
                string totalLabelStr = "FormOrderSummary.TotalLabel";
                if (_pricingHelper.MinimumChargeOverride)
                {
                    string customMinChargeName = PricingHelper.MinimumChargeCustomName;
                    if (customMinChargeName.Length > 0)
                        return customMinChargeName;
                    else
                        return "Pricing.MinimumOrder";
                }

                return totalLabelStr;
            }
        }

        /// <summary>
        /// The track bar measures innerPanel's offset in pixels, with the value equal to -Y.
        /// Example: 10 rows in a 378 px view give 6 visible rows, so Maximum = |positions[10 - 6]|
        /// = 252, which is 630 - 378, the deepest offset.
        /// </summary>
        private void InitTrackBar()
        {
            //Disable the trackbar and track if the inner panel within the outer panel has been filled, otherwise 
            //configure the min, max, and value for the trackbar
            if (innerPanel.Height <= outerPanel.Height)
            {
                // This branch is taken when every row fits, including the six-row minimum, where
                // 378 <= 378.
                this.trackBar.Enabled = false;
                this.trackBar.HideKnob = true;
            }
            else
            {
                trackBar.Minimum = 0;

                // Integer truncation counts only whole rows, so a partly visible row is left out.
                int visableItems = (int)((double)outerPanel.Height / (double)LineItemHeight);
                trackBar.Maximum = Math.Abs(this._innerPanelPositions[this._innerPanelPositions.Length - visableItems]);
            }
        }

        private void ConfigureInnerPanel()
        {
            // One row per line item, but never fewer than MinimumLineItems; the extra rows get
            // stripes and no labels.
            int lineItemsToCreate = _pricingHelper.Count;
            if (lineItemsToCreate < MinimumLineItems)
                lineItemsToCreate = MinimumLineItems;

            innerPanel.Size = new Size(this.outerPanel.Width, lineItemsToCreate * LineItemHeight);
            _innerPanelPositions = new int[lineItemsToCreate];

            for (int i = 0; i < lineItemsToCreate; i++)
            {
                CreateLineItemSection(i);
            }
            // The designer places innerPanel at Y 500, below the view, so it is moved to the top
            // here. The move also raises LocationChanged, which syncs the track bar and buttons.
            innerPanel.Location = new Point(0, 0);
        }

        /// <summary>
        /// Builds row i: the snap offset, a darker stripe panel on odd rows, and the name, quantity
        /// and amount labels for rows that have a line item.
        /// </summary>
        private void CreateLineItemSection(int i)
        {
            _innerPanelPositions[i] = -(i * LineItemHeight);

            Color bgColor = innerPanel.BackColor;

            //fill in the highlight panel
            if (i % 2 == 1)
            {
                Panel tempPanel = new Panel();
                tempPanel.Size = new Size(innerPanel.Width, LineItemHeight);
                tempPanel.Location = new Point(0, i * LineItemHeight);
                tempPanel.BackColor = Color.FromArgb(35, 35, 35);
                // The labels take the row's color so they blend with the stripe they sit on.
                bgColor = tempPanel.BackColor;
                innerPanel.Controls.Add(tempPanel);
            }

            //Put info in the data fields.
            if(i < _pricingHelper.Count)
            {
                //Item Name, Item count, item price.
                Label lblItemName = new Label();
                lblItemName.AutoSize = false;
                // The columns are fixed pixel positions: name at x 34 (600 wide), quantity at 825
                // and amount at 1011 (145 wide each).
                lblItemName.Size = new Size(600, LineItemHeight);
                string name = GetLineItemName(i);
                lblItemName.Text = name;
                lblItemName.Font = MediaSupport.Instance.GetFont(TextType.FormOrderSummary_ItemLabel);
                lblItemName.Location = new Point(34, i * LineItemHeight);
                lblItemName.BackColor = bgColor;
                lblItemName.ForeColor = MediaSupport.Instance.GetColor("Common.ListData");
                lblItemName.Margin = new Padding(0, 0, 0, 0);
                lblItemName.Padding = lblItemName.Margin;
                lblItemName.TextAlign = ContentAlignment.MiddleLeft;
                innerPanel.Controls.Add(lblItemName);
                // Index 0 brings the label to the front, so the odd rows' stripe panel stays
                // behind it.
                innerPanel.Controls.SetChildIndex(lblItemName, 0);

                int count = GetLineItemQuantity(i);
                // A zero quantity, including a charge hidden by GetLineItemQuantity, leaves the
                // quantity cell empty.
                if (count > 0)
                {
                    lblItemName = new Label();
                    lblItemName.AutoSize = false;
                    lblItemName.Size = new Size(145, LineItemHeight);
                    lblItemName.Text = count.ToString();
                    lblItemName.Font = MediaSupport.Instance.GetFont(TextType.FormOrderSummary_ItemLabel);
                    lblItemName.Location = new Point(825, i * LineItemHeight);
                    lblItemName.BackColor = bgColor;
                    lblItemName.ForeColor = MediaSupport.Instance.GetColor("Common.ListData");
                    lblItemName.Margin = new Padding(0, 0, 0, 0);
                    lblItemName.Padding = lblItemName.Margin;
                    lblItemName.TextAlign = ContentAlignment.MiddleCenter;
                    innerPanel.Controls.Add(lblItemName);
                    innerPanel.Controls.SetChildIndex(lblItemName, 0);
                }

                // The amount column exists only with pricing on, matching the header and total
                // hidden in the constructor.
                if (PricingHelper.PricingEnabled)
                {
                    lblItemName = new Label();
                    lblItemName.AutoSize = false;
                    lblItemName.Size = new Size(145, LineItemHeight);
                    lblItemName.Text = GetLineItemAmountFormatted(i);
                    lblItemName.Font = MediaSupport.Instance.GetFont(TextType.FormOrderSummary_ItemLabel);
                    lblItemName.Location = new Point(1011, i * LineItemHeight);
                    lblItemName.BackColor = bgColor;
                    lblItemName.ForeColor = MediaSupport.Instance.GetColor("Common.ListData");
                    lblItemName.Margin = new Padding(0, 0, 0, 0);
                    lblItemName.Padding = lblItemName.Margin;
                    lblItemName.TextAlign = ContentAlignment.MiddleRight;
                    //Add the lable.
                    innerPanel.Controls.Add(lblItemName);
                    innerPanel.Controls.SetChildIndex(lblItemName, 0);
                }
            }
        }

        /// <summary>
        /// Clips the control to a rounded rectangle built from four corner arcs of diameter 2 *
        /// radius, clockwise from the top left. It uses the control's current size.
        /// </summary>
        private static void ApplyOuterPanelRegion(Control control, float radius)
        {
            SizeF size = new SizeF(radius * 2, radius * 2);
            RectangleF arc = new RectangleF(new PointF(0, 0), size);
            GraphicsPath path = new GraphicsPath();

            //This is the upper left square of the four squares that are used to make the rounded rect.
            path.AddArc(arc, 180, 90);

            // This is the upper right square.
            arc.X = control.Width - (radius * 2);
            path.AddArc(arc, 270, 90);

            // This is the bottom right square.
            arc.Y = control.Height - (radius * 2);
            path.AddArc(arc, 0, 90);

            // This is the bottom left square.
            arc.X = 0;
            path.AddArc(arc, 90, 90);

            // Close the path.
            path.CloseFigure();

            control.Region = new Region(path);
        }

        #region Event Handlers

        private void scrollUpButton_Click(object sender, EventArgs e)
        {
            //If the inner panel is not bucking, just scroll to the top.
            if (innerPanel.Height < outerPanel.Height)
                innerPanel.Location = new Point(innerPanel.Location.X, 0);
            else
            {
                // Moves to the nearest row offset above the current one, never past 0.
                int scrollYCoord = FindPreviousScrollPosition(innerPanel.Location.Y);

                //Verify that we are scrolling to 0
                if (scrollYCoord > 0)
                    scrollYCoord = 0;

                //Now we scroll.
                ScrollInnerPanel(scrollYCoord);
            }
        }

        private void scrollDownButton_Click(object sender, EventArgs e)
        {
            //If the inner panel is not bucking, just scroll to the top.
            if (innerPanel.Height < outerPanel.Height)
                innerPanel.Location = new Point(innerPanel.Location.X, 0);
            else
            {
                // Moves to the next row offset below, clamped to the deepest offset that still
                // fills the view. Example: 10 rows give 378 - 630 = -252.
                int scrollYCoord = FindNextScrollPosition(innerPanel.Location.Y);

                //Verify that we won't scroll past the end of the inner panel.
                int diff = outerPanel.Height - innerPanel.Height;
                if (scrollYCoord < diff)
                    scrollYCoord = diff;

                //Now we scroll.
                ScrollInnerPanel(scrollYCoord);
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // The references are dropped before the dialog closes.
            _pricingHelper = null;
            State = null;
            this.Close();
        }

        private void innerPanel_LocationChanged(object sender, EventArgs e)
        {
            // Runs on every move, including each animation step of ScrollInnerPanel, so the
            // buttons and knob follow the panel. The knob value is the negated Y.
            this.SetupScrollButtons();
            trackBar.Value = -1 * innerPanel.Location.Y;
            trackBar.Update();
        }

        #endregion

        #region Track and Scroll Support Methods

        private void SetupScrollButtons()
        {
            Point loc = innerPanel.Location;
            bool isScollSliderDragging = false;
            // A Y below the bottom of outerPanel skips the update and leaves the buttons as they
            // were.
            if (loc.Y > this.outerPanel.Height)
            {
                isScollSliderDragging = true;
            }
            if(isScollSliderDragging == false)
            {
                // Up is enabled once scrolled down (Y < 0). Down is enabled while Y is above the
                // deepest offset, outerPanel.Height - innerPanel.Height.
                scrollUpButton.Enabled = innerPanel.Location.Y < 0;
                scrollDownButton.Enabled = innerPanel.Location.Y > (outerPanel.Height - innerPanel.Height);
            }
        }

        /// <summary>
        /// Returns the first stored offset below currentYpos, or currentYpos itself if there is
        /// none. Example: -63 gives -126, and -100, which is between rows, also gives -126.
        /// </summary>
        private int FindNextScrollPosition(int currentYpos)
        {
            //They are stored in reverse order, so the next higher number marks the Y
            //position of the next line item visible by the inner panel.
            for (int i = 0; i < _innerPanelPositions.Length; i++)
            {
                int val = _innerPanelPositions[i];
                if (val < currentYpos)
                    return val;
            }
            return currentYpos;
        }

        /// <summary>
        /// Searches from the deepest offset upward and returns the first one above currentYpos.
        /// Example: -100 gives -63, and 0 returns 0 unchanged.
        /// </summary>
        private int FindPreviousScrollPosition(int currentYpos)
        {
            //They are stored in reverse order, so the next higher number marks the Y
            //position of the next line item visible by the inner panel.
            for (int i = _innerPanelPositions.Length - 1; i >= 0; i--)
            {
                int val = _innerPanelPositions[i];
                if (val > currentYpos)
                    return val;
            }
            return currentYpos;
        }

        private void ScrollInnerPanel(int newYpos)
        {
            // Five steps, each moving half of the remaining distance, with integer division toward
            // zero. Going from 0 to -126 gives -63, -94, -110, -118 and -122, and the last line
            // then lands exactly on -126. The sleeps block the UI thread for about 375 ms.
            for (int i = 0; i < 5; i++)
            {
                int diff = (innerPanel.Location.Y - newYpos) / 2;

                innerPanel.Location = new Point(innerPanel.Location.X, innerPanel.Location.Y - diff);
                innerPanel.Update();

                Thread.Sleep(75);
            }
            innerPanel.Location = new Point(innerPanel.Location.X, newYpos);
        }

        private void trackBar_ValueChanged(object sender, EventArgs e)
        {

            // While the knob is dragged, the panel follows pixel by pixel without snapping.
            innerPanel.Location = new Point(0, -1 * trackBar.Value);

        }

        /// <summary>
        /// When the knob is released, the panel snaps to the row boundary at or above the knob
        /// position and animates there.
        /// </summary>
        private void trackBar_ValueModified(object sender, EventArgs e)
        {
            //Override normal scrolling with a snap effect.
            int newPos = -1 * trackBar.Value;

            for (int i = this._innerPanelPositions.Length - 1; i >= 0; i--)
            {
                // Scanning from the deepest offset, the first offset >= newPos is the nearest one
                // toward the top. Example: value 100 gives newPos -100, and -63 is chosen.
                if (_innerPanelPositions[i] >= newPos)
                {
                    newPos = _innerPanelPositions[i];
                    break;
                }
            }
            ScrollInnerPanel(newPos);
        }
        #endregion

        #region Display/DTO support Methods
        /// <summary>
        /// Builds a row's label text. When the device check passes, it appends " - " and a shipping
        /// text for lines with a positive service level and a non-empty destination.
        /// </summary>
        public virtual string GetLineItemName(int itemIndex)
        {
            string itemName = this._pricingHelper[itemIndex].name;

            if (Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("APEX"))
            {
                // append the shipping text after item name
                PricingLineItem li = this._pricingHelper[itemIndex];
                string shippingString = null;
                if ((0 < li.serviceLevel) && (null != li.destination) && ("" != li.destination)) // prices for free items also have serviceLevel values, but they don't have destination
                {
                    bool isServicePrint = ServiceLevelHelper.ProductIsServicePrint(li.sku);
                    if (isServicePrint)
                    {
                        // The service print comes from the session first and from State second. If
                        // neither has one, the line falls through to the media-type text below.
                        ServicePrint sp = ServiceLevelHelper.ServicePrintFromSession(this.State);
                        if (null == sp)
                            sp = ServiceLevelHelper.ServicePrintFromState(this.State);
                        if (null != sp)
                        {
                            shippingString = ((sp.UseCustomText == true) ? sp.CustomText : MediaSupport.Instance.GetTextString(sp.DatabaseMenuTag));
                        }
                        else
                            isServicePrint = false;
                    }
                    if (isServicePrint == false)
                    {
                        string mediaType = DestinationMgr.Mgr.GetPropertyForDestination(li.destination, "MediaType");
                        // The media-type text needs the user-mode setting on and a known media
                        // type. The "gifting" check is case-sensitive, and the "hub" check is not.
                        if ((UserModeSettings.IsEnabled("UM_ALWAYS_SHOW_SERVICE_LEVEL_ON_ORDER_SUMMARY")) && (null != mediaType) && (! mediaType.Equals("gifting")) && (! mediaType.ToLower().Equals("hub")))
                            shippingString = BtcSettings.Instance.BTCServiceLevelLocalizedString(mediaType, li.serviceLevel);
                    }
                }

                if (null != shippingString && 0 < shippingString.Length)
                    itemName = itemName + " - " + shippingString;
            }
            
            if (!string.IsNullOrEmpty(itemName))
            {
                // "\r\n" is replaced first so each line break becomes one space, not two. The
                // result fits the single-line label.
                itemName = itemName.Replace("" + (char)13 + (char)10, " "); //\r\n combination
                itemName = itemName.Replace((char)13, ' '); //\r carriage return
                itemName = itemName.Replace((char)10, ' '); //\n line feed
            }

            return itemName;
        }

        /// <summary>
        /// Charge lines with a positive quantity report 0 unless _includeChargeAsItemSold is set,
        /// and 0 leaves the quantity cell blank. Subclasses can override this method.
        /// </summary>
        public virtual int GetLineItemQuantity(int itemIndex)
        {
            PricingLineItem pli = this._pricingHelper[itemIndex];
            if (pli.type == PricingLineItem.LineType.Charge &&
                pli.quantity > 0 &&
                !this._includeChargeAsItemSold)
                return 0;

            return pli.quantity;
        }

        public virtual string GetLineItemAmountFormatted(int itemIndex)
        {
            // Uses the same formatter as the order total, so row amounts and the total read alike.
            return PricingHelper.FormatAmount(this._pricingHelper[itemIndex].amount);
        }
        #endregion

        #region System Generated Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.outerPanel = new System.Windows.Forms.Panel();
            this.innerPanel = new System.Windows.Forms.Panel();
            this.scrollDownButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.scrollUpButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.closeButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx();
            this.itemLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.subtotalLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.orderTotalField = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.orderTotalLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.orderTotal = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.listHighlight = new System.Windows.Forms.Panel();
            this.dialogTitleLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.outerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // outerPanel
            // 
            this.outerPanel.BackColor = System.Drawing.Color.Black;
            this.outerPanel.Controls.Add(this.innerPanel);
            this.outerPanel.Location = new System.Drawing.Point(50, 92);
            this.outerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.outerPanel.Name = "outerPanel";
            this.outerPanel.Size = new System.Drawing.Size(1194, 378);
            this.outerPanel.TabIndex = 1;
            // 
            // innerPanel
            // 
            this.innerPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.innerPanel.Location = new System.Drawing.Point(0, 500);
            this.innerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.innerPanel.Name = "innerPanel";
            this.innerPanel.Size = new System.Drawing.Size(200, 100);
            this.innerPanel.TabIndex = 0;
            this.innerPanel.LocationChanged += new System.EventHandler(this.innerPanel_LocationChanged);
            // 
            // scrollDownButton
            // 
            this.scrollDownButton.DatabaseKey = "Common.ScrollArrowDown";
            this.scrollDownButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.scrollDownButton.Hilighted = false;
            this.scrollDownButton.IdentifierForControl = null;
            this.scrollDownButton.Location = new System.Drawing.Point(1260, 435);
            this.scrollDownButton.Name = "scrollDownButton";
            this.scrollDownButton.SecureLogging = false;
            this.scrollDownButton.Size = new System.Drawing.Size(44, 44);
            this.scrollDownButton.StaticContentControl = true;
            this.scrollDownButton.TabIndex = 3;
            this.scrollDownButton.Text = "imageButton1";
            this.scrollDownButton.TextAlignLocked = false;
            this.scrollDownButton.TextColorKey = null;
            this.scrollDownButton.TextDatabaseKey = null;
            this.scrollDownButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.scrollDownButton.TextMargin = 0;
            this.scrollDownButton.TextOpacity = ((byte)(255));
            this.scrollDownButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.scrollDownButton.TextUseParentText = false;
            this.scrollDownButton.Trimming = System.Drawing.StringTrimming.Word;
            this.scrollDownButton.UseVisualStyleBackColor = true;
            this.scrollDownButton.Click += new System.EventHandler(this.scrollDownButton_Click);
            // 
            // scrollUpButton
            // 
            this.scrollUpButton.DatabaseKey = "Common.ScrollArrowUp";
            this.scrollUpButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.scrollUpButton.Hilighted = false;
            this.scrollUpButton.IdentifierForControl = null;
            this.scrollUpButton.Location = new System.Drawing.Point(1260, 86);
            this.scrollUpButton.Name = "scrollUpButton";
            this.scrollUpButton.SecureLogging = false;
            this.scrollUpButton.Size = new System.Drawing.Size(44, 44);
            this.scrollUpButton.StaticContentControl = true;
            this.scrollUpButton.TabIndex = 4;
            this.scrollUpButton.Text = "imageButton1";
            this.scrollUpButton.TextAlignLocked = false;
            this.scrollUpButton.TextColorKey = null;
            this.scrollUpButton.TextDatabaseKey = null;
            this.scrollUpButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.scrollUpButton.TextMargin = 0;
            this.scrollUpButton.TextOpacity = ((byte)(255));
            this.scrollUpButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.scrollUpButton.TextUseParentText = false;
            this.scrollUpButton.Trimming = System.Drawing.StringTrimming.Word;
            this.scrollUpButton.UseVisualStyleBackColor = true;
            this.scrollUpButton.Click += new System.EventHandler(this.scrollUpButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.closeButton.Checked = false;
            this.closeButton.DatabaseKey = "XLOrderSummaryClosePopup";
            this.closeButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.closeButton.Hilighted = false;
            this.closeButton.IdentifierForControl = null;
            this.closeButton.Location = new System.Drawing.Point(568, 530);
            this.closeButton.Name = "closeButton";
            this.closeButton.SecureLogging = false;
            this.closeButton.Size = new System.Drawing.Size(191, 143);
            this.closeButton.StaticContentControl = true;
            this.closeButton.TabIndex = 5;
            this.closeButton.Text = "imageButtonWithLabel1";
            this.closeButton.TextAlignLocked = false;
            this.closeButton.TextColorKey = "Form.SmallButtonLabel";
            this.closeButton.TextDatabaseKey = "Common.Close";
            this.closeButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.closeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.closeButton.TextMargin = 0;
            this.closeButton.TextOpacity = ((byte)(255));
            this.closeButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.closeButton.TextUseParentText = false;
            this.closeButton.Trimming = System.Drawing.StringTrimming.Word;
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // trackBar
            // 
            this.trackBar.BarKey = "FormSelectInputsByGroup.VerticalScrollBar2";
            this.trackBar.DrawBarToLength = true;
            this.trackBar.FireMouseEvents = false;
            this.trackBar.HideKnob = false;
            this.trackBar.KnobKey = "FormBorderComposition.VertTrackKnob";
            this.trackBar.LocalizedCoordsLanguage = "";
            this.trackBar.Location = new System.Drawing.Point(1260, 160);
            this.trackBar.Maximum = 100;
            this.trackBar.Minimum = 0;
            this.trackBar.Name = "trackBar";
            this.trackBar.OverlapsPeers = true;
            this.trackBar.PositionTextBackgroundVisible = true;
            this.trackBar.PositionTextBorderVisible = true;
            this.trackBar.Size = new System.Drawing.Size(44, 246);
            this.trackBar.TabIndex = 6;
            this.trackBar.Value = 50;
            this.trackBar.ValueChanged += new System.EventHandler(this.trackBar_ValueChanged);
            this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
            // 
            // itemLabel
            // 
            this.itemLabel.DatabaseKey = "FormOrderSummary.ItemLabel";
            this.itemLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.itemLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.itemLabel.ForeColor = System.Drawing.Color.White;
            this.itemLabel.IdentifierForControl = null;
            this.itemLabel.Location = new System.Drawing.Point(86, 69);
            this.itemLabel.Margin = new System.Windows.Forms.Padding(0);
            this.itemLabel.Name = "itemLabel";
            this.itemLabel.Size = new System.Drawing.Size(243, 21);
            this.itemLabel.StaticContentControl = true;
            this.itemLabel.TabIndex = 7;
            this.itemLabel.Text = "transparentLabel1";
            this.itemLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.itemLabel.TextAlignLocked = true;
            this.itemLabel.TextColorKey = "Common.ListHeadingText";
            this.itemLabel.TextDatabaseKey = "FormOrderSummary.ItemLabel";
            this.itemLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.itemLabel.TextMargin = 0;
            this.itemLabel.TextOpacity = ((byte)(255));
            this.itemLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.itemLabel.TextUseParentText = true;
            this.itemLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityLabel
            // 
            this.quantityLabel.DatabaseKey = "FormOrderSummary.QuantityLabel";
            this.quantityLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.quantityLabel.ForeColor = System.Drawing.Color.White;
            this.quantityLabel.IdentifierForControl = null;
            this.quantityLabel.Location = new System.Drawing.Point(875, 69);
            this.quantityLabel.Margin = new System.Windows.Forms.Padding(0);
            this.quantityLabel.Name = "quantityLabel";
            this.quantityLabel.Size = new System.Drawing.Size(145, 21);
            this.quantityLabel.StaticContentControl = true;
            this.quantityLabel.TabIndex = 8;
            this.quantityLabel.Text = "transparentLabel1";
            this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.quantityLabel.TextAlignLocked = true;
            this.quantityLabel.TextColorKey = "Common.ListHeadingText";
            this.quantityLabel.TextDatabaseKey = "FormOrderSummary.QuantityLabel";
            this.quantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.quantityLabel.TextMargin = 0;
            this.quantityLabel.TextOpacity = ((byte)(255));
            this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityLabel.TextUseParentText = true;
            this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // subtotalLabel
            // 
            this.subtotalLabel.DatabaseKey = "FormOrderSummary.SubtotalLabel";
            this.subtotalLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.subtotalLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.subtotalLabel.ForeColor = System.Drawing.Color.White;
            this.subtotalLabel.IdentifierForControl = null;
            this.subtotalLabel.Location = new System.Drawing.Point(1020, 69);
            this.subtotalLabel.Margin = new System.Windows.Forms.Padding(0);
            this.subtotalLabel.Name = "subtotalLabel";
            this.subtotalLabel.Size = new System.Drawing.Size(183, 21);
            this.subtotalLabel.StaticContentControl = true;
            this.subtotalLabel.TabIndex = 9;
            this.subtotalLabel.Text = "transparentLabel2";
            this.subtotalLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.subtotalLabel.TextAlignLocked = true;
            this.subtotalLabel.TextColorKey = "Common.ListHeadingText";
            this.subtotalLabel.TextDatabaseKey = "FormOrderSummary.SubtotalLabel";
            this.subtotalLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.subtotalLabel.TextMargin = 0;
            this.subtotalLabel.TextOpacity = ((byte)(255));
            this.subtotalLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.subtotalLabel.TextUseParentText = true;
            this.subtotalLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // orderTotalField
            // 
            this.orderTotalField.DatabaseKey = "XLOrderSummary.TotalBox";
            this.orderTotalField.Location = new System.Drawing.Point(700, 480);
            this.orderTotalField.Margin = new System.Windows.Forms.Padding(0);
            this.orderTotalField.Name = "orderTotalField";
            this.orderTotalField.Size = new System.Drawing.Size(546, 42);
            this.orderTotalField.TabIndex = 10;
            // 
            // orderTotalLabel
            // 
            this.orderTotalLabel.DatabaseKey = "XLOrderSummary.OrderTotal";
            this.orderTotalLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.orderTotalLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PopupLabel;
            this.orderTotalLabel.ForeColor = System.Drawing.Color.White;
            this.orderTotalLabel.IdentifierForControl = null;
            this.orderTotalLabel.Location = new System.Drawing.Point(711, 480);
            this.orderTotalLabel.Margin = new System.Windows.Forms.Padding(0);
            this.orderTotalLabel.Name = "orderTotalLabel";
            this.orderTotalLabel.Size = new System.Drawing.Size(372, 42);
            this.orderTotalLabel.StaticContentControl = true;
            this.orderTotalLabel.TabIndex = 11;
            this.orderTotalLabel.Text = "transparentLabel1";
            this.orderTotalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.orderTotalLabel.TextAlignLocked = true;
            this.orderTotalLabel.TextColorKey = "Common.ListData";
            this.orderTotalLabel.TextDatabaseKey = "XLOrderSummary.OrderTotal";
            this.orderTotalLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PopupLabel;
            this.orderTotalLabel.TextMargin = 0;
            this.orderTotalLabel.TextOpacity = ((byte)(255));
            this.orderTotalLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.orderTotalLabel.TextUseParentText = true;
            this.orderTotalLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // orderTotal
            // 
            this.orderTotal.DatabaseKey = "";
            this.orderTotal.Font = new System.Drawing.Font("Arial", 10F);
            this.orderTotal.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PopupLabel;
            this.orderTotal.ForeColor = System.Drawing.Color.White;
            this.orderTotal.IdentifierForControl = null;
            this.orderTotal.Location = new System.Drawing.Point(959, 480);
            this.orderTotal.Margin = new System.Windows.Forms.Padding(0);
            this.orderTotal.Name = "orderTotal";
            this.orderTotal.Size = new System.Drawing.Size(276, 42);
            this.orderTotal.StaticContentControl = true;
            this.orderTotal.TabIndex = 12;
            this.orderTotal.Text = "label";
            this.orderTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.orderTotal.TextAlignLocked = true;
            this.orderTotal.TextColorKey = "Common.ListData";
            this.orderTotal.TextDatabaseKey = "";
            this.orderTotal.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PopupLabel;
            this.orderTotal.TextMargin = 0;
            this.orderTotal.TextOpacity = ((byte)(255));
            this.orderTotal.TextTrimming = System.Drawing.StringTrimming.Word;
            this.orderTotal.TextUseParentText = true;
            this.orderTotal.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // listHighlight
            // 
            this.listHighlight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
            this.listHighlight.Location = new System.Drawing.Point(48, 90);
            this.listHighlight.Margin = new System.Windows.Forms.Padding(0);
            this.listHighlight.Name = "listHighlight";
            this.listHighlight.Size = new System.Drawing.Size(1198, 382);
            this.listHighlight.TabIndex = 14;
            // 
            // dialogTitleLabel
            // 
            this.dialogTitleLabel.DatabaseKey = "XLOrderSummary.Title";
            this.dialogTitleLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.dialogTitleLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.dialogTitleLabel.ForeColor = System.Drawing.Color.White;
            this.dialogTitleLabel.IdentifierForControl = null;
            this.dialogTitleLabel.Location = new System.Drawing.Point(87, 14);
            this.dialogTitleLabel.Name = "dialogTitleLabel";
            this.dialogTitleLabel.Size = new System.Drawing.Size(412, 31);
            this.dialogTitleLabel.StaticContentControl = true;
            this.dialogTitleLabel.TabIndex = 15;
            this.dialogTitleLabel.Text = "transparentLabel1";
            this.dialogTitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dialogTitleLabel.TextAlignLocked = false;
            this.dialogTitleLabel.TextColorKey = "Dialog.TitleText";
            this.dialogTitleLabel.TextDatabaseKey = "XLOrderSummary.Title";
            this.dialogTitleLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTitle;
            this.dialogTitleLabel.TextMargin = 0;
            this.dialogTitleLabel.TextOpacity = ((byte)(255));
            this.dialogTitleLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dialogTitleLabel.TextUseParentText = true;
            this.dialogTitleLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ShoppingCartSummaryDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundDatabaseKey = "XLOrderSummaryDialog.background";
            this.ClientSize = new System.Drawing.Size(1330, 677);
            this.Controls.Add(this.dialogTitleLabel);
            this.Controls.Add(this.subtotalLabel);
            this.Controls.Add(this.quantityLabel);
            this.Controls.Add(this.itemLabel);
            this.Controls.Add(this.outerPanel);
            this.Controls.Add(this.listHighlight);
            this.Controls.Add(this.orderTotal);
            this.Controls.Add(this.orderTotalLabel);
            this.Controls.Add(this.orderTotalField);
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.scrollUpButton);
            this.Controls.Add(this.scrollDownButton);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ShoppingCartSummaryDialog";
            this.Text = "ShoppingCartSummaryDialog";
            this.Controls.SetChildIndex(this.scrollDownButton, 0);
            this.Controls.SetChildIndex(this.scrollUpButton, 0);
            this.Controls.SetChildIndex(this.closeButton, 0);
            this.Controls.SetChildIndex(this.trackBar, 0);
            this.Controls.SetChildIndex(this.orderTotalField, 0);
            this.Controls.SetChildIndex(this.orderTotalLabel, 0);
            this.Controls.SetChildIndex(this.orderTotal, 0);
            this.Controls.SetChildIndex(this.listHighlight, 0);
            this.Controls.SetChildIndex(this.outerPanel, 0);
            this.Controls.SetChildIndex(this.itemLabel, 0);
            this.Controls.SetChildIndex(this.quantityLabel, 0);
            this.Controls.SetChildIndex(this.subtotalLabel, 0);
            this.Controls.SetChildIndex(this.dialogTitleLabel, 0);
            this.outerPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #endregion


    }
}
