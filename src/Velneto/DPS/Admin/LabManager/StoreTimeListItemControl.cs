/*
 * Displays one row of a store-hours chart: a localized day name and five time strings in labels
 * laid over a docked background image. Selecting the row swaps the background's database key and
 * the text color key of all six labels. The constructor hooks every label and vertical bar to the
 * background's ImageChanged event. A click on any child control, including the background, is
 * reported as a single ListItemTouched event with the row as sender.
 */
using System;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using System.Drawing;

namespace Velneto.DPS.Admin.LabManager
{
    /// <summary>
    /// The ITransparencyImageProvider part of this class has an Image that always returns null and
    /// an ImageChanged event raised only through RaiseImageChanged.
    /// </summary>
    public class StoreTimeListItemControl : KioskUserControlBase, ITransparencyImageProvider, ITopLevelKioskWindow
    {

        bool _isSelected;
        ImageBox _background;
        bool _storeOpen;
        /// <summary>
        /// Holds the untranslated day name, so Day returns exactly what was assigned while lblDay
        /// shows the localized text.
        /// </summary>
        private string _day = "";
        private TransparentLabel lblDay;
        private TransparentLabel lblStartupTime;
        private TransparentLabel lblLatestPickup;
        private TransparentLabel lblEarliestPickup;
        private TransparentLabel lblSamedayPickup;
        private System.ComponentModel.Container components = null;
        private BorderPanel vertBar1;
        private BorderPanel vertBar2;
        private BorderPanel vertBar3;
        private BorderPanel vertBar4;
        private TransparentLabel lblNextMultiCutoff;
        private BorderPanel vertBar5;

        public StoreTimeListItemControl()
        {
            InitializeComponent();
            // Eleven overlay controls are subscribed here, the six labels and five bars; a control
            // added in the designer but not listed here will not receive the background's
            // ImageChanged notification.
            _background.ImageChanged += lblDay.UnderlyingImageChangedHandler;
            _background.ImageChanged += lblStartupTime.UnderlyingImageChangedHandler;
            _background.ImageChanged += lblLatestPickup.UnderlyingImageChangedHandler;
            _background.ImageChanged += lblEarliestPickup.UnderlyingImageChangedHandler;
            _background.ImageChanged += lblSamedayPickup.UnderlyingImageChangedHandler;
            _background.ImageChanged += lblNextMultiCutoff.UnderlyingImageChangedHandler;
            _background.ImageChanged += vertBar1.UnderlyingImageChangedHandler;
            _background.ImageChanged += vertBar2.UnderlyingImageChangedHandler;
            _background.ImageChanged += vertBar3.UnderlyingImageChangedHandler;
            _background.ImageChanged += vertBar4.UnderlyingImageChangedHandler;
            _background.ImageChanged += vertBar5.UnderlyingImageChangedHandler;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region accessors

        public string Day
        {
            get { return _day; }
            set
            {
                _day = value;
                // Example: assigning "Monday" stores "Monday" in _day and sets lblDay to the text
                // found under "LabManager.FormStoreSettings.lblMon".
                lblDay.Text = GetLocalizedDayString(value);
            }
        }

        /// <summary>
        /// These five time properties read and write the label Text directly, so a getter returns
        /// whatever the label currently shows, which is "label" from the designer until a value is
        /// assigned.
        /// </summary>
        public string StartupTime
        {
            get { return lblStartupTime.Text; }
            set { lblStartupTime.Text = value; }
        }

        public string EarliestPickupTime
        {
            get { return lblEarliestPickup.Text; }
            set { lblEarliestPickup.Text = value; }
        }

        public string LatestPickupTime
        {
            get { return lblLatestPickup.Text; }
            set { lblLatestPickup.Text = value; }
        }

        public string SamedayPickupTime
        {
            get { return lblSamedayPickup.Text; }
            set { lblSamedayPickup.Text = value; }
        }

        public string NextMultiCutoffTime
        {
            get { return lblNextMultiCutoff.Text; }
            set { lblNextMultiCutoff.Text = value; }
        }
        #endregion

        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value;
            
                // These are the unselected defaults; the branch below replaces both only when
                // value is true.
                string textColor = "AlarmItem.Deselected";
                string dbKey = "FormStoreSettings.TimeChartUnselected";

                if (value)
                {
                    dbKey = "FormStoreSettings.TimeChartHighlight";
                    textColor = "AlarmItem.Selected";
                }

                // Changing the key switches the row between its unselected and highlighted
                // background images.
                _background.DatabaseKey = dbKey;
                // All six labels get the same color key in one chained assignment; the vertical
                // bars keep their designer key in both states.
                lblDay.TextColorKey = lblEarliestPickup.TextColorKey = lblLatestPickup.TextColorKey = lblNextMultiCutoff.TextColorKey = lblSamedayPickup.TextColorKey = lblStartupTime.TextColorKey = textColor;
                _isSelected = value;
            }
        }
        
        public bool IsStoreOpen
        {
            get { return _storeOpen; }
            set { _storeOpen = value; }
        }

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this._background = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblDay = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblStartupTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblLatestPickup = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblEarliestPickup = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblSamedayPickup = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.vertBar1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.vertBar2 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.vertBar3 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.vertBar4 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.vertBar5 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.lblNextMultiCutoff = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // _background
            // 
            this._background.BackColor = System.Drawing.SystemColors.Control;
            this._background.DatabaseKey = "FormStoreSettings.TimeChartUnselected";
            this._background.Dock = System.Windows.Forms.DockStyle.Fill;
            this._background.Location = new System.Drawing.Point(0, 0);
            this._background.Name = "_background";
            this._background.Size = new System.Drawing.Size(982, 47);
            this._background.TabIndex = 18;
            this._background.Click += new System.EventHandler(this._someControl_Click);
            // 
            // lblDay
            // 
            this.lblDay.DatabaseKey = "";
            this.lblDay.Font = new System.Drawing.Font("Arial", 9F);
            this.lblDay.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblDay.ForeColor = System.Drawing.Color.White;
            this.lblDay.IdentifierForControl = null;
            this.lblDay.Location = new System.Drawing.Point(0, 0);
            this.lblDay.Name = "lblDay";
            this.lblDay.Size = new System.Drawing.Size(125, 43);
            this.lblDay.StaticContentControl = true;
            this.lblDay.TabIndex = 21;
            this.lblDay.Text = "label";
            this.lblDay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblDay.TextAlignLocked = false;
            this.lblDay.TextColorKey = null;
            this.lblDay.TextDatabaseKey = "";
            this.lblDay.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblDay.TextMargin = 0;
            this.lblDay.TextOpacity = 255;
            this.lblDay.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblDay.TextUseParentText = true;
            this.lblDay.Trimming = System.Drawing.StringTrimming.Word;
            this.lblDay.Click += new System.EventHandler(this._someControl_Click);
            // 
            // lblStartupTime
            // 
            this.lblStartupTime.DatabaseKey = "";
            this.lblStartupTime.Font = new System.Drawing.Font("Arial", 9F);
            this.lblStartupTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblStartupTime.ForeColor = System.Drawing.Color.White;
            this.lblStartupTime.IdentifierForControl = null;
            this.lblStartupTime.Location = new System.Drawing.Point(132, 0);
            this.lblStartupTime.Name = "lblStartupTime";
            this.lblStartupTime.Size = new System.Drawing.Size(157, 43);
            this.lblStartupTime.StaticContentControl = true;
            this.lblStartupTime.TabIndex = 41;
            this.lblStartupTime.Text = "label";
            this.lblStartupTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblStartupTime.TextAlignLocked = false;
            this.lblStartupTime.TextColorKey = null;
            this.lblStartupTime.TextDatabaseKey = "";
            this.lblStartupTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblStartupTime.TextMargin = 0;
            this.lblStartupTime.TextOpacity = 255;
            this.lblStartupTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblStartupTime.TextUseParentText = true;
            this.lblStartupTime.Trimming = System.Drawing.StringTrimming.Word;
            this.lblStartupTime.Click += new System.EventHandler(this._someControl_Click);
            // 
            // lblLatestPickup
            // 
            this.lblLatestPickup.DatabaseKey = "";
            this.lblLatestPickup.Font = new System.Drawing.Font("Arial", 9F);
            this.lblLatestPickup.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblLatestPickup.ForeColor = System.Drawing.Color.White;
            this.lblLatestPickup.IdentifierForControl = null;
            this.lblLatestPickup.Location = new System.Drawing.Point(297, 0);
            this.lblLatestPickup.Name = "lblLatestPickup";
            this.lblLatestPickup.Size = new System.Drawing.Size(157, 43);
            this.lblLatestPickup.StaticContentControl = true;
            this.lblLatestPickup.TabIndex = 91;
            this.lblLatestPickup.Text = "label";
            this.lblLatestPickup.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblLatestPickup.TextAlignLocked = false;
            this.lblLatestPickup.TextColorKey = null;
            this.lblLatestPickup.TextDatabaseKey = "";
            this.lblLatestPickup.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblLatestPickup.TextMargin = 0;
            this.lblLatestPickup.TextOpacity = 255;
            this.lblLatestPickup.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblLatestPickup.TextUseParentText = true;
            this.lblLatestPickup.Trimming = System.Drawing.StringTrimming.Word;
            this.lblLatestPickup.Click += new System.EventHandler(this._someControl_Click);
            // 
            // lblEarliestPickup
            // 
            this.lblEarliestPickup.DatabaseKey = "";
            this.lblEarliestPickup.Font = new System.Drawing.Font("Arial", 9F);
            this.lblEarliestPickup.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblEarliestPickup.ForeColor = System.Drawing.Color.White;
            this.lblEarliestPickup.IdentifierForControl = null;
            this.lblEarliestPickup.Location = new System.Drawing.Point(625, 0);
            this.lblEarliestPickup.Name = "lblEarliestPickup";
            this.lblEarliestPickup.Size = new System.Drawing.Size(173, 43);
            this.lblEarliestPickup.StaticContentControl = true;
            this.lblEarliestPickup.TabIndex = 123;
            this.lblEarliestPickup.Text = "label";
            this.lblEarliestPickup.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblEarliestPickup.TextAlignLocked = false;
            this.lblEarliestPickup.TextColorKey = null;
            this.lblEarliestPickup.TextDatabaseKey = "";
            this.lblEarliestPickup.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblEarliestPickup.TextMargin = 0;
            this.lblEarliestPickup.TextOpacity = 255;
            this.lblEarliestPickup.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEarliestPickup.TextUseParentText = true;
            this.lblEarliestPickup.Trimming = System.Drawing.StringTrimming.Word;
            this.lblEarliestPickup.Click += new System.EventHandler(this._someControl_Click);
            // 
            // lblSamedayPickup
            // 
            this.lblSamedayPickup.DatabaseKey = "";
            this.lblSamedayPickup.Font = new System.Drawing.Font("Arial", 9F);
            this.lblSamedayPickup.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblSamedayPickup.ForeColor = System.Drawing.Color.White;
            this.lblSamedayPickup.IdentifierForControl = null;
            this.lblSamedayPickup.Location = new System.Drawing.Point(464, 0);
            this.lblSamedayPickup.Name = "lblSamedayPickup";
            this.lblSamedayPickup.Size = new System.Drawing.Size(157, 43);
            this.lblSamedayPickup.StaticContentControl = true;
            this.lblSamedayPickup.TabIndex = 121;
            this.lblSamedayPickup.Text = "label";
            this.lblSamedayPickup.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSamedayPickup.TextAlignLocked = false;
            this.lblSamedayPickup.TextColorKey = null;
            this.lblSamedayPickup.TextDatabaseKey = "";
            this.lblSamedayPickup.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblSamedayPickup.TextMargin = 0;
            this.lblSamedayPickup.TextOpacity = 255;
            this.lblSamedayPickup.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSamedayPickup.TextUseParentText = true;
            this.lblSamedayPickup.Trimming = System.Drawing.StringTrimming.Word;
            this.lblSamedayPickup.Click += new System.EventHandler(this._someControl_Click);
            // 
            // vertBar1
            // 
            this.vertBar1.DatabaseKey = "PrinterSetup.PrinterList.Item.VertBar.Selected";
            this.vertBar1.Location = new System.Drawing.Point(129, 0);
            this.vertBar1.Name = "vertBar1";
            this.vertBar1.Size = new System.Drawing.Size(3, 47);
            this.vertBar1.TabIndex = 248;
            this.vertBar1.Click += new System.EventHandler(this._someControl_Click);
            // 
            // vertBar2
            // 
            this.vertBar2.DatabaseKey = "PrinterSetup.PrinterList.Item.VertBar.Selected";
            this.vertBar2.Location = new System.Drawing.Point(293, 0);
            this.vertBar2.Name = "vertBar2";
            this.vertBar2.Size = new System.Drawing.Size(3, 47);
            this.vertBar2.TabIndex = 249;
            this.vertBar2.Click += new System.EventHandler(this._someControl_Click);
            // 
            // vertBar3
            // 
            this.vertBar3.DatabaseKey = "PrinterSetup.PrinterList.Item.VertBar.Selected";
            this.vertBar3.Location = new System.Drawing.Point(458, 0);
            this.vertBar3.Name = "vertBar3";
            this.vertBar3.Size = new System.Drawing.Size(3, 47);
            this.vertBar3.TabIndex = 250;
            this.vertBar3.Click += new System.EventHandler(this._someControl_Click);
            // 
            // vertBar4
            // 
            this.vertBar4.DatabaseKey = "PrinterSetup.PrinterList.Item.VertBar.Selected";
            this.vertBar4.Location = new System.Drawing.Point(622, 0);
            this.vertBar4.Name = "vertBar4";
            this.vertBar4.Size = new System.Drawing.Size(3, 47);
            this.vertBar4.TabIndex = 251;
            this.vertBar4.Click += new System.EventHandler(this._someControl_Click);
            // 
            // vertBar5
            // 
            this.vertBar5.DatabaseKey = "PrinterSetup.PrinterList.Item.VertBar.Selected";
            this.vertBar5.Location = new System.Drawing.Point(802, 0);
            this.vertBar5.Name = "vertBar5";
            this.vertBar5.Size = new System.Drawing.Size(3, 47);
            this.vertBar5.TabIndex = 252;
            this.vertBar5.Click += new System.EventHandler(this._someControl_Click);
            // 
            // lblNextMultiCutoff
            // 
            this.lblNextMultiCutoff.DatabaseKey = "";
            this.lblNextMultiCutoff.Font = new System.Drawing.Font("Arial", 9F);
            this.lblNextMultiCutoff.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblNextMultiCutoff.ForeColor = System.Drawing.Color.White;
            this.lblNextMultiCutoff.IdentifierForControl = null;
            this.lblNextMultiCutoff.Location = new System.Drawing.Point(803, 0);
            this.lblNextMultiCutoff.Name = "lblNextMultiCutoff";
            this.lblNextMultiCutoff.Size = new System.Drawing.Size(173, 43);
            this.lblNextMultiCutoff.StaticContentControl = true;
            this.lblNextMultiCutoff.TabIndex = 253;
            this.lblNextMultiCutoff.Text = "label";
            this.lblNextMultiCutoff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblNextMultiCutoff.TextAlignLocked = false;
            this.lblNextMultiCutoff.TextColorKey = null;
            this.lblNextMultiCutoff.TextDatabaseKey = "";
            this.lblNextMultiCutoff.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblNextMultiCutoff.TextMargin = 0;
            this.lblNextMultiCutoff.TextOpacity = 255;
            this.lblNextMultiCutoff.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblNextMultiCutoff.TextUseParentText = true;
            this.lblNextMultiCutoff.Trimming = System.Drawing.StringTrimming.Word;
            this.lblNextMultiCutoff.Click += new System.EventHandler(this._someControl_Click);
            // 
            // StoreTimeListItemControl
            // 
            this.Controls.Add(this.lblNextMultiCutoff);
            this.Controls.Add(this.vertBar5);
            this.Controls.Add(this.vertBar4);
            this.Controls.Add(this.vertBar3);
            this.Controls.Add(this.vertBar2);
            this.Controls.Add(this.vertBar1);
            this.Controls.Add(this.lblEarliestPickup);
            this.Controls.Add(this.lblSamedayPickup);
            this.Controls.Add(this.lblLatestPickup);
            this.Controls.Add(this.lblStartupTime);
            this.Controls.Add(this.lblDay);
            this.Controls.Add(this._background);
            this.DoubleBuffered = true;
            this.Name = "StoreTimeListItemControl";
            this.Size = new System.Drawing.Size(982, 47);
            this.ResumeLayout(false);

        }
        #endregion


        #region ITransparencyImageProvider Members

        /// <summary>
        /// Always null, so this row offers no image of its own to controls that draw through it.
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return null; }
        }

        public event EventHandler ImageChanged;

        #endregion

        /// <summary>
        /// Raised with this control as sender and null event arguments.
        /// </summary>
        public event EventHandler ListItemTouched;

        /// <summary>
        /// InitializeComponent wires this handler to the Click event of every child, so a touch
        /// anywhere on the row raises ListItemTouched.
        /// </summary>
        private void _someControl_Click(object sender, EventArgs e)
        {
            RaisePrinterListItemTouched();
        }

        private void RaisePrinterListItemTouched()
        {
            if(ListItemTouched != null)
                ListItemTouched(this, null);
        }

        /// <summary>
        /// Left empty so that no background is painted for the row itself; the docked _background
        /// fills the whole area instead.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {

        }

        private void RaiseImageChanged()
        {
            if (ImageChanged != null)
                ImageChanged(this, null);
        }

        /// <summary>
        /// Matches only these exact, case-sensitive English names; any other value, including null,
        /// falls to default, leaves databaseKey empty, and the lookup below is still made with that
        /// empty key.
        /// </summary>
        private string GetLocalizedDayString(string day)
        {
            string retVal = "";
            string databaseKey = "";
            switch (day)
            {
                case "Monday":
                    databaseKey = "LabManager.FormStoreSettings.lblMon";
                    break;
                case "Tuesday":
                    databaseKey = "LabManager.FormStoreSettings.lblTue";
                    break;
                case "Wednesday":
                    databaseKey = "LabManager.FormStoreSettings.lblWed";
                    break;
                case "Thursday":
                    databaseKey = "LabManager.FormStoreSettings.lblThr";
                    break;
                case "Friday":
                    databaseKey = "LabManager.FormStoreSettings.lblFri";
                    break;
                case "Saturday":
                    databaseKey = "LabManager.FormStoreSettings.lblSat";
                    break;
                case "Sunday":
                    databaseKey = "LabManager.FormStoreSettings.lblSun";
                    break;
                default:
                    break;

            }

            retVal = MediaSupport.Instance.GetTextString(databaseKey);
            return retVal;
        }
    }
}
