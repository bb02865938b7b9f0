/*
 * Shows a kiosk screen where the customer picks one of a set of options, which are fetched from
 * the controller each time the view is activated. KioskViewActivated first discards any buttons
 * and labels from the previous activation. It then builds one image button and one caption label
 * per option, laid out in a three-column grid. Each button's Tag holds the option's string, which
 * the click handler passes to the controller's ThinkAndNavigate.
 */
namespace Velneto.PM.Views.Preview
{
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class FormBatchSelectPrintSize : KioskFormBase, IKioskViewTransition
    {
        private Container components;
        /// <summary>
        /// Parallel to _labelarray: index i of both arrays holds the button and caption for option
        /// i. Both are null before the first activation.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton[] _buttonarray;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox1;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel[] _labelarray;
        private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;

        public FormBatchSelectPrintSize(ViewSettings viewSettings)
            : base(viewSettings)
        {
            base.ButtonPlatformVisible = false;
            this.InitializeComponent();
        }

        private void Button_Click(object sender, EventArgs e)
        {
            Velneto.RetailPlatform.Gui.WinForm.ImageButton button = sender as Velneto.RetailPlatform.Gui.WinForm.ImageButton;
            if (sender != null)
            {
                // The Tag set in KioskViewActivated is the option's string form, so the controller
                // gets back the same value it listed.
                this.MyController.ThinkAndNavigate(button.Tag.ToString());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void KioskViewActivated()
        {
            int index;
            // Both arrays are rebuilt on every activation, so the previous controls are disposed
            // first rather than a second grid being stacked on top. The loop relies on the two
            // arrays having equal length, which holds because they are always created together.
            if ((this._buttonarray != null) && (this._labelarray != null))
            {
                for (index = 0; index < this._buttonarray.Length; index++)
                {
                    this._buttonarray[index].Dispose();
                    this._buttonarray[index] = null;
                    this._labelarray[index].Dispose();
                    this._labelarray[index] = null;
                }
                this._buttonarray = null;
                this._labelarray = null;
            }
            ArrayList allRatios = this.MyController.AvailableOptions();
            int size = allRatios.Count;
            this._buttonarray = new Velneto.RetailPlatform.Gui.WinForm.ImageButton[size];
            this._labelarray = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel[size];
            for (int i = 0; i < size; i++)
            {
                this._buttonarray[i] = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
                this._buttonarray[i].StaticContentControl = false;
                this._buttonarray[i].Tag = allRatios[i].ToString();
                this._buttonarray[i].Size = new Size(0x80, 0x80);
                this._buttonarray[i].Name = "button" + i;
                // Three buttons per row: column i % 3, row i / 3. For i = 4 that is column 1, row
                // 1, giving (83 + 265, 108 + 214) = (348, 322).
                this._buttonarray[i].Location = new Point(0x53 + (0x109 * (i % 3)), 0x6c + (0xd6 * (i / 3)));
                this._buttonarray[i].DatabaseKey = allRatios[i].ToString();
                this._buttonarray[i].Click += new EventHandler(this.Button_Click);
                base.Controls.Add(this._buttonarray[i]);
                // BringToFront keeps the new button above imageBox1, the large background image
                // added in InitializeComponent.
                this._buttonarray[i].BringToFront();
                this._buttonarray[i].Visible = true;
                this._labelarray[i] = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                this._labelarray[i].Size = new Size(0xc4, 60);
                this._labelarray[i].TextFontCategory = TextCategory.ReviewHeading;
                this._labelarray[i].TextAlign = ContentAlignment.TopCenter;
                // Uses the same grid as the buttons, offset lower. For i = 4 the label sits at
                // (313, 453), which is 131 pixels below the top of its button.
                this._labelarray[i].Location = new Point(48 + (0x109 * (i % 3)), 0xef + (0xd6 * (i / 3)));
                this._labelarray[i].TextDatabaseKey = this._mm.GetTextString(this._mm.GetMetricOrEnglishKey(allRatios[i].ToString()));
                base.Controls.Add(this._labelarray[i]);
                this._labelarray[i].BringToFront();
                this._labelarray[i].Visible = true;
            }
        }

        private void InitializeComponent()
        {
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            base.SuspendLayout();
            this.imageBox1.DatabaseKey = "FormKioskMenu.WidePlatform";
            this.imageBox1.Location = new Point(5, 0x52);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new Size(0x332, 0x2a5);
            this.imageBox1.TabIndex = 7;
            base.AutoScaleBaseSize = new Size(5, 13);
            base.ClientSize = new Size(0x400, 0x300);
            base.Controls.Add(this.imageBox1);
            base.Name = "FormBatchSelectPrintSize";
            this.Text = "FormBatchSelectPrintSize";
            base.Controls.SetChildIndex(this.imageBox1, 0);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Evaluates to null when the base Controller does not implement IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                return (base.Controller as IController);
            }
        }

        /// <summary>
        /// The contract this form needs from its controller: the list of options to show, and
        /// navigation given the chosen option's string.
        /// </summary>
        public interface IController
        {
            // Methods
            ArrayList AvailableOptions();
            void ThinkAndNavigate(string productid);
        }
    }
}
