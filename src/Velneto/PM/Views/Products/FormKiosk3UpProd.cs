/*
 * Shows a kiosk product-selection screen as a 2x2 grid of touch tiles. The controller's
 * DoubleExists and SingleExists flags pick one of three layouts: four single quadrants, one
 * double-width top tile over two singles, or two double-width tiles. On activation the form
 * notifies the controller, hides every tile and separator, fills the first ProductCount() tiles of
 * the chosen layout with database keys from the controller, shows that layout's separators and
 * calls PlayAudio. A tile click passes the clicked control's Tag to the controller as the chosen
 * item, hides everything, then asks the controller to navigate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Products
{
	public class FormKiosk3UpSelection : KioskFormBase, IKioskViewTransition
	{
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;
        private LoggingHelper _logger;

		#region IController memebers
		/// <summary>
		/// All of the form's decisions and content come through this contract, reached by casting
		/// the base form's Controller.
		/// </summary>
		public interface IController
		{
			//these methods need to be implemented by the Controller that takes in a 
			// 3up form.
			  
			/// <summary>
			/// Tell the Controller that we are now visibly entering this form... 
			/// so it can reset any intermediate values.
			/// </summary>
			void EnteringForm();

			/// <summary>
			/// Tells the controller this form's menu item had been chosen and to go
			/// to it
			/// </summary>
			/// <returns>true if we are going next, false if we are going previous </returns>
			bool GoNavigate();

			// Used to supply the names of the database keys for the background and 
			// label. The parameter is the index for the button pressed
			// (0,1,2,3,...etc)
			string LabelDatabaseKey(int index);
			/// <summary>
			/// Each key method receives a tile position in the active layout, from 0 to
			/// ProductCount()-1, and its result goes straight into that tile's ShowQuadrant call.
			/// </summary>
			string ButtonDatabaseKey(int index);
			string AnimationDatabaseKey(int index);
			string MTextDatabaseKey(int index);
			string MTextDetailDatabaseKey(int index);

			/// <summary>
			/// DisplayMenu indexes the layout array with every value below this count, so it must
			/// not exceed 4, 3 or 2 for the singles-only, mixed and doubles-only layouts, or an
			/// IndexOutOfRangeException follows.
			/// </summary>
			int ProductCount();

			/// <summary>
			/// this tells the control which item was touched.
			/// To be implemented by controller (tell the model which item was touched)
			/// </summary>
			/// <param name="item"></param>
			void SetMenuItem(string item);

            /// <summary>
            /// When DoubleExists is false the singles-only layout is used whatever SingleExists
            /// says; SingleExists is only read when DoubleExists is true.
            /// </summary>
            bool DoubleExists { get;}

            bool SingleExists { get; }

            /// <summary>
            /// This is called after EnteringForm in the Kiosk lifecycle.  This should activate/setup 
            /// a subset of the current display.
            /// </summary>
            /// <returns></returns>
            ViewChange ShouldShowForm();
		}
		#endregion
        /// <summary>
        /// Every separator, so HideAllControls can clear them; _showSeparaters holds the subset
        /// shown for the current layout.
        /// </summary>
        private ImageBox[] _separaters;
        /// <summary>
        /// Rebuilt on each DisplayMenu call and null until the first activation.
        /// </summary>
        private IScreenQuadControl[] _cardbuttons;
        /// <summary>
        /// Holds all six tiles so that hiding clears whichever layout was shown before, not just
        /// the current one.
        /// </summary>
        private IScreenQuadControl[] _allScreenQuads;
        private ImageBox[] _showSeparaters;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox5;

        private string inString;

		private ViewSettings mViewSettings;
		private ImageBox separater2;
		private ImageBox separater4;
        private ImageBox separater3;
        private ScreenQuadrantControl QuadControl1;
        private ScreenQuadrantControl QuadControl2;
        private ScreenQuadrantControl QuadControl3;
        private ScreenQuadrantControl QuadControl4;
        private DoubleScreenQuadrantControl DoubleControl1;
        private DoubleScreenQuadrantControl DoubleControl2;

		/// <summary>
		/// Yields null when Controller does not implement IController, so the first member call
		/// would throw NullReferenceException.
		/// </summary>
		private IController MyController
		{
			get
			{
				return Controller as IController;
			}
		}

		public FormKiosk3UpSelection(ViewSettings viewSettings)
            : base(viewSettings)
        {
            mViewSettings = viewSettings;
            this.InitializeComponent();
			_logger = new LoggingHelper("FormKiosk3UpSelection");

            // The designer default MessageTextKey is replaced only when the navigator attribute is
            // present and non-empty.
            inString = viewSettings.Navigator.GetAttribute("MessageTextKey", "");
            if (inString != null && inString.Length > 0)
						{
								MessageTextKey = inString;
            }

			// Built after InitializeComponent, because the control fields are null until it runs.
			_separaters = new ImageBox[3] { separater2, separater3, separater4 };
			_allScreenQuads = new IScreenQuadControl[6] { QuadControl1, QuadControl2, QuadControl3, QuadControl4, DoubleControl1, DoubleControl2 };
        }
		#region Clean up
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Each field is nulled after disposal, so a second Dispose call skips it.
            if (disposing)
            {
                if (separater2 != null)
                {
					separater2.Dispose();
					separater2 = null;
				}
				if (separater3 != null)
				{
					separater3.Dispose();
					separater3 = null;
				}
                if (separater4 != null)
                {
                    separater4.Dispose();
                    separater4 = null;
                }
                if (DoubleControl1 != null)
                {
                    DoubleControl1.Dispose();
                    DoubleControl1 = null;
                }
                if (DoubleControl2 != null)
                {
                    DoubleControl2.Dispose();
                    DoubleControl2 = null;
                }
                if (QuadControl1 != null)
                {
                    QuadControl1.Dispose();
                    QuadControl1 = null;
                }
                if (QuadControl2 != null)
                {
                    QuadControl2.Dispose();
                    QuadControl2 = null;
                }
                if (QuadControl3 != null)
                {
                    QuadControl3.Dispose();
                    QuadControl3 = null;
                }
                if (QuadControl4 != null)
                {
                    QuadControl4.Dispose();
                    QuadControl4 = null;
                }
				if (imageBox5 != null)
				{
					imageBox5.Dispose();
					imageBox5 = null;
				}
                if (components != null)
                {
					components.Dispose();
                }
            }
            base.Dispose(disposing);
		}
		#endregion
		#region IKioskViewTransition Members
		/// <summary>
		/// Whether and how this view is shown is left entirely to the controller.
		/// </summary>
		public override ViewChange InitializeKioskFormView()
		{
			return MyController.ShouldShowForm();
		}


		#endregion

        #region stub methods
        /// <summary>
        /// perform any clean up actions that are required.
        /// </summary>
        public override void HandlePrevious()
        {
            base.HandlePrevious();
        }
        /// <summary>
        /// Handle start over button click
        /// </summary>
        /// <returns></returns>
        public override bool HandleStartOver()
        {
            return base.HandleStartOver();
        }
        /// <summary>
        /// Handle a timeout event - cleanup.
        /// </summary>
        public override void HandleTimeout()
        {
            base.HandleTimeout();
        }
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.separater2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.separater4 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.separater3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox5 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.QuadControl4 = new ScreenQuadrantControl();
            this.QuadControl3 = new ScreenQuadrantControl();
            this.QuadControl2 = new ScreenQuadrantControl();
            this.QuadControl1 = new ScreenQuadrantControl();
            this.DoubleControl2 = new DoubleScreenQuadrantControl();
            this.DoubleControl1 = new DoubleScreenQuadrantControl();
            this.SuspendLayout();
            // 
            // separater2
            // 
            this.separater2.DatabaseKey = "Setup.HorizontalLine";
            this.separater2.Location = new System.Drawing.Point(10, 425);
            this.separater2.Name = "separater2";
            this.separater2.Size = new System.Drawing.Size(803, 3);
            this.separater2.TabIndex = 41;
            // 
            // separater4
            // 
            this.separater4.DatabaseKey = "Setup.VerticalLine";
            this.separater4.Location = new System.Drawing.Point(411, 88);
            this.separater4.Name = "separater4";
            this.separater4.Size = new System.Drawing.Size(3, 330);
            this.separater4.TabIndex = 42;
            // 
            // separater3
            // 
            this.separater3.DatabaseKey = "Setup.VerticalLine";
            this.separater3.Location = new System.Drawing.Point(411, 431);
            this.separater3.Name = "separater3";
            this.separater3.Size = new System.Drawing.Size(3, 330);
            this.separater3.TabIndex = 63;
            // 
            // imageBox5
            // 
            this.imageBox5.DatabaseKey = "FormKioskMenu.WidePlatform";
            this.imageBox5.Location = new System.Drawing.Point(5, 82);
            this.imageBox5.Name = "imageBox5";
            this.imageBox5.Size = new System.Drawing.Size(818, 677);
            this.imageBox5.TabIndex = 40;
            // 
            // QuadControl4
            // 
            this.QuadControl4.BackColor = System.Drawing.SystemColors.Control;
            this.QuadControl4.IdentifierForControl = "quadControl4";
            this.QuadControl4.Location = new System.Drawing.Point(411, 431);
            this.QuadControl4.Name = "QuadControl4";
            this.QuadControl4.Size = new System.Drawing.Size(401, 330);
            this.QuadControl4.StaticContentControl = true;
            this.QuadControl4.TabIndex = 54;
            this.QuadControl4.Click += new System.EventHandler(this.appButton_Click);
            // 
            // QuadControl3
            // 
            this.QuadControl3.BackColor = System.Drawing.SystemColors.Control;
            this.QuadControl3.IdentifierForControl = "quadControl3";
            this.QuadControl3.Location = new System.Drawing.Point(10, 431);
            this.QuadControl3.Name = "QuadControl3";
            this.QuadControl3.Size = new System.Drawing.Size(401, 330);
            this.QuadControl3.StaticContentControl = true;
            this.QuadControl3.TabIndex = 53;
            this.QuadControl3.Click += new System.EventHandler(this.appButton_Click);
            // 
            // QuadControl2
            // 
            this.QuadControl2.BackColor = System.Drawing.SystemColors.Control;
            this.QuadControl2.IdentifierForControl = "quadContol2";
            this.QuadControl2.Location = new System.Drawing.Point(411, 91);
            this.QuadControl2.Name = "QuadControl2";
            this.QuadControl2.Size = new System.Drawing.Size(401, 330);
            this.QuadControl2.StaticContentControl = true;
            this.QuadControl2.TabIndex = 52;
            this.QuadControl2.Click += new System.EventHandler(this.appButton_Click);
            // 
            // QuadControl1
            // 
            this.QuadControl1.BackColor = System.Drawing.SystemColors.Control;
            this.QuadControl1.IdentifierForControl = "quadControl1";
            this.QuadControl1.Location = new System.Drawing.Point(10, 91);
            this.QuadControl1.Name = "QuadControl1";
            this.QuadControl1.Size = new System.Drawing.Size(401, 330);
            this.QuadControl1.StaticContentControl = true;
            this.QuadControl1.TabIndex = 51;
            this.QuadControl1.Click += new System.EventHandler(this.appButton_Click);
            // 
            // DoubleControl2
            // 
            this.DoubleControl2.BackColor = System.Drawing.SystemColors.Control;
            this.DoubleControl2.IdentifierForControl = "applicationButton1";
            this.DoubleControl2.Location = new System.Drawing.Point(10, 431);
            this.DoubleControl2.Name = "DoubleControl2";
            this.DoubleControl2.Size = new System.Drawing.Size(803, 330);
            this.DoubleControl2.StaticContentControl = true;
            this.DoubleControl2.TabIndex = 62;
            this.DoubleControl2.Click += new System.EventHandler(this.appButton_Click);
            // 
            // DoubleControl1
            // 
            this.DoubleControl1.BackColor = System.Drawing.SystemColors.Control;
            this.DoubleControl1.IdentifierForControl = "applicationButton1";
            this.DoubleControl1.Location = new System.Drawing.Point(10, 91);
            this.DoubleControl1.Name = "DoubleControl1";
            this.DoubleControl1.Size = new System.Drawing.Size(803, 330);
            this.DoubleControl1.StaticContentControl = true;
            this.DoubleControl1.TabIndex = 61;
            this.DoubleControl1.Click += new System.EventHandler(this.appButton_Click);
            // 
            // FormKiosk3UpSelection
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.separater3);
            this.Controls.Add(this.separater4);
            this.Controls.Add(this.separater2);
            this.Controls.Add(this.QuadControl4);
            this.Controls.Add(this.QuadControl3);
            this.Controls.Add(this.QuadControl2);
            this.Controls.Add(this.QuadControl1);
            this.Controls.Add(this.DoubleControl2);
            this.Controls.Add(this.DoubleControl1);
            this.Controls.Add(this.imageBox5);
            this.MessageTextKey = "FormKioskFourUpMenu.Message";
            this.Name = "FormKiosk3UpSelection";
            this.ShowInTaskbar = false;
            this.Text = "FormKiosk4UpSelection";
            this.Controls.SetChildIndex(this.imageBox5, 0);
            this.Controls.SetChildIndex(this.DoubleControl1, 0);
            this.Controls.SetChildIndex(this.DoubleControl2, 0);
            this.Controls.SetChildIndex(this.QuadControl1, 0);
            this.Controls.SetChildIndex(this.QuadControl2, 0);
            this.Controls.SetChildIndex(this.QuadControl3, 0);
            this.Controls.SetChildIndex(this.QuadControl4, 0);
            this.Controls.SetChildIndex(this.separater2, 0);
            this.Controls.SetChildIndex(this.separater4, 0);
            this.Controls.SetChildIndex(this.separater3, 0);
            this.ResumeLayout(false);
        }
		#endregion
		#region main code
		/// <summary>
		/// EnteringForm runs first so the controller resets before DisplayMenu reads its counts and
		/// keys; hiding comes before display so tiles from the previous layout do not stay visible.
		/// </summary>
		public void KioskViewActivated()
		{
			MyController.EnteringForm();
			HideAllControls();
			DisplayMenu();
			PlayAudio();
		}

		private void DisplayMenu()
		{
            int count;

            if (!MyController.DoubleExists) //Product page - Singles Only
            {
                _cardbuttons = new IScreenQuadControl[4] { QuadControl1, QuadControl2, QuadControl3, QuadControl4 };
                _showSeparaters = new ImageBox[3] { separater2, separater3, separater4 };
            }
            else if (MyController.DoubleExists && MyController.SingleExists) //Product page - Mixed
            {
                // DoubleControl1 spans the top row where QuadControl1 and QuadControl2 would sit,
                // so the mixed layout shows the horizontal line and only the lower vertical line.
                _cardbuttons = new IScreenQuadControl[3] { DoubleControl1, QuadControl3, QuadControl4 };
                _showSeparaters = new ImageBox[2] { separater2, separater3 };
            }
            else //Product page - doubles only
            {
                _cardbuttons = new IScreenQuadControl[2] { DoubleControl1, DoubleControl2 };
                _showSeparaters = new ImageBox[1] { separater2 };
            }

			//setup the buttons
			count = MyController.ProductCount();
			// Tiles past count stay hidden while all of the layout's separators are shown; for
			// example, singles-only with a count of 3 fills QuadControl1 to QuadControl3, leaves
			// QuadControl4 blank and still shows all three lines.
			for (int i = 0; i < count; i++)
			{
				SetupAppButton(i);
			}

			//show the number of buttons that we need
			foreach (ImageBox boxitem in _showSeparaters)
			{
				boxitem.Visible = true;
			}
			  
			return;
		}

		private void HideAllControls()
		{
			//hide all the buttons
            foreach (IScreenQuadControl sqc in _allScreenQuads)
            {
                sqc.HideQuadrant();
            }
			
			//hide the separators
			foreach (ImageBox boxitem in _separaters)
			{
				boxitem.Visible = false;
			}
		}

		/// <summary>
		/// The Tag must be a string or the cast throws InvalidCastException; GoNavigate's
		/// next/previous result is not used here.
		/// </summary>
		private void appButton_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.Control c = (System.Windows.Forms.Control)sender;
			object item;

			item = c.Tag;
			MyController.SetMenuItem((string)item);
			this.HideAllControls();
			MyController.GoNavigate();
			return;
		}

		private void SetupAppButton(int buttonIndex)
		{
            // The five keys are passed in the order label, button, animation, message text,
            // message text detail.
            _cardbuttons[buttonIndex].ShowQuadrant(MyController.LabelDatabaseKey(buttonIndex), MyController.ButtonDatabaseKey(buttonIndex), MyController.AnimationDatabaseKey(buttonIndex), MyController.MTextDatabaseKey(buttonIndex), MyController.MTextDetailDatabaseKey(buttonIndex));
		}
		#endregion
	}
}
