using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security;
using Microsoft.Win32;
using Velneto.RetailPlatform.Input;


namespace Velneto.RetailPlatform.Gui.WinForm
{
    public partial class SmoothScrollBox 
    { 
        private partial class SmoothScrollBoxWindow : System.Windows.Forms.UserControl
        {
            private System.ComponentModel.IContainer components;


            protected override void Dispose(bool disposing)
            {
                if (disposing && components != null)
                {
                    if (slider != null)
                    {
                        slider.Dispose();
                        slider = null;
                    }
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            private void InitializeComponent()
            {
                this.slider = new SlidableControl();
                this.SuspendLayout();
                // slider
                this.slider.Location = new System.Drawing.Point(0, 0);
                this.slider.Name = "slider";
                this.slider.Size = new System.Drawing.Size(452, 418);
                this.slider.TabIndex = 412;
                this.slider.MouseMove += new MouseEventHandler(this.SmoothScrollBox_MouseMove);
                this.slider.Click += new System.EventHandler(this.imgBackground_Click);
                // SmoothScrollBoxWindow
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Controls.Add(this.slider);
                this.DoubleBuffered = true;
                this.Name = "SmoothScrollBox";
                this.Size = new System.Drawing.Size(452, 418);
                this.ResumeLayout(false);
            }

        }
    }
}
