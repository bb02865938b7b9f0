/*
 * A kiosk menu screen that shows a menu's items as buttons, using four single-quadrant panels, two
 * full-width double panels, or a mix of both, laid over the same screen areas. On each activation
 * it loads the named menu through the controller, hides every panel and separator, and lets the
 * controller decide the layout. It then fills the chosen panels in menu order and shows the
 * matching separators. Each panel's Tag holds its menu index, which a click passes back to the
 * controller, and the previous, start-over and timeout actions are forwarded to the controller as
 * well.
 */
namespace Velneto.PM.Views.MainScreen
{
	using System.Drawing;
	using System.Windows.Forms;

	using System;
	using Microsoft.ApplicationBlocks.UIProcess;
	using Velneto.RetailPlatform.Gui.WinForm;
	using Velneto.PM.CommonForms;
	using Velneto.RetailPlatform.Logging;
	using Velneto.RetailPlatform.Media;

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code")]
	public class FormKioskFourUpNewMenu : KioskFormBase, IKioskViewTransition
	{
		#region Controls & Vars

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private LoggingHelper _logger;

		// declare any private variables here
		private ImageBox imageBox5;
        
		/// <summary>
		/// The horizontal line splitting the top and bottom rows; separater4 and separater3 are the
		/// vertical lines in the top and bottom rows.
		/// </summary>
		private ImageBox separater2;
		private ImageBox separater4;

		private ImageBox separater3;

		/// <summary>
		/// Full-width panels that cover the same area as two quadrant panels each: DoubleControl1
		/// the top row and DoubleControl2 the bottom row.
		/// </summary>
		private DoubleScreenQuadrantControl DoubleControl1;
		private DoubleScreenQuadrantControl DoubleControl2;

		/// <summary>
		/// Quadrants in reading order: top-left, top-right, bottom-left, bottom-right.
		/// </summary>
		private ScreenQuadrantControl QuadControl1;
		private ScreenQuadrantControl QuadControl2;
		private ScreenQuadrantControl QuadControl3;
		private ScreenQuadrantControl QuadControl4;
		private ImageBox[] _separaters;
		/// <summary>
		/// Panels for the current layout, indexed by menu item position; rebuilt by DisplayMenu on
		/// each activation.
		/// </summary>
		private IScreenQuadControl[] _appbuttons;
		private IScreenQuadControl[] _allScreenQuads;
		private ImageBox[] _showSeparaters;
		/// <summary>
		/// MessageTextKey attribute read once in the constructor and reapplied on each activation,
		/// before DisplayMenu replaces it with the menu's instructions key.
		/// </summary>
		private string inString;
		/// <summary>
		/// Set on activation and used as the number of buttons to fill, so it must not exceed the
		/// length of the layout chosen in DisplayMenu.
		/// </summary>
		private int menuItemCount;
		private bool _moreShoppingMode = false;
		private ViewSettings mViewSettings;
		string _menuName; 
		#endregion
	

		#region Ctor and Dispose
		private IController MyController
		{
			get { return Controller as IController; }
		}
        
		/// <summary>
		/// Constructor
		/// </summary>
		public FormKioskFourUpNewMenu(ViewSettings viewSettings) : base(viewSettings)
		{
            mViewSettings = viewSettings;


			// The code below must remain in this exact order to execute correctly.
			InitializeComponent();
			_logger = new LoggingHelper("FormKioskFourUpNew");

			inString = viewSettings.Navigator.GetAttribute("MessageTextKey", "");
			if (inString != null && inString.Length > 0)
			{
				this.MessageTextKey = inString;
			}

			// Falls back to a fixed menu name when the StartMenu attribute is missing or empty.
			_menuName = viewSettings.Navigator.GetAttribute("StartMenu", "");
			if (_menuName == null || _menuName.Length == 0)
				_menuName = "[digi-prints-minutes]";
			
			// Built after InitializeComponent because the control fields are still null before it
			// runs.
			_separaters = new ImageBox[]{separater2, separater3, separater4};
			_allScreenQuads = new IScreenQuadControl[]{QuadControl1, QuadControl2, QuadControl3,QuadControl4,DoubleControl1, DoubleControl2};
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{

			// Each child is disposed and its field nulled, then the designer container, then the
			// base form.
			if( disposing )
			{
				if (this.separater2 != null)
				{
					separater2.Dispose();
					separater2 = null; 
				}
				if (this.separater3 != null)
				{
					separater3.Dispose();
					separater3 = null; 
				}
				if (this.separater4 != null)
				{
					separater4.Dispose();
					separater4 = null; 
				}


				if (this.DoubleControl1 != null)
				{
					
					DoubleControl1.Dispose();
					DoubleControl1 = null; 
				}
				if (this.DoubleControl2 != null)
				{
					DoubleControl2.Dispose();
					DoubleControl2 = null; 
				}

				if (this.QuadControl1 != null)
				{
					QuadControl1.Dispose(); 
					QuadControl1 = null; 
				}
				if (this.QuadControl2 != null)
				{
					QuadControl2.Dispose();
					QuadControl2 = null; 
				}

				if (this.QuadControl3 != null)
				{
					QuadControl3.Dispose();
					QuadControl3 = null; 
				}

				if (this.QuadControl4 != null)
				{
					QuadControl4.Dispose();
					QuadControl4 = null; 
				}

				if (this.imageBox5 != null)
				{
					this.imageBox5.Dispose();
					imageBox5 = null; 
				}

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		
		}//Dispose
		#endregion

		/// <summary>
		/// Handle pressing of the previous button
		/// </summary>
		public override void HandlePrevious()
		{
			MyController.PreviousClicked();

		}
		/// <summary>
		/// Handle pressing of the start over button.
		/// </summary>
		/// <returns>True if the kiosk view was updated.</returns>
		public override bool HandleStartOver()
		{
			MyController.StartOverClicked();
			return true;
		}
	
		/// <summary>
		/// Handle an inactivity timeout.
		/// </summary>
		public override void HandleTimeout()
		{
		    // While items are in the order, the base form handles the timeout; otherwise it goes
		    // to the controller.
		    if (MoreShoppingMode)
			{
				base.HandleTimeout();
				return;
			}

			// There is no on-screen indication of timeout warning on this form.
			// Let the form controller know that the form has timed out.
			IKioskTimeoutHandler timeoutHandler = Controller as IKioskTimeoutHandler;
			// A controller that does not implement IKioskTimeoutHandler leaves the timeout
			// unhandled here.
			if (timeoutHandler != null)
			{
				timeoutHandler.HandleTimeout();
			}
		}

		private bool MoreShoppingMode
		{
			get { return _moreShoppingMode; }
			set { _moreShoppingMode = value; }
		}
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
			this.QuadControl4 = new Velneto.PM.Views.MainScreen.ScreenQuadrantControl();
			this.QuadControl3 = new Velneto.PM.Views.MainScreen.ScreenQuadrantControl();
			this.QuadControl2 = new Velneto.PM.Views.MainScreen.ScreenQuadrantControl();
			this.QuadControl1 = new Velneto.PM.Views.MainScreen.ScreenQuadrantControl();
			this.DoubleControl2 = new Velneto.PM.Views.MainScreen.DoubleScreenQuadrantControl();
			this.DoubleControl1 = new Velneto.PM.Views.MainScreen.DoubleScreenQuadrantControl();
			this.SuspendLayout();
			// 
			// separater2
			// 
			this.separater2.DatabaseKey = "Setup.HorizontalLine";
			this.separater2.Location = new System.Drawing.Point(50, 410);
			this.separater2.Name = "separater2";
			this.separater2.Size = new System.Drawing.Size(840, 3);
			this.separater2.TabIndex = 41;
			// 
			// separater4
			// 
			this.separater4.DatabaseKey = "Setup.VerticalLine";
			this.separater4.Location = new System.Drawing.Point(400, 91);
			this.separater4.Name = "separater4";
			this.separater4.Size = new System.Drawing.Size(3, 312);
			this.separater4.TabIndex = 42;
			// 
			// separater3
			// 
			this.separater3.DatabaseKey = "Setup.VerticalLine";
			this.separater3.Location = new System.Drawing.Point(400, 438);
			this.separater3.Name = "separater3";
			this.separater3.Size = new System.Drawing.Size(3, 312);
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
			// FormKioskFourUpNew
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
			this.MessageTextKey = "FormKioskTwoUpWithDescriptonMenu.Message";
			this.Name = "FormKioskFourUpNew";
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
		#region IKioskViewTransition Members
		public void KioskViewActivated()
		{
            // The order matters: EnteringForm builds the menu that MenuItemCount reads, and
            // DetermineAppButtonLayout sets the flags that DisplayMenu reads.
            MoreShoppingMode = MyController.IsMoreShopping();
            this.MessageTextKey = inString;
			MyController.EnteringForm(_menuName,MoreShoppingMode);
			menuItemCount = MyController.MenuItemCount;
			HideAllControls();
			MyController.DetermineAppButtonLayout(menuItemCount);
			DisplayMenu();
			PlayAudio();


		}
		#endregion
		/// <summary>
		/// Hides all six panels and three separators, so that panels from a previous layout do not
		/// stay visible over the ones chosen next.
		/// </summary>
		private void HideAllControls()
		{
			foreach(IScreenQuadControl ctrl in _allScreenQuads)
				ctrl.HideQuadrant();
			foreach (ImageBox box in _separaters)
				box.Visible = false;
		}

		/// <summary>
		/// Display the menu.
		/// </summary>
		private void DisplayMenu()
		{
			MessageTextKey = MyController.MenuInstructionsKey;
            // Example with three items, where the first has marketing text: the layout step sets
            // both flags, so DoubleControl1 shows item 0 across the top, QuadControl3 and
            // QuadControl4 show items 1 and 2, and only the horizontal line and the bottom
            // vertical line are shown.
            if (!MyController.DoubleExists) 
			{
				_appbuttons = new IScreenQuadControl[]{QuadControl1, QuadControl2, QuadControl3,QuadControl4};
				_showSeparaters = new ImageBox[]{separater2, separater3, separater4};   
			}
			else if(MyController.DoubleExists && MyController.SingleExists)
			{
				_appbuttons = new IScreenQuadControl[]{DoubleControl1, QuadControl3, QuadControl4};
				_showSeparaters = new ImageBox[]{separater2, separater3};
			}
			else
			{
				_appbuttons = new IScreenQuadControl[]{DoubleControl1, DoubleControl2};
				_showSeparaters = new ImageBox[]{separater2};
			}
			// Index i is both the panel position and the menu item index.
			for (int i=0; i<menuItemCount; i++)
			{
				SetupAppButton(i);
			}
			foreach(ImageBox box in _showSeparaters)
				box.Visible = true;
		}
		
		/// <summary>
		/// Open the GUI App.
		/// </summary>		
        
		private void appButton_Click(Object sender, System.EventArgs e)
		{
				int index = (int)((Control)sender).Tag; 
                MyController.MenuButtonPressed(index);

		}

		private void SetupAppButton(int buttonIndex)
		{
			// The image key and slideshow rate from the controller are not passed to the panel.
			_appbuttons[buttonIndex].ShowQuadrant(MyController.LabelDatabaseKey(buttonIndex),MyController.ButtonDatabaseKey(buttonIndex), 
				MyController.AnimationDatabaseKey(buttonIndex), 
				MyController.MTextDatabaseKey(buttonIndex), MyController.MTextDetailDatabaseKey(buttonIndex) );
			// Tag lives on Control, so the panel is cast to reach it; appButton_Click unboxes this
			// index.
			Control ctrl = _appbuttons[buttonIndex] as Control;
			ctrl.Tag = buttonIndex;

		}

		/// <summary>
		/// Implemented by the form's controller; the form reads menu data by item index through it
		/// and forwards user actions to it.
		/// </summary>
		public interface IController
		{
             void EnteringForm(string menuName, bool moreShoppingMode);
            bool MenuButtonPressed(int index);
			
			string LabelDatabaseKey(int index);
			string ButtonDatabaseKey(int index);
			string ImageDatabaseKey(int index);
			string MTextDatabaseKey(int index);
			string AnimationDatabaseKey(int index);
			string MTextDetailDatabaseKey(int index);
			int SlideShowRate(int index);
			int MenuItemCount {get;} 

			bool StartOverClicked();
			bool PreviousClicked();
			/// <summary>
			/// Set by DetermineAppButtonLayout and read by DisplayMenu to choose the panel set.
			/// </summary>
			bool SingleExists{ get; set;}
			
			bool DoubleExists{ get; set;}
			bool DoubleQuadAppExists(int index);
			void DetermineAppButtonLayout(int numApps);
			string MenuInstructionsKey { get; }
			string CurrentOrderMessage { get; }
			bool IsMoreShopping();
		
		}
	}
}
