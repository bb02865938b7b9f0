using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Setup.MultiHeadSetup {
    partial class FormPrintReleaseThankYouOptions {
        private Container components;
        private TransparentLabel headerLabel;
        private TransparentLabel movieLabel;
        private ImageToggleButton movieToggle;
        private ImageBox horzLine;
        private TransparentLabel transparentLabel1;
        private ImageToggleButton countersRemoteToggle;
        private TransparentLabel transparentLabel2;
        private ImageToggleButton countersBehindToggle;
        private TransparentLabel dismissHeader;
        private TransparentLabel transparentLabel3;
        private ImageToggleButton imageToggleButton1;
        private TransparentLabel transparentLabel4;
        private ImageToggleButton imageToggleButton2;
        private TransparentLabel transparentLabel5;
        private ImageToggleButton imageToggleButton3;
        private TransparentLabel transparentLabel6;
        private ImageToggleButton imageToggleButton4;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.movieLabel = new TransparentLabel();
            this.movieToggle = new ImageToggleButton();
            this.headerLabel = new TransparentLabel();
            this.horzLine = new ImageBox();
            this.transparentLabel1 = new TransparentLabel();
            this.countersRemoteToggle = new ImageToggleButton();
            this.transparentLabel2 = new TransparentLabel();
            this.countersBehindToggle = new ImageToggleButton();
            this.dismissHeader = new TransparentLabel();
            this.transparentLabel3 = new TransparentLabel();
            this.imageToggleButton1 = new ImageToggleButton();
            this.transparentLabel4 = new TransparentLabel();
            this.imageToggleButton2 = new ImageToggleButton();
            this.transparentLabel5 = new TransparentLabel();
            this.imageToggleButton3 = new ImageToggleButton();
            this.transparentLabel6 = new TransparentLabel();
            this.imageToggleButton4 = new ImageToggleButton();
            this.SuspendLayout();
            // 
            // movieLabel
            // 
            this.movieLabel.DatabaseKey = "FormPrintReleaseThankYouOptions.ShowMovie";
            this.movieLabel.Font = new Font("Arial", 13F, FontStyle.Bold);
            this.movieLabel.FontCategory = TextCategory.DataEntryText;
            this.movieLabel.ForeColor = Color.White;
            this.movieLabel.Location = new Point(96, 200);
            this.movieLabel.Name = "movieLabel";
            this.movieLabel.RightToLeft = RightToLeft.Yes;
            this.movieLabel.Size = new Size(559, 46);
            this.movieLabel.TabIndex = 23;
            this.movieLabel.Text = "Show scanning claim ticket movie";
            this.movieLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.movieLabel.TextAlignLocked = false;
            this.movieLabel.TextColorKey = null;
            this.movieLabel.TextDatabaseKey = "FormPrintReleaseThankYouOptions.ShowMovie";
            this.movieLabel.TextFontCategory = TextCategory.DataEntryText;
            this.movieLabel.TextMargin = 0;
            this.movieLabel.TextOpacity = 255;
            this.movieLabel.TextTrimming = StringTrimming.Word;
            this.movieLabel.TextUseParentText = true;
            this.movieLabel.Trimming = StringTrimming.Word;
            // 
            // movieToggle
            // 
            this.movieToggle.Checked = false;
            this.movieToggle.DatabaseKey = "Setup.CheckboxSmall";
            this.movieToggle.FontCategory = TextCategory.Radio;
            this.movieToggle.Hilighted = false;
            this.movieToggle.Location = new Point(32, 192);
            this.movieToggle.Name = "movieToggle";
            this.movieToggle.Size = new Size(55, 55);
            this.movieToggle.TabIndex = 24;
            this.movieToggle.TextAlignLocked = false;
            this.movieToggle.TextColorKey = null;
            this.movieToggle.TextDatabaseKey = null;
            this.movieToggle.TextFontCategory = TextCategory.Radio;
            this.movieToggle.TextMargin = 0;
            this.movieToggle.TextOpacity = 255;
            this.movieToggle.TextTrimming = StringTrimming.Word;
            this.movieToggle.TextUseParentText = false;
            this.movieToggle.Trimming = StringTrimming.Word;
            // 
            // headerLabel
            // 
            this.headerLabel.DatabaseKey = "FormPrintReleaseThankYouOptions.Header";
            this.headerLabel.Font = new Font("Arial", 10F);
            this.headerLabel.FontCategory = TextCategory.Instruction;
            this.headerLabel.ForeColor = Color.White;
            this.headerLabel.Location = new Point(32, 104);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new Size(632, 64);
            this.headerLabel.TabIndex = 25;
            this.headerLabel.Text = "Behavior of the Thank You form";
            this.headerLabel.TextAlign = ContentAlignment.BottomLeft;
            this.headerLabel.TextAlignLocked = false;
            this.headerLabel.TextColorKey = null;
            this.headerLabel.TextDatabaseKey = "FormPrintReleaseThankYouOptions.Header";
            this.headerLabel.TextFontCategory = TextCategory.Instruction;
            this.headerLabel.TextMargin = 0;
            this.headerLabel.TextOpacity = 255;
            this.headerLabel.TextTrimming = StringTrimming.Word;
            this.headerLabel.TextUseParentText = true;
            this.headerLabel.Trimming = StringTrimming.Word;
            // 
            // horzLine
            // 
            this.horzLine.DatabaseKey = "Common.DividerLine";
            this.horzLine.Location = new Point(32, 176);
            this.horzLine.Name = "horzLine";
            this.horzLine.Size = new Size(649, 3);
            this.horzLine.TabIndex = 68;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormPrintReleaseThankYouOptions.CountRemote";
            this.transparentLabel1.Font = new Font("Arial", 13F, FontStyle.Bold);
            this.transparentLabel1.FontCategory = TextCategory.DataEntryText;
            this.transparentLabel1.ForeColor = Color.White;
            this.transparentLabel1.Location = new Point(96, 272);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.RightToLeft = RightToLeft.Yes;
            this.transparentLabel1.Size = new Size(559, 46);
            this.transparentLabel1.TabIndex = 69;
            this.transparentLabel1.Text = "Counters include remote thermal prints";
            this.transparentLabel1.TextAlign = ContentAlignment.MiddleLeft;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "FormPrintReleaseThankYouOptions.CountRemote";
            this.transparentLabel1.TextFontCategory = TextCategory.DataEntryText;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = StringTrimming.Word;
            // 
            // countersRemoteToggle
            // 
            this.countersRemoteToggle.Checked = false;
            this.countersRemoteToggle.DatabaseKey = "Setup.CheckboxSmall";
            this.countersRemoteToggle.FontCategory = TextCategory.Radio;
            this.countersRemoteToggle.Hilighted = false;
            this.countersRemoteToggle.Location = new Point(32, 264);
            this.countersRemoteToggle.Name = "countersRemoteToggle";
            this.countersRemoteToggle.Size = new Size(55, 55);
            this.countersRemoteToggle.TabIndex = 70;
            this.countersRemoteToggle.TextAlignLocked = false;
            this.countersRemoteToggle.TextColorKey = null;
            this.countersRemoteToggle.TextDatabaseKey = null;
            this.countersRemoteToggle.TextFontCategory = TextCategory.Radio;
            this.countersRemoteToggle.TextMargin = 0;
            this.countersRemoteToggle.TextOpacity = 255;
            this.countersRemoteToggle.TextTrimming = StringTrimming.Word;
            this.countersRemoteToggle.TextUseParentText = false;
            this.countersRemoteToggle.Trimming = StringTrimming.Word;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = "FormPrintReleaseThankYouOptions.CountBehind";
            this.transparentLabel2.Font = new Font("Arial", 13F, FontStyle.Bold);
            this.transparentLabel2.FontCategory = TextCategory.DataEntryText;
            this.transparentLabel2.ForeColor = Color.White;
            this.transparentLabel2.Location = new Point(96, 344);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.RightToLeft = RightToLeft.Yes;
            this.transparentLabel2.Size = new Size(559, 46);
            this.transparentLabel2.TabIndex = 71;
            this.transparentLabel2.Text = "Counters include behind-the-counter thermal prints";
            this.transparentLabel2.TextAlign = ContentAlignment.MiddleLeft;
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = "FormPrintReleaseThankYouOptions.CountBehind";
            this.transparentLabel2.TextFontCategory = TextCategory.DataEntryText;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = 255;
            this.transparentLabel2.TextTrimming = StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = StringTrimming.Word;
            // 
            // countersBehindToggle
            // 
            this.countersBehindToggle.Checked = false;
            this.countersBehindToggle.DatabaseKey = "Setup.CheckboxSmall";
            this.countersBehindToggle.FontCategory = TextCategory.Radio;
            this.countersBehindToggle.Hilighted = false;
            this.countersBehindToggle.Location = new Point(32, 336);
            this.countersBehindToggle.Name = "countersBehindToggle";
            this.countersBehindToggle.Size = new Size(55, 55);
            this.countersBehindToggle.TabIndex = 72;
            this.countersBehindToggle.TextAlignLocked = false;
            this.countersBehindToggle.TextColorKey = null;
            this.countersBehindToggle.TextDatabaseKey = null;
            this.countersBehindToggle.TextFontCategory = TextCategory.Radio;
            this.countersBehindToggle.TextMargin = 0;
            this.countersBehindToggle.TextOpacity = 255;
            this.countersBehindToggle.TextTrimming = StringTrimming.Word;
            this.countersBehindToggle.TextUseParentText = false;
            this.countersBehindToggle.Trimming = StringTrimming.Word;
            // 
            // dismissHeader
            // 
            this.dismissHeader.DatabaseKey = "FormPrintReleaseThankYouOptions.Dismisses";
            this.dismissHeader.Font = new Font("Arial", 13F, FontStyle.Bold);
            this.dismissHeader.FontCategory = TextCategory.DataEntryText;
            this.dismissHeader.ForeColor = Color.White;
            this.dismissHeader.Location = new Point(40, 416);
            this.dismissHeader.Name = "dismissHeader";
            this.dismissHeader.RightToLeft = RightToLeft.Yes;
            this.dismissHeader.Size = new Size(559, 46);
            this.dismissHeader.TabIndex = 73;
            this.dismissHeader.Text = "Form dismisses";
            this.dismissHeader.TextAlign = ContentAlignment.MiddleLeft;
            this.dismissHeader.TextAlignLocked = false;
            this.dismissHeader.TextColorKey = null;
            this.dismissHeader.TextDatabaseKey = "FormPrintReleaseThankYouOptions.Dismisses";
            this.dismissHeader.TextFontCategory = TextCategory.DataEntryText;
            this.dismissHeader.TextMargin = 0;
            this.dismissHeader.TextOpacity = 255;
            this.dismissHeader.TextTrimming = StringTrimming.Word;
            this.dismissHeader.TextUseParentText = true;
            this.dismissHeader.Trimming = StringTrimming.Word;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "FormPrintReleaseThankYouOptions.WhenAllComplete";
            this.transparentLabel3.Font = new Font("Arial", 13F, FontStyle.Bold);
            this.transparentLabel3.FontCategory = TextCategory.DataEntryText;
            this.transparentLabel3.ForeColor = Color.White;
            this.transparentLabel3.Location = new Point(160, 472);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.RightToLeft = RightToLeft.Yes;
            this.transparentLabel3.Size = new Size(528, 46);
            this.transparentLabel3.TabIndex = 74;
            this.transparentLabel3.Text = "When all thermal prints are complete";
            this.transparentLabel3.TextAlign = ContentAlignment.MiddleLeft;
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "FormPrintReleaseThankYouOptions.WhenAllComplete";
            this.transparentLabel3.TextFontCategory = TextCategory.DataEntryText;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = 255;
            this.transparentLabel3.TextTrimming = StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = StringTrimming.Word;
            // 
            // imageToggleButton1
            // 
            this.imageToggleButton1.Checked = false;
            this.imageToggleButton1.DatabaseKey = "Setup.CheckboxSmall";
            this.imageToggleButton1.FontCategory = TextCategory.Radio;
            this.imageToggleButton1.Hilighted = false;
            this.imageToggleButton1.Location = new Point(96, 464);
            this.imageToggleButton1.Name = "imageToggleButton1";
            this.imageToggleButton1.Size = new Size(55, 55);
            this.imageToggleButton1.TabIndex = 75;
            this.imageToggleButton1.TextAlignLocked = false;
            this.imageToggleButton1.TextColorKey = null;
            this.imageToggleButton1.TextDatabaseKey = null;
            this.imageToggleButton1.TextFontCategory = TextCategory.Radio;
            this.imageToggleButton1.TextMargin = 0;
            this.imageToggleButton1.TextOpacity = 255;
            this.imageToggleButton1.TextTrimming = StringTrimming.Word;
            this.imageToggleButton1.TextUseParentText = false;
            this.imageToggleButton1.Trimming = StringTrimming.Word;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.DatabaseKey = "FormPrintReleaseThankYouOptions.WhenLocalComplete";
            this.transparentLabel4.Font = new Font("Arial", 13F, FontStyle.Bold);
            this.transparentLabel4.FontCategory = TextCategory.DataEntryText;
            this.transparentLabel4.ForeColor = Color.White;
            this.transparentLabel4.Location = new Point(160, 544);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.RightToLeft = RightToLeft.Yes;
            this.transparentLabel4.Size = new Size(528, 46);
            this.transparentLabel4.TabIndex = 76;
            this.transparentLabel4.Text = "When all local thermal prints are complete";
            this.transparentLabel4.TextAlign = ContentAlignment.MiddleLeft;
            this.transparentLabel4.TextAlignLocked = false;
            this.transparentLabel4.TextColorKey = null;
            this.transparentLabel4.TextDatabaseKey = "FormPrintReleaseThankYouOptions.WhenLocalComplete";
            this.transparentLabel4.TextFontCategory = TextCategory.DataEntryText;
            this.transparentLabel4.TextMargin = 0;
            this.transparentLabel4.TextOpacity = 255;
            this.transparentLabel4.TextTrimming = StringTrimming.Word;
            this.transparentLabel4.TextUseParentText = true;
            this.transparentLabel4.Trimming = StringTrimming.Word;
            // 
            // imageToggleButton2
            // 
            this.imageToggleButton2.Checked = false;
            this.imageToggleButton2.DatabaseKey = "Setup.CheckboxSmall";
            this.imageToggleButton2.FontCategory = TextCategory.Radio;
            this.imageToggleButton2.Hilighted = false;
            this.imageToggleButton2.Location = new Point(96, 536);
            this.imageToggleButton2.Name = "imageToggleButton2";
            this.imageToggleButton2.Size = new Size(55, 55);
            this.imageToggleButton2.TabIndex = 77;
            this.imageToggleButton2.TextAlignLocked = false;
            this.imageToggleButton2.TextColorKey = null;
            this.imageToggleButton2.TextDatabaseKey = null;
            this.imageToggleButton2.TextFontCategory = TextCategory.Radio;
            this.imageToggleButton2.TextMargin = 0;
            this.imageToggleButton2.TextOpacity = 255;
            this.imageToggleButton2.TextTrimming = StringTrimming.Word;
            this.imageToggleButton2.TextUseParentText = false;
            this.imageToggleButton2.Trimming = StringTrimming.Word;
            // 
            // transparentLabel5
            // 
            this.transparentLabel5.DatabaseKey = "FormPrintReleaseThankYouOptions.WhenFrontComplete";
            this.transparentLabel5.Font = new Font("Arial", 13F, FontStyle.Bold);
            this.transparentLabel5.FontCategory = TextCategory.DataEntryText;
            this.transparentLabel5.ForeColor = Color.White;
            this.transparentLabel5.Location = new Point(160, 616);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.RightToLeft = RightToLeft.Yes;
            this.transparentLabel5.Size = new Size(528, 46);
            this.transparentLabel5.TabIndex = 78;
            this.transparentLabel5.Text = "When all thermal prints except behind-the-counter are complete";
            this.transparentLabel5.TextAlign = ContentAlignment.MiddleLeft;
            this.transparentLabel5.TextAlignLocked = false;
            this.transparentLabel5.TextColorKey = null;
            this.transparentLabel5.TextDatabaseKey = "FormPrintReleaseThankYouOptions.WhenFrontComplete";
            this.transparentLabel5.TextFontCategory = TextCategory.DataEntryText;
            this.transparentLabel5.TextMargin = 0;
            this.transparentLabel5.TextOpacity = 255;
            this.transparentLabel5.TextTrimming = StringTrimming.Word;
            this.transparentLabel5.TextUseParentText = true;
            this.transparentLabel5.Trimming = StringTrimming.Word;
            // 
            // imageToggleButton3
            // 
            this.imageToggleButton3.Checked = false;
            this.imageToggleButton3.DatabaseKey = "Setup.CheckboxSmall";
            this.imageToggleButton3.FontCategory = TextCategory.Radio;
            this.imageToggleButton3.Hilighted = false;
            this.imageToggleButton3.Location = new Point(96, 608);
            this.imageToggleButton3.Name = "imageToggleButton3";
            this.imageToggleButton3.Size = new Size(55, 55);
            this.imageToggleButton3.TabIndex = 79;
            this.imageToggleButton3.TextAlignLocked = false;
            this.imageToggleButton3.TextColorKey = null;
            this.imageToggleButton3.TextDatabaseKey = null;
            this.imageToggleButton3.TextFontCategory = TextCategory.Radio;
            this.imageToggleButton3.TextMargin = 0;
            this.imageToggleButton3.TextOpacity = 255;
            this.imageToggleButton3.TextTrimming = StringTrimming.Word;
            this.imageToggleButton3.TextUseParentText = false;
            this.imageToggleButton3.Trimming = StringTrimming.Word;
            // 
            // transparentLabel6
            // 
            this.transparentLabel6.DatabaseKey = "FormPrintReleaseThankYouOptions.Immediately";
            this.transparentLabel6.Font = new Font("Arial", 13F, FontStyle.Bold);
            this.transparentLabel6.FontCategory = TextCategory.DataEntryText;
            this.transparentLabel6.ForeColor = Color.White;
            this.transparentLabel6.Location = new Point(160, 688);
            this.transparentLabel6.Name = "transparentLabel6";
            this.transparentLabel6.RightToLeft = RightToLeft.Yes;
            this.transparentLabel6.Size = new Size(528, 46);
            this.transparentLabel6.TabIndex = 80;
            this.transparentLabel6.Text = "Without waiting for prints";
            this.transparentLabel6.TextAlign = ContentAlignment.MiddleLeft;
            this.transparentLabel6.TextAlignLocked = false;
            this.transparentLabel6.TextColorKey = null;
            this.transparentLabel6.TextDatabaseKey = "FormPrintReleaseThankYouOptions.Immediately";
            this.transparentLabel6.TextFontCategory = TextCategory.DataEntryText;
            this.transparentLabel6.TextMargin = 0;
            this.transparentLabel6.TextOpacity = 255;
            this.transparentLabel6.TextTrimming = StringTrimming.Word;
            this.transparentLabel6.TextUseParentText = true;
            this.transparentLabel6.Trimming = StringTrimming.Word;
            // 
            // imageToggleButton4
            // 
            this.imageToggleButton4.Checked = false;
            this.imageToggleButton4.DatabaseKey = "Setup.CheckboxSmall";
            this.imageToggleButton4.FontCategory = TextCategory.Radio;
            this.imageToggleButton4.Hilighted = false;
            this.imageToggleButton4.Location = new Point(96, 680);
            this.imageToggleButton4.Name = "imageToggleButton4";
            this.imageToggleButton4.Size = new Size(55, 55);
            this.imageToggleButton4.TabIndex = 81;
            this.imageToggleButton4.TextAlignLocked = false;
            this.imageToggleButton4.TextColorKey = null;
            this.imageToggleButton4.TextDatabaseKey = null;
            this.imageToggleButton4.TextFontCategory = TextCategory.Radio;
            this.imageToggleButton4.TextMargin = 0;
            this.imageToggleButton4.TextOpacity = 255;
            this.imageToggleButton4.TextTrimming = StringTrimming.Word;
            this.imageToggleButton4.TextUseParentText = false;
            this.imageToggleButton4.Trimming = StringTrimming.Word;
            // 
            // FormPrintReleaseThankYouOptions
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(1024, 768);
            this.Controls.Add(this.transparentLabel6);
            this.Controls.Add(this.imageToggleButton4);
            this.Controls.Add(this.transparentLabel5);
            this.Controls.Add(this.imageToggleButton3);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.imageToggleButton2);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.imageToggleButton1);
            this.Controls.Add(this.dismissHeader);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.countersBehindToggle);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.countersRemoteToggle);
            this.Controls.Add(this.horzLine);
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.movieLabel);
            this.Controls.Add(this.movieToggle);
            this.MessageTextKey = "How would you like the Thank You form to behave?";
            this.Name = "FormPrintReleaseThankYouOptions";
            this.ShowInTaskbar = false;
            this.Text = "FormPrintReleaseThankYouOptions";
            this.Controls.SetChildIndex(this.movieToggle, 0);
            this.Controls.SetChildIndex(this.movieLabel, 0);
            this.Controls.SetChildIndex(this.headerLabel, 0);
            this.Controls.SetChildIndex(this.horzLine, 0);
            this.Controls.SetChildIndex(this.countersRemoteToggle, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.countersBehindToggle, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.dismissHeader, 0);
            this.Controls.SetChildIndex(this.imageToggleButton1, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.imageToggleButton2, 0);
            this.Controls.SetChildIndex(this.transparentLabel4, 0);
            this.Controls.SetChildIndex(this.imageToggleButton3, 0);
            this.Controls.SetChildIndex(this.transparentLabel5, 0);
            this.Controls.SetChildIndex(this.imageToggleButton4, 0);
            this.Controls.SetChildIndex(this.transparentLabel6, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
