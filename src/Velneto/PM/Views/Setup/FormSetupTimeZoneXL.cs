/*
 * Lets the user choose the kiosk's time zone from a fixed page of 14 clickable label rows. A
 * hidden, sorted ListBox holds the zone names from the controller, and its TopIndex decides which
 * names the rows show. The up and down buttons move TopIndex by 13 and then change SelectedIndex,
 * so listBox1_SelectedIndexChanged refills the rows and highlights the one matching
 * currentSavedTZ. Clicking a row makes it the chosen zone and reports it to the controller. The
 * DST checkbox appears only for zones the controller says allow DST.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupTimeZone.
	/// </summary>
	public class FormSetupTimeZoneXL : SetupKioskFormBaseXL, IKioskViewTransition, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private Velneto.RetailPlatform.Gui.WinForm.ImageButton upTZButton;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton downTZButton;
		/// <summary>
		/// Never shown on screen. It stores and sorts the zone names, and its TopIndex is the first
		/// item the label rows display.
		/// </summary>
		private System.Windows.Forms.ListBox listBox1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel _DSTButton;
		/// <summary>
		/// Starts as the controller's current zone on each activation and is replaced when a row is
		/// clicked. A row is highlighted only when its text equals this value.
		/// </summary>
		private string currentSavedTZ;
		private bool currentTZHasDSTEnabled;
		private LoggingHelper _logger;

		string[] tzKeyNames;
		string[] tzDisplayNames;
        string[] tzDaylightName;
        string[] tzStandardName;

		/// <summary>
		/// Paging moves by NUM_ROWS-1, so the last row of one page reappears as the first row of
		/// the next.
		/// </summary>
		private static int NUM_ROWS = 14;
		private static int firstRowX = 158;
		private static int firstRowY = 156;
		private static int rowHeight = 28;
        private static int rowWidth = 650;
        /// <summary>
        /// The row pitch is rowHeight + distBetweenRows = 50 px. Row i therefore starts at y = 156
        /// + 50*i, and the 14th row starts at 806.
        /// </summary>
        private static int distBetweenRows = 22;
        private static int labelXOffset = 5;
        private static int labelYOffiset = 4;
        private static int extraBoxHeight = 7;
        /// <summary>
        /// The white focus box is 660x35 and its label sits at +5,+4 with size 650x28. This leaves
        /// a white margin of 5 px left and right, 4 px above and 3 px below.
        /// </summary>
        private static int extraBoxWidth = 10;
        private static int arrowColumn = 136;
        private bool[] displayDST;
		
		Panel[] focusBoxes = new Panel[NUM_ROWS];
		TransparentLabel[] timezoneLabels = new TransparentLabel[NUM_ROWS];
		ImageBox[] focusArrows = new ImageBox[NUM_ROWS];
		/// <summary>
		/// Static, so the value is shared by every instance of the form.
		/// </summary>
		private static bool firstPass = true;

		private FormSetupTimeZone.IController MyController
		{
			get { return Controller as FormSetupTimeZone.IController; }
		}
		
		public FormSetupTimeZoneXL(ViewSettings viewSettings):base(viewSettings)
		{
			// Reset here because the flag is static. Without it, a newly built form would skip
			// loading its own empty list box.
			firstPass = true;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_logger = new LoggingHelper("FormSetupTimeZoneXL");
			// Created at run time
			int xLoc = firstRowX;
			int yLoc = firstRowY;
			for (int i=0; i<NUM_ROWS; i++){
				focusBoxes[i] = new System.Windows.Forms.Panel();
				timezoneLabels[i] = new TransparentLabel();
				focusArrows[i] = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			
				// Each row adds a box, a label and an arrow. The BringToFront calls below layer
				// them in that order, so the label draws over its box.
				this.Controls.AddRange(new System.Windows.Forms.Control[] {
																			  this.focusBoxes[i],
																			  this.timezoneLabels[i],
																			  this.focusArrows[i]});

				//
				// focusBoxes
				// 
				focusBoxes[i].BackColor = System.Drawing.Color.White;
				focusBoxes[i].Location = new System.Drawing.Point(xLoc, yLoc);
				focusBoxes[i].Size = new System.Drawing.Size(rowWidth+extraBoxWidth, rowHeight+extraBoxHeight);
				focusBoxes[i].TabIndex = i;
                focusBoxes[i].TabStop = false;
				focusBoxes[i].Text = ""; 
				focusBoxes[i].BringToFront();
                focusBoxes[i].Enabled = true;
				// 
				// timezoneLabels
				// 
				timezoneLabels[i].BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; 
                timezoneLabels[i].BackColor = Color.White;
				timezoneLabels[i].Location = new System.Drawing.Point(xLoc+labelXOffset, yLoc+labelYOffiset);				
				timezoneLabels[i].Size = new System.Drawing.Size(rowWidth, rowHeight);
				timezoneLabels[i].TabIndex = i;
				timezoneLabels[i].TabStop = false;
				timezoneLabels[i].Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, FontStyle.Regular,
					GraphicsUnit.Point, ((System.Byte) (0)));
				timezoneLabels[i].Text = ""; 
				timezoneLabels[i].BringToFront();
				timezoneLabels[i].Enabled = true;
				timezoneLabels[i].Visible = true;
				// Every label shares one handler, which identifies the clicked row by comparing
				// references.
				timezoneLabels[i].Click += new EventHandler(timezoneLabel_click);

				// 
				// focusArrows
				// 
				this.focusArrows[i].Location = new System.Drawing.Point(arrowColumn, yLoc);
				this.focusArrows[i].Size = new System.Drawing.Size(20, 38);
                this.focusArrows[i].TabIndex = i;
                this.focusArrows[i].TabStop = false;
                this.focusArrows[i].Text = ""; 
				focusArrows[i].DatabaseKey = "Common.TabArrowB";
				this.focusArrows[i].BringToFront();
                this.focusArrows[i].Enabled = true;
				// Arrows start hidden, and only the row of the chosen zone ever shows one.
				this.focusArrows[i].Visible=false;

				yLoc = yLoc + rowHeight + distBetweenRows;
			}
		}

		/// <summary>
		/// Hides every focus box and arrow but leaves the labels visible, so a caller can then
		/// reveal the highlight of a single row.
		/// </summary>
		public void hideRows()
		{
			for (int i=0; i<NUM_ROWS; i++)
			{
				focusBoxes[i].BringToFront();
                focusBoxes[i].Visible = false;
				focusArrows[i].BringToFront();
				focusArrows[i].Visible = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null){
				components.Dispose();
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
            this.upTZButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.downTZButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this._DSTButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // upTZButton
            // 
            this.upTZButton.DatabaseKey = "Common.SmallArrowUp";
            this.upTZButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.upTZButton.Hilighted = false;
            this.upTZButton.IdentifierForControl = null;
            this.upTZButton.Location = new System.Drawing.Point(47, 141);
            this.upTZButton.Name = "upTZButton";
            this.upTZButton.SecureLogging = false;
            this.upTZButton.Size = new System.Drawing.Size(55, 46);
            this.upTZButton.StaticContentControl = true;
            this.upTZButton.TabIndex = 11;
            this.upTZButton.Text = "imageButton1";
            this.upTZButton.TextAlignLocked = false;
            this.upTZButton.TextColorKey = null;
            this.upTZButton.TextDatabaseKey = null;
            this.upTZButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.upTZButton.TextMargin = 0;
            this.upTZButton.TextOpacity = ((byte)(255));
            this.upTZButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.upTZButton.TextUseParentText = false;
            this.upTZButton.Trimming = System.Drawing.StringTrimming.Word;
            this.upTZButton.Click += new System.EventHandler(this.upTZButton_Click);
            // 
            // downTZButton
            // 
            this.downTZButton.DatabaseKey = "Common.smallArrowDown";
            this.downTZButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.downTZButton.Hilighted = false;
            this.downTZButton.IdentifierForControl = null;
            this.downTZButton.Location = new System.Drawing.Point(47, 811);
            this.downTZButton.Name = "downTZButton";
            this.downTZButton.SecureLogging = false;
            this.downTZButton.Size = new System.Drawing.Size(55, 46);
            this.downTZButton.StaticContentControl = true;
            this.downTZButton.TabIndex = 12;
            this.downTZButton.Text = "downTZButton";
            this.downTZButton.TextAlignLocked = false;
            this.downTZButton.TextColorKey = null;
            this.downTZButton.TextDatabaseKey = null;
            this.downTZButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.downTZButton.TextMargin = 0;
            this.downTZButton.TextOpacity = ((byte)(255));
            this.downTZButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.downTZButton.TextUseParentText = false;
            this.downTZButton.Trimming = System.Drawing.StringTrimming.Word;
            this.downTZButton.Click += new System.EventHandler(this.downTZButton_Click);
            // 
            // listBox1
            // 
            this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.ItemHeight = 42;
            this.listBox1.Location = new System.Drawing.Point(168, 104);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(669, 462);
            this.listBox1.TabIndex = 13;
            this.listBox1.Visible = false;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // _DSTButton
            // 
            this._DSTButton.ButtonClickTogglesHighlight = true;
            this._DSTButton.ButtonSize = new System.Drawing.Size(32, 32);
            this._DSTButton.Checked = true;
            this._DSTButton.DatabaseKey = "Setup.CheckboxSmall";
            this._DSTButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Pricing;
            this._DSTButton.Hilighted = true;
            this._DSTButton.IdentifierForControl = null;
            this._DSTButton.Location = new System.Drawing.Point(168, 921);
            this._DSTButton.Name = "_DSTButton";
            this._DSTButton.SecureLogging = false;
            this._DSTButton.Size = new System.Drawing.Size(669, 65);
            this._DSTButton.StaticContentControl = true;
            this._DSTButton.TabIndex = 84;
            this._DSTButton.Text = "_DSTButton";
            this._DSTButton.TextAlignLocked = false;
            this._DSTButton.TextColorKey = null;
            this._DSTButton.TextDatabaseKey = "FormSetupTimeZone.EnableDST";
            this._DSTButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Pricing;
            this._DSTButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._DSTButton.TextMargin = 6;
            this._DSTButton.TextOpacity = ((byte)(255));
            this._DSTButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._DSTButton.TextUseParentText = false;
            this._DSTButton.Trimming = System.Drawing.StringTrimming.Word;
            this._DSTButton.UseVisualStyleBackColor = true;
            this._DSTButton.Click += new System.EventHandler(this.dstTogBtn_Click);
            // 
            // FormSetupTimeZoneXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this._DSTButton);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.downTZButton);
            this.Controls.Add(this.upTZButton);
            this.MessageTextKey = "FormSetupTimeZone.Message";
            this.Name = "FormSetupTimeZoneXL";
            this.Text = "FormSetupTimeZoneXL";
            this.Controls.SetChildIndex(this.upTZButton, 0);
            this.Controls.SetChildIndex(this.downTZButton, 0);
            this.Controls.SetChildIndex(this.listBox1, 0);
            this.Controls.SetChildIndex(this._DSTButton, 0);
            this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Timeouts are ignored on this screen.
		/// </summary>
		public override void HandleTimeout()
		{
					
		}

		/// <summary>
		/// The warning box is modal, so the base action runs only after the user presses OK.
		/// </summary>
		public override void HandleAction()
		{
			// Notify the user that their changes will be lost if they continue.
			KioskMessageBoxXL kmb = new KioskMessageBoxXL();
			kmb.TextColor = Color.White;
			kmb.LabelDatabaseKeys = "Common.OK";
			kmb.ButtonDatabaseKeys = "Dialog.Button.OK";
            kmb.MessageDatabaseKey = "FormSetupTimeZone.LeaveWarning";
            kmb.BackgroundDatabaseKey = "Dialog.Background.Alert";
			kmb.ShowDialog();
			kmb.Dispose();
			kmb = null;
			
			base.HandleAction ();
		}
	
		/// <summary>
		/// Verification is asked for exactly when the controller reports unsaved changes.
		/// </summary>
		protected override bool PromptForVerify()
		{
			// If the user wants to change the current timezone, make sure they want to do so first.
			if (MyController.ChangesMade){
				return true;
			}else{
				return false;
			}
		}

		/// <summary>
		/// This is the method that is called when the view is activated.
		/// </summary>
		public void KioskViewActivated()
		{
			// The zone list is fetched and loaded only on the first activation after construction.
			// Later activations just reselect the current zone.
			if (firstPass){
				string[] timezoneList = MyController.GetTimeZoneList();

				tzKeyNames  = new string[timezoneList.Length];
				tzDisplayNames = new string[timezoneList.Length];

                tzDaylightName = new string[timezoneList.Length];
                tzStandardName = new string[timezoneList.Length];
                displayDST = new bool[timezoneList.Length];

				FillTimeZoneListControl(timezoneList);

				firstPass = false;
			}

			// Runs on every activation, so the highlight and the checkbox follow the controller's
			// current zone each time.
			currentSavedTZ = MyController.GetCurrentTimeZone();
			SelectInitialTimeZone(currentSavedTZ);
			
			// Called last, after the controls already reflect the controller's zone.
			MyController.EnteringForm();
		}

		/// <summary>
		/// Indicates if the Hard Key action for this screen is visible or not.
		/// </summary>
		public bool ActionVisible
		{
			get { return true; }
		}

		/// <summary>
		/// Returns the graphic key for the hard key prompt.
		/// </summary>
		public string ActionGraphicKey
		{
			get { return "Navigate.Action.Done"; }
		}

		/// <summary>
		/// Returns the text key for the hard key prompt.
		/// </summary>
		public string ActionTextKey
		{
			get { return "Navigate.Save"; }
		}   
		
		/// <summary>
		/// Fills the control with the timezones.
		/// </summary>
		/// <param name="tzList"></param>
		public void FillTimeZoneListControl(string[] tzList)
		{
			// BeginUpdate and EndUpdate suppress redrawing while many items are added.
			listBox1.BeginUpdate();

			for (int i=0; i<tzList.Length; i++){
				listBox1.Items.Add(tzList[i]);
			}
			// Turning Sorted on after the adds sorts the existing items. Row order is therefore
			// the list box's alphabetical order, not the controller's order.
			listBox1.Sorted = true;
			
			listBox1.EndUpdate();
		}

		/// <summary>
		/// Selects the listbox item that represents the current timezone.
		/// </summary>
		/// <param name="tz"></param>
		public void SelectInitialTimeZone(string tz)
		{
			// FindStringExact returns -1 when no item matches. In that case the list keeps its
			// position and nothing is selected.
			int index = listBox1.FindStringExact(tz);
			if (-1 != index)
			{
				// Setting TopIndex first places the current zone at the top of the window.
				// Selecting it then raises SelectedIndexChanged if the selection changes, and that
				// handler fills the rows.
				listBox1.TopIndex = index;
				listBox1.SetSelected(index, true);
			}
            if (true == MyController.TimeZoneAllowsDST(tz))
            {
                _DSTButton.Show();
                if (MyController.CurrentTimeZoneUsesDST())
                {
                    // The chained assignment sets both the checkbox and the stored flag from the
                    // controller's answer.
                    this.currentTZHasDSTEnabled = _DSTButton.Checked = true;
                }
                else
                {
                    this.currentTZHasDSTEnabled = _DSTButton.Checked = false;
                }
            }
            else
            {
                _DSTButton.Hide();
            }
		}

		/// <summary>
		/// Scroll the list up.
		/// </summary>
		private void upTZButton_Click(object sender, System.EventArgs e)
		{
			// compute amount of scroll
			int pos = listBox1.TopIndex;
			// Example: TopIndex 20 becomes 7. TopIndex 10 would become -3, so it is clamped to 0
			// and the up button is disabled.
			int amtToScroll = NUM_ROWS-1;
			pos = pos - amtToScroll;
			if (pos <= 0) {
				pos = 0;
				upTZButton.Enabled = false;
			}

			// scroll the list
			listBox1.TopIndex = pos ;

			// Make sure the down button is enabled if we haven't arrived at
			// the end of the list.
			if (pos+amtToScroll < listBox1.Items.Count - 1){
				downTZButton.Enabled = true;
			}

			// Set the selected item to the last in the list
			// and then set it back so that it scrolls properly
			listBox1.SelectedIndex = listBox1.Items.Count - 1;
			listBox1.SelectedIndex = pos;


		}

		/// <summary>
		/// Scroll the list down.
		/// </summary>
		private void downTZButton_Click(object sender, System.EventArgs e)
		{
			// compute amount of scroll
			int pos = listBox1.TopIndex;
			int amtToRead = NUM_ROWS-1;
			// Example with 40 items: TopIndex 20 gives pos 33, which stays because 33 ≤ 39.
			// TopIndex 30 gives 43 > 39, so pos stays at 30.
			pos = pos + amtToRead;
			// if user has scrolled to end of list, keep the current position
			if(pos > listBox1.Items.Count - 1){
				pos = listBox1.TopIndex;
			}
			
			// scroll the list
			listBox1.TopIndex = pos;

			// disable down button if we are at the end
			if (pos+amtToRead >= listBox1.Items.Count - 1){
				downTZButton.Enabled = false;
			}

			//enable the up button if we've scrolled down the list
			if (0 < pos){
				upTZButton.Enabled = true;
			}

			if (pos > listBox1.Items.Count - 1) {
				pos = listBox1.Items.Count - 1;
			}

			// Passing through index 0 first ensures the final assignment changes the selection, so
			// the row labels are refreshed.
			listBox1.SelectedIndex = 0;
			listBox1.SelectedIndex = pos;

		}

		/// <summary>
		/// When the users selects different TZ in the listbox.
		/// </summary>
		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Get the top item and fill the lables with the appropriate TZ names.
            hideRows();
			int topIndex = listBox1.TopIndex;
			// Keeps a full page of 14 rows. Example: 40 items and TopIndex 30 gives 30+14 > 40, so
			// rows show items 26 to 39.
			if (topIndex + NUM_ROWS > listBox1.Items.Count){
				topIndex = listBox1.Items.Count - NUM_ROWS;
			}
			for (int i=0; i<NUM_ROWS;i++){
				timezoneLabels[i].Text = listBox1.Items[topIndex+i].ToString();
				// Only the row whose text equals the chosen zone gets the box and arrow. If that
				// zone is off this page, no row is highlighted.
				if (timezoneLabels[i].Text.Equals(currentSavedTZ)){
					focusBoxes[i].BringToFront();
					focusBoxes[i].Visible = true;
					timezoneLabels[i].BringToFront();
					focusArrows[i].Visible=true;
					focusArrows[i].BringToFront();
				}				
			}
		}

		/// <summary>
		/// Called to paint the list items.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void drawItem(object source, System.Windows.Forms.DrawItemEventArgs e)
		{
			// Paints one item on a single line, cut at a word with an ellipsis when it is too
			// long, in black.
			e.DrawBackground();
			// The only way we can limit the number of lines to one is to make this an owner
			// drawn control.
			// We want the strings to be as defined here... Format in a standard fasion.
			StringFormat s = (StringFormat)StringFormat.GenericTypographic.Clone();
			s.Alignment = StringAlignment.Near;
			s.Trimming = StringTrimming.EllipsisWord;

			// All items are drawn in black.
			System.Drawing.Brush myBrush;
			myBrush = System.Drawing.Brushes.Black;

			e.Graphics.DrawString(listBox1.Items[e.Index].ToString(), listBox1.Font, myBrush, listBox1.GetItemRectangle(e.Index), s);
			e.DrawFocusRectangle();
		}

        private void dstTogBtn_Click(object sender, System.EventArgs e)
        {
            // Passes the checkbox's state to the controller each time it is clicked.
            MyController.UpdateDSTEnabled(this._DSTButton.Checked);
        }

		public void timezoneLabel_click(object source, EventArgs e)
		{
			hideRows();
			for (int i=0; i<NUM_ROWS;i++){
				// Compares by reference against the sender to find which of the rows was clicked.
				if (timezoneLabels[i]==source){
					currentSavedTZ = timezoneLabels[i].Text;
					focusBoxes[i].BringToFront();
					focusBoxes[i].Visible = true;
					timezoneLabels[i].BringToFront();
					focusArrows[i].Visible=true;
					focusArrows[i].BringToFront();

                    // Check the database if this timezone allows DST or not
                    if (MyController.TimeZoneAllowsDST(currentSavedTZ))
                    {
                        // Picking a zone that allows DST always re-checks the box, whatever it
                        // showed before.
                        _DSTButton.Checked = true;
                        this._DSTButton.Show();
                    }
                    else
                    {
                        this._DSTButton.Hide();
                    }

					// The zone and the checkbox value are both sent. For a zone without DST, the
					// hidden checkbox's last value is still passed.
					MyController.UpdateTZSelected(timezoneLabels[i].Text, this._DSTButton.Checked);
                    MyController.UpdateDSTEnabled(this._DSTButton.Checked);
				}
			}
		}
	}
}
