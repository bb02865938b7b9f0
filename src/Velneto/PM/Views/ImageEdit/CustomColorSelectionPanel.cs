/*
 * Shows the user's caption in a label above a fixed 300x200 rainbow gradient. Pressing or dragging
 * with the left button over the gradient samples one pixel, recolors the label and pushes the
 * color to the text edit controller, which re-renders. At load, a 5 ms timer slides the panel in
 * from the right. The OK handler starts a second timer, which ends by reporting the panel closed
 * by name to the same controller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Panel that lets the user pick a text color from a color gradient.
	/// </summary>
	public class CustomColorSelectionPanel : KioskPanelBase, IAnimateDialog
	{
		#region Constants
		const int MaxNumColors = 16;
		#endregion
		
		#region Data Members
		private System.ComponentModel.IContainer components;
		private LoggingHelper _logger;
		private ITextEditPanel _textPanelController;
		private System.Windows.Forms.PictureBox pictureBox1;
		#region Properties
		#endregion
		#region Custom

		/// <summary>
		/// Holds the bitmap from the latest CreateColorMap call, which after construction is the
		/// one shown in pictureBox1; Dispose releases it along with _ColorMap.
		/// </summary>
		Bitmap bitmap;
		#endregion
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
		private Label userText;
		private string _caption;
		private bool _slidingPanels = false;
		private Bitmap _ColorMap = null; // holds a copy of the color map bitmap -- for color selection
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Timer timer2;
		#endregion

		public CustomColorSelectionPanel(ITextEditPanel textPanelController, Color textColor, string caption)
		{

			InitializeComponent();
			_logger = new LoggingHelper("CustomColorSelectionPanel");
			_textPanelController = textPanelController;
			_caption = caption;
			// Two separate maps are built: _ColorMap is kept for pixel sampling, and the second is
			// given to the picture box for display.
			_ColorMap = CreateColorMap();
			userText.Text = _caption;
			userText.ForeColor = textColor;
			pictureBox1.Image = CreateColorMap();

			setTitle = "Edit.ColorLabel";
			setBackground = "TextPanel.Background";
			setLabelAlignment = ContentAlignment.MiddleCenter;
		}

		#region Color Map Code
		/// <summary>
		/// Create a bitmap for the color map.  It is a horizontal gradient running through
		/// red, orange, yellow, green, blue, indigo, violet, white and black.
		/// 
		/// The dimensions are fixed and arbitrary.  They could be made to flex with the 
		/// size of the target control.  Aspect ratio should probably be maintained.
		/// Color is taken at the pixel nearest the coordinates during mouse events.
		/// </summary>
		/// <returns></returns>
		private Bitmap CreateColorMap()
		{
			bitmap = new Bitmap(300, 200);

			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				// Create a linear gradient from black to black.  Set numerous inbetween colors.
				// This is a cheat, but simplifies color mapping.
				Rectangle recColor = new Rectangle(0, 0, 300, 200);
				// Both end colors are replaced by InterpolationColors below; angle 0 runs the
				// gradient left to right across the 300 px width.
				LinearGradientBrush brush = new LinearGradientBrush(recColor,Color.Black, Color.Black, 0f, false);
				ColorBlend cblend = new ColorBlend();
				cblend.Positions = new float[9];
				// Offsets step by 0.125, which is exact in binary, so the loop fills exactly nine
				// positions from 0 to 1, one per color; for example x = 150 lies at 0.5 and maps
				// to Blue.
				int i=0;
				for (float offset=0; offset<=1; offset+=0.125f)
					cblend.Positions[i++] = offset;
				cblend.Colors = new Color[] { Color.Red, Color.Orange, Color.Yellow, Color.Green, Color.Blue, Color.Indigo, Color.Violet, Color.White, Color.Black};
				brush.InterpolationColors = cblend;
				graphics.FillRectangle(brush,recColor);
			}

			return bitmap;
		}

		/// <summary>
		/// Wired to both MouseMove and MouseUp, so dragging with the left button held previews
		/// colors as the pointer moves; moves without the left button are ignored.
		/// </summary>
		private void ColorPicker_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			Point p = new Point(e.X,e.Y);
			this.ForeColor = LocationToColor(p);
			userText.ForeColor = this.ForeColor;
			// The controller gets the new color before RenderImage so that the re-render uses it.
			_textPanelController.CurrentColor = this.ForeColor;
			_textPanelController.RenderImage();

		}

		/// <summary>
		/// Coordinates are clamped into the 300x200 map because a drag can report points outside
		/// the picture box; for example (-5, 250) becomes (0, 199). Any failure is logged and the
		/// method returns White.
		/// </summary>
		private Color LocationToColor(Point point)
		{
			try
			{
				// Pick a color from the colormap by picking one pixel
				if (point.X < 0)
					point.X = 0;
				if (point.Y < 0)
					point.Y = 0;
				if (point.X >= 300)
					point.X = 300-1;
				if (point.Y >= 200)
					point.Y = 200-1;

				return _ColorMap.GetPixel(point.X, point.Y);
			}
			catch (Exception error)
			{
				_logger.LogErr("Error in ColorSelectionDialog2 trying to get the location of the color {0}", error.ToString());
				return Color.White;
			}
		}


		#endregion // Color Map Code 

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Both color map bitmaps are released only on the managed disposing path, together
			// with the designer components.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (_ColorMap != null)
				{
					_ColorMap.Dispose();
				}

				if (bitmap != null)
					bitmap.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.userText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 5;
            this.timer1.Tick += new System.EventHandler(this.easeIn);
            // 
            // timer2
            // 
            this.timer2.Interval = 5;
            this.timer2.Tick += new System.EventHandler(this.easeOut);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(17, 120);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(300, 200);
            this.pictureBox1.TabIndex = 16;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Tag = "0";
            this.pictureBox1.Text = "pictureBox1";
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ColorPicker_MouseUp);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ColorPicker_MouseUp);
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(27, 445);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(111, 64);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 36;
            this.transparentLabel1.Text = "Selected Color";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // userText
            // 
            this.userText.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.userText.ForeColor = System.Drawing.Color.White;
            this.userText.Location = new System.Drawing.Point(21, 349);
            this.userText.Name = "userText";
            this.userText.Size = new System.Drawing.Size(293, 142);
            this.userText.TabIndex = 84;
            this.userText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.userText.Text = "Your Text Colorfkjhfk";
            this.userText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // CustomColorSelectionPanel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(334, 701);
            this.ControlBox = false;
            this.Controls.Add(this.userText);
            this.Controls.Add(this.pictureBox1);
            this.Location = new System.Drawing.Point(683, 46);
            this.Name = "CustomColorSelectionPanel";
            this.Text = "ColorSelectionDialog";
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.userText, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion


		#region Animation Methods
		/// <summary>
		/// This method hides the edit panel and starts animating it out of view
		/// </summary>
		/// <param name="sender">Sending object</param>
		/// <param name="e">Event e</param>
        public override void okButton_Click(object sender, System.EventArgs e)
		{	
			// The panel is hidden at once, and timer1 is stopped in case the slide-in has not
			// finished. Then timer2 drives easeOut.
			Visible = false;
			timer1.Enabled = false;
			timer2.Enabled = true;
			// Starting Timer2
			timer2.Start();
		}

		/// <summary>
		/// This method animates the bringing the edit panel up into focus
		/// </summary>
		/// <param name="sender">Sending object</param>
		/// <param name="e">Event e</param>
		public void easeIn(object sender, System.EventArgs e)
		{

			// Each tick moves the panel 30 px left and keeps its bottom at the screen bottom. The
			// last step snaps it to where its right edge meets the screen's right edge, so it
			// never overshoots, and timer1 stops once that spot is reached.
			if(Location.X > (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width-Width))
			{
				if((Location.X - 30) < (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width-Width))
				{
					Location = new System.Drawing.Point((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width-Width), (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height-Height));
				}
				else
				{
					Location = new System.Drawing.Point((Location.X - 30), (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height-Height));
				}
			}
			else
			{
				if(Location.X <= (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width-Width))
				{
					// Stopping Timer
					timer1.Stop();	
				}   
			}
		}
		
		/// <summary>
		/// This method animates the edit panel out of view and closes it
		/// </summary>
		/// <param name="sender">Sending object</param>
		/// <param name="e">Event e</param>
		public void easeOut(object sender, System.EventArgs e)
		{

			// With sliding on, the panel moves 30 px right per tick, clamped to the screen width,
			// and closes once it is fully off screen; with sliding off it closes on the first
			// tick.
			if(_slidingPanels)
			{
				if(Location.X < System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width)
				{
					if((Location.X + 30) > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width)
					{
						Location = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height-Height));
					}
					else
					{
						Location = new System.Drawing.Point((Location.X + 30), (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height-Height));
					}
				}
				else
				{
					if(Location.X >= System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width)
					{					
						// Stopping Timer
						timer2.Stop();
						// The close is reported with this panel's Name before DialogResult is set
						// and the form hidden.
						_textPanelController.editPanelClosedNamed(this.Name.ToString());
						this.DialogResult = DialogResult.OK;
						// This hides the form
						Visible = false;	
					}
				}
			}

			else
			{
				timer2.Stop();
				_textPanelController.editPanelClosedNamed(this.Name.ToString());
				this.DialogResult = DialogResult.OK;
				// This hides the form
				Visible = false;	
			}
		}
		#endregion
	}
}
