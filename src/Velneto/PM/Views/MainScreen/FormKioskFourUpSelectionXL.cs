/*
 * Builds a kiosk menu screen with up to four clickable tiles, each an image with a label, laid out
 * in a two-by-two grid. The constructor reads comma-separated lists of label keys, graphic keys,
 * navigation targets and save values from the navigator's attributes, and tile i uses element i of
 * each list. When the view is activated, the controller is told the form is being entered and the
 * tiles are laid out. A click on a tile's image or label finds the tile's index in the control's
 * Tag and passes that tile's target and save value to the controller.
 */
#region System References
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
#endregion

#region SDK references
	using Microsoft.ApplicationBlocks.UIProcess;
	using Velneto.RetailPlatform.Gui.WinForm;
	using Velneto.RetailPlatform.Media;
#endregion

#region Private/Project namespaces

using Velneto.PM.GUIComponents;
#endregion

namespace Velneto.PM.Views.MainScreen
{
	/// <summary>
	/// Menu screen offering up to four selections, each shown as an image with a label.
	/// </summary>
	
	public class FormKioskFourUpSelectionXL : KioskFormBaseXL, IKioskViewTransition
	{
		// Winform designer required variable.
		private System.ComponentModel.Container components = null;
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

		/// <summary>
		/// When there is no controller in debug mode, one do-nothing DummyController is created and
		/// reused, so the handlers below can call it without a null check. Otherwise the base
		/// Controller is cast, which yields null if it does not implement the interface.
		/// </summary>
		private FormKioskFourUpSelection.IController MyController
		{
			get{ if (Controller == null && DebugMode) 
				 {   // The code is being debugged and the Controller cannot be instantiated.
					 if (_dummy == null)
					 {   _dummy = new DummyController(null);
					 }
					 return _dummy;
				 }
			     return Controller as FormKioskFourUpSelection.IController;
			}
		}

		public class DummyController : KioskFormController, FormKioskFourUpSelection.IController
		{   public DummyController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
			   : base(navigator)
			{
			}
			public void EnteringForm()
			{
			}
			public bool GoNavigate(string where, string save)
			{   return true; }

            public bool GoRedirect(string where, string save)
            { return true; }
        }

		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel buttonLabel1;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel buttonLabel2;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel buttonLabel3;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel buttonLabel4;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox2;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox3;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox4;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox separater2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox separater4;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox separater1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox separater3;

		private DummyController _dummy = null;
	    /// <summary>
	    /// Indexed by tile number 0 to 3, in the same order as the state data arrays.
	    /// </summary>
	    private TransparentLabel[] _labels;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox[] _images;
	    private ImageBox[] _separaters;

        private string inString;

		#region Nav state data array's
		/// <summary>
		/// Parallel arrays split from the navigator attributes; they are null when the attribute is
		/// empty.
		/// </summary>
		private string[] _ButtonGraphics;
		private string[] _ButtonLabels;
		private string[] _Navigations;
		private string[] _SaveValues;
		#endregion

		#region Constructors and Destructors

			public FormKioskFourUpSelectionXL(ViewSettings viewSettings) : base(viewSettings) {
				InitializeComponent();

			    _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormKioskFourUpSelectionXL");

			    //
			    // Retrieve MessageTextKey from navigation file
			    //
			    inString = viewSettings.Navigator.GetAttribute("MessageTextKey", "");
			    // Keeps the designer's default message key unless the navigator supplies a
			    // non-empty one.
			    if (inString != null && inString.Length > 0)
			    {   MessageTextKey = inString;
			    }

			    #region Get State Data

			    //
			    // Get strings out of state data.
			    //
                try
                {
					inString = viewSettings.Navigator.GetAttribute("SelectionTextKey", "");
                    // Splitting has no limit on count, so "a,b,c,d,e" yields five entries, but
                    // only the first four are ever shown.
                    if (inString.Equals(""))
                    {	_ButtonLabels = null; }
                    else
                    {   _ButtonLabels = inString.Split(',');  }
                } catch (Exception ex)
				{   _logger.LogInfo("getting _ButtonLabels from State " + ex.ToString());
					if (inString == null)
					{	_ButtonLabels = null; }
				}
						
                try
                {
					inString = viewSettings.Navigator.GetAttribute("SelectionGraphicKey", "");
                    if (inString.Equals(""))
                    {	_ButtonGraphics = null; }
                    else
                    {   _ButtonGraphics = inString.Split(',');  }
                } catch (Exception ex)
				{
					 _logger.LogInfo("getting _ButtonGraphics from State " + ex.ToString());
					if (inString == null)
					{	_ButtonGraphics = null; }
				}
						
						
				try
				{
					inString = viewSettings.Navigator.GetAttribute("SelectionNavigations", "");
					if (inString.Equals(""))
					{	_Navigations = null; }
					else
					{   _Navigations = inString.Split(',');  }
				} catch (Exception ex)
				{   _logger.LogInfo("getting _Navigations from State " + ex.ToString());
					if (inString == null)
					{	_Navigations = null; }
				}
					
						
                try
                {
					inString = viewSettings.Navigator.GetAttribute("SelectionValues", "");
                    // With no save values, the array is sized to match the navigation list, so a
                    // tile with a target still gets a null save value at its index.
                    if (inString == null || inString.Equals(""))
                    {	_SaveValues = new String[_Navigations.Length]; }
                    else
                    {   _SaveValues = inString.Split(',');  }
                } catch (Exception ex)
				{   _logger.LogInfo("getting _SaveValues from State " + ex.ToString());
					if (inString == null)
					{	_SaveValues = null; }
				}

				#endregion

				//Set up the label and images arrays for easy updating

				_labels    = new TransparentLabel[] {buttonLabel1, buttonLabel2, buttonLabel3, buttonLabel4 };
				// Built after InitializeComponent, because the controls do not exist before it
				// runs.
				_images    = new ImageBox[]         {imageBox1, imageBox2,imageBox3, imageBox4};
				_separaters     = new ImageBox[]         {separater1, separater2, separater3, separater4};
			}
        #endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if ( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.buttonLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.buttonLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.imageBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.imageBox4 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.separater2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.separater4 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.separater1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.separater3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// buttonLabel1
			// 
			buttonLabel1.DatabaseKey = null;
			this.buttonLabel1.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title1;
			this.buttonLabel1.ForeColor = System.Drawing.Color.White;
			buttonLabel1.IdentifierForControl = null;
			this.buttonLabel1.Location = new System.Drawing.Point(264, 409);
			this.buttonLabel1.Name = "buttonLabel1";
			this.buttonLabel1.Size = new System.Drawing.Size(216, 70);
			buttonLabel1.StaticContentControl = true;
			this.buttonLabel1.TabIndex = 26;
			this.buttonLabel1.Text = "label";
			this.buttonLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			buttonLabel1.TextAlignLocked = false;
			buttonLabel1.TextColorKey = "MainMenu.NUpText";
			buttonLabel1.TextDatabaseKey = null;
			this.buttonLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title1;
			this.buttonLabel1.TextMargin = 0;
			this.buttonLabel1.TextOpacity = 255;
			this.buttonLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			buttonLabel1.TextUseParentText = true;
			this.buttonLabel1.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel1.Click += new EventHandler(menuButton_Click);
			// 
			// buttonLabel2
			// 
			buttonLabel2.DatabaseKey = null;
			this.buttonLabel2.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title1;
			this.buttonLabel2.ForeColor = System.Drawing.Color.White;
			buttonLabel2.IdentifierForControl = null;
			this.buttonLabel2.Location = new System.Drawing.Point(1002, 409);
			this.buttonLabel2.Name = "buttonLabel2";
			this.buttonLabel2.Size = new System.Drawing.Size(216, 70);
			buttonLabel2.StaticContentControl = true;
			this.buttonLabel2.TabIndex = 28;
			this.buttonLabel2.Text = "label";
			this.buttonLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			buttonLabel2.TextAlignLocked = false;
			buttonLabel2.TextColorKey = "MainMenu.NUpText";
			buttonLabel2.TextDatabaseKey = null;
			this.buttonLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title1;
			this.buttonLabel2.TextMargin = 0;
			this.buttonLabel2.TextOpacity = 255;
			this.buttonLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
			buttonLabel2.TextUseParentText = true;
			this.buttonLabel2.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel2.Click += new EventHandler(menuButton_Click);
			// 
			// buttonLabel3
			// 
			buttonLabel3.DatabaseKey = null;
			this.buttonLabel3.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title1;
			this.buttonLabel3.ForeColor = System.Drawing.Color.White;
			buttonLabel3.IdentifierForControl = null;
			this.buttonLabel3.Location = new System.Drawing.Point(264, 872);
			this.buttonLabel3.Name = "buttonLabel3";
			this.buttonLabel3.Size = new System.Drawing.Size(216, 70);
			buttonLabel3.StaticContentControl = true;
			this.buttonLabel3.TabIndex = 30;
			this.buttonLabel3.Text = "label";
			this.buttonLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			buttonLabel3.TextAlignLocked = false;
			buttonLabel3.TextColorKey = "MainMenu.NUpText";
			buttonLabel3.TextDatabaseKey = null;
			this.buttonLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title1;
			this.buttonLabel3.TextMargin = 0;
			this.buttonLabel3.TextOpacity = 255;
			this.buttonLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
			buttonLabel3.TextUseParentText = true;
			this.buttonLabel3.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel3.Click += new EventHandler(menuButton_Click);
			// 
			// buttonLabel4
			// 
			buttonLabel4.DatabaseKey = null;
			this.buttonLabel4.Font = new System.Drawing.Font("Arial", 10F);
			this.buttonLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title1;
			this.buttonLabel4.ForeColor = System.Drawing.Color.White;
			buttonLabel4.IdentifierForControl = null;
			this.buttonLabel4.Location = new System.Drawing.Point(1002, 872);
			this.buttonLabel4.Name = "buttonLabel4";
			this.buttonLabel4.Size = new System.Drawing.Size(216, 70);
			buttonLabel4.StaticContentControl = true;
			this.buttonLabel4.TabIndex = 32;
			this.buttonLabel4.Text = "label";
			this.buttonLabel4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			buttonLabel4.TextAlignLocked = false;
			buttonLabel4.TextColorKey = "MainMenu.NUpText";
			buttonLabel4.TextDatabaseKey = null;
			this.buttonLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title1;
			this.buttonLabel4.TextMargin = 0;
			this.buttonLabel4.TextOpacity = 255;
			this.buttonLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
			buttonLabel4.TextUseParentText = true;
			this.buttonLabel4.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonLabel4.Click += new EventHandler(menuButton_Click);
			// 
			// imageBox1
			// 
			imageBox1.DatabaseKey = null;
			this.imageBox1.Location = new System.Drawing.Point(128, 110);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(488, 294);
			this.imageBox1.TabIndex = 33;
			this.imageBox1.Click += new EventHandler(menuButton_Click);
			// 
			// imageBox2
			// 
			imageBox2.DatabaseKey = null;
			this.imageBox2.Location = new System.Drawing.Point(867, 110);
			this.imageBox2.Name = "imageBox2";
			this.imageBox2.Size = new System.Drawing.Size(488, 294);
			this.imageBox2.TabIndex = 34;
			this.imageBox2.Click += new EventHandler(menuButton_Click);
			// 
			// imageBox3
			// 
			imageBox3.DatabaseKey = null;
			this.imageBox3.Location = new System.Drawing.Point(128, 573);
			this.imageBox3.Name = "imageBox3";
			this.imageBox3.Size = new System.Drawing.Size(488, 294);
			this.imageBox3.TabIndex = 35;
			this.imageBox3.Click += new EventHandler(menuButton_Click);
			// 
			// imageBox4
			// 
			this.imageBox4.DatabaseKey = null;
			this.imageBox4.Location = new System.Drawing.Point(867, 573);
			this.imageBox4.Name = "imageBox4";
			this.imageBox4.Size = new System.Drawing.Size(488, 294);
			this.imageBox4.TabIndex = 36;
			this.imageBox4.Click += new EventHandler(menuButton_Click);
			// 
			// separater2
			// 
			separater2.DatabaseKey = "Setup.HorizontalLine";
			this.separater2.Location = new System.Drawing.Point(52, 533);
			this.separater2.Name = "separater2";
			this.separater2.Size = new System.Drawing.Size(668, 3);
			this.separater2.TabIndex = 41;
			// 
			// separater4
			// 
			separater4.DatabaseKey = "Setup.HorizontalLine";
			this.separater4.Location = new System.Drawing.Point(759, 533);
			this.separater4.Name = "separater4";
			this.separater4.Size = new System.Drawing.Size(668, 3);
			this.separater4.TabIndex = 42;
			// 
			// separater1
			// 
			separater1.DatabaseKey = "Setup.VerticalLine";
			this.separater1.Location = new System.Drawing.Point(739, 112);
			this.separater1.Name = "separater1";
			this.separater1.Size = new System.Drawing.Size(3, 411);
			this.separater1.TabIndex = 43;
			// 
			// separater3
			// 
			separater3.DatabaseKey = "Setup.VerticalLine";
			this.separater3.Location = new System.Drawing.Point(739, 554);
			this.separater3.Name = "separater3";
			this.separater3.Size = new System.Drawing.Size(3, 411);
			this.separater3.TabIndex = 44;
			// 
			// FormKioskFourUpSelectionXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.separater3);
			this.Controls.Add(this.separater1);
			this.Controls.Add(this.separater4);
			this.Controls.Add(this.separater2);
			this.Controls.Add(this.buttonLabel4);
			this.Controls.Add(this.buttonLabel3);
			this.Controls.Add(this.buttonLabel2);
			this.Controls.Add(this.imageBox4);
			this.Controls.Add(this.imageBox3);
			this.Controls.Add(this.imageBox2);
			this.Controls.Add(this.buttonLabel1);
			this.Controls.Add(this.imageBox1);
			MessageTextKey = "FormKioskFourUpMenu.Message";
			this.Name = "FormKioskFourUpSelectionXL";
			this.ShowInTaskbar = false;
			this.Text = "FormCollageHoleSelection";
			this.Controls.SetChildIndex(this.imageBox1, 0);
			this.Controls.SetChildIndex(this.buttonLabel1, 0);
			this.Controls.SetChildIndex(this.imageBox2, 0);
			this.Controls.SetChildIndex(this.imageBox3, 0);
			this.Controls.SetChildIndex(this.imageBox4, 0);
			this.Controls.SetChildIndex(this.buttonLabel2, 0);
			this.Controls.SetChildIndex(this.buttonLabel3, 0);
			this.Controls.SetChildIndex(this.buttonLabel4, 0);
			this.Controls.SetChildIndex(this.separater2, 0);
			this.Controls.SetChildIndex(this.separater4, 0);
			this.Controls.SetChildIndex(this.separater1, 0);
			this.Controls.SetChildIndex(this.separater3, 0);
			this.ResumeLayout(false);

		}
		#region IKioskViewTransition Members

		/// <summary>
		/// EnteringForm runs before the tiles are rebuilt, so the controller is notified before the
		/// menu is redrawn on each activation.
		/// </summary>
		public void KioskViewActivated()
		{
			MyController.EnteringForm();
			DisplayMenu();
		}
		#endregion

		private void menuButton_Click(object sender, EventArgs e)
		{   int i = (int)((Control)sender).Tag;

		    // An index with no target, such as an empty entry in "Print,,Exit", does nothing
		    // except the redraw below.
		    if (_Navigations != null && _Navigations[i] != null && _Navigations[i].Length != 0)
		    {
		        MyController.GoNavigate(_Navigations[i], _SaveValues[i]);
		    }

			// Redraws the tiles whether or not navigation happened.
			DisplayMenu();
		}

		private void DisplayMenu()
		{	int count = (_ButtonGraphics == null) ? 0 : _ButtonGraphics.Length;
		    // The number of graphic keys decides how many tiles show. For example, "a.png,b.png"
		    // gives a count of 2, so tiles 0 and 1 are set up and tiles 2 and 3 are hidden. With
		    // no graphics, all four are hidden, while the separator lines stay visible.
		    for (int i = 0; i < 4; i++)
		    {
		        if (i < count)
		        {
		            SetupMenuButton(i);
		        }
		        else
		        {
		            ShowMenuButton(i, false);
		        }
		    }
		}
		
		/// <summary>
		/// A label key is optional: if the label list is shorter than the graphic list, the label
		/// gets a null key. The Tag on both controls is the index that menuButton_Click reads back,
		/// so a click only works after this has run for that tile.
		/// </summary>
		private void SetupMenuButton(int index)
		{    _labels[index].TextDatabaseKey = (_ButtonLabels != null && index < _ButtonLabels.Length) ? _ButtonLabels[index] : null;
			 _images[index].DatabaseKey = _ButtonGraphics[index];
			 _images[index].Tag = index;
			 _labels[index].Tag = index;

			 ShowMenuButton(index, true);
		}

		/// <summary>
		/// Shows or hides only the image and label; the separators are never touched.
		/// </summary>
		private void ShowMenuButton(int index, bool show)
		{	_labels[index].Visible = show;
			_images[index].Visible = show;
		}
	}

		

}
