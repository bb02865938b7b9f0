/*
 * A panel for choosing the sort order. It slides in from the right edge of the primary screen and,
 * after OK, slides back out or closes at once, then hands the chosen order to the controller.
 * timer1 drives easeIn from construction. okButton_Click switches to timer2, which drives easeOut.
 * The two toggle buttons act as a radio pair that only changes a local flag. easeOut is the only
 * place that writes the flag to the controller, notifies it and hides the panel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormEditSortPanel : KioskPanelBase, IAnimateDialog
    {
        LoggingHelper _logger;

        private ISortPanel _sortPanelController;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton fontButton1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton fontButton2;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel fontLabel1;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel fontLabel2;
        bool _rendering = false;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private string text = "";
        private System.ComponentModel.IContainer components;
        private bool _slidingPanels;
        /// <summary>
        /// Holds the pending choice. The controller only sees it when easeOut finishes, so clicks
        /// before then do not change the controller.
        /// </summary>
        private bool _sortByDate = true;

        public FormEditSortPanel( ISortPanel sortPanelController, bool slidingPanels)
        {
            InitializeComponent();

            _logger = new LoggingHelper("FormEditSortPanel");

            _sortPanelController = sortPanelController;
            _slidingPanels = slidingPanels;

            // Must run after _sortPanelController is assigned, because it reads SortByDate. It
            // replaces the designer default, which checks fontButton1.
            CheckCorrectBox();
            setTitle = "Common.Sort";
            setBackground = "TextPanel.Background";
            setLabelAlignment = ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Keeps exactly one button checked and matches _sortByDate to the controller's current
        /// value.
        /// </summary>
        protected void CheckCorrectBox()
        {
            if (_sortPanelController.SortByDate)
            {
                fontButton1.Checked = true;
                fontButton2.Checked = false;
                _sortByDate = true;
            }
            else
            {
                fontButton1.Checked = false;
                fontButton2.Checked = true;
                _sortByDate = false;
            }
        }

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


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.fontButton2 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.fontButton1 = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.fontLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.fontLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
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
            // fontButton2
            // 
            this.fontButton2.Checked = false;
            this.fontButton2.DatabaseKey = "Common.Radio";
            this.fontButton2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.fontButton2.Hilighted = false;
            this.fontButton2.IdentifierForControl = null;
            this.fontButton2.Location = new System.Drawing.Point(22, 261);
            this.fontButton2.Name = "fontButton2";
            this.fontButton2.Size = new System.Drawing.Size(62, 62);
            this.fontButton2.StaticContentControl = true;
            this.fontButton2.TabIndex = 3;
            this.fontButton2.Tag = "1";
            this.fontButton2.Text = null;
            this.fontButton2.TextAlignLocked = false;
            this.fontButton2.TextColorKey = null;
            this.fontButton2.TextDatabaseKey = null;
            this.fontButton2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.fontButton2.TextMargin = 0;
            this.fontButton2.TextOpacity = 255;
            this.fontButton2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fontButton2.TextUseParentText = false;
            this.fontButton2.Trimming = System.Drawing.StringTrimming.Word;
            this.fontButton2.Click += new System.EventHandler(this.fontButton2_click);
            // 
            // fontButton1
            // 
            this.fontButton1.Checked = true;
            this.fontButton1.DatabaseKey = "Common.Radio";
            this.fontButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.fontButton1.Hilighted = true;
            this.fontButton1.IdentifierForControl = null;
            this.fontButton1.Location = new System.Drawing.Point(22, 162);
            this.fontButton1.Name = "fontButton1";
            this.fontButton1.Size = new System.Drawing.Size(62, 62);
            this.fontButton1.StaticContentControl = true;
            this.fontButton1.TabIndex = 2;
            this.fontButton1.Tag = "0";
            this.fontButton1.Text = null;
            this.fontButton1.TextAlignLocked = false;
            this.fontButton1.TextColorKey = null;
            this.fontButton1.TextDatabaseKey = null;
            this.fontButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.fontButton1.TextMargin = 0;
            this.fontButton1.TextOpacity = 255;
            this.fontButton1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fontButton1.TextUseParentText = false;
            this.fontButton1.Trimming = System.Drawing.StringTrimming.Word;
            this.fontButton1.Click += new System.EventHandler(this.fontButton1_click);
            // 
            // fontLabel2
            // 
            this.fontLabel2.DatabaseKey = "GroupName.Name";
            this.fontLabel2.Font = new System.Drawing.Font("Arial", 10F);
            this.fontLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.fontLabel2.ForeColor = System.Drawing.Color.White;
            this.fontLabel2.IdentifierForControl = null;
            this.fontLabel2.Location = new System.Drawing.Point(103, 267);
            this.fontLabel2.Name = "fontLabel2";
            this.fontLabel2.Size = new System.Drawing.Size(205, 46);
            this.fontLabel2.StaticContentControl = true;
            this.fontLabel2.TabIndex = 11;
            this.fontLabel2.Text = "label";
            this.fontLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fontLabel2.TextAlignLocked = false;
            this.fontLabel2.TextColorKey = null;
            this.fontLabel2.TextDatabaseKey = "GroupName.Name";
            this.fontLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.fontLabel2.TextMargin = 0;
            this.fontLabel2.TextOpacity = 255;
            this.fontLabel2.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.fontLabel2.TextUseParentText = true;
            this.fontLabel2.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // fontLabel1
            // 
            this.fontLabel1.DatabaseKey = "GroupName.GroupByDate";
            this.fontLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.fontLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.fontLabel1.ForeColor = System.Drawing.Color.White;
            this.fontLabel1.IdentifierForControl = null;
            this.fontLabel1.Location = new System.Drawing.Point(103, 163);
            this.fontLabel1.Name = "fontLabel1";
            this.fontLabel1.Size = new System.Drawing.Size(205, 51);
            this.fontLabel1.StaticContentControl = true;
            this.fontLabel1.TabIndex = 10;
            this.fontLabel1.Text = "left";
            this.fontLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fontLabel1.TextAlignLocked = false;
            this.fontLabel1.TextColorKey = null;
            this.fontLabel1.TextDatabaseKey = "GroupName.GroupByDate";
            this.fontLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text;
            this.fontLabel1.TextMargin = 0;
            this.fontLabel1.TextOpacity = 255;
            this.fontLabel1.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.fontLabel1.TextUseParentText = true;
            this.fontLabel1.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // FormEditSortPanel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.ClientSize = new System.Drawing.Size(320, 689);
            this.ControlBox = false;
            this.Controls.Add(this.fontButton1);
            this.Controls.Add(this.fontButton2);
            this.Controls.Add(this.fontLabel1);
            this.Controls.Add(this.fontLabel2);
            this.Location = new System.Drawing.Point(704, 81);
            this.MinimizeBox = false;
            this.Name = "FormEditSortPanel";
            this.Text = "FormEditSortPanel";
            this.Controls.SetChildIndex(this.fontLabel2, 0);
            this.Controls.SetChildIndex(this.fontLabel1, 0);
            this.Controls.SetChildIndex(this.fontButton2, 0);
            this.Controls.SetChildIndex(this.fontButton1, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region Event Handling

        public override void okButton_Click(object sender, System.EventArgs e)
        {
            // Stops easeIn first, so the two tick handlers never move the panel in opposite
            // directions on the same form.
            timer1.Enabled = false;
            timer2.Enabled = true;
            timer2.Start();
        }

        private void fontButton1_click(object sender, System.EventArgs e)
        {
            // Clicks are ignored while _rendering is true, which leaves both the buttons and the
            // flag unchanged.
            if (_rendering) return;

            fontButton1.Checked = true;
            fontButton2.Checked = false;
            _sortByDate = true;
        }

        private void fontButton2_click(object sender, System.EventArgs e)
        {
            if (_rendering) return;

            fontButton1.Checked = false;
            fontButton2.Checked = true;
            _sortByDate = false;
        }

        /// <summary>
        /// Each tick moves the panel 30 px left until X equals screen width minus panel width,
        /// clamping the last step. Y is pinned so the panel sits on the screen's bottom edge. With
        /// a 1024-wide screen and 320-wide panel the target is 704: from 720 the next step would be
        /// 690, so it snaps to 704, and the following tick stops timer1.
        /// </summary>
        public void easeIn( object sender, System.EventArgs e )
        {
            if( Location.X > (( Screen.PrimaryScreen.Bounds.Width - Width ) ) )
            {
                if (( Location.X - 30 ) < ( ( Screen.PrimaryScreen.Bounds.Width - Width ) ) )
                    Location =  new Point( Screen.PrimaryScreen.Bounds.Width - Width, Screen.PrimaryScreen.Bounds.Height - Height );
                else
                    Location = new Point( Location.X - 30, Screen.PrimaryScreen.Bounds.Height - Height );
            }

            else if( Location.X <= ( Screen.PrimaryScreen.Bounds.Width - Width )  )
            {
                timer1.Stop();
            }
        }

        /// <summary>
        /// Mirrors easeIn by moving 30 px right until X reaches the screen width, which puts the
        /// panel fully off screen, clamping any overshoot.
        /// </summary>
        public void easeOut( object sender, System.EventArgs e )
        {
            if( _slidingPanels )
            {
                if( Location.X < ( Screen.PrimaryScreen.Bounds.Width ) ) 
                {
                    if ( ( Location.X + 30 ) > ( Screen.PrimaryScreen.Bounds.Width ) )
                        Location = new Point( Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height - Height );
                    else
                        Location = new Point( Location.X + 30, Screen.PrimaryScreen.Bounds.Height - Height );
                }

                else if( Location.X >= ( Screen.PrimaryScreen.Bounds.Width ) )
                {
                    timer2.Stop();

                    // The choice is committed only here, after the panel has left the screen.
                    _sortPanelController.SortByDate = _sortByDate;

                    //Pull the animation controls out beneath the animating dialog
                    _sortPanelController.editPanelClosedNamed(Name.ToString());
                    DialogResult = DialogResult.OK;
                    Visible = false;
                }
            }
            else
            {
                // Without sliding, the first timer2 tick closes the panel immediately, with no
                // movement.
                timer2.Stop();
                _sortPanelController.SortByDate = _sortByDate;

                //Pull the animation controls out beneath the animating dialog
                _sortPanelController.editPanelClosedNamed(Name.ToString());
                DialogResult = DialogResult.OK;
                Visible = false;
            }
        }

        #endregion
    }
}
